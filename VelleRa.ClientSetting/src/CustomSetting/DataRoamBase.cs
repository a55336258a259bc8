/*
 * Maps a data-roam element onto four boolean flags, each stored in a required attribute. It works
 * through either the DOM methods (FromXmlNode, ToXmlNode) or the streaming ones (ReadFrom,
 * WriteTo). Both readers parse each known attribute with Boolean.Parse, wrap any failure in
 * StxdParsingException.CreateInvalidAttribute, and after the attribute pass throw
 * CreateAbsenceOfAttribute for the first flag not seen. The element has no known children, so
 * every child goes to OnReadChildNode. DataRoam is the concrete subclass and adds only
 * constructors that forward to the base.
 */
using System;
using System.Xml;
using System.Collections;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using VelleRa.Base;
using VelleRa.Common;
using Kumaraji.Xml.Stxd;

namespace VelleRa.CustomSetting
{
	/// <summary>
	/// Configuration/data-roam 元素
	/// </summary>
	[Serializable]
public	abstract  class DataRoamBase : IXmlNode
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

		#region Members of data-roam
		/// <summary>
		/// False until parsed or set, like the other three flags; the writers pass all four to
		/// their attribute helpers whatever their values.
		/// </summary>
		private Boolean _useDataRaam;

		/// <summary>
		/// 进行数据漫游
		/// </summary>
		public Boolean UseDataRaam
		{
			get { return _useDataRaam; }
			set { _useDataRaam = value; }
		}

		private Boolean _useFavoriteRoam;

		/// <summary>
		/// 进行收藏夹漫游
		/// </summary>
		public Boolean UseFavoriteRoam
		{
			get { return _useFavoriteRoam; }
			set { _useFavoriteRoam = value; }
		}

		private Boolean _isRssRoam;

		/// <summary>
		/// 进行RSS订阅漫游
		/// </summary>
		public Boolean IsRssRoam
		{
			get { return _isRssRoam; }
			set { _isRssRoam = value; }
		}

		private Boolean _isUserSettingRoam;

		/// <summary>
		/// 进行用户设置漫游
		/// </summary>
		public Boolean IsUserSettingRoam
		{
			get { return _isUserSettingRoam; }
			set { _isUserSettingRoam = value; }
		}

		#endregion

		#region Constructors of data-roam
		/// <summary>
		/// 用缺省构造函数构造一个DataRoam对象
		/// </summary>
		public DataRoamBase()
		{
		}

		/// <summary>
		/// 用指定的XML文档对象构造一个DataRoam对象
		/// </summary>
		/// <param name="document">XML文档对象</param>
		public DataRoamBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// 用指定的XML文档对象和父节点对象构造一个DataRoam对象
		/// </summary>
		/// <param name="document">XML文档对象, XmlDocument对象</param>
		/// <param name="parent">父节点对象, XmlNode对象</param>
		public DataRoamBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Methods of data-roam
		/// <summary>
		/// 从XmlNode对象中反序列化DataRoam对象
		/// </summary>
		/// <param name="node">XML节点对象, XmlNode对象</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if( node==null )
				throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			// Each Started flag records that its attribute appeared, since a field left at false
			// cannot tell an absent attribute from one set to false.
			Boolean useDataRaamStarted = false;
			Boolean useFavoriteRoamStarted = false;
			Boolean isRssRoamStarted = false;
			Boolean isUserSettingRoamStarted = false;

			#region Parse all attributes from node to data-roam
			foreach( XmlAttribute attr in node.Attributes )
			{
				// The try also covers a derived OnReadAttribute, so an exception from an override
				// is reported as an invalid attribute naming this element, the attribute and its
				// value.
				try
				{
					switch( attr.Name )
					{
						case "use-data-raam":
							// Boolean.Parse accepts True or False in any letter case with
							// surrounding whitespace; 1, yes or an empty value throw
							// FormatException, which the catch below wraps.
							this._useDataRaam = Boolean.Parse(attr.Value);
							useDataRaamStarted = true;
							break;
						case "use-favorite-roam":
							this._useFavoriteRoam = Boolean.Parse(attr.Value);
							useFavoriteRoamStarted = true;
							break;
						case "is-rss-roam":
							this._isRssRoam = Boolean.Parse(attr.Value);
							isRssRoamStarted = true;
							break;
						case "is-user-setting-roam":
							this._isUserSettingRoam = Boolean.Parse(attr.Value);
							isUserSettingRoamStarted = true;
							break;
						default:
							OnReadAttribute(attr.Name, attr.Value, context);
							break;
					}
				}
				catch(Exception ex)
				{
					throw(StxdParsingException.CreateInvalidAttribute(node.Name, attr.Name, attr.Value, ex));
				}
			}
			// The check runs after all attributes, so their order in the document does not matter.
			// With only use-data-raam="true" present, the error names use-favorite-roam, the first
			// missing attribute in this fixed order. Fields already parsed keep their new values
			// when this throws, and OnAfterParse is not called.
			if(!useDataRaamStarted)
				throw(StxdParsingException.CreateAbsenceOfAttribute(node.Name, "use-data-raam"));
			if(!useFavoriteRoamStarted)
				throw(StxdParsingException.CreateAbsenceOfAttribute(node.Name, "use-favorite-roam"));
			if(!isRssRoamStarted)
				throw(StxdParsingException.CreateAbsenceOfAttribute(node.Name, "is-rss-roam"));
			if(!isUserSettingRoamStarted)
				throw(StxdParsingException.CreateAbsenceOfAttribute(node.Name, "is-user-setting-roam"));
			#endregion			


			// Children are not interpreted here; text and comment nodes reach OnReadChildNode as
			// well.
			foreach( XmlNode childNode in node.ChildNodes )
			{
				switch( childNode.Name )
				{
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// 将DataRoam对象序列化为XmlNode对象
		/// </summary>
		/// <param name="doc">XML文档对象, XmlDocument对象</param>
		/// <param name="name">元素名称, 如果该参数为null或空串, 则使用父XML节点的名称</param>
		/// <returns>序列化对象, XmlElement对象</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, String name)
        {
			// A null or empty name falls back to data-roam.
			if (name == null || name.Length < 1)
				name = "data-roam";

			XmlElement node;
			// A fresh document gets the element as its root; with a supplied document the element
			// is returned unattached for the caller to append.
			if (doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else {
				node = doc.CreateElement(name);
			}

            // Each flag is turned into text by TypeConvert.ToString, while the readers use
            // Boolean.Parse, so output read back must be in a form Boolean.Parse accepts.
            DomHelper.AddAttribute(node, "use-data-raam", TypeConvert.ToString(_useDataRaam));
			DomHelper.AddAttribute(node, "use-favorite-roam", TypeConvert.ToString(_useFavoriteRoam));
			DomHelper.AddAttribute(node, "is-rss-roam", TypeConvert.ToString(_isRssRoam));
			DomHelper.AddAttribute(node, "is-user-setting-roam", TypeConvert.ToString(_isUserSettingRoam));

			
			return (node);
		}

		/// <summary>
		/// 从XmlReader对象读入一个DataRoam对象
		/// </summary>
		/// <param name="reader">XmlReader对象, XmlReader对象</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if( reader==null )
				throw new ArgumentNullException("reader");

			// Captured before the attribute moves; nodeName is also what the error messages below
			// report, since reader.Name changes to each attribute's name.
			Boolean isEmpty = reader.IsEmptyElement;
			String nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);
			Boolean useDataRaamStarted = false;
			Boolean useFavoriteRoamStarted = false;
			Boolean isRssRoamStarted = false;
			Boolean isUserSettingRoamStarted = false;

			#region Parse all attributes from node to data-roam
			while( reader.MoveToNextAttribute() )
			{
				try
				{
					switch( reader.Name )
					{
						case "use-data-raam":
							this._useDataRaam = Boolean.Parse(reader.Value);
							useDataRaamStarted = true;
							break;
						case "use-favorite-roam":
							this._useFavoriteRoam = Boolean.Parse(reader.Value);
							useFavoriteRoamStarted = true;
							break;
						case "is-rss-roam":
							this._isRssRoam = Boolean.Parse(reader.Value);
							isRssRoamStarted = true;
							break;
						case "is-user-setting-roam":
							this._isUserSettingRoam = Boolean.Parse(reader.Value);
							isUserSettingRoamStarted = true;
							break;
						default:
							OnReadAttribute(reader.Name, reader.Value, context);
							break;
					}
				}
				catch(Exception ex)
				{
					// reader.Name and reader.Value still refer to the attribute being parsed,
					// because the reader moves only at the loop head.
					throw(StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, ex));
				}
			}
			// The required-attribute check runs before the isEmpty test, so a self-closing
			// data-roam must still carry all four attributes.
			if(!useDataRaamStarted)
				throw(StxdParsingException.CreateAbsenceOfAttribute(nodeName, "use-data-raam"));
			if(!useFavoriteRoamStarted)
				throw(StxdParsingException.CreateAbsenceOfAttribute(nodeName, "use-favorite-roam"));
			if(!isRssRoamStarted)
				throw(StxdParsingException.CreateAbsenceOfAttribute(nodeName, "is-rss-roam"));
			if(!isUserSettingRoamStarted)
				throw(StxdParsingException.CreateAbsenceOfAttribute(nodeName, "is-user-setting-roam"));
			#endregion
			if( isEmpty )
			{
				OnAfterParse(context);
				return;
			}
			Boolean reserved = false;
			// reserved avoids a second Read after OnReadChildNode, which already leaves the reader
			// on the next node; the first end element reached is this element's own end tag.
			while( reserved || reader.Read() )
			{
				reserved = false;
				if( reader.NodeType==XmlNodeType.EndElement )
					break;
				if( reader.NodeType != XmlNodeType.Element )
					continue;

				switch( reader.Name )
				{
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
		/// 将DataRoam对象写入XmlWriter对象
		/// </summary>
		/// <param name="writer">XmlWriter对象, XmlWriter对象</param>
		/// <param name="name">元素名称, 如果该参数为null或空串, 则使用父XML节点的名称</param>
		public virtual void WriteTo(XmlWriter writer, String name)
		{
			if( writer==null )
				throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "data-roam";
			writer.WriteStartElement(name);

			#region Write all attributes of data-roam

			// The four flags are written in a fixed order before OnAppendAttributes, since
			// attributes must precede any child content.
			XmlWriterHelper.AddAttribute(writer, "use-data-raam", TypeConvert.ToString(_useDataRaam));
			XmlWriterHelper.AddAttribute(writer, "use-favorite-roam", TypeConvert.ToString(_useFavoriteRoam));
			XmlWriterHelper.AddAttribute(writer, "is-rss-roam", TypeConvert.ToString(_isRssRoam));
			XmlWriterHelper.AddAttribute(writer, "is-user-setting-roam", TypeConvert.ToString(_isUserSettingRoam));

			#endregion			

			OnAppendAttributes(writer);





			// data-roam has no built-in children, so only this hook adds content between the start
			// and end tags.
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// 创建 XML 格式的数据漫游。
		/// </summary>
		public override string ToString()
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
			// A null name yields a data-roam element; Close flushes the writer into the buffer.
			WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}

		/// <summary>
		/// 给派生类一个机会来准备解析data-roam元素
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
			// Skips the unknown child with its subtree and leaves the reader on the next node, as
			// ReadFrom expects when it sets reserved.
			reader.Skip();
		}

		/// <summary>
		/// 给派生类一个机会来解析完data-roam元素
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

    /// <summary>
    /// Configuration/data-roam 元素
    /// </summary>
    [Serializable]
	public	class DataRoam:DataRoamBase
	{
		/// <summary>
		/// 用缺省构造函数构造一个DataRoam对象
		/// </summary>
		public DataRoam(): base()
		{
		}

		/// <summary>
		/// 用指定的XML文档对象构造一个DataRoam对象
		/// </summary>
		/// <param name="document">XML文档对象</param>
		public DataRoam(IXmlDocument document) : base(document)
		{
		}

		/// <summary>
		/// 用指定的XML文档对象和父节点对象构造一个DataRoam对象
		/// </summary>
		/// <param name="document">XML文档对象, XmlDocument对象</param>
		/// <param name="parent">父节点对象, XmlNode对象</param>
		public DataRoam(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
