/*
 * Reads and writes an XML element whose required "url" attribute becomes the Url property, through
 * either a DOM node or a streaming reader and writer. FromXmlNode and ReadFrom both call the parse
 * hooks in this order: OnBeforeParse, then OnReadAttribute for each unknown attribute, then
 * OnReadChildNode for each child, then OnAfterParse. One Hashtable context is passed to all these
 * hooks. The Load overloads and LoadXml position a reader on the root element and hand it to
 * ReadFrom. ToXmlNode, WriteTo and ToString produce output, but only WriteTo and ToString call the
 * output hooks.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

using Brinovik.Platform.Share.GaldeVel;
using Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
	/// <summary>
	/// AccountLogonService 的基类，该类由自动化工具生成，不可修改。
	/// </summary>
	[Serializable()]
	public abstract class AccountLogonServiceBase : IXmlDocument, IXmlNode {
		/// <summary>
		/// Document and parent for this node; the default constructor makes the object its own
		/// document, because it also implements IXmlDocument.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode     _parent   = null;
		public virtual IXmlDocument Document {
			get { return _document; }
			set { _document = value; }
		}
		public virtual IXmlNode Parent {
			get { return _parent; }
			set { _parent = value; }
		}
		/// <summary>
		/// Required on parse: stays null until parsed or set, and parsing fails if the attribute is
		/// absent.
		/// </summary>
		private string _url = null;
		/// <summary>
		/// 地址
		/// 
		/// <url />
		/// </summary>
		public string Url {
			get { return _url; }
			set { _url = value; }
		}
		
		/// <summary>
		/// 默认构造
		/// </summary>
		public AccountLogonServiceBase() {
			// With no document given, this object is the document root.
			_document = this;
			return;
		}
		
		/// <summary>
		/// 指定所属文档的构造
		/// </summary>
		/// <param name="document">所属文档</param>
		public AccountLogonServiceBase(IXmlDocument document) {
			_document = document;
			return;
		}
		
		/// <summary>
		/// 指定所属文档和父节点的构造
		/// </summary>
		/// <param name="document">所属文档</param>
		/// <param name="parent">父节点</param>
		public AccountLogonServiceBase(IXmlDocument document, IXmlNode parent) {
			_document = document;
			_parent = parent;
			return;
		}
		
		/// <summary>
		/// DOM parse; fields not present in the node keep their previous values, since nothing is
		/// reset here.
		/// </summary>
		public virtual void FromXmlNode(System.Xml.XmlNode node) {
			if ( null == node ) {
				throw new System.ArgumentNullException("node");
			}
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			
			// Presence, not content, is checked: url="" counts as present and sets _url to an
			// empty string.
			bool ok_url = false;
			foreach (System.Xml.XmlAttribute attribute in node.Attributes) {
				switch (attribute.Name) {
					case "url" :
						_url = attribute.Value;
						ok_url = true;
						break;
					default :
						OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
				}
			}
			if ( !ok_url ) {
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "url");
			}
			
			// No child name is known here, so every child node (elements, text, comments,
			// whitespace) goes to OnReadChildNode.
			foreach (System.Xml.XmlNode childNode in node.ChildNodes) {
				switch (childNode.Name) {
					default :
						OnReadChildNode(childNode, context);
						break;
				}
			}
			
			OnAfterParse(context);
			return;
		}
		
		/// <summary>
		/// A null doc creates a new document with the element as its root; otherwise the element is
		/// created unattached and the caller must append it.
		/// </summary>
		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name) {
			if ( null == name || name.Length < 1 ) {
				name = "account-logon-service";
			}
			System.Xml.XmlElement node;
			if ( null == doc ) {
				doc = new System.Xml.XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else {
				node = doc.CreateElement(name);
			}
			// Unlike WriteTo, this path does not call OnAppendAttributes or OnAppendChildNodes, so
			// subclass output from those hooks is missing here.
			DomHelper.AddAttribute(node, "url", TypeConvert.ToString(_url));
			return node;
		}
		public virtual System.Xml.XmlDocument ToXmlDocument() {
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}
		/// <summary>
		/// The reader must sit on this element's start tag; the Load methods ensure this with
		/// MoveToContent.
		/// </summary>
		public virtual void ReadFrom(System.Xml.XmlReader reader) {
			if ( null == reader ) {
				throw new System.ArgumentNullException("reader");
			}
			
			// Both values are taken before attributes are walked, because MoveToNextAttribute
			// moves the reader off the element.
			bool isEmpty = reader.IsEmptyElement;
			string localName = reader.Name;
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = localName;
			OnBeforeParse(context);
			
			bool ok_url = false;
			while ( reader.MoveToNextAttribute() ) {
				switch ( reader.Name ) {
					case "url" :
						_url = reader.Value;
						ok_url = true;
						break;
					default :
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			if ( !ok_url ) {
				throw StxdParsingException.CreateAbsenceOfAttribute(localName, "url");
			}
			
			// An empty element has no content or end tag, so no Read is done.
			if ( isEmpty ) {
				OnAfterParse(context);
			}
			else {
				// The default OnReadChildNode calls Skip, which already lands on the next node;
				// leaving=true makes the loop look at that node without calling Read. For <e
				// url="u"><x/><y/></e>, after x is skipped the reader is on y, and an extra Read
				// would pass y unseen.
				bool leaving = false;
				while ( leaving || reader.Read() ) {
					leaving = false;
					// Stops on this element's own end tag; the caller's next Read moves past it.
					if ( XmlNodeType.EndElement == reader.NodeType ) {
						break;
					}
					if ( XmlNodeType.Element != reader.NodeType ) {
						continue;
					}
					
					switch ( reader.Name ) {
						default :
							OnReadChildNode(reader, context);
							leaving = true;
							break;
					}
				}
				OnAfterParse(context);
			}
			return;
		}
		public virtual void WriteTo(System.Xml.XmlWriter writer, string name) {
			if ( null == writer ) {
				throw new System.ArgumentNullException("writer");
			}
			if ( null == name || name.Length < 1 ) {
				name = "account-logon-service";
			}
			writer.WriteStartElement(name);
			
			XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(_url));
			
			// Attribute hooks run before any content is written, because an XmlWriter cannot add
			// attributes after that point.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
			return;
		}
		/// <summary>
		/// The XmlTextReader is not closed here, so the stream stays open for the caller to
		/// dispose. A null XmlResolver keeps external DTD and entity references from being fetched.
		/// </summary>
		public virtual void Load(Stream stream) {
			XmlTextReader xmlreader = new XmlTextReader(stream);
			xmlreader.XmlResolver = null;
			xmlreader.MoveToContent();
			ReadFrom(xmlreader);
			return;
		}
		public virtual void Load(string fileName) {
			// Opened read-only with a 1 MiB buffer and shared read access; disposed when parsing
			// ends or throws.
			using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576)) {
				XmlTextReader xmlreader = new XmlTextReader(fileStream);
				xmlreader.XmlResolver = null;
				xmlreader.MoveToContent();
				ReadFrom(xmlreader);
			}
			return;
		}
		public virtual void Load(TextReader txtReader) {
			XmlTextReader xmlreader = new XmlTextReader(txtReader);
			xmlreader.XmlResolver = null;
			xmlreader.MoveToContent();
			ReadFrom(xmlreader);
			return;
		}
		public virtual void LoadXml(string xml) {
			XmlTextReader xmlreader = new XmlTextReader(new StringReader(xml));
			xmlreader.XmlResolver = null;
			xmlreader.MoveToContent();
			ReadFrom(xmlreader);
			return;
		}
		/// <summary>
		/// Serializes through WriteTo under the default element name, with no indentation and no
		/// XML declaration.
		/// </summary>
		public override string ToString() {
			System.Xml.XmlWriterSettings setting = new System.Xml.XmlWriterSettings();
			setting.Indent = false;
			setting.OmitXmlDeclaration = true;
			
			StringBuilder builder = new StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(builder, setting);
			
			WriteTo(writer, null);
			// Close flushes pending output into the builder; reading the builder before this could
			// return partial XML.
			writer.Close();
			
			return builder.ToString();
		}
		
		#region 扩展点
		
		/// <summary>
		/// 解析之前调用。
		/// 可以在子类中重写该方法。
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context) {
			return;
		}
		
		/// <summary>
		/// 解析到未知属性之时调用。
		/// 可以在子类中重写该方法。
		/// </summary>
		protected virtual void OnReadAttribute(
				string name,
				string value,
				Hashtable context) {
			return;
		}
		
		/// <summary>
		/// 解析到未知子节点之时调用。
		/// 可以在子类中重写该方法。
		/// </summary>
		protected virtual void OnReadChildNode(
				System.Xml.XmlNode node,
				Hashtable context) {
			return;
		}
		
		/// <summary>
		/// 解析到未知子节点之时调用。
		/// 可以在子类中重写该方法。
		/// </summary>
		protected virtual void OnReadChildNode(
				System.Xml.XmlReader reader,
				Hashtable context) {
			// Skip consumes the whole child subtree, including its end tag, and leaves the reader
			// on the following node.
			reader.Skip();
		}

		/// <summary>
		/// 解析之后调用。
		/// 可以在子类中重写该方法。
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context) {
			return;
		}
		
		/// <summary>
		/// 输出属性之时调用。
		/// 可以在子类中重写该方法。
		/// </summary>
		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer) {
		}
		
		/// <summary>
		/// 输出节点之时调用。
		/// 可以在子类中重写该方法。
		/// </summary>
		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer) {
		}
		
		#endregion
	}
}
