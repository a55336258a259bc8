/*
 * Converts between an icon-tray-infos XML element and an object holding a version attribute and a
 * list of IconTrayInfo children. Loading goes through FromXmlNode over a DOM node or through
 * ReadFrom over a forward-only XmlReader. Both read the attributes first, then the children, and
 * build one IconTrayInfo for each icon-tray-info element, with this object as its parent and the
 * same document reference. Output goes through ToXmlNode into a DOM element, or through WriteTo
 * into an XmlWriter, which ToString uses for compact markup. Unrecognised attributes and children,
 * and the start and end of each parse, go to protected virtual hooks that share one Hashtable
 * context per parse.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text;


using Kumaraji.Xml.Stxd;




namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{

    #region Class::IconTrayInfosBase

    /// <summary>
    /// Abstract, so only a derived class can be instantiated; the protected virtual hooks at the
    /// end are the places where such a class extends parsing and writing.
    /// </summary>
    [Serializable()]
    public abstract class IconTrayInfosBase : IXmlNode
    {
        #region 节点属性
        /// <summary>
        /// 当前节点所在的XML文档对象。
        /// </summary>
        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }
        /// <summary>
        /// Null unless set by a constructor or the Document setter; every IconTrayInfo created
        /// during a load receives this same reference.
        /// </summary>
        private IXmlDocument _document = null;

        /// <summary>
        /// 当前节点的父节点对象。
        /// </summary>
        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
        /// <summary>
        /// Stays null when the parameterless or one-argument constructor is used.
        /// </summary>
        private IXmlNode _parent = null;
        #endregion

        #region 字段
        /// <summary>
        /// 映射XML中名称为“version”的属性。
        /// </summary>
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// Null until a version attribute is read or the setter is called.
        /// </summary>
        private string _version = null;

        /// <summary>
        /// 映射XML中名称为“icon-tray-info”的节点集合。
        /// </summary>
        public IconTrayInfoCollection IconTrayInfos
        {
            get { return _iconTrayInfos; }
        }
        /// <summary>
        /// Created with the object and exposed without a setter, so callers work on this one
        /// instance; loads append to it and do not clear it first.
        /// </summary>
        private IconTrayInfoCollection _iconTrayInfos = new IconTrayInfoCollection();

        #endregion

        #region 构造函数
        public IconTrayInfosBase() { }
        public IconTrayInfosBase(IXmlDocument document)
        {
            _document = document;
        }
        public IconTrayInfosBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }
        #endregion

        #region FromXmlNode()
        /// <summary>
        /// 从XML节点中加载数据。
        /// </summary>
        /// <param name="node">要读取数据的XML节点。</param>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");

            // One context table lives for a single parse; _NodeName records the element's name, as
            // ReadFrom also does, so the hooks can tell which element they are serving.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;

            OnBeforeParse(context);

            XmlAttribute attrItem;
            XmlNode childNode;
            IconTrayInfo newItem;
            // Only version is mapped; every other attribute goes to OnReadAttribute, which does
            // nothing in this base class.
            for (int i = 0; i < node.Attributes.Count; i++)
            {
                attrItem = node.Attributes[i];
                switch (attrItem.Name)
                {
                    // 属性“@version”（版本号）。
                    case "version":
                        _version = attrItem.Value; break;
                    // 未知属性。
                    default: OnReadAttribute(attrItem.Name, attrItem.Value, context); break;
                }
            }
            // ChildNodes also holds non-element nodes: a text child arrives named #text and, like
            // any unknown element, is passed to OnReadChildNode.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                childNode = node.ChildNodes[i];
                switch (childNode.Name)
                {
                    // 节点“icon-tray-info”（图标栏图标信息）。
                    case "icon-tray-info":
                        // Each icon-tray-info child becomes a new item, appended in document
                        // order, so three such children add three items; a second load on the same
                        // object adds to the items already there.
                        newItem = new IconTrayInfo(_document, this);
                        newItem.FromXmlNode(childNode);
                        _iconTrayInfos.Add(newItem);
                        break;
                    // 未知节点。
                    default: OnReadChildNode(childNode, context); break;
                }
            }

            // Runs only after every attribute and child node has been handled.
            OnAfterParse(context);
        }
        #endregion

        #region ToXmlNode()
        /// <summary>
        /// 将对象的数据转换成指定名称的XML节点。
        /// </summary>
        /// <param name="doc">XML节点的拥有者。</param>
        /// <param name="name">要创建的XML节点名称。</param>
        /// <returns>已初始化的XML节点对象。</returns>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to the default, so ToXmlNode(doc, "") creates an
            // element named icon-tray-infos.
            if (name == null || name.Length < 1) name = "icon-tray-infos";
            XmlElement node;
            // With no document, a fresh XmlDocument is created and the element becomes its root;
            // with a document, the element is created but not attached, and the caller must append
            // it.
            if (doc == null)
            {
                doc = new XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            }
            else
            {
                node = doc.CreateElement(name);
            }

            DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version), null);
            // Each item is written under the fixed name icon-tray-info, whatever name this element
            // was given.
            foreach (IconTrayInfo item in _iconTrayInfos)
                node.AppendChild(item.ToXmlNode(doc, "icon-tray-info"));

            // The OnAppend hooks are not called here, so anything a subclass writes through them
            // shows up only in WriteTo and ToString output.
            return node;
        }
        #endregion

        #region ReadFrom()
        /// <summary>
        /// 从XmlReader对象中读取数据以初始化当前对象。
        /// </summary>
        /// <param name="reader">XmlTextReader对象。</param>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");

            // Both values must be read before MoveToNextAttribute, because once the reader sits on
            // an attribute, IsEmptyElement and Name describe that attribute instead of the
            // element.
            bool nodeEmpty = reader.IsEmptyElement;
            string ownerName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = ownerName;

            OnBeforeParse(context);

            // 读取属性。
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    // 属性“@version”（版本号）。
                    case "version":
                        _version = reader.Value; break;
                    // 未知属性。
                    default: OnReadAttribute(reader.Name, reader.Value, context); break;
                }
            }
            // A self-closing element has no content or end tag, so parsing ends here with the
            // reader on its last attribute, or on the element if it has none, and the caller's
            // next Read moves past it.
            if (nodeEmpty)
            {
                OnAfterParse(context);
            }
            else
            {
                // Set after OnReadChildNode, because the default Skip already leaves the reader on
                // the node after the skipped element; another Read would pass over that node
                // unseen.
                bool currLoop = false;
                IconTrayInfo newItem;
                while (currLoop || reader.Read())
                {
                    // Cleared on each pass, so only a Skip on the previous pass holds back the
                    // next Read; text, whitespace and comments match neither check below and are
                    // passed over.
                    currLoop = false;
                    // 读取完毕。
                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        // The loop relies on each child's ReadFrom stopping on that child's own
                        // end tag, as this method does, so the first EndElement met here closes
                        // this element and the reader is left on it.
                        break;
                    }

                    // 元素节点。
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            // 节点“icon-tray-info”（图标栏图标信息）。
                            case "icon-tray-info":
                                newItem = new IconTrayInfo(_document, this);
                                newItem.ReadFrom(reader);
                                _iconTrayInfos.Add(newItem);
                                break;
                            // 未知节点。
                            default: OnReadChildNode(reader, context); currLoop = true; break;
                        }
                        continue;
                    }
                }

                OnAfterParse(context);
            }
        }
        #endregion

        #region WriteTo()
        /// <summary>
        /// 将当前对象的状态写入XmlWriter对象。
        /// </summary>
        /// <param name="writer">XmlTextWriter对象。</param>
        /// <param name="name">节点名称。</param>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null) throw new ArgumentNullException("writer");

            if (name == null || name.Length < 1) name = "icon-tray-infos";
            writer.WriteStartElement(name);

            // 属性“@version”（版本号）。
            XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(this._version), null);

            // Subclass attributes must be added here, after version and before any child element,
            // because an XmlWriter accepts attributes only while the start tag is still open.
            OnAppendAttributes(writer);

            // 节点“icon-tray-info”（图标栏图标信息）。
            foreach (IconTrayInfo item in _iconTrayInfos)
                item.WriteTo(writer, "icon-tray-info");

            // Extra child elements from a subclass are placed after all icon-tray-info items and
            // before the closing tag.
            OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }
        #endregion

        #region ToString()
        public override string ToString()
        {
            // 设置输出格式。
            XmlWriterSettings settings = new XmlWriterSettings();
            // No indentation and no XML declaration give single-line markup that can be embedded
            // in other text.
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            // 写入。
            StringBuilder sb = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(sb, settings);
            WriteTo(writer, null);
            // Close flushes the buffered output into the StringBuilder before it is read; the
            // element uses the default name because null is passed.
            writer.Close();

            return sb.ToString();
        }
        #endregion

        #region OnBeforeParse()
        /// <summary>
        /// Called once per parse, before any attribute is read; empty here.
        /// </summary>
        protected virtual void OnBeforeParse(Hashtable context) { }
        #endregion

        #region OnReadAttribute()
        /// <summary>
        /// Receives each attribute that is not version; the context is the same table given to
        /// every other hook in this parse.
        /// </summary>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }
        #endregion

        #region OnReadChildNode()
        /// <summary>
        /// The DOM overload may ignore the node, because the caller's loop moves to the next child
        /// by index.
        /// </summary>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }
        #endregion

        #region OnReadChildNode()
        /// <summary>
        /// The reader overload must consume the whole child element; ReadFrom then continues from
        /// the reader's position without calling Read, so an override that does not advance leaves
        /// ReadFrom on that same element again.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }
        #endregion

        #region OnAfterParse()
        /// <summary>
        /// Called once per parse after the children are handled; for a self-closing element, right
        /// after the attributes.
        /// </summary>
        protected virtual void OnAfterParse(Hashtable context) { }
        #endregion

        #region OnAppendAttributes()
        /// <summary>
        /// Runs while the start tag is open, so an override may write attributes only.
        /// </summary>
        protected virtual void OnAppendAttributes(XmlWriter writer) { }
        #endregion

        #region OnAppendChildNodes()
        /// <summary>
        /// Runs after the icon-tray-info items and just before the end tag is written.
        /// </summary>
        protected virtual void OnAppendChildNodes(XmlWriter writer) { }
        #endregion


    }
    #endregion
}
