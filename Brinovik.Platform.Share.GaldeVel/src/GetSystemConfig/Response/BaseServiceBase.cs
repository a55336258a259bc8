/*
 * Maps a base-service XML element to an object and back again. The object holds a version string
 * and up to seven nested service objects. It reads either from a loaded DOM node (FromXmlNode) or
 * from a forward-only XmlReader (ReadFrom), and writes either by building DOM nodes (ToXmlNode) or
 * by streaming to an XmlWriter (WriteTo, which ToString reuses). Each recognised child element
 * creates a new nested object, with this object's document and this object as its parent, and that
 * object parses the child itself. Anything not recognised goes to protected virtual hooks, so a
 * subclass can handle extra content without touching the parse loops.
 */
using Kumaraji.Xml.Stxd;
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
	/// <summary>
	/// Abstract, so BaseService is the type that gets instantiated. No parse method clears fields
	/// first, so parsing into a used instance keeps old values for any attribute or child the new
	/// input lacks.
	/// </summary>
	[System.Serializable]
	public abstract class BaseServiceBase : IXmlNode{
		#region Constructors
		/// <summary>
		/// Leaves _document and _parent null, so nested objects created by a later parse also
		/// receive a null document.
		/// </summary>
		public BaseServiceBase() {
		}
		public BaseServiceBase(Kumaraji.Xml.Stxd.IXmlDocument document) {
			_document = document;
		}
		/// <summary>
		/// Used when this element is nested under another node. Both references are stored and
		/// later handed on to children created while parsing.
		/// </summary>
		public BaseServiceBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) {
			_document = document;
			_parent   = parent;
		}
		#endregion
		#region XmlDocument
		/// <summary>
		/// Passed by reference to each nested object created during parsing. Assigning a new value
		/// later does not update children that already exist.
		/// </summary>
		public virtual Kumaraji.Xml.Stxd.IXmlDocument Document { get{ return _document; } set{ _document = value; } }
		Kumaraji.Xml.Stxd.IXmlDocument _document = null;
		#endregion
		#region XmlParent
		public virtual Kumaraji.Xml.Stxd.IXmlNode Parent { get{ return _parent; } set{ _parent = value; } }
		Kumaraji.Xml.Stxd.IXmlNode _parent = null;
		#endregion
		#region version property	
		/// <summary>
		/// Mirrors the version attribute. It stays null, or keeps its earlier value, when the input
		/// has no such attribute.
		/// </summary>
		public string Version{
			get { return _version; }
			set { _version = value; }
		}
		string _version = null;
		#endregion
		#region update-service property	
		/// <summary>
		/// Each service property holds the object built from the matching child element. A null
		/// value means the element was absent, and it is then left out on write.
		/// </summary>
		public UpdateService UpdateService{
			get { return _updateService; }
			set { _updateService = value; }
		}
		UpdateService _updateService;
		#endregion
		#region default-config-service property	
		public DefaultConfigService DefaultConfigService{
			get { return _defaultConfigService; }
			set { _defaultConfigService = value; }
		}
		DefaultConfigService _defaultConfigService;
		#endregion
		#region resource-service property	
		public ResourceService ResourceService{
			get { return _resourceService; }
			set { _resourceService = value; }
		}
		ResourceService _resourceService;
		#endregion
		#region error-report-service property	
		public ErrorReportService ErrorReportService{
			get { return _errorReportService; }
			set { _errorReportService = value; }
		}
		ErrorReportService _errorReportService;
		#endregion
		#region url-redirect-visit-stat-service property	
		public UrlRedirectVisitStatService UrlRedirectVisitStatService{
			get { return _urlRedirectVisitStatService; }
			set { _urlRedirectVisitStatService = value; }
		}
		UrlRedirectVisitStatService _urlRedirectVisitStatService;
		#endregion
		#region validate-code-acquire-service property	
		public ValidateCodeAcquireService ValidateCodeAcquireService{
			get { return _validateCodeAcquireService; }
			set { _validateCodeAcquireService = value; }
		}
		ValidateCodeAcquireService _validateCodeAcquireService;
		#endregion
		#region platform-stat property	
		public PlatformStat PlatformStat{
			get { return _platformStat; }
			set { _platformStat = value; }
		}
		PlatformStat _platformStat;
		#endregion
		#region FromXmlNode Implementation
		public virtual void FromXmlNode(System.Xml.XmlNode node) {
			if (node == null)
				throw new System.ArgumentNullException("node");
			// A new table is made per call and shared by every hook during this one parse. It is
			// pre-filled with the element name so hooks can tell which element they are in.
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			// The continue inside the switch continues the foreach, so a recognised attribute
			// never reaches OnReadAttribute.
			foreach( System.Xml.XmlAttribute attr in node.Attributes ){
				switch( attr.Name ){						
						case "version":
							_version = attr.Value;
							continue;						
				}
				// Only unrecognised attributes get here. For example, an id attribute arrives as
				// OnReadAttribute("id", value, context).
				OnReadAttribute(attr.Name, attr.Value, context);
			}						
			// ChildNodes also yields text, whitespace and comment nodes; their names such as
			// "#text" fall to the default branch. A repeated child element replaces the object
			// built for the earlier one, so the last one wins.
			foreach( System.Xml.XmlNode child in node.ChildNodes ){
				switch( child.Name ){
					case "update-service":						
						{
							// The nested object gets this instance as parent before it parses, so
							// its own parse can already reach Parent.
							_updateService = new UpdateService(_document, this);
							_updateService.FromXmlNode(child);
						}
						break;
					case "default-config-service":						
						{
							_defaultConfigService = new DefaultConfigService(_document, this);
							_defaultConfigService.FromXmlNode(child);
						}
						break;
					case "resource-service":						
						{
							_resourceService = new ResourceService(_document, this);
							_resourceService.FromXmlNode(child);
						}
						break;
					case "error-report-service":						
						{
							_errorReportService = new ErrorReportService(_document, this);
							_errorReportService.FromXmlNode(child);
						}
						break;
					case "url-redirect-visit-stat-service":						
						{
							_urlRedirectVisitStatService = new UrlRedirectVisitStatService(_document, this);
							_urlRedirectVisitStatService.FromXmlNode(child);
						}
						break;
					case "validate-code-acquire-service":						
						{
							_validateCodeAcquireService = new ValidateCodeAcquireService(_document, this);
							_validateCodeAcquireService.FromXmlNode(child);
						}
						break;
					case "platform-stat":						
						{
							_platformStat = new PlatformStat(_document, this);
							_platformStat.FromXmlNode(child);
						}
						break;
					default:
						OnReadChildNode(child, context);
						break;
				}
			}
			// Runs after every attribute and child has been handled, so a hook can check the
			// complete result here.
			OnAfterParse(context);			
		}
		#endregion
		#region ToXmlNode Implementation
		/// <summary>
		/// A null or empty name falls back to "base-service".
		/// </summary>
		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name) {
			if(name == null || name.Length < 1)
				name = "base-service";
			System.Xml.XmlElement element;
			// With no document given, a new one is made and the element becomes its root. With a
			// document given, the element is created but not attached, and the caller must append
			// the returned node.
			if (doc == null) {
				doc = new System.Xml.XmlDocument();
				element = doc.CreateElement(name);
				doc.AppendChild(element);
			}else{
				element = doc.CreateElement(name);
			}				
			DomHelper.AddAttribute(element, "version", TypeConvert.ToString(_version), null);			
			// Children are built with the same document because XmlNode.AppendChild rejects nodes
			// owned by another document. Output order is fixed here whatever order the input used.
			if(_updateService != null)
				element.AppendChild(_updateService.ToXmlNode(doc, "update-service"));
			if(_defaultConfigService != null)
				element.AppendChild(_defaultConfigService.ToXmlNode(doc, "default-config-service"));
			if(_resourceService != null)
				element.AppendChild(_resourceService.ToXmlNode(doc, "resource-service"));
			if(_errorReportService != null)
				element.AppendChild(_errorReportService.ToXmlNode(doc, "error-report-service"));
			if(_urlRedirectVisitStatService != null)
				element.AppendChild(_urlRedirectVisitStatService.ToXmlNode(doc, "url-redirect-visit-stat-service"));
			if(_validateCodeAcquireService != null)
				element.AppendChild(_validateCodeAcquireService.ToXmlNode(doc, "validate-code-acquire-service"));
			if(_platformStat != null)
				element.AppendChild(_platformStat.ToXmlNode(doc, "platform-stat"));
			// Unlike WriteTo, no OnAppend hook runs here, so anything a subclass writes through
			// those hooks appears only in streamed output.
			return element;
		} //override point to change the output
		#endregion
		#region ReadFrom Implementation
		/// <summary>
		/// The reader must be positioned on this element's start tag.
		/// </summary>
		public virtual void ReadFrom(System.Xml.XmlReader reader) {
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			// Both values are captured before moving to attributes. Once on an attribute node,
			// IsEmptyElement is false and Name is the attribute's name.
			bool isEmpty = reader.IsEmptyElement;
			string xmlNodeName = reader.Name;
			System.Collections.Hashtable context = new System.Collections.Hashtable();			
			context["_NodeName"] = xmlNodeName;
			OnBeforeParse(context);
			// After the loop the reader rests on the last attribute, or on the element if it has
			// none. The next Read then moves to the first content node.
			while (reader.MoveToNextAttribute()) {				
				switch( reader.Name ){						
						case "version":
							_version = reader.Value;
							continue;						
				}
				OnReadAttribute(reader.Name, reader.Value, context);
			}		
			// A self-closing element has no content and no end tag, so the method returns after
			// the attributes, still calling OnAfterParse.
			if (isEmpty) {
				OnAfterParse(context);	
				return;
			}
			// Set when a hook has already moved the reader onto the next unread node, so the loop
			// must inspect the current node instead of calling Read.
			bool nextNodeAvaiable = false;	
			while (nextNodeAvaiable || reader.Read()) {
				nextNodeAvaiable = false;
				System.Xml.XmlNodeType nodeType = reader.NodeType;
				// Nested elements are consumed by their own ReadFrom or by Skip, so the first end
				// tag met at this level is this element's own. The method returns positioned on
				// it, and the caller's next Read moves past it.
				if (nodeType == System.Xml.XmlNodeType.EndElement) {
					break;
				}	
	
				// Text, whitespace, comments and similar nodes between children are ignored.
				if (nodeType != System.Xml.XmlNodeType.Element) {
					continue;
				}								
				switch (reader.Name) {
					case "update-service":						
						{
							_updateService = new UpdateService(_document, this);
							// The nested ReadFrom consumes the child subtree. The following Read
							// of this loop relies on it stopping on the child's end tag, as this
							// method does.
							_updateService.ReadFrom(reader);
						}
						break;
					case "default-config-service":						
						{
							_defaultConfigService = new DefaultConfigService(_document, this);
							_defaultConfigService.ReadFrom(reader);
						}
						break;
					case "resource-service":						
						{
							_resourceService = new ResourceService(_document, this);
							_resourceService.ReadFrom(reader);
						}
						break;
					case "error-report-service":						
						{
							_errorReportService = new ErrorReportService(_document, this);
							_errorReportService.ReadFrom(reader);
						}
						break;
					case "url-redirect-visit-stat-service":						
						{
							_urlRedirectVisitStatService = new UrlRedirectVisitStatService(_document, this);
							_urlRedirectVisitStatService.ReadFrom(reader);
						}
						break;
					case "validate-code-acquire-service":						
						{
							_validateCodeAcquireService = new ValidateCodeAcquireService(_document, this);
							_validateCodeAcquireService.ReadFrom(reader);
						}
						break;
					case "platform-stat":						
						{
							_platformStat = new PlatformStat(_document, this);
							_platformStat.ReadFrom(reader);
						}
						break;
					// Skip, the default hook, moves past the whole unknown element and lands on
					// the next node. Example: in
					// <base-service><x/><platform-stat/></base-service>, skipping x leaves the
					// reader on platform-stat. The flag then stops a Read that would pass over it.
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
		/// A null or empty name falls back to "base-service", matching ToXmlNode.
		/// </summary>
		public virtual void WriteTo(System.Xml.XmlWriter writer, string name) {
			if (writer == null)
				throw new System.ArgumentNullException("writer");
			if(name == null || name.Length < 1)
				name = "base-service";
			writer.WriteStartElement(name);	
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);	
			// This hook must come before any child element is written, because an XmlWriter cannot
			// add attributes to an element once its content has started.
			OnAppendAttributes(writer);
			if(_updateService != null)
				_updateService.WriteTo(writer, "update-service");
			if(_defaultConfigService != null)
				_defaultConfigService.WriteTo(writer, "default-config-service");
			if(_resourceService != null)
				_resourceService.WriteTo(writer, "resource-service");
			if(_errorReportService != null)
				_errorReportService.WriteTo(writer, "error-report-service");
			if(_urlRedirectVisitStatService != null)
				_urlRedirectVisitStatService.WriteTo(writer, "url-redirect-visit-stat-service");
			if(_validateCodeAcquireService != null)
				_validateCodeAcquireService.WriteTo(writer, "validate-code-acquire-service");
			if(_platformStat != null)
				_platformStat.WriteTo(writer, "platform-stat");
			// Extra child content from a subclass is written after the known children and before
			// the end tag.
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		} //override point to change the output
		#endregion
		#region ToString override
		/// <summary>
		/// Produces one unindented line with no XML declaration, rooted at an element named
		/// base-service.
		/// </summary>
		public override string ToString() {
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(buffer, settings);
			WriteTo(writer, null);	
			// Close flushes the writer into the buffer; reading the buffer before that could
			// return partial output.
			writer.Close();
			return buffer.ToString();
		}
		#endregion
		#region Override point
		/// <summary>
		/// All hooks default to doing nothing, except the reader overload of OnReadChildNode.
		/// Within one parse they share the context table described above.
		/// </summary>
		protected virtual void OnBeforeParse(System.Collections.Hashtable context) {}
		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context) {}
		protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context) {}
		/// <summary>
		/// An override must consume the whole unknown element and leave the reader on the node
		/// after it, because the caller sets nextNodeAvaiable and does not call Read.
		/// </summary>
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context) { reader.Skip(); }
		protected virtual void OnAfterParse(System.Collections.Hashtable context) {}
		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer) {}
		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer) {}
		#endregion
	}

}
