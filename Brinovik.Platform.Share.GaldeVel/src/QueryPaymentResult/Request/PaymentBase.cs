using Kumaraji.Xml.Stxd;
using System;
using System.Collections;
using System.Text;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Request
{
	#region PaymentBase
	/// <summary>
	/// The base class of the class Payment.
	/// </summary>
	[Serializable]
	public abstract class PaymentBase : IXmlNode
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
		/// Get/Set the value of attribute "seq-no".
		/// </summary>
		public string SeqNo
		{
			get { return _seqNo; }
			set { _seqNo = value; }
		}
		/// <summary>
		/// Null until assigned or read. The sequence number is kept as text with no parsing, and a
		/// parse without "seq-no" leaves the earlier value.
		/// </summary>
		private string _seqNo = null;

		#endregion //Properties

		#region Construction
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentBase()
		{
			// Default constructor do nothing.
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="document">
		/// The document that root node will belong to.
		/// </param>
		public PaymentBase(IXmlDocument document)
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
		public PaymentBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion //Construction

		#region Methods
		#region FromXmlNode
		/// <summary>
		/// The method create an instance of class Payment from the parameter node.
		/// </summary>
		/// <param name="node">
		/// The XmlNode that the instance of the class created from.
		/// </param>
		public virtual void FromXmlNode(XmlNode node)
		{
			// The node should be an element, because node.Attributes is null for other node types
			// and the loop below would fail.
			if (node == null) throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			// The element name is placed in the context before OnBeforeParse so that every hook
			// can see it.
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			// Read attributes
			foreach (XmlAttribute attr in node.Attributes)
			{
				// "seq-no" is stored directly. Every other attribute goes to OnReadAttribute, so a
				// subclass can handle extra attributes.
				switch (attr.Name)
				{
				case "seq-no":
					_seqNo = attr.Value;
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
				// All children, including text and whitespace, reach the hook. The default ignores
				// them, so child content is dropped unless overridden.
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
			// A null or empty name becomes "payment", the same default WriteTo uses.
			if (name == null || name.Length < 1) name = "payment";

			XmlElement root;
			// Without a document a new one is made with this element as root. Otherwise the
			// element is created but not attached, and the caller must append it.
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

			DomHelper.AddAttribute(root, "seq-no", TypeConvert.ToString(_seqNo), null);
			// Only "seq-no" is set here. The OnAppend hooks run only in WriteTo.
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
			// The reader must be on this element's start tag.
			if (reader == null) throw new ArgumentNullException("reader");

			// Read before moving onto attributes, which changes reader.Name.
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
				case "seq-no":
					_seqNo = reader.Value;
					break;
				default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}

			// A self-closing element has no end tag to reach, so the child loop is skipped.
			// OnAfterParse still runs.
			if (empty) { OnAfterParse(context); return; }

			// Read child nodes
			bool currentIsNode = false;
			// OnReadChildNode leaves the reader on the node after the child, as Skip does.
			// currentIsNode keeps the next Read from skipping that node.
			while (currentIsNode || reader.Read())
			{
				currentIsNode = false;
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					// Children are consumed whole, so this is the element's own end tag. The
					// reader is left on it.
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
			if (name == null || name.Length < 1) name = "payment";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo), null);

			// Hook attributes go before child nodes, because XmlWriter cannot add attributes once
			// content has started.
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
			// No declaration and no indentation, so the text is a single element. Close flushes
			// into sb before it is read.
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
	#endregion // PaymentBase
}
