/*
 * Configuration block of the reply: a required version string plus up to eight optional sections
 * (base-service, pushing-service, user-identity, user-data, sso, pay-subscribe, pay-types and
 * cooperate-platforms), each held as a typed child object. FromXmlNode and ReadFrom dispatch each
 * child element by name to a new section object that shares this object's document and has this as
 * parent, then hand it the node or reader; names that match no section go to OnReadChildNode.
 * ToXmlNode and WriteTo emit the version and then every non-null section in a fixed order,
 * whatever order the input had. A single Hashtable per parse travels through OnBeforeParse,
 * OnReadAttribute, OnReadChildNode and OnAfterParse.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
    using System;
    using System.Collections;
    using System.Text;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 配置信息返回对象。
    /// </summary>
    [Serializable()]
    public abstract class SystemConfigBase : IXmlNode {
        /// <summary>
        /// Passed to every section object created while parsing, so the whole tree refers to the
        /// same document.
        /// </summary>
        private IXmlDocument _document = null;
        private IXmlNode _parent = null;
        /// <summary>
        /// Raw text of the required version attribute; no format check is applied.
        /// </summary>
        private string _version = null;
        /// <summary>
        /// Each section field stays null until its element is parsed or its property is set, and
        /// null sections are left out of both outputs.
        /// </summary>
        private BaseService _baseService;
        private PushingService _pushingService;
        private UserIdentity _userIdentity;
        private UserData _userData;
        private Sso _sso;
        private PaySubscribe _paySubscribe;
        private PayTypes _payTypes;
        private CooperatePlatforms _cooperatePlatforms;
        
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
        /// 版本。
        /// </summary>
        public string Version {
            get {
                return this._version;
            }
            set {
                this._version = value;
            }
        }
        
        /// <summary>
        /// 用于获取配置文件信息。
        /// </summary>
        /// <remarks>出现0或1次。</remarks>
        public BaseService BaseService {
            get {
                return this._baseService;
            }
            set {
                this._baseService = value;
            }
        }
        
        /// <summary>
        /// 推送服务。
        /// </summary>
        /// <remarks>出现0或1次。</remarks>
        public PushingService PushingService {
            get {
                return this._pushingService;
            }
            set {
                this._pushingService = value;
            }
        }
        
        /// <summary>
        /// 用于获取用户资料身份信息。
        /// </summary>
        /// <remarks>出现0或1次。</remarks>
        public UserIdentity UserIdentity {
            get {
                return this._userIdentity;
            }
            set {
                this._userIdentity = value;
            }
        }
        
        /// <summary>
        /// 用于获取用户资料。
        /// </summary>
        /// <remarks>出现0或1次。</remarks>
        public UserData UserData {
            get {
                return this._userData;
            }
            set {
                this._userData = value;
            }
        }
        
        /// <summary>
        /// 单点登陆。
        /// </summary>
        /// <remarks>出现0或1次。</remarks>
        public Sso Sso {
            get {
                return this._sso;
            }
            set {
                this._sso = value;
            }
        }
        
        /// <summary>
        /// 信息订购支付。
        /// </summary>
        /// <remarks>出现0或1次。</remarks>
        public PaySubscribe PaySubscribe {
            get {
                return this._paySubscribe;
            }
            set {
                this._paySubscribe = value;
            }
        }
        
        /// <summary>
        /// 支付类型。
        /// </summary>
        /// <remarks>出现0或1次。</remarks>
        public PayTypes PayTypes {
            get {
                return this._payTypes;
            }
            set {
                this._payTypes = value;
            }
        }
        
        /// <summary>
        /// 合作平台（COP）。
        /// </summary>
        /// <remarks>出现0或1次。</remarks>
        public CooperatePlatforms CooperatePlatforms {
            get {
                return this._cooperatePlatforms;
            }
            set {
                this._cooperatePlatforms = value;
            }
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        public SystemConfigBase() {
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        /// <param name="document">Document。</param>
        public SystemConfigBase(IXmlDocument document) {
            this._document = document;
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        /// <param name="document">Document。</param>
        /// <param name="parent">Parent。</param>
        public SystemConfigBase(IXmlDocument document, IXmlNode parent) {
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
            // Fresh per call; "_NodeName" gives the hooks the element name, which is never
            // compared with system-config, so an element of any name is parsed the same way.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            this.OnBeforeParse(context);
            // Set only by an exact, case-sensitive match on version; every other attribute goes to
            // OnReadAttribute.
            bool hasVersion = false;
            string itemName = null;
            foreach (XmlAttribute a in node.Attributes) {
                itemName = a.Name;
                if ((itemName != null)) {
                    switch (itemName) {
                        case "version":
                            this._version = a.Value;
                            hasVersion = true;
                            continue;
                    }
                }
                this.OnReadAttribute(a.Name, a.Value, context);
            }
            // Missing version throws after the attribute hooks have run but before any section is
            // read, so the section fields keep what they held.
            if ((hasVersion == false)) {
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "version");
            }
            // Every child node is visited, text and whitespace included; those match no case and
            // go to OnReadChildNode, whose default ignores them.
            foreach (XmlNode n in node.ChildNodes) {
                itemName = n.Name;
                // Names are matched exactly; a repeated section element replaces the earlier
                // object, so the last one wins.
                switch (itemName) {
                    case "base-service":
                        // Each section object is created with the shared document and this as
                        // parent before it parses its node.
                        this._baseService = new BaseService(this._document, this);
                        this._baseService.FromXmlNode(n);
                        continue;
                    case "pushing-service":
                        this._pushingService = new PushingService(this._document, this);
                        this._pushingService.FromXmlNode(n);
                        continue;
                    case "user-identity":
                        this._userIdentity = new UserIdentity(this._document, this);
                        this._userIdentity.FromXmlNode(n);
                        continue;
                    case "user-data":
                        this._userData = new UserData(this._document, this);
                        this._userData.FromXmlNode(n);
                        continue;
                    case "sso":
                        this._sso = new Sso(this._document, this);
                        this._sso.FromXmlNode(n);
                        continue;
                    case "pay-subscribe":
                        this._paySubscribe = new PaySubscribe(this._document, this);
                        this._paySubscribe.FromXmlNode(n);
                        continue;
                    case "pay-types":
                        this._payTypes = new PayTypes(this._document, this);
                        this._payTypes.FromXmlNode(n);
                        continue;
                    case "cooperate-platforms":
                        this._cooperatePlatforms = new CooperatePlatforms(this._document, this);
                        this._cooperatePlatforms.FromXmlNode(n);
                        continue;
                }
                // Reached only when no case matched, since every case ends in continue.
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
            // A null or empty name falls back to system-config.
            if (((name == null) 
                        || (name.Length < 1))) {
                name = "system-config";
            }
            // With a null doc, a new document is made and the element becomes its root; otherwise
            // the element is created in doc but left unattached. Sections are built in that same
            // doc because XmlNode.AppendChild rejects nodes from another document.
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
            DomHelper.AddAttribute(node, "version", TypeConvert.ToString(this._version));
            // Sections are appended in this fixed order regardless of input order.
            // OnAppendAttributes and OnAppendChildNodes are not called here, so hook output
            // appears only through WriteTo.
            if ((this._baseService != null)) {
                node.AppendChild(this._baseService.ToXmlNode(doc, "base-service"));
            }
            if ((this._pushingService != null)) {
                node.AppendChild(this._pushingService.ToXmlNode(doc, "pushing-service"));
            }
            if ((this._userIdentity != null)) {
                node.AppendChild(this._userIdentity.ToXmlNode(doc, "user-identity"));
            }
            if ((this._userData != null)) {
                node.AppendChild(this._userData.ToXmlNode(doc, "user-data"));
            }
            if ((this._sso != null)) {
                node.AppendChild(this._sso.ToXmlNode(doc, "sso"));
            }
            if ((this._paySubscribe != null)) {
                node.AppendChild(this._paySubscribe.ToXmlNode(doc, "pay-subscribe"));
            }
            if ((this._payTypes != null)) {
                node.AppendChild(this._payTypes.ToXmlNode(doc, "pay-types"));
            }
            if ((this._cooperatePlatforms != null)) {
                node.AppendChild(this._cooperatePlatforms.ToXmlNode(doc, "cooperate-platforms"));
            }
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
            // Read before MoveToNextAttribute, because on an attribute these properties describe
            // the attribute; the reader must start on the element's start tag.
            bool isEmptyNode = reader.IsEmptyElement;
            string nodeName = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            this.OnBeforeParse(context);
            bool hasVersion = false;
            while (reader.MoveToNextAttribute()) {
                switch (reader.Name) {
                    case "version":
                        this._version = reader.Value;
                        hasVersion = true;
                        continue;
                }
                this.OnReadAttribute(reader.Name, reader.Value, context);
            }
            // Thrown before any section is read, naming the element and the missing attribute.
            if ((hasVersion == false)) {
                throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "version");
            }
            // A self-closing element has no sections; <system-config version="2"/> sets only
            // Version before OnAfterParse.
            if (isEmptyNode) {
                this.OnAfterParse(context);
            }
            else {
                bool stillReading = false;
                // stillReading marks that the hook already left the reader on an unread node. For
                // <system-config version="1"><y>z</y><w/></system-config>: Read reaches y, Skip
                // lands on w, w is examined without Read and skipped onto the end tag, which is
                // also examined without Read and ends the loop.
                while (stillReading || reader.Read()) {
                    stillReading = false;
                    // End</XXX>
                    if ((reader.NodeType == XmlNodeType.EndElement)) {
                        break;
                    }
                    if ((reader.NodeType != XmlNodeType.Element)) {
                        continue;
                    }
                    // Name of the child being dispatched; matched as in FromXmlNode, with the last
                    // duplicate winning.
                    string childName = reader.Name;
                    switch (childName) {
                        case "base-service":
                            // The section is created with the shared document and this as parent,
                            // then reads its own element from the same reader.
                            this._baseService = new BaseService(this._document, this);
                            this._baseService.ReadFrom(reader);
                            // continue leaves stillReading false, so the loop calls Read after the
                            // section's ReadFrom returns, stepping past the node where it stopped.
                            continue;
                        case "pushing-service":
                            this._pushingService = new PushingService(this._document, this);
                            this._pushingService.ReadFrom(reader);
                            continue;
                        case "user-identity":
                            this._userIdentity = new UserIdentity(this._document, this);
                            this._userIdentity.ReadFrom(reader);
                            continue;
                        case "user-data":
                            this._userData = new UserData(this._document, this);
                            this._userData.ReadFrom(reader);
                            continue;
                        case "sso":
                            this._sso = new Sso(this._document, this);
                            this._sso.ReadFrom(reader);
                            continue;
                        case "pay-subscribe":
                            this._paySubscribe = new PaySubscribe(this._document, this);
                            this._paySubscribe.ReadFrom(reader);
                            continue;
                        case "pay-types":
                            this._payTypes = new PayTypes(this._document, this);
                            this._payTypes.ReadFrom(reader);
                            continue;
                        case "cooperate-platforms":
                            this._cooperatePlatforms = new CooperatePlatforms(this._document, this);
                            this._cooperatePlatforms.ReadFrom(reader);
                            continue;
                    }
                    // An override must consume the whole unknown element and stop on the node
                    // after it, because stillReading makes the loop examine that node without
                    // calling Read.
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
                name = "system-config";
            }
            // The version and hook attributes must be written before any section, because
            // XmlWriter accepts attributes only before child content.
            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(this._version));
            this.OnAppendAttributes(writer);
            // Sections follow the same fixed order and element names as ToXmlNode, and null ones
            // are left out.
            if ((this._baseService != null)) {
                this._baseService.WriteTo(writer, "base-service");
            }
            if ((this._pushingService != null)) {
                this._pushingService.WriteTo(writer, "pushing-service");
            }
            if ((this._userIdentity != null)) {
                this._userIdentity.WriteTo(writer, "user-identity");
            }
            if ((this._userData != null)) {
                this._userData.WriteTo(writer, "user-data");
            }
            if ((this._sso != null)) {
                this._sso.WriteTo(writer, "sso");
            }
            if ((this._paySubscribe != null)) {
                this._paySubscribe.WriteTo(writer, "pay-subscribe");
            }
            if ((this._payTypes != null)) {
                this._payTypes.WriteTo(writer, "pay-types");
            }
            if ((this._cooperatePlatforms != null)) {
                this._cooperatePlatforms.WriteTo(writer, "cooperate-platforms");
            }
            // Hook children come after all known sections.
            this.OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// 生成XML（字符串）。
        /// </summary>
        /// <returns>Xml。</returns>
        public override string ToString() {
            // Unindented and without an XML declaration, the output is one line beginning with
            // <system-config, with the sections nested inside.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            StringBuilder output = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(output, settings);
            this.WriteTo(writer, null);
            // Close flushes the buffered output into the StringBuilder before it is read.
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
            // Skip consumes the unknown element and its subtree and stops on the next node, which
            // the ReadFrom loop relies on.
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
