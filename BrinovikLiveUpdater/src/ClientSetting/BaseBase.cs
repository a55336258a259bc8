/*
 * Holds four string settings of one XML element and converts them to and from XML in two ways:
 * FromXmlNode and ToXmlNode work on an XmlDocument tree, while ReadFrom and WriteTo stream through
 * XmlReader and XmlWriter. Both readers follow one order: OnBeforeParse, each attribute (unknown
 * ones go to OnReadAttribute), a check that all four attributes were present, each child through
 * OnReadChildNode, then OnAfterParse. A Hashtable made for each parse, seeded with the element
 * name under "_NodeName", is passed to every hook so a subclass can carry state between them.
 * Document and Parent are only stored and returned here.
 */
using System;
using Kumaraji.Xml.Stxd;
using System.Xml;
using System.Collections;
using System.Text;

namespace Brinovik.LiveUpdater.ClientSetting
{
	/// <summary>
	/// 基本配置
	/// </summary>
	[Serializable()]
	public abstract class BaseBase: IXmlNode
	{
		#region Fields
		/// <summary>
		/// _document and _parent are filled only by the constructors or their properties; no parse
		/// or write method in this class reads them.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// The four setting fields stay null until a setter or a parse assigns them; each parse
		/// overwrites them from the matching attribute.
		/// </summary>
		private string _configServer = null;
		private string _provinceCode = null;
		private string _version = null;
		private string _editionType = null;
		#endregion

		#region Properties
		/// <summary>
		/// 配置文档。
		/// </summary>
		public virtual IXmlDocument Document
		{
			get
			{
				return _document;
			}
			set
			{
				_document = value;
			}
		}

		/// <summary>
		/// 父节点（配置文档根节点的父节点为<c>null</c>）。
		/// </summary>
		public virtual IXmlNode Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}


		/// <summary>
		/// 版本服务器地址（冲浪客户端版）
		/// </summary>		
		public string ConfigServer
		{
			get
			{
				return _configServer;
			}
			set
			{
				_configServer = value;
			}
		}

		/// <summary>
		/// 省份（冲浪客户端版）
		/// </summary>		
		public string ProvinceCode
		{
			get
			{
				return _provinceCode;
			}
			set
			{
				_provinceCode = value;
			}
		}

		/// <summary>
		/// 版本号（冲浪客户端版）
		/// </summary>		
		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}

		/// <summary>
		/// 版本类型（冲浪客户端版）
		/// </summary>		
		public string EditionType
		{
			get
			{
				return _editionType;
			}
			set
			{
				_editionType = value;
			}
		}

		#endregion

		#region Constructors
		/// <summary>
		/// 创建节点。
		/// </summary>
		public BaseBase()
		{
		}

		/// <summary>
		/// 创建节点。
		/// </summary>
		/// <param name="document">配置文档。</param>
		public BaseBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// 创建节点。
		/// </summary>
		/// <param name="document">配置文档。</param>
		/// <param name="parent">父节点（配置文档根节点的父节点为<c>null</c>）。</param>
		public BaseBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region IXmlNode 成员

		/// <summary>
		/// 从 &lt;xml-node&gt; 节点读取配置数据。
		/// </summary>
		/// <param name="node">&lt;xml-node&gt;节点。</param>
		/// <exception cref="ArgumentNullException">参数 <paramref name="node"/> 为空。</exception>
		/// <exception cref="StxdParsingException">配置文档格式不合法。</exception>
		public virtual void FromXmlNode(XmlNode node)
		{
			// Checked first, so a null node fails before any hook runs or any field changes.
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			// A new context per call keeps state a subclass stores in one parse out of the next;
			// "_NodeName" is set before OnBeforeParse so that hook already knows which element is
			// being read.
			Hashtable __context = new Hashtable();
			__context["_NodeName"] = node.Name;
			this.OnBeforeParse(__context);

			// Each flag records whether its attribute was seen, because the fields alone cannot
			// tell an absent attribute from one holding an earlier value.
			bool __hasConfigServerAttrib = false;
			bool __hasProvinceCodeAttrib = false;
			bool __hasVersionAttrib = false;
			bool __hasEditionTypeAttrib = false;

			// 读出节点所有属性
			foreach (XmlAttribute attribute in node.Attributes)
			{
				// 读出每个属性，对结果进行合法性检查

				switch (attribute.Name)
				{
					case "config-server": //configServer
						this._configServer = attribute.Value;

						__hasConfigServerAttrib = true;
						break;

					case "province-code": //provinceCode
						this._provinceCode = attribute.Value;

						__hasProvinceCodeAttrib = true;
						break;

					case "version": //version
						this._version = attribute.Value;

						__hasVersionAttrib = true;
						break;

					case "edition-type": //editionType
						this._editionType = attribute.Value;

						__hasEditionTypeAttrib = true;
						break;

					// Any attribute other than the four reaches the hook with its raw value; the
					// base hook ignores it, so unknown attributes are accepted without error.
					default: // 通过 OnReadAttribute() 扩充解析
						this.OnReadAttribute(attribute.Name, attribute.Value, __context);
						break;
				}
			}

			// Presence is checked only after all attributes are read, in the order config-server,
			// province-code, version, edition-type; when several are missing only the first in
			// that order is reported, and fields already assigned keep their new values.
			if (!__hasConfigServerAttrib)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "config-server");
			}
			if (!__hasProvinceCodeAttrib)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "province-code");
			}
			if (!__hasVersionAttrib)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "version");
			}
			if (!__hasEditionTypeAttrib)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "edition-type");
			}

			// Every child node, including text, whitespace and comments, is handed to
			// OnReadChildNode(XmlNode); the base hook ignores them all.
			foreach (XmlNode subNode in node.ChildNodes)
			{
				switch (subNode.Name)
				{
					default: // 通过 OnReadChildNode() 扩充解析
						this.OnReadChildNode(subNode, __context);
						break;
				}
			}

			// Reached only when all four attributes were present; a throw above skips it.
			this.OnAfterParse(__context);
		}

		/// <summary>
		/// 把节点内容转换为 XML 节点。
		/// </summary>
		/// <param name="doc">需要创建的节点属于的文档（若为空，则新建文档）。</param>
		/// <param name="name">节点名称（若为空，则按照类型选取合适的默认名称）。</param>
		/// <returns>转换后的 XML 节点。</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "base", the same default WriteTo uses.
			if (name == null || name.Length < 1)
			{
				name = "base";
			}

			XmlElement __node;
			// With no document a new one is made and the element becomes its root; with a document
			// given, the element is only created in it and the caller must append it where it
			// belongs.
			if (doc == null)
			{
				doc = new XmlDocument();
				__node = doc.CreateElement(name);
				doc.AppendChild(__node);
			}
			else
			{
				__node = doc.CreateElement(name);
			}

			// Only the four settings are written; OnAppendAttributes and OnAppendChildNodes are
			// not called here, so what a subclass adds appears only in WriteTo output.
			DomHelper.AddAttribute(__node, "config-server", TypeConvert.ToString(this._configServer));
			DomHelper.AddAttribute(__node, "province-code", TypeConvert.ToString(this._provinceCode));
			DomHelper.AddAttribute(__node, "version", TypeConvert.ToString(this._version));
			DomHelper.AddAttribute(__node, "edition-type", TypeConvert.ToString(this._editionType));

			return __node;
		}

		/// <summary>
		/// 从指定 <paramref name="reader"/> 读取配置。
		/// </summary>
		/// <param name="reader">需要读取的 <see cref="XmlReader"/>。</param>
		/// <exception cref="ArgumentNullException">参数 <paramref name="reader"/> 为空。</exception>
		/// <exception cref="StxdParsingException">配置文档格式不合法。</exception>
		public virtual void ReadFrom(XmlReader reader)
		{
			// The reader must stand on the element's start tag when this is called.
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Both are taken before MoveToNextAttribute, which moves the reader onto attribute
			// nodes where Name becomes the attribute's name and IsEmptyElement no longer describes
			// the element.
			bool __isEmptyElement = reader.IsEmptyElement;
			string __nodeName = reader.Name;

            Hashtable __context = new Hashtable();
			__context["_NodeName"] = __nodeName;
			this.OnBeforeParse(__context);

			bool __hasConfigServerAttrib = false;
			bool __hasProvinceCodeAttrib = false;
			bool __hasVersionAttrib = false;
			bool __hasEditionTypeAttrib = false;

			// 读出节点所有属性
			while (reader.MoveToNextAttribute())
			{
				// 读出每个属性，对结果进行合法性检查

				switch (reader.Name)
				{
					case "config-server": //configServer
						this._configServer = reader.Value;

						__hasConfigServerAttrib = true;
						break;

					case "province-code": //provinceCode
						this._provinceCode = reader.Value;

						__hasProvinceCodeAttrib = true;
						break;

					case "version": //version
						this._version = reader.Value;

						__hasVersionAttrib = true;
						break;

					case "edition-type": //editionType
						this._editionType = reader.Value;

						__hasEditionTypeAttrib = true;
						break;

					default: // 通过 OnReadAttribute() 扩充解析
						this.OnReadAttribute(reader.Name, reader.Value, __context);
						break;
				}
			}

			// Same order as in FromXmlNode, with the element name taken from the value saved
			// before the attributes were walked.
			if (!__hasConfigServerAttrib)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(__nodeName, "config-server");
			}
			if (!__hasProvinceCodeAttrib)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(__nodeName, "province-code");
			}
			if (!__hasVersionAttrib)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(__nodeName, "version");
			}
			if (!__hasEditionTypeAttrib)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(__nodeName, "edition-type");
			}

			// A self-closing element such as <base .../> has no content; calling Read() here would
			// step past it into the parent's nodes.
			if (__isEmptyElement)
			{
				this.OnAfterParse(__context);

				return;
			}

			bool __bypassReadNext = false;
			// The first pass calls Read() to leave the attribute nodes; after a child is handled
			// the reader already stands on the next node, so the flag suppresses one Read() to
			// avoid stepping over a sibling.
			while (__bypassReadNext || reader.Read())
			{
				__bypassReadNext = false;

				// Each child element is consumed whole by the hook, so the first end tag met here
				// is this element's own; the loop stops on it and leaves the reader there.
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
					default: // 通过 OnReadChildNode() 扩充解析
						// An override must leave the reader just past the child's end tag, as
						// Skip() does, since the loop examines the next node without calling
						// Read().
						this.OnReadChildNode(reader, __context);

						// <?xml version="1.0" encoding="utf-8"?>
						// <T>
						//   <T1></T1>
						//   <T2>123</T2>
						// </T>
						//
						// 移动完 <T1> 节点后，并没有读过 <T2> 的开始标签，
						// 而是直接处理了 </T2> 结束标签，因此不可以再次
						// 执行 Read() 方法，以免读过配置文档结尾。
						// __bypassReadNext 用来提示不需要读下一个节点。
						//
						__bypassReadNext = true;
						break;
				}
			}

			this.OnAfterParse(__context);
		}

		/// <summary>
		/// 把本节点内容写为 XML 文本并添加到 <paramref name="writer"/>。
		/// </summary>
		/// <param name="writer"><see cref="XmlWriter"/>。</param>
		/// <exception cref="ArgumentNullException">参数 <paramref name="writer"/> 为空。</exception>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			// A null or empty name falls back to "base", matching ToXmlNode.
			if (name == null || name.Length < 1)
			{
				name = "base";
			}
            writer.WriteStartElement(name);

			// The fixed attributes go out first, and OnAppendAttributes runs before
			// OnAppendChildNodes because XmlWriter accepts attributes only until the element's
			// first content is written.
			XmlWriterHelper.AddAttribute(writer, "config-server", TypeConvert.ToString(this._configServer));
			XmlWriterHelper.AddAttribute(writer, "province-code", TypeConvert.ToString(this._provinceCode));
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(this._version));
			XmlWriterHelper.AddAttribute(writer, "edition-type", TypeConvert.ToString(this._editionType));

			this.OnAppendAttributes(writer);

			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// 输出XML文件
		/// </summary>
		/// <returns>XML字符(也就是转换后的文本文件)</returns>
		public override string ToString()
		{
			// Serializes through WriteTo with the default "base" name, no indentation and no XML
			// declaration, giving a single line such as <base config-server="..."
			// province-code="..." version="..." edition-type="..." />.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			// Close flushes the writer into the StringBuilder; reading it earlier could return
			// incomplete text.
			writer.Close();
			return sb.ToString();
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// 开始解析一般节点的时候触发。
		/// </summary>
		/// <param name="context">解析上下文。</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// 读取节点属性的时候触发。
		/// </summary>
		/// <param name="name">属性名称。</param>
		/// <param name="value">属性值。</param>
		/// <param name="context">解析上下文。</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		/// <summary>
		/// 读取节点子节点（基于 <see cref="XmlNode"/> 和 <see cref="XmlDocument"/>）的时候触发。
		/// </summary>
		/// <param name="node">&lt;xml-node&gt;节点。</param>
		/// <exception cref="StxdParsingException">子节点格式不合法。</exception>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// 读取节点子节点（基于 <see cref="XmlReader"/>）的时候触发。
		/// </summary>
		/// <param name="reader"><see cref="XmlReader"/>。</param>
		/// <param name="context">解析上下文。</param>
		/// <exception cref="StxdParsingException">子节点格式不合法。</exception>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip moves past the whole child, start tag through end tag, leaving the reader on
			// the following node as ReadFrom's loop expects.
			reader.Skip();
		}

		/// <summary>
		/// 一般节点解析结束以后触发。
		/// </summary>
		/// <param name="context">解析上下文。</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		/// <summary>
		/// 构造输出配置文档的时候调用，用以添加属性。
		/// </summary>
		/// <param name="writer">配置文档中的 &lt;xml-node&gt; 节点。</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// 构造输出配置文档的时候调用，用以添加子节点。
		/// </summary>
		/// <param name="writer">配置文档中的 &lt;xml-node&gt; 节点。</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}
		#endregion
	}
}
