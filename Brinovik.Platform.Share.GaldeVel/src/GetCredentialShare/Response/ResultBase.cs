/*
 * Maps a response element, named result by default, onto an object holding a code attribute and an
 * optional share-credential child, and writes it back out. FromXmlNode reads a DOM node and
 * ReadFrom reads a forward-only XmlReader. The Load and LoadXml overloads wrap a stream, file,
 * TextReader or string in an XmlTextReader, move to the root element and call ReadFrom. ToXmlNode,
 * ToXmlDocument, WriteTo and ToString write the object out. Each parse builds its own Hashtable
 * context and passes it to the protected hooks, which subclasses override to handle attributes and
 * children the switch statements do not match.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetCredentialShare.Response
{
	/// <summary>更新用户授权时返回示例</summary>
	[Serializable()]
	public abstract class ResultBase : IXmlDocument, IXmlNode
	{
		#region 变量

		/// <summary>
		/// The parameterless constructor points this at the instance itself. Parsed children
		/// receive it, so the whole tree shares one document.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// Raw text of the code attribute, stored without conversion. It stays null until a parse
		/// finds the attribute or the setter is used.
		/// </summary>
		private string _code = null;
		/// <summary>分享授权信息</summary>
		private ShareCredential _shareCredential;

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

		/// <summary>分享授权信息</summary>
		public ShareCredential ShareCredential
		{
			get { return _shareCredential; }
			set { _shareCredential = value; }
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
			// The parent stays null here. Use the two-argument overload when this object sits
			// under another node.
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
			// The node must be an element, because Attributes is null for other node kinds and the
			// foreach below would then throw.
			if (node == null) throw new ArgumentNullException("node");
			// The context lives only for this call. The _NodeName entry tells each hook which
			// element is being parsed without handing it the node.
			Hashtable _context_ = new Hashtable();
			_context_["_NodeName"] = node.Name;
			OnBeforeParse(_context_);
			foreach (XmlAttribute attr in node.Attributes)
			{
				string _name_ = attr.Name;
				switch (_name_)
				{
					// Only the code attribute is mapped. Any other attribute goes to
					// OnReadAttribute, which ignores it unless a subclass overrides it. The
					// continue moves the foreach on to the next attribute.
					case XmlNodeAttr.Code: _code = attr.Value; continue;
					default: OnReadAttribute(attr.Name, attr.Value, _context_); continue;
				}
			}
			// Children are matched by exact, case-sensitive name. Text, whitespace and comment
			// nodes have names such as #text, so they fall to OnReadChildNode, which does nothing
			// by default.
			foreach (XmlNode _childNode_ in node.ChildNodes)
			{
				string _name_ = _childNode_.Name;
				switch (_name_)
				{
					case XmlNodeName.ShareCredential:
						// A new ShareCredential is built for each matching child, so if two appear
						// the later one replaces the earlier. It is given this object's document
						// and this object as its parent.
						_shareCredential = new ShareCredential(_document, this);
						_shareCredential.FromXmlNode(_childNode_);
						continue;
					default: OnReadChildNode(_childNode_, _context_); continue;
				}
			}
			OnAfterParse(_context_);
		}

		/// <summary>至XmlNode(System.Xml.XmlNode)</summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to the result constant, which is why ToXmlDocument
			// and ToString can pass null.
			if (name == null || name.Length < 1) name = XmlNodeName.Result;
			XmlElement e;
			// With no document, a new one is created and the element becomes its root. With a
			// document, the element is created unattached and the caller must append it, as
			// ToXmlDocument does.
			if (doc == null)
			{
				doc = new XmlDocument();
				e = doc.CreateElement(name);
				doc.AppendChild(e);
			}
			else e = doc.CreateElement(name);
			DomHelper.AddAttribute(e, XmlNodeAttr.Code, TypeConvert.ToString(_code));
			// A null share credential is left out entirely rather than written as an empty
			// element.
			if (_shareCredential != null) e.AppendChild(_shareCredential.ToXmlNode(doc, XmlNodeName.ShareCredential));
			return e;
		}

		/// <summary>把此对象转换为XmlDocument对象</summary>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}

		/// <summary>从XmlReader读取数据</summary>
		/// <param name="reader">XmlReader</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			// This is captured before moving to the attributes, because IsEmptyElement reports
			// false once the reader sits on an attribute. For a self-closing result it is true and
			// no child loop runs.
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
			// For an empty element, the reader is left on its last attribute or on the element
			// itself, and the caller's next Read moves past it.
			if (_isEmptyElement_) OnAfterParse(_context_);
			else
			{
				// Set after a hook returns. The default hook calls Skip, which already leaves the
				// reader on the next sibling, so calling Read again would lose that node.
				bool _skipRead_ = false;
				while (_skipRead_ || reader.Read())
				{
					_skipRead_ = false;
					// The first EndElement reached at this level is this element's own closing
					// tag, because nested elements are consumed by the child's ReadFrom or by the
					// hook. The reader is left on that tag.
					if (reader.NodeType == XmlNodeType.EndElement) break;
					if (reader.NodeType != XmlNodeType.Element) continue;
					_name_ = reader.Name;
					switch (_name_)
					{
						case XmlNodeName.ShareCredential:
							_shareCredential = new ShareCredential(_document, this);
							// The child's ReadFrom stops on the child's end tag, so the loop's
							// next Read moves past it to the following sibling.
							_shareCredential.ReadFrom(reader);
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
			// The code attribute and the OnAppendAttributes hook must come before any child
			// element, since an XmlWriter cannot add attributes once element content has started.
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttr.Code, TypeConvert.ToString(_code));
			OnAppendAttributes(writer);
			if (_shareCredential != null) _shareCredential.WriteTo(writer, XmlNodeName.ShareCredential);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		/// <summary>从流加载数据</summary>
		/// <param name="stream">流</param>
		public virtual void Load(System.IO.Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// With no resolver, the reader does not fetch external DTDs or entities referenced by
			// the input.
			reader.XmlResolver = null;
			// MoveToContent skips the XML declaration, whitespace and comments, so ReadFrom starts
			// on the root element and reads its name and attributes.
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>从XML文件加载数据</summary>
		/// <param name="fileName">包含XML数据的文件名称</param>
		public virtual void Load(string fileName)
		{
			// The file is opened read-only, with read sharing and a 1,048,576-byte buffer. The
			// using block disposes the stream once ReadFrom returns or throws.
			using (System.IO.FileStream fs = new System.IO.FileStream(fileName,
				System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read,
				/*记忆体使用量, 影响读取速度*/ 1024 * 1024))
			{
				XmlTextReader reader = new XmlTextReader(fs);
				reader.XmlResolver = null;
				reader.MoveToContent();
				ReadFrom(reader);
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
			// Writes with no indentation and no XML declaration, so the string is one line of
			// markup that starts at the result element.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			// Close flushes buffered output into the StringBuilder. Reading sb before this could
			// return incomplete text.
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
			// Skip moves past the whole unknown element, including its subtree, and lands on the
			// next sibling. This is why ReadFrom sets its skip flag after calling this hook.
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
