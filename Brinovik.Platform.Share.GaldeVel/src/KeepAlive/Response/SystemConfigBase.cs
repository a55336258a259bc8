/*
 * Maps a system-config XML element to an object that holds seven optional child sections, each
 * parsed and written by its own class. That class receives the same document and this object as
 * parent. Two read paths (FromXmlNode over a DOM node, ReadFrom over a streaming XmlReader) call
 * the same hooks in the same order: OnBeforeParse, OnReadAttribute per attribute, then child
 * dispatch, then OnAfterParse. A per-call Hashtable carries the element name under "_NodeName".
 * Two write paths mirror them (ToXmlNode builds a DOM element, WriteTo streams), and ToString is
 * built on WriteTo; subclasses handle extra attributes and children through the protected virtual
 * hooks.
 */
namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response {
  using System;
  using System.Text;
  using System.Xml;
  using System.Collections;
  
  using Kumaraji.Xml.Stxd;
  
  /// <summary>
  /// XML structure type <code>system-config</code>.
  /// <p><code>
  /// &lt;xs:element name=&quot;system-config&quot;&gt;
  ///   &lt;xs:complexType&gt;
  ///     &lt;xs:all&gt;
  ///       &lt;xs:element ref=&quot;base-service&quot; minOccurs=&quot;0&quot; maxOccurs=&quot;1&quot; /&gt;
  ///       &lt;xs:element ref=&quot;pushing-service&quot; minOccurs=&quot;0&quot; maxOccurs=&quot;1&quot; /&gt;
  ///       &lt;xs:element ref=&quot;user-identity&quot; minOccurs=&quot;0&quot; maxOccurs=&quot;1&quot; /&gt;
  ///       &lt;xs:element ref=&quot;sso&quot; minOccurs=&quot;0&quot; maxOccurs=&quot;1&quot; /&gt;
  ///       &lt;xs:element ref=&quot;pay-subscribe&quot; minOccurs=&quot;0&quot; maxOccurs=&quot;1&quot; /&gt;
  ///       &lt;xs:element ref=&quot;pay-types&quot; minOccurs=&quot;0&quot; maxOccurs=&quot;1&quot; /&gt;
  ///       &lt;xs:element ref=&quot;cooperate-platforms&quot; minOccurs=&quot;0&quot; maxOccurs=&quot;1&quot; /&gt;
  ///     &lt;/xs:all&gt;
  ///   &lt;/xs:complexType&gt;
  /// &lt;/xs:element&gt;
  /// </code></p> 
  /// </summary>
  [Serializable]
  public abstract class SystemConfigBase : IXmlNode {
    /// <summary>
    /// Passed to every child section created while parsing, so set it before FromXmlNode or
    /// ReadFrom; children already built keep the value they were given.
    /// </summary>
    public virtual IXmlDocument Document {
      get { return _document; }
      set { _document = value; }
    }

    public virtual IXmlNode Parent {
      get { return _parent; }
      set { _parent = value; }
    }

    /// <summary>
    /// Each section field stays null until a matching child element is parsed or its setter is
    /// used, and the writers leave out any section that is null.
    /// </summary>
    private BaseService _baseService;
    public BaseService BaseService {
      get { return _baseService; }
      set { _baseService = value; }
    }
    
    private PushingService _pushingService;
    public PushingService PushingService {
      get { return _pushingService; }
      set { _pushingService = value; }
    }
    
    private UserIdentity _userIdentity;
    public UserIdentity UserIdentity {
      get { return _userIdentity; }
      set { _userIdentity = value; }
    }
    
    private Sso _sso;
    public Sso Sso {
      get { return _sso; }
      set { _sso = value; }
    }
    
    private PaySubscribe _paySubscribe;
    public PaySubscribe PaySubscribe {
      get { return _paySubscribe; }
      set { _paySubscribe = value; }
    }
    
    private PayTypes _payTypes;
    public PayTypes PayTypes {
      get { return _payTypes; }
      set { _payTypes = value; }
    }
    
    private CooperatePlatforms _cooperatePlatforms;
    public CooperatePlatforms CooperatePlatforms {
      get { return _cooperatePlatforms; }
      set { _cooperatePlatforms = value; }
    }
    
    private IXmlDocument _document = null;
    private IXmlNode _parent = null;
    
    /// <summary>
    /// With this constructor the document and parent stay null, and null is what parsed child
    /// sections then receive as their document.
    /// </summary>
    public SystemConfigBase() {}
    
    public SystemConfigBase(IXmlDocument document) {
      _document = document;
    }
    
    public SystemConfigBase(IXmlDocument document, IXmlNode parent) {
      _document = document;
      _parent = parent;
    }
    
    /// <summary>
    /// Fields are not cleared first, so a section missing from the node keeps any earlier value. A
    /// repeated child overwrites: for
    /// &lt;system-config&gt;&lt;sso/&gt;&lt;sso/&gt;&lt;/system-config&gt;, _sso ends up built from
    /// the second element.
    /// </summary>
    public virtual void FromXmlNode(XmlNode node) {
      if (node == null) throw new ArgumentNullException("node");
      Hashtable context = new Hashtable();
      context["_NodeName"] = node.Name;
      OnBeforeParse(context);
      
      // Expects an element node; Attributes is null for node types that carry no attributes.
      foreach (System.Xml.XmlAttribute attr in node.Attributes) {
        OnReadAttribute(attr.Name, attr.Value, context);
      } // foreach (attributes)
      
      // ChildNodes also holds text, whitespace and comment nodes; their names such as "#text"
      // match no case and go to OnReadChildNode.
      foreach (System.Xml.XmlNode child in node.ChildNodes) {
        switch (child.Name) {
          case "base-service": {
            _baseService = new BaseService(_document, this);
            _baseService.FromXmlNode(child);
          } break;
          
          case "pushing-service": {
            _pushingService = new PushingService(_document, this);
            _pushingService.FromXmlNode(child);
          } break;
          
          case "user-identity": {
            _userIdentity = new UserIdentity(_document, this);
            _userIdentity.FromXmlNode(child);
          } break;
          
          case "sso": {
            _sso = new Sso(_document, this);
            _sso.FromXmlNode(child);
          } break;
          
          case "pay-subscribe": {
            _paySubscribe = new PaySubscribe(_document, this);
            _paySubscribe.FromXmlNode(child);
          } break;
          
          case "pay-types": {
            _payTypes = new PayTypes(_document, this);
            _payTypes.FromXmlNode(child);
          } break;
          
          case "cooperate-platforms": {
            _cooperatePlatforms = new CooperatePlatforms(_document, this);
            _cooperatePlatforms.FromXmlNode(child);
          } break;
          
          default:
            OnReadChildNode(child, context);
            break;
        } // inner switch (on node names)
      } // foreach (child)
      OnAfterParse(context);
    } // FromXmlNode(XmlNode)
    
    /// <summary>
    /// A null or empty name falls back to "system-config". With a null doc a new document is made
    /// and the element becomes its root; with a given doc the element is only created, and the
    /// caller must append it.
    /// </summary>
    public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
      if (name == null || name.Length < 1) name = "system-config";
      XmlElement node;
      if (doc == null) {
        doc = new XmlDocument();
        node = doc.CreateElement(name);
        doc.AppendChild(node);
      } else {
        node = doc.CreateElement(name);
      }

      // Sections are written in this fixed order whatever order they were read in, which the
      // schema's xs:all allows.
      if (_baseService != null) node.AppendChild(_baseService.ToXmlNode(doc, "base-service"));
      if (_pushingService != null) node.AppendChild(_pushingService.ToXmlNode(doc, "pushing-service"));
      if (_userIdentity != null) node.AppendChild(_userIdentity.ToXmlNode(doc, "user-identity"));
      if (_sso != null) node.AppendChild(_sso.ToXmlNode(doc, "sso"));
      if (_paySubscribe != null) node.AppendChild(_paySubscribe.ToXmlNode(doc, "pay-subscribe"));
      if (_payTypes != null) node.AppendChild(_payTypes.ToXmlNode(doc, "pay-types"));
      if (_cooperatePlatforms != null) node.AppendChild(_cooperatePlatforms.ToXmlNode(doc, "cooperate-platforms"));

      return node;
    } // ToXmlNode(XmlDocument, string)
    
    /// <summary>
    /// The reader must sit on this element's start tag; IsEmptyElement and Name are captured before
    /// MoveToNextAttribute moves the reader onto the attributes.
    /// </summary>
    public virtual void ReadFrom(XmlReader reader) {
      if (reader == null) throw new ArgumentNullException("reader");
      bool is_empty = reader.IsEmptyElement;
      string name = reader.Name;
      Hashtable context = new Hashtable();
      context["_NodeName"] = name;
      
      OnBeforeParse(context);
      
      while (reader.MoveToNextAttribute()) {
        OnReadAttribute(reader.Name, reader.Value, context);
      }
      
      // An empty element has no end tag, so reading on would consume the following siblings
      // instead of children.
      if (is_empty) {
        OnAfterParse(context);
        return;
      }

      // Skip in the default hook already moves the reader to the node after the skipped element,
      // so skip_read lets that node be examined without another Read. For <x/><sso/>, Skip leaves
      // the reader on <sso>, and a Read there would lose it.
      bool skip_read = false;
      while (skip_read || reader.Read()) {
        skip_read = false;
        // The loop stops at the first end tag it meets and leaves the reader on it; text and other
        // non-element nodes are passed over.
        if (reader.NodeType == XmlNodeType.EndElement) break;
        if (reader.NodeType != XmlNodeType.Element) continue;
        switch (reader.Name) {
          case "base-service": {
            _baseService = new BaseService(_document, this);
            _baseService.ReadFrom(reader);
          } break;
          
          case "pushing-service": {
            _pushingService = new PushingService(_document, this);
            _pushingService.ReadFrom(reader);
          } break;
          
          case "user-identity": {
            _userIdentity = new UserIdentity(_document, this);
            _userIdentity.ReadFrom(reader);
          } break;
          
          case "sso": {
            _sso = new Sso(_document, this);
            _sso.ReadFrom(reader);
          } break;
          
          case "pay-subscribe": {
            _paySubscribe = new PaySubscribe(_document, this);
            _paySubscribe.ReadFrom(reader);
          } break;
          
          case "pay-types": {
            _payTypes = new PayTypes(_document, this);
            _payTypes.ReadFrom(reader);
          } break;
          
          case "cooperate-platforms": {
            _cooperatePlatforms = new CooperatePlatforms(_document, this);
            _cooperatePlatforms.ReadFrom(reader);
          } break;
          
          default:
            OnReadChildNode(reader, context);
            skip_read = true;
            break;
        } // inner swich (on node names)
      } // while (read)
      OnAfterParse(context);
    } // ReadFrom(XmlReader)
    
    /// <summary>
    /// OnAppendAttributes runs straight after WriteStartElement because XmlWriter accepts
    /// attributes only before any child content; extra children from OnAppendChildNodes come after
    /// the known sections.
    /// </summary>
    public virtual void WriteTo(XmlWriter writer, string name) {
      if (writer == null) throw new ArgumentNullException("writer");
      if (name == null || name.Length < 1) name = "system-config";
      
      writer.WriteStartElement(name);
      OnAppendAttributes(writer);
      if (_baseService != null) _baseService.WriteTo(writer, "base-service");
      if (_pushingService != null) _pushingService.WriteTo(writer, "pushing-service");
      if (_userIdentity != null) _userIdentity.WriteTo(writer, "user-identity");
      if (_sso != null) _sso.WriteTo(writer, "sso");
      if (_paySubscribe != null) _paySubscribe.WriteTo(writer, "pay-subscribe");
      if (_payTypes != null) _payTypes.WriteTo(writer, "pay-types");
      if (_cooperatePlatforms != null) _cooperatePlatforms.WriteTo(writer, "cooperate-platforms");
      OnAppendChildNodes(writer);
      writer.WriteEndElement();
    } // WriteTo(XmlWriter, name)

    /// <summary>
    /// Writes with the default element name, no indentation and no XML declaration; Close flushes
    /// the writer into sb before it is read.
    /// </summary>
    public override string ToString() {
      var settings = new XmlWriterSettings();
      settings.Indent = false;
      settings.OmitXmlDeclaration = true;
      
      StringBuilder sb = new StringBuilder();
      XmlWriter writer = XmlWriter.Create(sb, settings);
      WriteTo(writer, null);
      writer.Close();
      return sb.ToString();
    }

    /// <summary>
    /// The context Hashtable is created fresh for each parse call and passed to every hook of that
    /// call, so subclasses can keep state across attributes and children in it.
    /// </summary>
    protected virtual void OnBeforeParse(Hashtable context) {}
    
    protected virtual void OnReadAttribute(string name, string value, Hashtable context) {}
    
    /// <summary>
    /// By default unknown DOM children are dropped.
    /// </summary>
    protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {}
    /// <summary>
    /// An override must move the reader past the element: ReadFrom sets skip_read and does not
    /// Read, so a reader left on the same element is dispatched to this hook again.
    /// </summary>
    protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }
    
    protected virtual void OnAfterParse(Hashtable context) {}
    
    /// <summary>
    /// Called before any child is written, the only point where attributes can still be added.
    /// </summary>
    protected virtual void OnAppendAttributes(XmlWriter writer) {}
    protected virtual void OnAppendChildNodes(XmlWriter writer) {}
  }
}
