/*
 * Represents one side-bar tool item stored in XML with six required attributes: index, id, name,
 * type, force-display and force-seq. FromXmlNode and ReadFrom parse those attributes and wrap any
 * conversion failure in an invalid-attribute exception. They then reject the element if any of the
 * six was not seen. Unrecognised attributes and all child content go to virtual hooks that do
 * nothing, or for readers skip, unless a subclass overrides them. ToXmlNode, WriteTo and ToString
 * always emit all six attributes from the current field values.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.CustomSetting
{
    #region SideBarToolItemBase
    /// <summary>
    /// IE侧栏工具项目设置
    /// </summary>
    [Serializable]
    public abstract class SideBarToolItemBase : IXmlNode
    {
        #region Ctors

        /// <summary>
        /// The parameterless form leaves both host document and parent null.
        /// </summary>
        public SideBarToolItemBase() { }

        /// <summary>
        /// Sets only the host document; Parent stays null.
        /// </summary>
        public SideBarToolItemBase(IXmlDocument document)
        {
            _document = document;
        }

        public SideBarToolItemBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        #endregion

        #region Properties

        #region IXmlNode Members

		/// <summary>
		/// 节点的宿主文档
		/// </summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		/// <summary>
		/// 节点的父节点
		/// </summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		#endregion

		#region Attributes

		/// <summary>
		/// 索引
		/// </summary>
		public int Index
		{
		    // Index and Type are filled by Int32.Parse, so a value outside the 32-bit range fails
		    // parsing.
		    get { return _index; }
		    set { _index = value; }
		}

        /// <summary>
        /// 标识
        /// </summary>
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 选项名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 选项类型
        /// </summary>
        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// 强制显示
        /// </summary>
        public bool ForceDisplay
        {
            // ForceDisplay and ForceSeq are parsed with Boolean.Parse, which accepts only "true"
            // or "false" in any letter case, with surrounding whitespace; "1" or "yes" fail.
            get { return _forceDisplay; }
            set { _forceDisplay = value; }
        }

        /// <summary>
        /// 强制顺序
        /// </summary>
        public bool ForceSeq
        {
            get { return _forceSeq; }
            set { _forceSeq = value; }
        }

        #endregion

        #endregion

        #region Methods

        #region IXmlNode Members

        /// <summary>
        /// 从XmlNode解析配置信息
        /// </summary>
        /// <param name="node">对象节点</param>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            #region Declaration

            // 循环上下文
            Hashtable context = new Hashtable();
            // A fresh context per call carries the element name under "_NodeName" and is shared by
            // every hook for this element.
            context["_NodeName"] = node.Name;

			// 调用堆栈
            OnBeforeParse(context);

            // 属性是否已经读取
            bool boolIndex = false;
            // One flag per required attribute, set only after its value converted without error.
            bool boolId = false;
            bool boolName = false;
            bool boolType = false;
            bool boolForceDisplay = false;
            bool boolForceSeq = false;

            #endregion

            // 属性列表
            foreach (XmlAttribute xmlAttribute in node.Attributes)
            {
                string attrName = xmlAttribute.Name;

                // The try also covers the hook call, so an exception from an overridden
                // OnReadAttribute is reported as an invalid attribute of this element as well.
                try
                {
                    switch (attrName)
                    {
                        case "index":
                            // Int32.Parse uses the current culture: "12" gives 12, while "" or
                            // "1.5" throws and is wrapped below.
                            _index = Int32.Parse(xmlAttribute.Value);
                            boolIndex = true;
                            break;

                        case "id":
                            // Strings are taken as given; an empty value still counts as present.
                            _id = xmlAttribute.Value;
                            boolId = true;
                            break;

                        case "name":
                            _name = xmlAttribute.Value;
                            boolName = true;
                            break;

                        case "type":
                            _type = Int32.Parse(xmlAttribute.Value);
                            boolType = true;
                            break;

                        case "force-display":
							_forceDisplay = Boolean.Parse(xmlAttribute.Value);
                            boolForceDisplay = true;
                            break;

                        case "force-seq":
							_forceSeq = Boolean.Parse(xmlAttribute.Value);
                            boolForceSeq = true;
                            break;

                        default:
                            // Any other attribute name is handed to OnReadAttribute, which ignores
                            // it by default.
                            OnReadAttribute(xmlAttribute.Name, xmlAttribute.Value, context);
                            break;
                    }

                }
                catch (Exception ex)
                {
                    // Fields assigned from earlier attributes keep their new values, so a failed
                    // parse can leave the item partly updated.
                    throw StxdParsingException.CreateInvalidAttribute(node.Name, xmlAttribute.Name, xmlAttribute.Value, ex);
                }
            }

            // 必要属性缺失
            if (!boolIndex)
            {
                // Missing attributes are checked in a fixed order and only the first is reported;
                // with both id and type absent, the exception names id.
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "index");
            }
            if (!boolId)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "id");
            }
            if (!boolName)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "name");
            }
            if (!boolType)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "type");
            }
            if (!boolForceDisplay)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "force-display");
            }
            if (!boolForceSeq)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "force-seq");
            }

            // 节点列表
            foreach (XmlNode xmlNode in node.ChildNodes)
            {
                // Every child node, including text and comments, goes to the XmlNode hook, which
                // does nothing by default.
                OnReadChildNode(xmlNode, context);
            }

			OnAfterParse(context);
        }

        /// <summary>
        /// 配置信息到XmlNode节点
        /// </summary>
        /// <param name="doc">宿主文档</param>
        /// <param name="name">节点名称</param>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to "side-bar-tool-item", the default shared with
            // WriteTo and used by ToString.
            if (name == null || name.Length < 1)
			{
				name = "side-bar-tool-item";
			}

			XmlElement xmlNode;

			// Without a document, a new one is created and the element becomes its root; otherwise
			// the element is returned unattached for the caller to append.
			if (doc == null)
			{
			    doc = new XmlDocument();

				xmlNode = doc.CreateElement(name);
				doc.AppendChild(xmlNode);
			}
			else
			{
				xmlNode = doc.CreateElement(name);
			}

			#region Properties

			// index
			DomHelper.AddAttribute(xmlNode, "index", TypeConvert.ToString(_index));

			// id
			DomHelper.AddAttribute(xmlNode, "id", TypeConvert.ToString(_id));

			// name
			DomHelper.AddAttribute(xmlNode, "name", TypeConvert.ToString(_name));

			// type
			DomHelper.AddAttribute(xmlNode, "type", TypeConvert.ToString(_type));

			// force-display
			DomHelper.AddAttribute(xmlNode, "force-display", TypeConvert.ToString(_forceDisplay));

			// force-seq
			DomHelper.AddAttribute(xmlNode, "force-seq", TypeConvert.ToString(_forceSeq));

			#endregion

            // All six attributes are written on every call. The hooks OnAppendAttributes and
            // OnAppendChildNodes take a writer and are not used here, so subclass additions do not
            // appear in this output.
            return xmlNode;
        }

        /// <summary>
        /// 从XmlReader解析配置信息
        /// </summary>
        /// <param name="reader">XML阅读器</param>
        public virtual void ReadFrom(XmlReader reader)
        {
            // The reader must be on the item's start tag. On return it rests on the item's last
            // node: its end tag or, when self-closing, the element or its last attribute.
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            #region Declaration

            // 是否自关闭
            bool isEmptyElement = reader.IsEmptyElement;

            // 当前节点
            string nodeName = reader.Name;

            // 循环上下文
            Hashtable context = new Hashtable();
            // nodeName was taken before the attribute loop moves the reader onto attributes, so
            // exception messages name the element rather than an attribute.
            context["_NodeName"] = nodeName;

			// 调用堆栈
            OnBeforeParse(context);

            // 属性是否已经读取
            bool boolIndex = false;
            bool boolId = false;
            bool boolName = false;
            bool boolType = false;
            bool boolForceDisplay = false;
            bool boolForceSeq = false;

            #endregion

            // 属性列表
            while (reader.MoveToNextAttribute())
            {
                string attrName = reader.Name;

                try
                {
                    switch (attrName)
                    {
                        case "index":
                            // Same conversions and flags as FromXmlNode, read from the reader's
                            // current attribute.
                            _index = Int32.Parse(reader.Value);
                            boolIndex = true;
                            break;

                        case "id":
                            _id = reader.Value;
                            boolId = true;
                            break;

                        case "name":
                            _name = reader.Value;
                            boolName = true;
                            break;

                        case "type":
                            _type = Int32.Parse(reader.Value);
                            boolType = true;
                            break;

                        case "force-display":
							_forceDisplay = Boolean.Parse(reader.Value);
                            boolForceDisplay = true;
                            break;

                        case "force-seq":
							_forceSeq = Boolean.Parse(reader.Value);
                            boolForceSeq = true;
                            break;

                        default:
                            OnReadAttribute(reader.Name, reader.Value, context);
                            break;
                    }

                }
                catch (Exception ex)
                {
                    // The reader is still on the failing attribute, so reader.Name and
                    // reader.Value identify it.
                    throw StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, ex);
                }
            }

            // 必要属性缺失
            if (!boolIndex)
            {
                // Required attributes are validated before the self-closing check, so
                // <side-bar-tool-item/> with no attributes fails here with index reported first.
                throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "index");
            }
            if (!boolId)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "id");
            }
            if (!boolName)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "name");
            }
            if (!boolType)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "type");
            }
            if (!boolForceDisplay)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "force-display");
            }
            if (!boolForceSeq)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "force-seq");
            }

            // 自关闭
            if (isEmptyElement)
            {
                // A self-closing element has no content to read, so the reader is not advanced.
                OnAfterParse(context);

                return;
            }

            // foundNode tells the loop that OnReadChildNode already advanced the reader onto the
            // next node, so that node is examined without another Read.
            bool foundNode = false;

            // 节点列表
            while (foundNode || reader.Read())
            {
                foundNode = false;

                // Children are consumed whole by the hook, so the first end tag seen is the item's
                // own.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }

                if (reader.NodeType == XmlNodeType.Element)
                {
                    // Any child element goes to the reader hook, whose default Skip moves past the
                    // whole child to the following node. An override must advance the same way, or
                    // the loop would hand the same child to it again.
                    OnReadChildNode(reader, context);

					// 需要继续
					foundNode = true;
                }
            }

			OnAfterParse(context);
        }

        /// <summary>
        /// 配置信息到XmlWriter编写器
        /// </summary>
        /// <param name="writer">XML编写器</param>
        /// <param name="name">节点名称</param>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (name == null || name.Length < 1)
			{
				name = "side-bar-tool-item";
			}

            writer.WriteStartElement(name);

			#region Properties

			// index
			XmlWriterHelper.AddAttribute(writer, "index", TypeConvert.ToString(_index));

			// id
			XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(_id));

			// name
			XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name));

			// type
			XmlWriterHelper.AddAttribute(writer, "type", TypeConvert.ToString(_type));

			// force-display
			XmlWriterHelper.AddAttribute(writer, "force-display", TypeConvert.ToString(_forceDisplay));

			// force-seq
			XmlWriterHelper.AddAttribute(writer, "force-seq", TypeConvert.ToString(_forceSeq));

            #endregion

			// Subclass attributes must follow the six known ones and come before
			// OnAppendChildNodes, since XmlWriter takes attributes only ahead of child content.
			OnAppendAttributes(writer);

			// Append Children and other...
			OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

        #endregion

        /// <summary>
        /// 转换为字符串
        /// </summary>
        ///<returns>System.String</returns>
        public override string ToString()
        {
            // Define the output XML settings.
            XmlWriterSettings settings = new XmlWriterSettings();
            // Produces one unindented element named "side-bar-tool-item" without an XML
            // declaration; Close flushes the writer into the builder before it is read.
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            StringBuilder sb = new StringBuilder();

            XmlWriter writer = XmlWriter.Create(sb, settings);
            this.WriteTo(writer, null);
            writer.Close();

            return sb.ToString();
        }

		#region Read Operations

        #region Parse Xml Node

        /// <summary>
        /// BeforeParse, 解析配置节点之前执行
        /// <param name="context">循环上下文</param>
        /// </summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{ }

        /// <summary>
        /// 读取属性节点
        /// <param name="name">节点名称</param>
        /// <param name="value">节点内容</param>
        /// <param name="context">循环上下文</param>
        /// </summary>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{ }

        /// <summary>
        /// 读取节点
        /// <param name="node">节点</param>
        /// <param name="context">循环上下文</param>
        /// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{ }

        /// <summary>
        /// 读取节点
        /// <param name="reader">XML阅读器</param>
        /// <param name="context">循环上下文</param>
        /// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
		    // pass all sub-nodes under current.
		    reader.Skip();
		}

		/// <summary>
		/// AfterParse, 解析配置节点之后执行
        /// <param name="context">循环上下文</param>
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)
		{ }

        #endregion

        // Deserialize

        #endregion 

        #region Write Operations

        // Serialize

        /// <summary>
        /// OnAppendAttributes, 追加节点属性
        /// <param name="writer">XML编写器</param>
        /// </summary>
        protected virtual void OnAppendAttributes(XmlWriter writer)
        {}

        /// <summary>
        /// OnAppendChildNodes, 追加子节点
        /// <param name="writer">XML编写器</param>
        /// </summary>
        protected virtual void OnAppendChildNodes(XmlWriter writer)
        {}

        #endregion

        #endregion

        #region Private Area

		// 宿主文档
		private IXmlDocument _document = null;

		// 父节点
		private IXmlNode _parent = null;

        // Attributes

        private int _index;
        /// <summary>
        /// Until parsed or set, the integers are 0, the strings null and the flags false.
        /// </summary>
        private string _id;
        private string _name;
        private int _type;
        private bool _forceDisplay;
        private bool _forceSeq;

        #endregion
    }
    #endregion
}
