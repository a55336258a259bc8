namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	using System.Collections;
	using System.IO;
	using System.Xml;

	using Kumaraji.Xml.Stxd;

	/// <summary>
	/// 数据更新查询接口 -  - 'subscribe-seq-no-query-service' base class.
	/// </summary>
	[System.Serializable]
	public abstract class SubscribeSeqNoQueryServiceBase : IXmlDocument, IXmlNode
	{
		#region 字段

		// 最高层元素的 Owner 设置为自身,这样我就可以保证所有的元素 Owner 都不会是 null.
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;

		/// <summary>
		/// Stays null until a url attribute is read or the property is set.
		/// </summary>
		private string _url = null;

		#endregion

		#region 构造函数

		public SubscribeSeqNoQueryServiceBase()
		{
			// Makes the object its own document when it is the top-level element.
			_document = this;
		}

		public SubscribeSeqNoQueryServiceBase(IXmlDocument document)
		{
			_document = document;
		}

		public SubscribeSeqNoQueryServiceBase(IXmlDocument document, IXmlNode parent)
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
				switch (attr.Name)
				{
					// url is consumed here and never reaches OnReadAttribute. Every other
					// attribute is passed to the hook. The match is case-sensitive.
					case "url":
						_url = attr.Value;
						break;
					default:
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}

			// Read child nodes
			foreach (XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{
				  // No child elements are known, so every child node goes to the hook, which
				  // ignores it by default.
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
			// A null or empty name falls back to "subscribe-seq-no-query-service".
			if (null == name || name.Length < 1) name = "subscribe-seq-no-query-service";
			XmlElement node;

			// 如果没有使用已有的 XmlDocument 对象
			if (doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
				node = doc.CreateElement(name);

			// url is the only content this path writes. The OnAppend hooks run only in WriteTo.
			DomHelper.AddAttribute(node, "url", TypeConvert.ToString(_url), null);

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
			// Passing a document keeps ToXmlNode from creating a second one.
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
				switch (reader.Name)
				{
					case "url":
						_url = reader.Value;
					  break;
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}

			// 只有当前节点不是自身的子节点的时候才进行循环
			// 对 IsStartElement 方法的测试表明在空元素的情况下返回值是 false.
			// 因此可以使用 reader.IsStartElement 来测试图并省略 reader.IsEmptyElement 的判断.
			if (isEmptyElement)
			{
				// 如果是空元素则直接调用处理函数返回.
				OnAfterParse(context);
				// For an empty element the reader is left inside it, and the caller's next Read
				// moves past.
				return; 
			}

			bool needRead = false;
			while ( needRead || reader.Read() )
			{
				needRead = false;

				#region 跳出循环判断

				// 在此读取器即便读取增量实际上没有发生任何动作表明是在当前节点的最后面,退出.
				// 在此读取器的增量动作以后的指向是另一个顶级节点,退出.
				if (XmlNodeType.EndElement == reader.NodeType)
				{
					// The first end tag reached at this level closes this element, since children
					// are skipped whole.
					break;
				}
				#endregion

				// 如果不是处于 Element 则继续.
				if (XmlNodeType.Element != reader.NodeType) continue;
				
				// 在这里,reader 所在元素必然是当前节点的子元素
				string elemName = reader.Name;
				// Every child element is handed to the hook. needRead is set because the default
				// Skip has already moved the reader past the child.
				switch (elemName)
				{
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
			if (null == name || name.Length < 1) name = "subscribe-seq-no-query-service";

			// 新建一个节点元素来表示当前节点的信息
			writer.WriteStartElement(name);

			// Written before OnAppendAttributes, so url comes first and both precede any child
			// element, as XmlWriter requires.
			XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(_url), null);

			this.OnAppendAttributes(writer);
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
			// External DTDs and entities are not fetched. MoveToContent places the reader on the
			// root element before ReadFrom.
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
			using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024))
			{
				// 建立一个 XmlTextReader 对象
				XmlTextReader reader = new XmlTextReader(fs);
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
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			// Gives a single element string with no declaration and no indentation.
			settings.OmitXmlDeclaration = true;

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);

			this.WriteTo(writer, null);
			// Close flushes into the builder before it is read.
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
		/// Written out as the url attribute.
		/// </summary>
		public string Url
		{
			get{ return this._url; }
			set{ this._url = value; }
		}			
				
		#endregion
	}
}
