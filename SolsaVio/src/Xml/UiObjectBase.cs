using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;


namespace SolsaVio.Xml
{
	/// <summary>
	/// A "ui-object" node with an "id" attribute, at most one "element" child, and any number of
	/// nested "child-object" children. The nesting forms a tree read recursively, one level per XML
	/// level.
	/// </summary>
	[Serializable]
	public abstract class UiObjectBase : IXmlNode
	{
		#region 字段

		// 节点所属文档树
		private IXmlDocument _document;
		// 节点所属父节点
		private IXmlNode _parent;
		/// <summary>
		/// Null until read or set.
		/// </summary>
		private string _id;
		private UiElement _element;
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

		public string Id 
		{ 
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}

		public UiElement Element 
		{ 
			get
			{
				return this._element;
			}
			set
			{
				this._element = value;
			}
		}

		public UiObjectCollection ChildObjects { get { return this._childObjects; } }
		/// <summary>
		/// Never null. Reading appends to it and never clears it, so reading twice accumulates
		/// children.
		/// </summary>
		private UiObjectCollection _childObjects = new UiObjectCollection();
		#endregion

		#region 构造函数

		/// <summary>
		/// Initializes a new instance of UiObjectBase class.
		/// </summary>
		public UiObjectBase(){}

		/// <summary>
		/// Initializes a new instance of UiObjectBase class.
		/// </summary>
		/// <param name="document">Defines the document</param>
		public UiObjectBase(IXmlDocument document)
		{
			this._document = document;
		}

		/// <summary>
		/// Initializes a new instance of UiObjectBase class.
		/// </summary>
		/// <param name="document">Defines the document</param>
		/// <param name="parent">Defines the parent node</param>
		public UiObjectBase(IXmlDocument document, IXmlNode parent)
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
					// "id" is consumed here and is never passed to OnReadAttribute.
					case "id":
					{
						this._id = xmlAttr.Value;
						break;
					}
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
					case "element":
					{
						// A repeated "element" replaces the earlier one, so the last one wins.
						this._element = new UiElement(this._document, this);
						this._element.FromXmlNode(childNode);
						break;
					}
					case "child-object":
					{
						// Nested objects are read with the same code, so nesting depth in the file
						// sets the recursion depth here.
						UiObject childObject = new UiObject(this._document, this);
						childObject.FromXmlNode(childNode);
						this._childObjects.Add(childObject);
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
		/// <param name="name">root node name, if it is null or empty then using default root node name.</param>
		/// <returns>XmlNode object</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if ( null == name || 0 == name.Length )
			{
				name = "ui-object";
			}
			XmlElement nodeCurrent;
			// Without a document, the element becomes the root of a new one. With a document, it
			// is returned unattached.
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

			DomHelper.AddAttribute(nodeCurrent,"id", TypeConvert.ToString(this._id), null);

			if (null != this._element) 
			{
				nodeCurrent.AppendChild(this._element.ToXmlNode(doc, "element"));
			}
			// Children are written under "child-object", the tag the readers recognise, so a write
			// then read keeps the tree. Top-level objects are written as "object" by the instance
			// node.
			foreach(UiObject childObject in this._childObjects)
			{
				nodeCurrent.AppendChild( childObject.ToXmlNode(doc, "child-object") );
			}

			return nodeCurrent;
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
					case "id":
					{
						this._id = reader.Value;
						break;
					}
					default: // 忽略不认识的属性
					{
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
					}
				}
			}

			// A self-closing "ui-object" has no children to read and no end tag, so parsing stops
			// after the attributes.
			if (fNull)
			{
				this.OnAfterParse(context);
				return;
			}

			bool fAdvanceTag = false;
			// As in the other readers, fAdvanceTag stops a second Read after a hook has already
			// moved past the child.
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
						case "element":
						{
							this._element = new UiElement(this._document, this);
							this._element.ReadFrom(reader);
							break;
						}
						case "child-object":
						{
							UiObject childObject = new UiObject(this._document, this);
							childObject.ReadFrom(reader);
							this._childObjects.Add(childObject);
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
				name = "ui-object";
			}
			writer.WriteStartElement( name );

			// The id and hook attributes have to come before "element" and the children. The
			// writer cannot add attributes after content.
			XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(this._id), null);
			this.OnAppendAttributes( writer );
			if (null != this._element) 
			{
				this._element.WriteTo(writer, "element");
			}
			foreach(UiObject childObject in this._childObjects)
			{
				childObject.WriteTo(writer, "child-object");
			}
			this.OnAppendChildNodes( writer );

			writer.WriteEndElement();
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			// The text uses the default "ui-object" tag, because WriteTo gets null.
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
