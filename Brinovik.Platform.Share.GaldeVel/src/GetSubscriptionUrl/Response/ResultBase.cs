/*
 * Represents a result element with a code attribute and an optional nested subscription element,
 * read and written through DOM or streaming paths and overridable hooks. It also implements
 * IXmlDocument. The parameterless constructor makes the instance its own document, and the Load
 * and LoadXml overloads open an XmlTextReader with no resolver, move it to the root element and
 * hand it to ReadFrom. A subscription child becomes a new Subscription, given this result's
 * document and this object as parent, and it parses itself; other children go to OnReadChildNode.
 * On output, code is written first, then the subscription if present, then subclass content.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

using Kumaraji.Xml.Stxd;

using Brinovik.Platform.Share.GaldeVel;

namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Response {

	[Serializable]
	public abstract class ResultBase : IXmlDocument, IXmlNode {
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _code = null;
		/// <summary>
		/// Stays null when no subscription child is parsed. A later subscription child replaces an
		/// earlier one, so only the last is kept.
		/// </summary>
		private Subscription _subscription;
		public virtual IXmlDocument Document {
			get { return _document; }
			set { _document = value; }
		}

		public virtual IXmlNode Parent {
			get { return _parent; }
			set { _parent = value; }
		}

		public string Code {
			get { return _code; }
			set { _code = value; }
		}
		public Subscription Subscription {
			get { return _subscription; }
			set { _subscription = value; }
		}
		public ResultBase() {
			// A standalone result acts as its own document, and that reference is handed down to
			// the Subscription it creates.
			_document = this;
		} // End Constructor

		public ResultBase(IXmlDocument document) {
			_document = document;
		} // End Constructor

		public ResultBase(IXmlDocument document, IXmlNode parent) {
			_document = document;
			_parent = parent;
		} // End Constructor
		public virtual void FromXmlNode(XmlNode node) {
			if(node == null) throw new ArgumentNullException("node");
			Hashtable htContext = new Hashtable();
			htContext["_NodeName"] = node.Name;
			OnBeforeParse(htContext);

			foreach(XmlAttribute attr in node.Attributes) {
				switch(attr.Name) {
					case "code":
						_code = attr.Value;
						break;
					default:
						OnReadAttribute(attr.Name, attr.Value, htContext);
						break;
			} // End switch
			} // End foreach

			foreach(XmlNode E_node in node.ChildNodes) {
				switch(E_node.Name) {
					case "subscription":
						_subscription = new Subscription(_document, this);
						_subscription.FromXmlNode(E_node);
						break;
					default:
						OnReadChildNode(E_node, htContext);
						break;
			} // End switch
			} // End foreach

			OnAfterParse(htContext);
		} // End Function FromXmlNode

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
			if(name == null || name.Length < 1) name = "result";
			XmlElement element;
			if(doc == null) {
				doc = new XmlDocument();
				element = doc.CreateElement(name);
				doc.AppendChild(element);
			} else {
				element = doc.CreateElement(name);
			} // End if

			DomHelper.AddAttribute(element, "code", TypeConvert.ToString(_code), null);
			if (_subscription != null) element.AppendChild(_subscription.ToXmlNode(doc, "subscription"));
			return element;
		} // End Function ToXmlNode

		/// <summary>
		/// The new document is passed in so ToXmlNode only creates the element, which is then
		/// appended here as root. Passing null would build it inside a separate document that is
		/// then discarded.
		/// </summary>
		public virtual XmlDocument ToXmlDocument() {
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		} // End Function ToXmlDocument

		public virtual void ReadFrom(XmlReader reader) {
			if(reader == null) throw new ArgumentNullException("reader");
			bool empty = reader.IsEmptyElement;

			string nodeName = reader.Name;
			Hashtable htContext = new Hashtable();
			htContext["_NodeName"] = nodeName;

			OnBeforeParse(htContext);

			while(reader.MoveToNextAttribute()) {
				switch(reader.Name) {
					case "code":
						_code = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, htContext);
						break;
				} // End switch
			} // End while

			if(empty) {
				OnAfterParse(htContext);
				return;
			}

			bool isMoved = false;
			// The subscription branch leaves isMoved false, so Read runs after
			// Subscription.ReadFrom. This steps past it correctly only if that call ends on the
			// subscription's end tag or last attribute, as this method does.
			while(isMoved || reader.Read()) {
				isMoved = false;
				if(reader.NodeType == XmlNodeType.EndElement) {
					break;
				} else if(reader.NodeType != XmlNodeType.Element) {
					continue;
				} // End if

				switch(reader.Name) {
					case "subscription":
						_subscription = new Subscription(_document, this);
						_subscription.ReadFrom(reader);
						break;
					default:
						OnReadChildNode(reader, htContext);
						isMoved = true;
						break;
				} // End switch
			} // End while

			OnAfterParse(htContext);
		} // End Function ReadFrom

		public virtual void WriteTo(XmlWriter writer, string name) {
			if(writer == null) throw new ArgumentNullException("writer");
			if(name == null || name.Length < 1) name = "result";

			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code), null);
			OnAppendAttributes(writer);
			if (_subscription != null) _subscription.WriteTo(writer, "subscription");
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		} // End Function WriteTo

		/// <summary>
		/// The reader is not closed, so the stream stays open and remains the caller's to dispose.
		/// </summary>
		public virtual void Load(Stream stream) {
			XmlTextReader reader = new XmlTextReader(stream);
			// With no resolver, external DTDs and entities referenced by the input are not
			// fetched.
			reader.XmlResolver = null;
			// MoveToContent skips the declaration, whitespace and comments. ReadFrom then starts
			// on the root element and sees its name and attributes.
			reader.MoveToContent();
			ReadFrom(reader);
		} // End Function Load

		public virtual void Load(string fileName) {
			// The buffer is 1024 << 10 = 1,048,576 bytes. The reader is closed in finally and the
			// stream is disposed by using, even when parsing throws.
			using(FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, (1024 << 10))) {
				XmlTextReader reader = new XmlTextReader(fileStream);
				try {
					reader.XmlResolver = null;
					reader.MoveToContent();
					ReadFrom(reader);
				} finally {
					reader.Close();
				}
			}
		} // End Function Load

		public virtual void Load(TextReader txtReader) {
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		} // End Function Load

		/// <summary>
		/// A null xml string reaches StringReader's constructor, which throws ArgumentNullException
		/// before any parsing.
		/// </summary>
		public virtual void LoadXml(string xml) {
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		} // End Function LoadXml

		public override string ToString() {
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		} // End Function ToString

		protected virtual void OnBeforeParse(Hashtable context) {
		} // End Function OnBeforeParse

		protected virtual void OnReadAttribute(string name, string value, Hashtable context) {
		} // End Function OnReadAttribute

		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {
		} // End Function OnReadChildNode

		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) {
			// Unknown element children are skipped whole, leaving the reader on the next node for
			// ReadFrom's loop.
			reader.Skip();
		} // End Function OnReadChildNode

		protected virtual void OnAfterParse(Hashtable context) {
		} // End Function OnAfterParse

		protected virtual void OnAppendAttributes(XmlWriter writer) {
		} // End Function OnAppendAttributes

		protected virtual void OnAppendChildNodes(XmlWriter writer) {
		} // End Function OnAppendChildNodes
	} // End Class ResultBase
} // End Namespace
