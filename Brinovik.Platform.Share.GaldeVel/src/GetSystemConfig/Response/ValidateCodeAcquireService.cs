/*
 * Turns a validate-code-acquire-service XML element with one url attribute into the Url property
 * and back. Reading goes through FromXmlNode for a DOM node, or through ReadFrom for a reader,
 * which the Load overloads and LoadXml reach after moving to the root element. Writing goes
 * through ToXmlNode, ToXmlDocument, WriteTo and ToString, all of which emit url and then call the
 * append hooks. Every parse makes a new Hashtable context holding "_NodeName" and threads it
 * through the protected hooks, so subclasses can read further attributes or children and keep
 * state between hook calls.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
	[System.Serializable]
	public abstract class ValidateCodeAcquireServiceBase : Kumaraji.Xml.Stxd.IXmlDocument, Kumaraji.Xml.Stxd.IXmlNode {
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
			public ValidateCodeAcquireServiceBase() {
				// A standalone instance refers to itself as its document, which is allowed because
				// it implements IXmlDocument; Parent remains null.
				_document = this;
			}
			
			//
			//将所有Document统一
			//
			public ValidateCodeAcquireServiceBase(Kumaraji.Xml.Stxd.IXmlDocument document) {
				_document = document;
			}
			
			//
			//将所有Document和Parent统一
			//
			public ValidateCodeAcquireServiceBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) {
				_document = document;
				_parent = parent;
			}
			
			/// <summary>
			/// The url attribute goes to Url, and every other attribute is offered to
			/// OnReadAttribute. Url is not cleared first, so a node without url keeps the earlier
			/// value.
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
					// Every child node, including whitespace and text nodes, is handed to
					// OnReadChildNode, which does nothing in the base.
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
				// Passing null or an empty name selects the default tag
				// validate-code-acquire-service.
				if(name == null || name.Length < 1) name = "validate-code-acquire-service";
				System.Xml.XmlElement element;
				// A new document is created only when none is given, and the element becomes its
				// root. For a given document, the element comes back unattached and must be
				// appended by the caller.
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
				// The element returned for a non-null doc is unattached, so it is added here as
				// the root.
				doc.AppendChild(ToXmlNode(doc,null));
				return doc;
			}
		
			public virtual void ReadFrom(System.Xml.XmlReader reader) {
				if(reader == null) throw new System.ArgumentNullException("reader");
				// Taken before the attribute loop, because after MoveToNextAttribute the reader
				// reports the current attribute's name and IsEmptyElement is false.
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
				// finished is set after a child hook because the hook has already advanced the
				// reader to the next node, and an extra Read would skip it. With children p and q:
				// Read reaches p, Skip lands on q, q is handled without reading, Skip lands on the
				// end tag, and the loop stops there without consuming it.
				while(finished || reader.Read()) {
					finished = false;
					if(reader.NodeType == System.Xml.XmlNodeType.EndElement) {
						break;
					}
					// Only element nodes reach the hook; whitespace, text and comments are
					// skipped.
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
				if(name == null || name.Length < 1) name = "validate-code-acquire-service";
				writer.WriteStartElement(name);
			
			Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer,"url",Kumaraji.Xml.Stxd.TypeConvert.ToString(_url),null);
			
				// XmlWriter accepts attributes only before content, so the attribute hook must run
				// ahead of the child hook.
				OnAppendAttributes(writer);
				OnAppendChildNodes(writer);
				writer.WriteEndElement();
			}
		
			/// <summary>
			/// This overload leaves the stream open, so closing it is up to the caller.
			/// </summary>
			public virtual void Load(System.IO.Stream stream) {
				System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stream);
				// With the resolver cleared, references to external resources such as a DTD are
				// not fetched.
				reader.XmlResolver = null;
				// Moves the reader onto the root element, skipping any declaration, comments and
				// whitespace, as ReadFrom requires.
				reader.MoveToContent();
				ReadFrom(reader);
			}
			
			public virtual void Load(string fileName) {
				// The file is opened read-only with a 1048576-byte buffer and shared for reading.
				System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576));
				try {
					reader.XmlResolver = null;
					reader.MoveToContent();
					ReadFrom(reader);
				}
				finally {
					// Runs even if parsing throws, so the reader is closed in every case.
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
				// A StringReader wraps the string, so a null xml fails before parsing begins.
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
			    // Closing the writer pushes any buffered output into builder; the text has no XML
			    // declaration and no line breaks from indentation.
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
			// Skip consumes the child element with all its content. Any override must leave the
			// reader on the next node, because ReadFrom proceeds from there without reading again.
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
	/// Adds no members; its constructors forward document and parent unchanged to
	/// ValidateCodeAcquireServiceBase.
	/// </summary>
	[System.Serializable]
	public class ValidateCodeAcquireService : ValidateCodeAcquireServiceBase {
		
		//
		//初始化一个新Document
		//
		public ValidateCodeAcquireService() 
			: base() {
		}
		
		//
		//将所有Document统一
		//
		public ValidateCodeAcquireService(Kumaraji.Xml.Stxd.IXmlDocument document) 
			: base(document) {
		}
		
		//
		//将所有Document和Parent统一
		//
		public ValidateCodeAcquireService(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) 
			: base(document, parent) {
		}
    }
}
