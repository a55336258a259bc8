/*
 * Maps a user-data element to an object: its version attribute plus up to three optional child
 * services (account modify, roaming info download and roaming info upload), each of which parses
 * and writes its own subtree. Reading works either from a DOM node or from a streaming XmlReader,
 * and in both cases a recognised child element builds a new service object that shares this
 * object's document and has this object as its parent. Writing emits the version attribute, then
 * the services that are not null in a fixed order, then hook output. Unknown attributes and
 * children go to protected hooks that share a per-parse Hashtable keyed by "_NodeName".
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
    using System;
    using System.Xml;
    using System.Collections;
    using System.IO;
    using System.Text;
    using Kumaraji.Xml.Stxd;
    
    [Serializable()]
    public abstract class UserDataBase : IXmlNode {
        private IXmlDocument _document = null;
        public virtual IXmlDocument Document {
            get {
                return this._document;
            }
            set {
                this._document = value;
            }
        }
        private IXmlNode _parent = null;
        public virtual IXmlNode Parent {
            get {
                return this._parent;
            }
            set {
                this._parent = value;
            }
        }
        private string _version = null;
        public string Version {
            get {
                return this._version;
            }
            set {
                this._version = value;
            }
        }
        /// <summary>
        /// Stays null unless an account-modify-service child was read or the property was set; null
        /// services are left out when writing.
        /// </summary>
        private AccountModifyService _accountModifyService;
        public AccountModifyService AccountModifyService {
            get {
                return this._accountModifyService;
            }
            set {
                this._accountModifyService = value;
            }
        }
        private RoamingInfoDownloadService _roamingInfoDownloadService;
        public RoamingInfoDownloadService RoamingInfoDownloadService {
            get {
                return this._roamingInfoDownloadService;
            }
            set {
                this._roamingInfoDownloadService = value;
            }
        }
        private RoamingInfoUploadService _roamingInfoUploadService;
        public RoamingInfoUploadService RoamingInfoUploadService {
            get {
                return this._roamingInfoUploadService;
            }
            set {
                this._roamingInfoUploadService = value;
            }
        }
        /// <summary>
        /// Document and parent stay null here; the other constructors pass them on to any child
        /// service created while parsing.
        /// </summary>
        public UserDataBase() {
        }
        public UserDataBase(IXmlDocument document) {
            this._document = document;
        }
        public UserDataBase(IXmlDocument document, IXmlNode parent) {
            this._document = document;
            this._parent = parent;
        }
        public virtual void FromXmlNode(XmlNode node) {
            if((node == null)) {
                throw new System.ArgumentNullException("node");
            }
            // A new context on each call keeps hook state separate between parses.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            this.OnBeforeParse(context);
            foreach (XmlAttribute attr in node.Attributes) {
                switch (attr.Name) {
                    // Matched exactly and case-sensitively; other attribute names go to
                    // OnReadAttribute.
                    case "version":
                        this._version = attr.Value;
                        break;
                    default:
                        this.OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                }
            }
            foreach (XmlNode childNode in node.ChildNodes) {
                // A repeated child name replaces the earlier object, so the last occurrence wins;
                // text, comment and unknown nodes fall through to OnReadChildNode.
                switch (childNode.Name) {
                    case "account-modify-service":
                        // The child shares this object's document and takes this object as its
                        // parent, which links the tree both ways.
                        this._accountModifyService = new AccountModifyService(this._document, this);
                        this._accountModifyService.FromXmlNode(childNode);
                        break;
                    case "roaming-info-download-service":
                        this._roamingInfoDownloadService = new RoamingInfoDownloadService(this._document, this);
                        this._roamingInfoDownloadService.FromXmlNode(childNode);
                        break;
                    case "roaming-info-upload-service":
                        this._roamingInfoUploadService = new RoamingInfoUploadService(this._document, this);
                        this._roamingInfoUploadService.FromXmlNode(childNode);
                        break;
                    default:
                        this.OnReadChildNode(childNode, context);
                        break;
                }
            }
            this.OnAfterParse(context);
        }
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
            if(((name == null) 
                        || (name.Length < 1))) {
                name = "user-data";
            }
            XmlElement node;
            // When doc is null, the newly created document is the one passed to the child services
            // below, so all nodes belong to the same document and AppendChild accepts them.
            if((doc == null)) {
                doc = new XmlDocument();
                node = ((XmlElement)(doc.CreateElement(name)));
                doc.AppendChild(node);
            }
            else {
                node = ((XmlElement)(doc.CreateElement(name)));
            }
            DomHelper.AddAttribute(node, "version", TypeConvert.ToString(this._version));
            // Children are written in a fixed order (account modify, download, upload) whatever
            // their order in the input, and null services produce no element.
            if((this._accountModifyService != null)) {
                node.AppendChild(this._accountModifyService.ToXmlNode(doc, "account-modify-service"));
            }
            if((this._roamingInfoDownloadService != null)) {
                node.AppendChild(this._roamingInfoDownloadService.ToXmlNode(doc, "roaming-info-download-service"));
            }
            if((this._roamingInfoUploadService != null)) {
                node.AppendChild(this._roamingInfoUploadService.ToXmlNode(doc, "roaming-info-upload-service"));
            }
            return node;
        }
        public virtual void ReadFrom(XmlReader reader) {
            if((reader == null)) {
                throw new System.ArgumentNullException("reader");
            }
            // Captured before the attribute loop moves the reader off the element node.
            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            this.OnBeforeParse(context);
            while (reader.MoveToNextAttribute()) {
                switch (reader.Name) {
                    case "version":
                        this._version = reader.Value;
                        break;
                    default:
                        this.OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }
            // A self-closing user-data element has no services to read, so every service field
            // stays as it was.
            if(isEmptyElement) {
                this.OnAfterParse(context);
            }
            else {
                // Known children leave readed false: a child's ReadFrom stops on its own end tag,
                // or on its last attribute if it is empty, so Read must step past it; only the
                // default Skip already leaves the reader on the next node.
                bool readed = false;
                while ((readed 
                            || reader.Read())) {
                    readed = false;
                    // This is the user-data end tag; the end tags of nested services are consumed
                    // inside their own ReadFrom calls.
                    if((reader.NodeType == XmlNodeType.EndElement)) {
                        break;
                    }
                    if((reader.NodeType != XmlNodeType.Element)) {
                        continue;
                    }
                    switch (reader.Name) {
                        case "account-modify-service":
                            // A new service is created for each matching element, so parsing the
                            // same name twice keeps only the second.
                            this._accountModifyService = new AccountModifyService(this._document, this);
                            this._accountModifyService.ReadFrom(reader);
                            break;
                        case "roaming-info-download-service":
                            this._roamingInfoDownloadService = new RoamingInfoDownloadService(this._document, this);
                            this._roamingInfoDownloadService.ReadFrom(reader);
                            break;
                        case "roaming-info-upload-service":
                            this._roamingInfoUploadService = new RoamingInfoUploadService(this._document, this);
                            this._roamingInfoUploadService.ReadFrom(reader);
                            break;
                        default:
                            // Setting readed stops the next Read, because Skip has already moved
                            // to the node after this child.
                            this.OnReadChildNode(reader, context);
                            readed = true;
                            break;
                    }
                }
                this.OnAfterParse(context);
            }
        }
        public virtual void WriteTo(XmlWriter writer, string name) {
            if((writer == null)) {
                throw new System.ArgumentNullException("writer");
            }
            if(((name == null) 
                        || (name.Length < 1))) {
                name = "user-data";
            }
            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(this._version));
            // Runs before the child services are written, because XmlWriter accepts attributes
            // only while the start tag is still open.
            this.OnAppendAttributes(writer);
            // Each service writes its full element, named here explicitly, so the names match
            // those ReadFrom recognises.
            if((this._accountModifyService != null)) {
                this._accountModifyService.WriteTo(writer, "account-modify-service");
            }
            if((this._roamingInfoDownloadService != null)) {
                this._roamingInfoDownloadService.WriteTo(writer, "roaming-info-download-service");
            }
            if((this._roamingInfoUploadService != null)) {
                this._roamingInfoUploadService.WriteTo(writer, "roaming-info-upload-service");
            }
            // Hook content comes after the known services and before the end tag.
            this.OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }
        public override string ToString() {
            XmlWriterSettings set = new XmlWriterSettings();
            set.Indent = false;
            set.OmitXmlDeclaration = true;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, set);
            this.WriteTo(writer, null);
            // Close flushes the writer into the builder; the markup has no XML declaration or
            // indentation.
            writer.Close();
            return builder.ToString();
        }
        protected virtual void OnBeforeParse(Hashtable context) {
        }
        protected virtual void OnReadAttribute(string name, string value, Hashtable context) {
        }
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {
        }
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) {
            // Skipping the unknown child with its subtree keeps ReadFrom in step, with the reader
            // on the next sibling.
            reader.Skip();
        }
        protected virtual void OnAfterParse(Hashtable context) {
        }
        protected virtual void OnAppendAttributes(XmlWriter writer) {
        }
        protected virtual void OnAppendChildNodes(XmlWriter writer) {
        }
    }
}
