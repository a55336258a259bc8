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
	/// <see cref="RssReader"/> 类是所有与 'rss-reader' 类型
	/// 对应的向导类型的基类。
	/// </summary>
	[Serializable()]
	public abstract class RssReaderBase : IXmlNode
	{
		//=================================================
		// member fields

		private IXmlDocument _document;
		/// <summary>
		/// Document and Parent stay null with the parameterless constructor.
		/// </summary>
		private IXmlNode _parent;

		/// <summary>
		/// All three values are required when parsing, but any string, including an empty one, is
		/// accepted.
		/// </summary>
		private string _name;
		private string _version;
		private string _type;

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

		#region Properties of <rss-reader> Element

		public string Name
		{
			get{ return _name;  }
			set{ _name = value; }
		}


		public string Version
		{
			get{ return _version;  }
			set{ _version = value; }
		}


		public string Type
		{
			get{ return _type;  }
			set{ _type = value; }
		}


		#endregion	// Properties of <rss-reader> Element

		//=================================================
		// constructors and finalizer

		/// <summary>
		/// 类型的缺省构造函数。
		/// </summary>
		public RssReaderBase()
			: base()
		{
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public RssReaderBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public RssReaderBase(IXmlDocument document, IXmlNode parent)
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


			// This table is passed to every hook during one parse. "_NodeName" gives them the
			// element name.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			//
			// 解析属性
			//
			bool haveNameAttribute = false;
			bool haveVersionAttribute = false;
			bool haveTypeAttribute = false;
			// node must be an element, because Attributes is null for other node types. The three
			// attributes may come in any order, since presence is tested after the loop.
			foreach(XmlAttribute xmlAttr in node.Attributes)
			{
				switch(xmlAttr.Name)
				{
					case "name":
						_name = xmlAttr.Value;
						haveNameAttribute = true;
						break;
					case "version":
						_version = xmlAttr.Value;
						haveVersionAttribute = true;
						break;
					case "type":
						_type = xmlAttr.Value;
						haveTypeAttribute = true;
						break;
	
					default:
						OnReadAttribute(xmlAttr.Name, xmlAttr.Value, context);
						break;
				}
			}

			// Checks run in the order name, version, type, so the exception reports the first
			// missing one in that order even when several are absent. Fields read before the throw
			// keep their values, and OnAfterParse is not called.
			if(haveNameAttribute == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(
					node.Name, "name");

			if(haveVersionAttribute == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(
					node.Name, "version");

			if(haveTypeAttribute == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(
					node.Name, "type");


			//
			// 解析子节点
			//
			foreach(XmlNode childNode in node.ChildNodes)
			{
				// All children, text and whitespace included, go to OnReadChildNode.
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
				name = "rss-reader";

			XmlElement node;

			// Without a document, the node is the root of a new one. With a given document it is
			// left unattached, and the caller must append it.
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
				"name",
				TypeConvert.ToString(_name));
			DomHelper.AddAttribute(node,
				"version",
				TypeConvert.ToString(_version));
			DomHelper.AddAttribute(node,
				"type",
				TypeConvert.ToString(_type));

			// Only the three fixed attributes are set here. Neither OnAppendAttributes nor
			// OnAppendChildNodes runs on this path.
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

			// Take these before moving to the attributes. On an attribute, Name is the attribute's
			// name and IsEmptyElement is false.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName     = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);

			// attributes
			bool haveNameAttribute = false;
			bool haveVersionAttribute = false;
			bool haveTypeAttribute = false;
			while (reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "name":
						_name = reader.Value;
						haveNameAttribute = true;
						break;
					case "version":
						_version = reader.Value;
						haveVersionAttribute = true;
						break;
					case "type":
						_type = reader.Value;
						haveTypeAttribute = true;
						break;
	
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// The same rules apply as in FromXmlNode: the checks run in name, version, type order,
			// and presence alone is enough.
			if(haveNameAttribute == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(
					nodeName, "name");

			if(haveVersionAttribute == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(
					nodeName, "version");

			if(haveTypeAttribute == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(
					nodeName, "type");


			//
			// If the element is empty we can stop
			//
			if (isEmptyElement)
			{
				// An empty element has no end tag, so the method stops here rather than read into
				// the parent's nodes.
				OnAfterParse(context);
				return;
			}

			// Sub-elements
			bool stop = false;
			// A skipped child leaves the reader on the next node already, and stop prevents a
			// second Read() from passing over it. The loop stops at this element's own end tag.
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
				name = "rss-reader";

			writer.WriteStartElement(name);

			//
			// 生成属性
			//
			XmlWriterHelper.AddAttribute(writer,
				"name",
				TypeConvert.ToString(_name));
			XmlWriterHelper.AddAttribute(writer,
				"version",
				TypeConvert.ToString(_version));
			XmlWriterHelper.AddAttribute(writer,
				"type",
				TypeConvert.ToString(_type));

			// The hook's attributes must be written before OnAppendChildNodes, because XmlWriter
			// rejects attributes once content begins.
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
			// Close flushes the writer so the builder holds the full fragment. A null name selects
			// the default element name.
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
			// Skip consumes the child and its subtree, leaving the reader positioned where the
			// ReadFrom loop expects.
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
	public class RssReader : RssReaderBase
	{
		public RssReader()
		{
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public RssReader(IXmlDocument document)
			: base(document)
		{
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public RssReader(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
	}
}
