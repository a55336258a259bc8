/*
 * Converts a user-identity XML element to and from an object holding a version string and up to
 * ten nested account-related service objects. Parsing accepts a DOM node (FromXmlNode) or an
 * XmlReader positioned on the start tag (ReadFrom). Output is produced as DOM nodes (ToXmlNode) or
 * streamed to an XmlWriter (WriteTo, also behind ToString). Every recognised child element becomes
 * a new nested object that shares this object's document, has this object as its parent, and
 * parses its own subtree. Unrecognised attributes and elements go to protected virtual hooks that
 * subclasses can override to read or write additional content.
 */
using Kumaraji.Xml.Stxd;
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
	/// <summary>
	/// Abstract; UserIdentity is the instantiable subclass. Fields are never cleared before a
	/// parse, so reusing an instance can mix values from successive inputs.
	/// </summary>
	[System.Serializable]
	public abstract class UserIdentityBase : IXmlNode{
		#region Constructors
		/// <summary>
		/// Both the document and parent references stay null, and any nested objects a later parse
		/// creates inherit the null document.
		/// </summary>
		public UserIdentityBase() {
		}
		public UserIdentityBase(Kumaraji.Xml.Stxd.IXmlDocument document) {
			_document = document;
		}
		/// <summary>
		/// Stores the owning document and enclosing node, which are passed on unchanged to each
		/// child created while parsing.
		/// </summary>
		public UserIdentityBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) {
			_document = document;
			_parent   = parent;
		}
		#endregion
		#region XmlDocument
		/// <summary>
		/// Child objects receive this reference at creation time, so replacing it afterwards does
		/// not reach children that already exist.
		/// </summary>
		public virtual Kumaraji.Xml.Stxd.IXmlDocument Document { get{ return _document; } set{ _document = value; } }
		Kumaraji.Xml.Stxd.IXmlDocument _document = null;
		#endregion
		#region XmlParent
		/// <summary>
		/// Children created during parsing receive this instance as their Parent, not this
		/// property's value.
		/// </summary>
		public virtual Kumaraji.Xml.Stxd.IXmlNode Parent { get{ return _parent; } set{ _parent = value; } }
		Kumaraji.Xml.Stxd.IXmlNode _parent = null;
		#endregion
		#region version property	
		/// <summary>
		/// Holds the version attribute text. A missing attribute leaves it null on a fresh
		/// instance, or unchanged on a reused one.
		/// </summary>
		public string Version{
			get { return _version; }
			set { _version = value; }
		}
		string _version = null;
		#endregion
		#region keep-alive-service property	
		/// <summary>
		/// The ten service properties each hold the object parsed from the child element of the
		/// matching name, or null when that element was not present. Null properties are omitted on
		/// output.
		/// </summary>
		public KeepAliveService KeepAliveService{
			get { return _keepAliveService; }
			set { _keepAliveService = value; }
		}
		KeepAliveService _keepAliveService;
		#endregion
		#region account-Logout-service property	
		/// <summary>
		/// The matching element name is account-Logout-service with a capital L. Names are compared
		/// case-sensitively, so account-logout-service would fall to the default hook instead.
		/// </summary>
		public AccountLogoutService AccountLogoutService{
			get { return _accountLogoutService; }
			set { _accountLogoutService = value; }
		}
		AccountLogoutService _accountLogoutService;
		#endregion
		#region account-register-service property	
		public AccountRegisterService AccountRegisterService{
			get { return _accountRegisterService; }
			set { _accountRegisterService = value; }
		}
		AccountRegisterService _accountRegisterService;
		#endregion
		#region account-check-service property	
		public AccountCheckService AccountCheckService{
			get { return _accountCheckService; }
			set { _accountCheckService = value; }
		}
		AccountCheckService _accountCheckService;
		#endregion
		#region account-logon-service property	
		public AccountLogonService AccountLogonService{
			get { return _accountLogonService; }
			set { _accountLogonService = value; }
		}
		AccountLogonService _accountLogonService;
		#endregion
		#region account-password-modify-service property	
		public AccountPasswordModifyService AccountPasswordModifyService{
			get { return _accountPasswordModifyService; }
			set { _accountPasswordModifyService = value; }
		}
		AccountPasswordModifyService _accountPasswordModifyService;
		#endregion
		#region account-password-retrieve-service property	
		public AccountPasswordRetrieveService AccountPasswordRetrieveService{
			get { return _accountPasswordRetrieveService; }
			set { _accountPasswordRetrieveService = value; }
		}
		AccountPasswordRetrieveService _accountPasswordRetrieveService;
		#endregion
		#region account-name-modify-service property	
		public AccountNameModifyService AccountNameModifyService{
			get { return _accountNameModifyService; }
			set { _accountNameModifyService = value; }
		}
		AccountNameModifyService _accountNameModifyService;
		#endregion
		#region account-password-set-service property	
		public AccountPasswordSetService AccountPasswordSetService{
			get { return _accountPasswordSetService; }
			set { _accountPasswordSetService = value; }
		}
		AccountPasswordSetService _accountPasswordSetService;
		#endregion
		#region account-info-query-service property	
		public AccountInfoQueryService AccountInfoQueryService{
			get { return _accountInfoQueryService; }
			set { _accountInfoQueryService = value; }
		}
		AccountInfoQueryService _accountInfoQueryService;
		#endregion
		#region FromXmlNode Implementation
		public virtual void FromXmlNode(System.Xml.XmlNode node) {
			if (node == null)
				throw new System.ArgumentNullException("node");
			// A fresh context per call, shared by every hook invoked during this parse. _NodeName
			// lets a hook know which element name was actually parsed.
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			// Only version is recognised. The continue skips the hook for it, since in C# continue
			// inside a switch continues the enclosing loop.
			foreach( System.Xml.XmlAttribute attr in node.Attributes ){
				switch( attr.Name ){						
						case "version":
							_version = attr.Value;
							continue;						
				}
				// Any other attribute, such as xmlns declarations, is reported here with its raw
				// string value.
				OnReadAttribute(attr.Name, attr.Value, context);
			}						
			// Element children come in document order together with text and comment nodes. Names
			// like "#text" and "#comment" go to the default branch. If the same element appears
			// twice, the second object replaces the first.
			foreach( System.Xml.XmlNode child in node.ChildNodes ){
				switch( child.Name ){
					case "keep-alive-service":						
						{
							// The nested object is created with this instance as parent and only
							// then parses its element, so the hierarchy exists while it parses.
							_keepAliveService = new KeepAliveService(_document, this);
							_keepAliveService.FromXmlNode(child);
						}
						break;
					case "account-Logout-service":						
						{
							_accountLogoutService = new AccountLogoutService(_document, this);
							_accountLogoutService.FromXmlNode(child);
						}
						break;
					case "account-register-service":						
						{
							_accountRegisterService = new AccountRegisterService(_document, this);
							_accountRegisterService.FromXmlNode(child);
						}
						break;
					case "account-check-service":						
						{
							_accountCheckService = new AccountCheckService(_document, this);
							_accountCheckService.FromXmlNode(child);
						}
						break;
					case "account-logon-service":						
						{
							_accountLogonService = new AccountLogonService(_document, this);
							_accountLogonService.FromXmlNode(child);
						}
						break;
					case "account-password-modify-service":						
						{
							_accountPasswordModifyService = new AccountPasswordModifyService(_document, this);
							_accountPasswordModifyService.FromXmlNode(child);
						}
						break;
					case "account-password-retrieve-service":						
						{
							_accountPasswordRetrieveService = new AccountPasswordRetrieveService(_document, this);
							_accountPasswordRetrieveService.FromXmlNode(child);
						}
						break;
					case "account-name-modify-service":						
						{
							_accountNameModifyService = new AccountNameModifyService(_document, this);
							_accountNameModifyService.FromXmlNode(child);
						}
						break;
					case "account-password-set-service":						
						{
							_accountPasswordSetService = new AccountPasswordSetService(_document, this);
							_accountPasswordSetService.FromXmlNode(child);
						}
						break;
					case "account-info-query-service":						
						{
							_accountInfoQueryService = new AccountInfoQueryService(_document, this);
							_accountInfoQueryService.FromXmlNode(child);
						}
						break;
					// Unknown elements are passed over by the default hook. A subclass can
					// override it to pick up extra children.
					default:
						OnReadChildNode(child, context);
						break;
				}
			}
			// Called once, after all attributes and children, so a hook here sees the fully
			// populated object.
			OnAfterParse(context);			
		}
		#endregion
		#region ToXmlNode Implementation
		/// <summary>
		/// A null or empty name becomes "user-identity".
		/// </summary>
		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name) {
			if(name == null || name.Length < 1)
				name = "user-identity";
			System.Xml.XmlElement element;
			// Without a document a new one is created and this element is attached as its root
			// element. With a document the element is returned unattached for the caller to place.
			if (doc == null) {
				doc = new System.Xml.XmlDocument();
				element = doc.CreateElement(name);
				doc.AppendChild(element);
			}else{
				element = doc.CreateElement(name);
			}				
			DomHelper.AddAttribute(element, "version", TypeConvert.ToString(_version), null);			
			// Child nodes are created from the same document, since XmlNode.AppendChild refuses
			// nodes owned by a different document. They always come out in the order listed here,
			// regardless of input order.
			if(_keepAliveService != null)
				element.AppendChild(_keepAliveService.ToXmlNode(doc, "keep-alive-service"));
			if(_accountLogoutService != null)
				element.AppendChild(_accountLogoutService.ToXmlNode(doc, "account-Logout-service"));
			if(_accountRegisterService != null)
				element.AppendChild(_accountRegisterService.ToXmlNode(doc, "account-register-service"));
			if(_accountCheckService != null)
				element.AppendChild(_accountCheckService.ToXmlNode(doc, "account-check-service"));
			if(_accountLogonService != null)
				element.AppendChild(_accountLogonService.ToXmlNode(doc, "account-logon-service"));
			if(_accountPasswordModifyService != null)
				element.AppendChild(_accountPasswordModifyService.ToXmlNode(doc, "account-password-modify-service"));
			if(_accountPasswordRetrieveService != null)
				element.AppendChild(_accountPasswordRetrieveService.ToXmlNode(doc, "account-password-retrieve-service"));
			if(_accountNameModifyService != null)
				element.AppendChild(_accountNameModifyService.ToXmlNode(doc, "account-name-modify-service"));
			if(_accountPasswordSetService != null)
				element.AppendChild(_accountPasswordSetService.ToXmlNode(doc, "account-password-set-service"));
			if(_accountInfoQueryService != null)
				element.AppendChild(_accountInfoQueryService.ToXmlNode(doc, "account-info-query-service"));
			// No OnAppend hook runs on this path, so hook-supplied attributes or children appear
			// only in WriteTo and ToString output.
			return element;
		} //override point to change the output
		#endregion
		#region ReadFrom Implementation
		/// <summary>
		/// Expects the reader on the user-identity start tag; it returns positioned on the matching
		/// end tag, or on the last attribute for a self-closing element.
		/// </summary>
		public virtual void ReadFrom(System.Xml.XmlReader reader) {
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			// Read now, while the reader is on the element: after MoveToNextAttribute the reader
			// sits on an attribute, whose IsEmptyElement is false and whose Name is the attribute
			// name.
			bool isEmpty = reader.IsEmptyElement;
			string xmlNodeName = reader.Name;
			System.Collections.Hashtable context = new System.Collections.Hashtable();			
			context["_NodeName"] = xmlNodeName;
			OnBeforeParse(context);
			// Walks the attribute list in place. The following Read leaves the attributes and
			// moves to the first node inside the element.
			while (reader.MoveToNextAttribute()) {				
				switch( reader.Name ){						
						case "version":
							_version = reader.Value;
							continue;						
				}
				OnReadAttribute(reader.Name, reader.Value, context);
			}		
			// For <user-identity version="2"/> there is no content or end tag, so reading stops
			// here after firing OnAfterParse.
			if (isEmpty) {
				OnAfterParse(context);	
				return;
			}
			// True when the default hook has already advanced the reader to an unread node. It
			// makes the loop reuse that node instead of reading past it.
			bool nextNodeAvaiable = false;	
			while (nextNodeAvaiable || reader.Read()) {
				nextNodeAvaiable = false;
				System.Xml.XmlNodeType nodeType = reader.NodeType;
				// The first end tag reached at this level closes this element, because nested
				// elements are consumed by their own ReadFrom or by Skip. The caller's Read steps
				// past it.
				if (nodeType == System.Xml.XmlNodeType.EndElement) {
					break;
				}	
	
				// Whitespace, text, comments and processing instructions between children are
				// passed over.
				if (nodeType != System.Xml.XmlNodeType.Element) {
					continue;
				}								
				switch (reader.Name) {
					case "keep-alive-service":						
						{
							_keepAliveService = new KeepAliveService(_document, this);
							// This Read-driven loop relies on the nested ReadFrom stopping on the
							// child's end tag, as this method does for its own.
							_keepAliveService.ReadFrom(reader);
						}
						break;
					case "account-Logout-service":						
						{
							_accountLogoutService = new AccountLogoutService(_document, this);
							_accountLogoutService.ReadFrom(reader);
						}
						break;
					case "account-register-service":						
						{
							_accountRegisterService = new AccountRegisterService(_document, this);
							_accountRegisterService.ReadFrom(reader);
						}
						break;
					case "account-check-service":						
						{
							_accountCheckService = new AccountCheckService(_document, this);
							_accountCheckService.ReadFrom(reader);
						}
						break;
					case "account-logon-service":						
						{
							_accountLogonService = new AccountLogonService(_document, this);
							_accountLogonService.ReadFrom(reader);
						}
						break;
					case "account-password-modify-service":						
						{
							_accountPasswordModifyService = new AccountPasswordModifyService(_document, this);
							_accountPasswordModifyService.ReadFrom(reader);
						}
						break;
					case "account-password-retrieve-service":						
						{
							_accountPasswordRetrieveService = new AccountPasswordRetrieveService(_document, this);
							_accountPasswordRetrieveService.ReadFrom(reader);
						}
						break;
					case "account-name-modify-service":						
						{
							_accountNameModifyService = new AccountNameModifyService(_document, this);
							_accountNameModifyService.ReadFrom(reader);
						}
						break;
					case "account-password-set-service":						
						{
							_accountPasswordSetService = new AccountPasswordSetService(_document, this);
							_accountPasswordSetService.ReadFrom(reader);
						}
						break;
					case "account-info-query-service":						
						{
							_accountInfoQueryService = new AccountInfoQueryService(_document, this);
							_accountInfoQueryService.ReadFrom(reader);
						}
						break;
					// Skip consumes the unknown element and leaves the reader on the next node.
					// Example: in <user-identity><extra/><keep-alive-service/></user-identity>,
					// after skipping extra the reader is on keep-alive-service. Calling Read again
					// would step past that element unparsed, hence the flag.
					default:
						OnReadChildNode(reader, context);
						nextNodeAvaiable = true;
						break;
				}
			}
			OnAfterParse(context);
		}
		#endregion
		#region WriteTo Implementation
		/// <summary>
		/// Defaults the element name to "user-identity", as ToXmlNode does.
		/// </summary>
		public virtual void WriteTo(System.Xml.XmlWriter writer, string name) {
			if (writer == null)
				throw new System.ArgumentNullException("writer");
			if(name == null || name.Length < 1)
				name = "user-identity";
			writer.WriteStartElement(name);	
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);	
			// Subclass attributes must be written before the first child element. After element
			// content begins, an XmlWriter can no longer add attributes to that element.
			OnAppendAttributes(writer);
			if(_keepAliveService != null)
				_keepAliveService.WriteTo(writer, "keep-alive-service");
			if(_accountLogoutService != null)
				_accountLogoutService.WriteTo(writer, "account-Logout-service");
			if(_accountRegisterService != null)
				_accountRegisterService.WriteTo(writer, "account-register-service");
			if(_accountCheckService != null)
				_accountCheckService.WriteTo(writer, "account-check-service");
			if(_accountLogonService != null)
				_accountLogonService.WriteTo(writer, "account-logon-service");
			if(_accountPasswordModifyService != null)
				_accountPasswordModifyService.WriteTo(writer, "account-password-modify-service");
			if(_accountPasswordRetrieveService != null)
				_accountPasswordRetrieveService.WriteTo(writer, "account-password-retrieve-service");
			if(_accountNameModifyService != null)
				_accountNameModifyService.WriteTo(writer, "account-name-modify-service");
			if(_accountPasswordSetService != null)
				_accountPasswordSetService.WriteTo(writer, "account-password-set-service");
			if(_accountInfoQueryService != null)
				_accountInfoQueryService.WriteTo(writer, "account-info-query-service");
			// Subclass child content follows the ten known services and precedes the closing tag.
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		} //override point to change the output
		#endregion
		#region ToString override
		/// <summary>
		/// Serialises through WriteTo with the default name, on a single line without indentation
		/// or an XML declaration.
		/// </summary>
		public override string ToString() {
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(buffer, settings);
			WriteTo(writer, null);	
			// Closing flushes buffered output into the StringBuilder; buffer.ToString before this
			// could miss the tail of the XML.
			writer.Close();
			return buffer.ToString();
		}
		#endregion
		#region Override point
		/// <summary>
		/// Parse hooks run in a fixed order: OnBeforeParse first, then attribute and child
		/// callbacks, then OnAfterParse, all sharing one context table.
		/// </summary>
		protected virtual void OnBeforeParse(System.Collections.Hashtable context) {}
		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context) {}
		protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context) {}
		/// <summary>
		/// The default skips the unknown subtree. Any override must also leave the reader past the
		/// element, because the caller continues from the current node without reading.
		/// </summary>
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context) { reader.Skip(); }
		protected virtual void OnAfterParse(System.Collections.Hashtable context) {}
		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer) {}
		/// <summary>
		/// Runs inside the open element after the known children, so anything written here becomes
		/// trailing child content.
		/// </summary>
		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer) {}
		#endregion
	}

}
