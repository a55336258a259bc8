using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
	/// <summary>
	/// Root of a "fla-theme-meta" file. It is both the document and its top node. Known children
	/// are "basic-info" and "schemas", and anything else goes to the On* hooks.
	/// </summary>
	[Serializable]
	public abstract class FlaThemeMetaBase : IXmlDocument, IXmlNode
	{
		#region 字段

		// 节点所属文档树
		private IXmlDocument _document;
		// 节点所属父节点
		private IXmlNode _parent;
		/// <summary>
		/// Both are null until read or set. The writers leave out whichever part is null, so an
		/// empty object writes only the bare root element.
		/// </summary>
		private BasicInfo _basicInfo;
		private SchemaMetas _schemas;
		#endregion

		#region 公共属性

		/// <summary>
		/// 获取当前节点所属的 Document。
		/// </summary>
		public virtual IXmlDocument Document 
		{ 
			get
			{
				return this._document;
			}
			set
			{
				this._document = value;
			}
		}

		/// <summary>
		/// 获取当前节点的父节点，如果是根节点 (Document 对象)，则返回其自身。
		/// </summary>
		public virtual IXmlNode Parent 
		{ 
			get
			{
				return this._parent;
			}
			set
			{
				this._parent = value;
			}
		}

		/// <summary>
		/// basic-info
		/// </summary>
		public BasicInfo BasicInfo 
		{ 
			get
			{
				return this._basicInfo;
			}
			set
			{
				this._basicInfo = value;
			}
		}

		/// <summary>
		/// schemas
		/// </summary>
		public SchemaMetas Schemas 
		{ 
			get
			{
				return this._schemas;
			}
			set
			{
				this._schemas = value;
			}
		}
		#endregion

		#region 构造函数

		/// <summary>
		/// Initializes a new instance of FlaThemeMetaBase class.
		/// </summary>
		public FlaThemeMetaBase()
		{
			// A root object is its own document, so every child built while parsing gets this
			// object as its Document. Parent stays null.
			this._document = this;
		}

		/// <summary>
		/// Initializes a new instance of FlaThemeMetaBase class.
		/// </summary>
		public FlaThemeMetaBase(IXmlDocument document)
		{
			this._document = document;
		}

		/// <summary>
		/// Initializes a new instance of FlaThemeMetaBase class.
		/// </summary>
		public FlaThemeMetaBase(IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}

		#endregion

		#region 公共方法

		/// <summary>
		/// 从 XmlNode 读取节点内容。
		/// </summary>
		/// <exception cref="ArgumentNullException">node 为空。</exception>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (null == node)
			{
				throw new ArgumentNullException("node");
			}

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);

			foreach(XmlAttribute xmlAttr in node.Attributes)
			{
				string name = xmlAttr.Name;
				switch (name)
				{
					default:
					{
						this.OnReadAttribute(xmlAttr.Name, xmlAttr.Value, context);
						break;
					}
				}
			}

			foreach(XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name)
				{
					case "basic-info":
					{
						// A repeated "basic-info" replaces the earlier one, so the last one in the
						// file wins. The same applies to "schemas".
						this._basicInfo = new BasicInfo(this._document, this);
						this._basicInfo.FromXmlNode(childNode);
						break;
					}
					case "schemas":
					{
						this._schemas = new SchemaMetas(this._document, this);
						this._schemas.FromXmlNode(childNode);
						break;
					}
					default:
					{
						this.OnReadChildNode(childNode,context);
						break;
					}
				} // switch (child.Name)
			}

			this.OnAfterParse(context);
		}

		/// <summary>
		/// Creates an XML node object from the object.
		/// </summary>
		/// <param name="doc">XML document object</param>
		/// <param name="name">root node nam, if it is null or empty then using default root node name.</param>
		/// <returns>XmlNode object</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if ( null == name || 0 == name.Length )
			{
				name = "fla-theme-meta";
			}
			XmlElement nodeCurrent;
			// Without a document, the element becomes the root of a new one. With a document, it
			// is returned unattached for the caller to append.
			if ( null == doc )
			{
				doc = new XmlDocument();
				nodeCurrent = doc.CreateElement(name);
				doc.AppendChild(nodeCurrent);
			}
			else
			{
				nodeCurrent = doc.CreateElement(name);
			}

			if (null != this._basicInfo) 
			{
				nodeCurrent.AppendChild(this._basicInfo.ToXmlNode(doc, "basic-info"));
			}
			if (null != this._schemas) 
			{
				nodeCurrent.AppendChild(this._schemas.ToXmlNode(doc, "schemas"));
			}

			return nodeCurrent;
		}

		/// <summary>
		/// Creates an XmlDocument object from the object.
		/// </summary>
		/// <returns></returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// The document is passed in, so ToXmlNode returns an unattached element owned by this
			// document, and appending it here makes it the root.
			doc.AppendChild(ToXmlNode(doc,null));
			return doc;
		}

		/// <summary>
		/// 从 XmlReader 读取节点内容。
		/// </summary>
		/// <exception cref="ArgumentNullException">reader 为空。</exception>
		public virtual void ReadFrom(XmlReader reader)
		{
			if ( null == reader )
			{
				throw new ArgumentNullException("reader");
			}

			//判断是否为空节点
			bool fNull = reader.IsEmptyElement;

			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			this.OnBeforeParse(context);

			// 读取属性
			while(reader.MoveToNextAttribute())
			{
				string name = reader.Name;
				switch (name)
				{
					default: // 忽略不认识的属性
					{
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
					}
				}
			}

			if (fNull)
			{
				this.OnAfterParse(context);
				return;
			}

			bool fAdvanceTag = false;
			while ( fAdvanceTag || reader.Read() )
			{
				fAdvanceTag = false;

				if (reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}

				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						// A repeated child replaces the earlier one here too, as in FromXmlNode.
						case "basic-info":
						{
							this._basicInfo = new BasicInfo(this._document, this);
							this._basicInfo.ReadFrom(reader);
							break;
						}
						case "schemas":
						{
							this._schemas = new SchemaMetas(this._document, this);
							this._schemas.ReadFrom(reader);
							break;
						}
						default:
						{
							this.OnReadChildNode(reader, context);
							fAdvanceTag = true;
							break;
						}
					} // switch (child.Name)
				}
			}

			this.OnAfterParse(context);
		}

		/// <summary>
		/// 将数据写入 XML。
		/// </summary>
		/// <exception cref="ArgumentNullException">node 为空。</exception>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (null == writer)
			{
				throw new ArgumentNullException("writer");
			}

			if (null == name || 0 == name.Length)
			{
				name = "fla-theme-meta";
			}
			writer.WriteStartElement( name );

			this.OnAppendAttributes( writer );
			if (null != this._basicInfo) 
			{
				this._basicInfo.WriteTo(writer, "basic-info");
			}
			if (null != this._schemas) 
			{
				this._schemas.WriteTo(writer, "schemas");
			}
			this.OnAppendChildNodes( writer );

			writer.WriteEndElement();
		}

		/// <summary>
		/// 从 XML 流对象装载数据。
		/// </summary>
		public virtual void Load(Stream stream)
		{
			// XmlResolver is null, so external resources named in the XML are not resolved.
			// MoveToContent skips the declaration, comments and whitespace so that ReadFrom starts
			// on the root element, as it requires.
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			reader.MoveToContent();

			this.ReadFrom(reader);
		}

		/// <summary>
		/// 从文件名加载 XML 文件信息。
		/// </summary>
		public virtual void Load(string fileName)
		{
			// The file is opened with a 1024 * 1024 = 1 MB buffer. FileShare.Read lets other
			// readers open it meanwhile but blocks writers.
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024))
			{
				XmlTextReader reader = new XmlTextReader(stream);
				reader.XmlResolver = null;
				reader.MoveToContent();

				this.ReadFrom(reader);
			}
		}

		/// <summary>
		/// 从文本流加载 XML 文件信息。
		/// </summary>
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();

			this.ReadFrom(reader);
		}

		/// <summary>
		/// 通过 XML 字符串加载 XML 文件信息。
		/// </summary>
		public virtual void LoadXml(string xml)
		{
			// Same as the other loaders, with the XML taken from a string.
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();

			this.ReadFrom(reader);
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}

		#endregion

		/// <summary>
		/// Occors before parse node.
		/// </summary>
		/// <param name="context">read node context, incude current node name in _NodeName key.</param>
		protected virtual void OnBeforeParse(Hashtable context){}

		/// <summary>
		/// Occors at read a attribute.
		/// </summary>
		/// <param name="name">name of the attribute</param>
		/// <param name="value">value of the attribute</param>
		/// <param name="context">read node context, incude current node name in _NodeName key.</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context){}

		/// <summary>
		/// Occors at read a node which is a child of this node.
		/// </summary>
		/// <param name="node">child node</param>
		/// <param name="context">read node context, incude current node name in _NodeName key.</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context){}

		/// <summary>
		/// Occors at read a node which is a child of this node.
		/// </summary>
		/// <param name="reader">Xml reader object</param>
		/// <param name="context">read node context, incude current node name in _NodeName key.</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// The default drops unknown children and leaves the reader on the node that follows
			// them. An override must do the same.
			reader.Skip();
		}

		/// <summary>
		/// Occors after parse node.
		/// </summary>
		/// <param name="context">Read node context, incude current node name in _NodeName key.</param>
		protected virtual void OnAfterParse(Hashtable context){}

		/// <summary>
		/// Occors before writes attributes of this node.
		/// </summary>
		/// <param name="writer">Xml writer</param>
		protected virtual void OnAppendAttributes(XmlWriter writer){}

		/// <summary>
		/// Occors before writes child nodes of this node.
		/// </summary>
		/// <param name="writer">Xml writer</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer){}
	}
}
