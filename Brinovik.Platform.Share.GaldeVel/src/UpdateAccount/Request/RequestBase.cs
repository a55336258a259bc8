/*
 * Converts between the UpdateAccount request document, a root element with optional client and
 * user-account children, and an object that acts as both document and node. The Load overloads and
 * LoadXml create an XmlTextReader with no resolver, move to the root element and call ReadFrom;
 * FromXmlNode does the same over a DOM node. Each recognised child becomes a Client or UserAccount
 * that shares this object's document and has this object as its parent. ToXmlNode and
 * ToXmlDocument build a DOM, while WriteTo and ToString stream markup, with the root named request
 * by default. Protected virtual hooks receive everything unrecognised and share one context table
 * per parse.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;



using Kumaraji.Xml.Stxd;


namespace Brinovik.Platform.Share.GaldeVel.UpdateAccount.Request
{
	/// <summary>
	/// 为更新用户账户请求消息对象提供数据映射。
	/// 本类型由代码生成工具生成。
	/// </summary>
	[Serializable()]
	public abstract class RequestBase : IXmlDocument, IXmlNode
	{
		#region 节点属性
		/// <summary>
		/// 当前节点所在的XML文档对象。
		/// </summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}
		/// <summary>
		/// The parameterless constructor sets this to the object itself; every child built during a
		/// load receives this value.
		/// </summary>
		private IXmlDocument _document = null;

		/// <summary>
		/// 当前节点的父节点对象。
		/// </summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		/// <summary>
		/// Null for a root request; set by the three-argument constructor or the setter.
		/// </summary>
		private IXmlNode _parent = null;
		#endregion

		/// <summary>
		/// 获取或设置文档中的“client”节点。
		/// </summary>
		public Client Client
		{
			get { return _client; }
			set { _client = value; }
		}
		/// <summary>
		/// Null until a client element is read or assigned; while it is null, no client element is
		/// written.
		/// </summary>
		private Client _client;
		/// <summary>
		/// 获取或设置文档中的“user-account”节点。
		/// </summary>
		public UserAccount UserAccount
		{
			get { return _userAccount; }
			set { _userAccount = value; }
		}
		/// <summary>
		/// Null until a user-account element is read or assigned; while it is null, none is
		/// written.
		/// </summary>
		private UserAccount _userAccount;
		#region Constructors

		public RequestBase()
		{
			// Makes the request its own document, so the nodes created beneath it point back to
			// it.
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

		#region FromXmlNode()
		/// <summary>
		/// 从XML节点中加载数据。
		/// </summary>
		/// <param name="node">要读取数据的XML节点。</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null) throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			// Stores the root's actual name; the name is not checked, so a root with any name is
			// parsed the same way.
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			XmlAttribute attrItem;
			XmlNode childNode;
			// No root attribute is mapped, so each one is handed to OnReadAttribute.
			for(int i = 0; i < node.Attributes.Count; i++)
			{
				attrItem = node.Attributes[i];
				switch(attrItem.Name)
				{
					// 未知属性。
					default: OnReadAttribute(attrItem.Name, attrItem.Value, context); break;
				}
			}
			for(int i = 0; i < node.ChildNodes.Count; i++)
			{
				childNode = node.ChildNodes[i];
				switch(childNode.Name)
				{
					// 节点“client”。
					case "client":
						// A repeated client element replaces the earlier one; the same holds for
						// user-account.
						this._client = new Client(_document, this);
						_client.FromXmlNode(childNode);
						break;
					// 节点“user-account”。
					case "user-account":
						this._userAccount = new UserAccount(_document, this);
						_userAccount.FromXmlNode(childNode);
						break;
					// 未知节点。
					default: OnReadChildNode(childNode, context); break;
				}
			}

			OnAfterParse(context);
		}
		#endregion

		#region ToXmlNode()
		/// <summary>
		/// 将对象的数据转换成指定名称的XML节点。
		/// </summary>
		/// <param name="doc">XML节点的拥有者。</param>
		/// <param name="name">要创建的XML节点名称。</param>
		/// <returns>已初始化的XML节点对象。</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1) name = "request";
			XmlElement node;
			// Without a document, a fresh one is made with this element as its root; otherwise the
			// element is returned unattached and the caller must append it.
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

			// 节点“client”。
			if(_client != null)
				node.AppendChild(_client.ToXmlNode(doc, "client"));
			// 节点“user-account”。
			if(_userAccount != null)
				node.AppendChild(_userAccount.ToXmlNode(doc, "user-account"));

			// Children are written client first, then user-account, whatever their input order, so
			// an input with user-account before client comes back reordered; the OnAppend hooks
			// are not used on this path.
			return node;
		}
		#endregion

		#region ToXmlDocument()
		/// <summary>
		/// 将对象的数据转换成XML文档。
		/// </summary>
		/// <returns>已初始化的XML文档对象。</returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// ToXmlNode does not attach its element when it is given a document, so it is appended
			// here to become the root.
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}
		#endregion

		#region ReadFrom()
		/// <summary>
		/// 从XmlReader对象中读取数据以初始化当前对象。
		/// </summary>
		/// <param name="reader">XmlTextReader对象。</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");

			// Captured before MoveToNextAttribute, because on an attribute node these properties
			// describe the attribute instead of the element.
			bool nodeEmpty = reader.IsEmptyElement;
			string ownerName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = ownerName;

			OnBeforeParse(context);

			// 读取属性。
			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					// 未知属性。
					default: OnReadAttribute(reader.Name, reader.Value, context); break;
				}
			}
			// A self-closing root ends the parse after its attributes, leaving both children null
			// unless they were already set.
			if(nodeEmpty)
			{
				OnAfterParse(context);
			}
			else
			{
				// Set after OnReadChildNode, because its default Skip already puts the reader on
				// the next node; calling Read again would skip that node.
				bool currLoop = false;
				while(currLoop || reader.Read())
				{
					currLoop = false;
					// 读取完毕。
					if(reader.NodeType == XmlNodeType.EndElement)
					{
						// The first EndElement at this level is taken as the root's closing tag,
						// which relies on each child's ReadFrom consuming the child's own end tag.
						break;
					}

					// 元素节点。
					if(reader.NodeType == XmlNodeType.Element)
					{
						switch(reader.Name)
						{
							// 节点“client”。
							case "client":
								// Each child reads from the reader's current position; a later
								// element of the same name replaces the object built earlier.
								this._client = new Client(_document, this);
								_client.ReadFrom(reader);
								break;
							// 节点“user-account”。
							case "user-account":
								this._userAccount = new UserAccount(_document, this);
								_userAccount.ReadFrom(reader);
								break;
							// 未知节点。
							default: OnReadChildNode(reader, context); currLoop = true; break;
						}
						continue;
					}
				}

				OnAfterParse(context);
			}
		}
		#endregion

		#region WriteTo()
		/// <summary>
		/// 将当前对象的状态写入XmlWriter对象。
		/// </summary>
		/// <param name="writer">XmlTextWriter对象。</param>
		/// <param name="name">节点名称。</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1) name = "request";
			writer.WriteStartElement(name);

			// Subclass attributes go here, before the client and user-account children, because
			// attributes can be written only while the start tag is open.
			OnAppendAttributes(writer);

			// 节点“client”。
			if(this._client != null)
				this._client.WriteTo(writer, "client");
			// 节点“user-account”。
			if(this._userAccount != null)
				this._userAccount.WriteTo(writer, "user-account");

			// Subclass children follow client and user-account.
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}
		#endregion

		#region Load/LoadXml()
		/// <summary>
		/// 从流中加载文档。
		/// </summary>
		/// <param name="stream">包含XML数据的流。</param>
		public virtual void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// With no resolver, external resources such as a DTD are not fetched.
			reader.XmlResolver = null;
			// Moves past any declaration, whitespace and comments, so ReadFrom starts on the root
			// element.
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>
		/// 从文件中加载文档。
		/// </summary>
		/// <param name="fileName">XML文件名。</param>
		public virtual void Load(string fileName)
		{
			// Opens the file read-only, shared with other readers, with a 1048576-byte (1 MiB)
			// buffer; the using block closes the stream even if ReadFrom throws.
			using(FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576))
			{
				XmlTextReader reader = new XmlTextReader(fileStream);
				reader.XmlResolver = null;
				reader.MoveToContent();
				ReadFrom(reader);
			}
		}

		/// <summary>
		/// 从TextReader中加载文档。
		/// </summary>
		/// <param name="txtReader">包含XML数据的TextReader对象。</param>
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>
		/// 从XML字符串中加载文档。
		/// </summary>
		/// <param name="xml">XML字符串。</param>
		public virtual void LoadXml(string xml)
		{
			// A null xml makes the StringReader constructor throw ArgumentNullException before
			// anything is parsed.
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}
		#endregion

		#region ToString()
		public override string ToString()
		{
			// 设置输出格式。
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			// No indentation and no XML declaration produce single-line markup rooted at request,
			// because WriteTo receives null as the name.
			settings.OmitXmlDeclaration = true;

			// 写入。
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			WriteTo(writer, null);
			// Close flushes the buffered output into the StringBuilder before it is read.
			writer.Close();

			return sb.ToString();
		}
		#endregion

		#region OnBeforeParse()
		/// <summary>
		/// Called once per parse, before attributes are read; empty here.
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context) { }
		#endregion

		#region OnReadAttribute()
		/// <summary>
		/// Receives every root attribute, because none is mapped.
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }
		#endregion

		#region OnReadChildNode()
		/// <summary>
		/// The DOM overload may ignore a child, because FromXmlNode moves on by index.
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }
		#endregion

		#region OnReadChildNode()
		/// <summary>
		/// Must move past the whole child element; ReadFrom then checks the reader's position
		/// without calling Read first.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }
		#endregion

		#region OnAfterParse()
		/// <summary>
		/// Runs once at the end of each parse, after both children if they were present.
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context) { }
		#endregion

		#region OnAppendAttributes()
		/// <summary>
		/// Only attributes may be written, because the start tag is still open.
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer) { }
		#endregion

		#region OnAppendChildNodes()
		/// <summary>
		/// Runs after client and user-account, just before the end tag.
		/// </summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer) { }
		#endregion

	}
}
