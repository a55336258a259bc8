/*
 * Binds a "request" element that carries one optional subscription child to an object and back,
 * through DOM nodes, an XmlReader or an XmlWriter. Parsing walks the attributes and then the
 * children, replaces the Subscription for each matching child, and passes everything else to
 * protected hooks that share a per-parse Hashtable. Writing emits the start tag, hook attributes,
 * the subscription if set, and hook children, then closes the element. Subscription is a concrete
 * subclass of SubscriptionBase with constructors only, and XmlNodeAttrBase holds attribute names
 * such as "seq-no" and "payment-type" as string constants.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendSubscriptionResult.Request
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
			// The parameterless form is for a root object, which acts as its own IXmlDocument and
			// hands that reference to children it creates.
			_document = this;
		}

		///<summary>Basic constructor</summary>
		public RequestBase(IXmlDocument document)
		{
			// For an instance embedded in another document; the given document is kept as is, even
			// null.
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
		/// Null until parsed or set; write paths emit a subscription element only when it is not
		/// null.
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
			// Built per call; "_NodeName" gives hooks the element name, and hooks may add keys
			// that later hooks in the same parse can read.
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			
			XmlAttributeCollection xmlAttrColl = node.Attributes;
			// No attribute is matched by name, so each goes to OnReadAttribute, which the base
			// ignores.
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
			// Text, whitespace and comment nodes are among ChildNodes and, like unknown elements,
			// reach OnReadChildNode.
			foreach (XmlNode child in xmlChildNodes)
			{
				switch (child.Name)
				{
				case "subscription":
					// Each subscription element replaces the previous object, so for two of them
					// only the second is kept.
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
			// Null or "" falls back to "request".
			if (name == null || name.Length < 1)
				name = "request";

			XmlElement _node;
			if (doc == null)
			{
				// Without a caller's document, one is created and the element becomes its root, so
				// the result is never an ownerless node.
				doc = new XmlDocument();
				_node = doc.CreateElement(name);
				doc.AppendChild(_node);
			}
			else
			{
				// The element is not appended in this branch; placing it is the caller's job.
				_node = doc.CreateElement(name);
			}

			// Appending the child's node requires it to come from the same doc, which is why doc
			// is passed on.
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
			// This append is what makes the request element the document root, because ToXmlNode
			// does not attach it when a document is supplied.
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

			// Read first, because after MoveToNextAttribute the reader reports the attribute, not
			// the element; for <request/> with attributes, IsEmptyElement would read false there.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			// Runs before any attribute, so overrides can prepare the context for OnReadAttribute.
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

			// A self-closing element has nothing inside and no end tag, so the method stops after
			// the attributes and leaves the caller to move on.
			if (isEmptyElement)
			{
				OnAfterParse(context);
				return;
			}

			// Tracks whether the reader already stands on an unread node, which is the case after
			// Skip.
			bool reserveCurrentNode = false;
			while (reserveCurrentNode || reader.Read())
			{
				reserveCurrentNode = false;

				// Since child elements are consumed whole, this end tag is this element's own, and
				// the reader returns positioned on it.
				if (reader.NodeType == XmlNodeType.EndElement)
					break;
				// Text, whitespace and other non-element nodes between children are passed over.
				if (reader.NodeType != XmlNodeType.Element)
					continue;

				switch (reader.Name)
				{
				case "subscription":
					_subscription = new Subscription(_document, this);
					// The loop reads again after this, so it relies on Subscription.ReadFrom
					// ending on the subscription element's last node.
					_subscription.ReadFrom(reader);
					break;
				default:
					OnReadChildNode(reader, context);
					// Skip in the default hook leaves the reader on the next sibling or the
					// closing tag. For <request><x/><subscription/></request>, after skipping x
					// the flag makes the loop handle subscription without another Read, which
					// would have jumped past it.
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
			// External DTDs and entities are not resolved.
			xmlReader.XmlResolver = null;
			// Skips the declaration, whitespace and comments so the reader is on the root, where
			// ReadFrom starts.
			xmlReader.MoveToContent();
			ReadFrom(xmlReader);
		}

		/// <summary>Read from a file.</summary>
		public virtual void Load(string fileName)
		{
			// Opens the file read-only with a 1 MB buffer and shared reading; both the stream and
			// the reader are disposed on return or exception.
			using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024))
			using (XmlTextReader xmlReader = new XmlTextReader(fileStream))
			{
				xmlReader.XmlResolver = null;
				xmlReader.MoveToContent();
				ReadFrom(xmlReader);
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
			// No declaration and no indenting, so an object without a subscription renders as
			// <request />.
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();

			XmlWriter xw = XmlWriter.Create(sb, settings);
			WriteTo(xw, null);
			// Closing flushes buffered output into the StringBuilder before it is read.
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
			// The default discards the child and its subtree. An override must likewise leave the
			// reader past the child, or ReadFrom will offer the same element again.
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

	#region Model type Subscription
	///<summary>
	///Model type for xml node "subscription"
	///</summary>
	[Serializable]
	public class Subscription : SubscriptionBase
	{
		#region Constructs
		///<summary>Basic constructor</summary>
		public Subscription() : base()
		{
		}

		///<summary>Basic constructor</summary>
		public Subscription(IXmlDocument document) : base(document)
		{
		}

		///<summary>Basic constructor</summary>
		public Subscription(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
		#endregion
	}
	#endregion

}

namespace Brinovik.Platform.Share.GaldeVel.SendSubscriptionResult.Request
{
	#region Base type for xml node attribute
	///<summary>Base type for xml node attribute</summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>Attribute name constant</summary>
		public const string UserAccount = "user-account";
		/// <summary>Attribute name constant</summary>
		public const string SeqNo = "seq-no";
		/// <summary>Attribute name constant</summary>
		public const string ProdCode = "prod-code";
		/// <summary>Attribute name constant</summary>
		public const string ProdPrice = "prod-price";
		/// <summary>Attribute name constant</summary>
		public const string ProdCount = "prod-count";
		/// <summary>Attribute name constant</summary>
		public const string PaymentTime = "payment-time";
		/// <summary>Attribute name constant</summary>
		public const string State = "state";
		/// <summary>Attribute name constant</summary>
		public const string PaymentType = "payment-type";
	}
	#endregion

}
