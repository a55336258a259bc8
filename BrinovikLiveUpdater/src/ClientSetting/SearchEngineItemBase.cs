/*
 * Maps two settings elements to objects and back: a search-engine entry with required name and url
 * attributes, and a fixed-name entry with five required string attributes. Each abstract base
 * reads either from a DOM XmlNode through FromXmlNode or from a forward-only XmlReader through
 * ReadFrom. Known attributes go into private fields, and an StxdParsingException is thrown if a
 * required one is absent. Unknown attributes and child nodes go to protected virtual hooks, which
 * run between OnBeforeParse and OnAfterParse and share one Hashtable context per parse. Output is
 * built either as a DOM element by ToXmlNode or through an XmlWriter by WriteTo; only WriteTo
 * calls the OnAppend hooks, and ToString is built on WriteTo.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.ClientSetting
{

    /// <summary>
    /// 搜索引擎之一
    /// </summary>
    [Serializable]
    public abstract class SearchEngineItemBase : IXmlNode
    {
        #region IXmlNode 成员
        /// <summary>
        /// Gets or sets the document this XML object belong to.
        /// </summary>
        /// <value>The document.</value>
        public virtual IXmlDocument Document
        {
            get { return this._document; }
            set { this._document = value; }
        }
        /// <summary>
        /// Gets the parent XML object.
        /// </summary>
        /// <value>The parent.</value>
        public virtual IXmlNode Parent
        {
            get { return this._parent; }
            set { this._parent = value; }
        }
        #endregion

        #region 属性

        /// <summary>
        /// The document and parent links are kept for IXmlNode callers only: no parse or write
        /// method in this class reads or changes them, so parsing never attaches the object to a
        /// tree.
        /// </summary>
        private Kumaraji.Xml.Stxd.IXmlDocument _document;
        private IXmlNode _parent;

        /// <summary>
        /// Null on a new instance until a parse or the setter assigns it; every successful parse
        /// overwrites it with the value of the required name attribute.
        /// </summary>
        private string _name;
        /// <summary>
        /// 名称，对应于属性“name”
        /// </summary>
        /// <value>名称</value>
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// Filled from the required url attribute in the same way as the name field; it is never
        /// null after a successful parse.
        /// </summary>
        private string _url;
        /// <summary>
        /// 地址，对应于属性“url”
        /// </summary>
        /// <value>地址</value>
        public string Url
        {
            get { return this._url; }
            set { this._url = value; }
        }
        #endregion

        #region 构造方法
        /// <summary>
        /// <see cref="SearchEngineItemBase"/>的构造方法
        /// </summary>
        public SearchEngineItemBase()
        { }
        /// <summary>
        /// <see cref="SearchEngineItemBase"/>的构造方法
        /// </summary>
        /// <param name="document">Xml文档</param>
        public SearchEngineItemBase(IXmlDocument document)
        {
            // Parent stays null here; use the two-argument constructor or the Parent setter when
            // the node belongs under another node.
            this._document = document;
        }
        /// <summary>
        /// <see cref="SearchEngineItemBase"/>的构造方法
        /// </summary>
        /// <param name="document">Xml文档</param>
        /// <param name="parent">父节点</param>
        public SearchEngineItemBase(IXmlDocument document, IXmlNode parent)
        {
            this._document = document;
            this._parent = parent;
        }
        #endregion

        #region 序列化和反序列化
        #region DOM序列化方法
        /// <summary>
        /// 从XML节点反序列化
        /// </summary>
        /// <param name="node">节点</param>
        /// <exception cref="ArgumentNullException">传入的参数为空</exception>
        public virtual void FromXmlNode(XmlNode node)
        {
            // 确认node不为空
            if (null == node) throw new ArgumentNullException("node");

            #region 初始化上下文
            // A new table is made for each call, so anything a subclass stores during one parse
            // never reaches the next; the _NodeName entry gives hooks the element name without
            // passing the node itself.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;

            // Runs before any attribute is read, so a subclass can reset its own state or seed the
            // context here.
            this.OnBeforeParse(context);
            #endregion


            #region 节点：search-engine-item

            #region 属性的反序列化
            // The flags are checked only after the loop. If both attributes are missing, the
            // exception names name first, and any field set before the throw keeps its new value.
            bool has_name = false;
            bool has_url = false;
            foreach (XmlAttribute attribute in node.Attributes)
            {
                // Matching is exact and case-sensitive, so an attribute written Name="x" goes to
                // OnReadAttribute and the element still counts as lacking name.
                switch (attribute.Name)
                {
                    case "name":
                        // 解析属性：name
                        this._name = attribute.Value;
                        // 置已解析状态
                        has_name = true;
                        break;
                    case "url":
                        // 解析属性：url
                        this._url = attribute.Value;
                        // 置已解析状态
                        has_url = true;
                        break;
                    // Every other attribute goes to the hook and is otherwise ignored, including
                    // namespace declarations, which the DOM lists among Attributes.
                    default:
                        this.OnReadAttribute(attribute.Name, attribute.Value, context);
                        break;
                }
            }

            // 检验：name是否已经解析
            if (!has_name) throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "name");
            // 检验：url是否已经解析
            if (!has_url) throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "url");
            #endregion

            #region 节点的反序列化
            // 节点
            foreach (XmlNode node_local in node.ChildNodes)
            {
                // ChildNodes holds every kind of child, so text, kept whitespace, comments and
                // elements all reach OnReadChildNode; the default hook ignores all of them.
                switch (node_local.Name)
                {
                    default:
                        this.OnReadChildNode(node_local, context);
                        break;
                }
            }
            #endregion


            #endregion


            // Reached only when both required attributes were present, because a missing one
            // throws before any child is visited.
            this.OnAfterParse(context);
        }

        /// <summary>
        /// 反序列化为XML节点
        /// </summary>
        /// <param name="doc">用于创建节点的XML文档</param>
        /// <param name="name">默认节点名称</param>
        /// <returns>XML节点</returns>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to the default element name that this type reads and
            // writes.
            if (name == null || name.Length < 1) name = "search-engine-item";

            XmlElement node;

            // 节点: "search-engine-item"
            if (doc == null)
            {
                // 新的Xml Document
                doc = new XmlDocument();
                // With no document supplied, a new one is made and the element becomes its root,
                // so the result can stand on its own.
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            }
            else
            {
                // The element is created in the caller's document but not inserted; the caller
                // must append it where it belongs.
                node = doc.CreateElement(name);
            }


            // 属性：name
            DomHelper.AddAttribute(node, "name",
                TypeConvert.ToString(this._name));
            // 属性：url
            DomHelper.AddAttribute(node, "url",
                TypeConvert.ToString(this._url));
            // Only the two fixed attributes are added here, because the OnAppend hooks are called
            // only by WriteTo.
            return node;
        }
        #endregion

        #region XmlReader反序列化

        /// <summary>
        /// 从XmlReader读取内容
        /// </summary>
        /// <param name="reader">XmlReader</param>
        /// <exception cref="ArgumentNullException">传入的参数为空</exception>
        public virtual void ReadFrom(XmlReader reader)
        {
            // The reader must be on this element's start tag: its name is taken as the element
            // name, and its attributes are walked from there.
            if (reader == null) throw new ArgumentNullException("reader");

            // Read before moving to the attributes, since IsEmptyElement reports false once the
            // reader sits on an attribute.
            bool empty_element = reader.IsEmptyElement;

            #region 初始化上下文
            // Captured now for the same reason: after MoveToNextAttribute, reader.Name returns the
            // current attribute's name instead of the element's.
            string name_this = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = name_this;

            this.OnBeforeParse(context);
            #endregion


            #region 节点：search-engine-item

            #region 属性的反序列化

            bool has_name = false;
            bool has_url = false;
            // MoveToNextAttribute visits each attribute once and returns false when none is left,
            // leaving the reader on the last attribute, or on the element if it has none.
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "name":
                        // 解析属性：name
                        this._name = reader.Value;
                        // 置已解析状态
                        has_name = true;
                        break;
                    case "url":
                        // 解析属性：url
                        this._url = reader.Value;
                        // 置已解析状态
                        has_url = true;
                        break;
                    default:
                        this.OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }

            }

            // 检验：name是否已经解析
            if (!has_name) throw StxdParsingException.CreateAbsenceOfAttribute(name_this, "name");
            // 检验：url是否已经解析
            if (!has_url) throw StxdParsingException.CreateAbsenceOfAttribute(name_this, "url");
            #endregion

            #region 子节点
            // A self-closing element has no content and no end tag, so parsing ends here; reading
            // on would consume nodes that belong to the caller.
            if (empty_element)
            {
                this.OnAfterParse(context);
                return;
            }

            // read_done is true right after a hook has consumed a child. That hook has already
            // moved the reader to the next node, so the loop condition skips Read to avoid
            // stepping over a sibling.
            bool read_done = false;
            // For <e><a/><b/></e>: Read reaches a, the default hook skips to b, read_done keeps
            // the reader there, the hook skips to </e>, and the EndElement check ends the loop
            // with the reader on this element's end tag.
            while (read_done || reader.Read())
            {
                read_done = false;
                // The first end tag met is treated as this element's own. That holds only if each
                // hook consumes its child completely, end tag included; a hook that stops early
                // would end this parse at the child's end tag.
                if (reader.NodeType == XmlNodeType.EndElement) break;
                // Text, comments and other non-element nodes are passed over with no hook call,
                // unlike in FromXmlNode.
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        default:
                            this.OnReadChildNode(reader, context);
                            read_done = true;
                            break;
                    }
                }
            }
            #endregion


            #endregion


            // On return the reader sits on this element's end tag, or at end of input, and the
            // caller must Read past it.
            this.OnAfterParse(context);
        }

        /// <summary>
        /// 把内存里的内容写到XmlWriter里
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        /// <param name="name">默认节点名称</param>
        /// <exception cref="ArgumentNullException">传入的参数为空</exception>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            // 确认writer不为空
            if (writer == null) throw new ArgumentNullException("writer");

            // 确认name有效
            if (name == null || name.Length < 1) name = "search-engine-item";

            #region 节点: "search-engine-item"


            // XmlWriter accepts attributes only between WriteStartElement and the first content,
            // so the fixed attributes and OnAppendAttributes must come before OnAppendChildNodes;
            // an attribute written after child content makes the writer throw.
            writer.WriteStartElement(name);
            #region 属性：name
            XmlWriterHelper.AddAttribute(writer,"name", 
                TypeConvert.ToString(this._name));
            #endregion
            #region 属性：url
            XmlWriterHelper.AddAttribute(writer,"url", 
                TypeConvert.ToString(this._url));
            #endregion
            #region 属性：序列化程序附加
            this.OnAppendAttributes(writer);
            #endregion
            #region 节点：序列化程序附加
            this.OnAppendChildNodes(writer);
            #endregion

            // When no child hook wrote content, XmlWriter closes the element as a self-closing
            // tag.
            writer.WriteEndElement();
            #endregion
        }

        #endregion

        #region 其他序列化方式
        /// <summary>
        /// 以XmlText格式返回本对象
        /// </summary>
        /// <returns>XmlText内容</returns>
        public override string ToString()
        {
            // No indentation and no XML declaration, so the text is the single element WriteTo
            // produces under its default name.
            XmlWriterSettings set = new XmlWriterSettings();
            set.Indent = false;
            set.OmitXmlDeclaration = true;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, set);
            this.WriteTo(writer, null);
            // Close flushes buffered output into the builder; reading the builder before this
            // could return partial text.
            writer.Close();

            return builder.ToString();
        }
        #endregion

        #region 需要的扩展点
        #region DOM序列化方法扩展点
        /// <summary>
        /// 反序列化为XML节点的时候被调用
        /// </summary>
        /// <param name="context">上下文</param>
        protected virtual void OnBeforeParse(Hashtable context)
        { }
        /// <summary>
        /// 读取到属性的时候被调用
        /// </summary>
        /// <param name="name">属性名称</param>
        /// <param name="value">属性值</param>
        /// <param name="context">上下文</param>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        { }
        /// <summary>
        /// 反序列化为XML节点，读取到节点的时候被调用
        /// </summary>
        /// <param name="node">子节点</param>
        /// <param name="context">上下文</param>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        { }
        /// <summary>
        /// 反序列化为XML节点结束的时候被调用
        /// </summary>
        /// <param name="context">上下文</param>
        protected virtual void OnAfterParse(Hashtable context)
        { }
        #endregion

        #region XmlReader反序列化
        /// <summary>
        /// 从XmlReader反序列化，读取到节点的时候被调用(这个节点是无法解析的节点)
        /// </summary>
        /// <param name="reader">XmlReader</param>
        /// <param name="context">上下文</param>
        /// <remarks>假设ReadChildNode已经反序列化了节点的所有内容</remarks>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        { reader.Skip(); }
        #endregion

        #region 输出
        /// <summary>
        /// 把内存里的内容写到XmlWriter里，序列化属性的时候被调用
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        protected virtual void OnAppendAttributes(XmlWriter writer)
        { }
        /// <summary>
        /// 把内存里的内容写到XmlWriter里，序列化节点的时候被调用
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        protected virtual void OnAppendChildNodes(XmlWriter writer)
        { }
        #endregion
        #endregion
        #endregion
    }



    /// <summary>
    /// 关心的信息集合
    /// </summary>
    [Serializable]
    public class UserCareInformationCollection : UserCareInformationCollectionBase
    {
        /// <summary>
        /// <see cref="UserCareInformationCollection"/>的构造方法
        /// </summary>
        public UserCareInformationCollection()
        { }
    }

    /// <summary>
    /// 自定义后时产生的固定名称
    /// </summary>
    [Serializable]
    public abstract class FixedNameBase : IXmlNode
    {
        #region IXmlNode 成员
        /// <summary>
        /// Gets or sets the document this XML object belong to.
        /// </summary>
        /// <value>The document.</value>
        public virtual IXmlDocument Document
        {
            get { return this._document; }
            set { this._document = value; }
        }
        /// <summary>
        /// Gets the parent XML object.
        /// </summary>
        /// <value>The parent.</value>
        public virtual IXmlNode Parent
        {
            get { return this._parent; }
            set { this._parent = value; }
        }
        #endregion

        #region 属性

        /// <summary>
        /// As in the search-engine base, these links are held only for IXmlNode callers and are
        /// untouched by parsing and writing.
        /// </summary>
        private Kumaraji.Xml.Stxd.IXmlDocument _document;
        private IXmlNode _parent;

        /// <summary>
        /// One of five required attributes; each successful parse overwrites all five fields
        /// together, and the write methods always emit all five.
        /// </summary>
        private string _helpFileName;
        /// <summary>
        /// 帮助文件，对应于属性“help-file-name”
        /// </summary>
        /// <value>帮助文件</value>
        public string HelpFileName
        {
            get { return this._helpFileName; }
            set { this._helpFileName = value; }
        }

        private string _defaultSideAd;
        /// <summary>
        /// 侧栏广告和仪器站点，对应于属性“default-side-ad”
        /// </summary>
        /// <value>侧栏广告和仪器站点</value>
        public string DefaultSideAd
        {
            get { return this._defaultSideAd; }
            set { this._defaultSideAd = value; }
        }

        private string _sendReport;
        /// <summary>
        /// 报告，对应于属性“send-report”
        /// </summary>
        /// <value>报告</value>
        public string SendReport
        {
            get { return this._sendReport; }
            set { this._sendReport = value; }
        }

        private string _netBusiness;
        /// <summary>
        /// 网上营业厅，对应于属性“net-business”
        /// </summary>
        /// <value>网上营业厅</value>
        public string NetBusiness
        {
            get { return this._netBusiness; }
            set { this._netBusiness = value; }
        }

        private string _onlineHelp;
        /// <summary>
        /// 用户自助解决，对应于属性“online-help”
        /// </summary>
        /// <value>用户自助解决</value>
        public string OnlineHelp
        {
            get { return this._onlineHelp; }
            set { this._onlineHelp = value; }
        }
        #endregion

        #region 构造方法
        /// <summary>
        /// <see cref="FixedNameBase"/>的构造方法
        /// </summary>
        public FixedNameBase()
        { }
        /// <summary>
        /// <see cref="FixedNameBase"/>的构造方法
        /// </summary>
        /// <param name="document">Xml文档</param>
        public FixedNameBase(IXmlDocument document)
        {
            // Parent stays null unless set later or the two-argument constructor is used.
            this._document = document;
        }
        /// <summary>
        /// <see cref="FixedNameBase"/>的构造方法
        /// </summary>
        /// <param name="document">Xml文档</param>
        /// <param name="parent">父节点</param>
        public FixedNameBase(IXmlDocument document, IXmlNode parent)
        {
            this._document = document;
            this._parent = parent;
        }
        #endregion

        #region 序列化和反序列化
        #region DOM序列化方法
        /// <summary>
        /// 从XML节点反序列化
        /// </summary>
        /// <param name="node">节点</param>
        /// <exception cref="ArgumentNullException">传入的参数为空</exception>
        public virtual void FromXmlNode(XmlNode node)
        {
            // 确认node不为空
            if (null == node) throw new ArgumentNullException("node");

            #region 初始化上下文
            // A new context for each parse, keyed with the element name, and shared by every hook
            // call until OnAfterParse.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;

            this.OnBeforeParse(context);
            #endregion


            #region 节点：fixed-name

            #region 属性的反序列化
            // The five flags are checked in declaration order after the loop. For an element
            // lacking both send-report and online-help, the exception names send-report, and
            // fields parsed before the throw keep their values.
            bool has_helpfilename = false;
            bool has_defaultsidead = false;
            bool has_sendreport = false;
            bool has_netbusiness = false;
            bool has_onlinehelp = false;
            foreach (XmlAttribute attribute in node.Attributes)
            {
                // Exact, case-sensitive matching: only these five spellings fill fields, and
                // anything else reaches OnReadAttribute.
                switch (attribute.Name)
                {
                    case "help-file-name":
                        // 解析属性：help-file-name
                        this._helpFileName = attribute.Value;
                        // 置已解析状态
                        has_helpfilename = true;
                        break;
                    case "default-side-ad":
                        // 解析属性：default-side-ad
                        this._defaultSideAd = attribute.Value;
                        // 置已解析状态
                        has_defaultsidead = true;
                        break;
                    case "send-report":
                        // 解析属性：send-report
                        this._sendReport = attribute.Value;
                        // 置已解析状态
                        has_sendreport = true;
                        break;
                    case "net-business":
                        // 解析属性：net-business
                        this._netBusiness = attribute.Value;
                        // 置已解析状态
                        has_netbusiness = true;
                        break;
                    case "online-help":
                        // 解析属性：online-help
                        this._onlineHelp = attribute.Value;
                        // 置已解析状态
                        has_onlinehelp = true;
                        break;
                    default:
                        this.OnReadAttribute(attribute.Name, attribute.Value, context);
                        break;
                }
            }

            // 检验：help-file-name是否已经解析
            if (!has_helpfilename) throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "help-file-name");
            // 检验：default-side-ad是否已经解析
            if (!has_defaultsidead) throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "default-side-ad");
            // 检验：send-report是否已经解析
            if (!has_sendreport) throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "send-report");
            // 检验：net-business是否已经解析
            if (!has_netbusiness) throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "net-business");
            // 检验：online-help是否已经解析
            if (!has_onlinehelp) throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "online-help");
            #endregion

            #region 节点的反序列化
            // 节点
            foreach (XmlNode node_local in node.ChildNodes)
            {
                // Every child node, elements and non-elements alike, goes to the DOM hook, whose
                // default ignores it.
                switch (node_local.Name)
                {
                    default:
                        this.OnReadChildNode(node_local, context);
                        break;
                }
            }
            #endregion


            #endregion


            // Reached only when all five attributes were found.
            this.OnAfterParse(context);
        }

        /// <summary>
        /// 反序列化为XML节点
        /// </summary>
        /// <param name="doc">用于创建节点的XML文档</param>
        /// <param name="name">默认节点名称</param>
        /// <returns>XML节点</returns>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to the default element name.
            if (name == null || name.Length < 1) name = "fixed-name";

            XmlElement node;

            // 节点: fixed-name
            if (doc == null)
            {
                // 新的Xml Document
                doc = new XmlDocument();
                // A new document gets the element as its root.
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            }
            else
            {
                // Created in the caller's document but left unattached; the caller appends it.
                node = doc.CreateElement(name);
            }


            // 属性：help-file-name
            DomHelper.AddAttribute(node, "help-file-name",
                TypeConvert.ToString(this._helpFileName));
            // 属性：default-side-ad
            DomHelper.AddAttribute(node, "default-side-ad",
                TypeConvert.ToString(this._defaultSideAd));
            // 属性：send-report
            DomHelper.AddAttribute(node, "send-report",
                TypeConvert.ToString(this._sendReport));
            // 属性：net-business
            DomHelper.AddAttribute(node, "net-business",
                TypeConvert.ToString(this._netBusiness));
            // 属性：online-help
            DomHelper.AddAttribute(node, "online-help",
                TypeConvert.ToString(this._onlineHelp));
            // All five attributes are added, in the same order WriteTo uses; the OnAppend hooks
            // are not called on this path.
            return node;
        }
        #endregion

        #region XmlReader反序列化

        /// <summary>
        /// 从XmlReader读取内容
        /// </summary>
        /// <param name="reader">XmlReader</param>
        /// <exception cref="ArgumentNullException">传入的参数为空</exception>
        public virtual void ReadFrom(XmlReader reader)
        {
            // The reader must be on the element's start tag when this is called.
            if (reader == null) throw new ArgumentNullException("reader");

            // Read before the attribute walk, because IsEmptyElement is false while the reader is
            // on an attribute.
            bool empty_element = reader.IsEmptyElement;

            #region 初始化上下文
            // Captured before MoveToNextAttribute changes what reader.Name returns.
            string name_this = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = name_this;

            this.OnBeforeParse(context);
            #endregion


            #region 节点：fixed-name

            #region 属性的反序列化

            bool has_helpfilename = false;
            bool has_defaultsidead = false;
            bool has_sendreport = false;
            bool has_netbusiness = false;
            bool has_onlinehelp = false;
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "help-file-name":
                        // 解析属性：help-file-name
                        this._helpFileName = reader.Value;
                        // 置已解析状态
                        has_helpfilename = true;
                        break;
                    case "default-side-ad":
                        // 解析属性：default-side-ad
                        this._defaultSideAd = reader.Value;
                        // 置已解析状态
                        has_defaultsidead = true;
                        break;
                    case "send-report":
                        // 解析属性：send-report
                        this._sendReport = reader.Value;
                        // 置已解析状态
                        has_sendreport = true;
                        break;
                    case "net-business":
                        // 解析属性：net-business
                        this._netBusiness = reader.Value;
                        // 置已解析状态
                        has_netbusiness = true;
                        break;
                    case "online-help":
                        // 解析属性：online-help
                        this._onlineHelp = reader.Value;
                        // 置已解析状态
                        has_onlinehelp = true;
                        break;
                    default:
                        this.OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }

            }

            // 检验：help-file-name是否已经解析
            if (!has_helpfilename) throw StxdParsingException.CreateAbsenceOfAttribute(name_this, "help-file-name");
            // 检验：default-side-ad是否已经解析
            if (!has_defaultsidead) throw StxdParsingException.CreateAbsenceOfAttribute(name_this, "default-side-ad");
            // 检验：send-report是否已经解析
            if (!has_sendreport) throw StxdParsingException.CreateAbsenceOfAttribute(name_this, "send-report");
            // 检验：net-business是否已经解析
            if (!has_netbusiness) throw StxdParsingException.CreateAbsenceOfAttribute(name_this, "net-business");
            // 检验：online-help是否已经解析
            if (!has_onlinehelp) throw StxdParsingException.CreateAbsenceOfAttribute(name_this, "online-help");
            #endregion

            #region 子节点
            // A self-closing element has nothing more to read, so parsing finishes without
            // advancing the reader.
            if (empty_element)
            {
                this.OnAfterParse(context);
                return;
            }

            bool read_done = false;
            // read_done stops the loop from calling Read after a hook has already moved past its
            // child, so a following sibling is not skipped.
            while (read_done || reader.Read())
            {
                read_done = false;
                // This element's end tag stops the loop, provided every hook consumed its whole
                // child.
                if (reader.NodeType == XmlNodeType.EndElement) break;
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        default:
                            this.OnReadChildNode(reader, context);
                            read_done = true;
                            break;
                    }
                }
            }
            #endregion


            #endregion


            // The reader is left on this element's end tag for the caller to move past.
            this.OnAfterParse(context);
        }

        /// <summary>
        /// 把内存里的内容写到XmlWriter里
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        /// <param name="name">默认节点名称</param>
        /// <exception cref="ArgumentNullException">传入的参数为空</exception>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            // 确认writer不为空
            if (writer == null) throw new ArgumentNullException("writer");

            // 确认name有效
            if (name == null || name.Length < 1) name = "fixed-name";

            #region 节点: fixed-name


            // Attributes, fixed ones first and then the hook's, are written before any child
            // content, as XmlWriter requires.
            writer.WriteStartElement(name);
            #region 属性：help-file-name
            XmlWriterHelper.AddAttribute(writer,"help-file-name", 
                TypeConvert.ToString(this._helpFileName));
            #endregion
            #region 属性：default-side-ad
            XmlWriterHelper.AddAttribute(writer,"default-side-ad", 
                TypeConvert.ToString(this._defaultSideAd));
            #endregion
            #region 属性：send-report
            XmlWriterHelper.AddAttribute(writer,"send-report", 
                TypeConvert.ToString(this._sendReport));
            #endregion
            #region 属性：net-business
            XmlWriterHelper.AddAttribute(writer,"net-business", 
                TypeConvert.ToString(this._netBusiness));
            #endregion
            #region 属性：online-help
            XmlWriterHelper.AddAttribute(writer,"online-help", 
                TypeConvert.ToString(this._onlineHelp));
            #endregion
            #region 属性：序列化程序附加
            this.OnAppendAttributes(writer);
            #endregion
            #region 节点：序列化程序附加
            this.OnAppendChildNodes(writer);
            #endregion

            // Closes as a self-closing tag when OnAppendChildNodes wrote nothing.
            writer.WriteEndElement();
            #endregion
        }

        #endregion

        #region 其他序列化方式
        /// <summary>
        /// 以XmlText格式返回本对象
        /// </summary>
        /// <returns>XmlText内容</returns>
        public override string ToString()
        {
            XmlWriterSettings set = new XmlWriterSettings();
            set.Indent = false;
            set.OmitXmlDeclaration = true;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, set);
            this.WriteTo(writer, null);
            // Close flushes the writer so that the builder holds the complete element before it is
            // read.
            writer.Close();

            return builder.ToString();
        }
        #endregion

        #region 需要的扩展点
        #region DOM序列化方法扩展点
        /// <summary>
        /// 反序列化为XML节点的时候被调用
        /// </summary>
        /// <param name="context">上下文</param>
        protected virtual void OnBeforeParse(Hashtable context)
        { }
        /// <summary>
        /// 读取到属性的时候被调用
        /// </summary>
        /// <param name="name">属性名称</param>
        /// <param name="value">属性值</param>
        /// <param name="context">上下文</param>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        { }
        /// <summary>
        /// 反序列化为XML节点，读取到节点的时候被调用
        /// </summary>
        /// <param name="node">子节点</param>
        /// <param name="context">上下文</param>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        { }
        /// <summary>
        /// 反序列化为XML节点结束的时候被调用
        /// </summary>
        /// <param name="context">上下文</param>
        protected virtual void OnAfterParse(Hashtable context)
        { }
        #endregion

        #region XmlReader反序列化
        /// <summary>
        /// 从XmlReader反序列化，读取到节点的时候被调用(这个节点是无法解析的节点)
        /// </summary>
        /// <param name="reader">XmlReader</param>
        /// <param name="context">上下文</param>
        /// <remarks>假设ReadChildNode已经反序列化了节点的所有内容</remarks>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        { reader.Skip(); }
        #endregion

        #region 输出
        /// <summary>
        /// 把内存里的内容写到XmlWriter里，序列化属性的时候被调用
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        protected virtual void OnAppendAttributes(XmlWriter writer)
        { }
        /// <summary>
        /// 把内存里的内容写到XmlWriter里，序列化节点的时候被调用
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        protected virtual void OnAppendChildNodes(XmlWriter writer)
        { }
        #endregion
        #endregion
        #endregion
    }

    /// <summary>
    /// 自定义后时产生的固定名称
    /// </summary>
    [Serializable]
    public class FixedName : FixedNameBase
    {
        /// <summary>
        /// <see cref="FixedName"/>的构造方法
        /// </summary>
        public FixedName()
        { }


        /// <summary>
        /// <see cref="FixedName"/>的构造方法
        /// </summary>
        /// <param name="document">Xml文档</param>
        public FixedName(IXmlDocument document) : base(document)
        { }

        /// <summary>
        /// <see cref="FixedName"/>的构造方法
        /// </summary>
        /// <param name="document">Xml文档</param>
        /// <param name="parent">父节点</param>
        public FixedName(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        { }
    }
}
