/*
 * Converts an element with a single url attribute to and from an object, in the same way as
 * SubscribeHistoryServiceBase but with "url-redirect-visit-stat-service" as the default element
 * name. The DOM path goes through FromXmlNode and ToXmlNode, and the streaming path goes through
 * ReadFrom and WriteTo; the loaders build an XmlTextReader, move it to content and call ReadFrom.
 * A parse fills _url from the url attribute and routes everything else to protected hooks, which
 * share one per-call Hashtable that holds the element name under "_NodeName". OnBeforeParse runs
 * first and OnAfterParse last, on both the empty-element path and the content path.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
    using System;
    using System.Xml;
    using System.Collections;
    using System.IO;
    using System.Text;
    using Kumaraji.Xml.Stxd;
    
    [Serializable()]
    public abstract class UrlRedirectVisitStatServiceBase : IXmlDocument, IXmlNode {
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
        /// Pointing the document at this instance makes a standalone object its own root.
        /// </summary>
        public UrlRedirectVisitStatServiceBase() {
            this._document = this;
        }
        public UrlRedirectVisitStatServiceBase(IXmlDocument document) {
            this._document = document;
        }
        public UrlRedirectVisitStatServiceBase(IXmlDocument document, IXmlNode parent) {
            this._document = document;
            this._parent = parent;
        }
        public virtual void FromXmlNode(XmlNode node) {
            if((node == null)) {
                throw new System.ArgumentNullException("node");
            }
            // A fresh context per call keeps hook state from leaking between parses; derived hooks
            // may add their own keys next to "_NodeName".
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            this.OnBeforeParse(context);
            foreach (XmlAttribute attr in node.Attributes) {
                // Only an exact, case-sensitive "url" fills _url; any other attribute name is
                // passed on to OnReadAttribute unchanged.
                switch (attr.Name) {
                    case "url":
                        this._url = attr.Value;
                        break;
                    default:
                        this.OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                }
            }
            // No child names are recognised here, so every child node, text and whitespace
            // included, goes to the no-op OnReadChildNode.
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
                name = "url-redirect-visit-stat-service";
            }
            XmlElement node;
            // A null doc makes a new document with this element as its root; a given doc only
            // creates the element, and the caller must attach it.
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
            // The element's name and emptiness are read first, because the attribute loop moves
            // the reader off the element node.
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
            // For a self-closing element there are no children or end tag to read, so the
            // after-parse hook runs at once.
            if(isEmptyElement) {
                this.OnAfterParse(context);
            }
            else {
                // After a hook's Skip the reader already sits on the next node, so readed stops
                // the loop condition from calling Read and losing that node.
                bool readed = false;
                while ((readed 
                            || reader.Read())) {
                    readed = false;
                    // Reaching the first EndElement at this depth ends the loop with the reader on
                    // this element's closing tag, and the caller's next Read moves past it.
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
                name = "url-redirect-visit-stat-service";
            }
            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(this._url));
            // OnAppendAttributes must come before OnAppendChildNodes, since attributes can no
            // longer be written once child content has started.
            this.OnAppendAttributes(writer);
            this.OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }
        public virtual void Load(Stream stream) {
            XmlTextReader reader = new XmlTextReader(stream);
            // Disabling the resolver stops external entities and DTD references in the input from
            // being loaded.
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
        }
        public virtual void Load(string fileName) {
            // Read-only access, shared reading and a 1048576-byte buffer; closing the
            // XmlTextReader in the finally also closes the FileStream it was built on.
            XmlTextReader reader = new XmlTextReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576));
            try {
                reader.XmlResolver = null;
                reader.MoveToContent();
                this.ReadFrom(reader);
            }
            finally {
                reader.Close();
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
            // The writer has to be closed before the builder is read, or buffered output may be
            // missing from the result.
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
        /// The reader-side default skips the unknown child with its subtree, leaving the reader on
        /// the following node.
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
