/*
 * Maps a cncmax-im element onto a portal-url string and two optional child objects,
 * standard-edition and adsl-edition. It works through either the DOM methods (FromXmlNode,
 * ToXmlNode) or the streaming ones (ReadFrom, WriteTo). Parsing runs OnBeforeParse, the
 * attributes, the children and OnAfterParse in that order, and hands anything unrecognized to the
 * protected virtual hooks together with a per-parse context table. Child objects are created with
 * this object's document and this object as parent. Writing emits portal-url first, then whichever
 * edition objects are non-null, standard before adsl.
 */
using System;
using System.Xml;
using System.Collections;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
	/// <summary>
	/// Configuration/cncmax-im 元素
	/// </summary>
	[Serializable]
	public  abstract class CncmaxImBase:IXmlNode
	{
		IXmlDocument _document;
		public virtual IXmlDocument Document
		{
			get { return (_document); }
			set { _document = value; }
		}

		IXmlNode _parent;
		public virtual IXmlNode Parent
		{
			get { return (_parent); }
			set { _parent = value; }
		}

		#region Members of cncmax-im
		/// <summary>
		/// Null until a portal-url attribute is parsed or the setter assigns it.
		/// </summary>
		private String _portalUrl;

		/// <summary>
		/// 缺省门户网站
		/// </summary>
		public String PortalUrl
		{
			get { return _portalUrl; }
			set { _portalUrl = value; }
		}

		/// <summary>
		/// Null unless a standard-edition child was parsed or assigned; both writers omit the child
		/// while it is null, and the same holds for _adslEdition.
		/// </summary>
		private StandardEdition _standardEdition;

		/// <summary>
		/// 网讯正式版相关设置
		/// </summary>
		public StandardEdition StandardEdition
		{
			get { return _standardEdition; }
			set { _standardEdition = value; }
		}

		private AdslEdition _adslEdition;

		/// <summary>
		/// 网讯宽带版相关设置
		/// </summary>
		public AdslEdition AdslEdition
		{
			get { return _adslEdition; }
			set { _adslEdition = value; }
		}

		#endregion

		#region Constructors of cncmax-im
		/// <summary>
		/// 用缺省构造函数构造一个CncmaxIm对象
		/// </summary>
		public CncmaxImBase()
		{
		}

		/// <summary>
		/// 用指定的XML文档对象构造一个CncmaxIm对象
		/// </summary>
		/// <param name="document">XML文档对象</param>
		public CncmaxImBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// 用指定的XML文档对象和父节点对象构造一个CncmaxIm对象
		/// </summary>
		/// <param name="document">XML文档对象, XmlDocument对象</param>
		/// <param name="parent">父节点对象, XmlNode对象</param>
		public CncmaxImBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Methods of cncmax-im
		/// <summary>
		/// 从XmlNode对象中反序列化CncmaxIm对象
		/// </summary>
		/// <param name="node">XML节点对象, XmlNode对象</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if( node==null )
				throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			#region Parse all attributes from node to cncmax-im
			foreach( XmlAttribute attr in node.Attributes )
			{
				switch( attr.Name )
				{
					// portal-url is the only attribute recognized here; every other attribute goes
					// to OnReadAttribute with the shared context.
					case "portal-url":
						this._portalUrl = attr.Value;
						break;
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			#endregion			


			foreach( XmlNode childNode in node.ChildNodes )
			{
				switch( childNode.Name )
				{
					// A repeated standard-edition or adsl-edition child replaces the object built
					// from the earlier one, so the last occurrence wins.
					case "standard-edition":
						this._standardEdition = new StandardEdition(_document, this);
						this._standardEdition.FromXmlNode(childNode);
						break;
					case "adsl-edition":
						this._adslEdition = new AdslEdition(_document, this);
						this._adslEdition.FromXmlNode(childNode);
						break;
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// 将CncmaxIm对象序列化为XmlNode对象
		/// </summary>
		/// <param name="doc">XML文档对象, XmlDocument对象</param>
		/// <param name="name">元素名称, 如果该参数为null或空串, 则使用父XML节点的名称</param>
		/// <returns>序列化对象, XmlElement对象</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, String name)
        {
			// A null or empty name falls back to cncmax-im.
			if (name == null || name.Length < 1)
				name = "cncmax-im";

			XmlElement node;
			// A fresh document receives the element as its root; with a supplied document the
			// element stays detached and the caller must append it.
			if (doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else {
				node = doc.CreateElement(name);
			}

            // The XmlWriter path builds portal-url from the same TypeConvert.ToString value and
            // null fourth argument, so the DOM and stream outputs are produced alike.
            DomHelper.AddAttribute(node, "portal-url", TypeConvert.ToString(_portalUrl), null);



			// On this DOM path OnAppendAttributes and OnAppendChildNodes are not called, so
			// derived-class additions appear only in WriteTo output.
			if( _standardEdition != null )
				node.AppendChild(_standardEdition.ToXmlNode(doc, "standard-edition"));

			if( _adslEdition != null )
				node.AppendChild(_adslEdition.ToXmlNode(doc, "adsl-edition"));



			return (node);
		}

		/// <summary>
		/// 从XmlReader对象读入一个CncmaxIm对象
		/// </summary>
		/// <param name="reader">XmlReader对象, XmlReader对象</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if( reader==null )
				throw new ArgumentNullException("reader");

			// Captured before the attribute loop, since on an attribute node IsEmptyElement is
			// false and Name returns the attribute's name.
			Boolean isEmpty = reader.IsEmptyElement;
			String nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);

			#region Parse all attributes from node to cncmax-im
			while( reader.MoveToNextAttribute() )
			{
				switch( reader.Name )
				{
					case "portal-url":
						this._portalUrl = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			#endregion
			// For a self-closing cncmax-im, parsing ends after the attributes; continuing would
			// read into the parent's content.
			if( isEmpty )
			{
				OnAfterParse(context);
				return;
			}
			Boolean reserved = false;
			// reserved is true after an unknown child was skipped, because Skip already left the
			// reader on the next node. Calling Read again would pass over that node unexamined,
			// for example a standard-edition placed directly after an unknown element.
			while( reserved || reader.Read() )
			{
				reserved = false;
				// Stops on this element's own end tag and leaves the reader there for the caller.
				if( reader.NodeType==XmlNodeType.EndElement )
					break;
				if( reader.NodeType != XmlNodeType.Element )
					continue;

				switch( reader.Name )
				{
					case "standard-edition":
					{
						this._standardEdition = new StandardEdition(_document, this);
						// After the child's ReadFrom returns, reserved stays false, so the next
						// Read advances past where the child left the reader.
						this._standardEdition.ReadFrom(reader);
						break;
					}
					case "adsl-edition":
					{
						this._adslEdition = new AdslEdition(_document, this);
						this._adslEdition.ReadFrom(reader);
						break;
					}
					default:
					{
						OnReadChildNode(reader, context);
						reserved = true;
						break;
					}
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// 将CncmaxIm对象写入XmlWriter对象
		/// </summary>
		/// <param name="writer">XmlWriter对象, XmlWriter对象</param>
		/// <param name="name">元素名称, 如果该参数为null或空串, 则使用父XML节点的名称</param>
		public virtual void WriteTo(XmlWriter writer, String name)
		{
			if( writer==null )
				throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "cncmax-im";
			writer.WriteStartElement(name);

			#region Write all attributes of cncmax-im

			// portal-url is written right after WriteStartElement and before OnAppendAttributes or
			// any child, as XmlWriter requires attributes before content.
			XmlWriterHelper.AddAttribute(writer, "portal-url", TypeConvert.ToString(_portalUrl), null);

			#endregion			

			OnAppendAttributes(writer);

			if( _standardEdition != null )
				_standardEdition.WriteTo(writer, "standard-edition");

			if( _adslEdition != null )
				_adslEdition.WriteTo(writer, "adsl-edition");



			// Hook children follow both editions and precede the end tag.
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		///  创建 XML 格式的网讯相关设置。
		/// </summary>
		public override string ToString()
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
			// A null name makes WriteTo use cncmax-im; Close flushes the writer before the buffer
			// is read.
			WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}

		/// <summary>
		/// 给派生类一个机会来准备解析cncmax-im元素
		/// </summary>
		/// <param name="context">上下文变量</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// 派生类可以覆盖此方法来支持自定义属性的解析
		/// </summary>
		/// <param name="name">属性名</param>
		/// <param name="value">属性值</param>
		/// <param name="context">上下文变量</param>
		protected virtual void OnReadAttribute(String name, String value, Hashtable context)
		{
		}

		/// <summary>
		/// 派生类可以覆盖此方法来支持自定义子节点的解析
		/// </summary>
		/// <param name="node">需要解析的XmlNode对象</param>
		/// <param name="context">上下文变量</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// 派生类可以覆盖此方法来支持自定义子节点的解析
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="context">上下文变量</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skips the unknown element together with its subtree; overrides must also leave the
			// reader past the element, because the caller sets reserved.
			reader.Skip();
		}

		/// <summary>
		/// 给派生类一个机会来解析完cncmax-im元素
		/// </summary>
		/// <param name="context">上下文变量</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		/// <summary>
		/// 派生类可以覆盖此方法来为自身添加更多的属性序列化信息
		/// </summary>
		/// <param name="writer">XmlWriter对象</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// 派生类可以覆盖此方法来为自身添加更多的子节点序列化信息
		/// </summary>
		/// <param name="writer">XmlWriter对象</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}
        #endregion
	}
}
