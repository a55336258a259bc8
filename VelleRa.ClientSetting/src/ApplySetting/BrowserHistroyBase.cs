using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ApplySetting
{
	/// <summary>
	/// 浏览历史 的抽象定义。
	/// </summary>
	[Serializable]
	public	abstract	class	BrowserHistroyBase : IXmlNode
	{
		private IXmlDocument    _document = null;
		private IXmlNode        _parent = null;
		private	string	_url;
		private	string	_title;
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
		///  地址 
		/// </summary>
		public	string	Url
		{ 
			get 
			{ 
				return _url; 
			}
			set 
			{ 
				_url = value; 
			}
		}
		/// <summary>
		///  标题 
		/// </summary>
		public	string	Title
		{ 
			get 
			{ 
				return _title; 
			}
			set 
			{ 
				_title = value; 
			}
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		public	BrowserHistroyBase()
		{
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document"></param>
		public	BrowserHistroyBase(IXmlDocument document)
		{
			_document = document;
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document"></param>
		/// <param name="parent"></param>
		public	BrowserHistroyBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		/// <summary>
		/// 从 Xml 节点中读取 浏览历史 的配置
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
			Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;

			this.OnBeforeParse(context);
			// 读取属性
			bool urlAttribute = false;
			bool titleAttribute = false;
			// Unlike the other nodes, attribute handling here has no try/catch. Exceptions from an
			// OnReadAttribute override reach the caller unwrapped.
			foreach (System.Xml.XmlAttribute attr in node.Attributes)
			{
				string name = attr.Name;
				switch (name)
				{
					// Stored as given, with no URL check. An empty string satisfies the
					// requirement.
					case	"url":
						_url			=	attr.Value;
						urlAttribute = true;
						break;
					case	"title":
						_title			=	attr.Value;
						titleAttribute = true;
						break;
					default	:
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			// Both url and title are required. A missing url is reported before a missing title.
			if ( ! urlAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "url");
			}
			if ( ! titleAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "title");
			}
			// 读取 Xml 数据
			foreach (System.Xml.XmlNode childNode in node.ChildNodes)
			{
				string Key = childNode.Name;
				string key1 = Key;
					switch (key1)
					{
						default :
							this.OnReadChildNode(childNode, context);
							break;
					}
			}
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
			if ( name == null || name.Length < 1 )
			{
				name = "browser-histroy"; 
			}
			   
			System.Xml.XmlElement rtnNode;
			// Without a document, the element becomes the root of a new XmlDocument. Otherwise the
			// caller must attach the returned element.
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
			//  url
			DomHelper.AddAttribute(rtnNode,"url",TypeConvert.ToString(_url));
			//  title
			DomHelper.AddAttribute(rtnNode,"title",TypeConvert.ToString(_title));

			return rtnNode;
		}

		/// <summary>
		/// 从 XmlReader 中读取 浏览历史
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

			// Read before the reader moves onto the attributes. After that, IsEmptyElement is
			// false and Name is an attribute name.
			bool isNodeEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;


			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = nodeName;

			this.OnBeforeParse(context);
			// 读取属性
			bool urlAttribute = false;
			bool titleAttribute = false;
			while (reader.MoveToNextAttribute()) 
			{
				string name = reader.Name;
				switch (name)
				{
					case	"url":
						_url			=	(reader.Value);
						urlAttribute = true;
						break;
					case	"title":
						_title			=	(reader.Value);
						titleAttribute = true;
						break;
					default	:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			if ( ! urlAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "url");
			}
			if ( ! titleAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "title");
			}
			// Attribute checks come first, so <browser-histroy/> still needs both url and title. A
			// self-closing element has no end tag to read.
			if ( isNodeEmpty )
			{
				this.OnAfterParse(context);
				return;
			}
			// 读取 Xml 数据
			bool readAhead = false;
			// readAhead stops a second Read after Skip has already moved to the next node. Without
			// it, sibling elements would be dropped.
			while (readAhead || reader.Read())
			{
				readAhead = false;
				// Children are consumed whole, so the first end tag here closes this entry.
				if(reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}
				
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
				name = "browser-histroy"; 
			}

			// url and title are always written, so the output satisfies the required-attribute
			// checks when it is read back.
			writer.WriteStartElement( name);
			//  url
			XmlWriterHelper.AddAttribute(writer,"url",TypeConvert.ToString(_url));
			//  title
			XmlWriterHelper.AddAttribute(writer,"title",TypeConvert.ToString(_title));
			// 追记他类进去。
			this.OnAppendAttributes(writer);
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// 返回 Xml 字符串。
		/// </summary>
		/// <returns>表示“浏览历史”工具块信息的字符串。</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			// Writes just this element, unindented and without an XML declaration.
			XmlWriter writer = XmlWriter.Create( sb, settings);
			this.WriteTo(writer, null);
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
