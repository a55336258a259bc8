using Kumaraji.Xml.Stxd;
using System;
using System.Collections;
using System.Text;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Response
{
	#region ProductBase
	/// <summary>
	/// The base class of the class Product.
	/// </summary>
	[Serializable]
	public abstract class ProductBase : IXmlNode
	{
		#region Properties
		/// <summary>
		/// The document that root node belongs to.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}
		private IXmlDocument _document = null;

		/// <summary>
		/// The parent node of the node.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		private IXmlNode _parent = null;

		/// <summary>
		/// Get/Set the value of attribute "pltf-desc".
		/// </summary>
		public string PltfDesc
		{
			get { return _pltfDesc; }
			set { _pltfDesc = value; }
		}
		private string _pltfDesc = null;

		/// <summary>
		/// Get/Set the value of attribute "prod-name".
		/// </summary>
		public string ProdName
		{
			get { return _prodName; }
			set { _prodName = value; }
		}
		/// <summary>
		/// Stays null until assigned or read. Parsing a node that lacks "prod-name" keeps the
		/// earlier value, so a reused instance can hold stale data.
		/// </summary>
		private string _prodName = null;

		/// <summary>
		/// Get/Set the value of attribute "prod-price".
		/// </summary>
		public string ProdPrice
		{
			get { return _prodPrice; }
			set { _prodPrice = value; }
		}
		/// <summary>
		/// The price is kept as the exact attribute text. No number parsing or checking is done, so
		/// any string read is stored and written back unchanged.
		/// </summary>
		private string _prodPrice = null;

		/// <summary>
		/// Get/Set the value of attribute "prod-desc".
		/// </summary>
		public string ProdDesc
		{
			get { return _prodDesc; }
			set { _prodDesc = value; }
		}
		private string _prodDesc = null;

		#endregion //Properties

		#region Construction
		/// <summary>
		/// Constructor.
		/// </summary>
		public ProductBase()
		{
			// Default constructor do nothing.
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="document">
		/// The document that root node will belong to.
		/// </param>
		public ProductBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="document">
		/// The document that root node will belong to.
		/// </param>
		/// <param name="parent">
		/// The parent node of the node.
		/// </param>
		public ProductBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion //Construction

		#region Methods
		#region FromXmlNode
		/// <summary>
		/// The method create an instance of class Product from the parameter node.
		/// </summary>
		/// <param name="node">
		/// The XmlNode that the instance of the class created from.
		/// </param>
		public virtual void FromXmlNode(XmlNode node)
		{
			// The node should be an element, because the attribute loop uses node.Attributes,
			// which XmlNode gives as null for non-element nodes.
			if (node == null) throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			// The element name is stored before OnBeforeParse so that all hooks can tell which
			// element they are handling.
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			// Read attributes
			foreach (XmlAttribute attr in node.Attributes)
			{
				// The four known attributes are stored directly. Any other name goes to
				// OnReadAttribute, which lets a subclass take extra attributes without editing
				// this switch.
				switch (attr.Name)
				{
				case "pltf-desc":
					_pltfDesc = attr.Value;
					break;
				case "prod-name":
					_prodName = attr.Value;
					break;
				case "prod-price":
					_prodPrice = attr.Value;
					break;
				case "prod-desc":
					_prodDesc = attr.Value;
					break;
				default:
					OnReadAttribute(attr.Name, attr.Value, context);
					break;
				}
			}

			// Read child nodes
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string nodeName = childNode.Name;
				// Text, whitespace and comment children are passed on too. The default hook does
				// nothing, so child content is lost unless a subclass overrides it.
				OnReadChildNode(childNode, context);
			}

			OnAfterParse(context);
		}
		#endregion // FromXmlNode()

		#region ToXmlNode
		/// <summary>
		/// The method create a XmlNode with name and values of the properties.
		/// </summary>
		/// <param name="doc">The XmlDocument the node will create from.</param>
		/// <param name="name">The name of the new node.</param>
		/// <returns>XmlNode</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name becomes "product", matching the default in WriteTo.
			if (name == null || name.Length < 1) name = "product";

			XmlElement root;
			// Without a document a new one is created with this element as its root. With a
			// document the element is only created, not attached, and the caller must append it.
			if (doc == null)
			{
				doc = new XmlDocument();
				root = doc.CreateElement(name);
				doc.AppendChild(root);
			}
			else
			{
				root = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(root, "pltf-desc", TypeConvert.ToString(_pltfDesc), null);
			DomHelper.AddAttribute(root, "prod-name", TypeConvert.ToString(_prodName), null);
			DomHelper.AddAttribute(root, "prod-price", TypeConvert.ToString(_prodPrice), null);
			DomHelper.AddAttribute(root, "prod-desc", TypeConvert.ToString(_prodDesc), null);
			// Only the four fixed attributes are set. The OnAppend hooks are used by WriteTo
			// alone, so subclass extras are missing from this node.
			return root as XmlNode;
		}
		#endregion // ToXmlNode()

		#region ReadFrom
		/// <summary>
		/// Read the node from reader.
		/// </summary>
		/// <param name="reader">Operate XML file.</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			// The reader must sit on this element's start tag when called.
			if (reader == null) throw new ArgumentNullException("reader");

			// Captured before the attribute loop, since moving onto attributes changes
			// reader.Name.
			bool empty = reader.IsEmptyElement;
			string name = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = name;
			OnBeforeParse(context);

			// Read attributes
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
				case "pltf-desc":
					_pltfDesc = reader.Value;
					break;
				case "prod-name":
					_prodName = reader.Value;
					break;
				case "prod-price":
					_prodPrice = reader.Value;
					break;
				case "prod-desc":
					_prodDesc = reader.Value;
					break;
				default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}

			// A self-closing element has no end tag, so reading on would consume the parent's
			// nodes. OnAfterParse still runs for it.
			if (empty) { OnAfterParse(context); return; }

			// Read child nodes
			bool currentIsNode = false;
			// After OnReadChildNode the reader already sits on the node after the child, as Skip
			// leaves it. currentIsNode prevents another Read from passing over that node, which
			// may be a sibling or the closing tag.
			while (currentIsNode || reader.Read())
			{
				currentIsNode = false;
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					// Children are consumed whole, so this end tag is the element's own. The
					// reader stays on it rather than moving past it.
					break;
				}
				else if (reader.NodeType == XmlNodeType.Element)
				{
					string nodeName = reader.Name;
					OnReadChildNode(reader, context);
					currentIsNode = true;
					continue;
				}
			}

			OnAfterParse(context);
		}
		#endregion // ReadFrom()

		#region WriteTo
		/// <summary>
		/// Appends this node to the XML stream.
		/// </summary>
		/// <param name="writer">The XmlWriter to append to.</param>
		/// <param name="name">the name of node.</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "product";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "pltf-desc", TypeConvert.ToString(_pltfDesc), null);
			XmlWriterHelper.AddAttribute(writer, "prod-name", TypeConvert.ToString(_prodName), null);
			XmlWriterHelper.AddAttribute(writer, "prod-price", TypeConvert.ToString(_prodPrice), null);
			XmlWriterHelper.AddAttribute(writer, "prod-desc", TypeConvert.ToString(_prodDesc), null);

			// Extra attributes must be written before child nodes, because XmlWriter cannot add
			// attributes after element content begins.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}
		#endregion // WriteTo()

		#region ToString
		/// <summary>
		/// To returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			// No declaration and no indentation give a single-line element. Close flushes into sb
			// before the text is taken.
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}
		#endregion // ToString()

		#region OnBeforeParse
		/// <summary>
		/// The method for inheriting, called before start to parse the node.
		/// </summary>
		/// <param name="context">An instance of Hashtable to store data.</param>
		protected virtual void OnBeforeParse(Hashtable context) {}
		#endregion // OnBeforeParse()

		#region OnReadAttribute
		/// <summary>
		/// The method for inheriting, called when an attribute readed.
		/// </summary>
		/// <param name="name">The name of the attribute.</param>
		/// <param name="value">The value of the attribute.</param>
		/// <param name="context">An instance of Hashtable to store data.</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context) {}
		#endregion // OnReadAttribute()

		#region OnReadChildNode
		/// <summary>
		/// The method for inheriting, called when a child node readed.
		/// This method is called by the method FromXmlNode(XmlNode).
		/// </summary>
		/// <param name="node">The child node.</param>
		/// <param name="context">An instance of Hashtable to store data.</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {}

		/// <summary>
		/// The method for inheriting, called when a child node readed.
		/// This method is called by the method ReadFrom(XmlReader).
		/// </summary>
		/// <param name="reader">Operate XML file.</param>
		/// <param name="context">An instance of Hashtable to store data.</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }
		#endregion // OnReadChildNode()

		#region OnAfterParse
		/// <summary>
		/// The method for inheriting, called after parse the node.
		/// </summary>
		/// <param name="context">An instance of Hashtable to store data.</param>
		protected virtual void OnAfterParse(Hashtable context) {}
		#endregion // OnAfterParse()

		#region OnAppendAttributes
		/// <summary>
		/// The method for inheriting, called when need to append additional attributes of the class to the XML stream.
		/// </summary>
		/// <param name="writer">The XmlWriter to append to.</param>
		protected virtual void OnAppendAttributes(XmlWriter writer) {}
		#endregion // OnAppendAttributes()

		#region OnAppendChildNodes
		/// <summary>
		/// The method for inheriting, called when need to append child nodes of the class to the XML stream.
		/// </summary>
		/// <param name="writer">The XmlWriter to append to.</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer) {}
		#endregion // OnAppendChildNodes()
		#endregion // Methods
	}
	#endregion // ProductBase
}
