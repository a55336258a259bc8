/*
 * Holds five display flags (menu bar, main tool bar, favorite bar, browser tool bar, status bar)
 * and maps them to and from attributes of one XML element. There are two read paths, FromXmlNode
 * over a DOM node and ReadFrom over a streaming XmlReader. There are two write paths, ToXmlNode
 * and WriteTo, and ToString is built on WriteTo. Both readers create a fresh Hashtable context,
 * call OnBeforeParse, send unknown attributes to OnReadAttribute and unknown children to
 * OnReadChildNode, then call OnAfterParse. All five attributes are required, and a missing one
 * throws once every attribute has been read.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace VelleRa.CustomSetting
{
	/// <summary>
	/// 显示控制 的抽象定义。
	/// </summary>
	[Serializable]
	public	abstract	class	ShowBase : IXmlNode
	{
		private IXmlDocument    _document = null;
		private IXmlNode        _parent = null;
		/// <summary>
		/// Each flag starts as true, but a successful read sets all five. So these defaults only
		/// survive on an instance that was never parsed, or one whose parse failed before reaching
		/// that attribute.
		/// </summary>
		private	bool	_menuBar = true;
		private	bool	_mainToolBar = true;
		private	bool	_favoriteBar = true;
		private	bool	_browserToolBar = true;
		private	bool	_statusBar = true;
		/// <summary>
		/// 文档
		/// </summary>
		public virtual IXmlDocument	Document
		{ 
			get 
			{ 
				return _document; 
			}
			set 
			{ 
				_document = value; 
			}
		}
		/// <summary>
		/// 父结点
		/// </summary>
		public virtual IXmlNode	Parent
		{ 
			get 
			{ 
				return _parent; 
			}
			set 
			{ 
				_parent = value; 
			}
		}
		/// <summary>
		///  菜单栏是否显示 
		/// </summary>
		public	bool	MenuBar
		{ 
			get 
			{ 
				return _menuBar; 
			}
			set 
			{ 
				_menuBar = value; 
			}
		}
		/// <summary>
		///  主工具栏是否显示 
		/// </summary>
		public	bool	MainToolBar
		{ 
			get 
			{ 
				return _mainToolBar; 
			}
			set 
			{ 
				_mainToolBar = value; 
			}
		}
		/// <summary>
		///  收藏夹栏是否显示 
		/// </summary>
		public	bool	FavoriteBar
		{ 
			get 
			{ 
				return _favoriteBar; 
			}
			set 
			{ 
				_favoriteBar = value; 
			}
		}
		/// <summary>
		///  浏览器栏工具栏是否显示 
		/// </summary>
		public	bool	BrowserToolBar
		{ 
			get 
			{ 
				return _browserToolBar; 
			}
			set 
			{ 
				_browserToolBar = value; 
			}
		}
		/// <summary>
		///  状态是否显示 
		/// </summary>
		public	bool	StatusBar
		{ 
			get 
			{ 
				return _statusBar; 
			}
			set 
			{ 
				_statusBar = value; 
			}
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		public	ShowBase()
		{
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document"></param>
		public	ShowBase(IXmlDocument document)
		{
			_document = document;
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document"></param>
		/// <param name="parent"></param>
		public	ShowBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		/// <summary>
		/// 从 Xml 节点中读取 显示控制 的配置
		/// </summary>
		/// <param name="node"> Xml 节点 </param>
		/// <exception cref="System.ArgumentNullException">node 为空引用（在 Visual Basic 中为 Nothing）。</exception>
		/// <exception cref="System.InvalidOperationException">读取过程中出错。</exception>
		public virtual void FromXmlNode(XmlNode node)
		{
			// node
			if ( node == null )
			{
				throw new System.ArgumentNullException("node");
			}
			// A new context is made per call and handed to every hook, so a subclass can carry
			// state from OnBeforeParse through the read hooks to OnAfterParse; "_NodeName" holds
			// the element name being read.
			Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;

			this.OnBeforeParse(context);
			// 读取属性
			bool menu_barAttribute = false;
			bool main_tool_barAttribute = false;
			bool favorite_barAttribute = false;
			bool browser_tool_barAttribute = false;
			bool status_barAttribute = false;
			foreach (System.Xml.XmlAttribute attr in node.Attributes)
			{
				// Each attribute is wrapped so that a Boolean.Parse failure, or an exception
				// thrown by OnReadAttribute, is rethrown through CreateInvalidAttribute with the
				// element name, attribute name and raw value. Boolean.Parse accepts "true" or
				// "False" in any case, but "1" or "yes" throws.
				try
				{
					string name = attr.Name;
					switch (name)
					{
						case	"menu-bar":
							_menuBar			=	System.Boolean.Parse(attr.Value);
							menu_barAttribute = true;
							break;
						case	"main-tool-bar":
							_mainToolBar		=	System.Boolean.Parse(attr.Value);
							main_tool_barAttribute = true;
							break;
						case	"favorite-bar":
							_favoriteBar		=	System.Boolean.Parse(attr.Value);
							favorite_barAttribute = true;
							break;
						case	"browser-tool-bar":
							_browserToolBar		=	System.Boolean.Parse(attr.Value);
							browser_tool_barAttribute = true;
							break;
						case	"status-bar":
							_statusBar		=	System.Boolean.Parse(attr.Value);
							status_barAttribute = true;
							break;
						default	:
							this.OnReadAttribute(attr.Name, attr.Value, context);
							break;
					}
				}
				catch (System.Exception _exc)
				{
					throw StxdParsingException.CreateInvalidAttribute(node.Name, attr.Name, attr.Value, _exc);
				}
			}
			// These checks run only after the loop, so all attributes are examined first. When
			// several are absent, the first in the order menu-bar, main-tool-bar, favorite-bar,
			// browser-tool-bar, status-bar is the one reported.
			if ( ! menu_barAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "menu-bar");
			}
			if ( ! main_tool_barAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "main-tool-bar");
			}
			if ( ! favorite_barAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "favorite-bar");
			}
			if ( ! browser_tool_barAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "browser-tool-bar");
			}
			if ( ! status_barAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "status-bar");
			}
			// 读取 Xml 数据
			foreach (System.Xml.XmlNode childNode in node.ChildNodes)
			{
				string Key = childNode.Name;
				string key1 = Key;
					// The switch has only a default branch, so every child node, including text,
					// whitespace and comments, goes to OnReadChildNode, and the base hook ignores
					// it.
					switch (key1)
					{
						default :
							this.OnReadChildNode(childNode, context);
							break;
					}
			}
			// Reached only when all five attributes were present; a throw above skips this hook.
			this.OnAfterParse(context);
		}

		/// <summary>
		/// 生成 XmlNode 
		/// </summary>
		/// <returns> 生成的 XmlNode </returns>
		/// <remarks> 
		///		如果 doc 为 null ，本方法自动新建立一个 XmlDocument ，并以之为据生成结点。
		///		否则以传入的 doc 为据生成结点。
		/// </remarks>
		public virtual XmlNode ToXmlNode(XmlDocument doc ,string name)
		{
			// A null or empty name falls back to the element name "show", the same default WriteTo
			// uses.
			if ( name == null || name.Length < 1 )
			{
				name = "show"; 
			}
			   
			System.Xml.XmlElement rtnNode;
			// With no document given, a new XmlDocument is made and the element becomes its root.
			// With a document given, the element is created by it but left unattached, so the
			// caller must append it.
			if ( doc == null )
			{
				doc = new XmlDocument();
				rtnNode = doc.CreateElement(name);
				doc.AppendChild(rtnNode);
			}
			else
			{
				rtnNode = doc.CreateElement(name);
			}
			//  menu-bar
			DomHelper.AddAttribute(rtnNode,"menu-bar",TypeConvert.ToString(_menuBar));
			//  main-tool-bar
			DomHelper.AddAttribute(rtnNode,"main-tool-bar",TypeConvert.ToString(_mainToolBar));
			//  favorite-bar
			DomHelper.AddAttribute(rtnNode,"favorite-bar",TypeConvert.ToString(_favoriteBar));
			//  browser-tool-bar
			DomHelper.AddAttribute(rtnNode,"browser-tool-bar",TypeConvert.ToString(_browserToolBar));
			//  status-bar
			DomHelper.AddAttribute(rtnNode,"status-bar",TypeConvert.ToString(_statusBar));

			// Unlike WriteTo, this path does not call OnAppendAttributes or OnAppendChildNodes, so
			// a subclass's extra output appears only through WriteTo.
			return rtnNode;
		}

		/// <summary>
		/// 从 XmlReader 中读取 显示控制
		/// </summary>
		/// <param name="reader">Xml 流</param>
		/// <exception cref="System.ArgumentNullException">reader 为空引用（在 Visual Basic 中为 Nothing）。</exception>
		/// <exception cref="System.InvalidOperationException">读取过程中出错。</exception>
		public virtual void ReadFrom(XmlReader reader)
		{
			// reader
			if ( reader == null )
			{
				throw new System.ArgumentNullException("reader");
			}

			// Both values are captured while the reader still sits on the element, before
			// MoveToNextAttribute moves it onto an attribute, where IsEmptyElement would no longer
			// describe the element.
			bool isNodeEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;


			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = nodeName;

			this.OnBeforeParse(context);
			// 读取属性
			bool menu_barAttribute = false;
			bool main_tool_barAttribute = false;
			bool favorite_barAttribute = false;
			bool browser_tool_barAttribute = false;
			bool status_barAttribute = false;
			while (reader.MoveToNextAttribute()) 
			{
				try
				{
					string name = reader.Name;
					switch (name)
					{
						case	"menu-bar":
							_menuBar			=	System.Boolean.Parse(reader.Value);
							menu_barAttribute = true;
							break;
						case	"main-tool-bar":
							_mainToolBar		=	System.Boolean.Parse(reader.Value);
							main_tool_barAttribute = true;
							break;
						case	"favorite-bar":
							_favoriteBar		=	System.Boolean.Parse(reader.Value);
							favorite_barAttribute = true;
							break;
						case	"browser-tool-bar":
							_browserToolBar		=	System.Boolean.Parse(reader.Value);
							browser_tool_barAttribute = true;
							break;
						case	"status-bar":
							_statusBar		=	System.Boolean.Parse(reader.Value);
							status_barAttribute = true;
							break;
						default	:
							this.OnReadAttribute(reader.Name, reader.Value, context);
							break;
					}
				}
				catch (System.Exception _exc)
				{
					// Inside the loop the reader is on the failing attribute, so reader.Name and
					// reader.Value give that attribute's name and value.
					throw StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, _exc);
				}
			}
			if ( ! menu_barAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "menu-bar");
			}
			if ( ! main_tool_barAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "main-tool-bar");
			}
			if ( ! favorite_barAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "favorite-bar");
			}
			if ( ! browser_tool_barAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "browser-tool-bar");
			}
			if ( ! status_barAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "status-bar");
			}
			// An empty element such as <show .../> has no content and no end tag, so reading
			// further here would consume the parent's or a sibling's nodes.
			if ( isNodeEmpty )
			{
				this.OnAfterParse(context);
				return;
			}
			// 读取 Xml 数据
			bool readAhead = false;
			// OnReadChildNode leaves the reader already on the node after the child, so readAhead
			// makes the next pass examine that node without calling Read. For <show
			// ...><a/><b/></show>, skipping <a> lands on <b>, which is then handled instead of
			// being passed over.
			while (readAhead || reader.Read())
			{
				readAhead = false;
				// Children are consumed whole by OnReadChildNode, so the first EndElement seen is
				// this element's own closing tag, and the loop stops there. An override that does
				// not consume its whole child would let that child's end tag stop the loop early.
				if(reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}
				
				// Text and other non-element nodes at this level are read past without reaching
				// any hook, unlike FromXmlNode, which passes them to OnReadChildNode.
				if(reader.NodeType == XmlNodeType.Element)
				{
					string key = reader.Name;
					string key1 = key;
					switch (key1)
					{
						default :
							this.OnReadChildNode(reader, context);
							readAhead = true;
							break;
					}
				}
			}
			this.OnAfterParse(context);
		}

		/// <summary>
		/// 写入 XmlWriter
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		/// <exception cref="System.ArgumentNullException">writer 为空引用（在 Visual Basic 中为 Nothing）。</exception>
		/// <exception cref="System.InvalidOperationException">写入过程中出错。</exception>
		public virtual void WriteTo(XmlWriter writer,string name)
		{
			if ( writer == null )
			{
				throw new System.ArgumentNullException("writer");
			}
			if ( name == null ||  name.Length < 1)
			{
				name = "show"; 
			}

			// The five attributes and OnAppendAttributes run before OnAppendChildNodes because
			// XmlWriter cannot add attributes to an element after its content has started.
			writer.WriteStartElement( name);
			//  menu-bar
			XmlWriterHelper.AddAttribute(writer,"menu-bar",TypeConvert.ToString(_menuBar));
			//  main-tool-bar
			XmlWriterHelper.AddAttribute(writer,"main-tool-bar",TypeConvert.ToString(_mainToolBar));
			//  favorite-bar
			XmlWriterHelper.AddAttribute(writer,"favorite-bar",TypeConvert.ToString(_favoriteBar));
			//  browser-tool-bar
			XmlWriterHelper.AddAttribute(writer,"browser-tool-bar",TypeConvert.ToString(_browserToolBar));
			//  status-bar
			XmlWriterHelper.AddAttribute(writer,"status-bar",TypeConvert.ToString(_statusBar));
			// 追记他类进去。
			this.OnAppendAttributes(writer);
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// 返回 Xml 字符串。
		/// </summary>
		/// <returns>表示“显示控制”工具块信息的字符串。</returns>
		public override string ToString()
		{
			// The result is a single unindented element named "show" with no XML declaration.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create( sb, settings);
			this.WriteTo(writer, null);
			// Close flushes the writer's pending output into the StringBuilder, so it must come
			// before sb.ToString.
			writer.Close();
			return sb.ToString();
		}

		/// <summary>
		/// FromXmlNode 前的激发事件
		/// </summary>
		/// <param name="context">Context 实例</param>
		protected	virtual  void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// 读取数据激发事件
		/// </summary>
		/// <param name="name">属性名称</param>
		/// <param name="value">属性值</param>
		/// <param name="context">Context 实例</param>
		protected	virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}
		/// <summary>
		/// 读取数据激发事件
		/// </summary>
		/// <param name="node">Xml 结点</param>
		/// <param name="context">Context 实例</param>
		protected	virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// 读取数据激发事件
		/// </summary>
		/// <param name="reader">XmlReader</param>
		/// <param name="context">Context 实例</param>
		protected	virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			
			// Skip moves past the entire child subtree and leaves the reader on the following
			// node, which is the position ReadFrom expects when it sets readAhead.
			reader.Skip();
		}
		/// <summary>
		/// FromXmlNode 后的激发事件
		/// </summary>
		/// <param name="context">Context 实例</param>
		protected	virtual  void OnAfterParse(Hashtable context)
		{
		}

		/// <summary>
		/// 添加属性激发事件
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		protected	virtual  void OnAppendAttributes(XmlWriter writer)
		{
		}
		/// <summary>
		/// 添加结点激发事件
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		protected	virtual  void OnAppendChildNodes(XmlWriter writer)
		{
		}
	}
}
