/*
 * Maps a short-cut-key element to and from a list of Key child objects. It works either through a
 * DOM XmlNode (FromXmlNode, ToXmlNode) or through a streaming XmlReader or XmlWriter (ReadFrom,
 * WriteTo). Both read paths run in the same order: OnBeforeParse with a fresh context table, then
 * the attributes, then the children, then OnAfterParse. Anything unrecognized goes to the
 * protected virtual hooks, so a derived class can extend the element. Each parsed Key gets this
 * object's document and this object as its parent, and ToString renders the element through
 * WriteTo.
 */
using System;
using System.Xml;
using System.Collections;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ApplySetting
{
	/// <summary>
	/// Brinovik/short-cut-key 元素
	/// </summary>
	[Serializable]
public	abstract  class ShortCutKeyBase : IXmlNode
	{
		IXmlDocument _document;
		public virtual IXmlDocument Document
		{
			get { return (_document); }
			set { _document = value; }
		}

		IXmlNode _parent;
		public virtual IXmlNode Parent
		{
			get { return (_parent); }
			set { _parent = value; }
		}

		#region Members of short-cut-key
        /// <summary>
        /// Starts as an empty collection and parsing only appends to it, so entries already present
        /// are kept and parsing the same element twice yields every Key twice.
        /// </summary>
        private KeyCollection _keys = new KeyCollection();
        
        public KeyCollection Keys
        {
            get { return _keys; }
            set { _keys = value; }
        }
		#endregion

		#region Constructors of short-cut-key
		/// <summary>
		/// 用缺省构造函数构造一个ShortCutKey对象
		/// </summary>
		public ShortCutKeyBase()
		{
		}

		/// <summary>
		/// 用指定的XML文档对象构造一个ShortCutKey对象
		/// </summary>
		/// <param name="document">XML文档对象</param>
		public ShortCutKeyBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// 用指定的XML文档对象和父节点对象构造一个ShortCutKey对象
		/// </summary>
		/// <param name="document">XML文档对象, XmlDocument对象</param>
		/// <param name="parent">父节点对象, XmlNode对象</param>
		public ShortCutKeyBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Methods of short-cut-key
		/// <summary>
		/// 从XmlNode对象中反序列化ShortCutKey对象
		/// </summary>
		/// <param name="node">XML节点对象, XmlNode对象</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if( node==null )
				throw new ArgumentNullException("node");

			// The context table lives for one parse and is passed to every hook, so a derived
			// class can carry state from OnBeforeParse to OnAfterParse; _NodeName holds the
			// element's actual name.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			#region Parse all attributes from node to short-cut-key
			// This element recognizes no attribute of its own, so every attribute is forwarded to
			// OnReadAttribute.
			foreach( XmlAttribute attr in node.Attributes )
			{
				switch( attr.Name )
				{
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			#endregion			


			// ChildNodes also contains text, whitespace and comment nodes; their names such as
			// #text fall to the default branch and reach OnReadChildNode.
			foreach( XmlNode childNode in node.ChildNodes )
			{
				switch( childNode.Name )
				{
					case "Key":
                        Key k = new Key(_document, this);
                        k.FromXmlNode(childNode);
                        _keys.Add(k);
						break;
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// 将ShortCutKey对象序列化为XmlNode对象
		/// </summary>
		/// <param name="doc">XML文档对象, XmlDocument对象</param>
		/// <param name="name">元素名称, 如果该参数为null或空串, 则使用父XML节点的名称</param>
		/// <returns>序列化对象, XmlElement对象</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, String name)
        {
			// A null or empty name falls back to the element name short-cut-key.
			if (name == null || name.Length < 1)
				name = "short-cut-key";

			XmlElement node;
			// Without a document, a new one is created and the element becomes its root; with a
			// supplied document the element is created but left unattached, so the caller must
			// append the returned node.
			if (doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else {
				node = doc.CreateElement(name);
			}

            // Only Key children are emitted; unlike WriteTo, this path calls neither
            // OnAppendAttributes nor OnAppendChildNodes.
            foreach (Key k in _keys)
            {
                node.AppendChild(k.ToXmlNode(doc, "Key"));
            }

            


			return (node);
		}

		/// <summary>
		/// 从XmlReader对象读入一个ShortCutKey对象
		/// </summary>
		/// <param name="reader">XmlReader对象, XmlReader对象</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if( reader==null )
				throw new ArgumentNullException("reader");

			// IsEmptyElement and Name are captured before MoveToNextAttribute puts the reader on
			// attribute nodes, where IsEmptyElement is false and Name is the attribute's name.
			Boolean isEmpty = reader.IsEmptyElement;
			String nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);

			#region Parse all attributes from node to short-cut-key
			while( reader.MoveToNextAttribute() )
			{
				switch( reader.Name )
				{
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			#endregion
			// A self-closing short-cut-key has no children and no end tag, so reading further
			// would consume nodes that belong to the parent.
			if( isEmpty )
			{
				OnAfterParse(context);
				return;
			}
			// reserved is set when the previous handler already moved the reader onto the
			// following node, as Skip does; the next pass then examines that node instead of
			// calling Read and losing it.
			Boolean reserved = false;
			while( reserved || reader.Read() )
			{
				reserved = false;
				// The first end element met here is this element's own end tag, because each child
				// element is consumed by its handler; the reader is left on it for the caller.
				if( reader.NodeType==XmlNodeType.EndElement )
					break;
				if( reader.NodeType != XmlNodeType.Element )
					continue;

				switch( reader.Name )
				{
					case "Key":
					{
                        Key k = new Key(_document, this);
                        k.ReadFrom(reader);
                        _keys.Add(k);
						break;
					}
					default:
					{
						OnReadChildNode(reader, context);
						reserved = true;
						break;
					}
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// 将ShortCutKey对象写入XmlWriter对象
		/// </summary>
		/// <param name="writer">XmlWriter对象, XmlWriter对象</param>
		/// <param name="name">元素名称, 如果该参数为null或空串, 则使用父XML节点的名称</param>
		public virtual void WriteTo(XmlWriter writer, String name)
		{
			if( writer==null )
				throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "short-cut-key";
			// Hook attributes are written before any Key, since XmlWriter accepts attributes only
			// before child content.
			writer.WriteStartElement(name);

			OnAppendAttributes(writer);

            foreach (Key k in _keys)
            {
                k.WriteTo(writer, "Key");
            }




			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		///  创建 XML 格式的打开指定的快捷键，将激活该快捷键。
		/// </summary>
		public override string ToString()
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// The writer produces no indentation and no XML declaration; Close flushes it, so the
			// StringBuilder holds the full text only after that call.
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
			WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}

		/// <summary>
		/// 给派生类一个机会来准备解析short-cut-key元素
		/// </summary>
		/// <param name="context">上下文变量</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// 派生类可以覆盖此方法来支持自定义属性的解析
		/// </summary>
		/// <param name="name">属性名</param>
		/// <param name="value">属性值</param>
		/// <param name="context">上下文变量</param>
		protected virtual void OnReadAttribute(String name, String value, Hashtable context)
		{
		}

		/// <summary>
		/// 派生类可以覆盖此方法来支持自定义子节点的解析
		/// </summary>
		/// <param name="node">需要解析的XmlNode对象</param>
		/// <param name="context">上下文变量</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// 派生类可以覆盖此方法来支持自定义子节点的解析
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="context">上下文变量</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// The default skips the unknown element with its whole subtree; an override must
			// likewise leave the reader past the element, because the caller sets reserved and
			// does not call Read before inspecting the next node.
			reader.Skip();
		}

		/// <summary>
		/// 给派生类一个机会来解析完short-cut-key元素
		/// </summary>
		/// <param name="context">上下文变量</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		/// <summary>
		/// 派生类可以覆盖此方法来为自身添加更多的属性序列化信息
		/// </summary>
		/// <param name="writer">XmlWriter对象</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// 派生类可以覆盖此方法来为自身添加更多的子节点序列化信息
		/// </summary>
		/// <param name="writer">XmlWriter对象</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}
        #endregion
	}
}
