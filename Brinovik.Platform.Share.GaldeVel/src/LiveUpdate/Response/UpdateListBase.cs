/*
 * Maps an update-list element to up to five optional child objects: ClientUpdate, Patch, Plugin,
 * Skin and Software. It can be filled from a DOM node through FromXmlNode or from a streaming
 * reader through ReadFrom. It can be written out as a DOM element through ToXmlNode or to an
 * XmlWriter through WriteTo, and ToString builds on WriteTo. Each child created while parsing
 * receives this object's Document and this object as its Parent. Subclasses extend parsing and
 * writing through the protected On* hooks, which receive one shared context table per parse.
 */
namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response
{
	using System.Collections;
	using System.IO;
	using System.Xml;

	using Kumaraji.Xml.Stxd;

	using Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request;

	/// <summary>
	/// UpdateList - 'request' or 'response' base class.
	/// </summary>
	[System.Serializable]
	public abstract class UpdateListBase : IXmlNode
	{
		#region 字段

		/// <summary>
		/// Passed to every child created during parsing; it stays null when the parameterless
		/// constructor is used.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;

		/// <summary>
		/// Each slot holds at most one object, so a repeated element in the input replaces the
		/// earlier one and the last occurrence wins.
		/// </summary>
		private ClientUpdate _clientUpdate = null;
		private Patch _patch = null;
		private Plugin _plugin = null;
		private Skin _skin = null;
		private Software _software = null;

		#endregion

		#region 构造函数

		/// <summary>
		/// Leaves both Document and Parent null, and that null Document is then passed on to the
		/// children.
		/// </summary>
		public UpdateListBase()
		{}

		public UpdateListBase(IXmlDocument document)
		{
			_document = document;
		}

		public UpdateListBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region IXmlNode 成员

		#region 内部自动管理的属性

		// 这些属性在构造函数中由内部自动管理,
		public virtual IXmlDocument Document
		{
			get { return this._document; }
			set { this._document = value; }
		}

		public virtual IXmlNode Parent
		{
			get { return this._parent; }
			set { this._parent = value; }
		}
		#endregion

		/// <summary>
		/// 将当前节点从 Xml 节点中读取数据初始化
		/// </summary>
		/// <param name="node"></param>
		public virtual void FromXmlNode(XmlNode node)
		{
			// 这个节点 null 是无效的
			if (node == null) throw new System.ArgumentNullException("node");

			// 上下文变量初始化为 Hashtable 字典
			Hashtable context = new Hashtable();

			// 将节点的名称推入上下文变量
			context["_NodeName"] = node.Name;

			// Do something before parse says oh...
			OnBeforeParse(context);

			// Read all attributes
			foreach (XmlAttribute attr in node.Attributes)
				this.OnReadAttribute(attr.Name, attr.Value, context);

			// Read child nodes
			foreach (XmlNode child in node.ChildNodes)
			{
				// Matching is exact and case-sensitive, so "Patch" goes to the default branch.
				// Text, whitespace and comment nodes, whose names such as "#text" never match,
				// also land there.
				switch (child.Name)
				{
					case "client-update":
						_clientUpdate = new ClientUpdate(this._document, this);
						_clientUpdate.FromXmlNode(child);
						break;

					case "patch":
						_patch = new Patch(this._document, this);
						_patch.FromXmlNode(child);
						break;

					case "plugin":
						_plugin = new Plugin(this._document, this);
						_plugin.FromXmlNode(child);
						break;

					case "skin":
						_skin = new Skin(this._document, this);
						_skin.FromXmlNode(child);
						break;

					case "software":
						_software = new Software(this._document, this);
						_software.FromXmlNode(child);
						break;

					default:
						this.OnReadChildNode(child, context);
						break;
				}
			}

			// after parse over.
			this.OnAfterParse(context);
		}

		/// <summary>
		/// 将当前节点写入到一个 Xml 节点中
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "update-list".
			if (null == name || name.Length < 1) name = "update-list";
			XmlElement node;

			// 如果没有使用已有的 XmlDocument 对象
			if (doc == null)
			{
				// With no document given, a new one is made and the element becomes its root, so
				// the returned node is already attached. With a document given, the node is
				// created but left for the caller to append.
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
				node = doc.CreateElement(name);

			// Children come out in a fixed order whatever the input order was, and null slots
			// produce nothing. This path calls no OnAppend hooks, so anything a subclass writes
			// there appears only in WriteTo output.
			if (_clientUpdate != null) node.AppendChild(_clientUpdate.ToXmlNode(doc, "client-update"));
			if (_patch != null) node.AppendChild(_patch.ToXmlNode(doc, "patch"));
			if (_plugin != null) node.AppendChild(_plugin.ToXmlNode(doc, "plugin"));
			if (_skin != null) node.AppendChild(_skin.ToXmlNode(doc, "skin"));
			if (_software != null) node.AppendChild(_software.ToXmlNode(doc, "software"));

			return node;
		}
		#endregion // IXmlNode 成员

		#region 解析 Xml 的方法

		/// <summary>
		/// 从一个 XmlReader 读入当前节点的信息
		/// </summary>
		/// <param name="reader"></param>
		public virtual void ReadFrom(XmlReader reader)
		{
			// Validate null reference
			if (reader == null) throw new System.ArgumentNullException("reader");
		
			// 如果读取器当前节点位于空元素节点,IsEmptyElement 属性返回 true.
			// 注意这个判断放在这里而不是在循环里面,这样的目的是提高效率,避免在循环中不同的特定情况下多次调用相同的方法,不过就牺性代码逻辑的清晰性.
			// 另外不用担心 reader.IsEmptyElement 会导致对空元素之下的子节点进行处理,因为 
			//	Indicates whether the current node can have a value. 
			// 通过调用 XmlReader::IsStartElement 方法可以在读取器处于 Element 节点时初始化.
			bool isEmptyElement = reader.IsEmptyElement;

			// 取得当前节点名称
			string nodeName = reader.Name;

			// 创建一个新的上下文字典 context 以便传送给基类的虚方法.
			Hashtable context = new Hashtable();

			// 将当前节点名称放到 context 中
			context["_NodeName"] = nodeName;

			// Do something before parse says oh...
			OnBeforeParse(context);

			// Read all attributes
			while (reader.MoveToNextAttribute())
				this.OnReadAttribute(reader.Name, reader.Value, context);

			// 只有当前节点不是自身的子节点的时候才进行循环
			// 对 IsStartElement 方法的测试表明在空元素的情况下返回值是 false.
			// 因此可以使用 reader.IsStartElement 来测试图并省略 reader.IsEmptyElement 的判断.
			if (isEmptyElement)
			{
				// 如果是空元素则直接调用处理函数返回.
				OnAfterParse(context);
				// Returns without advancing the reader, so a parent's next Read moves it past this
				// element.
				return; 
			}

			// The default hook calls Skip, which already leaves the reader on the node after the
			// skipped element. For example, in <update-list><x/><patch/></update-list>, Skip on x
			// lands on patch, and needRead lets the loop handle patch without calling Read and
			// jumping over it.
			bool needRead = false;
			while ( needRead || reader.Read() )
			{
				needRead = false;

				#region 跳出循环判断

				// 在此读取器即便读取增量实际上没有发生任何动作表明是在当前节点的最后面,退出.
				// 在此读取器的增量动作以后的指向是另一个顶级节点,退出.
				if (XmlNodeType.EndElement == reader.NodeType)
				{
					// Stops on the first end tag seen at this level and leaves the reader on it.
					// This relies on each child's ReadFrom stopping at its own end.
					break;
				}
				#endregion

				// 如果不是处于 Element 则继续.
				if (XmlNodeType.Element != reader.NodeType) continue;
				
				// 在这里,reader 所在元素必然是当前节点的子元素
				switch (reader.Name)
				{
					// needRead stays false after a known child, so the next Read moves past
					// wherever that child's ReadFrom left the reader.
					case "client-update":
					  _clientUpdate = new ClientUpdate(this._document, this);
					  _clientUpdate.ReadFrom(reader);
					  break;
					case "patch":
					  _patch = new Patch(this._document, this);
					  _patch.ReadFrom(reader);
					  break;
					case "plugin":
					  _plugin = new Plugin(this._document, this);
					  _plugin.ReadFrom(reader);
					  break;
					case "skin":
					  _skin = new Skin(this._document, this);
					  _skin.ReadFrom(reader);
					  break;
					case "software":
					  _software = new Software(this._document, this);
					  _software.ReadFrom(reader);
					  break;
					default:
						this.OnReadChildNode(reader, context);
						needRead = true;
						break;
				}
			}

			// after parse over.
			this.OnAfterParse(context);
		}

		/// <summary>
		/// 将当前节点中的信息写入到一个 XmlWriter 中
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="name"></param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			// 不能使用 null 引用
			if (writer == null) throw new System.ArgumentNullException("writer");
			// Same fallback name as ToXmlNode, so both output paths use the same default element.
			if (null == name || name.Length < 1) name = "update-list";

			// 新建一个节点元素来表示当前节点的信息
			writer.WriteStartElement(name);

			// Runs right after the start tag, because XmlWriter accepts attributes only before any
			// child content.
			this.OnAppendAttributes(writer);

			if (_clientUpdate != null) _clientUpdate.WriteTo(writer, "client-update");
			if (_patch != null) _patch.WriteTo(writer, "patch");
			if (_plugin != null) _plugin.WriteTo(writer, "plugin");
			if (_skin != null) _skin.WriteTo(writer, "skin");
			if (_software != null) _software.WriteTo(writer, "software");

			// Any extra children a subclass adds are written after the five known ones.
			this.OnAppendChildNodes(writer);

			// 最后,关闭当前节点元素
			writer.WriteEndElement();
		}
		/// <summary>
		/// 返回包含对象成员值的 Xml 格式字符串
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Produces compact output with no XML declaration. With every slot null, the result is
			// "<update-list />".
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);

			this.WriteTo(writer, null);
			// Close flushes buffered output into sb, so sb is complete only after this call.
			writer.Close();
			return sb.ToString();
		}

		#endregion

		#region 内部读取数据相关的方法
		/// <summary>
		/// The same context table, holding "_NodeName", is passed to every hook of one parse, so a
		/// subclass can carry state from here to OnAfterParse.
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{}

		/// <summary>
		/// Receives every attribute, namespace declarations included, because this class recognises
		/// none.
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{}

		/// <summary>
		/// Does nothing by default, so unknown elements and text nodes in the DOM path are silently
		/// dropped.
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{}

		/// <summary>
		/// An override must move the reader past the current element. ReadFrom will not call Read
		/// afterwards, so leaving the reader in place would process the same element forever.
		/// </summary>
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, Hashtable context)
		{
			// 跳过子节点.
			reader.Skip();
		}

		/// <summary>
		/// Called on both the empty-element path and the full-loop path.
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)
		{}

		#endregion

		#region 内部写入数据相关的方法
		/// <summary>
		/// Called only by WriteTo, after the start tag.
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{}

		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{}
		#endregion

		#region 属性

		/// <summary>
		/// Get or set ClientUpdate 
		/// </summary>
		public ClientUpdate ClientUpdate
		{
			// The setters store the object as given and, unlike parsing, do not set its Document
			// or Parent.
			get{ return this._clientUpdate; }
			set{ this._clientUpdate = value; }
		}

		public Patch Patch
		{
			get{ return this._patch; }
			set{ this._patch = value; }
		}

		public Plugin Plugin
		{
			get{ return this._plugin; }
			set{ this._plugin = value; }
		}

		public Skin Skin
		{
			get{ return this._skin; }
			set{ this._skin = value; }
		}

		public Software Software
		{
			get{ return this._software; }
			set{ this._software = value; }
		}
		#endregion // 属性
	}
}
