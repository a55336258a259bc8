/*
 * Maps an element, "account-name-modify-service" by default, that carries a single url attribute,
 * to an object and back, and also lets that object stand as a whole XML document. Reading goes
 * through ReadFrom. The Load overloads and LoadXml reach it after opening an XmlTextReader with
 * external resolution turned off and moving to the root element, and FromXmlNode does the same
 * work over a DOM node. Writing goes through ToXmlNode, ToXmlDocument or WriteTo, and ToString
 * serialises through WriteTo. Every child element, and any attribute other than url, is left to
 * the protected hooks, which share a per-parse Hashtable seeded with the element name.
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
	public abstract class AccountNameModifyServiceBase : IXmlDocument
	{
		private IXmlDocument _document = null;
		public virtual IXmlDocument Document { get { return (_document); } set { (_document) = (value); } }
		private IXmlNode _parent = null;
		public virtual IXmlNode Parent { get { return (_parent); } set { (_parent) = (value); } }
		private string _url = null;
		public string Url { get { return (_url); } set { (_url) = (value); } }

		public AccountNameModifyServiceBase()
		{
			// A standalone instance is its own document, so parsing it needs no outer document.
			_document = this;
		}

		public AccountNameModifyServiceBase( IXmlDocument document)
		{
			_document = document;
		}

		public AccountNameModifyServiceBase( IXmlDocument document, IXmlNode parent)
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

			// No child element is recognised, so every child node, including text and whitespace,
			// goes to the hook.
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
				name = "account-name-modify-service";

			XmlElement node;
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement( name);
				doc.AppendChild( node);
			} else {
				node = doc.CreateElement( name);
			}

			// The url is passed through TypeConvert and DomHelper with a null last argument; the
			// hooks are not called on this DOM path.
			DomHelper.AddAttribute( node, "url", TypeConvert.ToString( _url), null);

			return node;
		}

		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// ToXmlNode only creates the element when it is given a document, so the element must
			// be appended here to become the root.
			doc.AppendChild( ToXmlNode( doc, null));
			return doc;
		}

		public virtual void ReadFrom( XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException( "reader");

			// Captured before the attribute loop, because on an attribute node IsEmptyElement no
			// longer refers to the element.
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

			if (isEmptyElement) {
				OnAfterParse( context);
				return;
			}

			// Example: for <account-name-modify-service
			// url="u"><a/></account-name-modify-service>, Skip on a lands on the end tag, the flag
			// stops a further Read, and the loop ends on that end tag.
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
						// An override must leave the reader on the node after the child, as Skip
						// does, because no Read follows.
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
				name = "account-name-modify-service";

			writer.WriteStartElement( name);

			// The url is written first, so hook attributes follow it and come before any child
			// content.
			XmlWriterHelper.AddAttribute( writer, "url", TypeConvert.ToString( _url), null);

			OnAppendAttributes( writer);

			OnAppendChildNodes( writer);

			writer.WriteEndElement();
		}

		public virtual void Load( Stream stream)
		{
			// The stream is neither closed nor disposed here, so it stays owned by the caller.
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
			// The file is opened read-only, shared for reading, through a 1 MiB buffer, and is
			// closed when parsing ends or throws; the XmlTextReader itself is not disposed.
			using (Stream stream = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024)) {
				XmlTextReader reader = new XmlTextReader( stream);
				reader.XmlResolver = null;
				reader.MoveToContent();
				ReadFrom( reader);
			}
		}

		public virtual void Load( TextReader txtReader)
		{
			// The TextReader is not closed here and stays owned by the caller.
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
		protected virtual void OnReadChildNode( XmlReader reader, Hashtable context) { reader.Skip(); }
		protected virtual void OnAfterParse( Hashtable context) { }
		protected virtual void OnAppendAttributes( XmlWriter writer) { }
		protected virtual void OnAppendChildNodes( XmlWriter writer) { }
	} // End of AccountNameModifyServiceBase class definition
} // End of namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
