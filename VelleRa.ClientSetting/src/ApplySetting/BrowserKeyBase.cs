using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ApplySetting
{
	/// <summary>
	/// Key 的抽象定义。
	/// </summary>
	[Serializable]
	public	abstract	class	BrowserKeyBase : IXmlNode
	{
		private IXmlDocument    _document = null;
		private IXmlNode        _parent = null;
		private	string	_name;
		private	string	_value;
		/// <summary>
		/// Stays 0 until parsed or set. The parse requires an explicit "index", so 0 here means
		/// either a new object or a literal "0".
		/// </summary>
		private	int	_index;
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
		///  名称 
		/// </summary>
		public	string	Name
		{ 
			get 
			{ 
				return _name; 
			}
			set 
			{ 
				_name = value; 
			}
		}
		/// <summary>
		///  值 
		/// </summary>
		public	string	Value
		{ 
			get 
			{ 
				return _value; 
			}
			set 
			{ 
				_value = value; 
			}
		}
		/// <summary>
		///  顺序号 
		/// </summary>
		public	int	Index
		{ 
			get 
			{ 
				return _index; 
			}
			set 
			{ 
				_index = value; 
			}
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		public	BrowserKeyBase()
		{
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document"></param>
		public	BrowserKeyBase(IXmlDocument document)
		{
			_document = document;
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document"></param>
		/// <param name="parent"></param>
		public	BrowserKeyBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		/// <summary>
		/// 从 Xml 节点中读取 Key 的配置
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
			bool nameAttribute = false;
			bool valueAttribute = false;
			bool indexAttribute = false;
			// name and value are taken as raw text, and an empty value still counts as present.
			// Only index is converted.
			foreach (System.Xml.XmlAttribute attr in node.Attributes)
			{
				try
				{
					string name = attr.Name;
					switch (name)
					{
						case	"name":
							_name			=	attr.Value;
							nameAttribute = true;
							break;
						case	"value":
							_value			=	attr.Value;
							valueAttribute = true;
							break;
						// Int32.Parse uses the current culture and accepts surrounding whitespace
						// and a leading sign. "12" gives 12. "1.5", empty text, or anything past
						// 2147483647 throws, and that error is wrapped below.
						case	"index":
							_index			=	System.Int32.Parse(attr.Value);
							indexAttribute = true;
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
			// All three attributes are mandatory. The first missing one, in the order name, value,
			// index, is the one reported.
			if ( ! nameAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "name");
			}
			if ( ! valueAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "value");
			}
			// Nothing here compares index with other keys. Duplicates or gaps are not detected at
			// this level.
			if ( ! indexAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "index");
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
				name = "browser-key"; 
			}
			   
			System.Xml.XmlElement rtnNode;
			// Without a document, the element becomes the root of a new XmlDocument. Otherwise it
			// is returned detached, and the caller has to append it.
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
			//  name
			DomHelper.AddAttribute(rtnNode,"name",TypeConvert.ToString(_name));
			//  value
			DomHelper.AddAttribute(rtnNode,"value",TypeConvert.ToString(_value));
			//  index
			DomHelper.AddAttribute(rtnNode,"index",TypeConvert.ToString(_index));

			return rtnNode;
		}

		/// <summary>
		/// 从 XmlReader 中读取 Key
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

			// Both values must be taken while the reader is still on the element.
			// MoveToNextAttribute changes what Name and IsEmptyElement report.
			bool isNodeEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;


			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = nodeName;

			this.OnBeforeParse(context);
			// 读取属性
			bool nameAttribute = false;
			bool valueAttribute = false;
			bool indexAttribute = false;
			while (reader.MoveToNextAttribute()) 
			{
				try
				{
					string name = reader.Name;
					switch (name)
					{
						case	"name":
							_name			=	(reader.Value);
							nameAttribute = true;
							break;
						case	"value":
							_value			=	(reader.Value);
							valueAttribute = true;
							break;
						case	"index":
							// Same parse rules as FromXmlNode, so both read paths accept and
							// reject the same index text.
							_index			=	System.Int32.Parse(reader.Value);
							indexAttribute = true;
							break;
						default	:
							this.OnReadAttribute(reader.Name, reader.Value, context);
							break;
					}
				}
				catch (System.Exception _exc)
				{
					throw StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, _exc);
				}
			}
			if ( ! nameAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "name");
			}
			if ( ! valueAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "value");
			}
			if ( ! indexAttribute ) 
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "index");
			}
			// Required attributes are enforced first. Then a self-closing element returns without
			// reading, since it has no end tag.
			if ( isNodeEmpty )
			{
				this.OnAfterParse(context);
				return;
			}
			// 读取 Xml 数据
			bool readAhead = false;
			// After OnReadChildNode the reader is already on the next node. readAhead stops one
			// Read so that node is not skipped.
			while (readAhead || reader.Read())
			{
				readAhead = false;
				// Each child subtree is consumed in full, so this end tag is the key's own.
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
				name = "browser-key"; 
			}

			writer.WriteStartElement( name);
			//  name
			XmlWriterHelper.AddAttribute(writer,"name",TypeConvert.ToString(_name));
			//  value
			XmlWriterHelper.AddAttribute(writer,"value",TypeConvert.ToString(_value));
			//  index
			XmlWriterHelper.AddAttribute(writer,"index",TypeConvert.ToString(_index));
			// 追记他类进去。
			this.OnAppendAttributes(writer);
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// 返回 Xml 字符串。
		/// </summary>
		/// <returns>表示“Key”工具块信息的字符串。</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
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
