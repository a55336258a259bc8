using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.GeneralSetting
{
	/// <summary>
	/// adsl结构的基类
	/// </summary>
	[Serializable()]
	public abstract class AdslBase : IXmlNode
	{

		#region private field

		private IXmlDocument _document = null;
		private IXmlNode _parent = null;

		private string _account = null;
		private string _password = null;
		/// <summary>
		/// These defaults apply only to objects built in code. Both loaders require every
		/// attribute, so a parsed element always overwrites them.
		/// </summary>
		private string _swichType = "pppoe";
		private bool _savePassword = true;

		#endregion

		#region public property

		/// <summary>
		/// 获取当前节点从属的Xml文档。当节点尚未加入到XML文档中时，该属性值为null。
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
		/// 获取当前节点的父节点。当节点没有父节点时，该属性值为null。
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

		public string Account
		{
			get { return this._account; }
			set { this._account = value; }
		}
		public string Password
		{
			get { return this._password; }
			set { this._password = value; }
		}
		public string SwichType
		{
			get { return this._swichType; }
			set { this._swichType = value; }
		}
		public bool SavePassword
		{
			get { return this._savePassword; }
			set { this._savePassword = value; }
		}
		#endregion
        		#region constructors and distructor
		/// <summary>
		/// 构造函数。 
		/// </summary>
		public AdslBase()
		{

		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="document">指定当前对象要从属于的XML文档节点。</param>
		public AdslBase(IXmlDocument document)
		{
			this._document = document;
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document">指定当前对象要从属于的XML文档节点。</param>
		/// <param name="parent">当前对象的父对象。</param>
		public AdslBase(IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}
		#endregion


		#region public methods
		/// <summary>
		/// 从XML节点中载入数据。使用此方法载入数据不会产生任何类事件。
		/// </summary>
		/// <param name="node">指定节点中的数据</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)
			{
				throw new ArgumentNullException("node");
			}

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);

			bool blnHasAccount = false;
			bool blnHasPassword = false;
			bool blnHasSwichType = false;
			bool blnHasSavePassword = false;

			foreach(XmlAttribute attr in node.Attributes)
			{
				// Any exception from a value or from OnReadAttribute is rethrown as an
				// invalid-attribute error. The error carries the node name, the attribute name and
				// the raw value, with the original exception inside.
				try
				{
					switch(attr.Name)
					{
						case "account":
							this._account = attr.Value;
							blnHasAccount = true;
							break;
						case "password":
							this._password = attr.Value;
							blnHasPassword = true;
							break;
						case "swich-type":
							this._swichType = attr.Value;
							blnHasSwichType = true;
							break;
						case "save-password":
							// Boolean.Parse takes "true" or "false" in any case, with surrounding
							// spaces. "1", "yes" or an empty value throws FormatException, which
							// the catch below wraps.
							this._savePassword = Boolean.Parse(attr.Value);
							blnHasSavePassword = true;
							break;
					
						default:
							this.OnReadAttribute(attr.Name, attr.Value, context);
							break;
					}
				}
				catch(Exception ext)
				{
					throw StxdParsingException.CreateInvalidAttribute(node.Name, attr.Name, attr.Value, ext);
				}
			}

			// The checks run in this order after all attributes are read. With several missing,
			// only the first is reported, and values read before the failure stay assigned.
			if(!blnHasAccount)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "account");
			}
			if(!blnHasPassword)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "password");
			}
			if(!blnHasSwichType)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "swich-type");
			}
			if(!blnHasSavePassword)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "save-password");
			}

			// Children go to the hook unchanged, because this class defines none of its own.
			foreach(XmlNode subNode in node.ChildNodes)
			{
				switch(subNode.Name)
				{
					default:
						this.OnReadChildNode(subNode, context);
						break;
				}
			}

			this.OnAfterParse(context);
		}

		/// <summary>
		/// 将数据保存在一个XmlNode节点中。使用此方法保存数据不会产生任何类事件。
		/// </summary>
		/// <param name="doc">创建XmlNode所属的XmlDocument。如果该参数为null，则自动创建一个XmlDocument并返回一个XmlDocumentNode。</param>
		/// <param name="name">XmlNode的Name属性值。如果该参数为null或长度小于1，则Name属性使用默认值。</param>
		/// <returns></returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)
			{
				name = "adsl";
			}

			XmlElement node;
			// With no document, a new one is created and the element becomes its root. A supplied
			// document only owns the element, so the caller must insert it.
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

			DomHelper.AddAttribute(node, "account", TypeConvert.ToString(this._account));
			DomHelper.AddAttribute(node, "password", TypeConvert.ToString(this._password));
			DomHelper.AddAttribute(node, "swich-type", TypeConvert.ToString(this._swichType));
			DomHelper.AddAttribute(node, "save-password", TypeConvert.ToString(this._savePassword));

			return node;
		}

		/// <summary>
		/// 从XmlReader中载入数据。使用此方法载入数据不会产生任何类事件。
		/// </summary>
		/// <param name="reader">XmlReader对象。</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Both are captured before the attribute walk, because on an attribute the reader
			// reports that attribute's name.
			bool blnEmpty = reader.IsEmptyElement;
			string strNodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = strNodeName;
			this.OnBeforeParse(context);

			bool blnHasAccount = false;
			bool blnHasPassword = false;
			bool blnHasSwichType = false;
			bool blnHasSavePassword = false;

			while(reader.MoveToNextAttribute())
			{
				try
				{
					switch(reader.Name)
					{
						case "account":
							this._account = reader.Value;
							blnHasAccount = true;
							break;
						case "password":
							this._password = reader.Value;
							blnHasPassword = true;
							break;
						case "swich-type":
							this._swichType = reader.Value;
							blnHasSwichType = true;
							break;
						case "save-password":
							this._savePassword = Boolean.Parse(reader.Value);
							blnHasSavePassword = true;
							break;
					
						default:
							this.OnReadAttribute(reader.Name, reader.Value, context);
							break;
					}
				}
				catch(Exception ext)
				{
					// The reader has not moved since the failing attribute, so Name and Value
					// still describe it.
					throw StxdParsingException.CreateInvalidAttribute(strNodeName, reader.Name, reader.Value, ext);
				}
			}

			if(!blnHasAccount)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(strNodeName, "account");
			}
			if(!blnHasPassword)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(strNodeName, "password");
			}
			if(!blnHasSwichType)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(strNodeName, "swich-type");
			}
			if(!blnHasSavePassword)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(strNodeName, "save-password");
			}

			// An empty element has no end tag. The reader is left on its last attribute, and the
			// caller advances past the element.
			if(blnEmpty)
			{
				this.OnAfterParse(context);
				return;
			}

			// OnReadChildNode must leave the reader on the node after the child, as Skip does. The
			// flag stops a further Read from passing over a sibling.
			bool blnSkiped = false;
			while(blnSkiped || reader.Read())
			{
				blnSkiped = false;

				// The hook consumes each child whole, so the first end tag is this element's own,
				// and the reader is left on it. Text and comments are ignored.
				if(reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}
				else if(reader.NodeType == XmlNodeType.Element)
				{
					switch(reader.Name)
					{
						default:
							this.OnReadChildNode(reader, context);
							blnSkiped = true;
							break;
					}
				}
			}

			this.OnAfterParse(context);
		}

		/// <summary>
		/// 将数据保存入XmlWriter中。使用此方法保存数据不会产生任何类事件。
		/// </summary>
		/// <param name="writer">XmlWriter对象。</param>
		/// <param name="name">xml节点名称。如果该参数为null或长度小于1，则节点名称使用默认值。</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			if(name == null || name.Length < 1)
			{
				name = "adsl";
			}

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "account", TypeConvert.ToString(this._account));
			XmlWriterHelper.AddAttribute(writer, "password", TypeConvert.ToString(this._password));
			XmlWriterHelper.AddAttribute(writer, "swich-type", TypeConvert.ToString(this._swichType));
			XmlWriterHelper.AddAttribute(writer, "save-password", TypeConvert.ToString(this._savePassword));

			// Extra attributes must precede child nodes, because XmlWriter rejects attributes once
			// content has been written.
			this.OnAppendAttributes(writer);
			this.OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// 返回一个表示当前对象的XML字符串。
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			XmlWriterSettings setting = new XmlWriterSettings();
			setting.Indent = false;
			setting.OmitXmlDeclaration = true;

			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
			XmlWriter sw = XmlWriter.Create(strBuilder, setting);
			this.WriteTo(sw, null);
			// Close flushes pending output into the builder before it is read.
			sw.Close();

			return strBuilder.ToString();
		}

		#endregion


		#region event methods

		/// <summary>
		/// 当类在载入数据之前发生
		/// </summary>
		/// <param name="context">上下文。</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{

		}

		/// <summary>
		/// 当读取到一个Attribute时发生。
		/// </summary>
		/// <param name="name">Attribute名称。</param>
		/// <param name="value">Attribute值。</param>
		/// <param name="context">上下文。</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
			// nothing
		}
		
		/// <summary>
		/// 当读取到一个子节点节点时发生。
		/// </summary>
		/// <param name="node">XmlNode对象。</param>
		/// <param name="context">上下文。</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
			// nothing
		}

		/// <summary>
		/// 当读取到一个子节点节点时发生。
		/// </summary>
		/// <param name="reader">XmlReader对象。</param>
		/// <param name="context">上下文。</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
            reader.Skip(); // skip current node.
        }

		/// <summary>
		/// 当类在载入数据之后发生
		/// </summary>
		/// <param name="context">上下文。</param>
		protected virtual void OnAfterParse(Hashtable context)
		{

		}

		/// <summary>
		/// 用来向XmlNode添加Attribute。在XmlNode输出Attribute时发生。
		/// </summary>
		/// <param name="writer">XmlWriter对象。</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
			// nothing
		}

		/// <summary>
		/// 用来向XmlNode添加子节点。在XmlNode输出子节点时发生。
		/// </summary>
		/// <param name="writer">XmlWriter对象。</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
			// nothing
		}
		#endregion
    	
	}
}
