using System;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;
using System.Collections;
using System.IO;

namespace SolsaVio.Xml
{
    /// <summary>
    /// 代表一个“模板”对象。
    /// </summary>
    [Serializable]
    public abstract class TemplateBase : IXmlNode
    {
        #region 字段。
        /// <summary>
        /// Document and parent are only stored here. Parsing hands _document and this to every
        /// UiElement it creates.
        /// </summary>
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
        /// 获取 element。
        /// </summary>
        public UiElementCollection Elements { get { return _elements; } }
        /// <summary>
        /// 存储 <see cref="Elements"/> 的值。<b>可直接修改字段的值。</b>
        /// </summary>
        private UiElementCollection _elements = new UiElementCollection();
        #endregion

        #region 构造函数。
        /// <summary>
        /// 初始化 <see cref="TemplateBase"/> 类（或其派生类）的新实例。
        /// </summary>
        public TemplateBase()
        {
        }

        /// <summary>
        /// 使用指定的文档初始化 <see cref="TemplateBase"/> 类（或其派生类）的新实例。
        /// </summary>
        /// <param name="document">被此对象引用的文档。</param>
        public TemplateBase(IXmlDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// 使用指定的文档和父级对象初始化 <see cref="TemplateBase"/> 类（或其派生类）的新实例。
        /// </summary>
        /// <param name="document">被此对象引用的文档。</param>
        /// <param name="parent">父级对象。</param>
        public TemplateBase(IXmlDocument document, IXmlNode parent)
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

            // A new context per parse is passed to all hooks, with "_NodeName" set to the element
            // name.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;

            // Called before attributes are read, so subclass state prepared here is available to
            // OnReadAttribute.
            OnBeforeParse(context);

            // 读取属性。
            foreach (XmlAttribute attrib in node.Attributes)
            {
                // The base class claims no attributes. All of them go to OnReadAttribute.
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
                    // Each "element" child becomes a UiElement parented to this template.
                    // _elements is not cleared, so repeated parsing appends rather than replaces.
                    case "element":
                        UiElement item = new UiElement(_document, this);
                        item.FromXmlNode(subNode);
                        _elements.Add(item);
                        break;
                    default:
                        // Text, whitespace and comment nodes also reach here, because ChildNodes
                        // includes them.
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
            // A null or empty name defaults to "template", matching WriteTo.
            if (name == null || name.Length < 1) { name = "template"; }
            XmlElement node;

            // With no document, a new one is made and the element is its root. Otherwise the
            // element is returned unattached, and the caller must append it.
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

            
            // Subclass hooks are not called here, so anything a subclass writes through
            // OnAppendAttributes or OnAppendChildNodes appears only in WriteTo output.
            foreach (UiElement element in _elements)
            {
                // The fixed name "element" is what both readers match, so exported children parse
                // back as UiElement.
                node.AppendChild(element.ToXmlNode(doc, "element"));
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
            // Name and IsEmptyElement are taken before MoveToNextAttribute moves the reader onto
            // attributes, which would change both.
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

            // A self-closing <template/> has no end tag. Reading on would eat the parent's
            // following content.
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            // 读取子节点。
            bool skip = false;
            // skip avoids a second Read after OnReadChildNode, which already left the reader on
            // the next node. A nested UiElement.ReadFrom stops on the child's end tag, so that
            // case still needs Read.
            while (skip || reader.Read())
            {
                skip = false;
                // Children consume their own end tags, so this EndElement closes the template.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break; // 遇到终止标记即停止读取。
                }
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "element":
                            UiElement item = new UiElement(_document, this);
                            item.ReadFrom(reader);
                            _elements.Add(item);
                            break;
                        default:
                            OnReadChildNode(reader, context);
                            // Overrides of OnReadChildNode must end on the node after the child,
                            // since the next pass will not call Read.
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
            
            if (name == null || name.Length < 1) { name = "template"; }

            writer.WriteStartElement(name);
            // Attributes must precede the element children, because XmlWriter refuses attributes
            // once content has been written.
            OnAppendAttributes(writer);

            
            foreach (UiElement element in _elements)
            {
                element.WriteTo(writer, "element");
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
            // No indenting and no XML declaration, so the result is a bare element string.
            XmlWriter writer = XmlWriter.Create(xml, settings);
            WriteTo(writer, null);
            // Close flushes the writer into the StringBuilder before its text is taken.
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
            // Skip steps over the unknown element and all its descendants.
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
    /// 代表一个“模板”对象。
    /// </summary>
    [Serializable]
    public class Template : TemplateBase
    {
        #region 构造函数。
        /// <summary>
        /// 初始化新实例。
        /// </summary>
        public Template()
        {
        }

        /// <summary>
        /// 使用指定的文档初始化新实例。
        /// </summary>
        /// <param name="document">被此对象引用的文档。</param>
        public Template(IXmlDocument document)
            : base(document)
        {
        }

        /// <summary>
        /// 使用指定的文档和父级对象初始化新实例。
        /// </summary>
        /// <param name="document">被此对象引用的文档。</param>
        /// <param name="parent">父级对象。</param>
        public Template(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        {
        }
        #endregion
    }
} // namespace SolsaVio.Xml
