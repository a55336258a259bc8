/*
 * Maps an sso-block-address XML element with one url attribute to and from the Url property,
 * through a DOM node (FromXmlNode, ToXmlNode) or a stream (ReadFrom, WriteTo, ToString). Each
 * parse creates a new Hashtable context keyed by "_NodeName". It calls OnBeforeParse, then
 * OnReadAttribute for unknown attributes, OnReadChildNode for each child, and OnAfterParse, so
 * subclasses can extend the format. This base implements only the node interface, and its reading
 * entry points take an existing node or an already positioned reader.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
	[System.Serializable]
	public abstract class SsoBlockAddressBase : Kumaraji.Xml.Stxd.IXmlNode {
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
	
			/// <summary>
			/// The default constructor leaves both Document and Parent null; this type is not a
			/// document itself.
			/// </summary>
			public SsoBlockAddressBase() {
			}
			
			//
			//将所有Document统一
			//
			public SsoBlockAddressBase(Kumaraji.Xml.Stxd.IXmlDocument document) {
				_document = document;
			}
			
			//
			//将所有Document和Parent统一
			//
			public SsoBlockAddressBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) {
				_document = document;
				_parent = parent;
			}
			
			/// <summary>
			/// A url attribute sets Url and any other attribute goes to OnReadAttribute. When url
			/// is absent, Url keeps whatever it held before.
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
					// Every child node, text included, goes to OnReadChildNode, whose base version
					// ignores it.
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
				if(name == null || name.Length < 1) name = "sso-block-address";
				System.Xml.XmlElement element;
				// Without a document, a new one is made with the element as its root. Otherwise
				// the element is returned unattached for the caller to insert.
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
		
			public virtual void ReadFrom(System.Xml.XmlReader reader) {
				if(reader == null) throw new System.ArgumentNullException("reader");
				// These two values are read first because, once the reader sits on an attribute,
				// it reports that attribute's name and IsEmptyElement turns false.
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
				// After a child hook the reader already sits on the next node, so finished
				// suppresses one Read, or that node would be skipped. Example: with child elements
				// a and b, Read reaches a, Skip lands on b, b is handled without a Read, Skip
				// lands on the end tag, and the loop breaks there.
				while(finished || reader.Read()) {
					finished = false;
					if(reader.NodeType == System.Xml.XmlNodeType.EndElement) {
						break;
					}
					// Non-element nodes such as whitespace, text and comments are ignored.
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
				if(name == null || name.Length < 1) name = "sso-block-address";
				writer.WriteStartElement(name);
			
			Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer,"url",Kumaraji.Xml.Stxd.TypeConvert.ToString(_url),null);
			
				// OnAppendAttributes must come before OnAppendChildNodes because XmlWriter accepts
				// attributes only before element content.
				OnAppendAttributes(writer);
				OnAppendChildNodes(writer);
				writer.WriteEndElement();
			}
		
			public override string ToString() 
			{
			    System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			    settings.Indent = false;
				settings.OmitXmlDeclaration = true;
			    System.Text.StringBuilder builder = new System.Text.StringBuilder();
			    System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(builder, settings);
			    WriteTo(writer,null);
			    // Closing flushes the writer, so builder holds the complete element without
			    // declaration or indentation.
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
			// Skip consumes the child and all its content. An override must leave the reader just
			// past the child, because ReadFrom goes on from there without calling Read.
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
	/// Adds nothing; its constructors pass document and parent through to SsoBlockAddressBase.
	/// </summary>
	[System.Serializable]
	public class SsoBlockAddress : SsoBlockAddressBase {
		
		public SsoBlockAddress() 
			: base() {
		}
		
		//
		//将所有Document统一
		//
		public SsoBlockAddress(Kumaraji.Xml.Stxd.IXmlDocument document) 
			: base(document) {
		}
		
		//
		//将所有Document和Parent统一
		//
		public SsoBlockAddress(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) 
			: base(document, parent) {
		}
    }
}
