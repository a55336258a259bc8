/*
 * Reads and writes a configuration tree as XML, either from a DOM node or from a streaming reader,
 * and writes it back to a DOM node or an XmlWriter. ConfigurationBase holds up to five single
 * sections and a list of last-pages entries. Each child object is built with the shared document
 * and this object as parent, and then parses its own element. Every parse runs OnBeforeParse, then
 * OnReadAttribute for each attribute, then OnReadChildNode for unknown children, then
 * OnAfterParse, and all of these share one Hashtable context seeded with "_NodeName". The rest of
 * the file declares thin subclasses that forward their constructors, an event-args type, a
 * sequential interop struct and two enums.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Text;
using Kumaraji.Xml.Stxd;
using Brinovik.LiveUpdater.ClientSetting;
using Brinovik.LiveUpdater.GeneralSetting;
namespace Brinovik.LiveUpdater.GeneralSetting{
    /// <summary>
    /// Implements both the document and node interfaces, so a root instance can serve as the
    /// document for every child section it creates.
    /// </summary>
    [System.SerializableAttribute()]
    public abstract class ConfigurationBase : Kumaraji.Xml.Stxd.IXmlDocument, Kumaraji.Xml.Stxd.IXmlNode{
        /// <summary>
        /// Passed to every child section built during parsing. The parameterless constructor points
        /// it at this instance.
        /// </summary>
        private Kumaraji.Xml.Stxd.IXmlDocument _document;
        
        /// <summary>
        /// Stays null unless the three-argument constructor or the setter supplies a parent.
        /// </summary>
        private Kumaraji.Xml.Stxd.IXmlNode _parent;
        
        /// <summary>
        /// Each single-section field stays null until a matching child element is parsed or the
        /// setter assigns it. Null sections are left out when writing.
        /// </summary>
        private ClearWhenExit _clearWhenExit;
        
        private OverTimeAlert _overTimeAlert;
        
        private Adsl _adsl;
        
        private Genernal _general;
        
        private UiProvider _uiProvider;
        
        /// <summary>
        /// Created eagerly and exposed without a setter, and parsing only appends to it. Loading
        /// twice into one instance therefore keeps the first load's last-pages entries and adds the
        /// new ones, while single sections are replaced.
        /// </summary>
        private LastPagesCollection _lastPagess = new LastPagesCollection();
        
        public virtual Kumaraji.Xml.Stxd.IXmlDocument Document{
            get{
                return _document;
            }
            set{
                _document = value;
            }
        }
        
        public virtual Kumaraji.Xml.Stxd.IXmlNode Parent{
            get{
                return _parent;
            }
            set{
                _parent = value;
            }
        }
        
        public ClearWhenExit ClearWhenExit{
            get{
                return _clearWhenExit;
            }
            set{
                _clearWhenExit = value;
            }
        }
        
        public OverTimeAlert OverTimeAlert{
            get{
                return _overTimeAlert;
            }
            set{
                _overTimeAlert = value;
            }
        }
        
        public Adsl Adsl{
            get{
                return _adsl;
            }
            set{
                _adsl = value;
            }
        }
        
        public Genernal General{
            get{
                return _general;
            }
            set{
                _general = value;
            }
        }
        
        public UiProvider UiProvider{
            get{
                return _uiProvider;
            }
            set{
                _uiProvider = value;
            }
        }
        
        public LastPagesCollection LastPagess{
            get{
                return _lastPagess;
            }
        }
        
        /// <summary>
        /// With no document given, the root acts as its own document, so children created while
        /// parsing receive this instance as their document.
        /// </summary>
        public ConfigurationBase(){
            _document = this;
        }
        
        public ConfigurationBase(Kumaraji.Xml.Stxd.IXmlDocument document){
            _document = document;
        }
        
        public ConfigurationBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent){
            _document = document;
            _parent = parent;
        }
        
        /// <summary>
        /// Builds the tree from an already loaded DOM element and throws ArgumentNullException for
        /// a null node. Hooks run in a fixed order: before-parse, one call per attribute, children
        /// in document order, then after-parse. The same context table is passed to every hook.
        /// </summary>
        public virtual void FromXmlNode(System.Xml.XmlNode node){
            if (node == null) {
                throw new System.ArgumentNullException("node");
            }
            System.Collections.Hashtable context = new System.Collections.Hashtable();

            context["_NodeName"] = node.Name;
            OnBeforeParse(context);

            // The base class ignores attributes; only an overriding OnReadAttribute can use them.
            foreach (System.Xml.XmlAttribute attr in node.Attributes) {
                string attrName = attr.Name;
                OnReadAttribute(attr.Name, attr.Value, context);
            }

            LastPages newLastPages;

            // ChildNodes also yields text, whitespace and comment nodes. Their names (such as
            // "#text") match no case and fall to the default hook, which does nothing here.
            foreach (System.Xml.XmlNode child in node.ChildNodes) {
                switch (child.Name) {
                    case "clear-when-exit":
                        // A repeated single-section element replaces the earlier one. For example,
                        // with two adsl children only the second survives in _adsl.
                        _clearWhenExit = new ClearWhenExit(_document, this);
                        _clearWhenExit.FromXmlNode(child);
                        break;

                    case "over-time-alert":
                        _overTimeAlert = new OverTimeAlert(_document, this);
                        _overTimeAlert.FromXmlNode(child);
                        break;

                    case "adsl":
                        _adsl = new Adsl(_document, this);
                        _adsl.FromXmlNode(child);
                        break;

                    case "general":
                        _general = new Genernal(_document, this);
                        _general.FromXmlNode(child);
                        break;

                    case "ui-provider":
                        _uiProvider = new UiProvider(_document, this);
                        _uiProvider.FromXmlNode(child);
                        break;

                    // Unlike the single sections, every last-pages element is kept, in document
                    // order.
                    case "last-pages":
                        newLastPages = new LastPages(_document, this);
                        newLastPages.FromXmlNode(child);
                        _lastPagess.Add(newLastPages);
                        break;

                    default:
                        OnReadChildNode(child, context);
                        break;
                }
            }
        
            OnAfterParse(context);
        }
        
        /// <summary>
        /// The element name defaults to "configuration" when null or empty. When doc is null, a new
        /// document is created and the element becomes its root. Otherwise the element is only
        /// created, and the caller must append it. Only the known sections are emitted on this
        /// path; the attribute and child-node hooks are used by WriteTo alone.
        /// </summary>
        public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name){
            if (name == null ||name.Length < 1) {
                name = "configuration";
            }

            System.Xml.XmlElement node;
        
            if (doc == null) {
                doc = new System.Xml.XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            } else {
                node = doc.CreateElement(name);
            }
        
            // Sections are written in a fixed order: clear-when-exit, over-time-alert, adsl,
            // general, ui-provider, then each last-pages entry in collection order. Null sections
            // are skipped.
            if(_clearWhenExit != null){
                node.AppendChild(_clearWhenExit.ToXmlNode(doc, "clear-when-exit"));
            }
            if(_overTimeAlert != null){
                node.AppendChild(_overTimeAlert.ToXmlNode(doc, "over-time-alert"));
            }
            if(_adsl != null){
                node.AppendChild(_adsl.ToXmlNode(doc, "adsl"));
            }
            if(_general != null){
                node.AppendChild(_general.ToXmlNode(doc, "general"));
            }
            if(_uiProvider != null){
                node.AppendChild(_uiProvider.ToXmlNode(doc, "ui-provider"));
            }
              
              foreach (LastPages item in _lastPagess) {
                  node.AppendChild(item.ToXmlNode(doc, "last-pages"));
              }

            return node;
        }
        
        /// <summary>
        /// Passing null as the name gives a root named "configuration". Because doc is not null,
        /// ToXmlNode does not append the element itself, so it is appended exactly once here.
        /// </summary>
        public virtual System.Xml.XmlDocument ToXmlDocument(){
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.AppendChild(this.ToXmlNode(doc, null));
            return doc;
        }
        
        /// <summary>
        /// Expects the reader to sit on this element's start tag, as the Load methods arrange with
        /// MoveToContent. IsEmptyElement and Name are captured first because MoveToNextAttribute
        /// moves the reader onto the attributes.
        /// </summary>
        public virtual void ReadFrom(System.Xml.XmlReader reader){
            if (reader == null) {
                throw new System.ArgumentNullException("reader");
            }

            bool isEmpty = reader.IsEmptyElement;

            string name = reader.Name;

            System.Collections.Hashtable context = new System.Collections.Hashtable();

            context["_NodeName"] = name;
            OnBeforeParse(context);

            while (reader.MoveToNextAttribute()) {
                string attrName = reader.Name;
                OnReadAttribute(reader.Name, reader.Value, context);
            }

            // A self-closing element such as <configuration/> has no children or end tag to read.
            // Parsing finishes here, and after-parse still runs.
            if (isEmpty) {
                OnAfterParse(context);
                return;
            }

            // The default unknown-child hook calls Skip, which already leaves the reader on the
            // next node. This flag suppresses the following Read so that node is not passed over.
            // For example, in <x/><adsl/> the reader stops on adsl after skipping x, and an extra
            // Read would lose it.
            bool needSkipRead = false;

            while (needSkipRead || reader.Read()) {
                needSkipRead = false;

                // The first end element the loop lands on is taken as this element's close tag,
                // which ends the parse.
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement) {
                    break;
                }

                // Text, whitespace and comment nodes at this level are read past without being
                // handled.
                if (reader.NodeType == System.Xml.XmlNodeType.Element) {
                        LastPages newLastPages;

                    
                            switch (reader.Name) {
                                    case "clear-when-exit":
                                        _clearWhenExit = new ClearWhenExit(_document, this);
                                        _clearWhenExit.ReadFrom(reader);
                                        break;
                                    case "over-time-alert":
                                        _overTimeAlert = new OverTimeAlert(_document, this);
                                        _overTimeAlert.ReadFrom(reader);
                                        break;
                                    case "adsl":
                                        _adsl = new Adsl(_document, this);
                                        _adsl.ReadFrom(reader);
                                        break;
                                    case "general":
                                        _general = new Genernal(_document, this);
                                        _general.ReadFrom(reader);
                                        break;
                                    case "ui-provider":
                                        _uiProvider = new UiProvider(_document, this);
                                        _uiProvider.ReadFrom(reader);
                                        break;
                                    case "last-pages":
                                        newLastPages = new LastPages(_document, this);
                                        newLastPages.ReadFrom(reader);
                                        _lastPagess.Add(newLastPages);
                                        break;
                                    default:
                                        // An override of the reader-based hook must leave the
                                        // reader on the node after the child, as Skip does,
                                        // because the next Read is suppressed.
                                        OnReadChildNode(reader, context);
                                        needSkipRead = true;
                                        break;
                            }
                        }
            }

            OnAfterParse(context);
        }
        
        /// <summary>
        /// Throws for a null writer and defaults the element name to "configuration". Output order
        /// is: start tag, attribute hook, known sections, last-pages entries, child-node hook, end
        /// tag.
        /// </summary>
        public virtual void WriteTo(System.Xml.XmlWriter writer, string name){
            if (writer == null) {
                throw new System.ArgumentNullException("writer");
            }
            if (name == null || name.Length < 1) {
                name = "configuration";
            }

            writer.WriteStartElement(name);

            // This hook runs right after WriteStartElement because an XmlWriter accepts attributes
            // only before any child content.
            OnAppendAttributes(writer);


            if(_clearWhenExit != null){
                _clearWhenExit.WriteTo(writer, "clear-when-exit");
            }
            if(_overTimeAlert != null){
                _overTimeAlert.WriteTo(writer, "over-time-alert");
            }
            if(_adsl != null){
                _adsl.WriteTo(writer, "adsl");
            }
            if(_general != null){
                _general.WriteTo(writer, "general");
            }
            if(_uiProvider != null){
                _uiProvider.WriteTo(writer, "ui-provider");
            }
              foreach (LastPages item in _lastPagess) {
                  item.WriteTo(writer, "last-pages");
              }

            OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }
        
        /// <summary>
        /// MoveToContent skips the XML declaration, comments and whitespace so that ReadFrom starts
        /// on the root element. Setting XmlResolver to null stops external resources from being
        /// resolved. The reader is not closed here, so the caller's stream stays open.
        /// </summary>
        public virtual void Load(System.IO.Stream stream){
            System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stream);
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
        }
        
        /// <summary>
        /// Opens the file read-only and lets other readers share it, with a 1048576-byte (1 MB)
        /// buffer. The reader is closed in finally, and the using block disposes the stream even
        /// when parsing throws.
        /// </summary>
        public virtual void Load(string fileName){
            using (System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576)) {
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stream);
                try {
                    reader.XmlResolver = null;
                    reader.MoveToContent();
                    this.ReadFrom(reader);
                } finally {
                    reader.Close();
                }
            }
        }
        
        /// <summary>
        /// Follows the same steps as the stream overload and also leaves the caller's TextReader
        /// open.
        /// </summary>
        public virtual void Load(System.IO.TextReader txtReader){
            System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(txtReader);
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
        }
        
        /// <summary>
        /// Parses XML text directly from a string.
        /// </summary>
        public virtual void LoadXml(string xml){
            System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.StringReader(xml));
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
        }
        
        /// <summary>
        /// Produces compact XML with no indentation and no XML declaration, for example
        /// "&lt;configuration&gt;...&lt;/configuration&gt;". The writer is closed before reading
        /// the StringBuilder so that buffered output is flushed into it.
        /// </summary>
        public override string ToString(){
            System.Xml.XmlWriterSettings wSettings = new System.Xml.XmlWriterSettings();
            wSettings.Indent = false;
            wSettings.OmitXmlDeclaration = true;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb, wSettings);

            this.WriteTo(writer, null);

            writer.Close();

            return sb.ToString();
        }
        
        /// <summary>
        /// The hooks below are empty extension points for subclasses. The context table lets them
        /// carry state from before-parse through the attribute and child hooks to after-parse.
        /// </summary>
        protected virtual void OnBeforeParse(System.Collections.Hashtable context){
        }
        
        protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context){
        }
        
        protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context){
        }
        
        /// <summary>
        /// Skips the whole unknown element, so its inner elements are not mistaken for sections of
        /// this configuration.
        /// </summary>
        protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context){
            reader.Skip();
        }
        
        protected virtual void OnAfterParse(System.Collections.Hashtable context){
        }
        
        protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer){
        }
        
        protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer){
        }
    }
    /// <summary>
    /// Concrete configuration type that adds nothing beyond forwarding each constructor form to
    /// ConfigurationBase.
    /// </summary>
    [System.SerializableAttribute()]
    public class Configuration : ConfigurationBase{
        public Configuration() : 
                base(){
        }
        
        public Configuration(Kumaraji.Xml.Stxd.IXmlDocument document) : 
                base(document){
        }
        
        public Configuration(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : 
                base(document, parent){
        }
    }
}
namespace Brinovik.LiveUpdater.ClientSetting{
    /// <summary>
    /// Forwards the same three constructor forms to its base type and adds no members.
    /// </summary>
    [System.SerializableAttribute()]
    public class UserCareList : UserCareListBase{
        public UserCareList() : 
                base(){
        }
        
        public UserCareList(Kumaraji.Xml.Stxd.IXmlDocument document) : 
                base(document){
        }
        
        public UserCareList(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : 
                base(document, parent){
        }
    }
}
namespace Brinovik.LiveUpdater.ClientSetting{
    /// <summary>
    /// Forwards the same three constructor forms to its base type and adds no members.
    /// </summary>
    [System.SerializableAttribute()]
    public class SearchEngineItem : SearchEngineItemBase{
        public SearchEngineItem() : 
                base(){
        }
        
        public SearchEngineItem(Kumaraji.Xml.Stxd.IXmlDocument document) : 
                base(document){
        }
        
        public SearchEngineItem(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : 
                base(document, parent){
        }
    }
}
namespace Brinovik.LiveUpdater.GeneralSetting{
    /// <summary>
    /// Forwards the same three constructor forms to its base type and adds no members. Instances
    /// are created by ConfigurationBase when it parses a clear-when-exit element.
    /// </summary>
    [System.SerializableAttribute()]
    public class ClearWhenExit : ClearWhenExitBase{
        public ClearWhenExit() : 
                base(){
        }
        
        public ClearWhenExit(Kumaraji.Xml.Stxd.IXmlDocument document) : 
                base(document){
        }
        
        public ClearWhenExit(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : 
                base(document, parent){
        }
    }
}
namespace Brinovik.LiveUpdater.ClientSetting{
    /// <summary>
    /// Forwards the same three constructor forms to its base type and adds no members.
    /// </summary>
    [System.SerializableAttribute()]
    public class AdslEdition : AdslEditionBase{
        public AdslEdition() : 
                base(){
        }
        
        public AdslEdition(Kumaraji.Xml.Stxd.IXmlDocument document) : 
                base(document){
        }
        
        public AdslEdition(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : 
                base(document, parent){
        }
    }
}
namespace Brinovik.LiveUpdater {
    using System;
	
	/// <summary>
	/// Carries the result of an update check. Both values are fixed at construction and exposed
	/// read-only.
	/// </summary>
	public class LiveUpdateCheckCompleteEventArgs:EventArgs {
		
		private VelleRa.Common.UpdateInfos _info;
		
		/// <summary>
		/// Set to string.Empty, not null, when the single-argument constructor is used.
		/// </summary>
		private string _checkTag;
		
		public string CheckTag {
			get {
				return _checkTag;
			}
		}
		
		public VelleRa.Common.UpdateInfos UpdateInfo {
			get {
				return _info;
			}
		}
		
		public LiveUpdateCheckCompleteEventArgs(VelleRa.Common.UpdateInfos info,string checkTag) {
			_info = info;
			_checkTag = checkTag;
		}
		
		public LiveUpdateCheckCompleteEventArgs(VelleRa.Common.UpdateInfos info) {
			_info = info;
			_checkTag = string.Empty;
		}
	}
}
namespace Brinovik.LiveUpdater {
    using VelleRa.Common;
    using System.Runtime.InteropServices;
	
	/// <summary>
	/// Fields are laid out in declaration order (pointer, int, string) with ANSI character handling
	/// for marshalling.
	/// </summary>
	[StructLayoutAttribute(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
	public struct MessageData {
		
		public System.IntPtr dwData;
		
		public int cbData;
		
		/// <summary>
		/// Marshalled as a pointer to a null-terminated ANSI string rather than as a managed
		/// string.
		/// </summary>
		[MarshalAs(UnmanagedType.LPStr)]
		public string lpData;
	}
}
namespace Brinovik.LiveUpdater {
    using System;
    
    
    /// <summary>
    /// 更新种类
    /// </summary>
    public enum UpdateKinds {
        
        Client,
        
        Patch,
        
        PlugIn,
        
        Skin,
        
        Software,
    }
}
namespace Brinovik.LiveUpdater {
    
    
    /// <summary>
    /// 更新状态
    /// </summary>
    public enum UpdateStatus {
        
        /// <summary>
        /// Values are implicitly numbered 0, 1 and 2 in declaration order: check, then download,
        /// then install.
        /// </summary>
        CheckUpdate,
        
        DownloadUpdate,
        
        InstallUpdate,
    }
}
