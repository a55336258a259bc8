/*
 * Converts a "request" element with one optional subscription child to an object and back. Input
 * can come from a DOM node or an XmlReader, and the Load overloads and LoadXml open a reader, go
 * to the root and call ReadFrom. Output can go to an XmlNode, a new XmlDocument, or an XmlWriter,
 * which ToString uses. Attributes and unmatched children are handed to overridable hooks that
 * share one Hashtable per parse, between OnBeforeParse and OnAfterParse.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Request
{
	///<summary>
	///Basic type for xml node 'request'.
	///</summary>
	[Serializable]
	public abstract class RequestBase : IXmlDocument, IXmlNode
	{
		#region Inline Type Fields
		#endregion

		#region Constructs
		///<summary>Basic constructor</summary>
		public RequestBase()
		{
			// A top-level instance is its own document; that reference is what the subscription
			// child receives when it is created during parsing.
			_document = this;
		}

		///<summary>Basic constructor</summary>
		public RequestBase(IXmlDocument document)
		{
			_document = document;
		}

		///<summary>Basic constructor</summary>
		public RequestBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Fields
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// Stays null unless a subscription element is read or the property is set; writers then
		/// emit no subscription element.
		/// </summary>
		private Subscription _subscription;
		#endregion

		#region Public Properties
		/// <summary>Document.</summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		/// <summary>Parent xml node.</summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		/// <summary>
		/// Node subscription not optional
		/// </summary>
		public Subscription Subscription
		{
			get { return _subscription; }
			set { _subscription = value; }
		}
		#endregion

		#region Read from a xml node
		///<summary>Read from a xml node.</summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			// The context lives only for this call and starts with the element name under
			// "_NodeName", available to every hook.
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			
			XmlAttributeCollection xmlAttrColl = node.Attributes;
			// No attribute name is handled directly, so each one reaches OnReadAttribute, which
			// ignores it in the base.
			foreach (XmlAttribute xmlAttr in xmlAttrColl)
			{
				switch (xmlAttr.Name)
				{
				default:
					OnReadAttribute(xmlAttr.Name, xmlAttr.Value, context);
					break;
				}
			}

			XmlNodeList xmlChildNodes = node.ChildNodes;
			// Text, whitespace and comment nodes are in ChildNodes too, and they reach
			// OnReadChildNode along with unknown elements.
			foreach (XmlNode child in xmlChildNodes)
			{
				switch (child.Name)
				{
				case "subscription":
					// A repeated subscription element overwrites the earlier object, so the last
					// one is kept.
					_subscription = new Subscription(_document, this);
					_subscription.FromXmlNode(child);
					break;
				default:
					OnReadChildNode(child, context);
					break;
				}
			}
			OnAfterParse(context);
		}
		#endregion

		#region Write to a xml node
		///<summary>Write to a xml node.</summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// Falls back to "request" when no name is given, whether it is null or "".
			if (name == null || name.Length < 1)
				name = "request";

			XmlElement _node;
			if (doc == null)
			{
				// A missing document is created here and the element is made its root, so callers
				// get a node that belongs to a document.
				doc = new XmlDocument();
				_node = doc.CreateElement(name);
				doc.AppendChild(_node);
			}
			else
			{
				// When the caller supplies the document, the element is returned unattached for
				// the caller to place.
				_node = doc.CreateElement(name);
			}

			if (_subscription != null)
				_node.AppendChild(_subscription.ToXmlNode(doc, "subscription"));
			return _node;
		}
		#endregion

		#region To a xml file
		///<summary>Write to a xml document and return it.</summary>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// ToXmlNode only creates the element for a supplied document, so this append is what
			// makes it the root.
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}
		#endregion

		#region Read from a xml reader
		///<summary>Read from a xml reader.</summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Captured while the reader is still on the element; after MoveToNextAttribute, Name
			// and IsEmptyElement refer to the attribute.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);
			
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
				default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}

			// For <request/> there is no content or end tag to read, so the method stops after the
			// attributes and leaves the reader on them.
			if (isEmptyElement)
			{
				OnAfterParse(context);
				return;
			}

			// True after a default child, because Skip has already advanced the reader to the
			// following node, which must be examined before any further Read.
			bool reserveCurrentNode = false;
			while (reserveCurrentNode || reader.Read())
			{
				reserveCurrentNode = false;

				// Children are consumed completely by their own ReadFrom or by Skip, so the end
				// tag that stops the loop is this element's, and the reader is left on it.
				if (reader.NodeType == XmlNodeType.EndElement)
					break;
				if (reader.NodeType != XmlNodeType.Element)
					continue;

				switch (reader.Name)
				{
				case "subscription":
					_subscription = new Subscription(_document, this);
					// Read is called again after this returns, so the child's ReadFrom has to stop
					// on the last node of the subscription element.
					_subscription.ReadFrom(reader);
					break;
				default:
					OnReadChildNode(reader, context);
					reserveCurrentNode = true;
					break;
				}
			}
			OnAfterParse(context);
		}
		#endregion

		#region Write to a xml writer
		///<summary>Write to a xml writer.</summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "request";

			writer.WriteStartElement(name);
			OnAppendAttributes(writer);
			if (_subscription != null)
				_subscription.WriteTo(writer, "subscription");
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		#endregion


		#region Load from a file

		/// <summary>Read from a file.</summary>
		public virtual void Load(Stream stream)
		{
			XmlTextReader xmlReader = new XmlTextReader(stream);
			// Without a resolver, references to external DTDs or entities are not fetched.
			xmlReader.XmlResolver = null;
			// Puts the reader on the root element, past the declaration, comments and whitespace,
			// as ReadFrom requires.
			xmlReader.MoveToContent();
			ReadFrom(xmlReader);
		}

		/// <summary>Read from a file.</summary>
		public virtual void Load(string fileName)
		{
			// The file is opened read-only with a 1 MB buffer, sharing reads. The finally block
			// closes the reader even if parsing throws.
			XmlTextReader xmlReader = new XmlTextReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024));
			try
			{
				xmlReader.XmlResolver = null;
				xmlReader.MoveToContent();
				ReadFrom(xmlReader);
			}
			finally
			{
				xmlReader.Close();
			}
		}

		/// <summary>Read from a file.</summary>
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader xmlReader = new XmlTextReader(txtReader);
			xmlReader.XmlResolver = null;
			xmlReader.MoveToContent();
			ReadFrom(xmlReader);
		}
		
		/// <summary>Read from Xml string.</summary>
		public virtual void LoadXml(string xml)
		{
			XmlTextReader xmlReader = new XmlTextReader(new StringReader(xml));
			xmlReader.XmlResolver = null;
			xmlReader.MoveToContent();
			ReadFrom(xmlReader);
		}

		/// <summary>Returns XML data contained in this node.</summary>
		public override string ToString() {
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			// One line with no XML declaration; an empty object gives <request />.
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();

			XmlWriter xw = XmlWriter.Create(sb, settings);
			WriteTo(xw, null);
			// Close flushes buffered output into sb before it is read.
			xw.Close();

			return sb.ToString();
		}
		#endregion


		#region Overridable Methods
		///<summary>Called before parsing all the attributes and child nodes.</summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{}

		///<summary>Read attribute and value.</summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{}

		///<summary>Read child node using DOM mode.</summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{}

		///<summary>Read child node using XmlReader, reader.Read should be invoked here.</summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// The base skips the child with its subtree. An override has to leave the reader past
			// the child too, since the caller does not read again and would meet the same element.
			reader.Skip();
		}

		///<summary>Call after parsing the entire node.</summary>
		protected virtual void OnAfterParse(Hashtable context)
		{}

		///<summary>Write attributes.</summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{}

		///<summary>Write child nodes.</summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{}
		#endregion
	}
}
