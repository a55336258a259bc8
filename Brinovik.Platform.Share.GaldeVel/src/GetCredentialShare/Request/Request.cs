/*
 * Maps an XML element named "request" to an object that holds one optional share-credential child,
 * and maps it back. Reading goes through the DOM (FromXmlNode) or through a forward-only XmlReader
 * (ReadFrom), which every Load overload and LoadXml feed after moving to the root. Writing
 * produces an XmlNode, a new XmlDocument, or output on an XmlWriter, and ToString relies on the
 * writer path. Each parse runs the protected hooks in order (OnBeforeParse, OnReadAttribute per
 * attribute, OnReadChildNode per unmatched child, OnAfterParse) and hands them one Hashtable for
 * shared state. Request is the concrete type built on RequestBase.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetCredentialShare.Request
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
			// With no owning document given, the instance serves as its own document, and that is
			// the document passed to the share-credential child it creates.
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
		/// Null until a share-credential element is parsed or the property is set; every write path
		/// leaves the element out while it is null.
		/// </summary>
		private ShareCredential _shareCredential;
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
		/// Node share-credential not optional
		/// </summary>
		public ShareCredential ShareCredential
		{
			get { return _shareCredential; }
			set { _shareCredential = value; }
		}
		#endregion

		#region Read from a xml node
		///<summary>Read from a xml node.</summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// A fresh context for each parse, seeded with the element name under "_NodeName" so
			// hooks can tell which element they are in.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			
			XmlAttributeCollection xmlAttrColl = node.Attributes;
			// The switch has no named case, so each attribute goes to OnReadAttribute, which does
			// nothing in the base.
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
			// ChildNodes also holds text, whitespace and comment nodes; any node not named
			// share-credential, those included, goes to the DOM-mode OnReadChildNode.
			foreach (XmlNode child in xmlChildNodes)
			{
				switch (child.Name)
				{
				case "share-credential":
					// Each match builds a new child object and replaces the earlier one, so with
					// two share-credential elements the last one wins.
					_shareCredential = new ShareCredential(_document, this);
					_shareCredential.FromXmlNode(child);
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
			// A null or empty name falls back to the default, so ToXmlNode(doc, "") yields a
			// <request> element.
			if (name == null || name.Length < 1)
				name = "request";

			XmlElement _node;
			if (doc == null)
			{
				// With no document supplied, a new one is made and the element becomes its root,
				// so the returned node still has an owner document.
				doc = new XmlDocument();
				_node = doc.CreateElement(name);
				doc.AppendChild(_node);
			}
			else
			{
				// The element is created but not attached here; the caller must append it where it
				// belongs.
				_node = doc.CreateElement(name);
			}

			if (_shareCredential != null)
				_node.AppendChild(_shareCredential.ToXmlNode(doc, "share-credential"));
			return _node;
		}
		#endregion

		#region To a xml file
		///<summary>Write to a xml document and return it.</summary>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// Giving ToXmlNode a document means it only creates the element, and appending it here
			// makes that element the root.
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

			// Both values are taken before moving to the attributes. Once the reader sits on an
			// attribute, Name is the attribute's name and IsEmptyElement no longer describes the
			// element.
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

			// A self-closing <request/> has no content and no end tag, so reading further would
			// consume the parent's nodes. The reader is left on the element or on its last
			// attribute.
			if (isEmptyElement)
			{
				OnAfterParse(context);
				return;
			}

			// Set after a skipped child, because Skip already leaves the reader on the next node
			// and another Read would step over it. For <request><x><y/></x></request>, Skip on x
			// lands on </request>, and the loop sees that end tag without reading again.
			bool reserveCurrentNode = false;
			while (reserveCurrentNode || reader.Read())
			{
				reserveCurrentNode = false;

				// Each child is consumed whole by its own ReadFrom or by Skip, so the first end
				// tag seen here is this element's own, and ReadFrom returns with the reader on it.
				if (reader.NodeType == XmlNodeType.EndElement)
					break;
				if (reader.NodeType != XmlNodeType.Element)
					continue;

				switch (reader.Name)
				{
				case "share-credential":
					_shareCredential = new ShareCredential(_document, this);
					// The loop calls Read next, which assumes the child's ReadFrom leaves the
					// reader on that child's last node.
					_shareCredential.ReadFrom(reader);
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
			if (_shareCredential != null)
				_shareCredential.WriteTo(writer, "share-credential");
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		#endregion


		#region Load from a file

		/// <summary>Read from a file.</summary>
		public virtual void Load(Stream stream)
		{
			XmlTextReader xmlReader = new XmlTextReader(stream);
			// With no resolver, external DTDs or entities referenced by the input are not fetched.
			xmlReader.XmlResolver = null;
			// Moves past the declaration, whitespace and comments to the root element, which
			// ReadFrom expects to be the current node.
			xmlReader.MoveToContent();
			ReadFrom(xmlReader);
		}

		/// <summary>Read from a file.</summary>
		public virtual void Load(string fileName)
		{
			// The file is opened read-only with a 1 MB buffer and other readers allowed. Both the
			// stream and the reader are disposed whether ReadFrom returns or throws.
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
			// With no declaration and no indenting, the result is a bare one-line element; with no
			// share-credential it is <request />.
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();

			XmlWriter xw = XmlWriter.Create(sb, settings);
			WriteTo(xw, null);
			// Closing flushes the writer into the StringBuilder, so it must happen before sb is
			// read.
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
			// The default skips the unknown child and its subtree. An override must also move past
			// the child, because ReadFrom will not call Read again and would hand the same element
			// back to this hook.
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

	#region Model type Request
	///<summary>
	///Model type for xml node "request"
	///</summary>
	[Serializable]
	public class Request : RequestBase
	{
		#region Constructs
		///<summary>Basic constructor</summary>
		public Request() : base()
		{
		}

		///<summary>Basic constructor</summary>
		public Request(IXmlDocument document) : base(document)
		{
		}

		///<summary>Basic constructor</summary>
		public Request(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
		#endregion
	}
	#endregion
}
