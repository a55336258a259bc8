using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.CustomSetting
{
	/// <summary>
	/// 状态栏 的抽象定义。
	/// </summary>
	[Serializable]
	public	abstract	class	StatusBarToolsBase : IXmlNode
	{
		/// <summary>
		/// Created once and never replaced, so callers holding this collection keep seeing later
		/// reads. Each parse appends to it and never clears it first.
		/// </summary>
		private StatusbarToolItemCollection _statusbarToolItems = new StatusbarToolItemCollection();


		private IXmlDocument    _document = null;
		private IXmlNode        _parent = null;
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
		///  工具块 的集合
		/// </summary>
		public	StatusbarToolItemCollection	StatusbarToolItems
		{ 
			get 
			{ 
				return _statusbarToolItems; 
			}
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		public	StatusBarToolsBase()
		{
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document"></param>
		public	StatusBarToolsBase(IXmlDocument document)
		{
			_document = document;
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document"></param>
		/// <param name="parent"></param>
		public	StatusBarToolsBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		/// <summary>
		/// 从 Xml 节点中读取 状态栏 的配置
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
			// Shared across the hooks of one parse. "_NodeName" lets overrides know which element
			// is being read.
			Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;

			StatusbarToolItem _statusbarToolItem ;

			this.OnBeforeParse(context);
			// 读取属性
			foreach (System.Xml.XmlAttribute attr in node.Attributes)
			{
				string name = attr.Name;
				switch (name)
				{
					default :
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			// 读取 Xml 数据
			foreach (System.Xml.XmlNode childNode in node.ChildNodes)
			{
				string Key = childNode.Name;
				string key1 = Key;
					switch (key1)
					{
						// 工具块 
						case	"statusbar-tool-item":
						{
							_statusbarToolItem = new StatusbarToolItem(_document, this);
							_statusbarToolItem.FromXmlNode(childNode);
							_statusbarToolItems.Add(_statusbarToolItem);
							break;
						}
						// Text, comment and whitespace nodes also arrive here, not just elements.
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
				name = "status-bar-tools"; 
			}
			   
			System.Xml.XmlElement rtnNode;
			// With no document, the new element becomes the root of a fresh XmlDocument. With a
			// caller's document, the element is returned unattached, and the caller must append
			// it.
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
			//  工具块
			foreach (StatusbarToolItem _node in _statusbarToolItems)
			{
				rtnNode.AppendChild( _node.ToXmlNode(doc,"statusbar-tool-item"));
			}

			return rtnNode;
		}

		/// <summary>
		/// 从 XmlReader 中读取 状态栏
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

			// Captured before MoveToNextAttribute. Once the reader sits on an attribute,
			// IsEmptyElement and Name describe the attribute, not the element.
			bool isNodeEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;


			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = nodeName;

			StatusbarToolItem _statusbarToolItem ;

			this.OnBeforeParse(context);
			// 读取属性
			while (reader.MoveToNextAttribute()) 
			{
				string name = reader.Name;
				switch (name)
				{
					default :
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			// For <status-bar-tools/> there is no end tag to read. Calling Read here would consume
			// the parent's next node.
			if ( isNodeEmpty )
			{
				this.OnAfterParse(context);
				return;
			}
			// 读取 Xml 数据
			bool readAhead = false;
			// After a child is handled, the reader already rests on the next node, so Read is
			// skipped once. Without this, a sibling would be lost.
			while (readAhead || reader.Read())
			{
				readAhead = false;
				// The first EndElement reached at this level is this element's own close tag,
				// because items and skipped children consume their own subtrees.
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
						// 工具块 
						case	"statusbar-tool-item":
						{
							_statusbarToolItem = new StatusbarToolItem(_document, this);
							// The item's ReadFrom is expected to leave the reader on its own end
							// tag. The next Read then moves past it.
							_statusbarToolItem.ReadFrom(reader);
							_statusbarToolItems.Add( _statusbarToolItem);
							break;
						}
						default :
							this.OnReadChildNode(reader, context);
							// The default hook calls Skip, which already advances to the node
							// after the child. Overrides must also leave the reader on the next
							// unread node.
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
				name = "status-bar-tools"; 
			}

			writer.WriteStartElement( name );
			// 追记他类进去。
			this.OnAppendAttributes(writer);
			// 工具块
			foreach (StatusbarToolItem _node in _statusbarToolItems)
			{
				 _node.WriteTo(writer,"statusbar-tool-item");
			}
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// 返回 Xml 字符串。
		/// </summary>
		/// <returns>表示“状态栏”工具块信息的字符串。</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			// Writes only this element, with no declaration and no indentation. The result is a
			// fragment, not a document.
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
