/*
 * Maps an element, "account-password-retrieve-service" by default, that carries a single url
 * attribute, to an object and back, and also lets that object act as a whole XML document. The
 * Load overloads and LoadXml open an XmlTextReader with external resolution off, move to the root
 * element and call ReadFrom, while FromXmlNode parses a DOM node the same way. ToXmlNode,
 * ToXmlDocument, WriteTo and ToString produce the element again. Every child element, and any
 * attribute other than url, is handed to protected hooks that share a per-parse Hashtable seeded
 * with the element name. A concrete subclass below forwards all three constructors.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	using System;
	using System.Xml;
	using System.Collections;
	using System.Text;
	using System.IO;
	using Kumaraji.Xml.Stxd;
	using Response = Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;

	[Serializable]
	public abstract class AccountPasswordRetrieveServiceBase : IXmlDocument
	{
		private IXmlDocument _document = null;
		public virtual IXmlDocument Document { get { return (_document); } set { (_document) = (value); } }
		private IXmlNode _parent = null;
		public virtual IXmlNode Parent { get { return (_parent); } set { (_parent) = (value); } }
		private string _url = null;
		public string Url { get { return (_url); } set { (_url) = (value); } }

		public AccountPasswordRetrieveServiceBase()
		{
			// A standalone instance serves as its own document, so no outer document is needed to
			// parse it.
			_document = this;
		}

		public AccountPasswordRetrieveServiceBase( IXmlDocument document)
		{
			_document = document;
		}

		public AccountPasswordRetrieveServiceBase( IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		public virtual void FromXmlNode( XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException( "node");

			Hashtable context = new Hashtable();
			context[ "_NodeName"] = node.Name;
			OnBeforeParse( context);

			foreach (XmlAttribute attr in node.Attributes) {
				switch (attr.Name) {
					case "url":
						// If the url attribute is missing, any earlier value is kept.
						_url = attr.Value;
						break;
					default:
						OnReadAttribute( attr.Name, attr.Value, context);
						break;
				}
			}

			// No child element is recognised here, so every child node, text and whitespace
			// included, reaches the hook.
			foreach (XmlNode child in node.ChildNodes) {
				switch (child.Name) {
					default:
						OnReadChildNode( child, context);
						break;
				}
			}

			OnAfterParse( context);
		}

		public virtual XmlNode ToXmlNode( XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "account-password-retrieve-service";

			XmlElement node;
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement( name);
				doc.AppendChild( node);
			} else {
				node = doc.CreateElement( name);
			}

			// The url is passed through TypeConvert and DomHelper with a null last argument; the
			// attribute and child hooks are not called on this DOM path.
			DomHelper.AddAttribute( node, "url", TypeConvert.ToString( _url), null);

			return node;
		}

		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// ToXmlNode only creates the element when it is handed a document, so the element is
			// appended here to become the root.
			doc.AppendChild( ToXmlNode( doc, null));
			return doc;
		}

		public virtual void ReadFrom( XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException( "reader");

			// Captured before the attribute loop, because once the reader sits on an attribute
			// IsEmptyElement no longer describes the element.
			bool isEmptyElement = reader.IsEmptyElement;
			string elementName = reader.Name;

			Hashtable context = new Hashtable();
			context[ "_NodeName"] = elementName;
			OnBeforeParse( context);

			while (reader.MoveToNextAttribute()) {
				switch (reader.Name) {
					case "url":
						_url = reader.Value;
						break;
					default:
						OnReadAttribute( reader.Name, reader.Value, context);
						break;
				}
			}

			// A self-closing element has no end tag, so reading further would consume nodes that
			// belong to the parent.
			if (isEmptyElement) {
				OnAfterParse( context);
				return;
			}

			// Set after the hook skips a child, because Skip already leaves the reader on the next
			// node and another Read would lose that node; the loop ends on this element's own end
			// tag.
			bool startTagRead = false;
			while (startTagRead || reader.Read()) {
				startTagRead = false;
				if (reader.NodeType == XmlNodeType.EndElement) {
					break;
				} else if (reader.NodeType != XmlNodeType.Element) {
					continue;
				}

				switch (reader.Name) {
					default:
						// An override must leave the reader on the node after the child element,
						// as the default Skip does.
						OnReadChildNode( reader, context);
						startTagRead = true;
						break;
				}
			}
			OnAfterParse( context);
		}

		public virtual void WriteTo( XmlWriter writer, string name)
		{
			if (writer == null)
				throw new ArgumentNullException( "writer");

			if (name == null || name.Length < 1)
				name = "account-password-retrieve-service";

			writer.WriteStartElement( name);

			// The url is written first, so attributes from OnAppendAttributes follow it and come
			// before any child content.
			XmlWriterHelper.AddAttribute( writer, "url", TypeConvert.ToString( _url), null);

			OnAppendAttributes( writer);

			OnAppendChildNodes( writer);

			writer.WriteEndElement();
		}

		public virtual void Load( Stream stream)
		{
			// The stream is not closed here and stays owned by the caller.
			XmlTextReader reader = new XmlTextReader( stream);
			// With the resolver turned off, the reader does not fetch external DTDs or entities.
			reader.XmlResolver = null;
			// Moves past the declaration, comments and whitespace to the root element, where
			// ReadFrom expects to start.
			reader.MoveToContent();
			ReadFrom( reader);
		}

		public virtual void Load( string fileName)
		{
			// Both the file stream and the XmlTextReader are disposed when parsing ends or throws;
			// the file is opened read-only, shared for reading, through a 1 MiB buffer.
			using (Stream stream = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024))
			using (XmlTextReader reader = new XmlTextReader( stream)) {
				reader.XmlResolver = null;
				reader.MoveToContent();
				ReadFrom( reader);
			}
		}

		public virtual void Load( TextReader txtReader)
		{
			// The TextReader is not closed here and remains owned by the caller.
			XmlTextReader reader = new XmlTextReader( txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom( reader);
		}

		public virtual void LoadXml( string xml)
		{
			// The string is wrapped in a StringReader, which throws if xml is null.
			TextReader txtReader = new StringReader( xml);
			XmlTextReader reader = new XmlTextReader( txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom( reader);
		}

		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			// The null name selects the default element name, and Close flushes the writer into sb
			// before sb is read.
			WriteTo( writer, null);
			writer.Close();
			return sb.ToString();
		}

		protected virtual void OnBeforeParse( Hashtable context) { }
		protected virtual void OnReadAttribute( string name, string value, Hashtable context) { }
		protected virtual void OnReadChildNode( XmlNode node, Hashtable context) { }
		/// <summary>
		/// The reader-based default skips the whole unknown element, while the node-based overload
		/// above ignores it.
		/// </summary>
		protected virtual void OnReadChildNode( XmlReader reader, Hashtable context) { reader.Skip(); }
		protected virtual void OnAfterParse( Hashtable context) { }
		protected virtual void OnAppendAttributes( XmlWriter writer) { }
		protected virtual void OnAppendChildNodes( XmlWriter writer) { }
	} // End of AccountPasswordRetrieveServiceBase class definition

	/// <summary>
	/// Concrete, instantiable form of AccountPasswordRetrieveServiceBase. Each constructor passes
	/// its arguments straight through, so the parameterless one makes the instance its own
	/// document.
	/// </summary>
	[Serializable]
	public class AccountPasswordRetrieveService : AccountPasswordRetrieveServiceBase
	{
		public AccountPasswordRetrieveService() : base() { }
		public AccountPasswordRetrieveService( IXmlDocument document) : base( document) { }
		public AccountPasswordRetrieveService( IXmlDocument document, IXmlNode parent) : base( document, parent) { }
	}
} // End of namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
