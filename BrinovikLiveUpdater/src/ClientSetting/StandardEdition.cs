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
	/// <see cref="StandardEdition"/> 类是所有与 'standard-edition' 类型
	/// 对应的向导类型的基类。
	/// </summary>
	[Serializable()]
	public abstract class StandardEditionBase : IXmlNode
	{
		//=================================================
		// member fields

		private IXmlDocument _document;
		/// <summary>
		/// Document and Parent stay null when the parameterless constructor is used; nothing in
		/// this class reads either of them.
		/// </summary>
		private IXmlNode _parent;

		private string _installPathRegKey;
		private string _installPathRegValue;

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

		#region Properties of <standard-edition> Element

		/// <summary>
		/// 与版本号有关的注册表子键名称。
		/// keyPath 参数必须是 RegistryKey 的实例，它表示打开的根级注册表项
		/// 的相对路径。例如，如果已打开表示 HKEY_LOCAL_MACHINE 的 RegistryKey，
		/// 则 keyPath 参数应指定 HKEY_LOCAL_MACHINE 下的有效子项的名称。
		/// </summary>
		public string InstallPathRegKey
		{
			get{ return _installPathRegKey;  }
			set{ _installPathRegKey = value; }
		}


		/// <summary>
		/// 与当前版本对应的注册表项的名称。
		/// </summary>
		public string InstallPathRegValue
		{
			get{ return _installPathRegValue;  }
			set{ _installPathRegValue = value; }
		}



		#endregion	// Properties of <standard-edition> Element

		//=================================================
		// constructors and finalizer

		/// <summary>
		/// 类型的缺省构造函数。
		/// </summary>
		public StandardEditionBase()
			: base()
		{
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public StandardEditionBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public StandardEditionBase(IXmlDocument document, IXmlNode parent)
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


			// One context table is shared by every hook during a single parse. "_NodeName" carries
			// the element name, so hooks have it even after an XmlReader has moved onto the
			// attributes.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			//
			// 解析属性
			//
			bool haveInstallPathRegKeyAttribute = false;
			bool haveInstallPathRegValueAttribute = false;
			// node must be an element, because Attributes is null for other node types. Attribute
			// order does not matter, since presence is checked only after the loop.
			foreach(XmlAttribute xmlAttr in node.Attributes)
			{
				switch(xmlAttr.Name)
				{
					case "install-path-reg-key":
						_installPathRegKey = xmlAttr.Value;
						haveInstallPathRegKeyAttribute = true;
						break;
					case "install-path-reg-value":
						_installPathRegValue = xmlAttr.Value;
						haveInstallPathRegValueAttribute = true;
						break;
	
					default:
						OnReadAttribute(xmlAttr.Name, xmlAttr.Value, context);
						break;
				}
			}

			// Only presence is checked, so an empty value is accepted. When this throws, fields
			// already read keep their new values and OnAfterParse is not called.
			if(haveInstallPathRegKeyAttribute == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(
					node.Name, "install-path-reg-key");

			if(haveInstallPathRegValueAttribute == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(
					node.Name, "install-path-reg-value");


			//
			// 解析子节点
			//
			foreach(XmlNode childNode in node.ChildNodes)
			{
				// Every child node goes to OnReadChildNode, including text, whitespace and
				// comments under names such as "#text".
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
				name = "standard-edition";

			XmlElement node;

			// Without a document, the node becomes the root of a new one. With a supplied
			// document, the node is created but not attached, so the caller must append it.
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
				"install-path-reg-key",
				TypeConvert.ToString(_installPathRegKey));
			DomHelper.AddAttribute(node,
				"install-path-reg-value",
				TypeConvert.ToString(_installPathRegValue));

			// WriteTo calls OnAppendAttributes and OnAppendChildNodes, but this path calls
			// neither. Anything a subclass adds through those hooks is absent from the returned
			// node.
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

			// Both values must be captured before MoveToNextAttribute. Once the reader is on an
			// attribute, Name is the attribute's name and IsEmptyElement is false. The reader must
			// start on the element itself.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName     = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);

			// attributes
			bool haveInstallPathRegKeyAttribute = false;
			bool haveInstallPathRegValueAttribute = false;
			while (reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "install-path-reg-key":
						_installPathRegKey = reader.Value;
						haveInstallPathRegKeyAttribute = true;
						break;
					case "install-path-reg-value":
						_installPathRegValue = reader.Value;
						haveInstallPathRegValueAttribute = true;
						break;
	
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			if(haveInstallPathRegKeyAttribute == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(
					nodeName, "install-path-reg-key");

			if(haveInstallPathRegValueAttribute == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(
					nodeName, "install-path-reg-value");


			//
			// If the element is empty we can stop
			//
			if (isEmptyElement)
			{
				// An empty element has no end tag, so reading further would consume nodes that
				// belong to the parent.
				OnAfterParse(context);
				return;
			}

			// Sub-elements
			bool stop = false;
			// OnReadChildNode skips the whole child and leaves the reader already on the next
			// node. stop makes the next pass test that node rather than call Read() and pass over
			// it. The first EndElement reached is therefore this element's own, and the reader is
			// left there.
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
				name = "standard-edition";

			writer.WriteStartElement(name);

			//
			// 生成属性
			//
			XmlWriterHelper.AddAttribute(writer,
				"install-path-reg-key",
				TypeConvert.ToString(_installPathRegKey));
			XmlWriterHelper.AddAttribute(writer,
				"install-path-reg-value",
				TypeConvert.ToString(_installPathRegValue));

			// Hook attributes must come before OnAppendChildNodes, because XmlWriter accepts
			// attributes only until the element's content starts.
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
			// A null name selects the default element name. The settings give one unindented
			// fragment with no declaration.
			WriteTo(xmlwriter, null);
			// Close flushes the writer, so the builder is read only afterwards to get the complete
			// text.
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
			// Skip moves past the child and its whole subtree, which the sub-element loop in
			// ReadFrom depends on.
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
	public class StandardEdition : StandardEditionBase
	{
		public StandardEdition()
		{
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public StandardEdition(IXmlDocument document)
			: base(document)
		{
		}

		/// <summary>
		/// 类型的构造函数。
		/// </summary>
		public StandardEdition(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
	}
}
