/*
 * Maps an XML element that carries a single "url" attribute to and from this object, either
 * through a DOM node (FromXmlNode/ToXmlNode) or through a streaming reader and writer
 * (ReadFrom/WriteTo). Both parse paths build a new context hashtable holding the element name.
 * They call the protected hooks in this order: before-parse, then once for each attribute other
 * than "url", then for child nodes, then after-parse. Subclasses override these hooks to handle
 * extra content. The Load and LoadXml overloads wrap their input in an XmlTextReader, move to the
 * root element and hand it to ReadFrom.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
    [Serializable]
    public abstract class RoamingInfoUploadServiceBase : IXmlDocument, IXmlNode {
        public virtual IXmlDocument Document {
            get { return _document; }
            set { _document = value; }
        }
        public virtual IXmlNode Parent {
            get { return _parent; }
            set { _parent = value; }
        }
        public string Url {
            get { return _url; }
            set { _url = value; }
        }
        private IXmlDocument _document = null;
        private IXmlNode _parent = null;
        private string _url = null;

        /// <summary>
        /// With no document given, the object serves as its own document.
        /// </summary>
        public RoamingInfoUploadServiceBase() { this._document = this; }
        public RoamingInfoUploadServiceBase(IXmlDocument document) { this._document = document; }
        public RoamingInfoUploadServiceBase(IXmlDocument document, IXmlNode parent) {
            this._document = document;
            this._parent = parent;
        }
        public virtual void FromXmlNode(XmlNode node) {
            if ( node == null ) throw new ArgumentNullException("node");
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;

            OnBeforeParse(context);

            // "url" is stored and skipped with continue, so only other attributes reach
            // OnReadAttribute.
            foreach ( XmlAttribute attribute in node.Attributes ) {
                switch ( attribute.Name ) {
                    case "url": this._url = attribute.Value; continue;
                    default : OnReadAttribute(attribute.Name, attribute.Value, context); break;
                }
            }
            // Every child node, including text and comments, goes to the hook, and the base hook
            // ignores it.
            foreach ( XmlNode child in node.ChildNodes ) {
                switch ( child.Name ) {
                    default : OnReadChildNode(child, context); break;
                }
            }
            OnAfterParse(context);
        }
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
            if ( name == null || name.Length < 1 ) name = "roaming-info-upload-service";

            XmlElement _node;
            // With no document, a new one is made and the element becomes its root; otherwise the
            // element is created but left unattached for the caller to append, as ToXmlDocument
            // does.
            if ( doc == null ) {
                doc = new XmlDocument();
                _node = doc.CreateElement(name);
                doc.AppendChild(_node);
            }
            else {
                _node = doc.CreateElement(name);
            }

            DomHelper.AddAttribute(_node, "url", TypeConvert.ToString(this._url), null);
            return _node;
        }
        public virtual XmlDocument ToXmlDocument() {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(ToXmlNode(doc, null));
            return doc;
        }
        public virtual void ReadFrom(XmlReader reader) {
            if ( reader == null ) throw new ArgumentNullException("reader");
            // Read before moving onto attributes, because once the reader sits on an attribute
            // IsEmptyElement reports false.
            bool isEmptyElement = reader.IsEmptyElement;
            string localName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = localName;

            OnBeforeParse(context);

            while ( reader.MoveToNextAttribute() ) {
                switch ( reader.Name ) {
                    case "url": this._url = reader.Value; continue;
                    default : OnReadAttribute(reader.Name, reader.Value, context); break;
                }
            }
            // A self-closing element such as <e url="a"/> has no content or end tag to read.
            if ( isEmptyElement ) {
                OnAfterParse(context);
                return;
            }
            // The flag is set after OnReadChildNode, which leaves the reader on the node after the
            // child, so the loop must not call Read again or a sibling would be skipped. For
            // <e><a/><b/></e>, Read reaches <a>, Skip lands on <b>, Skip again lands on </e>, and
            // the loop breaks.
            bool readed = false;
            while ( readed || reader.Read() ) {
                readed = false;
                if ( reader.NodeType == XmlNodeType.EndElement ) break;
                // Text, whitespace and comments between child elements are passed over.
                if ( reader.NodeType != XmlNodeType.Element ) continue;
                switch ( reader.Name ) {
                    default :
                        OnReadChildNode(reader, context);
                        readed = true;
                        break;
                }
            }
            OnAfterParse(context);

            return;
        }
        public virtual void WriteTo(XmlWriter writer, string name) {
            if ( writer == null ) throw new ArgumentNullException("writer");
            if ( name == null || name.Length < 1 ) name = "roaming-info-upload-service";

            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(this._url), null);
            // Hook attributes must be written before any child content, since XmlWriter accepts
            // attributes only while the start tag is open.
            OnAppendAttributes(writer);
            // Write the child nodes.
            OnAppendChildNodes(writer);

            writer.WriteEndElement();
            return;
        }
        public virtual void Load(Stream stream) {
            XmlTextReader reader = new XmlTextReader(stream);
            // A null resolver stops external DTDs and entities from being fetched.
            reader.XmlResolver = null;
            // MoveToContent skips the declaration and whitespace so ReadFrom starts on the root
            // element and can read its attributes.
            reader.MoveToContent();
            ReadFrom(reader);
        }
        public virtual void Load(string fileName) {
            // The file is opened read-only with read sharing and a 1 MB buffer, and the finally
            // closes it even if parsing throws.
            XmlTextReader reader = new XmlTextReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1024*1024));
            try {
                reader.XmlResolver = null;
                reader.MoveToContent();
                ReadFrom(reader);
            }
            finally {
                reader.Close();
            }
        }
        public virtual void Load(System.IO.TextReader txtReader) {
            XmlTextReader reader = new XmlTextReader(txtReader);
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }
        public virtual void LoadXml(string xml) {
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }
        public override string ToString() {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            StringBuilder text = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(text, settings);
            WriteTo(writer, null);
            // Closing flushes buffered output into the StringBuilder, so it must happen before the
            // text is read.
            writer.Close();
            return text.ToString();
        }
        protected virtual void OnBeforeParse(Hashtable context) { }
        protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }
        /// <summary>
        /// Skipping the whole child subtree keeps the ReadFrom loop in step, and overrides must
        /// likewise leave the reader past the child.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }
        protected virtual void OnAfterParse(Hashtable context) { }
        protected virtual void OnAppendAttributes(XmlWriter writer) { }
        protected virtual void OnAppendChildNodes(XmlWriter writer) { }
    }
}
