/*
 * Converts between a pushing-service XML element and an object whose only mapped data is a version
 * attribute. FromXmlNode reads from a DOM node and ReadFrom reads from a forward-only XmlReader;
 * both store version and hand every other attribute and child to protected virtual hooks that
 * share one Hashtable context per parse. ToXmlNode builds a DOM element, WriteTo streams the
 * element to an XmlWriter, and ToString turns WriteTo output into compact markup. Beyond version,
 * a derived class can extend the mapping only through these hooks.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text;


using Kumaraji.Xml.Stxd;




namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{

    #region Class::PushingServiceBase

    /// <summary>
    /// Abstract; a derived class supplies parsing and writing of any content beyond version by
    /// overriding the hooks at the end.
    /// </summary>
    [Serializable()]
    public abstract class PushingServiceBase : IXmlNode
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
        /// Null unless set by a constructor or the Document setter; nothing in this class reads it.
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
        /// Stays null with the parameterless or one-argument constructor.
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
        /// Null until a version attribute is read or assigned.
        /// </summary>
        private string _version = null;

        #endregion

        #region 构造函数
        public PushingServiceBase() { }
        public PushingServiceBase(IXmlDocument document)
        {
            _document = document;
        }
        public PushingServiceBase(IXmlDocument document, IXmlNode parent)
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

            // _NodeName carries the element's name to every hook; the table is created fresh for
            // each parse and dropped afterwards.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;

            OnBeforeParse(context);

            XmlAttribute attrItem;
            XmlNode childNode;
            // Attributes other than version go to OnReadAttribute, which does nothing in this base
            // class.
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
            // No child name is recognised, so the switch has only its default branch and every
            // child node, including a #text node, goes to OnReadChildNode.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                childNode = node.ChildNodes[i];
                switch (childNode.Name)
                {
                    // 未知节点。
                    default: OnReadChildNode(childNode, context); break;
                }
            }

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
            // A null or empty name falls back to the default, so ToXmlNode(doc, null) creates an
            // element named pushing-service.
            if (name == null || name.Length < 1) name = "pushing-service";
            XmlElement node;
            // Without a document, a new one is created with this element as its root; with a
            // document, the element is returned unattached and the caller must append it.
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

            // The OnAppend hooks are not called on this path, so anything a subclass writes
            // through them appears only in WriteTo and ToString output.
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

            // Read before the attribute loop, because on an attribute the reader's IsEmptyElement
            // and Name refer to that attribute.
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
            // A self-closing element ends the parse here; the reader stays on the last attribute,
            // or on the element if it has none, for the caller to advance.
            if (nodeEmpty)
            {
                OnAfterParse(context);
            }
            else
            {
                // Becomes true after OnReadChildNode, whose default Skip already moves the reader
                // to the next node, so the loop must test that node without another Read.
                bool currLoop = false;
                while (currLoop || reader.Read())
                {
                    currLoop = false;
                    // 读取完毕。
                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        // The first EndElement reached at this level is taken as this element's
                        // closing tag, which requires the child hook to consume whole child
                        // elements; the reader is left on it.
                        break;
                    }

                    // 元素节点。
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Every child element is unrecognised, so each one is passed to
                        // OnReadChildNode; text and comment nodes reach neither branch and are
                        // read past.
                        switch (reader.Name)
                        {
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

            if (name == null || name.Length < 1) name = "pushing-service";
            writer.WriteStartElement(name);

            // 属性“@version”（版本号）。
            XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(this._version), null);

            // Subclass attributes must be written here, while the start tag is still open and
            // before any child content.
            OnAppendAttributes(writer);

            // Child content from a subclass is the only content this element ever gets.
            OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }
        #endregion

        #region ToString()
        public override string ToString()
        {
            // 设置输出格式。
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            // With no declaration and no indentation, the result is single-line markup, for
            // example for logging or embedding.
            settings.OmitXmlDeclaration = true;

            // 写入。
            StringBuilder sb = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(sb, settings);
            WriteTo(writer, null);
            // Close flushes the writer into the StringBuilder; without it the string could be
            // incomplete.
            writer.Close();

            return sb.ToString();
        }
        #endregion

        #region OnBeforeParse()
        /// <summary>
        /// Called once before any attribute is read; empty here.
        /// </summary>
        protected virtual void OnBeforeParse(Hashtable context) { }
        #endregion

        #region OnReadAttribute()
        /// <summary>
        /// Receives each attribute other than version, together with the shared context.
        /// </summary>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }
        #endregion

        #region OnReadChildNode()
        /// <summary>
        /// The DOM overload can leave the node alone, because FromXmlNode moves on by index.
        /// </summary>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }
        #endregion

        #region OnReadChildNode()
        /// <summary>
        /// The reader overload must move past the whole child element; ReadFrom continues from
        /// wherever the reader is left without calling Read first.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }
        #endregion

        #region OnAfterParse()
        /// <summary>
        /// Called once after the children are handled, or right after the attributes for a
        /// self-closing element.
        /// </summary>
        protected virtual void OnAfterParse(Hashtable context) { }
        #endregion

        #region OnAppendAttributes()
        /// <summary>
        /// Only attributes can be written here, because the start tag is still open.
        /// </summary>
        protected virtual void OnAppendAttributes(XmlWriter writer) { }
        #endregion

        #region OnAppendChildNodes()
        /// <summary>
        /// Runs just before the end tag, so anything written here becomes the element's content.
        /// </summary>
        protected virtual void OnAppendChildNodes(XmlWriter writer) { }
        #endregion


    }
    #endregion
}
