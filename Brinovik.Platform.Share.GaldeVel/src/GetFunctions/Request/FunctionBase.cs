using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Text;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Request
{
	/// <summary>
	/// <code>&lt;function&gt;</code>元素对应的对象<code>Function</code>的基类。
	/// </summary>
	[Serializable]
	public abstract class FunctionBase : IXmlNode
	{
		#region Field
		/// <summary>
		/// 获取或设置当前XML文档对象。
		/// </summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}
		
		/// <summary>
		/// 获取或设置当前XML节点的父节点。
		/// </summary>
		/// <remarks>
		/// 如果当前节点没有父节点，此属性将返回空。
		/// </remarks>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		#endregion
		#region Attribute
		/// <summary>
		/// 获取或设置对应的XML元素的<code>type</code>属性。
		/// </summary>
		public string Type
		{
			get { return _type; }
			set { _type = value; }
		}
		
		private string _type = null;
		
		/// <summary>
		/// 获取或设置对应的XML元素的<code>version</code>属性。
		/// </summary>
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}
		
		private string _version = null;
		#endregion
		#region Constructor
		/// <summary>
		/// 构造<code>FunctionBase</code>对象。
		/// </summary>
		public FunctionBase()
		{
		}
		
		/// <summary>
		/// 构造<code>FunctionBase</code>对象。
		/// </summary>
		/// <param name="document">当前节点所属的XML文档对象。</param>
		public FunctionBase(
			IXmlDocument document)
		{
			_document = document;
		}
		
		/// <summary>
		/// 构造<code>FunctionBase</code>对象。
		/// </summary>
		/// <param name="document">当前节点所属的XML文档对象。</param>
		/// <param name="parent">当前节点的父节点。如果没有父节点，则为空（NULL）。</param>
		public FunctionBase(
			IXmlDocument document,
			IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion
		#region Methods
		/// <summary>
		/// 将XML节点的值赋予当前对象。
		/// </summary>
		/// <param name="node">要复制的XML节点。</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			// Each attribute present overwrites its property. Properties whose attributes are
			// absent keep their current values.
			if (node == null)
				throw new ArgumentNullException("node");
			
			Hashtable context = new Hashtable();
			// "_NodeName" holds the element name for the hooks. The table is new on every call.
			context["_NodeName"] = node.Name;
			
			// 在解析XML元素前处理
			OnBeforeParse(context);
			foreach (XmlAttribute attribute in node.Attributes)
			{
				switch (attribute.Name)
				{
					case "type":
						// 功能类型
						// <code>WindowContent</code> HTML窗口内容
						// <code>InfoContent</code> 资讯得TXT文件内容
						// <code>UpdateAccount</code> FLamme账号修改
						// <code>UserGuide</code> 新手指引重新开始
						// <code>FunctionMenu</code> Flamme界面功能菜单
						this._type = attribute.Value;
						break;
					case "version":
						// V3.0得协议版本
						this._version = attribute.Value;
						break;
					// Unrecognised attributes go to OnReadAttribute, namespace declarations and
					// prefixed names included; the base version discards them.
					default:
						OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
				}
			}
			// All child nodes go to the hook, text and comments included, and this class does
			// nothing with them.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string name = childNode.Name;
				OnReadChildNode(childNode, context);
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// 在指定的XML文档中创建XML元素对象并将当前对象写入XML元素对象。
		/// </summary>
		/// <param name="doc">要使用的XML文档。</param>
		/// <param name="name">要创建的元素名称。</param>
		/// <returns>创建的XML元素。</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name gives the default tag "function".
			if (name == null || name.Length < 1)
				name = "function";
				
			XmlElement node;
			// With no document given, the element is made the root of a new one. Otherwise it is
			// returned detached, and the caller appends it.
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
			// 功能类型
			// <code>WindowContent</code> HTML窗口内容
			// <code>InfoContent</code> 资讯得TXT文件内容
			// <code>UpdateAccount</code> FLamme账号修改
			// <code>UserGuide</code> 新手指引重新开始
			// <code>FunctionMenu</code> Flamme界面功能菜单
			DomHelper.AddAttribute(node, "type", 
				TypeConvert.ToString(this._type), 
				null);
			// V3.0得协议版本
			DomHelper.AddAttribute(node, "version", 
				TypeConvert.ToString(this._version), 
				null);
			return node;
		}
		
		/// <summary>
		/// 读取流中下一段XML信息并赋予当前对象。
		/// </summary>
		/// <param name="reader">包含XML片段的<code>XmlReader</code>对象。</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			
			// IsEmptyElement and Name must be read while still on the start tag. After
			// MoveToNextAttribute they describe the attribute instead.
			bool canReturn = reader.IsEmptyElement;
			string name = reader.Name;
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = name;
			
			OnBeforeParse(context);
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					case "type":
						// 功能类型
						// <code>WindowContent</code> HTML窗口内容
						// <code>InfoContent</code> 资讯得TXT文件内容
						// <code>UpdateAccount</code> FLamme账号修改
						// <code>UserGuide</code> 新手指引重新开始
						// <code>FunctionMenu</code> Flamme界面功能菜单
						this._type = reader.Value;
						break;
					case "version":
						// V3.0得协议版本
						this._version = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			// <function type="..."/> has no end tag, so the method stops here instead of reading
			// into the next sibling.
			if (canReturn)
			{
				OnAfterParse(context);
				return;
			}
			
			// After OnReadChildNode the reader already sits on the next node, so loop suppresses
			// the Read that would pass over it. Text and comments match neither branch and are
			// ignored.
			bool loop = false;
			while (loop || reader.Read())
			{
				loop = false;
				// An end tag here closes this element. The reader is left on it, and the caller
				// must advance.
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}
				else if (reader.NodeType == XmlNodeType.Element)
				{
					name = reader.Name;
					// An override must move the reader past the child, or this call repeats
					// without end.
					OnReadChildNode(reader, context);
					loop = true;
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// 将当前XML片段写入<code>XmlWriter</code>对象。
		/// </summary>
		/// <param name="writer"><code>XmlWriter</code>对象。</param>
		/// <param name="name">要写入的XML元素名称。</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1)
				name = "function";
				
			writer.WriteStartElement(name);
			// 功能类型
			// <code>WindowContent</code> HTML窗口内容
			// <code>InfoContent</code> 资讯得TXT文件内容
			// <code>UpdateAccount</code> FLamme账号修改
			// <code>UserGuide</code> 新手指引重新开始
			// <code>FunctionMenu</code> Flamme界面功能菜单
			XmlWriterHelper.AddAttribute(writer, "type", 
				TypeConvert.ToString(this._type), 
				null);
			// V3.0得协议版本
			XmlWriterHelper.AddAttribute(writer, "version", 
				TypeConvert.ToString(this._version), 
				null);
			// Extra attributes must come before OnAppendChildNodes; once child content is written,
			// the start tag is closed and no attribute can be added.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// 将当前XML片段转换成字符串。
		/// </summary>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder text = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(text, settings);
			WriteTo(writer, null);
			// Closing flushes buffered output into the builder before it is read.
			writer.Close();
			return text.ToString();
		}
		
		/// <summary>
		/// 当按序读取所有属性前调用此方法。
		/// </summary>
		/// <param name="context">在读取的过程中使用的上下文。</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}
		
		/// <summary>
		/// 当读取到某个属性时调用此方法。
		/// </summary>
		/// <param name="name">属性名称。</param>
		/// <param name="value">属性值。</param>
		/// <param name="context">在读取的过程中使用的上下文。</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}
		
		/// <summary>
		/// 当读取到某个子节点时调用此方法。
		/// </summary>
		/// <param name="node">XML节点对象。</param>
		/// <param name="context">在读取的过程中使用的上下文。</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}
		
		/// <summary>
		/// 当读取到某个子节点时调用此方法。
		/// </summary>
		/// <param name="reader">XML节点对象。</param>
		/// <param name="context">在读取的过程中使用的上下文。</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip discards the unhandled child together with its whole subtree.
			reader.Skip();
		}
		
		/// <summary>
		/// 当按序读取所有属性和子元素后调用此方法。
		/// </summary>
		/// <param name="context">在读取的过程中使用的上下文。</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}
		
		/// <summary>
		/// 在保存属性是调用此方法。
		/// </summary>
		/// <param name="writer">XML输出流对象。</param>
		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer)
		{
		}
		
		/// <summary>
		/// 在保存子元素是调用此方法。
		/// </summary>
		/// <param name="writer">XML输出流对象。</param>
		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer)
		{
		}
		#endregion	// Methods
	}
}
