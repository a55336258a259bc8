/*
 * Maps a status-bar-info element's six attributes to string fields and back. It can use a DOM node
 * (FromXmlNode, ToXmlNode) or a streaming reader and writer (ReadFrom, WriteTo), and ToString
 * renders through WriteTo. Each parse creates a Hashtable seeded with the element name under
 * "_NodeName". It passes that table to OnBeforeParse, then to each unknown attribute and each
 * child, then to OnAfterParse. Protected virtual hooks let a subclass take unknown attributes and
 * child elements and add its own attributes and children on output.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Text;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
	/// <summary>
	/// <code>&lt;status-bar-info&gt;</code>元素对应的对象<code>StatusBarInfo</code>的基类。
	/// </summary>
	[Serializable]
	public abstract class StatusBarInfoBase : IXmlNode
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
		
		/// <summary>
		/// Neither field is used when parsing or writing; they are only stored for the Document and
		/// Parent properties.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		#endregion
		#region Attribute
		/// <summary>
		/// 获取或设置对应的XML元素的<code>id</code>属性。
		/// </summary>
		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		/// <summary>
		/// Kept as the raw attribute text. No check here limits it to particular values.
		/// </summary>
		private string _id = null;
		
		/// <summary>
		/// 获取或设置对应的XML元素的<code>target-url</code>属性。
		/// </summary>
		public string TargetUrl
		{
			get { return _targetUrl; }
			set { _targetUrl = value; }
		}
		
		private string _targetUrl = null;
		
		/// <summary>
		/// 获取或设置对应的XML元素的<code>text</code>属性。
		/// </summary>
		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}
		
		private string _text = null;
		
		/// <summary>
		/// 获取或设置对应的XML元素的<code>last-time</code>属性。
		/// </summary>
		public string LastTime
		{
			get { return _lastTime; }
			set { _lastTime = value; }
		}
		
		/// <summary>
		/// Stored as text with no date parsing, so any format is accepted and written back
		/// unchanged.
		/// </summary>
		private string _lastTime = null;
		
		/// <summary>
		/// 获取或设置对应的XML元素的<code>tip</code>属性。
		/// </summary>
		public string Tip
		{
			get { return _tip; }
			set { _tip = value; }
		}
		
		private string _tip = null;
		
		/// <summary>
		/// 获取或设置对应的XML元素的<code>seq-no</code>属性。
		/// </summary>
		public string SeqNo
		{
			get { return _seqNo; }
			set { _seqNo = value; }
		}
		
		/// <summary>
		/// A string, not a number, so values are never converted and never compared numerically.
		/// </summary>
		private string _seqNo = null;
		#endregion
		#region Constructor
		/// <summary>
		/// 构造<code>StatusBarInfoBase</code>对象。
		/// </summary>
		public StatusBarInfoBase()
		{
		}
		
		/// <summary>
		/// 构造<code>StatusBarInfoBase</code>对象。
		/// </summary>
		/// <param name="document">当前节点所属的XML文档对象。</param>
		public StatusBarInfoBase(
			IXmlDocument document)
		{
			_document = document;
		}
		
		/// <summary>
		/// 构造<code>StatusBarInfoBase</code>对象。
		/// </summary>
		/// <param name="document">当前节点所属的XML文档对象。</param>
		/// <param name="parent">当前节点的父节点。如果没有父节点，则为空（NULL）。</param>
		public StatusBarInfoBase(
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
			if (node == null)
				throw new ArgumentNullException("node");
			
			// A new table for each call, so state a hook stores during one parse never leaks into
			// the next.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			
			// 在解析XML元素前处理
			OnBeforeParse(context);
			foreach (XmlAttribute attribute in node.Attributes)
			{
				// A parse sets only fields whose attributes appear, so parsing a second element
				// into the same object keeps, for example, an old tip when the new element has
				// none.
				switch (attribute.Name)
				{
					case "id":
						// 左右分区标志
						// <code>L</code> 左侧区域。
						// <code>R</code> 右侧区域。
						// <code>C</code> 滚动区域。
						this._id = attribute.Value;
						break;
					case "target-url":
						// URL
						this._targetUrl = attribute.Value;
						break;
					case "text":
						// 文本内容
						this._text = attribute.Value;
						break;
					case "last-time":
						// 最后更新时刻
						this._lastTime = attribute.Value;
						break;
					case "tip":
						// 提示
						this._tip = attribute.Value;
						break;
					case "seq-no":
						// 序号
						this._seqNo = attribute.Value;
						break;
					default:
						OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
				}
			}
			// Text, comments and whitespace children also reach this hook, so an override must
			// check the node type itself.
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
			// Null or empty falls back to "status-bar-info".
			if (name == null || name.Length < 1)
				name = "status-bar-info";
				
			XmlElement node;
			// A fresh document gets the element as its root. A supplied document only owns the new
			// element, so the caller still has to append it where it belongs.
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
			// 左右分区标志
			// <code>L</code> 左侧区域。
			// <code>R</code> 右侧区域。
			// <code>C</code> 滚动区域。
			DomHelper.AddAttribute(node, "id", 
				TypeConvert.ToString(this._id), 
				null);
			// URL
			DomHelper.AddAttribute(node, "target-url", 
				TypeConvert.ToString(this._targetUrl), 
				null);
			// 文本内容
			DomHelper.AddAttribute(node, "text", 
				TypeConvert.ToString(this._text), 
				null);
			// 最后更新时刻
			DomHelper.AddAttribute(node, "last-time", 
				TypeConvert.ToString(this._lastTime), 
				null);
			// 提示
			DomHelper.AddAttribute(node, "tip", 
				TypeConvert.ToString(this._tip), 
				null);
			// 序号
			DomHelper.AddAttribute(node, "seq-no", 
				TypeConvert.ToString(this._seqNo), 
				null);
			// The element carries only the six fixed attributes, because the OnAppend hooks run
			// only inside WriteTo.
			return node;
		}
		
		/// <summary>
		/// 读取流中下一段XML信息并赋予当前对象。
		/// </summary>
		/// <param name="reader">包含XML片段的<code>XmlReader</code>对象。</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			
			// This is captured while the reader is still on the element. After it moves onto an
			// attribute, IsEmptyElement reads false and Name gives the attribute name.
			bool canReturn = reader.IsEmptyElement;
			string name = reader.Name;
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = name;
			
			OnBeforeParse(context);
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					case "id":
						// 左右分区标志
						// <code>L</code> 左侧区域。
						// <code>R</code> 右侧区域。
						// <code>C</code> 滚动区域。
						this._id = reader.Value;
						break;
					case "target-url":
						// URL
						this._targetUrl = reader.Value;
						break;
					case "text":
						// 文本内容
						this._text = reader.Value;
						break;
					case "last-time":
						// 最后更新时刻
						this._lastTime = reader.Value;
						break;
					case "tip":
						// 提示
						this._tip = reader.Value;
						break;
					case "seq-no":
						// 序号
						this._seqNo = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			// A self-closing element has no content or end tag, so OnAfterParse runs at once and
			// the reader stays on the last attribute read.
			if (canReturn)
			{
				OnAfterParse(context);
				return;
			}
			
			// After a child hook returns, the reader already sits on the next node, so the loop
			// skips Read for one pass. For <status-bar-info>hi<x/></status-bar-info>, Read reaches
			// the text "hi", which matches neither branch. The next Read reaches x, and Skip lands
			// on the end tag, which ends the loop.
			bool loop = false;
			while (loop || reader.Read())
			{
				loop = false;
				// The loop stops on this element's own end tag and leaves the reader there. A
				// child hook that stops on the child's end tag instead would end the loop early.
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}
				else if (reader.NodeType == XmlNodeType.Element)
				{
					name = reader.Name;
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
				name = "status-bar-info";
				
			// The order matters: XmlWriter accepts attributes only until the first child content
			// is written.
			writer.WriteStartElement(name);
			// 左右分区标志
			// <code>L</code> 左侧区域。
			// <code>R</code> 右侧区域。
			// <code>C</code> 滚动区域。
			XmlWriterHelper.AddAttribute(writer, "id", 
				TypeConvert.ToString(this._id), 
				null);
			// URL
			XmlWriterHelper.AddAttribute(writer, "target-url", 
				TypeConvert.ToString(this._targetUrl), 
				null);
			// 文本内容
			XmlWriterHelper.AddAttribute(writer, "text", 
				TypeConvert.ToString(this._text), 
				null);
			// 最后更新时刻
			XmlWriterHelper.AddAttribute(writer, "last-time", 
				TypeConvert.ToString(this._lastTime), 
				null);
			// 提示
			XmlWriterHelper.AddAttribute(writer, "tip", 
				TypeConvert.ToString(this._tip), 
				null);
			// 序号
			XmlWriterHelper.AddAttribute(writer, "seq-no", 
				TypeConvert.ToString(this._seqNo), 
				null);
			// Subclass attributes follow the six fixed ones, and child content follows all
			// attributes.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// 将当前XML片段转换成字符串。
		/// </summary>
		public override string ToString()
		{
			// Output has no line breaks and no XML declaration, and the element takes the default
			// name because WriteTo receives null.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder text = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(text, settings);
			WriteTo(writer, null);
			// Closing flushes buffered output into the StringBuilder; reading the text earlier
			// could miss part of it.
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
			// Skip consumes the child and all its descendants and leaves the reader on the node
			// after them, as ReadFrom expects.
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
