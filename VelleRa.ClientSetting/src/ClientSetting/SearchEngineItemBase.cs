/*
 * Reads and writes one search-engine entry as an XML element with required "name" and "url"
 * attributes. FromXmlNode works on a loaded DOM element and ReadFrom on a streaming XmlReader.
 * Both store the two attributes, send any other attribute and every child to the protected hooks,
 * and throw a Stxd parsing exception when either attribute is missing. ToXmlNode and WriteTo
 * produce the element again, and ToString uses WriteTo for a compact text form. For each parse,
 * the hooks share one Hashtable context that starts with the element name under "_NodeName".
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Windows.Forms;

using VelleRa.Base;
using VelleRa.Common;

namespace VelleRa.ClientSetting
{
    #region SearchEngineItem
    /// <summary>
	/// 搜索引擎项，为默认下拉框
	/// </summary>
	[Serializable]
    public abstract class SearchEngineItemBase : Kumaraji.Xml.Stxd.IXmlNode
	{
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
        /// Set only from the "name" attribute or this property, and written back as the "name"
        /// attribute.
        /// </summary>
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _url;
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public SearchEngineItemBase()
        { 
        }

        public SearchEngineItemBase(Kumaraji.Xml.Stxd.IXmlDocument document)
        {
            _document = document;
        }

        public SearchEngineItemBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }
        
        /// <summary>
        /// Attributes may appear in any order, because the presence checks run only after all of
        /// them have been seen. Example: &lt;search-engine-item url="u" name="n" x="1"/&gt; stores
        /// n and u, hands x to OnReadAttribute, finds no child nodes and calls OnAfterParse.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);
            bool nameExist = false;
            bool urlExist = false;
            foreach (XmlAttribute attr in node.Attributes)
            {
                string attrName = attr.Name;
                switch (attrName)
                {
                    case "name":
                        this._name = attr.Value;
                        nameExist = true;
                        break;
                    case "url":
                        this._url = attr.Value;
                        urlExist = true;
                        break;
                    default:
                        OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                }
            }
            // A missing name is reported before a missing url. By then, attributes read earlier
            // are already stored and OnBeforeParse has run, but OnAfterParse is not called.
            if (!nameExist)
                throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(node.Name, "name");
            if (!urlExist)
                throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(node.Name, "url");
            // Every child node, text and whitespace included, goes to the hook; the base hook
            // ignores them.
            foreach (XmlNode child in node.ChildNodes)
            {
                OnReadChildNode(child, context);
            }
            OnAfterParse(context);
        }
        
        /// <summary>
        /// Writes only name and url; OnAppendAttributes and OnAppendChildNodes are not used here,
        /// so subclass additions appear only through WriteTo. When doc is null, the element becomes
        /// the root of a new document; otherwise the caller must append it.
        /// </summary>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
                name = "search-engine-item";
            XmlElement element;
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
            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(element, "name", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._name));
            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(element, "url", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._url));
            return element;
        }
        
        /// <summary>
        /// The reader must be on the start element. IsEmptyElement and Name are read before moving
        /// through attributes, since afterwards the reader sits on an attribute and those
        /// properties describe it instead.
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
            bool nameExist = false;
            bool urlExist = false;
            while (reader.MoveToNextAttribute())
            {
                string attrName = reader.Name;
                switch (attrName)
                {
                    case "name":
                        this._name = reader.Value;
                        nameExist = true;
                        break;
                    case "url":
                        this._url = reader.Value;
                        urlExist = true;
                        break;
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }
            // Same checks and order as FromXmlNode, using the element name captured before the
            // attributes were read.
            if (!nameExist)
                throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(nodeName, "name");
            if (!urlExist)
                throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(nodeName, "url");
            // A self-closing element has no end tag to wait for, so parsing ends here.
            if (isEmpty)
            {
                OnAfterParse(context);
                return;
            }
            // After OnReadChildNode consumes a child, the reader is already on the next node; this
            // flag makes the loop examine that node instead of reading past it. Example: with two
            // unknown children in a row, Skip on the first leaves the reader on the second, which
            // then still reaches the hook.
            bool bStopBlindRead = false;
            while (bStopBlindRead || reader.Read())
            {
                bStopBlindRead = false;
                // Stops on this element's own end tag and leaves the reader there; the caller's
                // next Read moves past it.
                if (reader.NodeType == XmlNodeType.EndElement)
                    break;
                if (reader.NodeType == XmlNodeType.Element)
                {
                    OnReadChildNode(reader, context);
                    bStopBlindRead = true;
                }
            }
            OnAfterParse(context);
        }
        
        /// <summary>
        /// The order is fixed by XML: name, url and any hook attributes must all be written before
        /// OnAppendChildNodes starts a child element.
        /// </summary>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            if (name == null || name.Length < 1)
                name = "search-engine-item";
            writer.WriteStartElement(name);
            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "name", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._name));
            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "url", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._url));
                           OnAppendAttributes(writer);
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// 转换为Stxd文本
        /// </summary>
        public override string ToString()
        {
            // Produces a single-line fragment with no declaration, named "search-engine-item"
            // because null is passed as the name.
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.Indent = false;
            xws.OmitXmlDeclaration = true;
            StringBuilder sb = new StringBuilder();
            XmlWriter wrt = XmlWriter.Create(sb, xws);
            WriteTo(wrt, null);
            // Close flushes buffered output into sb; reading it earlier could lose text.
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
            // Leaves the reader on the node right after the skipped child, which is the position
            // ReadFrom expects. An override must consume its child the same way.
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
}
