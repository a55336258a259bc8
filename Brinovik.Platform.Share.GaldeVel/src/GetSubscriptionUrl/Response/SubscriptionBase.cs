using Kumaraji.Xml.Stxd;
using System;
using System.Collections;
using System.Text;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Response
{
    /// <summary>
    /// 订阅地址
    /// </summary>
    [Serializable]
    public abstract class SubscriptionBase : IXmlNode
    {
        /// <summary>
        /// Subscription link of the GetSubscriptionUrl answer, carried only as the url attribute.
        /// The name comes from XmlNodeAttrBase.Url, so reading and writing stay in step.
        /// </summary>
        private IXmlDocument _document = null;
        private IXmlNode _parent = null;
        private string _url = null;

        /// <summary>
        /// 创建本节点的文档对象
        /// </summary>
        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        /// <summary>
        /// 父节点
        /// </summary>
        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// 订阅结果地址
        /// </summary>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public SubscriptionBase() {}
		
		public SubscriptionBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public SubscriptionBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		
		//解析XmlNode的内容到属性
		//node: 需要分析的XmlDocument或XmlNode
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) throw new ArgumentNullException("node");
			
			//Define an context variable to save status
			Hashtable context = new Hashtable();
			
			//Save XmlNodeName to context
			context["_NodeName"] = node.Name;
			
			//Event: The parsing is started, user can defines it's own initial actions in this event
			OnBeforeParse(context);
			
			//Reading the attributes ...
			foreach (XmlAttribute attr in node.Attributes)
			{
				//Call OnReadAttribute
				switch (attr.Name)
				{
					// Attribute names match case-sensitively. Any other attribute goes to
					// OnReadAttribute, so it is ignored unless a subclass handles it.
					case XmlNodeAttrBase.Url:	//Url
						_url = attr.Value;
						break;
					
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			
			//Reading the child nodes ...
			foreach (XmlNode childNode in node.ChildNodes)
			{
				//Call OnReadChildNode
				switch (childNode.Name)
				{				
					// This node knows no children, so every child node goes to the hook, including
					// text and comments.
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}
			
			//Event: The parsing is finished, user can defines it's own clean actions in this event
			OnAfterParse(context);
		}
		
		//生成XmlNode描述的内容
		//doc: 用于生成XmlNode的XmlDocument对象; 若该参数为空时, 则函数应该生成一个新的XmlDocument对象
		//name: 生成XmlNode的Name,例如: ToXmlNode(doc, "order")
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			//Verify if parameters contains valid values, otherwise use the default values
			if (name == null || name.Length < 1) name = "subscription";
			
			//Create Node
			XmlElement node; //The Node is Element
			// Without a document, a new one is made with this element as its root. With one, the
			// element is left detached, so the caller must append it.
			if (doc == null) //The doc variable doesnot contains a valid XmlDocument object
			{
				doc = new XmlDocument(); //Create an XmlDocument
				node = doc.CreateElement(name); //Create an XmlElement with the name
				doc.AppendChild(node); //Append the Node to the XmlDocument
			}else{
				node = doc.CreateElement(name); //Create an XmlElement with the name
			}
			
			//Construct the attributes
			DomHelper.AddAttribute(node, XmlNodeAttrBase.Url, TypeConvert.ToString(_url));
			
			//Return the XmlNode
			return node;
		}
		
		//从Reader中读取本节点
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			
			// Read before the attribute loop, because IsEmptyElement reads false once the reader
			// sits on an attribute.
			bool bIsEmptyElement = reader.IsEmptyElement;
			
			//Save XmlNodeName to context
			String sNodeName = reader.Name;
			
			//Define an context variable to save status
			Hashtable context = new Hashtable();
			context["_NodeName"] = sNodeName;
			
			//Event: The parsing is started, user can defines it's own initial actions in this event
			OnBeforeParse(context);
			
			//Reading the attributes ...
			while (reader.MoveToNextAttribute())
			{
				//Call OnReadAttribute
				switch (reader.Name)
				{
					case XmlNodeAttrBase.Url:	//Url
						_url = reader.Value;
						break;
					
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			
			//If the node is empty, no need to read it
			if (bIsEmptyElement)
			{
				// An empty element has no end tag. Returning here leaves the reader on the element
				// or its attribute, and OnAfterParse still runs.
				OnAfterParse(context);
				return;
			}
			
			//Reading the child nodes ...
			bool IsReadFilled = false;
			// IsReadFilled is set when a handler has already moved the reader past a child, so no
			// extra Read skips the next sibling.
			while(IsReadFilled || reader.Read())
			{
				IsReadFilled = false;
				// Stops on this element's own end tag and leaves the reader there for the caller.
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					//Is the current node end, you must break
					break;
				}
				
				//If the node type is not Element, the continue loop
				if (reader.NodeType != XmlNodeType.Element) continue;
				
				//Call OnReadChildNode
				String sName = reader.Name;
				switch (sName)
				{		
					default:
						OnReadChildNode(reader, context);
						break;
				}
				
				IsReadFilled = true;
			}
			
			//Event: The parsing is finished, user can defines it's own clean actions in this event
			OnAfterParse(context);
		}
		
		//写本节点到Writer
		public virtual void WriteTo(XmlWriter writer, String name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			
			//Verify if parameters contains valid values, otherwise use the default values
			if (name == null || name.Length < 1) name = "subscription";
			
			//Construct the node
			writer.WriteStartElement(name);
			
			//Construct the attributes
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.Url, TypeConvert.ToString(_url));
			
			// Hooks run after url and before any child, since XmlWriter accepts attributes only
			// before element content.
			OnAppendAttributes(writer);
			
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		
		public override String ToString()
		{
			// Gives a single-line fragment with no XML declaration, named subscription by default.
			XmlWriterSettings objSettings = new XmlWriterSettings();
			objSettings.Indent = false;
			objSettings.OmitXmlDeclaration = true;
			
			StringBuilder builder = new StringBuilder();
			XmlWriter objWriter = XmlWriter.Create(builder, objSettings);
			
			WriteTo(objWriter, null);
			
			// Close flushes the writer, so reading the builder earlier could return partial
			// output.
			objWriter.Close();
			
			return builder.ToString();
		}
		
		#region Event

		/// <summary>
		/// Event hook
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// Event hook
		/// </summary>
		protected virtual void OnReadAttribute(String name, String value, Hashtable context)
		{
		}

		/// <summary>
		/// Event hook
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// Event hook
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// The default skips the whole child element, leaving the reader on the next node,
			// which the read loop expects.
			reader.Skip();
		}

		/// <summary>
		/// Event hook
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		/// <summary>
		/// Event hook
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// Event hook
		/// </summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}

		#endregion
    }
}
