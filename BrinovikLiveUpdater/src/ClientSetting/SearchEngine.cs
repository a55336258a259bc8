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
	/// <see cref="SearchEngine"/> 类是所有与 'search-engine' 类型
	/// 对应的向导类型的基类。
	/// </summary>
	[Serializable()]
	public abstract class SearchEngineBase : IXmlNode
	{
		//=================================================
		// member fields

		private IXmlDocument _document;
		/// <summary>
		/// Document and Parent stay null with the parameterless constructor. Items created during
		/// parsing receive _document as it is at that time.
		/// </summary>
		private IXmlNode _parent;

		/// <summary>
		/// The collection is created with the instance and never replaced, so SearchEngineItems is
		/// never null.
		/// </summary>
		private SearchEngineItemCollection _searchEngineItems = new SearchEngineItemCollection();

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

		#region Properties of <search-engine-items> Element

		public SearchEngineItemCollection SearchEngineItems
		{
			get{ return _searchEngineItems; }
		}

		#endregion	// Properties of <search-engine-items> Element

		//=================================================
		// constructors and finalizer

		/// <summary>
		/// 类型的缺省构造函数。
		/// </summary>
		public SearchEngineBase()
			: base()
		{
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public SearchEngineBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public SearchEngineBase(IXmlDocument document, IXmlNode parent)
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


			// Hooks share this table for one parse. "_NodeName" keeps the element name available
			// to them.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			//
			// 解析属性
			//
			foreach(XmlAttribute xmlAttr in node.Attributes)
			{
				// This element has no required attributes, so every attribute goes to
				// OnReadAttribute.
				switch(xmlAttr.Name)
				{
					default:
						OnReadAttribute(xmlAttr.Name, xmlAttr.Value, context);
						break;
				}
			}


			//
			// 解析子节点
			//
			foreach(XmlNode childNode in node.ChildNodes)
			{
				switch(childNode.Name)
				{
					// Items are appended without clearing the collection first, so parsing twice
					// into one instance keeps the earlier items. Each item gets this object as its
					// parent.
					case "search-engine-item":
						SearchEngineItem item = new SearchEngineItem(_document, this);
						item.FromXmlNode(childNode);
						_searchEngineItems.Add(item);
						break;
					default:
						// Any other child, including text and whitespace nodes, goes to the hook.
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
				name = "search-engine";

			XmlElement node;

			// Without a document, the node becomes the root of a new one. Otherwise it is returned
			// unattached, and the caller must append it.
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

			foreach(SearchEngineItem item in _searchEngineItems)
			{
				// Item nodes are built from the same doc, because AppendChild rejects nodes that
				// belong to another document.
				node.AppendChild(item.ToXmlNode(doc, "search-engine-item"));
			}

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

			// Capture both values before moving onto the attributes, since Name and IsEmptyElement
			// then describe the attribute instead.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName     = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);

			// attributes
			while (reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}


			//
			// If the element is empty we can stop
			//
			if (isEmptyElement)
			{
				OnAfterParse(context);
				return;
			}

			// Sub-elements
			bool stop = false;
			// stop marks that the reader already sits on the next node after a skipped child, so
			// Read() must not be called again. The first EndElement reached is this element's own.
			while (stop || reader.Read())
			{
				stop = false;

				if (reader.NodeType == XmlNodeType.EndElement)
					break;

				if (reader.NodeType == XmlNodeType.Element)
				{
					switch(reader.Name)
					{
						// stop stays false, so the loop calls Read() after the item. This relies
						// on item.ReadFrom leaving the reader on the item's last node, not past
						// it.
						case "search-engine-item":
						SearchEngineItem item = new SearchEngineItem(_document, this);
						item.ReadFrom(reader);
						_searchEngineItems.Add(item);
							break;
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
				name = "search-engine";

			writer.WriteStartElement(name);

			// OnAppendAttributes runs before the items, because no attribute may be written once
			// child elements have started.
			OnAppendAttributes(writer);

			foreach(SearchEngineItem item in _searchEngineItems)
			{
				item.WriteTo(writer, "search-engine-item");
			}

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
			// Close flushes the writer before the builder is read. A null name means the default
			// element name is used.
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
	public class SearchEngine : SearchEngineBase
	{
		public SearchEngine()
		{
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public SearchEngine(IXmlDocument document)
			: base(document)
		{
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public SearchEngine(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
	}
}
