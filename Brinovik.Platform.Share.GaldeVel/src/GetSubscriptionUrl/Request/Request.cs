/*
 * Maps a request element, with optional client and subscription children, to and from XML through
 * either a DOM node or a streaming reader and writer. Each Client or Subscription built during
 * parsing gets the request's Document and the request itself as Parent, so the parsed result forms
 * a tree. Parsing runs OnBeforeParse, then OnReadAttribute for every attribute, then dispatches
 * the children by name, and ends with OnAfterParse. Writing emits the hook attributes, the known
 * children and then the hook children. Request is the concrete type and adds only constructors.
 */
using System;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Request
{
	/// <summary>
	/// Implements both the document and the node interface, so a request parsed on its own can be
	/// the Document that its children point back to.
	/// </summary>
	[Serializable]
	public abstract class RequestBase : Kumaraji.Xml.Stxd.IXmlDocument, Kumaraji.Xml.Stxd.IXmlNode
	{
		private Kumaraji.Xml.Stxd.IXmlDocument _document = null;
		/// <summary>
		/// Document to which this node belongs.
		/// </summary>
		public virtual Kumaraji.Xml.Stxd.IXmlDocument Document
		{
			get
			{
				return this._document;
			}
			set
			{
				this._document = value;
			}
		}
		private Kumaraji.Xml.Stxd.IXmlNode _parent = null;
		/// <summary>
		/// Parent node.
		/// </summary>
		public virtual Kumaraji.Xml.Stxd.IXmlNode Parent
		{
			get
			{
				return this._parent;
			}
			set
			{
				this._parent = value;
			}
		}

		
		private Client _client;
		/// <summary>
		/// required.
		/// </summary>
		public Client Client
		{
			get
			{
				return this._client;
			}
			set
			{
				this._client = value;
			}
		}
		private Subscription _subscription;
		/// <summary>
		/// required.
		/// </summary>
		public Subscription Subscription
		{
			get
			{
				return this._subscription;
			}
			set
			{
				this._subscription = value;
			}
		}

		/// <summary>
		/// With no document given, the instance becomes its own Document, and every child created
		/// during parsing inherits it.
		/// </summary>
		public RequestBase()
		{
			this._document = this;
		}
		public RequestBase(Kumaraji.Xml.Stxd.IXmlDocument document)
		{
			this._document = document;
		}
		public RequestBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}

		public virtual void FromXmlNode(System.Xml.XmlNode node)
		{
			if (node == null)
				throw new System.ArgumentNullException("node");

			// A fresh context is made for each parse and holds the element name under "_NodeName".
			// It is handed to every hook, so overrides can share state within one parse.
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);

			foreach (System.Xml.XmlAttribute attribute in node.Attributes)
			{
				switch (attribute.Name)
				{
				default:
					this.OnReadAttribute(attribute.Name, attribute.Value, context);
					break;
				}
			}

			// ChildNodes also yields text, comments and whitespace. Anything not named client or
			// subscription goes to OnReadChildNode, which ignores it by default. A repeated client
			// or subscription replaces the earlier one, so the last one wins.
			foreach (System.Xml.XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name)
				{
				case "client":
					this._client = new Client(this._document, this);
					this._client.FromXmlNode(childNode);
					break;
				case "subscription":
					this._subscription = new Subscription(this._document, this);
					this._subscription.FromXmlNode(childNode);
					break;
				default:
					this.OnReadChildNode(childNode, context);
					break;
				}
			}
			
			this.OnAfterParse(context);
		}

		/// <summary>
		/// Builds a DOM element holding only the client and subscription children, because the
		/// OnAppend hooks are not called on this path. A null or empty name falls back to
		/// "request".
		/// </summary>
		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "request";

			System.Xml.XmlElement node;
			// With no document, a new one is created and the element becomes its root. With a
			// document, the element is created but the caller must append it.
			if (doc == null)
			{
				doc = new System.Xml.XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}
			if (this._client != null)
				node.AppendChild(this._client.ToXmlNode(doc, "client"));
			if (this._subscription != null)
				node.AppendChild(this._subscription.ToXmlNode(doc, "subscription"));
			
			return node;
		}

		public virtual System.Xml.XmlDocument ToXmlDocument()
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.AppendChild(this.ToXmlNode(doc, null));
			return doc;
		}
		
		public virtual void ReadFrom(System.Xml.XmlReader reader)
		{
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// Captured before the attribute loop, because once the reader sits on an attribute,
			// IsEmptyElement no longer describes the element.
			bool isEmptyElement = reader.IsEmptyElement;
			string name = reader.Name;
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = name;
			this.OnBeforeParse(context);

			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
				default:
					this.OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}

			if (isEmptyElement)
			{
				this.OnAfterParse(context);
			} else {
				// After the Skip in the default branch, the reader already rests on the following
				// node, so the next Read is bypassed to keep that node. Example: in
				// <request><x>1</x><client/></request>, skipping x lands on client, which is then
				// handled without another Read.
				bool passReadNext = false;
				while (passReadNext || reader.Read())
				{
					passReadNext = false;
					if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
						break;
					
					if (reader.NodeType != System.Xml.XmlNodeType.Element)
						continue;
					
					switch (reader.Name)
					{
					case "client":
						// Client.ReadFrom leaves the reader within the client element, and this
						// loop's next Read steps past it.
						this._client = new Client(this._document, this);
						this._client.ReadFrom(reader);
						break;
					case "subscription":
						this._subscription = new Subscription(this._document, this);
						this._subscription.ReadFrom(reader);
						break;
					default:
						this.OnReadChildNode(reader, context);
						passReadNext = true;
						break;
					}
				}
				this.OnAfterParse(context);
			}
		}

		public virtual void WriteTo(System.Xml.XmlWriter writer, string name)
		{
			if (writer == null)
				throw new System.ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "request";
			
			writer.WriteStartElement(name);

			// Hook attributes must come before any child element, because an XmlWriter cannot add
			// attributes once content has started.
			this.OnAppendAttributes(writer);
			if (this._client != null)
				this._client.WriteTo(writer, "client");
			if (this._subscription != null)
				this._subscription.WriteTo(writer, "subscription");
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public virtual void Load(System.IO.Stream stream)
		{
			// A null XmlResolver keeps external DTDs and entities from being fetched.
			// MoveToContent skips the declaration, comments and whitespace so that ReadFrom starts
			// on the root element.
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stream);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		public virtual void Load(string fileName)
		{
			// Opens the file read-only with shared read access and a 1 MiB buffer. Closing the
			// reader in finally also closes the file, even when parsing throws.
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576));
			try
			{
				reader.XmlResolver = null;
				reader.MoveToContent();
				this.ReadFrom(reader);
			}
			finally
			{
				reader.Close();
			}
		}

		public virtual void Load(System.IO.TextReader txtReader)
		{
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		public virtual void LoadXml(string xml)
		{
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		public override string ToString()
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;; 
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}
		
		protected virtual void OnBeforeParse(System.Collections.Hashtable context)
		{
		}

		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context)
		{
		}

		protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context)
		{
		}

		/// <summary>
		/// The default discards an unknown element with its whole subtree. An override must also
		/// leave the reader on the node after the element, because ReadFrom skips its next Read
		/// after this hook.
		/// </summary>
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context)
		{
			reader.Skip();
		}

		protected virtual void OnAfterParse(System.Collections.Hashtable context)
		{
		}

		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer)
		{
		}

		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer)
		{
		}
	}
	
	[Serializable]
	public class Request : RequestBase
	{
		public Request()
		{
		}
		public Request(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document)
		{
		}
		public Request(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent)
		{
		}
	}
}
