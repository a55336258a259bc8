/*
 * Converts an sso-login-service XML element carrying one url attribute to and from the Url
 * property. Input comes from a DOM node via FromXmlNode, or from a reader via ReadFrom, which the
 * Load overloads and LoadXml call after positioning on the root. Output goes to a DOM node or
 * document via ToXmlNode and ToXmlDocument, or to a writer via WriteTo and ToString. A fresh
 * Hashtable context with "_NodeName" travels through the parse hooks in a fixed order:
 * before-parse, attributes, children, after-parse. Subclasses override these hooks and the two
 * append hooks to handle more content.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
	[System.Serializable]
	public abstract class SsoLoginServiceBase : Kumaraji.Xml.Stxd.IXmlDocument, Kumaraji.Xml.Stxd.IXmlNode {
					public virtual Kumaraji.Xml.Stxd.IXmlDocument Document { 
						get { 
							return _document; 
						} 
						set { 
							_document = value; 
						} 
					}
			
					public virtual Kumaraji.Xml.Stxd.IXmlNode Parent { 
						get { 
							return _parent; 
						} 
						set { 
							_parent = value; 
						} 
					}
			
						public string Url {
							get {
								return _url;
							}
							set {
								_url = value;
							}
						}
					
			private Kumaraji.Xml.Stxd.IXmlDocument _document = null;
			private Kumaraji.Xml.Stxd.IXmlNode _parent = null;
			private string _url = null;
	
			//
			//初始化一个新Document
			//
			public SsoLoginServiceBase() {
				// With no document supplied, the instance serves as its own document, which its
				// IXmlDocument base type permits.
				_document = this;
			}
			
			//
			//将所有Document统一
			//
			public SsoLoginServiceBase(Kumaraji.Xml.Stxd.IXmlDocument document) {
				_document = document;
			}
			
			//
			//将所有Document和Parent统一
			//
			public SsoLoginServiceBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) {
				_document = document;
				_parent = parent;
			}
			
			/// <summary>
			/// Attributes are matched by name: url fills the Url field and the rest go to
			/// OnReadAttribute. An element without url leaves the prior Url value as it was.
			/// </summary>
			public virtual void FromXmlNode(System.Xml.XmlNode node) {
				if(node == null) throw new System.ArgumentNullException("node");
				System.Collections.Hashtable context = new System.Collections.Hashtable();
				context["_NodeName"] = node.Name;
				
				//开始解析之前准备
				OnBeforeParse(context);
				
				//读取属性
				foreach(System.Xml.XmlAttribute attr in node.Attributes) {
				switch(attr.Name) {
						case "url":
							_url = attr.Value;
							break;
							default:
								OnReadAttribute(attr.Name, attr.Value, context);
								break;
						}
				}
				
				//读取子节点
				foreach(System.Xml.XmlNode chNode in node.ChildNodes) {
					// With no named cases, each child node, including text and whitespace, reaches
					// OnReadChildNode.
					switch(chNode.Name) {
								
							default:
								OnReadChildNode(chNode, context);
								break;
						}
				}
				//完成解析
				OnAfterParse(context);
				
			}
		
			public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name) {
				// Null or empty names become sso-login-service, which is what ToXmlDocument and
				// ToString rely on by passing null.
				if(name == null || name.Length < 1) name = "sso-login-service";
				System.Xml.XmlElement element;
				// Only when no document is passed is the element made a document root. A
				// caller-supplied document receives an unattached element that the caller must
				// append.
				if(doc == null) {
					doc = new System.Xml.XmlDocument();
					element = doc.CreateElement(name);
					doc.AppendChild(element);
				}
				else {
					element = doc.CreateElement(name);
				}
				
			
			Kumaraji.Xml.Stxd.DomHelper.AddAttribute(element,"url",Kumaraji.Xml.Stxd.TypeConvert.ToString(_url),null);
			
				return element;
			}
		
			public virtual System.Xml.XmlDocument ToXmlDocument()  {
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				// ToXmlNode was given a document, so it did not attach the element; appending it
				// here makes it the document element.
				doc.AppendChild(ToXmlNode(doc,null));
				return doc;
			}
		
			public virtual void ReadFrom(System.Xml.XmlReader reader) {
				if(reader == null) throw new System.ArgumentNullException("reader");
				// Both values must be read while the reader is still on the element;
				// MoveToNextAttribute then repositions it onto attributes.
				bool empty = reader.IsEmptyElement;
				string tagName = reader.Name;
				
				
				System.Collections.Hashtable context = new System.Collections.Hashtable();
				context["_NodeName"] = tagName;
				//开始解析之前准备
				OnBeforeParse(context);
			
				//读取属性
				while(reader.MoveToNextAttribute()) {
					switch(reader.Name) {
						case "url":
							_url = reader.Value;
							break;
							default:
								OnReadAttribute(reader.Name, reader.Value, context);
								break;
						}
				}

				//完成解析
				if(empty) {
					OnAfterParse(context);
					return;
				}
				bool finished = false;
				// A child hook leaves the reader on the node following the child, so finished
				// tells the loop not to Read again. For two children c and d: Read reaches c, Skip
				// moves to d, d is processed directly, Skip moves to the end tag, and the loop
				// breaks with the reader on that end tag.
				while(finished || reader.Read()) {
					finished = false;
					if(reader.NodeType == System.Xml.XmlNodeType.EndElement) {
						break;
					}
					// Whitespace, text and comments between child elements are not handled.
					if(reader.NodeType != System.Xml.XmlNodeType.Element) continue;
					switch(reader.Name) {
							
							default:
								OnReadChildNode(reader, context);
								finished = true;
								break;
						}
				}
				//完成解析
				OnAfterParse(context);
				
			}
		
			public virtual void WriteTo(System.Xml.XmlWriter writer, string name) {
				if(writer == null) throw new System.ArgumentNullException("writer");
				if(name == null || name.Length < 1) name = "sso-login-service";
				writer.WriteStartElement(name);
			
			Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer,"url",Kumaraji.Xml.Stxd.TypeConvert.ToString(_url),null);
			
				// Extra attributes have to be written before any child content, so the attribute
				// hook runs first.
				OnAppendAttributes(writer);
				OnAppendChildNodes(writer);
				writer.WriteEndElement();
			}
		
			/// <summary>
			/// The stream is neither closed nor disposed here; its owner must close it.
			/// </summary>
			public virtual void Load(System.IO.Stream stream) {
				System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stream);
				// Clearing the resolver stops external resources such as a DTD from being fetched
				// during parsing.
				reader.XmlResolver = null;
				// Advances past the declaration, comments and whitespace to the root element,
				// where ReadFrom expects to start.
				reader.MoveToContent();
				ReadFrom(reader);
			}
			
			public virtual void Load(string fileName) {
				// Opens the file for reading with a 1048576-byte buffer and FileShare.Read, so
				// other readers are not blocked. The reader is closed in finally whether or not
				// parsing succeeds.
				System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576));
				try {
					reader.XmlResolver = null;
					reader.MoveToContent();
					ReadFrom(reader);
				}
				finally {
					reader.Close();
				}
			}
			
			public virtual void Load(System.IO.TextReader txtReader) {
				System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(txtReader);
				reader.XmlResolver = null;
				reader.MoveToContent();
				ReadFrom(reader);
			}

			public virtual void LoadXml(string xml) {
				// Wraps the string in a StringReader; a null xml throws before parsing starts.
				System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.StringReader(xml));
				reader.XmlResolver = null;
				reader.MoveToContent();
				ReadFrom(reader);
			}

			public override string ToString() 
			{
			    System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			    settings.Indent = false;
				settings.OmitXmlDeclaration = true;
			    System.Text.StringBuilder builder = new System.Text.StringBuilder();
			    System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(builder, settings);
			    WriteTo(writer,null);
			    // Closing flushes pending output into builder before it is turned into a string.
			    writer.Close();
			    return builder.ToString();
			}
		
		//
		// 虚方法
		//
	    	
		
		//
		//解析Xml开始之前 Override可以改变执行环境
		//
		protected virtual void OnBeforeParse(System.Collections.Hashtable context) {}
	    
		//
		// 读取到属性之后的操作
		//
		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context) {}
	    
		//
		// 读取到子节点后的操作
		//
		protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context) {}
	    
		//
		// 读取到子节点后的操作
		//
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context) {
			// Skip moves over the child and everything inside it. Overrides must leave the reader
			// on the node after the child, because ReadFrom continues without another Read.
			reader.Skip();
		}
		
		//
		//解析Xml结束之后 Override可以改变执行环境
		//
		protected virtual void OnAfterParse(System.Collections.Hashtable context) {}
	    
		//
		//输出 Attributes
		//
		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer) {}
	    
		//
		//输出 ChildNodes
		//
		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer) {}
	    
	}
    
	/// <summary>
	/// Concrete class adding no members; each constructor only forwards document and parent to
	/// SsoLoginServiceBase.
	/// </summary>
	[System.Serializable]
	public class SsoLoginService : SsoLoginServiceBase {
		
		//
		//初始化一个新Document
		//
		public SsoLoginService() 
			: base() {
		}
		
		//
		//将所有Document统一
		//
		public SsoLoginService(Kumaraji.Xml.Stxd.IXmlDocument document) 
			: base(document) {
		}
		
		//
		//将所有Document和Parent统一
		//
		public SsoLoginService(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) 
			: base(document, parent) {
		}
    }
}
