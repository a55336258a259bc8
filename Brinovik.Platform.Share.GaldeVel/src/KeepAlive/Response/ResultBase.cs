/*
 * Maps a keep-alive response element, named result by default, onto an object with a code
 * attribute and up to three optional children: SystemConfig, InfoPushingService and
 * FuncPushingService. FromXmlNode walks a DOM node and ReadFrom walks a forward-only XmlReader.
 * Both fill the fields, create each recognised child with this object's document and this object
 * as parent, and hand the child its subtree. The Load and LoadXml overloads only prepare an
 * XmlTextReader and call ReadFrom. ToXmlNode and WriteTo write the code and the non-null children
 * in a fixed order, and protected hooks let subclasses add parse steps, attributes and children.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	/// <summary>心跳包响应信息</summary>
	[Serializable()]
	public abstract class ResultBase : IXmlDocument, IXmlNode
	{
		#region 变量

		/// <summary>
		/// When the object is built by the parameterless constructor, this is the object itself, so
		/// it serves as the document for all three children.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// Raw text of the code attribute, never converted. It is null if the attribute is absent.
		/// </summary>
		private string _code = null;
		/// <summary>平台配置</summary>
		private SystemConfig _systemConfig;
		/// <summary>推送</summary>
		private InfoPushingService _infoPushingService;
		/// <summary>可用功能的推送开关</summary>
		private FuncPushingService _funcPushingService;

		#endregion 变量

		#region 属性

		/// <summary>All的文档</summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		/// <summary>父节点</summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>系统响应时返回的代码[和系统重启时的代码有区分]</summary>
		public string Code
		{
			get { return _code; }
			set { _code = value; }
		}

		/// <summary>平台配置</summary>
		public SystemConfig SystemConfig
		{
			get { return _systemConfig; }
			set { _systemConfig = value; }
		}

		/// <summary>推送</summary>
		public InfoPushingService InfoPushingService
		{
			get { return _infoPushingService; }
			set { _infoPushingService = value; }
		}

		/// <summary>可用功能的推送开关</summary>
		public FuncPushingService FuncPushingService
		{
			get { return _funcPushingService; }
			set { _funcPushingService = value; }
		}

		#endregion 属性

		#region 构造

		/// <summary>缺省构造。需要注意的是此构造会设置当前类实例为与此对象关联的文档对象。</summary>
		public ResultBase()
		{
			// 缺省情况下，当前类对象为文档对象
			_document = this;
		}

		/// <summary>文档对象构造</summary>
		public ResultBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>文档对象和父对象构造</summary>
		public ResultBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#endregion 构造

		#region 主要方法

		/// <summary>从XmlNode(System.Xml.XmlNode)读取数据</summary>
		/// <param name="node">XmlNode(System.Xml.XmlNode)</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			// Only element nodes work here, since Attributes is null for other node kinds.
			if (node == null) throw new ArgumentNullException("node");
			Hashtable _context_ = new Hashtable();
			// The context starts with the element name under _NodeName. It is the only state
			// shared by OnBeforeParse, OnReadAttribute, OnReadChildNode and OnAfterParse during
			// this call.
			_context_["_NodeName"] = node.Name;
			OnBeforeParse(_context_);
			foreach (XmlAttribute attr in node.Attributes)
			{
				string _name_ = attr.Name;
				switch (_name_)
				{
					// The continue applies to the foreach, not the switch, so it moves on to the
					// next attribute.
					case XmlNodeAttr.Code: _code = attr.Value; continue;
					default: OnReadAttribute(attr.Name, attr.Value, _context_); continue;
				}
			}
			// Children may appear in any order. Each one is dispatched by its exact,
			// case-sensitive name.
			foreach (XmlNode _childNode_ in node.ChildNodes)
			{
				string _name_ = _childNode_.Name;
				switch (_name_)
				{
					case XmlNodeName.SystemConfig:
						// A repeated element creates a new object each time, so the last
						// SystemConfig in the input wins. The same holds for the two pushing
						// services.
						_systemConfig = new SystemConfig(_document, this);
						_systemConfig.FromXmlNode(_childNode_);
						continue;
					case XmlNodeName.InfoPushingService:
						_infoPushingService = new InfoPushingService(_document, this);
						_infoPushingService.FromXmlNode(_childNode_);
						continue;
					case XmlNodeName.FuncPushingService:
						_funcPushingService = new FuncPushingService(_document, this);
						_funcPushingService.FromXmlNode(_childNode_);
						continue;
					// Text and whitespace nodes, as well as unknown elements, reach this hook and
					// are ignored by default.
					default: OnReadChildNode(_childNode_, _context_); continue;
				}
			}
			OnAfterParse(_context_);
		}

		/// <summary>至XmlNode(System.Xml.XmlNode)</summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1) name = XmlNodeName.Result;
			XmlElement e;
			// Without a document, one is created and the element becomes its root. With one, the
			// element is returned unattached and the caller must append it.
			if (doc == null)
			{
				doc = new XmlDocument();
				e = doc.CreateElement(name);
				doc.AppendChild(e);
			}
			else e = doc.CreateElement(name);
			DomHelper.AddAttribute(e, XmlNodeAttr.Code, TypeConvert.ToString(_code));
			// Children are written in the order SystemConfig, InfoPushingService,
			// FuncPushingService, whatever order they had in the input. Null children are left
			// out.
			if (_systemConfig != null) e.AppendChild(_systemConfig.ToXmlNode(doc, XmlNodeName.SystemConfig));
			if (_infoPushingService != null) e.AppendChild(_infoPushingService.ToXmlNode(doc, XmlNodeName.InfoPushingService));
			if (_funcPushingService != null) e.AppendChild(_funcPushingService.ToXmlNode(doc, XmlNodeName.FuncPushingService));
			return e;
		}

		/// <summary>把此对象转换为XmlDocument对象</summary>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// A null name means the root element is written as result.
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}

		/// <summary>从XmlReader读取数据</summary>
		/// <param name="reader">XmlReader</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			// Taken before MoveToNextAttribute, because after that the reader is on an attribute
			// node and IsEmptyElement would read false.
			bool _isEmptyElement_ = reader.IsEmptyElement;
			string _name_ = reader.Name;
			Hashtable _context_ = new Hashtable();
			_context_["_NodeName"] = _name_;
			OnBeforeParse(_context_);
			while (reader.MoveToNextAttribute())
			{
				_name_ = reader.Name;
				switch (_name_)
				{
					case XmlNodeAttr.Code: _code = reader.Value; continue;
					default: OnReadAttribute(reader.Name, reader.Value, _context_); continue;
				}
			}
			// For a self-closing element, no child loop runs and the caller's next Read moves past
			// the element.
			if (_isEmptyElement_) OnAfterParse(_context_);
			else
			{
				bool _skipRead_ = false;
				// Trace for an unknown element followed by a SystemConfig element: Read lands on
				// the unknown element. The hook skips it and stops on SystemConfig. The flag
				// bypasses Read, so SystemConfig is dispatched. Its ReadFrom stops on its end tag,
				// which the next Read passes.
				while (_skipRead_ || reader.Read())
				{
					_skipRead_ = false;
					// Only this element's own end tag is seen here, because nested end tags are
					// consumed by child ReadFrom calls or by the hook's Skip.
					if (reader.NodeType == XmlNodeType.EndElement) break;
					// Whitespace, text and comments between children are passed over.
					if (reader.NodeType != XmlNodeType.Element) continue;
					_name_ = reader.Name;
					switch (_name_)
					{
						case XmlNodeName.SystemConfig:
							_systemConfig = new SystemConfig(_document, this);
							_systemConfig.ReadFrom(reader);
							continue;
						case XmlNodeName.InfoPushingService:
							_infoPushingService = new InfoPushingService(_document, this);
							_infoPushingService.ReadFrom(reader);
							continue;
						case XmlNodeName.FuncPushingService:
							_funcPushingService = new FuncPushingService(_document, this);
							_funcPushingService.ReadFrom(reader);
							continue;
						default: OnReadChildNode(reader, _context_); _skipRead_ = true; continue;
					}
				}
				OnAfterParse(_context_);
			}
		}

		/// <summary>写入XmlWriter</summary>
		/// <param name="writer">XmlWriter</param>
		/// <param name="name">此节点将被写入的名称</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = XmlNodeName.Result;
			writer.WriteStartElement(name);
			// The code attribute and the hook attributes must come before the children, because an
			// XmlWriter throws if an attribute is written after element content.
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttr.Code, TypeConvert.ToString(_code));
			OnAppendAttributes(writer);
			if (_systemConfig != null) _systemConfig.WriteTo(writer, XmlNodeName.SystemConfig);
			if (_infoPushingService != null) _infoPushingService.WriteTo(writer, XmlNodeName.InfoPushingService);
			if (_funcPushingService != null) _funcPushingService.WriteTo(writer, XmlNodeName.FuncPushingService);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		/// <summary>从流加载数据</summary>
		/// <param name="stream">流</param>
		public virtual void Load(System.IO.Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// With no resolver, external DTDs and entities in the input are not loaded.
			reader.XmlResolver = null;
			// Skips the declaration, whitespace and comments to land on the root element that
			// ReadFrom expects.
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>从XML文件加载数据</summary>
		/// <param name="fileName">包含XML数据的文件名称</param>
		public virtual void Load(string fileName)
		{
			// Opens a read-only, read-sharing stream with a 1,048,576-byte buffer. The using block
			// disposes it even if reading throws.
			using (System.IO.FileStream fs = new System.IO.FileStream(fileName,
				System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read,
				/*记忆体使用量, 影响读取速度*/ 1024 * 1024))
			{
				XmlTextReader reader = new XmlTextReader(fs);
				try
				{
					reader.XmlResolver = null;
					reader.MoveToContent();
					ReadFrom(reader);
				}
				finally
				{
					// Closing the reader also releases the stream. Disposing the stream again at
					// the end of the using block has no further effect.
					reader.Close();
				}
			}
		}

		/// <summary>从TextReader装入XML文档节点</summary>
		/// <param name="txtReader">TextReader</param>
		public virtual void Load(System.IO.TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>从XML字符串加载数据</summary>
		/// <param name="xml">XML字符串</param>
		public virtual void LoadXml(string xml)
		{
			XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>把此对象转换为字符串</summary>
		public override string ToString()
		{
			// Produces single-line output without a declaration, starting at the result element.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			// Close flushes buffered output into sb, so it must run before sb.ToString.
			writer.Close();
			return sb.ToString();
		}

		#endregion 主要方法

		#region 扩充

		/// <summary>在读取所有XML子节点之前触发，以便你执行一定的操作。一般情况下建议重写它，而不是FromXmlNode或ReadFrom。</summary>
		/// <param name="context">此方法执行周期内的上下文容器，一般用于在读取节点时传递自定义对象。</param>
		protected virtual void OnBeforeParse(Hashtable context) {}

		/// <summary>当读取属性是触发，以便你可以重写默认的处理过程，事实上已经被扩充属性替代。</summary>
		/// <param name="name">属性名</param>
		/// <param name="value">属性值</param>
		/// <param name="context">此方法执行周期内的上下文容器，一般用于在读取节点时传递自定义对象。</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context) {}

		/// <summary>当读取到一个XML子节点时触发。你可以做一些初始化操作。如果重写了此方法，则全权有你处理XML节点的读取，每次读取之后，你都需要移到下一个相邻的节点。</summary>
		/// <param name="node">XML子节点</param>
		/// <param name="context">此方法执行周期内的上下文容器，一般用于在读取节点时传递自定义对象。</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {}

		/// <summary>当读取到一个XML子节点时触发。你可以做一些初始化操作。如果重写了此方法，则读取操作全交由你去处理，每次读取之后，你都需要移到下一个相邻的节点。并且不能再次读取触发此事件的节点内容。</summary>
		/// <param name="reader">XmlReader</param>
		/// <param name="context">此方法执行周期内的上下文容器，一般用于在读取节点时传递自定义对象。</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip jumps over the current element and all its descendants to the next node.
			// ReadFrom relies on this when it sets its skip flag.
			reader.Skip();
		}

		/// <summary>在读取所有XML子节点之后别触发，以便你能执行特定的操作。</summary>
		/// <param name="context">此方法执行周期内的上下文容器，一般用于在读取节点时传递自定义对象。</param>
		protected virtual void OnAfterParse(Hashtable context) {}

		/// <summary>追加XML属性节点时触发</summary>
		protected virtual void OnAppendAttributes(XmlWriter writer) { }

		/// <summary>追加XML子节点时触发</summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer) { }

		#endregion
	}
}
