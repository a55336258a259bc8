using System;
using System.Text;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;
using Brinovik.LiveUpdater.ClientSetting;

namespace Brinovik.LiveUpdater.ClientSetting
{
	/// <summary>
	/// <see cref="Liveupdate"/> 类是所有与 'liveupdate' 类型
	/// 对应的向导类型的基类。
	/// </summary>
	[Serializable()]
	public abstract class LiveupdateBase : IXmlNode
	{
		//=================================================
		// member fields

		private IXmlDocument _document;
		/// <summary>
		/// Document and Parent stay null when the parameterless constructor is used.
		/// </summary>
		private IXmlNode _parent;

		private string _liveupdateWebAddress;

		//=================================================
		// member properties

		/// <summary>
		/// 所属的 <see cref="IXmlDocument"/> 对象。
		/// </summary>
		public virtual IXmlDocument Document
		{
			get{ return _document;  }
			set{ _document = value; }
		}

		/// <summary>
		/// 所属的 <see cref="IXmlNode"/> 对象。
		/// </summary>
		public virtual IXmlNode Parent
		{
			get{ return _parent;  }
			set{ _parent = value; }
		}

		#region Properties of <liveupdate> Element

		public string LiveupdateWebAddress
		{
			get{ return _liveupdateWebAddress;  }
			set{ _liveupdateWebAddress = value; }
		}

		#endregion	// Properties of <liveupdate> Element

		//=================================================
		// constructors and finalizer

		/// <summary>
		/// 类型的缺省构造函数。
		/// </summary>
		public LiveupdateBase()
			: base()
		{
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public LiveupdateBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public LiveupdateBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		//=================================================
		// member functions

		/// <summary>
		/// 将 <paramref name="node"/> 节点的数据解析到本实例中。
		/// </summary>
		/// <exception cref="ArgumentNullException"/>
		/// <exception cref="StxdParsingException"/>
		public virtual void FromXmlNode(XmlNode node)
		{

			if (node == null)
				throw new ArgumentNullException("node");


			// All hooks share this table for one parse. "_NodeName" carries the element name,
			// which an XmlReader no longer reports once it is on an attribute.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			//
			// 解析属性
			//
			bool haveLiveupdateWebAddressAttribute = false;
			// node must be an element, since Attributes is null for other node types. The required
			// attribute may appear in any position.
			foreach(XmlAttribute xmlAttr in node.Attributes)
			{
				switch(xmlAttr.Name)
				{
					case "liveupdate-web-address":
						_liveupdateWebAddress = xmlAttr.Value;
						haveLiveupdateWebAddressAttribute = true;
						break;
	
					default:
						OnReadAttribute(xmlAttr.Name, xmlAttr.Value, context);
						break;
				}
			}

			// Only presence is required, so an empty address is accepted. When this throws, any
			// attributes already passed to OnReadAttribute stay applied and OnAfterParse is
			// skipped.
			if(haveLiveupdateWebAddressAttribute == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(
					node.Name, "liveupdate-web-address");


			//
			// 解析子节点
			//
			foreach(XmlNode childNode in node.ChildNodes)
			{
				// Every child node reaches OnReadChildNode, including text, whitespace and comment
				// nodes.
				switch(childNode.Name)
				{
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}

			OnAfterParse(context);

		}

		/// <summary>
		/// 将当前配置节点转换为 .NET 框架 XML DOM 节点。
		/// </summary>
		/// <param name="doc">创建节点时的 .NET 框架 XML Document。</param>
		/// <returns>与当前配置节点等价的 .NET 框架 XML DOM 节点。</returns>
		/// <exception cref="ArgumentNullException"/>
		/// <exception cref="StxdParsingException"/>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)
				name = "liveupdate";

			XmlElement node;

			// Without a document, a new one is created with this node as its root. A supplied
			// document only creates the node, and the caller must attach it.
			if(doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}

			//
			// 生成属性
			//
			DomHelper.AddAttribute(node,
				"liveupdate-web-address",
				TypeConvert.ToString(_liveupdateWebAddress));

			// The node carries only liveupdate-web-address. OnAppendAttributes and
			// OnAppendChildNodes are not called on this path, unlike WriteTo.
			return node;
		}

		/// <summary>
		/// 从指定的 <see cref="XmlReader"/> 对象中读取 XML 信息，并解析到
		/// 本对象中。
		/// </summary>
		/// <exception cref="StxdParsingException"/>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Name and IsEmptyElement must be read while still on the element. After
			// MoveToNextAttribute they describe the current attribute.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName     = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);

			// attributes
			bool haveLiveupdateWebAddressAttribute = false;
			while (reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "liveupdate-web-address":
						_liveupdateWebAddress = reader.Value;
						haveLiveupdateWebAddressAttribute = true;
						break;
	
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			if(haveLiveupdateWebAddressAttribute == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(
					nodeName, "liveupdate-web-address");


			//
			// If the element is empty we can stop
			//
			if (isEmptyElement)
			{
				// A self-closing element has no content or end tag, so the method returns here
				// before the loop can read into the parent's nodes.
				OnAfterParse(context);
				return;
			}

			// Sub-elements
			bool stop = false;
			// After OnReadChildNode skips a child, the reader is already on the following node.
			// stop makes the next pass use that node instead of reading past it. The loop ends on
			// this element's end tag.
			while (stop || reader.Read())
			{
				stop = false;

				if (reader.NodeType == XmlNodeType.EndElement)
					break;

				if (reader.NodeType == XmlNodeType.Element)
				{
					switch(reader.Name)
					{
						default:
							OnReadChildNode(reader, context);
							stop = true;
							break;
					}
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// 将本对象中的 XML 信息写入到指定的 <see cref="XmlWriter"/> 对象中。
		/// </summary>
		/// <exception cref="StxdParsingException"/>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1)
				name = "liveupdate";

			writer.WriteStartElement(name);

			//
			// 生成属性
			//
			XmlWriterHelper.AddAttribute(writer,
				"liveupdate-web-address",
				TypeConvert.ToString(_liveupdateWebAddress));

			// Attributes from the hook must precede OnAppendChildNodes, since XmlWriter allows
			// attributes only before content.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
		
			StringBuilder builder  = new StringBuilder();
			XmlWriter     xmlwriter = XmlWriter.Create(builder, settings);
			WriteTo(xmlwriter, null);
			// Close flushes buffered output into the builder. Reading the builder earlier could
			// return incomplete text.
			xmlwriter.Close();
			return builder.ToString();
		}

		#region Useful callback methods for parsing

		/// <summary>
		/// 当解析 XML 节点之前时被调用。解析过程即 <see cref="XmlNode"/> 或 
		/// <see cref="XmlReader"/> 的数据融入到本对象的过程。
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// 当解析了一个属性节点时被调用。
		/// </summary>
		/// <remarks>
		/// 当一个属性节点已被处理之后，该方法会被调用。
		/// </remarks>
		protected virtual void OnReadAttribute(
			string name, string value, Hashtable context)
		{
		}

		/// <summary>
		/// 当解析了一个子节点时被调用（<see cref="XmlNode"/> 版本）。
		/// </summary>
		/// <remarks>
		/// <para>
		/// 该方法适用于 <see cref="FromXmlNode"/> 调用。
		/// </para>
		/// <para>
		/// 当一个子节点已被处理之后，该方法会被调用。更为具体来讲，
		/// 是在 <see cref="FromXmlNode"/> 方法完成了当前的子节点解析之后
		/// 才被调用。
		/// </para>
		/// </remarks>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// 当解析了一个子节点时被调用（<see cref="XmlReader"/> 版本）。
		/// </summary>
		/// <remarks>
		/// <para>
		/// 该方法适用于 <see cref="ReadFrom"/> 调用。
		/// </para>
		/// <para>
		/// 当一个子节点已被处理之后，该方法会被调用。更为具体来讲，
		/// 是在子节点的 <see cref="XmlNode.InnerXml"/> 被读入并且加入到本
		/// 对象的过程之前被调用的。
		/// </para>
		/// </remarks>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip consumes the child with its subtree and leaves the reader on the next node, as
			// the ReadFrom loop expects.
			reader.Skip();
		}

		/// <summary>
		/// 当解析 XML 节点之后被调用。解析过程即 <see cref="XmlNode"/> 或 
		/// <see cref="XmlReader"/> 的数据融入到本对象的过程。
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		#endregion

		#region Sub callback methods after dealing all of the attributes

		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}

		#endregion

	}

	[Serializable()]
	public class Liveupdate : LiveupdateBase
	{
		public Liveupdate()
		{
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public Liveupdate(IXmlDocument document)
			: base(document)
		{
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public Liveupdate(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
	}
}
