/*
 * Maps the apply-settings XML onto objects. Most classes here only forward their constructors to
 * base types, passing along the owning Stxd document and, when given, the parent node.
 * SearchBarBase does its own work: it reads and writes a "search-bar" element whose
 * "search-histroy" children become SearchHistroy items. It reads either from a loaded XmlNode tree
 * or by streaming from an XmlReader, and writes either to an XmlNode or to an XmlWriter. During
 * each read the protected On* hooks fire in a fixed order (before-parse, each attribute, each
 * unknown child, after-parse) and share one Hashtable context, so subclasses can pick up extra
 * data without changing these loops.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Windows.Forms;

using VelleRa.Common;

using VelleRa.ApplySetting;

namespace VelleRa.ApplySetting
{
    #region  XmlNodeName
    /// <summary>
    /// XmlNode节点名
    /// </summary>
    [Serializable]
    public class XmlNodeName : XmlNodeNameBase
    {
        public XmlNodeName()
        {
        }
    }
    #endregion
    
    #region XmlNodeAttr
    /// <summary>
    /// XmlNode节点属性
    /// </summary>
    [Serializable]
    public class XmlNodeAttr : XmlNodeAttrBase
    {
        public XmlNodeAttr()
        {
        }
    }
    #endregion

    #region MouseSetting

    /// <summary>
    /// 鼠标动作
    /// </summary>
    [Serializable]
    public class MouseMove : MouseMoveBase
    {
        public MouseMove()
        {
        }

        public MouseMove(Kumaraji.Xml.Stxd.IXmlDocument document)
            : base(document)
        {
        }

        public MouseMove(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
            : base(document, parent)
        {
        }
    }
    #endregion

    #region SearchBar
    /// <summary>
    /// 搜索栏
    /// </summary>
    [Serializable]
    public abstract class SearchBarBase : Kumaraji.Xml.Stxd.IXmlNode
    {
        /// <summary>
        /// Owning document, handed to every SearchHistroy created during parsing so the children
        /// share it with this bar.
        /// </summary>
        private Kumaraji.Xml.Stxd.IXmlDocument _document;
        public virtual Kumaraji.Xml.Stxd.IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        private Kumaraji.Xml.Stxd.IXmlNode _parent;
        public virtual Kumaraji.Xml.Stxd.IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Created once and exposed without a setter, so every parse appends to this same list.
        /// Calling FromXmlNode or ReadFrom twice on one object keeps the earlier entries and adds
        /// the new ones after them.
        /// </summary>
        private SearchHistroyCollection _searchHistroys = new SearchHistroyCollection();
        public SearchHistroyCollection SearchHistroys
        {
            get { return _searchHistroys; }
        }

        /// <summary>
        /// Leaves document and parent null, so SearchHistroy items parsed afterwards receive a null
        /// document.
        /// </summary>
        public SearchBarBase()
        {
        }

        public SearchBarBase(Kumaraji.Xml.Stxd.IXmlDocument document)
        {
            _document = document;
        }

        public SearchBarBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        /// <summary>
        /// Reads from an already loaded DOM element. SearchBarBase has no attributes of its own, so
        /// every attribute goes to OnReadAttribute. Each "search-histroy" child becomes a new item
        /// whose parent is this bar. Any other child, text and whitespace nodes included, goes to
        /// OnReadChildNode.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            Hashtable context = new Hashtable();
            // Stored before OnBeforeParse so every hook can tell which element name the data came
            // from, since callers may write the bar under another name.
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);
            foreach (XmlAttribute attr in node.Attributes)
            {
                OnReadAttribute(attr.Name, attr.Value, context);
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                string childName = child.Name;
                switch (childName)
                {
                    case "search-histroy":
                        SearchHistroy searchHistroy = new SearchHistroy(_document, this);
                        searchHistroy.FromXmlNode(child);
                        _searchHistroys.Add(searchHistroy);
                        break;
                    default:
                        OnReadChildNode(child, context);
                        break;
                }
            }
            OnAfterParse(context);
        }

        /// <summary>
        /// Builds a DOM element with one child per history item, in list order. This path does not
        /// call OnAppendAttributes or OnAppendChildNodes, which take an XmlWriter, so data a
        /// subclass adds through those hooks appears only in WriteTo output.
        /// </summary>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
                name = "search-bar";
            XmlElement element;
            // With no document given, a new one is created and the element becomes its root. With
            // a document given, the element is only created, and the caller must append it where
            // it belongs.
            if (doc == null)
            {
                doc = new XmlDocument();
                element = doc.CreateElement(name);
                doc.AppendChild(element);
            }
            else
            {
                element = doc.CreateElement(name);
            }
            foreach (SearchHistroy item in _searchHistroys)
            {
                element.AppendChild(item.ToXmlNode(doc, "search-histroy"));
            }
            return element;
        }

        /// <summary>
        /// Streaming counterpart of FromXmlNode; the reader must be positioned on the start
        /// element. IsEmptyElement and Name are captured first because MoveToNextAttribute moves
        /// the reader onto attributes, after which those properties describe the attribute instead.
        /// </summary>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            bool isEmpty = reader.IsEmptyElement;
            string nodeName = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            OnBeforeParse(context);
            while (reader.MoveToNextAttribute())
            {
                OnReadAttribute(reader.Name, reader.Value, context);
            }
            // A self-closing element such as <search-bar a="1"/> has no content and no end tag, so
            // reading further would run into the parent's nodes.
            if (isEmpty)
            {
                OnAfterParse(context);
                return;
            }
            // Set when a child handler has already advanced the reader, so the loop inspects the
            // current node instead of calling Read again. Example: with two unknown children in a
            // row, the default hook's Skip leaves the reader on the second; without this flag,
            // Read would step past it and it would never reach OnReadChildNode.
            bool bStopBlindRead = false;
            while (bStopBlindRead || reader.Read())
            {
                bStopBlindRead = false;
                // The first end tag met at this level is this element's own closing tag, so
                // reading stops there and leaves the reader on it for the caller to move past.
                // Text, comments and whitespace are passed over without calling any hook.
                if (reader.NodeType == XmlNodeType.EndElement)
                    break;
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string childName = reader.Name;
                    switch (childName)
                    {
                        case "search-histroy":
                            SearchHistroy searchHistroy = new SearchHistroy(_document, this);
                            searchHistroy.ReadFrom(reader);
                            _searchHistroys.Add(searchHistroy);
                            break;
                        default:
                            OnReadChildNode(reader, context);
                            bStopBlindRead = true;
                            break;
                    }
                }
            }
            OnAfterParse(context);
        }

        /// <summary>
        /// Writes the start tag, then attributes from OnAppendAttributes, then the history items,
        /// then extra children from OnAppendChildNodes. Attributes must be written before any child
        /// is started, so OnAppendAttributes cannot move below the history loop.
        /// </summary>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            if (name == null || name.Length < 1)
                name = "search-bar";
            writer.WriteStartElement(name);
            OnAppendAttributes(writer);
            foreach (SearchHistroy item in _searchHistroys)
            {
                item.WriteTo(writer, "search-histroy");
            }
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// 转换为Stxd文本
        /// </summary>
        public override string ToString()
        {
            // Produces a single-line fragment with no XML declaration, named "search-bar" because
            // WriteTo receives null as the name.
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.Indent = false;
            xws.OmitXmlDeclaration = true;
            StringBuilder sb = new StringBuilder();
            XmlWriter wrt = XmlWriter.Create(sb, xws);
            WriteTo(wrt, null);
            // Close flushes the writer into the StringBuilder; reading sb before this could return
            // incomplete text.
            wrt.Close();
            return sb.ToString();
        }

        #region 用户接口
        /// <summary>
        /// 正在解析属性或子节点前调起
        /// </summary>
        /// <param name="context">上下文键值集合</param>
        protected virtual void OnBeforeParse(Hashtable context)
        {
        }

        /// <summary>
        /// 正在读取属性
        /// </summary>
        /// <param name="name">属性名</param>
        /// <param name="value">属性值</param>
        /// <param name="context">上下文键值集合</param>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        {
        }

        /// <summary>
        /// 正在读取子节点(非流方式)
        /// </summary>
        /// <param name="node">子节点</param>       
        /// <param name="context">上下文键值集合</param>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        {
        }

        /// <summary>
        /// 正在读取子节点(流方式)
        /// </summary>
        /// <param name="reader">子节点</param>   
        /// <param name="context">上下文键值集合</param>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            // Skip moves past the whole unknown child and leaves the reader on the node after it,
            // which ReadFrom relies on when it sets bStopBlindRead. An override must likewise
            // leave the reader just past the child it consumed.
            reader.Skip();
        }

        /// <summary>
        /// 解析属性和子节点后调起
        /// </summary>
        /// <param name="context">上下文键值集合</param>
        protected virtual void OnAfterParse(Hashtable context)
        {
        }

        /// <summary>
        /// 附加属性
        /// </summary>
        protected virtual void OnAppendAttributes(XmlWriter writer)
        {
        }

        /// <summary>
        /// 附加子节点
        /// </summary>
        protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
        }

        #endregion
    }
    #endregion

    #region Configuration

	/// <summary>
	/// 配置类
	/// </summary>
	[Serializable]
	public class Configuration : ConfigurationBase
	{
		public Configuration()
		{
		}

		public Configuration(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document)
		{
		}

		public Configuration(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent)
		{
		}
	}
    #endregion
}
