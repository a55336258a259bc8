using Kumaraji.Xml.Stxd;
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Response;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Response
{
    /// <summary>
    /// 查询支付历史应答
    /// </summary>
    [Serializable]
    public abstract class ResultBase : IXmlDocument, IXmlNode
    {
        /// <summary>
        /// Payment history answer: a code attribute and at most one payments child. It implements
        /// IXmlDocument, so it can stand as the document for its own children.
        /// </summary>
        private IXmlDocument _document = null;
        private IXmlNode _parent = null;
        private string _code = null;
        private Payments _payments;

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

        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }

        public Payments Payments
        {
            get
            {
                return _payments;
            }
            set
            {
                _payments = value;
            }
        }

        public ResultBase()
        {
            // A result built with no document serves as its own, and children made while parsing
            // share it.
            _document = this;
        }

        public ResultBase(IXmlDocument document)
        {
            _document = document;
        }

        public ResultBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        //解析XmlNode的内容到属性
		//node: 需要分析的XmlDocument或XmlNode
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node is XmlDocument) node = ((XmlDocument)node).DocumentElement;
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
					case "code":	//Code
						_code = attr.Value;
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
					// Each payments child gets a fresh Payments with this result as parent. If
					// several appear, only the last one is kept.
					case "payments":
						_payments = new Payments(_document, this);
						_payments.FromXmlNode(childNode);
						break;
						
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
			if (name == null || name.Length < 1) name = "result";
			
			//Create Node
			XmlElement node; //The Node is Element
			// Without a document, a new one is made with this element as root. With one, the
			// element is left detached for the caller to append.
			if (doc == null) //The doc variable doesnot contains a valid XmlDocument object
			{
				doc = new XmlDocument(); //Create an XmlDocument
				node = doc.CreateElement(name); //Create an XmlElement with the name
				doc.AppendChild(node); //Append the Node to the XmlDocument
			}else{
				node = doc.CreateElement(name); //Create an XmlElement with the name
			}
			
			//Construct the attributes
			DomHelper.AddAttribute(node, "code", TypeConvert.ToString(_code));
			
			//Construct the element(s)
			if (_payments != null) node.AppendChild(_payments.ToXmlNode(doc, "payments"));
			
			//Return the XmlNode
			return node;
		}

		//生成XmlNode描述的内容
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument objXmlDocument = new XmlDocument();
			// ToXmlNode leaves its element detached when given a document, so it is appended here
			// as the root.
			objXmlDocument.AppendChild(ToXmlNode(objXmlDocument, null));
			return objXmlDocument;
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
					case "code":	//Code
						_code = reader.Value;
						break;
					
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			
			//If the node is empty, no need to read it
			if (bIsEmptyElement)
			{
				// An empty element has no end tag, so this returns early and still runs
				// OnAfterParse.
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
					case "payments":
						_payments = new Payments(_document, this);
						_payments.ReadFrom(reader);
						// continue leaves IsReadFilled false, so Read runs again.
						// Payments.ReadFrom must therefore stop on the child's last node, not past
						// it.
						continue;
					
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
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			
			//Verify if parameters contains valid values, otherwise use the default values
			if (name == null || name.Length < 1) name = "result";
			
			//Construct the node
			writer.WriteStartElement(name);
			
			//Construct the attributes
			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code));
			
			// Hooks run after the code attribute and before the payments child, since XmlWriter
			// accepts attributes only before element content.
			OnAppendAttributes(writer);
			
			//Construct the element(s)
			if (_payments != null) _payments.WriteTo(writer, "payments");
			
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		
		//从Stream中装载XmlDocument
		public virtual void Load(Stream stream)
		{
			// A null XmlResolver stops the reader fetching external DTDs or entities.
			// MoveToContent skips the declaration, whitespace and comments, so ReadFrom starts on
			// the root element.
			XmlTextReader objReader = new XmlTextReader(stream);
			objReader.XmlResolver = null;
			objReader.MoveToContent();
			ReadFrom(objReader);
		}
		
		//从XML文件中装载XmlDocument
		public virtual void Load(string fileName)
		{
			// 0x100000 is a 1,048,576-byte (1 MiB) read buffer. FileShare.Read lets others read
			// the file at the same time, and a missing file throws FileNotFoundException.
			using (FileStream objStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 0x100000))
			{
				XmlTextReader objReader = new XmlTextReader(objStream);
				objReader.XmlResolver = null;
				objReader.MoveToContent();
				ReadFrom(objReader);
			}
		}
		
		//从TextReader中装载XmlDocument
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader objReader = new XmlTextReader(txtReader);
			objReader.XmlResolver = null;
			objReader.MoveToContent();
			ReadFrom(objReader);
		}
		
		//从XML字符串中装载XmlDocument
		public virtual void LoadXml(string xml)
		{
			// A null string makes StringReader throw ArgumentNullException before any parsing.
			XmlTextReader objReader = new XmlTextReader(new StringReader(xml));
			objReader.XmlResolver = null;
			objReader.MoveToContent();
			ReadFrom(objReader);
		}
		
		public override String ToString()
		{
			// Gives a single-line fragment with no XML declaration, named result by default.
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
