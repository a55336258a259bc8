using System;
using System.Collections;
using System.Text;
using Kumaraji.Xml.Stxd;
using System.Xml;
namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Request
{
	#region RoamingInfosBase
	/// <summary>
	/// sub element : RoamingInfos
	/// </summary>
	[Serializable]
	public abstract class RoamingInfosBase : IXmlNode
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


		#region RoamingInfos 成员
		/// <summary>
		/// sub element : RoamingInfos
		/// </summary>
		public RoamingInfoCollection RoamingInfos { get { return _roamingInfos; } }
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
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			// This element has no known attributes; every one, xmlns declarations included, goes
			// to OnReadAttribute.
			foreach (XmlAttribute attribute in node.Attributes)
			{
				switch (attribute.Name)
				{
					default:
						OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
				}
			}

			foreach (XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{
					// Each roaming-info child becomes a RoamingInfo tied to this document and to
					// this object as parent, added in document order. The list is not cleared
					// first, so parsing twice appends a second set.
					case "roaming-info":
						{
							RoamingInfo obj = new RoamingInfo(_document, this);
							obj.FromXmlNode(child);
							_roamingInfos.Add(obj);
						}
						break;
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
				name = "roaming-infos";
			XmlElement node = null;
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

			// Items are written in list order under the fixed name "roaming-info", the name both
			// readers look for, so a round trip keeps the items and their order.
			foreach (RoamingInfo obj in _roamingInfos)
				node.AppendChild(obj.ToXmlNode(doc, "roaming-info"));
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
			bool empty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			if (!empty)
			{
				bool skipRead = false;
				while (skipRead || reader.Read())
				{
					skipRead = false;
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
						case "roaming-info":
							{
								// No skipRead here: the following Read steps past the child, so
								// RoamingInfo.ReadFrom must return with the reader on the child's
								// last node, its end tag or, when the child is empty, the element
								// itself.
								RoamingInfo obj = new RoamingInfo(_document, this);
								obj.ReadFrom(reader);
								_roamingInfos.Add(obj);
							}
							break;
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
				name = "roaming-infos";

			writer.WriteStartElement(name);
			OnAppendAttributes(writer);
			// Hook attributes must come before any item, since attributes cannot follow content;
			// hook children follow all items.
			foreach (RoamingInfo obj in _roamingInfos)
				obj.WriteTo(writer, "roaming-info");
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
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}

		#endregion
		#region 子成员


		/// <summary>
		/// 构造函数
		/// </summary>
		public RoamingInfosBase()
		{
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document">文档节点</param>
		public RoamingInfosBase(IXmlDocument document)
		{
			_document = document;
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document">文档节点</param>
		/// <param name="parent">父级节点</param>
		public RoamingInfosBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// Created once and exposed without a setter, so it is never null and callers change its
		/// contents rather than replace it.
		/// </summary>
		private RoamingInfoCollection _roamingInfos = new RoamingInfoCollection();
		#endregion

		#region 未知元素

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
			// An override must consume the whole child; ReadFrom does not read again after the
			// hook and would otherwise meet the same start tag forever.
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


	#endregion RoamingInfosBase

}
