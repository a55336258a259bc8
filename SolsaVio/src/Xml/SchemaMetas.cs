using System;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;
using System.Collections;
using System.IO;

namespace SolsaVio.Xml
{
    /// <summary>
    /// 代表一个 meta 对象容器。
    /// </summary>
    [Serializable]
    public abstract class SchemaMetasBase : IXmlNode
    {
        #region 字段。
        private IXmlDocument _document;
        private IXmlNode _parent;
        #endregion

        #region 属性。
        /// <summary>
        /// 获取或设置被此对象引用的文档。
        /// </summary>
        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        /// <summary>
        /// 获取/设置父对象。
        /// </summary>
        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// 获取 meta。
        /// </summary>
        public SchemaMetaCollection Metas { get { return _metas; } }
        /// <summary>
        /// 存储 <see cref="Metas"/> 的值。<b>可直接修改字段的值。</b>
        /// </summary>
        private SchemaMetaCollection _metas = new SchemaMetaCollection();
        #endregion

        #region 构造函数。
        /// <summary>
        /// 初始化 <see cref="SchemaMetasBase"/> 类（或其派生类）的新实例。
        /// </summary>
        public SchemaMetasBase()
        {
        }

        /// <summary>
        /// 使用指定的文档初始化 <see cref="SchemaMetasBase"/> 类（或其派生类）的新实例。
        /// </summary>
        /// <param name="document">被此对象引用的文档。</param>
        public SchemaMetasBase(IXmlDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// 使用指定的文档和父级对象初始化 <see cref="SchemaMetasBase"/> 类（或其派生类）的新实例。
        /// </summary>
        /// <param name="document">被此对象引用的文档。</param>
        /// <param name="parent">父级对象。</param>
        public SchemaMetasBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }
        #endregion

        #region 方法。
        /// <summary>
        /// 从 XmlNode 中获取数据，填充对象的属性值。
        /// </summary>
        /// <param name="node">要读取的实际 XmlNode。</param>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node"); // 参数“{0}”不能为空引用（Nothing）。
            }

            // A fresh context table is built for each parse and passed to every hook, so anything
            // a subclass stores in it lasts only for this call. "_NodeName" holds the element's
            // name.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;

            // This runs before any attribute is read, so state a subclass sets up here is ready
            // when OnReadAttribute is called.
            OnBeforeParse(context);

            // 读取属性。
            foreach (XmlAttribute attrib in node.Attributes)
            {
                // The base class recognizes no attributes of its own. Every attribute goes to
                // OnReadAttribute.
                switch (attrib.Name)
                {
                    default:
                        OnReadAttribute(attrib.Name, attrib.Value, context);
                        break;
                }
            }

            // 读取子节点。
            foreach (XmlNode subNode in node.ChildNodes)
            {
                switch (subNode.Name)
                {
                    // Each "meta" child becomes a SchemaMeta whose parent is this object. Metas is
                    // not cleared first, so parsing into the same object twice appends the second
                    // set after the first.
                    case "meta":
                        SchemaMeta item = new SchemaMeta(_document, this);
                        item.FromXmlNode(subNode);
                        _metas.Add(item);
                        break;
                    default:
                        // ChildNodes also contains text, whitespace and comment nodes ("#text",
                        // "#comment" and so on). They all arrive here along with unknown elements.
                        OnReadChildNode(subNode, context);
                        break;
                }
            }
            OnAfterParse(context);
        }

        /// <summary>
        /// 将对象转换成一个 XmlNode 对象。
        /// </summary>
        /// <param name="doc">要导出的对象所属的 XML 文档。</param>
        /// <param name="name">要导出的 XmlNode 的名称。</param>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to "schema-metas", the same default WriteTo uses.
            if (name == null || name.Length < 1) { name = "schema-metas"; }
            XmlElement node;

            // With no document given, a new one is created and the element becomes its root. With
            // a document given, the element is created but not attached, so the caller must append
            // the returned node.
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

            
            // Only the metas are exported here. OnAppendAttributes and OnAppendChildNodes are
            // called only by WriteTo, so subclass additions appear only in that output.
            foreach (SchemaMeta meta in _metas)
            {
                // The fixed child name "meta" matches the name both readers look for, so the
                // output reads back.
                node.AppendChild(meta.ToXmlNode(doc, "meta"));
            }
            
            return node;
        } // ToXmlNode(XmlDocument doc, string name)

        /// <summary>
        /// 使用从指定的 XmlReader 读取的数据，填充对象的值。
        /// </summary>
        /// <param name="reader">要读取的 XmlReader 对象，。</param>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader"); // 参数“{0}”不能为空引用（Nothing）。
            }

            // 开始分析数据。
            bool isEmptyElement = reader.IsEmptyElement;
            // IsEmptyElement and Name are read while the reader is still on the element. Once
            // MoveToNextAttribute runs, they describe the current attribute instead.
            string name = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = name;

            OnBeforeParse(context);

            // 读取属性。
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }

            // An empty element such as <schema-metas/> has no end tag, so reading on would consume
            // the parent's following nodes. On return the reader may still sit on the last
            // attribute, and the caller's next Read moves past it.
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            // 读取子节点。
            bool skip = false;
            // skip is set when OnReadChildNode has already moved the reader past the child onto
            // the next node, and calling Read then would lose that node. After a nested ReadFrom,
            // the reader sits on the child's end tag (or on the empty child itself), so Read is
            // still needed.
            while (skip || reader.Read())
            {
                skip = false;
                // Children consume their own end tags, so the first EndElement seen here is this
                // element's closing tag.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break; // 遇到终止标记即停止读取。
                }
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "meta":
                            SchemaMeta item = new SchemaMeta(_document, this);
                            item.ReadFrom(reader);
                            _metas.Add(item);
                            break;
                        default:
                            // An override must leave the reader on the node after the child, as
                            // Skip does, because skip = true suppresses the next Read.
                            OnReadChildNode(reader, context);
                            skip = true;
                            break;
                    }
                }
                // 空行等其他节点可能的情况，不做处理。
            } // while (skip || reader.Read())
            OnAfterParse(context);
        }

        /// <summary>
        /// 将此对象的 XML 表示写入提供的 XmlWriter 中。
        /// </summary>
        /// <param name="writer">XmlWriter 流，要将对象写进这个流中。</param>
        /// <param name="name">对象要写入的 XML 节点名。</param>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer"); // 参数“{0}”不能为空引用（Nothing）。
            }
            
            if (name == null || name.Length < 1) { name = "schema-metas"; }

            writer.WriteStartElement(name);
            // XmlWriter does not accept attributes once child content has started, so
            // OnAppendAttributes has to run before the metas are written.
            OnAppendAttributes(writer);

            
            foreach (SchemaMeta meta in _metas)
            {
                meta.WriteTo(writer, "meta");
            }
            
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// 返回表示当前对象的 XML 字符串。
        /// </summary>
        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            StringBuilder xml = new StringBuilder();
            // With indenting off and the declaration omitted, the result is a single element on
            // one line. A null name gives the default element name.
            XmlWriter writer = XmlWriter.Create(xml, settings);
            WriteTo(writer, null);
            // Close flushes the writer into the StringBuilder. Reading xml before this could
            // return partial text.
            writer.Close();

            return xml.ToString();
        }
        #endregion

        #region 保护方法。

        /// <summary>
        /// 子类可重写此方法来实现/扩展 <see cref="FromXmlNode"/> 方法的开头部分。通常应该在这里初始化被 FromXmlNode 处理的变量。
        /// </summary>
        /// <param name="context">“上下文”Hashtable。在序列化/分析 Xml 时使用。</param>
        protected virtual void OnBeforeParse(Hashtable context)
        {
        }

        /// <summary>
        /// 子类可重写此方法来实现/扩展 <see cref="FromXmlNode"/> 方法中读取节点属性的部分。通常应该在这里读取节点属性值。
        /// </summary>
        /// <param name="name">属性名称。</param>
        /// <param name="value">属性值。</param>
        /// <param name="context">“上下文”Hashtable。在序列化/分析 Xml 时使用。</param>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        {
        }

        /// <summary>
        /// 子类可重写此方法来实现/扩展 <see cref="FromXmlNode"/> 方法中读取子节点的部分。通常应该在这里读取被此类识别的子节点。
        /// </summary>
        /// <param name="node">子节点值。</param>
        /// <param name="context">“上下文”Hashtable。在序列化/分析 Xml 时使用。</param>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        {
        }

        /// <summary>
        /// 子类可重写此方法来实现/扩展 <see cref="ReadFrom"/> 方法中读取子节点的部分。通常应该在这里读取被此类识别的子节点。
        /// </summary>
        /// <param name="reader">子节点值。</param>
        /// <param name="context">“上下文”Hashtable。在序列化/分析 Xml 时使用。</param>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            // Skip moves past the whole unknown element, subtree included, and leaves the reader
            // on the following node, as the caller's skip flag expects.
            reader.Skip();
        }

        /// <summary>
        /// 子类可重写此方法来实现/扩展 <see cref="FromXmlNode"/> 或 <see cref="ReadFrom"/> 方法的结束部分。通常应该在这里完善在 FromXmlNode 或 ReadFrom 中无法完成的工作。
        /// </summary>
        /// <param name="context">“上下文”Hashtable。在序列化/分析 Xml 时使用。</param>
        protected virtual void OnAfterParse(Hashtable context)
        {
        }

        /// <summary>
        /// 子类可重写此方法来实现/扩展 <see cref="WriteTo"/> 方法的开头或结尾部分。通常应该在这里添加/创建属性。
        /// </summary>
        /// <param name="writer">XmlWriter 流，要将对象写进这个流中。</param>
        protected virtual void OnAppendAttributes(XmlWriter writer)
        {
        }

        /// <summary>
        /// 子类可重写此方法来实现/扩展 <see cref="WriteTo"/> 方法的开头或结尾部分。通常应该在这里添加/创建子节点。
        /// </summary>
        /// <param name="writer">XmlWriter 流，要将对象写进这个流中。</param>
        protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
        }
        #endregion
    }

    /// <summary>
    /// 代表一个 meta 对象容器。
    /// </summary>
    [Serializable]
    public class SchemaMetas : SchemaMetasBase
    {
        #region 构造函数。
        /// <summary>
        /// 初始化新实例。
        /// </summary>
        public SchemaMetas()
        {
        }

        /// <summary>
        /// 使用指定的文档初始化新实例。
        /// </summary>
        /// <param name="document">被此对象引用的文档。</param>
        public SchemaMetas(IXmlDocument document)
            : base(document)
        {
        }

        /// <summary>
        /// 使用指定的文档和父级对象初始化新实例。
        /// </summary>
        /// <param name="document">被此对象引用的文档。</param>
        /// <param name="parent">父级对象。</param>
        public SchemaMetas(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        {
        }
        #endregion
    }
} // namespace SolsaVio.Xml
