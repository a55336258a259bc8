using System;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;
using System.Collections;
using System.IO;

namespace SolsaVio.Xml
{
    /// <summary>
    /// 代表一个”ElementProperty“对象。
    /// </summary>
    [Serializable]
    public abstract class ElementPropertyBase : IXmlNode
    {
        #region 字段。
        private IXmlDocument _document;
        private IXmlNode _parent;
        private string _name;
        private string _value;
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
        /// 获取/设置 <see cref="ElementProperty"/> 的名称。
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 获取/设置 <see cref="ElementProperty"/> 的值。
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion

        #region 构造函数。
        /// <summary>
        /// 初始化 <see cref="ElementPropertyBase"/> 类（或其派生类）的新实例。
        /// </summary>
        public ElementPropertyBase()
        {
        }

        /// <summary>
        /// 使用指定的文档初始化 <see cref="ElementPropertyBase"/> 类（或其派生类）的新实例。
        /// </summary>
        /// <param name="document">被此对象引用的文档。</param>
        public ElementPropertyBase(IXmlDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// 使用指定的文档和父级对象初始化 <see cref="ElementPropertyBase"/> 类（或其派生类）的新实例。
        /// </summary>
        /// <param name="document">被此对象引用的文档。</param>
        /// <param name="parent">父级对象。</param>
        public ElementPropertyBase(IXmlDocument document, IXmlNode parent)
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

            // The context is new for each call and passed to every hook. "_NodeName" lets hooks
            // see which element is being parsed.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;

            OnBeforeParse(context);

            // 读取属性。
            #region 必须读取（以下 return 中的“必须提供”字段）：Name。
            bool fName = false;
            #endregion
            // "name" is required and "value" is optional. If "value" is absent, _value keeps
            // whatever it held before, because nothing resets it.
            foreach (XmlAttribute attrib in node.Attributes)
            {
                switch (attrib.Name)
                {
                    // An empty name="" still counts as present. Only a missing attribute fails the
                    // check below.
                    case "name": // 必须提供。
                        _name = attrib.Value;
                        fName = true;
                        break;
                    case "value":
                        _value = attrib.Value;
                        break;
                    default:
                        OnReadAttribute(attrib.Name, attrib.Value, context);
                        break;
                }
            }
            // The check runs after every attribute has been seen, so attribute order does not
            // matter.
            if (!fName) { throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "name"); } // “{0}”元素中缺少“name”属性。

            // 读取子节点。
            foreach (XmlNode subNode in node.ChildNodes)
            {
                // No child element is recognized here. Every child node, including text and
                // whitespace, goes to OnReadChildNode.
                switch (subNode.Name)
                {
                    default:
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
            if (name == null || name.Length < 1) { name = "element-property"; }
            XmlElement node;

            // Without a document, the element becomes the root of a new one. Otherwise it is
            // created but left unattached for the caller to append.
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

            // name is written every time so the output passes the required-attribute check when
            // read back.
            DomHelper.AddAttribute(node, "name", TypeConvert.ToString(_name));
            DomHelper.AddAttribute(node, "value", TypeConvert.ToString(_value), null);
            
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
            // The element name and IsEmptyElement must be read before MoveToNextAttribute, because
            // afterwards the reader reports the attribute's name.
            string name = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = name;

            OnBeforeParse(context);

            // 读取属性。
            #region 必须读取（以下 return 中的“必须提供”字段）：Name。
            bool fName = false;
            #endregion
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "name": // 必须提供。
                        _name = reader.Value;
                        fName = true;
                        break;
                    case "value":
                        _value = reader.Value;
                        break;
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }
            // This runs before the empty-element return, so a self-closing <element-property/>
            // without a name still throws.
            if (!fName) { throw StxdParsingException.CreateAbsenceOfAttribute(name, "name"); } // “{0}”元素中缺少“name”属性。

            // A self-closing element has no end tag, so the child loop must not run. Otherwise it
            // would read into the parent's content.
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            // 读取子节点。
            bool skip = false;
            // skip stays true for one pass after OnReadChildNode. That call has already moved the
            // reader to the next node, and another Read would drop it.
            while (skip || reader.Read())
            {
                skip = false;
                // Each child's end tag is consumed by that child, so the first EndElement here
                // closes this element.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break; // 遇到终止标记即停止读取。
                }
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        default:
                            OnReadChildNode(reader, context);
                            // Overrides must leave the reader just past the child, as Skip does,
                            // or the loop loses or repeats nodes.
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
            
            if (name == null || name.Length < 1) { name = "element-property"; }

            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name));
            XmlWriterHelper.AddAttribute(writer, "value", TypeConvert.ToString(_value), null);

            // Attributes must be written before OnAppendChildNodes adds any content, because
            // XmlWriter rejects attributes after child content. This order must stay.
            OnAppendAttributes(writer);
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
            // No indenting and no declaration, so the string is one element. A null name gives
            // "element-property".
            XmlWriter writer = XmlWriter.Create(xml, settings);
            WriteTo(writer, null);
            // Close flushes buffered output into the StringBuilder before it is read.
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
            // Skip moves over the entire unknown element and its subtree, leaving the reader on
            // the next sibling.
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
} // namespace SolsaVio.Xml
