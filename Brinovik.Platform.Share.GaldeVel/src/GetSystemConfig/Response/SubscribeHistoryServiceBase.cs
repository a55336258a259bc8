/*
 * Maps one XML element that carries a url attribute to and from an object, either through the DOM
 * (FromXmlNode, ToXmlNode) or through a streaming XmlReader and XmlWriter (ReadFrom, WriteTo). The
 * Load overloads and LoadXml wrap their source in an XmlTextReader, move it to the first content
 * node and hand off to ReadFrom, while ToXmlDocument and ToString build on ToXmlNode and WriteTo.
 * Each parse makes a fresh Hashtable context that holds the element name under "_NodeName" and
 * passes it to the protected hooks in a fixed order: before-parse, then attributes, then children,
 * then after-parse. Derived classes pick up unknown attributes and children through those hooks.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
    using System;
    using System.Xml;
    using System.Collections;
    using System.IO;
    using System.Text;
    using Kumaraji.Xml.Stxd;
    
    [Serializable()]
    public abstract class SubscribeHistoryServiceBase : IXmlDocument, IXmlNode {
        private IXmlDocument _document = null;
        public virtual IXmlDocument Document {
            get {
                return this._document;
            }
            set {
                this._document = value;
            }
        }
        private IXmlNode _parent = null;
        public virtual IXmlNode Parent {
            get {
                return this._parent;
            }
            set {
                this._parent = value;
            }
        }
        private string _url = null;
        public string Url {
            get {
                return this._url;
            }
            set {
                this._url = value;
            }
        }
        /// <summary>
        /// With no document passed in, the object is its own document, so Document is not null
        /// after this constructor.
        /// </summary>
        public SubscribeHistoryServiceBase() {
            this._document = this;
        }
        public SubscribeHistoryServiceBase(IXmlDocument document) {
            this._document = document;
        }
        public SubscribeHistoryServiceBase(IXmlDocument document, IXmlNode parent) {
            this._document = document;
            this._parent = parent;
        }
        public virtual void FromXmlNode(XmlNode node) {
            if((node == null)) {
                throw new System.ArgumentNullException("node");
            }
            // The context is built anew on every call, so nothing carries over from an earlier
            // parse; hooks can keep values in it from one step to the next.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            this.OnBeforeParse(context);
            foreach (XmlAttribute attr in node.Attributes) {
                // Names are matched exactly and case-sensitively, so a prefixed or differently
                // cased url attribute reaches OnReadAttribute instead.
                switch (attr.Name) {
                    case "url":
                        this._url = attr.Value;
                        break;
                    default:
                        this.OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                }
            }
            // Every child, including text and comment nodes whose names are like "#text", goes to
            // OnReadChildNode, which does nothing here.
            foreach (XmlNode childNode in node.ChildNodes) {
                switch (childNode.Name) {
                    default:
                        this.OnReadChildNode(childNode, context);
                        break;
                }
            }
            this.OnAfterParse(context);
        }
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
            if(((name == null) 
                        || (name.Length < 1))) {
                name = "subscribe-history-service";
            }
            XmlElement node;
            // With no document, a new one is made and the element becomes its root; with a
            // document, the element is created but not attached, so the caller must append it, as
            // ToXmlDocument does.
            if((doc == null)) {
                doc = new XmlDocument();
                node = ((XmlElement)(doc.CreateElement(name)));
                doc.AppendChild(node);
            }
            else {
                node = ((XmlElement)(doc.CreateElement(name)));
            }
            DomHelper.AddAttribute(node, "url", TypeConvert.ToString(this._url));
            return node;
        }
        public virtual XmlDocument ToXmlDocument() {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(this.ToXmlNode(doc, null));
            return doc;
        }
        public virtual void ReadFrom(XmlReader reader) {
            if((reader == null)) {
                throw new System.ArgumentNullException("reader");
            }
            // These are read before the attribute loop because MoveToNextAttribute leaves the
            // reader on an attribute, where Name and IsEmptyElement no longer describe the
            // element.
            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            this.OnBeforeParse(context);
            while (reader.MoveToNextAttribute()) {
                switch (reader.Name) {
                    case "url":
                        this._url = reader.Value;
                        break;
                    default:
                        this.OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }
            // An empty element such as <subscribe-history-service url="a"/> has no content, so
            // parsing ends here with the reader still on its last attribute.
            if(isEmptyElement) {
                this.OnAfterParse(context);
            }
            else {
                // readed records that a hook has already moved the reader: OnReadChildNode skips
                // the whole child and lands on the next node, and another Read would step over
                // that node unseen.
                bool readed = false;
                while ((readed 
                            || reader.Read())) {
                    readed = false;
                    // The loop stops on the element's own end tag and leaves the reader there;
                    // nested end tags never get here, because each child element is skipped whole.
                    if((reader.NodeType == XmlNodeType.EndElement)) {
                        break;
                    }
                    if((reader.NodeType != XmlNodeType.Element)) {
                        continue;
                    }
                    switch (reader.Name) {
                        default:
                            this.OnReadChildNode(reader, context);
                            readed = true;
                            break;
                    }
                }
                this.OnAfterParse(context);
            }
        }
        public virtual void WriteTo(XmlWriter writer, string name) {
            if((writer == null)) {
                throw new System.ArgumentNullException("writer");
            }
            if(((name == null) 
                        || (name.Length < 1))) {
                name = "subscribe-history-service";
            }
            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(this._url));
            // Extra attributes must be written before any child content, because XmlWriter takes
            // attributes only while the start tag is still open.
            this.OnAppendAttributes(writer);
            this.OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }
        public virtual void Load(Stream stream) {
            XmlTextReader reader = new XmlTextReader(stream);
            // With no resolver, external entities or DTDs that the input refers to are not
            // fetched.
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
        }
        public virtual void Load(string fileName) {
            // Opens the file read-only with a 1048576-byte (1 MiB) buffer and lets other readers
            // share it; the finally closes the reader and the using disposes the stream, even if
            // parsing throws.
            using (System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576)) {
                XmlTextReader reader = new XmlTextReader(stream);
                try {
                    reader.XmlResolver = null;
                    reader.MoveToContent();
                    this.ReadFrom(reader);
                }
                finally {
                    reader.Close();
                }
            }
        }
        public virtual void Load(TextReader txtReader) {
            XmlTextReader reader = new XmlTextReader(txtReader);
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
        }
        public virtual void LoadXml(string xml) {
            XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xml));
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
        }
        public override string ToString() {
            XmlWriterSettings set = new XmlWriterSettings();
            set.Indent = false;
            set.OmitXmlDeclaration = true;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, set);
            this.WriteTo(writer, null);
            // Closing the writer flushes its output into the builder, so the builder is read only
            // afterwards.
            writer.Close();
            return builder.ToString();
        }
        protected virtual void OnBeforeParse(Hashtable context) {
        }
        protected virtual void OnReadAttribute(string name, string value, Hashtable context) {
        }
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {
        }
        /// <summary>
        /// Skip moves past the child element with its whole subtree, which is why ReadFrom sets
        /// readed instead of calling Read again.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) {
            reader.Skip();
        }
        protected virtual void OnAfterParse(Hashtable context) {
        }
        protected virtual void OnAppendAttributes(XmlWriter writer) {
        }
        protected virtual void OnAppendChildNodes(XmlWriter writer) {
        }
    }
}
