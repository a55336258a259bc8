using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.GeneralSetting
{
	/// <summary>
	/// ui-provider结构的基类
	/// </summary>
	[Serializable()]
	public abstract class UiProviderBase : IXmlNode
	{

		#region private field

		private IXmlDocument _document = null;
		private IXmlNode _parent = null;

		private string _name = null;
		private string _type = null;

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

		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		public string Type
		{
			get { return this._type; }
			set { this._type = value; }
		}
		#endregion
        		#region constructors and distructor
		/// <summary>
		/// 构造函数。 
		/// </summary>
		public UiProviderBase()
		{

		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="document">指定当前对象要从属于的XML文档节点。</param>
		public UiProviderBase(IXmlDocument document)
		{
			this._document = document;
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document">指定当前对象要从属于的XML文档节点。</param>
		/// <param name="parent">当前对象的父对象。</param>
		public UiProviderBase(IXmlDocument document, IXmlNode parent)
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

			// The context is created per call and passed to every hook, so a subclass can carry
			// state through to OnAfterParse. "_NodeName" holds the element name as it appears in
			// the source.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);

			bool blnHasName = false;
			bool blnHasType = false;

			// Attributes other than name and type go to OnReadAttribute. Exceptions it throws are
			// not wrapped and reach the caller as thrown.
			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					case "name":
						this._name = attr.Value;
						blnHasName = true;
						break;
					case "type":
						this._type = attr.Value;
						blnHasType = true;
						break;
					
					default:
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}

			// Presence is checked only after every attribute has been read, so an element that
			// fails here leaves values already assigned. When both are absent, the error names
			// "name".
			if(!blnHasName)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "name");
			}
			if(!blnHasType)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "type");
			}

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
				name = "ui-provider";
			}

			XmlElement node;
			// With no document, a new one is created and the element becomes its root. A supplied
			// document only owns the element, and the caller must insert it.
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

			DomHelper.AddAttribute(node, "name", TypeConvert.ToString(this._name));
			DomHelper.AddAttribute(node, "type", TypeConvert.ToString(this._type));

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

			// Both are captured before moving onto the attributes, because afterwards the reader
			// reports the current attribute's name instead of the element's.
			bool blnEmpty = reader.IsEmptyElement;
			string strNodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = strNodeName;
			this.OnBeforeParse(context);

			bool blnHasName = false;
			bool blnHasType = false;

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "name":
						this._name = reader.Value;
						blnHasName = true;
						break;
					case "type":
						this._type = reader.Value;
						blnHasType = true;
						break;
					
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			if(!blnHasName)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(strNodeName, "name");
			}
			if(!blnHasType)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(strNodeName, "type");
			}

			// An empty element has no end tag to consume. The reader stays on its last attribute,
			// or on the element if it has none, and the caller must advance it.
			if(blnEmpty)
			{
				this.OnAfterParse(context);
				return;
			}

			// OnReadChildNode must leave the reader on the node after the child, as Skip does. The
			// flag stops a further Read from stepping over a sibling.
			bool blnSkiped = false;
			while(blnSkiped || reader.Read())
			{
				blnSkiped = false;

				// The hook consumes each child whole, so the first end tag reached is this
				// element's own, and the reader is left on it. Text and comments are ignored.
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
				name = "ui-provider";
			}

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(this._name));
			XmlWriterHelper.AddAttribute(writer, "type", TypeConvert.ToString(this._type));

			// Extra attributes must be written before any child node, because XmlWriter accepts no
			// attributes once content has started.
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
