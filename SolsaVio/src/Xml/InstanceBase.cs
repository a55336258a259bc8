using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;


namespace SolsaVio.Xml
{
	/// <summary>
	/// Base for an "instance" element. Its only known children are "object" elements. Every
	/// attribute and every other child goes to the protected On* hooks, which subclasses override
	/// to read or write extra content.
	/// </summary>
	[Serializable]
	public abstract class InstanceBase : IXmlNode
	{
		#region 字段

		// 节点所属文档树
		private IXmlDocument _document;
		// 节点所属父节点
		private IXmlNode _parent;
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
		/// UI object collection.
		/// </summary>
		public UiObjectCollection Objects { get { return this._objects; } }
		/// <summary>
		/// Created with the object, so Objects is never null. The read methods only append to it
		/// and never clear it, so reading twice into one object keeps both sets of objects.
		/// </summary>
		private UiObjectCollection _objects = new UiObjectCollection();
		#endregion

		#region 构造函数

		/// <summary>
		/// Initializes a new instance of InstanceBase class.
		/// </summary>
		public InstanceBase(){}

		/// <summary>
		/// Initializes a new instance of InstanceBase class.
		/// </summary>
		/// <param name="document">Defines the document</param>
		public InstanceBase(IXmlDocument document)
		{
			this._document = document;
		}

		/// <summary>
		/// Initializes a new instance of InstanceBase class.
		/// </summary>
		/// <param name="document">Defines the document</param>
		/// <param name="parent">Defines the parent node</param>
		public InstanceBase(IXmlDocument document, IXmlNode parent)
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

			// A new context table is made for each parse and passed to every hook for this one
			// element. "_NodeName" holds the element's tag, so a hook can tell which tag is being
			// read.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);

			// The switch has only a default case, so every attribute, whatever its name, is handed
			// to OnReadAttribute.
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
					case "object":
					{
						// Each child shares this node's document and takes this node as its
						// parent.
						UiObject objects = new UiObject(this._document, this);
						objects.FromXmlNode(childNode);
						this._objects.Add(objects);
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
				name = "instance";
			}
			XmlElement nodeCurrent;
			// With no document, a new one is made and the element becomes its root. With a given
			// document, the element is created but not attached, and the caller must append the
			// returned node.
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


			foreach(UiObject objects in this._objects)
			{
				nodeCurrent.AppendChild( objects.ToXmlNode(doc, "object") );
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

			// Name and IsEmptyElement are taken while the reader is still on the element. The
			// attribute loop below moves the reader onto attributes, where both describe the
			// attribute instead.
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

			// A self-closing element has no content and no end tag. Reading on from here would
			// consume the parent's following nodes.
			if (fNull)
			{
				this.OnAfterParse(context);
				return;
			}

			// After OnReadChildNode the reader already sits on the node after that child, because
			// the default Skip leaves it there. fAdvanceTag stops the loop from calling Read
			// again, which would pass over that node.
			bool fAdvanceTag = false;
			while ( fAdvanceTag || reader.Read() )
			{
				fAdvanceTag = false;

				// Child elements are fully consumed by their own ReadFrom or by Skip. So the first
				// end tag met here is this element's own, and the reader is left on it.
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}

				// Text, whitespace and comments between children are ignored.
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "object":
						{
							UiObject objects = new UiObject(this._document, this);
							objects.ReadFrom(reader);
							this._objects.Add(objects);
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
				name = "instance";
			}
			writer.WriteStartElement( name );

			// Attributes have to be written before any child content. An XmlWriter cannot add
			// attributes to an element once content has been written.
			this.OnAppendAttributes( writer );
			foreach(UiObject objects in this._objects)
			{
				objects.WriteTo(writer, "object");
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
			// WriteTo is given null, so the text uses the default "instance" tag whatever tag the
			// node was read from.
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
			// Skip consumes the whole unknown subtree and stops on the next node. An override must
			// also end past the child, because the caller sets fAdvanceTag and will not read
			// again.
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
