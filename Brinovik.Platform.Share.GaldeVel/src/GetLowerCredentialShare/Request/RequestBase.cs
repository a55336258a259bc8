namespace Brinovik.Platform.Share.GaldeVel.GetLowerCredentialShare.Request {
	/// <summary>
	/// <para>getLowerCredentialShare请求消息结构作为其他所有请求消息结构的超类。</para>
	/// </summary>
	[System.Serializable]
	public abstract class RequestBase : Kumaraji.Xml.Stxd.IXmlDocument, Kumaraji.Xml.Stxd.IXmlNode
	{
		/// <summary>
		/// This is the abstract base for the request message. It parses the known "client" child
		/// itself and hands attributes and every other child to the virtual hooks.
		/// </summary>
		private Kumaraji.Xml.Stxd.IXmlDocument _document = null;
		private Kumaraji.Xml.Stxd.IXmlNode _parent = null;
		private Client _client;
	
		/// <summary>
		/// XML 文档
		/// </summary>
		public virtual Kumaraji.Xml.Stxd.IXmlDocument Document 
		{
			get { return _document; } 
			set { _document = value; }
		}

		/// <summary>
		/// 父节点
		/// </summary>
		public virtual Kumaraji.Xml.Stxd.IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// <para>
		/// 客户端信息说明，是business元素下的子元素。
		/// </para>
		/// </summary>
		public Client Client
		{
			get { return _client; }
			set { _client = value; }
		}
	
		/// <summary>
		/// 构造一个 getLowerCredentialShare 请求消息结构。
		/// </summary>
		public RequestBase()
		{
			// With no document given, the object acts as its own document. Client children created
			// during parsing receive this value.
			_document = this;
		}
	
		/// <summary>
		/// 构造一个 getLowerCredentialShare 请求消息结构。
		/// </summary>
		/// <param name="document">指定 XML 文档</param>
		public RequestBase(Kumaraji.Xml.Stxd.IXmlDocument document)
		{
			_document = document;
		}
	
		/// <summary>
		/// 构造一个 getLowerCredentialShare 请求消息结构。
		/// </summary>
		/// <param name="document">指定 XML 文档</param>
		/// <param name="parent">指定父节点</param>
		public RequestBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
	
		/// <summary>
		/// 从 XML 节点（XmlNode）中读取 getLowerCredentialShare 请求消息结构内的数据。
		/// </summary>
		/// <param name="node">XML 节点（XmlNode）对象</param>
		/// <exception cref="System.ArgumentNullException">使用 null 填充 node 参数</exception>
		/// <example>
		/// 下面这个例子从 <c>XmlNode</c> 中读取 getLowerCredentialShare 请求消息结构内的数据
		/// <code lang="CS">
		/// getLowerCredentialShare_Request.Business m = new getLowerCredentialShare_Request.Business();
		/// // 从 XmlNode 中读入数据
		/// // 通常，这可能在使用此库生成的以 getLowerCredentialShare_Request.Business 作为参数类型的方法中完成
		/// m.FromXmlNode(yourXmlNode);
		/// </code>
		/// </example>
		public virtual void FromXmlNode(System.Xml.XmlNode node)
		{
			if(node == null) throw new System.ArgumentNullException("node");
			// Each parse gets a fresh context. "_NodeName" is set before OnBeforeParse so every
			// hook can read it.
			System.Collections.Hashtable context = new System.Collections.Hashtable();

			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			// The node is expected to be an element, because Attributes is null for other node
			// types.
			foreach(System.Xml.XmlAttribute attri in node.Attributes) {
				string attrName = attri.Name;
				OnReadAttribute(attri.Name, attri.Value, context);
			}
			foreach(System.Xml.XmlNode item in node.ChildNodes) {
				string itemName = item.Name;
				
				switch (itemName) {
					case "client":
					// A new Client is built for every client child, so with duplicates the last
					// one wins. If there is no client child, any Client set earlier is kept.
					_client = new Client(_document, this);
					_client.FromXmlNode(item);
					break;
	                
				default:
					OnReadChildNode(item, context);
					break;
				} // switch
	            
			}
			OnAfterParse(context);
		}
	
		/// <summary>
		/// 将此 getLowerCredentialShare 请求消息结构中的数据以 XML 格式导出至节点（XmlNode）。
		/// </summary>
		/// <param name="doc">XML 文档，提供此方法创建新元素节点的上下文</param>
		/// <param name="name">节点名称</param>
		/// <returns>生成的 XML 元素节点</returns>
		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			// A null or empty name falls back to "request". The same rule applies in WriteTo.
			if (name == null || name.Length < 1) name = "request";
	
			System.Xml.XmlElement node;
			// Only a newly created document gets the element attached as its root. When the caller
			// passes a document, the element is returned detached and the caller must append it.
			if(doc == null) {
				doc = new System.Xml.XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			} else {
				node = doc.CreateElement(name);
			}
		
			// Unlike WriteTo, this path does not call OnAppendAttributes or OnAppendChildNodes, so
			// subclass output appears only through WriteTo and ToString.
			if (_client != null) node.AppendChild(_client.ToXmlNode(doc, "client"));
	
			return node;
		}
	
		/// <summary>
		/// 将此 getLowerCredentialShare 请求消息结构中的数据导出至一个 XML 文档。
		/// </summary>
		/// <returns>生成的 XML 文档</returns>
		public virtual System.Xml.XmlDocument ToXmlDocument()
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			// The null name makes the root element "request", and the document is passed in, so
			// ToXmlNode returns it unattached and it is appended here.
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}
	
		/// <summary>
		/// 从 XML 读取流（XmlReader）中读取 getLowerCredentialShare 请求消息结构内的数据。
		/// </summary>
		/// <param name="reader">XML 读取流（XmlReader）对象</param>
		/// <exception cref="System.ArgumentNullException">使用 null 填充 reader 参数</exception>
		/// <example>
		/// 下面这个例子从 <c>XmlReader</c> 中读取 getLowerCredentialShare 请求消息结构内的数据
		/// <code lang="CS">
		/// getLowerCredentialShare_Request.Business m = new getLowerCredentialShare_Request.Business();
		/// // 从 XmlReader 中读入数据
		/// // 通常，这可能在使用此库生成的以 getLowerCredentialShare_Request.Business 作为参数类型的方法中完成
		/// m.ReadFrom(yourXmlReader);
		/// </code>
		/// </example>
		public virtual void ReadFrom(System.Xml.XmlReader reader)
		{
			if (reader == null) throw new System.ArgumentNullException("reader");
	
			// IsEmptyElement and Name are captured before the attribute loop. Once the reader sits
			// on an attribute, they describe that attribute instead of the element.
			bool isEmpty = reader.IsEmptyElement;
			string localName = reader.Name;
			
			// 该对象仅供子类使用
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			
			context["_NodeName"] = localName;
			OnBeforeParse(context);

			while (reader.MoveToNextAttribute())
			{
				string attrName = reader.Name;
				OnReadAttribute(reader.Name, reader.Value, context);
			}

			// A self-closing element such as <request/> has no end tag. Entering the read loop
			// would consume nodes that belong to whatever follows.
			if (isEmpty) 
			{
				OnAfterParse(context);
				return ;
			}

			bool mustBreak = false;
			// When mustBreak is set the loop skips Read(), because the child handler has already
			// moved the reader past the unknown element. Reading again would drop the next
			// sibling. The client branch does call Read(), so it relies on Client.ReadFrom leaving
			// the reader on the last node of the client element.
			while (mustBreak || reader.Read())
			{
				mustBreak = false;
				// The first EndElement reached here is this element's own end tag, since each
				// child element is fully consumed by Client.ReadFrom or by OnReadChildNode.
				if (reader.NodeType == System.Xml.XmlNodeType.EndElement) { break; }
				if (reader.NodeType != System.Xml.XmlNodeType.Element) { continue; }
				
				switch (reader.Name) {
					case "client":
					_client = new Client(_document, this);
					_client.ReadFrom(reader);
					break;
	                
				default:
					OnReadChildNode(reader, context);
					mustBreak = true; // ReadChildNode 有可能会提升读取器位置
					break;
				} // switch
	            
			}
			OnAfterParse(context);
		}
	
		/// <summary>
		/// 将此 getLowerCredentialShare 请求消息结构中的数据导入至 XML 编写器（XmlWriter）。
		/// </summary>
		/// <param name="writer">XML 编写器（XmlWriter）对象</param>
		/// <param name="name">指定元素名称</param>
		/// <exception cref="System.ArgumentNullException">使用 null 填充 writer 参数</exception>
		/// <example>
		/// 在此使用 <c>WriteTo</c> 方法生成 XML 格式的 getLowerCredentialShare 请求消息结构
		/// <code lang="CS">
		/// getLowerCredentialShare_Request.Business m = new getLowerCredentialShare_Request.Business();
		/// 
		/// System.Text.StringBuilder sb = new System.Text.StringBuilder();
		/// using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb))
		/// {
		///		m.WriteTo(writer, null);
		/// }
		/// </code>		
		/// </example>
		public virtual void WriteTo(System.Xml.XmlWriter writer, string name) {
			if (writer == null) throw new System.ArgumentNullException("writer");
			
			if (name == null || name.Length < 1) name = "request";
	
			// Hook attributes must be written right after the start tag. XmlWriter throws if an
			// attribute follows child content, so OnAppendAttributes has to come before the client
			// element.
			writer.WriteStartElement(name);
	
			OnAppendAttributes(writer);
			if (_client != null) _client.WriteTo(writer, "client");
			OnAppendChildNodes(writer);
	
			writer.WriteEndElement();
		}

		/// <summary>
		/// <para>
		/// 从文件流中读取并加载 getLowerCredentialShare 请求消息结构。
		/// </para>
		/// </summary>
		/// <param name="stream">输入文件流</param>
		/// <exception cref="System.ArgumentNullException">使用 null 填充 stream 参数</exception>
		/// <exception cref="System.Xml.XmlException">XML 文档格式错误</exception>
		/// <example>
		/// 下面这个例子从 XML 文件中读取 getLowerCredentialShare 请求消息结构内的数据
		/// <code lang="CS">
		/// getLowerCredentialShare_Request.Business m = new getLowerCredentialShare_Request.Business();
		/// System.IO.FileStream file = new System.IO.FileStream("c:/test.xml", 
		///		System.IO.FileMode.Open, System.IO.FileAccess.Read);
		/// m.Load(file);
		/// file.Close();
		/// </code>
		/// </example>
		public virtual void Load(System.IO.Stream stream)
		{
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stream);
			// With no resolver, external DTDs and entities referenced by the input are not
			// fetched.
			reader.XmlResolver = null;
			// MoveToContent skips the declaration, comments and whitespace, because ReadFrom
			// expects the reader to be on the root element.
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>
		/// <para>
		/// 从指定 XML 文件中读取并加载 getLowerCredentialShare 请求消息结构。
		/// </para>
		/// </summary>
		/// <param name="fileName">要读取的 XML 文件之路径</param>
		/// <exception cref="System.ArgumentNullException">使用 null 填充 fileName 参数</exception>
		/// <exception cref="System.IO.IOException">找不到文件</exception>
		/// <exception cref="System.Xml.XmlException">XML 文档格式错误</exception>
		/// <example>
		/// 下面这个例子从 XML 文件中读取 getLowerCredentialShare 请求消息结构内的数据
		/// <code lang="CS">
		/// getLowerCredentialShare_Request.Business m = new getLowerCredentialShare_Request.Business();
		/// m.Load("c:/test.xml");
		/// </code>
		/// </example>
		public virtual void Load(string fileName)
		{
			// The file is opened with a 1048576-byte (1 MiB) buffer and shared read access, so
			// other readers can open it at the same time.
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.FileStream(fileName, 
				System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576));
			try
			{
				reader.XmlResolver = null;
				reader.MoveToContent();
				ReadFrom(reader);
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// <para>
		/// 从文本读取流中读取并加载 getLowerCredentialShare 请求消息结构。
		/// </para>
		/// </summary>
		/// <param name="txtReader">文本读取流
		/// <note><list type="bullet">
		/// <item>若文本读取流尚未到达XML 内容开始处，将自动定位*首个* XML 根元素。</item>
		/// </list></note>
		/// </param>
		/// <exception cref="System.ArgumentNullException">使用 null 填充 txtReader 参数</exception>
		/// <exception cref="System.Xml.XmlException">XML 文档格式错误</exception>
		/// <example>
		/// 下面这个例子从 XML 文件中读取 getLowerCredentialShare 请求消息结构内的数据
		/// <code lang="CS">
		/// getLowerCredentialShare_Request.Business m = new getLowerCredentialShare_Request.Business();
		/// // 打开文件
		/// System.IO.FileStream file = new System.IO.FileStream("c:/test.xml", 
		///		System.IO.FileMode.Open, System.IO.FileAccess.Read);
		/// // 创建文本读取流
		/// // 指定编码为 GB18030
		/// System.IO.StreamReader sreader = new System.IO.StreamReader(file, System.Text.Encoding.GetEncoding("GB18030"));
		///
		/// // 加载文件
		/// m.Load(sreader);
		/// // 不要忘记最后关闭流
		/// sreader.Close();
		/// file.Close();
		/// </code>
		/// </example>
		public virtual void Load(System.IO.TextReader txtReader)
		{
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>
		/// <para>
		/// 从 XML 载入 getLowerCredentialShare 请求消息结构。
		/// </para>
		/// </summary>
		/// <param name="xml">XML 字符串</param>
		/// <exception cref="System.ArgumentNullException">使用 null 填充 xml 参数</exception>
		/// <exception cref="System.Xml.XmlException">XML 文档格式错误</exception>
		/// <example>
		/// 下面这个例子从 XML 字符串中读取 getLowerCredentialShare 请求消息结构内的数据
		/// <code lang="CS">
		/// getLowerCredentialShare_Request.Business m = new getLowerCredentialShare_Request.Business();
		/// m.LoadXml("&lt;getLowerCredentialShare>...&lt;/getLowerCredentialShare>");
		/// </code>
		/// </example>
		public virtual void LoadXml(string xml)
		{
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>
		/// <para>返回 XML 字符串，表示 getLowerCredentialShare 请求消息结构。</para>
		/// </summary>
		/// <returns>XML 字符串</returns>
		/// <example>
		/// 下面这个例子将 getLowerCredentialShare 请求消息结构信息组织为一个 XML 字符串并返回。
		/// <code lang="CS">
		/// // 构造一个 getLowerCredentialShare 请求消息结构
		/// getLowerCredentialShare_Request.Business m = new getLowerCredentialShare_Request.Business();
		/// string body = m.ToString();
		/// </code>
		/// </example>
		public override string ToString()
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stringBuilder, settings);				
			WriteTo(writer, null);
			// Closing the writer flushes any buffered output into the StringBuilder. Reading the
			// builder before this could return partial XML.
			writer.Close();
	
			return stringBuilder.ToString();
		}
		
		/// <summary>
		/// 基础对象已分发 XmlReader，将开始解析所分发的结构化数据（父结构未添加任何属性、未开始解析其子结构、未开始输出其子结构）。子结构的数据，可以直接通过字段避免从 XmlReader 再次读取。
		/// </summary>
		/// <param name="context">静态环境（HashTable）对象，包括“_NodeName”（结构的节点名称）属性。可以向此 HashTable 添加自定义属性，为了保证与基础设施的兼容性，请不要修改、删除此 HashTable 已有的属性。</param>
		protected virtual void OnBeforeParse(System.Collections.Hashtable context)
		{
		}
	
		/// <summary>
		/// 基础对象正在读取一个属性，由派生自此对象的自定义类实现。
		/// </summary>
		/// <param name="name">属性名称。</param>
		/// <param name="value">属性值。</param>
		/// <param name="context">静态环境（HashTable）对象，包括“_NodeName”（结构的节点名称）属性。可以向此 HashTable 添加自定义属性，为了保证与基础设施的兼容性，请不要修改、删除此 HashTable 已有的属性。</param>
		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context)
		{
		}
	
		/// <summary>
		/// 基础对象发现了一个未知的子节点，由派生自此对象的自定义类实现。
		/// </summary>
		/// <param name="node">子节点。</param>
		/// <param name="context">静态环境（HashTable）对象，包括“_NodeName”（结构的节点名称）属性。可以向此 HashTable 添加自定义属性，为了保证与基础设施的兼容性，请不要修改、删除此 HashTable 已有的属性。</param>
		protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context)
		{
		}
	
		/// <summary>
		/// 基础对象发现了一个未知的子节点，由派生自此对象的自定义类实现。
		/// </summary>
		/// <param name="reader">XML 读取流。基础对象自身无法跳过父结构内未知的子结构，通过在本方法内调用 reader.Skip() 避免后续的解析错误。</param>
		/// <param name="context">静态环境（HashTable）对象，包括“_NodeName”（结构的节点名称）属性。可以向此 HashTable 添加自定义属性，为了保证与基础设施的兼容性，请不要修改、删除此 HashTable 已有的属性。</param>
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context)
		{
			// The default skips the whole unknown element and its subtree and leaves the reader on
			// the node after it. Overrides must leave the reader in the same place, because the
			// caller does not advance it again.
			reader.Skip();
		}
	
		/// <summary>
		/// 基础对象已完成解析（父结构已添加子结构）。
		/// </summary>
		/// <param name="context">静态环境（HashTable）对象，包括“_NodeName”（结构的节点名称）属性。可以向此 HashTable 添加自定义属性，为了保证与基础设施的兼容性，请不要修改、删除此 HashTable 已有的属性。</param>
		protected virtual void OnAfterParse(System.Collections.Hashtable context)
		{
		}

		/// <summary>
		/// 基础对象正在输出属性，由派生自此对象的自定义类实现。
		/// </summary>
		/// <param name="writer">用于输出属性的 XML 写入流。</param>
		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer)
		{
		}
	
		/// <summary>
		/// 基础对象正在输出子节点，由派生自此对象的自定义类实现。
		/// </summary>
		/// <param name="writer">用于输出子节点的 XML 写入流。</param>
		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer)
		{
		}
	}
}
