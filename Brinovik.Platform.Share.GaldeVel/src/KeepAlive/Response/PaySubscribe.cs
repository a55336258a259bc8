using System;
using System.Collections;
using System.Text;
using Kumaraji.Xml.Stxd;
using System.Xml;
namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	#region PaySubscribeBase
	/// <summary>
	/// Reads and writes a pay-subscribe element whose only known attribute is version; every other
	/// attribute and child goes to the virtual hooks below.
	/// </summary>
	[Serializable]
	public abstract class PaySubscribeBase : IXmlNode
	{
		#region IXmlNode 成员

		/// <summary>
		/// Xml 描述文件
		/// </summary>
		public virtual IXmlDocument Document { get { return _document; } set { _document = value; } }
		/// <summary>
		/// 父级节点
		/// </summary>
		public virtual IXmlNode Parent { get { return _parent; } set { _parent = value; } }

		#endregion

		#region version 成员

		/// <summary>
		/// version 属性
		/// </summary>
		public string Version { get { return _version; } set { _version = value; } }

		#endregion

		#region IXmlNode 成员

		/// <summary>
		/// 从 Xml 节点读取
		/// </summary>
		/// <param name="node">Xml 节点</param>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="XmlException"></exception>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");
			// One context table per parse call, shared by all hooks of that call; "_NodeName"
			// tells a hook which element name is being read.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			// The node must be an element: for other node types Attributes is null and this loop
			// throws.
			foreach (XmlAttribute attribute in node.Attributes)
			{
				switch (attribute.Name)
				{

					case "version":
						_version = attribute.Value;
						break;

					default:
						OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
				}
			}

			// Unlike ReadFrom, this hands every child node, including text, whitespace and
			// comments, to OnReadChildNode.
			foreach (XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{

					default:
						OnReadChildNode(child, context);
						break;
				}
			}
			OnAfterParse(context);
		}
		/// <summary>
		/// 将信息生成为 Xml 节点
		/// </summary>
		/// <param name="doc">Xml 节点需要被添加到的 Xml 文档</param>
		/// <param name="name">节点名称(为空或null时使用默认名称)</param>
		/// <returns>Xml 节点</returns>
		/// <exception cref="ArgumentNullException"></exception>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if ((name == null) || (name.Length < 1))
				name = "pay-subscribe";
			XmlElement node = null;
			// With no document, a new one is made and the element becomes its root; with a given
			// document the element is only created, so the caller must append it.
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

			// ToXmlNode never calls OnAppendAttributes or OnAppendChildNodes, so content added by
			// those hooks appears only in WriteTo output.
			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version), null);
			return node;
		}

		/// <summary>
		/// 从 Xml 读取器读取
		/// </summary>
		/// <param name="reader">Xml 读取器</param>
		/// <exception cref="ArgumentNullException"></exception>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Taken before moving to the attributes, because IsEmptyElement reports false once the
			// reader sits on an attribute. The reader must start on the element's start tag.
			bool empty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{

					case "version":
						_version = reader.Value;
						break;

					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// An empty element has no end tag; the reader is left on the element or its last
			// attribute.
			if (!empty)
			{
				bool skipRead = false;
				// The hook already leaves the reader on the node after the child, so skipRead
				// makes the next pass inspect that node instead of reading past it and losing a
				// sibling.
				while (skipRead || reader.Read())
				{
					skipRead = false;
					// Children are consumed whole, so the first end tag met here is this element's
					// own; the reader is left on it.
					if (reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					if (reader.NodeType != XmlNodeType.Element)
					{
						continue;
					}

					switch (reader.Name)
					{

						default:
							OnReadChildNode(reader, context);
							skipRead = true;
							break;
					}
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// 向 Xml 编写器写入
		/// </summary>
		/// <param name="writer">Xml 编写器</param>
		/// <param name="name">元素名称(为空或null时使用默认名称)</param>
		/// <exception cref="ArgumentNullException"></exception>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");
			if ((name == null) || (name.Length < 1))
				name = "pay-subscribe";

			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);
			// Extra attributes must come before any child content, since XmlWriter cannot add
			// attributes once content is written.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		#endregion

		#region 覆盖实现


		/// <summary>
		/// 以字符串形式返回 Xml
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			// Output is a single unindented element with no XML declaration.
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			WriteTo(writer, null);
			// Close flushes the writer; before that the StringBuilder may not hold the full
			// element.
			writer.Close();
			return sb.ToString();
		}

		#endregion

		#region 子成员


		/// <summary>
		/// 构造函数
		/// </summary>
		public PaySubscribeBase()
		{
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document">文档节点</param>
		public PaySubscribeBase(IXmlDocument document)
		{
			_document = document;
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document">文档节点</param>
		/// <param name="parent">父级节点</param>
		public PaySubscribeBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _version = null;
		#endregion

		#region 未处理的Xml片段

		/// <summary>
		/// 在分析一个 Xml 节点之前发生
		/// </summary>
		/// <param name="context">分析上下文</param>
		protected virtual void OnBeforeParse(System.Collections.Hashtable context)
		{

		}
		/// <summary>
		/// 当无法解析一个节点属性时发生
		/// </summary>
		/// <param name="name">属性名称</param>
		/// <param name="value">属性值</param>
		/// <param name="context">分析上下文</param>
		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context)
		{

		}
		/// <summary>
		/// 当无法解析一个节点的子节点时发生
		/// </summary>
		/// <param name="node">Xml 节点</param>
		/// <param name="context">分析上下文</param>
		protected virtual void OnReadChildNode(XmlNode node, System.Collections.Hashtable context)
		{

		}
		/// <summary>
		/// 当无法解析一个节点的子节点时发生
		/// </summary>
		/// <param name="reader">Xml 读取器</param>
		/// <param name="context">分析上下文</param>
		protected virtual void OnReadChildNode(XmlReader reader, System.Collections.Hashtable context)
		{
			// An override must move the reader past the whole child; ReadFrom does not read again
			// after this call, so leaving the reader on the child's start tag makes the loop meet
			// the same element forever.
			reader.Skip();
		}
		/// <summary>
		/// 在分析一个 Xml 节点之后发生
		/// </summary>
		/// <param name="context">分析上下文</param>
		protected virtual void OnAfterParse(System.Collections.Hashtable context)
		{

		}
		/// <summary>
		/// 生成出站信息时属性的处理
		/// </summary>
		/// <param name="writer">Xml 编写器</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{

		}
		/// <summary>
		/// 生成出站信息时子级节点的处理
		/// </summary>
		/// <param name="writer">Xml 编写器</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{

		}

		#endregion
	}

	#endregion PaySubscribeBase

	#region PaySubscribe
	[Serializable]
	public class PaySubscribe : PaySubscribeBase
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public PaySubscribe()
		{
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document">文档节点</param>
		public PaySubscribe(IXmlDocument document)
			: base(document)
		{
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document">文档节点</param>
		/// <param name="parent">父级节点</param>
		public PaySubscribe(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
	}

	#endregion PaySubscribe
}
