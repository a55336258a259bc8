/*
 * Holds the root configuration: eleven optional child sections, each parsed or written under a
 * fixed tag name, plus virtual hooks that subclasses override to handle extra attributes and
 * elements. Parsing runs from an XmlNode through FromXmlNode, or from an XmlReader through
 * ReadFrom. The Load and LoadXml overloads reach ReadFrom after placing a reader on the root
 * element. Both parse paths call OnBeforeParse, then OnReadAttribute for every attribute, then the
 * child handling, then OnAfterParse, and they share one Hashtable context for the element. Writing
 * runs through ToXmlNode, ToXmlDocument, WriteTo or ToString and emits only the sections that are
 * not null.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.CustomSetting
{
    #region ConfigurationBase
    /// <summary>
    /// 配置信息
    /// </summary>
    [Serializable]
    public abstract class ConfigurationBase : IXmlDocument, IXmlNode
    {
        #region Ctors

		/// <summary>
		/// With no host document given, the configuration acts as its own host, so sections created
		/// during parsing receive this instance as their Document.
		/// </summary>
		public ConfigurationBase()
		{
			_document = this;
		}

        /// <summary>
        /// Sets only the host document; Parent stays null.
        /// </summary>
        public ConfigurationBase(IXmlDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// Sets both host document and parent; neither is checked for null.
        /// </summary>
        public ConfigurationBase(IXmlDocument document, IXmlNode parent)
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

		#region Elements

		/// <summary>
		/// 标签页
		/// </summary>
		public Tab Tab
		{
		    // Each section property is a plain field accessor. The value stays null until the
		    // matching child is parsed or assigned, and ToXmlNode and WriteTo leave out a null
		    // section.
		    get { return _tab; }
			set
			{
				_tab = value;
			}
		}

		/// <summary>
		/// 图片下载
		/// </summary>
		public Picture Picture
		{
		    get { return _picture; }
			set
			{
				_picture = value;
			}
		}

		/// <summary>
		/// 多线程下载组件
		/// </summary>
		public Downloader Downloader
		{
		    get { return _downloader; }
			set
			{
				_downloader = value;
			}
		}

		/// <summary>
		/// 搜索引擎
		/// </summary>
		public SearchEngines SearchEngines
		{
		    get { return _searchEngines; }
			set
			{
				_searchEngines = value;
			}
		}

		/// <summary>
		/// RSS订阅
		/// </summary>
		public Rss Rss
		{
            get { return _rss; }
			set
			{
				_rss = value;
			}
		}

		/// <summary>
		/// 数据导入、导出显示设置
		/// </summary>
		public Show Show
		{
		    get { return _show; }
			set
			{
				_show = value;
			}
		}

		/// <summary>
		/// 工具栏按钮
		/// </summary>
		public ToolBarTools ToolBarTools
		{
            get { return _toolBarTools; }
			set
			{
				_toolBarTools = value;
			}
		}

		/// <summary>
		/// 状态栏按钮
		/// </summary>
		public StatusBarTools StatusBarTools
		{
            get { return _statusBarTools; }
			set
			{
				_statusBarTools = value;
			}
		}

		/// <summary>
		/// 资料漫游、数据同步
		/// </summary>
		public DataRoam DataRoam
		{
            get { return _dataRoam; }
			set
			{
				_dataRoam = value;
			}
		}

		/// <summary>
		/// IE增强工具条目提示
		/// </summary>
		public Promit Promit
		{
            get { return _promit; }
			set
			{
				_promit = value;
			}
		}

		/// <summary>
		/// IE侧栏工具项目设置
		/// </summary>
		public SideBarTools SideBarTools
		{
            get { return _sideBarTools; }
			set
			{
				_sideBarTools = value;
			}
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
            // The context is a fresh Hashtable per call, seeded with the element name under
            // "_NodeName". The same table goes to every hook for this element, so overrides can
            // carry state from OnBeforeParse through to OnAfterParse.
            context["_NodeName"] = node.Name;

			// 调用堆栈
            OnBeforeParse(context);

            #endregion

            // 属性列表
            foreach (XmlAttribute xmlAttribute in node.Attributes)
            {
                // The root defines no attributes of its own, so every attribute, whatever its
                // name, goes to OnReadAttribute, which does nothing unless overridden.
                OnReadAttribute(xmlAttribute.Name, xmlAttribute.Value, context);
            }

            // 节点列表
            foreach (XmlNode xmlNode in node.ChildNodes)
            {
                // ChildNodes also holds text, whitespace and comment nodes; their names, such as
                // "#text", match no case and fall through to OnReadChildNode.
                string nodeName = xmlNode.Name;

                // A section absent from the node keeps whatever value its field already had, so
                // parsing into a used instance does not clear earlier sections.
                switch (nodeName)
                {
                    #region User Elements

                    // tab
                    case "tab":
                        // Each section is built with this configuration's host document and with
                        // this instance as parent; if the same tag appears twice, the later one
                        // replaces the earlier.
                        _tab = new Tab(_document, this);
                        _tab.FromXmlNode(xmlNode);
                        break;

                    // picture
                    case "picture":
                        _picture = new Picture(_document, this);
                        _picture.FromXmlNode(xmlNode);
                        break;

                    // downloader
                    case "downloader":
                        _downloader = new Downloader(_document, this);
                        _downloader.FromXmlNode(xmlNode);
                        break;

                    // search-engines
                    case "search-engines":
                        _searchEngines = new SearchEngines(_document, this);
                        _searchEngines.FromXmlNode(xmlNode);
                        break;

                    // rss
                    case "rss":
                        _rss = new Rss(_document, this);
                        _rss.FromXmlNode(xmlNode);
                        break;

                    // show
                    case "show":
                        _show = new Show(_document, this);
                        _show.FromXmlNode(xmlNode);
                        break;

                    // tool-bar-tools
                    case "tool-bar-tools":
                        _toolBarTools = new ToolBarTools(_document, this);
                        _toolBarTools.FromXmlNode(xmlNode);
                        break;

                    // status-bar-tools
                    case "status-bar-tools":
                        _statusBarTools = new StatusBarTools(_document, this);
                        _statusBarTools.FromXmlNode(xmlNode);
                        break;

                    // data-roam
                    case "data-roam":
                        _dataRoam = new DataRoam(_document, this);
                        _dataRoam.FromXmlNode(xmlNode);
                        break;

                    // promit
                    case "promit":
                        _promit = new Promit(_document, this);
                        _promit.FromXmlNode(xmlNode);
                        break;

                    // side-bar-tools
                    case "side-bar-tools":
                        _sideBarTools = new SideBarTools(_document, this);
                        _sideBarTools.FromXmlNode(xmlNode);
                        break;

                    #endregion
                    
                    // Unknown tags go to the XmlNode overload of OnReadChildNode, which ignores
                    // them by default.
                    default:
                        OnReadChildNode(xmlNode, context);
                        break;
                }
            }

			// OnAfterParse is reached only when no section or hook threw during parsing.
			OnAfterParse(context);
        }

        /// <summary>
        /// 配置信息到XmlNode节点
        /// </summary>
        /// <param name="doc">宿主文档</param>
        /// <param name="name">节点名称</param>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to "configuration", the same default WriteTo uses.
            if (name == null || name.Length < 1)
			{
				name = "configuration";
			}

			XmlElement xmlNode;

			// Without a document, a new one is made and the element becomes its root, so the
			// returned element is already held by its owner document.
			if (doc == null)
			{
			    doc = new XmlDocument();

				xmlNode = doc.CreateElement(name);
				doc.AppendChild(xmlNode);
			}
			else
			{
				// With a caller's document, the element is created but not attached; the caller
				// must append it.
				xmlNode = doc.CreateElement(name);
			}
	
            #region Elements

			// Sections are appended in a fixed order and each is built in the same document. The
			// writer-based hooks OnAppendAttributes and OnAppendChildNodes are not called on this
			// path, so only the eleven known sections appear.
			if (_tab != null)
			{
				xmlNode.AppendChild(_tab.ToXmlNode(doc, "tab"));
			}

			if (_picture != null)
			{
				xmlNode.AppendChild(_picture.ToXmlNode(doc, "picture"));
			}

			if (_downloader != null)
			{
				xmlNode.AppendChild(_downloader.ToXmlNode(doc, "downloader"));
			}

			if (_searchEngines != null)
			{
				xmlNode.AppendChild(_searchEngines.ToXmlNode(doc, "search-engines"));
			}

			if (_rss != null)
			{
				xmlNode.AppendChild(_rss.ToXmlNode(doc, "rss"));
			}

			if (_show != null)
			{
				xmlNode.AppendChild(_show.ToXmlNode(doc, "show"));
			}

			if (_toolBarTools != null)
			{
				xmlNode.AppendChild(_toolBarTools.ToXmlNode(doc, "tool-bar-tools"));
			}

			if (_statusBarTools != null)
			{
				xmlNode.AppendChild(_statusBarTools.ToXmlNode(doc, "status-bar-tools"));
			}

			if (_dataRoam != null)
			{
				xmlNode.AppendChild(_dataRoam.ToXmlNode(doc, "data-roam"));
			}

			if (_promit != null)
			{
				xmlNode.AppendChild(_promit.ToXmlNode(doc, "promit"));
			}

			if (_sideBarTools != null)
			{
				xmlNode.AppendChild(_sideBarTools.ToXmlNode(doc, "side-bar-tools"));
			}

            #endregion

            return xmlNode;
        }

        /// <summary>
        /// 配置信息到XmlDocument文档
        /// </summary>
        public virtual XmlDocument ToXmlDocument()
        {
			XmlDocument doc = new XmlDocument();

			// Passing a non-null document makes ToXmlNode return a detached element, which is then
			// appended here as the single root.
			doc.AppendChild(ToXmlNode(doc, null));

			return doc;
		}

        /// <summary>
        /// 从XmlReader解析配置信息
        /// </summary>
        /// <param name="reader">XML阅读器</param>
        public virtual void ReadFrom(XmlReader reader)
        {
            // The reader must be on the element's start tag, as the Load overloads arrange with
            // MoveToContent. On return it rests on this element's last node: its end tag, or for a
            // self-closing element the element itself or its last attribute. The caller's next
            // Read then moves past it.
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
            // Name and IsEmptyElement are read before the attribute loop because
            // MoveToNextAttribute leaves the reader on an attribute, where both properties
            // describe that attribute instead.
            context["_NodeName"] = nodeName;

			// 调用堆栈
            OnBeforeParse(context);

            #endregion

            // 属性列表
            while(reader.MoveToNextAttribute())
            {
                // When MoveToNextAttribute returns false the reader stays on the last attribute;
                // the later Read still moves on to the first child.
                OnReadAttribute(reader.Name, reader.Value, context);
            }

            // 自关闭
            if (isEmptyElement)
            {
                // A self-closing element has no children, so reading further would run past its
                // end; the after-parse hook still runs before returning.
                OnAfterParse(context);

                return;
            }

            // foundNode is true when the reader already stands on an unexamined node, so the loop
            // must look at that node without calling Read first.
            bool foundNode = false;

            // 节点列表
            while (foundNode || reader.Read())
            {
                foundNode = false;

                // The first EndElement met at this level is this element's own end tag, because
                // each child is fully consumed by its ReadFrom or by OnReadChildNode; the reader
                // is left on it.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }

                // Text, whitespace, comments and other non-element nodes are passed over by the
                // next Read.
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string name = reader.Name;

                    switch (name)
                    {
                        #region User Elements

                        // tab
                        case "tab":
                            // A section's ReadFrom starts on its start tag and must stop on its
                            // own last node; the continue then reaches the loop condition with
                            // foundNode false, so Read steps past it.
                            _tab = new Tab(_document, this);
                            _tab.ReadFrom(reader);
                            continue;

                        // picture
                        case "picture":
                            _picture = new Picture(_document, this);
                            _picture.ReadFrom(reader);
                            continue;

                        // downloader
                        case "downloader":
                            _downloader = new Downloader(_document, this);
                            _downloader.ReadFrom(reader);
                            continue;

                        // search-engines
                        case "search-engines":
                            _searchEngines = new SearchEngines(_document, this);
                            _searchEngines.ReadFrom(reader);
                            continue;

                        // rss
                        case "rss":
                            _rss = new Rss(_document, this);
                            _rss.ReadFrom(reader);
                            continue;

                        // show
                        case "show":
                            _show = new Show(_document, this);
                            _show.ReadFrom(reader);
                            continue;

                        // tool-bar-tools
                        case "tool-bar-tools":
                            _toolBarTools = new ToolBarTools(_document, this);
                            _toolBarTools.ReadFrom(reader);
                            continue;

                        // status-bar-tools
                        case "status-bar-tools":
                            _statusBarTools = new StatusBarTools(_document, this);
                            _statusBarTools.ReadFrom(reader);
                            continue;

                        // data-roam
                        case "data-roam":
                            _dataRoam = new DataRoam(_document, this);
                            _dataRoam.ReadFrom(reader);
                            continue;

                        // promit
                        case "promit":
                            _promit = new Promit(_document, this);
                            _promit.ReadFrom(reader);
                            continue;

                        // side-bar-tools
                        case "side-bar-tools":
                            _sideBarTools = new SideBarTools(_document, this);
                            _sideBarTools.ReadFrom(reader);
                            continue;

                        #endregion
                        
                        default:
                            // OnReadChildNode must consume the whole child, and the default Skip
                            // leaves the reader on the node after the child's end tag. For
                            // example, in <configuration><x/><tab/></configuration>, skipping x
                            // lands on tab. An extra Read there would step past tab unnoticed, so
                            // foundNode makes the loop inspect tab first.
                            OnReadChildNode(reader, context);

    						// 需要继续
    						foundNode = true;

                            break;
                    }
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
				name = "configuration";
			}

            writer.WriteStartElement(name);

			// OnAppendAttributes runs right after the start tag because XmlWriter accepts
			// attributes only before any child content is written.
			OnAppendAttributes(writer);

            #region Elements
            
            // Sections are written in the same fixed order as ToXmlNode and skipped when null.
            if (_tab != null)
            {
                _tab.WriteTo(writer, "tab");
            }

            if (_picture != null)
            {
                _picture.WriteTo(writer, "picture");
            }

            if (_downloader != null)
            {
                _downloader.WriteTo(writer, "downloader");
            }

            if (_searchEngines != null)
            {
                _searchEngines.WriteTo(writer, "search-engines");
            }

            if (_rss != null)
            {
                _rss.WriteTo(writer, "rss");
            }

            if (_show != null)
            {
                _show.WriteTo(writer, "show");
            }

            if (_toolBarTools != null)
            {
                _toolBarTools.WriteTo(writer, "tool-bar-tools");
            }

            if (_statusBarTools != null)
            {
                _statusBarTools.WriteTo(writer, "status-bar-tools");
            }

            if (_dataRoam != null)
            {
                _dataRoam.WriteTo(writer, "data-roam");
            }

            if (_promit != null)
            {
                _promit.WriteTo(writer, "promit");
            }

            if (_sideBarTools != null)
            {
                _sideBarTools.WriteTo(writer, "side-bar-tools");
            }
   
            #endregion

			// Extra child elements from subclasses come after all known sections.
			OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

        #endregion

        /// <summary>
        /// 装载
        /// </summary>
        /// <param name="stream">Stream对象</param>
        public virtual void Load(Stream stream)
        {
            // The reader is not closed here, so the stream stays open and remains the caller's to
            // dispose.
            XmlTextReader reader = new XmlTextReader(stream);
            // With XmlResolver set to null, external DTDs and entities referenced by the XML are
            // not fetched.
            reader.XmlResolver = null;
            // MoveToContent skips the declaration, whitespace, comments and processing
            // instructions, so ReadFrom starts on the root element as it requires.
            reader.MoveToContent();

            ReadFrom(reader);
        }

        /// <summary>
        /// 装载
        /// </summary>
        /// <param name="fileName">样式文件名</param>
        public virtual void Load(string fileName)
        {
            // The file is opened read-only with a 1 MiB buffer and shared for reading; the using
            // block closes it even when parsing throws.
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576))
            {
                XmlTextReader reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                reader.MoveToContent();

                ReadFrom(reader);
            }
		}

        /// <summary>
        /// 装载
        /// </summary>
        /// <param name="txtReader">样式文件文本阅读器</param>
        public virtual void Load(TextReader txtReader)
        {
            // Same steps as the stream overload; the text reader is left open for the caller.
            XmlTextReader reader = new XmlTextReader(txtReader);
            reader.XmlResolver = null;
            reader.MoveToContent();

            ReadFrom(reader);
        }

        /// <summary>
        /// 装载样式文件
        /// </summary>
        /// <param name="xml">样式文件内容</param>
        public virtual void LoadXml(string xml)
        {
            // The argument is the XML text itself, not a path, read through a StringReader set up
            // the same way as in the other overloads.
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            reader.XmlResolver = null;
            reader.MoveToContent();

            ReadFrom(reader);
        }

        /// <summary>
        /// 转换为字符串
        /// </summary>
        ///<returns>System.String</returns>
        public override string ToString()
        {
            // Define the output XML settings.
            XmlWriterSettings settings = new XmlWriterSettings();
            // Output is a single unindented fragment without an XML declaration, written under the
            // default "configuration" name since null is passed.
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            StringBuilder sb = new StringBuilder();

            XmlWriter writer = XmlWriter.Create(sb, settings);
            this.WriteTo(writer, null);
            // Close flushes the writer, so the builder holds the complete XML only after this
            // call.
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

        // Elements

		private Tab _tab = null;
		/// <summary>
		/// Section fields, one per known child tag; each is null until parsed or assigned.
		/// </summary>
		private Picture _picture = null;
		private Downloader _downloader = null;
		private SearchEngines _searchEngines = null;
		private Rss _rss = null;
		private Show _show = null;
		private ToolBarTools _toolBarTools = null;
		private StatusBarTools _statusBarTools = null;
		private DataRoam _dataRoam = null;
		private Promit _promit = null;
		private SideBarTools _sideBarTools = null;

        #endregion
    }
    #endregion
}
