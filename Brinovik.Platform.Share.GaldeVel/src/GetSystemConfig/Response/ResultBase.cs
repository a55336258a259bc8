/*
 * Root object of the reply: it holds a required code string and an optional SystemConfig and moves
 * them between XML and objects. DOM nodes go through FromXmlNode, ToXmlNode and ToXmlDocument,
 * readers and writers through ReadFrom and WriteTo, and whole inputs through the Load overloads
 * and LoadXml, which position a reader and call ReadFrom. It implements both IXmlDocument and
 * IXmlNode, so an instance from the parameterless constructor is its own document; that document
 * is handed to the SystemConfig it creates, with this object as parent. Parsing runs
 * OnBeforeParse, the attributes, the code check, the children and OnAfterParse in that order,
 * sharing one Hashtable per call.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
    using System;
    using System.Collections;
    using System.Text;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 返回结果对象。
    /// </summary>
    [Serializable()]
    public abstract class ResultBase : IXmlDocument, IXmlNode {
        /// <summary>
        /// The parameterless constructor points this at the object itself, the others take it from
        /// the caller, and it is passed unchanged to each SystemConfig created while parsing.
        /// </summary>
        private IXmlDocument _document = null;
        private IXmlNode _parent = null;
        /// <summary>
        /// Kept as raw attribute text; no numeric conversion happens here.
        /// </summary>
        private string _code = null;
        /// <summary>
        /// Null until a system-config child is parsed or the property is set; both output paths
        /// leave the element out while it is null.
        /// </summary>
        private SystemConfig _systemConfig;
        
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
        /// 状态码，<code>0</code>代表请求成功，非<code>0</code>代表请求失败。
        /// </summary>
        public string Code {
            get {
                return this._code;
            }
            set {
                this._code = value;
            }
        }
        
        /// <summary>
        /// 配置信息返回对象。
        /// </summary>
        /// <remarks>出现0或1次。</remarks>
        public SystemConfig SystemConfig {
            get {
                return this._systemConfig;
            }
            set {
                this._systemConfig = value;
            }
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        public ResultBase() {
            // With no document supplied, the result acts as the document root of the tree it
            // builds.
            this._document = this;
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        /// <param name="document">Document。</param>
        public ResultBase(IXmlDocument document) {
            this._document = document;
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        /// <param name="document">Document。</param>
        /// <param name="parent">Parent。</param>
        public ResultBase(IXmlDocument document, IXmlNode parent) {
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
            // The "_NodeName" entry carries the element's name, which is not checked against
            // "result".
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            this.OnBeforeParse(context);
            bool hasCode = false;
            string itemName = null;
            foreach (XmlAttribute a in node.Attributes) {
                itemName = a.Name;
                if ((itemName != null)) {
                    switch (itemName) {
                        case "code":
                            this._code = a.Value;
                            hasCode = true;
                            continue;
                    }
                }
                this.OnReadAttribute(a.Name, a.Value, context);
            }
            // Missing code throws after OnBeforeParse and the other attribute hooks have run but
            // before any child is read, so SystemConfig keeps its earlier value.
            if ((hasCode == false)) {
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "code");
            }
            // Unlike ReadFrom, non-element children such as text and whitespace also reach
            // OnReadChildNode here.
            foreach (XmlNode n in node.ChildNodes) {
                itemName = n.Name;
                if ((itemName != null)) {
                    switch (itemName) {
                        case "system-config":
                            // Each system-config child replaces the previous object, so with
                            // duplicates the last one wins.
                            this._systemConfig = new SystemConfig(this._document, this);
                            this._systemConfig.FromXmlNode(n);
                            continue;
                    }
                }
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
            if (((name == null) 
                        || (name.Length < 1))) {
                name = "result";
            }
            // A null doc gets a new document with this element as root; otherwise the element is
            // only created in doc and the caller must attach it.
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
            DomHelper.AddAttribute(node, "code", TypeConvert.ToString(this._code));
            // OnAppendAttributes and OnAppendChildNodes are not called on this DOM path, so hook
            // output appears only through WriteTo.
            if ((this._systemConfig != null)) {
                node.AppendChild(this._systemConfig.ToXmlNode(doc, "system-config"));
            }
            return node;
        }
        
        /// <summary>
        /// 转换至一个XmlDocument。
        /// </summary>
        /// <returns>XmlNode。</returns>
        /// <remarks>此方法仅适合于本类实现IXmlDocument接口的情况。</remarks>
        public virtual XmlDocument ToXmlDocument() {
            XmlDocument doc = new XmlDocument();
            // ToXmlNode does not attach its element to a document it was given, so this call
            // appends it as the document element, named result.
            doc.AppendChild(this.ToXmlNode(doc, null));
            return doc;
        }
        
        /// <summary>
        /// 从XmlReader初始化。
        /// </summary>
        /// <param name="reader">XmlReader。</param>
        public virtual void ReadFrom(XmlReader reader) {
            if ((reader == null)) {
                throw new ArgumentNullException("reader");
            }
            // Captured before the attribute loop, because on an attribute IsEmptyElement and Name
            // describe that attribute; the Load methods put the reader on the start tag with
            // MoveToContent.
            bool isEmptyNode = reader.IsEmptyElement;
            string nodeName = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            this.OnBeforeParse(context);
            bool hasCode = false;
            while (reader.MoveToNextAttribute()) {
                switch (reader.Name) {
                    case "code":
                        this._code = reader.Value;
                        hasCode = true;
                        continue;
                }
                this.OnReadAttribute(reader.Name, reader.Value, context);
            }
            if ((hasCode == false)) {
                throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "code");
            }
            if (isEmptyNode) {
                this.OnAfterParse(context);
            }
            else {
                bool stillReading = false;
                // stillReading means the reader already stands on an unread node. For <result
                // code="0"><system-config version="1"/><x/></result>: Read reaches system-config,
                // which SystemConfig.ReadFrom handles; continue leaves stillReading false, so Read
                // moves to x; the hook skips x onto </result>, and with stillReading true that end
                // tag stops the loop.
                while (stillReading || reader.Read()) {
                    stillReading = false;
                    // End</XXX>
                    if ((reader.NodeType == XmlNodeType.EndElement)) {
                        break;
                    }
                    if ((reader.NodeType != XmlNodeType.Element)) {
                        continue;
                    }
                    string childName = reader.Name;
                    if ((childName != null)) {
                        switch (childName) {
                            case "system-config":
                                this._systemConfig = new SystemConfig(this._document, this);
                                this._systemConfig.ReadFrom(reader);
                                // continue without setting stillReading, so Read runs next to step
                                // past the node where SystemConfig.ReadFrom stopped.
                                continue;
                        }
                    }
                    // An override must consume the whole child and stop on the node after it,
                    // because the loop examines that node without calling Read.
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
                name = "result";
            }
            // XmlWriter rejects attributes once child content has been written, so code and hook
            // attributes must come before system-config and hook children.
            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(this._code));
            this.OnAppendAttributes(writer);
            if ((this._systemConfig != null)) {
                this._systemConfig.WriteTo(writer, "system-config");
            }
            this.OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// 从输入流载入。
        /// </summary>
        /// <param name="stream">输入流。</param>
        public virtual void Load(System.IO.Stream stream) {
            // Neither the reader nor the stream is closed here; the caller keeps ownership of the
            // stream.
            XmlTextReader reader = new XmlTextReader(stream);
            // A null XmlResolver keeps the reader from fetching external DTDs or entities that the
            // input refers to.
            reader.XmlResolver = null;
            // MoveToContent passes over the declaration, comments and whitespace and stops on the
            // root element, where ReadFrom must start.
            reader.MoveToContent();
            this.ReadFrom(reader);
        }
        
        /// <summary>
        /// 从文件载入。
        /// </summary>
        /// <param name="fileName">文件名。</param>
        public virtual void Load(string fileName) {
            // Opens the file read-only with FileShare.Read and a 1048576-byte buffer; if opening
            // fails the constructor throws before the try, so there is nothing to close.
            XmlTextReader reader = new XmlTextReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576));
            try {
                reader.XmlResolver = null;
                reader.MoveToContent();
                this.ReadFrom(reader);
            }
            finally {
                // The reader is closed even when ReadFrom throws, for example on a missing code
                // attribute.
                reader.Close();
            }
        }
        
        /// <summary>
        /// 从文本阅读流载入。
        /// </summary>
        /// <param name="txtReader">文本阅读流。</param>
        public virtual void Load(System.IO.TextReader txtReader) {
            // As with the stream overload, the text reader stays open for the caller to close.
            XmlTextReader reader = new XmlTextReader(txtReader);
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
        }
        
        /// <summary>
        /// 从XML字符串载入。
        /// </summary>
        /// <param name="xml">XML字符串。</param>
        public virtual void LoadXml(string xml) {
            // A null xml makes StringReader throw ArgumentNullException before any parsing.
            System.IO.StringReader sr = new System.IO.StringReader(xml);
            XmlTextReader reader = new XmlTextReader(sr);
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
        }
        
        /// <summary>
        /// 生成XML（字符串）。
        /// </summary>
        /// <returns>Xml。</returns>
        public override string ToString() {
            // Unindented and without an XML declaration, the output is a single line beginning
            // with <result.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            StringBuilder output = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(output, settings);
            this.WriteTo(writer, null);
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
            // Skip drops the whole unknown child, subtree included, and leaves the reader on the
            // next node.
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
