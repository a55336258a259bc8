/*
 * Maps a resource-service XML element with a single url attribute to and from the Url property. It
 * can read and write through a DOM node (FromXmlNode, ToXmlNode, ToXmlDocument) or through a
 * streaming reader and writer (ReadFrom, WriteTo, the Load overloads, LoadXml, ToString). Each
 * parse builds a fresh Hashtable context that holds the element name under "_NodeName". That
 * context is passed to OnBeforeParse, OnReadAttribute, OnReadChildNode and OnAfterParse in that
 * order, so a subclass can handle more attributes and children without changing the base parsing.
 * Writing emits url first, then calls OnAppendAttributes, then OnAppendChildNodes.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
	[System.Serializable]
	public abstract class ResourceServiceBase : Kumaraji.Xml.Stxd.IXmlDocument, Kumaraji.Xml.Stxd.IXmlNode {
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
			public ResourceServiceBase() {
				// A standalone instance points Document at itself, which its IXmlDocument base
				// type allows, and Parent stays null.
				_document = this;
			}
			
			//
			//将所有Document统一
			//
			public ResourceServiceBase(Kumaraji.Xml.Stxd.IXmlDocument document) {
				_document = document;
			}
			
			//
			//将所有Document和Parent统一
			//
			public ResourceServiceBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) {
				_document = document;
				_parent = parent;
			}
			
			/// <summary>
			/// Only url is recognised: it goes into the Url field, and every other attribute goes
			/// to OnReadAttribute. If the node has no url attribute, the Url value from before is
			/// kept.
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
					// No child names are known here, so every child node, text and whitespace
					// included, goes to OnReadChildNode.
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
				// A null or empty name falls back to resource-service, so ToXmlNode(doc, null) and
				// WriteTo(writer, null) both use the default tag.
				if(name == null || name.Length < 1) name = "resource-service";
				System.Xml.XmlElement element;
				// With no document, a new one is created and the element becomes its root. With a
				// given document, the element is only created and returned unattached, and the
				// caller must insert it.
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
				// Because doc is non-null, ToXmlNode returns the element unattached, so it is
				// appended here as the document element.
				doc.AppendChild(ToXmlNode(doc,null));
				return doc;
			}
		
			public virtual void ReadFrom(System.Xml.XmlReader reader) {
				if(reader == null) throw new System.ArgumentNullException("reader");
				// IsEmptyElement and Name are taken before the attribute loop. Once
				// MoveToNextAttribute has moved onto an attribute, Name reports the attribute's
				// name and IsEmptyElement is false.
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
				// finished suppresses one Read after a child hook, because the hook has already
				// moved the reader onto the next node, and reading again would skip that node.
				// Trace for <resource-service><x/><y/></resource-service>: Read lands on x, Skip
				// moves to y, y is handled without a Read, Skip moves to the end tag, and the loop
				// breaks with the reader on that end tag.
				while(finished || reader.Read()) {
					finished = false;
					if(reader.NodeType == System.Xml.XmlNodeType.EndElement) {
						break;
					}
					// Text, comments and whitespace between children are passed over.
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
				if(name == null || name.Length < 1) name = "resource-service";
				writer.WriteStartElement(name);
			
			Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer,"url",Kumaraji.Xml.Stxd.TypeConvert.ToString(_url),null);
			
				// Attribute hooks run before child hooks because an XmlWriter accepts attributes
				// only before any element content.
				OnAppendAttributes(writer);
				OnAppendChildNodes(writer);
				writer.WriteEndElement();
			}
		
			/// <summary>
			/// This overload does not close the reader, so the stream stays open and remains the
			/// caller's to close.
			/// </summary>
			public virtual void Load(System.IO.Stream stream) {
				System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stream);
				// With no resolver, external resources such as a referenced DTD are not fetched.
				reader.XmlResolver = null;
				// MoveToContent skips the declaration, comments and whitespace, so ReadFrom starts
				// on the root element as it expects.
				reader.MoveToContent();
				ReadFrom(reader);
			}
			
			public virtual void Load(string fileName) {
				// Opens the file read-only with a 1048576-byte buffer and lets other readers open
				// it too. The finally block closes the reader even when parsing throws.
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
				// The string is wrapped in a StringReader, so a null xml fails before any parsing.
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
			    // Closing the writer flushes its buffered output into builder; the result has no
			    // declaration and no indentation.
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
			// Skip consumes the whole child element. An override must also leave the reader on the
			// node after the child, because ReadFrom continues from there without another Read.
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
	/// Concrete type with no members of its own; each constructor passes document and parent
	/// straight to the base.
	/// </summary>
	[System.Serializable]
	public class ResourceService : ResourceServiceBase {
		
		//
		//初始化一个新Document
		//
		public ResourceService() 
			: base() {
		}
		
		//
		//将所有Document统一
		//
		public ResourceService(Kumaraji.Xml.Stxd.IXmlDocument document) 
			: base(document) {
		}
		
		//
		//将所有Document和Parent统一
		//
		public ResourceService(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) 
			: base(document, parent) {
		}
    }
}
