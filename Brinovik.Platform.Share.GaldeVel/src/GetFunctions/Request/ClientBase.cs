/*
 * Maps a client element's edition-type, version, region and endpoint-id attributes to string
 * fields and back, through the DOM (FromXmlNode, ToXmlNode) or through streaming readers and
 * writers (ReadFrom, WriteTo), with ToString built on WriteTo. Both parse paths call
 * OnBeforeParse, then handle attributes, then child nodes, then OnAfterParse. Each parse call
 * creates one Hashtable, shared by those hooks, whose "_NodeName" entry holds the element name.
 * Unknown attributes, child elements and extra output go to protected virtual hooks. These hooks
 * do nothing here, except the streaming child hook, which skips the child.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Text;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Request
{
	/// <summary>
	/// <code>&lt;client&gt;</code>元素对应的对象<code>Client</code>的基类。
	/// </summary>
	[Serializable]
	public abstract class ClientBase : IXmlNode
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
		/// No parse or write method here reads these two fields; they only back the Document and
		/// Parent properties.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		#endregion
		#region Attribute
		/// <summary>
		/// 获取或设置对应的XML元素的<code>edition-type</code>属性。
		/// </summary>
		public string EditionType
		{
			get { return _editionType; }
			set { _editionType = value; }
		}
		
		/// <summary>
		/// Null until parsed or set. A parse assigns only the attributes it finds, so a reused
		/// instance keeps earlier values for any attribute the new element lacks.
		/// </summary>
		private string _editionType = null;
		
		/// <summary>
		/// 获取或设置对应的XML元素的<code>version</code>属性。
		/// </summary>
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}
		
		private string _version = null;
		
		/// <summary>
		/// 获取或设置对应的XML元素的<code>region</code>属性。
		/// </summary>
		public string Region
		{
			get { return _region; }
			set { _region = value; }
		}
		
		private string _region = null;
		
		/// <summary>
		/// 获取或设置对应的XML元素的<code>endpoint-id</code>属性。
		/// </summary>
		public string EndpointId
		{
			get { return _endpointId; }
			set { _endpointId = value; }
		}
		
		private string _endpointId = null;
		#endregion
		#region Constructor
		/// <summary>
		/// 构造<code>ClientBase</code>对象。
		/// </summary>
		public ClientBase()
		{
		}
		
		/// <summary>
		/// 构造<code>ClientBase</code>对象。
		/// </summary>
		/// <param name="document">当前节点所属的XML文档对象。</param>
		public ClientBase(
			IXmlDocument document)
		{
			_document = document;
		}
		
		/// <summary>
		/// 构造<code>ClientBase</code>对象。
		/// </summary>
		/// <param name="document">当前节点所属的XML文档对象。</param>
		/// <param name="parent">当前节点的父节点。如果没有父节点，则为空（NULL）。</param>
		public ClientBase(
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
			
			// The context lives for this one call only. Hooks can keep shared state in it, and
			// "_NodeName" lets an override tell which element it is handling.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			
			// 在解析XML元素前处理
			OnBeforeParse(context);
			foreach (XmlAttribute attribute in node.Attributes)
			{
				// Names are matched exactly, prefix and case included, so "x:region" or "Region"
				// goes to OnReadAttribute instead of a field.
				switch (attribute.Name)
				{
					case "edition-type":
						// 版本类型
						this._editionType = attribute.Value;
						break;
					case "version":
						// 版本号
						this._version = attribute.Value;
						break;
					case "region":
						// 地区代码
						this._region = attribute.Value;
						break;
					case "endpoint-id":
						// 社群标识
						this._endpointId = attribute.Value;
						break;
					default:
						OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
				}
			}
			// Every child node, text and comments included, reaches the XmlNode hook, which
			// ignores them by default. The streaming path passes only elements.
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
			if (name == null || name.Length < 1)
				name = "client";
				
			XmlElement node;
			// With no document, a new one is created and the element becomes its root. With a
			// given document the element is only created, so the caller must append it.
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
			// 版本类型
			DomHelper.AddAttribute(node, "edition-type", 
				TypeConvert.ToString(this._editionType), 
				null);
			// 版本号
			DomHelper.AddAttribute(node, "version", 
				TypeConvert.ToString(this._version), 
				null);
			// 地区代码
			DomHelper.AddAttribute(node, "region", 
				TypeConvert.ToString(this._region), 
				null);
			// 社群标识
			DomHelper.AddAttribute(node, "endpoint-id", 
				TypeConvert.ToString(this._endpointId), 
				null);
			// Only the four fixed attributes are set here; OnAppendAttributes and
			// OnAppendChildNodes are reached only through WriteTo.
			return node;
		}
		
		/// <summary>
		/// 读取流中下一段XML信息并赋予当前对象。
		/// </summary>
		/// <param name="reader">包含XML片段的<code>XmlReader</code>对象。</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			
			// Both values are read before MoveToNextAttribute, because once the reader sits on an
			// attribute, IsEmptyElement is false and Name is that attribute's name.
			bool canReturn = reader.IsEmptyElement;
			string name = reader.Name;
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = name;
			
			OnBeforeParse(context);
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					case "edition-type":
						// 版本类型
						this._editionType = reader.Value;
						break;
					case "version":
						// 版本号
						this._version = reader.Value;
						break;
					case "region":
						// 地区代码
						this._region = reader.Value;
						break;
					case "endpoint-id":
						// 社群标识
						this._endpointId = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			// An empty element such as <client/> has no end tag to look for, so the method returns
			// with the reader still on the last attribute, or on the element if it had none.
			if (canReturn)
			{
				OnAfterParse(context);
				return;
			}
			
			// The flag marks that the hook has already moved the reader. The default Skip lands on
			// the node after the child, so another Read would step over a sibling. For
			// <client><a/><b/></client>, Read reaches a and Skip lands on b. The next pass handles
			// b without a Read, and Skip then lands on the end tag, which ends the loop.
			bool loop = false;
			while (loop || reader.Read())
			{
				loop = false;
				// The reader is left on this element's end tag. An override of OnReadChildNode
				// must also move past its child's end, because stopping on that end tag would end
				// this loop early.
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
				name = "client";
				
			// The fixed attributes and OnAppendAttributes must come before OnAppendChildNodes,
			// since XmlWriter cannot add attributes once content has been written.
			writer.WriteStartElement(name);
			// 版本类型
			XmlWriterHelper.AddAttribute(writer, "edition-type", 
				TypeConvert.ToString(this._editionType), 
				null);
			// 版本号
			XmlWriterHelper.AddAttribute(writer, "version", 
				TypeConvert.ToString(this._version), 
				null);
			// 地区代码
			XmlWriterHelper.AddAttribute(writer, "region", 
				TypeConvert.ToString(this._region), 
				null);
			// 社群标识
			XmlWriterHelper.AddAttribute(writer, "endpoint-id", 
				TypeConvert.ToString(this._endpointId), 
				null);
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// 将当前XML片段转换成字符串。
		/// </summary>
		public override string ToString()
		{
			// With no indentation and no declaration, the result is a bare one-line fragment under
			// the default name "client".
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder text = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(text, settings);
			WriteTo(writer, null);
			// Close flushes the writer into the StringBuilder; reading the text before this could
			// give partial output.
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
			// Skip consumes the whole child, descendants included, and stops on the next node,
			// which the ReadFrom loop depends on.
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
