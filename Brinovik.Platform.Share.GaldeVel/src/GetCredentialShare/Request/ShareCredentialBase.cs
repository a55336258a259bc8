using Kumaraji.Xml.Stxd;
using System;
using System.Collections;
using System.Text;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.GetCredentialShare.Request
{
	#region ShareCredentialBase
	/// <summary>
	/// The base class of the class ShareCredential.
	/// </summary>
	[Serializable]
	public abstract class ShareCredentialBase : IXmlNode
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
		/// Get/Set the value of attribute "domain".
		/// </summary>
		public string Domain
		{
			get { return _domain; }
			set { _domain = value; }
		}
		/// <summary>
		/// Stays null until assigned or read. A parse of a node without "domain" leaves the value
		/// already here, so reusing one instance can carry a value over.
		/// </summary>
		private string _domain = null;

		/// <summary>
		/// Get/Set the value of attribute "client-ip".
		/// </summary>
		public string ClientIp
		{
			get { return _clientIp; }
			set { _clientIp = value; }
		}
		private string _clientIp = null;

		#endregion //Properties

		#region Construction
		/// <summary>
		/// Constructor.
		/// </summary>
		public ShareCredentialBase()
		{
			// Default constructor do nothing.
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="document">
		/// The document that root node will belong to.
		/// </param>
		public ShareCredentialBase(IXmlDocument document)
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
		public ShareCredentialBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion //Construction

		#region Methods
		#region FromXmlNode
		/// <summary>
		/// The method create an instance of class ShareCredential from the parameter node.
		/// </summary>
		/// <param name="node">
		/// The XmlNode that the instance of the class created from.
		/// </param>
		public virtual void FromXmlNode(XmlNode node)
		{
			// The node should be an element, because the attribute loop reads node.Attributes,
			// which XmlNode gives as null for other node types.
			if (node == null) throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			// The element name goes into the context before OnBeforeParse so that every hook can
			// see which element is being parsed.
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			// Read attributes
			foreach (XmlAttribute attr in node.Attributes)
			{
				// Known attributes are stored directly and any other attribute goes to
				// OnReadAttribute, so a subclass can accept extra attributes without changing this
				// switch.
				switch (attr.Name)
				{
				case "domain":
					_domain = attr.Value;
					break;
				case "client-ip":
					_clientIp = attr.Value;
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
				// Every child is passed on, including text, whitespace and comments. The default
				// hook ignores them all, so children are dropped unless a subclass overrides it.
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
			// A null or empty name falls back to "share-credential", the same default WriteTo
			// uses.
			if (name == null || name.Length < 1) name = "share-credential";

			XmlElement root;
			// With no document a new one is made and the element becomes its root. With a given
			// document the element is created but not attached, so the caller must append it.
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

			DomHelper.AddAttribute(root, "domain", TypeConvert.ToString(_domain), null);
			DomHelper.AddAttribute(root, "client-ip", TypeConvert.ToString(_clientIp), null);
			// Only the two fixed attributes are set here. The OnAppend hooks are called by WriteTo
			// alone, so attributes added by a subclass do not appear in this node.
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
			// The reader must be positioned on this element's start tag, since the name and
			// attributes are taken from the current node.
			if (reader == null) throw new ArgumentNullException("reader");

			// Both values are captured before the attribute loop, because moving onto attributes
			// changes reader.Name.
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
				case "domain":
					_domain = reader.Value;
					break;
				case "client-ip":
					_clientIp = reader.Value;
					break;
				default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}

			// A self-closing element has no content or end tag, so reading on would consume the
			// parent's nodes. The after-parse hook still runs.
			if (empty) { OnAfterParse(context); return; }

			// Read child nodes
			bool currentIsNode = false;
			// OnReadChildNode leaves the reader on the node after the child, as Skip does by
			// default. currentIsNode stops the next Read from jumping over that node, which may be
			// a sibling element or the closing tag.
			while (currentIsNode || reader.Read())
			{
				currentIsNode = false;
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					// Children are consumed whole by the hook, so the first end tag met is this
					// element's own. The reader is left on it, not past it.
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
			if (name == null || name.Length < 1) name = "share-credential";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "domain", TypeConvert.ToString(_domain), null);
			XmlWriterHelper.AddAttribute(writer, "client-ip", TypeConvert.ToString(_clientIp), null);

			// Hook attributes must come before any child content, because XmlWriter cannot add
			// attributes once element content has started.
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
			// No declaration and no indentation, so the result is only this element on one line.
			// Close flushes the writer into sb before it is read.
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
	#endregion // ShareCredentialBase
}
