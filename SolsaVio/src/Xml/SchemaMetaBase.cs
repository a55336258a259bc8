/*
 * Maps a schema entry with four required attributes, id, name, main-color and thumb-file, to and
 * from XML. FromXmlNode reads from a DOM node and ReadFrom reads from a streaming XmlReader;
 * ToXmlNode and WriteTo write it back out. The read paths and WriteTo call shared virtual hooks,
 * so a subclass can handle extra attributes and child elements. A read calls OnBeforeParse first
 * and OnAfterParse last, and passes one Hashtable context that starts with the element name under
 * _NodeName. A read throws if any required attribute is missing or main-color is not an integer.
 */
using System;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;
using System.Collections;
using System.IO;

namespace SolsaVio.Xml
{
    /// <summary>
    /// 代表一个“Schema方案”对象。
    /// </summary>
    [Serializable]
    public abstract class SchemaMetaBase : IXmlNode
    {
        #region 字段。
        /// <summary>
        /// Document and parent are only stored and returned here; this class does no work with them
        /// itself.
        /// </summary>
        private IXmlDocument _document;
        private IXmlNode _parent;
        private string _id;
        private string _name;
        /// <summary>
        /// The colour is held as a plain int that is parsed with int.Parse, so the attribute must
        /// be decimal integer text within Int32 range.
        /// </summary>
        private int _mainColor;
        private string _thumbFile;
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
        /// 获取/设置 <see cref="SchemaMeta"/> 的 ID。
        /// </summary>
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 获取/设置 <see cref="SchemaMeta"/> 的名称。
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 获取/设置 <see cref="SchemaMeta"/> 的主色调。
        /// </summary>
        public int MainColor
        {
            get { return _mainColor; }
            set { _mainColor = value; }
        }

        /// <summary>
        /// 获取/设置 <see cref="SchemaMeta"/> 的缩略图。
        /// </summary>
        public string ThumbFile
        {
            get { return _thumbFile; }
            set { _thumbFile = value; }
        }
        #endregion

        #region 构造函数。
        /// <summary>
        /// 初始化 <see cref="SchemaMetaBase"/> 类（或其派生类）的新实例。
        /// </summary>
        public SchemaMetaBase()
        {
        }

        /// <summary>
        /// 使用指定的文档初始化 <see cref="SchemaMetaBase"/> 类（或其派生类）的新实例。
        /// </summary>
        /// <param name="document">被此对象引用的文档。</param>
        public SchemaMetaBase(IXmlDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// 使用指定的文档和父级对象初始化 <see cref="SchemaMetaBase"/> 类（或其派生类）的新实例。
        /// </summary>
        /// <param name="document">被此对象引用的文档。</param>
        /// <param name="parent">父级对象。</param>
        public SchemaMetaBase(IXmlDocument document, IXmlNode parent)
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

            // A new context is made per call, so values a subclass stores during one read do not
            // carry into the next.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;

            // This runs before any attribute is read, so a subclass can reset its own fields or
            // seed context entries here.
            OnBeforeParse(context);

            // 读取属性。
            #region 必须读取（以下 return 中的“必须提供”字段）：Id, Name, MainColor, ThumbFile。
            bool fId = false;
            // There is one flag per required attribute, and the flags are checked only after all
            // attributes are seen, so the order of attributes in the XML does not matter.
            bool fName = false;
            bool fMainColor = false;
            bool fThumbFile = false;
            #endregion
            foreach (XmlAttribute attrib in node.Attributes)
            {
                // The try also covers the hook call, so an exception thrown by OnReadAttribute is
                // rewrapped as an invalid-attribute error for that attribute too.
                try
                {
                    switch (attrib.Name)
                    {
                        case "id": // 必须提供。
                            _id = attrib.Value;
                            fId = true;
                            break;
                        case "name": // 必须提供。
                            _name = attrib.Value;
                            fName = true;
                            break;
                        case "main-color": // 必须提供。
                            // For example, main-color="255" stores 255, while "abc" or a number
                            // beyond Int32 throws, and the catch below reports the element, the
                            // attribute and the raw text.
                            _mainColor = int.Parse(attrib.Value);
                            fMainColor = true;
                            break;
                        case "thumb-file": // 必须提供。
                            _thumbFile = attrib.Value;
                            fThumbFile = true;
                            break;
                        default:
                            // Any attribute not named above reaches the hook; the base hook
                            // ignores it.
                            OnReadAttribute(attrib.Name, attrib.Value, context);
                            break;
                    }
                }
                // 强制转换可能引发异常。
                catch (Exception ex)
                {
                    // The caught exception is passed along as the inner cause.
                    throw StxdParsingException.CreateInvalidAttribute(node.Name, attrib.Name, attrib.Value, ex); // [{0}]元素的“{1}”属性（当前值为："{2}"）无效。
                }
            }
            // The checks run in a fixed order, so when several attributes are missing the error
            // names id first, then name, main-color and thumb-file.
            if (!fId) { throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "id"); } // “{0}”元素中缺少“id”属性。
            if (!fName) { throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "name"); } // “{0}”元素中缺少“name”属性。
            if (!fMainColor) { throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "main-color"); } // “{0}”元素中缺少“main-color”属性。
            if (!fThumbFile) { throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "thumb-file"); } // “{0}”元素中缺少“thumb-file”属性。

            // 读取子节点。
            foreach (XmlNode subNode in node.ChildNodes)
            {
                // With no case labels, every child node, including text and whitespace, goes to
                // OnReadChildNode; the base hook ignores all of them.
                switch (subNode.Name)
                {
                    default:
                        OnReadChildNode(subNode, context);
                        break;
                }
            }
            // This is reached only when every check above passed; any throw skips it.
            OnAfterParse(context);
        }

        /// <summary>
        /// 将对象转换成一个 XmlNode 对象。
        /// </summary>
        /// <param name="doc">要导出的对象所属的 XML 文档。</param>
        /// <param name="name">要导出的 XmlNode 的名称。</param>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to schema-meta, the same default WriteTo uses.
            if (name == null || name.Length < 1) { name = "schema-meta"; }
            XmlElement node;

            // Without a document, a new one is made and the element becomes its root; with a
            // document, the element is created but not appended, which leaves its placement to the
            // caller.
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

            // Only the four base attributes are added here; the write hooks are called only from
            // WriteTo.
            DomHelper.AddAttribute(node, "id", TypeConvert.ToString(_id));
            DomHelper.AddAttribute(node, "name", TypeConvert.ToString(_name));
            DomHelper.AddAttribute(node, "main-color", TypeConvert.ToString(_mainColor));
            DomHelper.AddAttribute(node, "thumb-file", TypeConvert.ToString(_thumbFile));
            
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
            // IsEmptyElement and the element name are captured while the reader is still on the
            // element, because once MoveToNextAttribute runs the reader sits on an attribute and
            // would report the attribute instead.
            string name = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = name;

            OnBeforeParse(context);

            // 读取属性。
            #region 必须读取（以下 return 中的“必须提供”字段）：Id, Name, MainColor, ThumbFile。
            bool fId = false;
            bool fName = false;
            bool fMainColor = false;
            bool fThumbFile = false;
            #endregion
            // Attributes are visited in document order; when the loop ends, the reader stays on
            // the last attribute and the next Read moves on from the element.
            while (reader.MoveToNextAttribute())
            {
                try
                {
                    switch (reader.Name)
                    {
                        case "id": // 必须提供。
                            _id = reader.Value;
                            fId = true;
                            break;
                        case "name": // 必须提供。
                            _name = reader.Value;
                            fName = true;
                            break;
                        case "main-color": // 必须提供。
                            _mainColor = int.Parse(reader.Value);
                            fMainColor = true;
                            break;
                        case "thumb-file": // 必须提供。
                            _thumbFile = reader.Value;
                            fThumbFile = true;
                            break;
                        default:
                            OnReadAttribute(reader.Name, reader.Value, context);
                            break;
                    }
                }
                // 强制转换可能引发异常。
                catch (Exception ex)
                {
                    // Here reader.Name and reader.Value still refer to the attribute being read,
                    // while name is the element name saved earlier.
                    throw StxdParsingException.CreateInvalidAttribute(name, reader.Name, reader.Value, ex); // [{0}]元素的“{1}”属性（当前值为："{2}"）无效。
                }
            }
            if (!fId) { throw StxdParsingException.CreateAbsenceOfAttribute(name, "id"); } // “{0}”元素中缺少“id”属性。
            if (!fName) { throw StxdParsingException.CreateAbsenceOfAttribute(name, "name"); } // “{0}”元素中缺少“name”属性。
            if (!fMainColor) { throw StxdParsingException.CreateAbsenceOfAttribute(name, "main-color"); } // “{0}”元素中缺少“main-color”属性。
            if (!fThumbFile) { throw StxdParsingException.CreateAbsenceOfAttribute(name, "thumb-file"); } // “{0}”元素中缺少“thumb-file”属性。

            // A self-closing element has no content or end tag, so reading children would run into
            // the parent's content; the method returns while the reader is still within this
            // element's start tag.
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            // 读取子节点。
            bool skip = false;
            // The skip flag prevents a Read right after a hook, because Skip in the base hook
            // already leaves the reader on the next node and another Read would pass over it. With
            // sibling children a and b, skipping a leaves the reader on b, and the next pass
            // handles b directly.
            while (skip || reader.Read())
            {
                skip = false;
                // The first EndElement at this level is this element's own end tag only if each
                // child is consumed whole, so an override of OnReadChildNode must read through the
                // child's end tag or this loop ends early.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break; // 遇到终止标记即停止读取。
                }
                // Text, whitespace and comments between children fall through here and are passed
                // over by the next Read.
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        default:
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
            
            if (name == null || name.Length < 1) { name = "schema-meta"; }

            // Base attributes are written right after the start tag, followed by the subclass's
            // attributes, because XmlWriter accepts attributes only before any child content.
            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(_id));
            XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name));
            XmlWriterHelper.AddAttribute(writer, "main-color", TypeConvert.ToString(_mainColor));
            XmlWriterHelper.AddAttribute(writer, "thumb-file", TypeConvert.ToString(_thumbFile));

            OnAppendAttributes(writer);
            // Child content comes after all attributes; the base hook writes nothing, so base
            // output is an empty element.
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// 返回表示当前对象的 XML 字符串。
        /// </summary>
        public override string ToString()
        {
            // The default element name schema-meta is written into a StringBuilder without
            // indentation or an XML declaration, so the element comes out as a single line.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            StringBuilder xml = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(xml, settings);
            WriteTo(writer, null);
            // Close flushes the writer, so the string is complete only after this call.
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
            // Skip passes over the whole child element, with all of its descendants, and leaves
            // the reader on the following node, which is why ReadFrom sets skip instead of reading
            // again.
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
