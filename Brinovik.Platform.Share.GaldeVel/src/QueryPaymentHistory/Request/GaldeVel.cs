/*
 * Converts XML request and response messages to objects and back, along two routes: a DOM route
 * (FromXmlNode, ToXmlNode, ToXmlDocument) and a streaming route (ReadFrom, WriteTo, the Load
 * overloads and ToString). RequestBase, PaymentBase and ShareCredentialAcquireServiceBase follow
 * one pattern. Attributes and child elements they know are mapped to fields, and anything else
 * goes to protected virtual hooks that subclasses can override; a new Hashtable context is carried
 * through the hooks of a single parse. Child objects created while parsing receive the owning
 * document and their parent, so a parsed tree keeps references back up to its document. The other
 * classes only forward their constructors, or hold public constants that name XML elements and
 * attributes.
 */
namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Request
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 请求报文
    /// </summary>
    [Serializable]
    public abstract class RequestBase : IXmlDocument, IXmlNode
    {
        #region 属性

        /// <summary>
        /// 文档对象引用
        /// </summary>
        public virtual IXmlDocument Document
        {
            // Returns the stored reference. After the parameterless constructor this is the
            // request instance itself; after the other constructors it is whatever document was
            // passed in, including null.
            get
            {
                return this._document;
            }
            // No check is made, so null is accepted. Later parses pass whatever is stored here to
            // each new Payment they create.
            set
            {
                this._document = value;
            }
        }

        /// <summary>
        /// 父级节点对象引用
        /// </summary>
        public virtual IXmlNode Parent
        {
            // Only the two-argument constructor or this setter gives it a value; the parameterless
            // and one-argument constructors leave it null.
            get
            {
                return this._parent;
            }
            // Stored as given, with no check that this object appears among the new parent's
            // children.
            set
            {
                this._parent = value;
            }
        }

		/// <summary>
		/// Holds the document passed to a constructor, or this instance for the parameterless one.
		/// Both parse routes hand it to each Payment they create.
		/// </summary>
		private IXmlDocument _document = null;
        /// <summary>
        /// Set only by the two-argument constructor or the Parent setter; parsing never changes it.
        /// </summary>
        private IXmlNode _parent = null;
		/// <summary>
		/// Null until it is assigned or a payment child is parsed. WriteTo and ToXmlNode leave out
		/// the payment element while it is null.
		/// </summary>
		private Payment _payment;
        
        /// <summary>
        /// 支付记录
        /// 
        /// </summary>
        public Payment Payment
        {
            get
            {
                return this._payment;
            }
            // Assigning null drops the payment element from later output. A later parse of input
            // that holds a payment child replaces whatever was assigned here.
            set
            {
                this._payment = value;
            }
        }

        #endregion

        #region 构造方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public RequestBase()
        {
			// With no outer document given, the request serves as its own document, so Payment
			// objects created during parsing get this instance as their Document.
			this._document = this;
        }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public RequestBase(IXmlDocument document)
        {
			// Parent stays null here. Passing null for document also leaves Document null, unlike
			// the parameterless constructor, which points it at this instance.
			this._document = document;
        }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public RequestBase(IXmlDocument document, IXmlNode parent)
        {
			// Used when the request sits inside another node. Both references are stored exactly
			// as passed, with no null checks.
			this._document = document;
            this._parent = parent;
        }
        
        #endregion
        
        #region 格式转换



        /// <summary>
        /// 从XML节点加载数据
        /// </summary>
        /// <param name="node">XML节点</param>
        public virtual void FromXmlNode(XmlNode node)
        {
            // Only the argument itself is checked. The node should be an element, because its
            // attribute collection is enumerated below.
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // A new context is made for each call, so anything a hook stores in it does not carry
            // over to the next parse. It starts with the element's qualified name under _NodeName,
            // for example "request", and every hook of this parse receives it.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;

            // Runs before any attribute or child is read, so an override can seed the context or
            // clear values left over from an earlier parse.
            this.OnBeforeParse(context);
            
            // RequestBase maps no attributes itself, so every attribute is passed to
            // OnReadAttribute, in document order.
            foreach (XmlAttribute attribute in node.Attributes)
            {
                string name = attribute.Name;
                // The switch has only a default branch. Giving the request a mapped attribute
                // means adding a case here, a matching case in ReadFrom, and the output in
                // ToXmlNode and WriteTo.
                switch (attribute.Name)
                {
                	default:
			            this.OnReadAttribute(attribute.Name, attribute.Value, context);
			            break;
			    }
            }
            
            // ChildNodes also yields text, whitespace and comment nodes, and on this route they
            // reach OnReadChildNode. ReadFrom, in contrast, drops non-element nodes before any
            // hook sees them.
            foreach (XmlNode subNode in node.ChildNodes)
            {
                string name = subNode.Name;
                switch (name)
                {
					// The match is exact and case-sensitive on the qualified name, so "Payment",
					// or a prefixed name such as "p:payment", goes to the hook instead.
					case "payment":
						// A new Payment is built for each payment child, so with two payment
						// elements the second one replaces the first. The new object receives this
						// request's document and this request as its parent.
						this._payment = new Payment(this._document, this);
						this._payment.FromXmlNode(subNode);
						break;
					default:
			            // Unknown children are passed on. The default hook ignores them, so unless
			            // a subclass overrides it they are dropped without any error.
			            this.OnReadChildNode(subNode, context);
			            break;
                }
            }

            // Runs once all attributes and children have been handled, so an override can check or
            // adjust what was read.
            this.OnAfterParse(context);
        }
        
        /// <summary>
        /// 转换为XmlNode对象
        /// </summary>
        /// <param name="doc">XmlDocument对象</param>
        /// <param name="name">根节点名称（如果不指定则以类名做为根节点名称）</param>
        /// <returns>返回XmlNode对象</returns>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to "request"; any other string is used as the
            // element name unchanged.
            if (name == null || name.Length < 1)
            {
                name = "request";
            }

            XmlElement node = null;
            
            // With no document supplied, a new XmlDocument is created and the element becomes its
            // root. The caller can reach that document through the returned node's OwnerDocument.
            if (doc == null)
            {
                doc = new XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            }
            else
            {
                // With the caller's document, the element is created but not attached. Appending
                // it is left to the caller, as ToXmlDocument does.
                node = doc.CreateElement(name);
            }
            
            // The payment element is built in the same document so that it can be appended here.
            // By this point doc is never null, because both branches above assign it.
            if (this._payment != null)
			    node.AppendChild(this._payment.ToXmlNode(doc, "payment"));

            // Only the payment child is produced on this route. OnAppendAttributes and
            // OnAppendChildNodes are not called, so content written by those overrides appears
            // only through WriteTo and ToString.
            return node;
        }



        /// <summary>
        /// 转换为XmlDocument对象
        /// </summary>
        /// <returns>返回XmlDocument对象</returns>
        public virtual XmlDocument ToXmlDocument()
        {
            // The document is created here and passed in, so ToXmlNode does not attach the element
            // itself. The single AppendChild below then makes it the root.
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(this.ToXmlNode(doc, null));
            return doc;
        }



        /// <summary>
        /// 读取XML内容
        /// </summary>
        /// <param name="reader">XML读取器</param>
        /// <remarks>如果发生异常，则可能已经读取了一部分数据</remarks>
        public virtual void ReadFrom(XmlReader reader)
        {
            // A null reader fails at once, before any hook has run.
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // The emptiness flag and the name must be read while the reader is still on the
            // element. After MoveToNextAttribute the reader sits on an attribute, where
            // IsEmptyElement is false and Name is the attribute's name.
            bool isEmpty = reader.IsEmptyElement;
            string elementName = reader.Name;
            
            // A new context holds the element name, as on the DOM route, so hooks can be written
            // once and serve both routes.
            Hashtable context = new Hashtable();
            context["_NodeName"] = elementName;

            this.OnBeforeParse(context);
            
            // Steps through the element's attributes and leaves the reader on the last one. When
            // there are no attributes it returns false at once and the reader stays on the
            // element.
            while (reader.MoveToNextAttribute())
            {
                string name = reader.Name;
                switch (name)
                {
                	default:
			            // Name and Value belong to the attribute the reader is currently on, not
			            // to the element.
			            this.OnReadAttribute(reader.Name, reader.Value, context);
			            break;
			    }
            }
            
            // For an empty element such as <request/> there is no content and no end tag, so no
            // further Read is done. The reader is left on the element or on its last attribute.
            if (isEmpty)
            {
                // OnAfterParse runs on both branches, so an override sees the same sequence of
                // calls whether or not the element had content.
                this.OnAfterParse(context);
            }
            else
            {
                // hasRead records that the reader has already moved onto the next node, so the
                // loop must not call Read again. Without it, the sibling that follows a skipped
                // child would itself be stepped over unseen.
                bool hasRead = false;
                // Example with <request><a/><b/></request>: Read moves to a, and the default hook
                // skips it, landing on b. hasRead keeps that position, b is skipped the same way
                // and lands on </request>, and that end tag stops the loop.
                while (hasRead || reader.Read())
                {
                    // Reset before each node is handled, so only the hook branch can make the next
                    // pass skip its Read.
                    hasRead = false;
                    // This relies on each branch consuming its child completely, so that the first
                    // end tag met at this level is the request's own closing tag.
                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        break;
                    }
                    else if (reader.NodeType != XmlNodeType.Element)
                    {
                        // Text, whitespace, comments and processing instructions between children
                        // are passed over without reaching any hook.
                        continue;
                    }
                    
                    string name = reader.Name;
                    switch (name)
                    {
						case "payment":
							// Payment.ReadFrom is called with the reader on the payment start tag.
							// hasRead stays false, so the next Read moves on from wherever that
							// call leaves the reader.
							this._payment = new Payment(this._document, this);
							this._payment.ReadFrom(reader);
							break;
						default:
				            // The hook must leave the reader on the node after the child, as Skip
				            // does. An override that reads nothing would make the loop meet the
				            // same element again, because hasRead suppresses the next Read, and
				            // the loop would never end.
				            this.OnReadChildNode(reader, context);
				            hasRead = true;
				            break;
                    }
                }
                
                // Runs after the loop, whether it ended on the closing tag or because Read
                // returned false.
                this.OnAfterParse(context);
            }
        }
        
        /// <summary>
        /// 写入XML内容
        /// </summary>
        /// <param name="writer">XML写入器</param>
        /// <param name="name">根节点名称（如果不指定则以类名做为根节点名称）</param>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            // Checked before anything is written, so a null writer leaves no partial element
            // behind.
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            
            // The same fallback as ToXmlNode, so both routes produce a root named "request" by
            // default.
            if (name == null || name.Length < 1)
            {
                name = "request";
            }
            
            // An XmlWriter accepts attributes only before any child content. That is why
            // OnAppendAttributes runs before the payment element and OnAppendChildNodes after it.
            writer.WriteStartElement(name);
            
            // Overrides may write only attributes here. Writing content at this point would make
            // later attribute writes by other code invalid on the writer.
            this.OnAppendAttributes(writer);
           
            #region payment

            // The child is always written as "payment", whatever root name was passed in.
            if (this._payment != null)
			    this._payment.WriteTo(writer, "payment");
	    
		    #endregion

            // Content from this hook always follows the payment element in the output.
            this.OnAppendChildNodes(writer);
            
            // Closes the element opened above. With no payment and hooks that write nothing, the
            // result is an empty element such as <request />.
            writer.WriteEndElement();
        }



        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="stream">流对象</param>
        public virtual void Load(Stream stream)
        {
			// The reader is never closed and the stream stays open; disposing the stream is left
			// to the caller.
			XmlTextReader xmlReader = new XmlTextReader(stream);
			// Setting XmlResolver to null stops the reader from fetching external resources, such
			// as DTDs or external entities, through a resolver.
			xmlReader.XmlResolver = null;
			// MoveToContent skips the XML declaration, comments and whitespace, so ReadFrom starts
			// on the root element.
			xmlReader.MoveToContent();
			// Parsing starts at the root whatever its name. The name is only recorded in the
			// context and is never compared with "request".
			this.ReadFrom(xmlReader);
        }
        
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="fileName">文件名</param>
        public virtual void Load(string fileName)
        {
			// Opens the file read-only with a buffer of 1024 * 1024 = 1,048,576 bytes.
			// FileShare.Read lets other readers open the file at the same time. The using block
			// closes it even when parsing throws, which can happen after part of the data has
			// already been stored in this object.
			using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, (1024 * 1024)))
			{
				XmlTextReader xmlReader = new XmlTextReader(fileStream);
				xmlReader.XmlResolver = null;
				xmlReader.MoveToContent();
				this.ReadFrom(xmlReader);
			}
        }
        
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="txtReader">文本读取器</param>
        public virtual void Load(TextReader txtReader)
        {
			// Works like Load(Stream) but on characters, so the reader performs no byte-level
			// encoding detection. The TextReader is left open for the caller.
			XmlTextReader xmlReader = new XmlTextReader(txtReader);
			xmlReader.XmlResolver = null;
			xmlReader.MoveToContent();
			this.ReadFrom(xmlReader);
        }
        
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="xml">XML文本</param>
        public virtual void LoadXml(string xml)
        {
			// Wraps the text in a StringReader; a null string makes the StringReader constructor
			// throw ArgumentNullException before any parsing starts.
			XmlTextReader xmlReader = new XmlTextReader(new StringReader(xml));
			xmlReader.XmlResolver = null;
			xmlReader.MoveToContent();
			this.ReadFrom(xmlReader);
        }
        

        
        #endregion
        
        #region 其它
        
        /// <summary>
        /// 返回XML字符串表示
        /// </summary>
        /// <returns>XML字符串表示</returns>
        public override string ToString()
        {
            // Produces compact output with no indentation and no XML declaration, so the string
            // begins directly with the root start tag.
            XmlWriterSettings settings = new XmlWriterSettings();

            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			// The writer appends its output to sb rather than to a file or stream.
			XmlWriter writer = XmlWriter.Create(sb, settings);
			
			// A null name selects the default root name "request".
			this.WriteTo(writer, null);
			
			// Close flushes the writer's buffered output into sb. Reading sb before this could
			// return incomplete text.
			writer.Close();
			
			return sb.ToString();
        }
        
        #endregion
        
        #region 虚方法
        
        /// <summary>
        /// 解析之前发生
        /// </summary>
        /// <param name="context">执行上下文</param>
        protected virtual void OnBeforeParse(Hashtable context)
        {
        }
        
        /// <summary>
        /// 正在解析属性时发生
        /// </summary>
        /// <param name="name">属性名</param>
        /// <param name="value">属性值</param>
        /// <param name="context">执行上下文</param>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        {
        }
        
        /// <summary>
        /// 正在解析子节点时发生
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <param name="context">执行上下文</param>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        {
        }
        
        /// <summary>
        /// 正在解析子节点时发生
        /// </summary>
        /// <param name="reader">XML阅读器</param>
        /// <param name="context">执行上下文</param>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            // Skip moves past the whole child element, descendants included, to the node after it.
            // That is the position ReadFrom expects once it sets hasRead.
            reader.Skip();
        }
        
        /// <summary>
        /// 解析完之后发生
        /// </summary>
        /// <param name="context">执行上下文</param>
        protected virtual void OnAfterParse(Hashtable context)
        {
        }
        
        /// <summary>
        /// 正在输出属性时发生
        /// </summary>
        /// <param name="writer">XML输出器</param>
        protected virtual void OnAppendAttributes(XmlWriter writer)
        {
        }
        
        /// <summary>
        /// 正在输出子节点时发生
        /// </summary>
        /// <param name="writer">XML输出器</param>
        protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
        }
        
        #endregion
    }
}
namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 支付记录
    /// </summary>
    [Serializable]
    public abstract class PaymentBase : IXmlNode
    {
        #region 属性

        /// <summary>
        /// 文档对象引用
        /// </summary>
        public virtual IXmlDocument Document
        {
            // PaymentBase implements only IXmlNode, and its parameterless constructor leaves this
            // reference null; only the two constructors that take a document set it.
            get
            {
                return this._document;
            }
            // No validation; the value is stored as given and is not used by the parsing or
            // writing code below.
            set
            {
                this._document = value;
            }
        }

        /// <summary>
        /// 父级节点对象引用
        /// </summary>
        public virtual IXmlNode Parent
        {
            // Null unless given through the two-argument constructor or this setter.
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
		/// Unlike RequestBase, nothing points this at the instance itself, so a standalone
		/// PaymentBase has a null Document.
		/// </summary>
		private IXmlDocument _document = null;
        private IXmlNode _parent = null;
        
		/// <summary>
		/// Holds the seq-no attribute as raw text. Null means the attribute was missing from parsed
		/// input or was never assigned.
		/// </summary>
		private string _seqNo = null;
        
        /// <summary>
        /// 交易流水号
        /// </summary>
        public string SeqNo
        {
            get
            {
                return this._seqNo;
            }
            // Any string, including an empty one, is accepted; no format is enforced.
            set
            {
                this._seqNo = value;
            }
        }
        #endregion

        #region 构造方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public PaymentBase()
        {
        }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public PaymentBase(IXmlDocument document)
        {
			// Parent stays null; the document reference is stored as passed.
			this._document = document;
        }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public PaymentBase(IXmlDocument document, IXmlNode parent)
        {
			// This is the form RequestBase uses when it creates a Payment while parsing, passing
			// its own document and itself.
			this._document = document;
            this._parent = parent;
        }
        
        #endregion
        
        #region 格式转换

        /// <summary>
        /// 从XML节点加载数据
        /// </summary>
        /// <param name="node">XML节点</param>
        public virtual void FromXmlNode(XmlNode node)
        {
            // Same null check as RequestBase, made before the context is created or any hook runs.
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // A new context for each call, seeded with the element's qualified name, for example
            // "payment".
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;

            // Runs before seq-no is read, so an override cannot see the new SeqNo yet but can
            // prepare the context.
            this.OnBeforeParse(context);
            
            // seq-no is the only attribute mapped to a field; every other attribute goes to
            // OnReadAttribute in document order.
            foreach (XmlAttribute attribute in node.Attributes)
            {
                string name = attribute.Name;
                switch (attribute.Name)
                {
                	// The match is exact, so "Seq-No" or a prefixed name would reach the hook
                	// instead of setting SeqNo.
                	case "seq-no":
			            // SeqNo is only overwritten when the attribute is present. A parse of
			            // input without seq-no keeps any value that was set earlier.
			            this._seqNo = attribute.Value;
                        break;
                	default:
			            this.OnReadAttribute(attribute.Name, attribute.Value, context);
			            break;
			    }
            }
            
            // No child element is mapped by this class. Every child node, text included, goes to
            // OnReadChildNode, which does nothing by default.
            foreach (XmlNode subNode in node.ChildNodes)
            {
                string name = subNode.Name;
                this.OnReadChildNode(subNode, context);
            }

            // Runs after seq-no and the children have been handled, so an override sees the final
            // SeqNo.
            this.OnAfterParse(context);
        }
        
        /// <summary>
        /// 转换为XmlNode对象
        /// </summary>
        /// <param name="doc">XmlDocument对象</param>
        /// <param name="name">根节点名称（如果不指定则以类名做为根节点名称）</param>
        /// <returns>返回XmlNode对象</returns>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name becomes "payment", the same name RequestBase uses for this
            // child.
            if (name == null || name.Length < 1)
            {
                name = "payment";
            }

            XmlElement node = null;
            
            // Without a document, a new one is created with this element as its root, reachable
            // afterwards through the node's OwnerDocument.
            if (doc == null)
            {
                doc = new XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            }
            else
            {
                // The element is created in the caller's document but left detached;
                // RequestBase.ToXmlNode appends it to the request element.
                node = doc.CreateElement(name);
            }
            

            // The value passes through TypeConvert.ToString before DomHelper.AddAttribute puts it
            // on the element. How a null SeqNo is rendered is decided by those helpers.
            DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(this._seqNo), null);

            // As in RequestBase.ToXmlNode, no output hooks are called on this route.
            return node;
        }

        /// <summary>
        /// 读取XML内容
        /// </summary>
        /// <param name="reader">XML读取器</param>
        /// <remarks>如果发生异常，则可能已经读取了一部分数据</remarks>
        public virtual void ReadFrom(XmlReader reader)
        {
            // Fails before the context is built if no reader is supplied.
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Both values are taken before the attribute loop below moves the reader onto an
            // attribute.
            bool isEmpty = reader.IsEmptyElement;
            string elementName = reader.Name;
            
            Hashtable context = new Hashtable();
            context["_NodeName"] = elementName;

            this.OnBeforeParse(context);
            
            // Walks the attributes, leaving the reader on the last one, or on the element if there
            // are none.
            while (reader.MoveToNextAttribute())
            {
                string name = reader.Name;
                switch (name)
                {
                	// Mirrors the DOM route's attribute mapping, so both routes set SeqNo from the
                	// same attribute name.
                	case "seq-no":
			            this._seqNo = reader.Value;
			            break;
                	default:
			            this.OnReadAttribute(reader.Name, reader.Value, context);
			            break;
			    }
            }
            
            // For example, with <payment seq-no="7"/>, SeqNo becomes "7", OnAfterParse runs, and
            // the reader stays on the seq-no attribute. The caller's next Read then moves past the
            // element.
            if (isEmpty)
            {
                this.OnAfterParse(context);
            }
            else
            {
                // Uses the same hasRead scheme as RequestBase.ReadFrom, but every child element
                // goes to the hook, since this class maps none.
                bool hasRead = false;
                while (hasRead || reader.Read())
                {
                    hasRead = false;
                    // Reached when the element's own closing tag comes up, provided the hook
                    // consumed each child fully.
                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        break;
                    }
                    else if (reader.NodeType != XmlNodeType.Element)
                    {
                        // Non-element nodes such as text and whitespace are passed over here and
                        // never reach a hook.
                        continue;
                    }
                    
                    string name = reader.Name;
                    // hasRead is set every time, so an override of OnReadChildNode(XmlReader) must
                    // always move past the child, or the same element is handed to it again
                    // without end.
                    this.OnReadChildNode(reader, context);
                    hasRead = true;
                }
                
                // Leaves the reader on the closing tag. RequestBase.ReadFrom's next Read then
                // moves beyond it.
                this.OnAfterParse(context);
            }
        }
        
        /// <summary>
        /// 写入XML内容
        /// </summary>
        /// <param name="writer">XML写入器</param>
        /// <param name="name">根节点名称（如果不指定则以类名做为根节点名称）</param>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            // Checked before the start tag is written.
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            
            // The default matches ToXmlNode, so both routes produce the same root name.
            if (name == null || name.Length < 1)
            {
                name = "payment";
            }
            
            writer.WriteStartElement(name);
            

            // seq-no is written first and OnAppendAttributes after it, so both come before any
            // child content from OnAppendChildNodes.
            XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(this._seqNo), null);
            

            // Overrides may add only attributes here, because seq-no has been written and no
            // content has been written yet.
            this.OnAppendAttributes(writer);

            this.OnAppendChildNodes(writer);
            
            // With no content from the hooks, the writer closes the element in its short form.
            writer.WriteEndElement();
        }
        
        #endregion
        
        #region 其它
        
        /// <summary>
        /// 返回XML字符串表示
        /// </summary>
        /// <returns>XML字符串表示</returns>
        public override string ToString()
        {
            // Compact settings: no indentation and no XML declaration.
            XmlWriterSettings settings = new XmlWriterSettings();

            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			
			// A null name gives a root named "payment".
			this.WriteTo(writer, null);
			
			writer.Close();
			
			// Returned only after Close has flushed the writer into sb.
			return sb.ToString();
        }
        
        #endregion
        
        #region 虚方法
        
        /// <summary>
        /// 解析之前发生
        /// </summary>
        /// <param name="context">执行上下文</param>
        protected virtual void OnBeforeParse(Hashtable context)
        {
        }
        
        /// <summary>
        /// 正在解析属性时发生
        /// </summary>
        /// <param name="name">属性名</param>
        /// <param name="value">属性值</param>
        /// <param name="context">执行上下文</param>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        {
        }
        
        /// <summary>
        /// 正在解析子节点时发生
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <param name="context">执行上下文</param>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        {
        }
        
        /// <summary>
        /// 正在解析子节点时发生
        /// </summary>
        /// <param name="reader">XML阅读器</param>
        /// <param name="context">执行上下文</param>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            // The default skips the child with its whole subtree, which is where ReadFrom expects
            // the reader to be once it sets hasRead.
            reader.Skip();
        }
        
        /// <summary>
        /// 解析完之后发生
        /// </summary>
        /// <param name="context">执行上下文</param>
        protected virtual void OnAfterParse(Hashtable context)
        {
        }
        
        /// <summary>
        /// 正在输出属性时发生
        /// </summary>
        /// <param name="writer">XML输出器</param>
        protected virtual void OnAppendAttributes(XmlWriter writer)
        {
        }
        
        /// <summary>
        /// 正在输出子节点时发生
        /// </summary>
        /// <param name="writer">XML输出器</param>
        protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
        }
        
        #endregion
    }
}



namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// Adds no members. Its constructors pass their arguments to PaymentBase unchanged, so all
    /// parsing and writing behaviour comes from PaymentBase.
    /// </summary>
    [Serializable()]
    public class Payment : PaymentBase
    {

        #region Construct
        /// <summary>
        /// 构造函数
        /// </summary>
        public Payment(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public Payment(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public Payment(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}

namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Request
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 请求报文
    /// </summary>
    [Serializable()]
    public class Ivr : IvrBase
    {
        #region Construct
        /// <summary>
        /// 构造函数
        /// </summary>
        public Ivr() {}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public Ivr(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public Ivr(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using Kumaraji.Xml.Stxd;

    #region class XmlNode
	/// <summary>
	/// Adds no members; static members declared on XmlNodeNameBase can be reached through this type
	/// name as well.
	/// </summary>
	[Serializable()]
    public class XmlNodeName : XmlNodeNameBase
    {
 		/// <summary>
 		/// A public parameterless constructor lets the class be instantiated, though it has no
 		/// instance state of its own.
 		/// </summary>
 		public XmlNodeName(){}
    }
	#endregion

    #region class XmlNodeAttr
	/// <summary>
	/// Adds no members; static members of XmlNodeAttrBase can be reached through this name.
	/// </summary>
	[Serializable()]
    public class XmlNodeAttr : XmlNodeAttrBase
    {
		public XmlNodeAttr(){}
    }
	#endregion

}


namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 推送信息查询服务
    /// </summary>
    [Serializable()]
    public class SimpleInfoPushingService : SimpleInfoPushingServiceBase
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public SimpleInfoPushingService(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public SimpleInfoPushingService(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public SimpleInfoPushingService(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}


namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 真实登录账户信息获取服务
    /// </summary>
    [Serializable]
    public abstract class ShareCredentialAcquireServiceBase : IXmlDocument, IXmlNode
    {
        #region 属性

        /// <summary>
        /// 文档对象引用
        /// </summary>
        public virtual IXmlDocument Document
        {
            // Returns the stored document, which is this object itself after the parameterless
            // constructor.
            get
            {
                return this._document;
            }
            // Stored as given, with no null check.
            set
            {
                this._document = value;
            }
        }

        /// <summary>
        /// 父级节点对象引用
        /// </summary>
        public virtual IXmlNode Parent
        {
            // Null unless the two-argument constructor or the setter supplied a value.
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
		/// Points at the instance itself after parameterless construction, as in RequestBase.
		/// </summary>
		private IXmlDocument _document = null;
        private IXmlNode _parent = null;
        
		/// <summary>
		/// Holds the url attribute as raw text; it is neither parsed nor checked as a URI.
		/// </summary>
		private string _url = null;
        
        /// <summary>
        /// 地址
        /// </summary>
        public string Url
        {
            get
            {
                return this._url;
            }
            // Any string, or null, is accepted. Null is passed through TypeConvert.ToString when
            // the element is written.
            set
            {
                this._url = value;
            }
        }
        #endregion

        #region 构造方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public ShareCredentialAcquireServiceBase()
        {
			// Parameterless construction makes the object its own document, as RequestBase does.
			this._document = this;
        }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public ShareCredentialAcquireServiceBase(IXmlDocument document)
        {
			// Leaves Parent null and stores the given document, even if it is null.
			this._document = document;
        }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public ShareCredentialAcquireServiceBase(IXmlDocument document, IXmlNode parent)
        {
			// Both references are stored unchanged; no link back from the parent is made here.
			this._document = document;
            this._parent = parent;
        }
        
        #endregion

        #region 格式转换

        /// <summary>
        /// 从XML节点加载数据
        /// </summary>
        /// <param name="node">XML节点</param>
        public virtual void FromXmlNode(XmlNode node)
        {
            // A null node is refused before any hook runs.
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // A new context for this parse, keyed "_NodeName" with the element's qualified name.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;

            this.OnBeforeParse(context);
            
            // url is the only attribute mapped to a field; any others reach OnReadAttribute in
            // document order.
            foreach (XmlAttribute attribute in node.Attributes)
            {
                string name = attribute.Name;
                switch (attribute.Name)
                {
                	// Exact, case-sensitive match; "URL" would go to the hook and leave Url
                	// unchanged.
                	case "url":
			            this._url = attribute.Value;
                        break;
                	default:
			            this.OnReadAttribute(attribute.Name, attribute.Value, context);
			            break;
			    }
            }
            
            // No children are mapped. Each child node reaches OnReadChildNode, whose default does
            // nothing, so on this route child content is discarded.
            foreach (XmlNode subNode in node.ChildNodes)
            {
                string name = subNode.Name;
                this.OnReadChildNode(subNode, context);
            }

            // Runs last, after Url has been set from the attributes.
            this.OnAfterParse(context);
        }
        
        /// <summary>
        /// 转换为XmlNode对象
        /// </summary>
        /// <param name="doc">XmlDocument对象</param>
        /// <param name="name">根节点名称（如果不指定则以类名做为根节点名称）</param>
        /// <returns>返回XmlNode对象</returns>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to "share-credential-acquire-service".
            if (name == null || name.Length < 1)
            {
                name = "share-credential-acquire-service";
            }

            XmlElement node = null;
            
            // With no document supplied, a new one is created and this element becomes its root.
            if (doc == null)
            {
                doc = new XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            }
            else
            {
                // Created in the caller's document but not appended; ToXmlDocument appends it.
                node = doc.CreateElement(name);
            }
            

            // The url attribute is written through TypeConvert.ToString and
            // DomHelper.AddAttribute. How a null Url appears is up to those helpers.
            DomHelper.AddAttribute(node, "url", TypeConvert.ToString(this._url), null);

            // No output hooks run on this DOM route.
            return node;
        }

        /// <summary>
        /// 转换为XmlDocument对象
        /// </summary>
        /// <returns>返回XmlDocument对象</returns>
        public virtual XmlDocument ToXmlDocument()
        {
            // Creating the document first and passing it in keeps ToXmlNode from attaching the
            // element itself, so this AppendChild makes it the root.
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(this.ToXmlNode(doc, null));
            return doc;
        }

        /// <summary>
        /// 读取XML内容
        /// </summary>
        /// <param name="reader">XML读取器</param>
        /// <remarks>如果发生异常，则可能已经读取了一部分数据</remarks>
        public virtual void ReadFrom(XmlReader reader)
        {
            // Fails early if no reader is supplied.
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Captured while the reader is still on the element; the attribute loop moves it away.
            bool isEmpty = reader.IsEmptyElement;
            string elementName = reader.Name;
            
            // Same context layout as on the DOM route, so overrides of the hooks behave alike on
            // both routes.
            Hashtable context = new Hashtable();
            context["_NodeName"] = elementName;

            this.OnBeforeParse(context);
            
            // Leaves the reader on the last attribute, or on the element when it has no
            // attributes.
            while (reader.MoveToNextAttribute())
            {
                string name = reader.Name;
                switch (name)
                {
                	// Sets Url only when the attribute is present; otherwise any earlier value is
                	// kept.
                	case "url":
			            this._url = reader.Value;
			            break;
                	default:
			            this.OnReadAttribute(reader.Name, reader.Value, context);
			            break;
			    }
            }
            
            // For an empty element carrying only url, Url is set, OnAfterParse runs, and no
            // further Read is made.
            if (isEmpty)
            {
                this.OnAfterParse(context);
            }
            else
            {
                // hasRead prevents an extra Read after the hook has already moved the reader to
                // the next node.
                bool hasRead = false;
                while (hasRead || reader.Read())
                {
                    hasRead = false;
                    // Stops at the element's own closing tag, assuming each child was consumed
                    // whole by the hook.
                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        break;
                    }
                    else if (reader.NodeType != XmlNodeType.Element)
                    {
                        // Text and other non-element nodes are passed over and never reach a hook.
                        continue;
                    }
                    
                    string name = reader.Name;
                    this.OnReadChildNode(reader, context);
                    // Set every time, so any override of the reader hook must move past the child
                    // it was given.
                    hasRead = true;
                }
                
                // Runs once the content has been consumed, or at once on the empty-element branch
                // above.
                this.OnAfterParse(context);
            }
        }
        
        /// <summary>
        /// 写入XML内容
        /// </summary>
        /// <param name="writer">XML写入器</param>
        /// <param name="name">根节点名称（如果不指定则以类名做为根节点名称）</param>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            // Checked before any output is written.
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            
            if (name == null || name.Length < 1)
            {
                // The same default root name as ToXmlNode.
                name = "share-credential-acquire-service";
            }
            
            writer.WriteStartElement(name);
            

            // url is written before OnAppendAttributes, because all attributes must come before
            // any child content.
            XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(this._url), null);
            

            this.OnAppendAttributes(writer);

            // Child content from overrides follows all the attributes.
            this.OnAppendChildNodes(writer);
            
            // Closes the element opened above.
            writer.WriteEndElement();
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="stream">流对象</param>
        public virtual void Load(Stream stream)
        {
			// The stream is left open and the reader is not closed; the caller disposes the
			// stream.
			XmlTextReader xmlReader = new XmlTextReader(stream);
			// No resolver, so external DTDs and entities are not fetched through one.
			xmlReader.XmlResolver = null;
			// Skips the declaration, comments and whitespace to reach the root element, whose name
			// is not checked.
			xmlReader.MoveToContent();
			this.ReadFrom(xmlReader);
        }
        
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="fileName">文件名</param>
        public virtual void Load(string fileName)
        {
			// Read-only open with a 1,048,576-byte buffer and FileShare.Read; the using block
			// closes the file even when ReadFrom throws.
			using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, (1024 * 1024)))
			{
				// Fields already set before a failure keep their values, because the object is
				// filled in place.
				XmlTextReader xmlReader = new XmlTextReader(fileStream);
				xmlReader.XmlResolver = null;
				xmlReader.MoveToContent();
				this.ReadFrom(xmlReader);
			}
        }
        
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="txtReader">文本读取器</param>
        public virtual void Load(TextReader txtReader)
        {
			// Reads characters from the given TextReader, which stays open afterwards.
			XmlTextReader xmlReader = new XmlTextReader(txtReader);
			xmlReader.XmlResolver = null;
			xmlReader.MoveToContent();
			this.ReadFrom(xmlReader);
        }
        
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="xml">XML文本</param>
        public virtual void LoadXml(string xml)
        {
			// The whole string is parsed through a StringReader; null text makes the StringReader
			// constructor throw.
			XmlTextReader xmlReader = new XmlTextReader(new StringReader(xml));
			xmlReader.XmlResolver = null;
			xmlReader.MoveToContent();
			this.ReadFrom(xmlReader);
        }
        
        #endregion
        
        #region 其它
        
        /// <summary>
        /// 返回XML字符串表示
        /// </summary>
        /// <returns>XML字符串表示</returns>
        public override string ToString()
        {
            // No indentation and no declaration, so the result is a single line starting with the
            // root tag.
            XmlWriterSettings settings = new XmlWriterSettings();

            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			// Writes into sb instead of an external stream.
			XmlWriter writer = XmlWriter.Create(sb, settings);
			
			// A null name gives the root "share-credential-acquire-service".
			this.WriteTo(writer, null);
			
			// Flushes all pending output into sb before it is read.
			writer.Close();
			
			return sb.ToString();
        }
        
        #endregion
        
        #region 虚方法
        
        /// <summary>
        /// 解析之前发生
        /// </summary>
        /// <param name="context">执行上下文</param>
        protected virtual void OnBeforeParse(Hashtable context)
        {
        }
        
        /// <summary>
        /// 正在解析属性时发生
        /// </summary>
        /// <param name="name">属性名</param>
        /// <param name="value">属性值</param>
        /// <param name="context">执行上下文</param>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        {
        }
        
        /// <summary>
        /// 正在解析子节点时发生
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <param name="context">执行上下文</param>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        {
        }
        
        /// <summary>
        /// 正在解析子节点时发生
        /// </summary>
        /// <param name="reader">XML阅读器</param>
        /// <param name="context">执行上下文</param>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            // Consumes the whole child subtree, leaving the reader where ReadFrom's hasRead flag
            // expects it.
            reader.Skip();
        }
        
        /// <summary>
        /// 解析完之后发生
        /// </summary>
        /// <param name="context">执行上下文</param>
        protected virtual void OnAfterParse(Hashtable context)
        {
        }
        
        /// <summary>
        /// 正在输出属性时发生
        /// </summary>
        /// <param name="writer">XML输出器</param>
        protected virtual void OnAppendAttributes(XmlWriter writer)
        {
        }
        
        /// <summary>
        /// 正在输出子节点时发生
        /// </summary>
        /// <param name="writer">XML输出器</param>
        protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
        }
        
        #endregion
    }
}



namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// 真实登录账户信息获取服务
    /// </summary>
    [Serializable()]
    public class ShareCredentialAcquireService : ShareCredentialAcquireServiceBase
    {
        #region Construct
        /// <summary>
        /// 构造函数
        /// </summary>
        public ShareCredentialAcquireService(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public ShareCredentialAcquireService(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public ShareCredentialAcquireService(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
   
}

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 支付类型列表
    /// </summary>
    [Serializable]
    public class PayTypeCollection : PayTypeCollectionBase
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public PayTypeCollection()
        {
        }

        #endregion
    }
}


namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 合作平台列表
    /// </summary>
    [Serializable()]
    public class CooperatePlatforms : CooperatePlatformsBase
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public CooperatePlatforms(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public CooperatePlatforms(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public CooperatePlatforms(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}


namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 帐户密码设置服务
    /// </summary>
    [Serializable()]
    public class AccountPasswordSetService : AccountPasswordSetServiceBase
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public AccountPasswordSetService(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public AccountPasswordSetService(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public AccountPasswordSetService(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 推送信息查询服务
    /// </summary>
    [Serializable()]
    public class PushingService : PushingServiceBase
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public PushingService(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public PushingService(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public PushingService(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}
namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Request
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 信息列表
    /// </summary>
    [Serializable()]
    public class StatusBarInfos : StatusBarInfosBase
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public StatusBarInfos(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public StatusBarInfos(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public StatusBarInfos(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}
namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Request
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Collections;

     #region class FunctionsCollectionBase

    /// <summary>
    /// 功能项表
    /// </summary>
    [Serializable()]
    public abstract class FunctionsCollectionBase : List<Functions>
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        protected FunctionsCollectionBase()
        {
        }

        #endregion
    }

    #endregion
}
namespace Brinovik.Platform.Share.GaldeVel.UpdateAccount.Response
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using System.Xml;
	using Kumaraji.Xml.Stxd;

	#region class XmlNodeNameBase
	/// <summary>
	/// Holds element names as compile-time constants. C# copies const values into calling code when
	/// that code is compiled, so changing one means rebuilding its callers.
	/// </summary>
	public abstract class XmlNodeNameBase
    {
		/// <summary>
		/// Lower-case names with hyphens, in the same style as the literal names used above, such
		/// as "share-credential-acquire-service".
		/// </summary>
		public const string Result = "result";
		public const string UserAccount = "user-account";
    }
	#endregion
	#region class XmlNodeAttrBase
	/// <summary>
	/// Attribute names as constants; as with any const, the value is baked into calling code when
	/// it is compiled.
	/// </summary>
	public abstract class XmlNodeAttrBase
    {
		/// <summary>
		/// Plain string values; nothing here ties them to a particular element.
		/// </summary>
		public const string Code = "code";
		public const string Id = "id";
    }
	#endregion
}


namespace Brinovik.Platform.Share.GaldeVel.UpdateAccount.Request
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using Kumaraji.Xml.Stxd;

    #region class XmlNode
	/// <summary>
	/// No members of its own; it exposes XmlNodeNameBase's static members under this name.
	/// </summary>
	[Serializable()]
    public class XmlNodeName : XmlNodeNameBase
    {
 		/// <summary>
 		/// Instances can be created but carry no state.
 		/// </summary>
 		public XmlNodeName(){}
    }
	#endregion

    #region class XmlNodeAttr
	/// <summary>
	/// No members of its own; static members of XmlNodeAttrBase are reachable through this type.
	/// </summary>
	[Serializable()]
    public class XmlNodeAttr : XmlNodeAttrBase
    {
		public XmlNodeAttr(){}
    }
	#endregion

}


namespace Brinovik.Platform.Share.GaldeVel.UpdateAccount.Request
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 用户信息
    /// </summary>
    [Serializable()]
    public class UserAccount : UserAccountBase
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserAccount(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public UserAccount(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public UserAccount(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}
namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 信息列表
    /// </summary>
    [Serializable()]
    public class SideWindowInfos : SideWindowInfosBase
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public SideWindowInfos(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public SideWindowInfos(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public SideWindowInfos(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}

namespace Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Request
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using System.Xml;
	using Kumaraji.Xml.Stxd;

    #region class XmlNodeAttr
	/// <summary>
	/// No members beyond its base; constants defined on XmlNodeAttrBase can be read through this
	/// name.
	/// </summary>
	[Serializable()]
    public class XmlNodeAttr : XmlNodeAttrBase
    {
		public XmlNodeAttr(){}
    }
	#endregion

}
namespace Brinovik.Platform.Share.GaldeVel.SendInvalidSubscriptionInfo.Request
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
	using System.Text;
	using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;

    #region class XmlNodeAttrBase
	/// <summary>
	/// Seven attribute-name constants for the messages of this namespace; as constants, they are
	/// compiled into any code that uses them.
	/// </summary>
	public abstract class XmlNodeAttrBase
    {
		public const string Code = "code";
		public const string ProdCode = "prod-code";
		public const string ProdCount = "prod-count";
		/// <summary>
		/// The same attribute name that PaymentBase reads and writes as a literal.
		/// </summary>
		public const string SeqNo = "seq-no";
		public const string PaymentType = "payment-type";
		public const string Time = "time";
		public const string Cpru = "cpru";
    }
	#endregion

    #region class XmlNodeAttr
	/// <summary>
	/// Derives from the base just above, so XmlNodeAttr.SeqNo, for example, resolves to "seq-no".
	/// </summary>
	[Serializable()]
    public class XmlNodeAttr : XmlNodeAttrBase
    {
		/// <summary>
		/// Instances hold no state; the constants are reached through the type name.
		/// </summary>
		public XmlNodeAttr(){}
    }
	#endregion

}



namespace Brinovik.Platform.Share.GaldeVel.SendInvalidSubscriptionInfo.Request
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
	using System.Text;
	using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;

    #region class XmlNodeNameBase
	/// <summary>
	/// Element-name constants for this namespace; const values are copied into callers at compile
	/// time.
	/// </summary>
	public abstract class XmlNodeNameBase
    {
		/// <summary>
		/// The same string RequestBase uses as its default root name when none is passed.
		/// </summary>
		public const string Request = "request";
		public const string Error = "error";
    }
	#endregion
}








namespace Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 支付记录
    /// 
    /// </summary>
    [Serializable()]
    public class Payment : PaymentBase
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public Payment(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public Payment(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public Payment(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}
namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionRelationByUser.Request
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using Kumaraji.Xml.Stxd;

    #region class XmlNode
	/// <summary>
	/// No members of its own; static members of its base are reachable through this name.
	/// </summary>
	[Serializable()]
    public class XmlNodeName : XmlNodeNameBase
    {
 		public XmlNodeName(){}
    }
	#endregion

    #region class XmlNodeAttr
	/// <summary>
	/// Adds nothing; base constants can be read through this type.
	/// </summary>
	[Serializable()]
    public class XmlNodeAttr : XmlNodeAttrBase
    {
		public XmlNodeAttr(){}
    }
	#endregion

}
namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionInfoBySeqNo.Response
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using System.Xml;
	using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 记录
    /// </summary>
    [Serializable()]
    public class Subscription : SubscriptionBase
    {

        #region Construct
        /// <summary>
        /// 构造函数
        /// </summary>
        public Subscription() : base() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public Subscription(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public Subscription(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}
namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Request
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using Kumaraji.Xml.Stxd;

    #region class XmlNode
	/// <summary>
	/// A name holder with no members of its own.
	/// </summary>
	[Serializable()]
    public class XmlNodeName : XmlNodeNameBase
    {
 		public XmlNodeName(){}
    }
	#endregion
}
namespace Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 记录
    /// 
    /// </summary>
    [Serializable()]
    public class Subscription : SubscriptionBase
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public Subscription(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public Subscription(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public Subscription(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}
namespace Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Request
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using Kumaraji.Xml.Stxd;

    #region class XmlNode
	/// <summary>
	/// Adds no members; exposes its base's static members under this name.
	/// </summary>
	[Serializable()]
    public class XmlNodeName : XmlNodeNameBase
    {
 		public XmlNodeName(){}
    }
	#endregion

    #region class XmlNodeAttr
	/// <summary>
	/// Adds no members; attribute-name constants come from XmlNodeAttrBase.
	/// </summary>
	[Serializable()]
    public class XmlNodeAttr : XmlNodeAttrBase
    {
		public XmlNodeAttr(){}
    }
	#endregion

}
namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 记录列表
    /// </summary>
    [Serializable()]
    public class PaymentCollection : PaymentCollectionBase
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public PaymentCollection()
        {
        }

        #endregion
    }
}
namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Response
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Xml;
	using Kumaraji.Xml.Stxd;

	#region class XmlNode
	/// <summary>
	/// No members of its own; static members of XmlNodeNameBase can be reached through this name.
	/// </summary>
	[Serializable()]
    public class XmlNodeName : XmlNodeNameBase
    {
 		public XmlNodeName(){}
    }
	#endregion

    #region class XmlNodeAttr
	/// <summary>
	/// No members of its own; static members of XmlNodeAttrBase can be read through this type.
	/// </summary>
	[Serializable()]
    public class XmlNodeAttr : XmlNodeAttrBase
    {
		public XmlNodeAttr(){}
    }
	#endregion

}


namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Request
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using Kumaraji.Xml.Stxd;

    #region class XmlNodeAttr
	/// <summary>
	/// Adds nothing to XmlNodeAttrBase; its public constructor allows instances without state.
	/// </summary>
	[Serializable()]
    public class XmlNodeAttr : XmlNodeAttrBase
    {
		public XmlNodeAttr(){}
    }
	#endregion
}

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 请求报文
    /// </summary>
    [Serializable()]
    public class Plugin : PluginBase
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public Plugin(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public Plugin(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public Plugin(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 用户来源上报信息获取服务
    /// </summary>
    [Serializable()]
    public class UserData : UserDataBase
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserData(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public UserData(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public UserData(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }

}

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 导航劫持访问统计接口
    /// </summary>
    [Serializable()]
    public class UrlRedirectVisitStatService : UrlRedirectVisitStatServiceBase
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public UrlRedirectVisitStatService(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public UrlRedirectVisitStatService(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public UrlRedirectVisitStatService(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}


namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 漫游申请下载服务
    /// </summary>
    [Serializable()]
    public class RoamingInfoDownloadService : RoamingInfoDownloadServiceBase
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public RoamingInfoDownloadService(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public RoamingInfoDownloadService(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public RoamingInfoDownloadService(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 支付通道列表
    /// </summary>
    [Serializable()]
    public class PayTypes : PayTypesBase
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public PayTypes(){}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        public PayTypes(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="document">文档对象引用</param>
        /// <param name="parent">父级节点对象引用</param>
        public PayTypes(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
        #endregion
    }
}
