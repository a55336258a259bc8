namespace Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Request
{
	using System.Collections;
	using System.IO;
	using System.Xml;

	using Kumaraji.Xml.Stxd;

	/// <summary>
	/// RequestBase 用于将 Xml 代码映射到一个 .Net 类的类型.<br />
	/// 根据 Xml 代码元素 request 自动生成.<br />
	/// 该类在构造类内部会对属性进行初始化为 null,但是自动代码生成器并没有对其进行赋值,<br />
	/// 主要是出于效率的考虑,而且在 Schema 文件中表示的 Xml 节点还没有实际的数据.<br />
	/// 在运行时这些引用无状态区分是没有初始化还是确实是 null 引用.<br />
	/// 如果确实需要,请增加语句给属性进行初始化.<br />
	/// </summary>
	/// <remarks>
	/// <para>
	/// XmlType name=request<br />
	/// attr name=""<br />
	/// child elements=client/payment<br />
	/// </para>
	/// <para>
	/// 你可以参考 AutoCodeGen 的文档来了解自动代码生成的规则.<br />
	/// </para>
	/// </remarks>
	[System.Serializable]
	public abstract class RequestBase : IXmlDocument, IXmlNode
	{
		#region 字段

		// 最高层元素的 Owner 设置为自身,这样我就可以保证所有的元素 Owner 都不会是 null.
		private IXmlDocument _document = null;
		/// <summary>
		/// Stays null for a top-level request. Only the three-argument constructor sets it.
		/// </summary>
		private IXmlNode _parent = null;

		private Client _client = null;
		private Payment _payment = null;

		#endregion

		#region 构造函数

		/// <summary>
		/// Makes the object its own document, so children created while parsing get a non-null
		/// Document.
		/// </summary>
		public RequestBase()
		{
			_document = this;
		}

		public RequestBase(IXmlDocument document)
		{
			_document = document;
		}

		public RequestBase(IXmlDocument document, IXmlNode parent)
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
				switch (child.Name)
				{				
					case "client":
						// Children receive this object's document rather than this, so the whole
						// tree shares the root document. A repeated client element replaces the
						// one read before it.
						_client = new Client(this._document, this);
						_client.FromXmlNode(child);
						break;				
					case "payment":
						_payment = new Payment(this._document, this);
						_payment.FromXmlNode(child);
						break;
					// Text, whitespace and comment nodes also land here, since their names start
					// with "#". The default hook ignores them.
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
			// A null or empty name falls back to the element name "request".
			if (null == name || name.Length < 1) name = "request";
			XmlElement node;

			// 如果没有使用已有的 XmlDocument 对象
			if (doc == null)
			{
				// With no document given, the element becomes the root of a new one. Children are
				// then created in that same document, because AppendChild rejects nodes owned by
				// another document.
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
				node = doc.CreateElement(name);

			// Unset children are left out. Unlike WriteTo, this path calls neither OnAppend hook,
			// so content a derived type adds there only appears through WriteTo.
			if (_client != null) node.AppendChild(_client.ToXmlNode(doc, "client"));
			if (_payment != null) node.AppendChild(_payment.ToXmlNode(doc, "payment"));

			return node;
		}
		#endregion

		#region IXmlDocument 成员

		/// <summary>
		/// 根据当前对象生成一个 Xml 文档对象
		/// </summary>
		/// <returns></returns>
		public virtual XmlDocument ToXmlDocument()
		{
			// 新建一个 Xml 文档,并将其本身插入到 Xml 文档树
			XmlDocument doc = new XmlDocument();
			// Passing a document keeps ToXmlNode from building a separate one, so the node is
			// appended exactly once, here.
			doc.AppendChild(this.ToXmlNode(doc, null));

			return doc;
		}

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
				// No Read is done for an empty element. The caller's next Read moves past it.
				return; 
			}

			// Set after OnReadChildNode, whose default Skip already leaves the reader on the node
			// after the child; another Read would drop that node. An override must leave the
			// reader in the same place.
			bool needRead = false;
			while ( needRead || reader.Read() )
			{
				needRead = false;

				#region 跳出循环判断

				// 在此读取器即便读取增量实际上没有发生任何动作表明是在当前节点的最后面,退出.
				// 在此读取器的增量动作以后的指向是另一个顶级节点,退出.
				if (XmlNodeType.EndElement == reader.NodeType)
				{
					// Known children stop on their own end tag and the loop's Read steps over it,
					// so the first end tag seen here is this element's own. The reader is left on
					// it for the caller.
					break;
				}
				#endregion

				// 如果不是处于 Element 则继续.
				if (XmlNodeType.Element != reader.NodeType) continue;
				
				// 在这里,reader 所在元素必然是当前节点的子元素
				switch (reader.Name)
				{
					case "client":
					  _client = new Client(this._document, this);
					  _client.ReadFrom(reader);
					  break;
					case "payment":
					  _payment = new Payment(this._document, this);
					  _payment.ReadFrom(reader);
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
			if (null == name || name.Length < 1) name = "request";

			// 新建一个节点元素来表示当前节点的信息
			writer.WriteStartElement(name);

			// Must come right after WriteStartElement, because XmlWriter accepts attributes only
			// before any child content.
			this.OnAppendAttributes(writer);

			if (_client != null) _client.WriteTo(writer, "client");
			if (_payment != null) _payment.WriteTo(writer, "payment");

			// Extra children from derived types go after client and payment.
			this.OnAppendChildNodes(writer);

			// 最后,关闭当前节点元素
			writer.WriteEndElement();
		}

		/// <summary>
		/// 从一个流中加载信息并转换成相应的对象
		/// </summary>
		/// <param name="stream"></param>
		public virtual void Load(Stream stream)
		{
			// 建立一个 XmlTextReader 对象
			XmlTextReader reader = new XmlTextReader(stream);
			// Stops the reader from fetching external DTDs or entities. MoveToContent then skips
			// the declaration, comments and whitespace, so ReadFrom starts on the root element.
			reader.XmlResolver = null;

			// 防止指向空白
			reader.MoveToContent();

			// 递归至所有子节点
			this.ReadFrom(reader);
		}

		/// <summary>
		/// 从一个文件路径中加载 Xml 文件并转换成相应的对象
		/// </summary>
		/// <param name="fileName"></param>
		public virtual void Load(string fileName)
		{
			// 建立一个 XmlTextReader 对象
			XmlTextReader reader = new XmlTextReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024));
			try
			{
				reader.XmlResolver = null;

				// 防止指向空白
				reader.MoveToContent();

				// 递归至所有子节点
				this.ReadFrom(reader);
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// 从一个 TextReader 中加载 Xml 文件并转换成相应的对象
		/// </summary>
		/// <param name="txtReader"></param>
		public virtual void Load(TextReader txtReader)
		{
			// 通过 TextReader 构造
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;

			// 防止指向空白
			reader.MoveToContent();

			// 递归至所有子节点
			this.ReadFrom(reader);
		}

		/// <summary>
		/// 从一个 Xml 文本中加载 Xml 文件并转换成相应的对象
		/// </summary>
		/// <param name="xml"></param>
		public virtual void LoadXml(string xml)
		{
			// 通过 TextReader 替代
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;

			// 防止指向空白
			reader.MoveToContent();

			// 递归至所有子节点
			this.ReadFrom(reader);
		}
		/// <summary>
		/// 返回包含对象成员值的 Xml 格式字符串
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// No indentation and no declaration, so the result is a single element. A null name
			// gives "request".
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);

			this.WriteTo(writer, null);
			// Flushes the writer into the builder before it is read.
			writer.Close();
			return sb.ToString();
		}

		#endregion

		#region 内部读取数据相关的方法
		protected virtual void OnBeforeParse(Hashtable context)
		{}

		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{}

		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{}

		/// <summary>
		/// Skip moves past the whole child subtree, and ReadFrom relies on the reader ending up
		/// after the child.
		/// </summary>
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, Hashtable context)
		{
			// 跳过子节点.
			reader.Skip();
		}

		protected virtual void OnAfterParse(Hashtable context)
		{}

		#endregion

		#region 内部写入数据相关的方法
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{}

		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{}
		#endregion



		#region 属性

		/// <summary>
		/// The setters do not change Document or Parent on the assigned object.
		/// </summary>
		public Client Client
		{
			get{ return this._client; }
			set{ this._client = value; }
		}

		public Payment Payment
		{
			get{ return this._payment; }
			set{ this._payment = value; }
		}			
				
		#endregion
	}
}
