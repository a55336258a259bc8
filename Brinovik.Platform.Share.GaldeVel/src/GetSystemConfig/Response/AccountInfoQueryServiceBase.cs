/*
 * Holds a single url string and maps it to and from an XML element, by default named
 * account-info-query-service. FromXmlNode and ToXmlNode work on DOM nodes, ReadFrom and WriteTo
 * work on streaming readers and writers, and ToString runs WriteTo into a string. Each parse makes
 * a fresh Hashtable context and runs OnBeforeParse, then the attributes, then the children, then
 * OnAfterParse, so overrides can keep per-parse state in that table. Only url is read directly;
 * every other attribute and child goes to the protected hooks, which do nothing by default except
 * the reader-based OnReadChildNode, which skips the child.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
    using System;
    using System.Collections;
    using System.Text;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 用户资料引导页。
    /// </summary>
    [Serializable()]
    public abstract class AccountInfoQueryServiceBase : IXmlNode {
        /// <summary>
        /// Owning document, set by the constructors or the Document property; this class keeps it
        /// only so callers can reach it.
        /// </summary>
        private IXmlDocument _document = null;
        private IXmlNode _parent = null;
        /// <summary>
        /// Null until set or until an element carrying a url attribute is parsed; parsing an
        /// element without url leaves any earlier value in place.
        /// </summary>
        private string _url = null;
        
        public virtual IXmlDocument Document {
            get {
                return this._document;
            }
            set {
                this._document = value;
            }
        }
        
        public virtual IXmlNode Parent {
            get {
                return this._parent;
            }
            set {
                this._parent = value;
            }
        }
        
        /// <summary>
        /// 用户资料引导页URL
        /// </summary>
        public string Url {
            get {
                return this._url;
            }
            set {
                this._url = value;
            }
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        public AccountInfoQueryServiceBase() {
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        /// <param name="document">Document。</param>
        public AccountInfoQueryServiceBase(IXmlDocument document) {
            this._document = document;
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        /// <param name="document">Document。</param>
        /// <param name="parent">Parent。</param>
        public AccountInfoQueryServiceBase(IXmlDocument document, IXmlNode parent) {
            this._document = document;
            this._parent = parent;
        }
        
        /// <summary>
        /// 从一个XmlNode初始化。
        /// </summary>
        /// <param name="node">XmlNode。</param>
        public virtual void FromXmlNode(XmlNode node) {
            if ((node == null)) {
                throw new ArgumentNullException("node");
            }
            // The table lives for this call only; the "_NodeName" entry gives the hooks the
            // element's name, which is never compared with the default name, so an element of any
            // name is accepted.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            this.OnBeforeParse(context);
            // The match is exact and case-sensitive, so an attribute named URL falls through to
            // OnReadAttribute and leaves _url untouched.
            foreach (XmlAttribute a in node.Attributes) {
                switch (a.Name) {
                    case "url":
                        this._url = a.Value;
                        // continue skips the hook call, so url is never reported to
                        // OnReadAttribute.
                        continue;
                }
                this.OnReadAttribute(a.Name, a.Value, context);
            }
            // Unlike ReadFrom, this loop hands every child node to OnReadChildNode, including
            // text, whitespace and comments; the default override ignores them all.
            foreach (XmlNode n in node.ChildNodes) {
                this.OnReadChildNode(n, context);
            }
            this.OnAfterParse(context);
        }
        
        /// <summary>
        /// 转换至一个XmlNode。
        /// </summary>
        /// <param name="doc">XmlDocument。</param>
        /// <param name="name">Xml节点名。</param>
        /// <returns>XmlNode。</returns>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
            // A null name and an empty name both fall back to the default element name.
            if (((name == null) 
                        || (name.Length < 1))) {
                name = "account-info-query-service";
            }
            // With no document, a new one is made and the element becomes its root; with a given
            // document, the element is only created there and not attached, so the caller must
            // append the returned node.
            System.Xml.XmlElement node;
            // Create a new document.
            if ((doc == null)) {
                doc = new XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            }
            else {
                node = doc.CreateElement(name);
            }
            // Only url is emitted here; OnAppendAttributes and OnAppendChildNodes are called only
            // from WriteTo, so overrides of them do not change this DOM output.
            DomHelper.AddAttribute(node, "url", TypeConvert.ToString(this._url), null);
            return node;
        }
        
        /// <summary>
        /// 从XmlReader初始化。
        /// </summary>
        /// <param name="reader">XmlReader。</param>
        public virtual void ReadFrom(XmlReader reader) {
            if ((reader == null)) {
                throw new ArgumentNullException("reader");
            }
            // These are read before MoveToNextAttribute because, once the reader sits on an
            // attribute, IsEmptyElement and Name describe that attribute; the reader must
            // therefore start on the element's start tag.
            bool isEmptyNode = reader.IsEmptyElement;
            string nodeName = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            this.OnBeforeParse(context);
            while (reader.MoveToNextAttribute()) {
                switch (reader.Name) {
                    case "url":
                        this._url = reader.Value;
                        continue;
                }
                this.OnReadAttribute(reader.Name, reader.Value, context);
            }
            // A self-closing element such as <account-info-query-service url="a"/> has no children
            // or end tag, so only OnAfterParse remains.
            if (isEmptyNode) {
                this.OnAfterParse(context);
            }
            else {
                bool stillReading = false;
                // stillReading records that the hook already moved the reader onto an unread node,
                // so Read is skipped once. For <e><x/>t</e>: Read reaches x, Skip lands on the
                // text t, that pass ignores t, Read then reaches </e> and the loop stops.
                while (stillReading || reader.Read()) {
                    stillReading = false;
                    // End</XXX>
                    if ((reader.NodeType == XmlNodeType.EndElement)) {
                        // Children are consumed whole by the hook, so the first end tag met here
                        // is this element's own; the reader is left on it.
                        break;
                    }
                    if ((reader.NodeType != XmlNodeType.Element)) {
                        continue;
                    }
                    // An override must consume the entire child and leave the reader on the
                    // following node, because the loop looks at that node without calling Read.
                    this.OnReadChildNode(reader, context);
                    stillReading = true;
                }
                this.OnAfterParse(context);
            }
        }
        
        /// <summary>
        /// 输出至XmlWriter。
        /// </summary>
        /// <param name="writer">XmlWriter。</param>
        /// <param name="name">Xml节点名。</param>
        public virtual void WriteTo(XmlWriter writer, string name) {
            if ((writer == null)) {
                throw new ArgumentNullException("writer");
            }
            if (((name == null) 
                        || (name.Length < 1))) {
                name = "account-info-query-service";
            }
            // XmlWriter accepts attributes only before any child content, so url and
            // OnAppendAttributes must be written before OnAppendChildNodes.
            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(this._url), null);
            this.OnAppendAttributes(writer);
            this.OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// 生成XML（字符串）。
        /// </summary>
        /// <returns>Xml。</returns>
        public override string ToString() {
            // No indentation and no XML declaration, so the result is a single element on one
            // line.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            StringBuilder output = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(output, settings);
            this.WriteTo(writer, null);
            // Close flushes the writer into output; reading output before this could miss buffered
            // text.
            writer.Close();
            return output.ToString();
        }
        
        /// <summary>
        /// 覆写此方法用于实现解析之前须要进行的操作。
        /// </summary>
        /// <param name="context">上下文环境信息。</param>
        protected virtual void OnBeforeParse(Hashtable context) {
        }
        
        /// <summary>
        /// 覆写此方法用于实现读取属性节点。
        /// </summary>
        /// <param name="name">属性名称。</param>
        /// <param name="value">属性值。</param>
        /// <param name="context">上下文环境信息。</param>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context) {
        }
        
        /// <summary>
        /// 覆写此方法用于实现读取未知节点。
        /// </summary>
        /// <param name="node">未知节点。</param>
        /// <param name="context">上下文环境信息。</param>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {
        }
        
        /// <summary>
        /// 覆写此方法用于实现自定义节点。
        /// </summary>
        /// <param name="reader">XmlReader。</param>
        /// <param name="context">上下文环境信息。</param>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) {
            // Skip moves past the whole child element, subtree included, so unknown children are
            // dropped.
            reader.Skip();
        }
        
        /// <summary>
        /// 覆写此方法用于实现解析之后须要进行的操作。
        /// </summary>
        /// <param name="context">上下文环境信息。</param>
        protected virtual void OnAfterParse(Hashtable context) {
        }
        
        /// <summary>
        /// 覆写此方法用于实现输出更多属性。
        /// </summary>
        /// <param name="writer">XmlWriter。</param>
        protected virtual void OnAppendAttributes(XmlWriter writer) {
        }
        
        /// <summary>
        /// 覆写此方法用于实现输出更子节点。
        /// </summary>
        /// <param name="writer">XmlWriter。</param>
        protected virtual void OnAppendChildNodes(XmlWriter writer) {
        }
    }
}
