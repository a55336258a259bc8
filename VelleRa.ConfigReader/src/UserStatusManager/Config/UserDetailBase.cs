/*
 * Holds a user profile as string fields and converts it to and from XML, with one attribute per
 * field under dashed names such as real-name. FromXmlNode reads a built XmlNode and ReadFrom
 * streams from an XmlReader; each creates a fresh context Hashtable holding the element name under
 * "_NodeName", calls OnBeforeParse, fills known attributes, hands unknown attributes and every
 * child to virtual hooks, and ends with OnAfterParse. ToXmlNode builds an XmlElement and WriteTo
 * emits through an XmlWriter; only WriteTo also calls the OnAppend hooks, and ToString goes
 * through WriteTo. Subclasses extend the format only through these protected hooks.
 */
namespace VelleRa.ConfigReader.UserStatusManager.Config {
    using System;
    using System.Collections;
    using System.Xml;

    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// Document and Parent are set only through the constructors or their setters; parsing and
    /// writing neither read nor change them.
    /// </summary>
    [Serializable()]
    public abstract class UserDetailBase : IXmlNode {
        #region Fields
        private IXmlDocument _document;
        private IXmlNode _parent;
        /// <summary>
        /// Profile fields hold attribute text exactly as read, with no type conversion, so Birthday
        /// and the numbers stay strings. Parsing only assigns fields whose attribute is present, so
        /// reading into a used instance keeps the old values of the absent ones.
        /// </summary>
        private string _realName;
        private string _gender;
        private string _nationality;
        private string _province;
        private string _passwordQuestion;
        /// <summary>
        /// The field and attribute use the spelling anwser; the XML name password-anwser must stay
        /// identical across all four read and write methods for the value to round-trip.
        /// </summary>
        private string _passwordAnwser;
        private string _idCardNo;
        private string _postAddress;
        private string _postalcode;
        private string _mobileNo;
        private string _phoneNo;
        private string _birthday;
        private string _msn;
        private string _homePage;
        private string _qq;
        private string _occupation;
        private string _eduDegree;
        private string _topic;
        private string _nickName;
        #endregion

        #region Props
        public virtual IXmlDocument Document {
            get {
                return _document;
            }
            set {
                _document = value;
            }
        }

        public virtual IXmlNode Parent {
            get {
                return _parent;
            }
            set {
                _parent = value;
            }
        }

        public string RealName {
            get {
                return _realName;
            }
            set {
                _realName = value;
            }
        }
        public string Gender {
            get {
                return _gender;
            }
            set {
                _gender = value;
            }
        }
        public string Nationality {
            get {
                return _nationality;
            }
            set {
                _nationality = value;
            }
        }
        public string Province {
            get {
                return _province;
            }
            set {
                _province = value;
            }
        }
        public string PasswordQuestion {
            get {
                return _passwordQuestion;
            }
            set {
                _passwordQuestion = value;
            }
        }
        public string PasswordAnwser {
            get {
                return _passwordAnwser;
            }
            set {
                _passwordAnwser = value;
            }
        }
        public string IdCardNo {
            get {
                return _idCardNo;
            }
            set {
                _idCardNo = value;
            }
        }
        public string PostAddress {
            get {
                return _postAddress;
            }
            set {
                _postAddress = value;
            }
        }
        public string Postalcode {
            get {
                return _postalcode;
            }
            set {
                _postalcode = value;
            }
        }
        public string MobileNo {
            get {
                return _mobileNo;
            }
            set {
                _mobileNo = value;
            }
        }
        public string PhoneNo {
            get {
                return _phoneNo;
            }
            set {
                _phoneNo = value;
            }
        }
        public string Birthday {
            get {
                return _birthday;
            }
            set {
                _birthday = value;
            }
        }
        public string Msn {
            get {
                return _msn;
            }
            set {
                _msn = value;
            }
        }
        public string HomePage {
            get {
                return _homePage;
            }
            set {
                _homePage = value;
            }
        }
        public string Qq {
            get {
                return _qq;
            }
            set {
                _qq = value;
            }
        }
        public string Occupation {
            get {
                return _occupation;
            }
            set {
                _occupation = value;
            }
        }
        public string EduDegree {
            get {
                return _eduDegree;
            }
            set {
                _eduDegree = value;
            }
        }
        public string Topic {
            get {
                return _topic;
            }
            set {
                _topic = value;
            }
        }
        public string NickName {
            get {
                return _nickName;
            }
            set {
                _nickName = value;
            }
        }
        #endregion

        #region Ctors
        public UserDetailBase() {
        }
        /// <summary>
        /// Stores only the document; Parent stays null.
        /// </summary>
        public UserDetailBase(IXmlDocument document) {
            _document = document;
        }
        /// <summary>
        /// Stores both references without null checks.
        /// </summary>
        public UserDetailBase(IXmlDocument document, IXmlNode parent) {
            _document = document;
            _parent  =parent;
        }
        #endregion

        #region IXmlNode Members

        /// <summary>
        /// Throws ArgumentNullException for a null node. The node must be an element: for other
        /// node types XmlNode.Attributes is null and the attribute loop would throw.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node) {
            if (node == null) {
                throw new ArgumentNullException("node");
            }

            // A new context per call lets the hooks share state during one parse; for <user-detail
            // real-name="A"/> it starts with _NodeName = "user-detail".
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);
            foreach (XmlAttribute attr in node.Attributes) {
                // Names match ordinally and case-sensitively, so an attribute named Real-Name
                // falls through to the default branch.
                switch (attr.Name) {
                case "real-name":
                    _realName = attr.Value;
                    break;
                case "gender":
                    _gender = attr.Value;
                    break;
                case "nationality":
                    _nationality = attr.Value;
                    break;
                case "province":
                    _province = attr.Value;
                    break;
                case "password-question":
                    _passwordQuestion = attr.Value;
                    break;
                case "password-anwser":
                    _passwordAnwser = attr.Value;
                    break;
                case "id-card-no":
                    _idCardNo = attr.Value;
                    break;
                case "post-address":
                    _postAddress = attr.Value;
                    break;
                case "postalcode":
                    _postalcode = attr.Value;
                    break;
                case "mobile-no":
                    _mobileNo = attr.Value;
                    break;
                case "phone-no":
                    _phoneNo = attr.Value;
                    break;
                case "birthday":
                    _birthday = attr.Value;
                    break;
                case "msn":
                    _msn = attr.Value;
                    break;
                case "home-page":
                    _homePage = attr.Value;
                    break;
                case "qq":
                    _qq = attr.Value;
                    break;
                case "occupation":
                    _occupation = attr.Value;
                    break;
                case "edu-degree":
                    _eduDegree = attr.Value;
                    break;
                case "topic":
                    _topic = attr.Value;
                    break;
                case "nick-name":
                    _nickName = attr.Value;
                    break;
                default:
                    // OnReadAttribute is empty in this class, so unknown attributes are dropped
                    // unless a subclass overrides it.
                    OnReadAttribute(attr.Name, attr.Value, context);
                    break;
                }
            }
            foreach (XmlNode child in node.ChildNodes) {
                // The switch has only a default branch, so every child, including text and comment
                // nodes, reaches OnReadChildNode(XmlNode), which ignores it in this class.
                switch (child.Name) {
                default:
                    OnReadChildNode(child, context);
                    break;
                }
            }
            // Runs after all attributes and children are read, so an override sees the final field
            // values and anything the hooks stored in context.
            OnAfterParse(context);
        }

        /// <summary>
        /// Builds an element holding every field as an attribute and returns it; with a supplied
        /// document the element is created but not attached, so the caller must append it.
        /// </summary>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
            // A null or empty name falls back to user-detail.
            if (name == null || name.Length < 1) {
                name = @"user-detail";
            }

            XmlElement ret;
            // Without a document, a new XmlDocument is created and the element becomes its root,
            // reachable through ret.OwnerDocument.
            if (doc == null) {
                doc = new XmlDocument();
                ret = doc.CreateElement(name);
                doc.AppendChild(ret);
            } else {
                ret = doc.CreateElement(name);
            }

            // Each attribute name here must match the case label used by FromXmlNode and ReadFrom;
            // changing one side alone breaks round-tripping of that field.
            DomHelper.AddAttribute(ret, "real-name", TypeConvert.ToString(_realName), null);
            DomHelper.AddAttribute(ret, "gender", TypeConvert.ToString(_gender), null);
            DomHelper.AddAttribute(ret, "nationality", TypeConvert.ToString(_nationality), null);
            DomHelper.AddAttribute(ret, "province", TypeConvert.ToString(_province), null);
            DomHelper.AddAttribute(ret, "password-question", TypeConvert.ToString(_passwordQuestion), null);
            DomHelper.AddAttribute(ret, "password-anwser", TypeConvert.ToString(_passwordAnwser), null);
            DomHelper.AddAttribute(ret, "id-card-no", TypeConvert.ToString(_idCardNo), null);
            DomHelper.AddAttribute(ret, "post-address", TypeConvert.ToString(_postAddress), null);
            DomHelper.AddAttribute(ret, "postalcode", TypeConvert.ToString(_postalcode), null);
            DomHelper.AddAttribute(ret, "mobile-no", TypeConvert.ToString(_mobileNo), null);
            DomHelper.AddAttribute(ret, "phone-no", TypeConvert.ToString(_phoneNo), null);
            DomHelper.AddAttribute(ret, "birthday", TypeConvert.ToString(_birthday), null);
            DomHelper.AddAttribute(ret, "msn", TypeConvert.ToString(_msn), null);
            DomHelper.AddAttribute(ret, "home-page", TypeConvert.ToString(_homePage), null);
            DomHelper.AddAttribute(ret, "qq", TypeConvert.ToString(_qq), null);
            DomHelper.AddAttribute(ret, "occupation", TypeConvert.ToString(_occupation), null);
            DomHelper.AddAttribute(ret, "edu-degree", TypeConvert.ToString(_eduDegree), null);
            DomHelper.AddAttribute(ret, "topic", TypeConvert.ToString(_topic), null);
            DomHelper.AddAttribute(ret, "nick-name", TypeConvert.ToString(_nickName), null);
            // OnAppendAttributes and OnAppendChildNodes are not called here, so data that a
            // subclass adds only through those hooks appears in WriteTo output but not in this
            // element.
            return ret;
        }

        /// <summary>
        /// Expects the reader positioned on the element's start tag and throws
        /// ArgumentNullException for a null reader. For a non-empty element it consumes the
        /// children and stops on the element's own end tag without reading past it.
        /// </summary>
        public virtual void ReadFrom(XmlReader reader) {
            if (reader == null) {
                throw new ArgumentNullException("reader");
            }

            // IsEmptyElement and Name are captured first because MoveToNextAttribute moves the
            // reader onto attributes, where both describe the attribute instead of the element.
            bool isEmpty = reader.IsEmptyElement;
            string name = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = name;
            OnBeforeParse(context);

            // MoveToNextAttribute returns false after the last attribute, or at once when there
            // are none; the reader is then left on the last attribute or still on the element.
            while (reader.MoveToNextAttribute()) {
                switch (reader.Name) {
                case "real-name":
                    _realName = reader.Value;
                    break;
                case "gender":
                    _gender = reader.Value;
                    break;
                case "nationality":
                    _nationality = reader.Value;
                    break;
                case "province":
                    _province = reader.Value;
                    break;
                case "password-question":
                    _passwordQuestion = reader.Value;
                    break;
                case "password-anwser":
                    _passwordAnwser = reader.Value;
                    break;
                case "id-card-no":
                    _idCardNo = reader.Value;
                    break;
                case "post-address":
                    _postAddress = reader.Value;
                    break;
                case "postalcode":
                    _postalcode = reader.Value;
                    break;
                case "mobile-no":
                    _mobileNo = reader.Value;
                    break;
                case "phone-no":
                    _phoneNo = reader.Value;
                    break;
                case "birthday":
                    _birthday = reader.Value;
                    break;
                case "msn":
                    _msn = reader.Value;
                    break;
                case "home-page":
                    _homePage = reader.Value;
                    break;
                case "qq":
                    _qq = reader.Value;
                    break;
                case "occupation":
                    _occupation = reader.Value;
                    break;
                case "edu-degree":
                    _eduDegree = reader.Value;
                    break;
                case "topic":
                    _topic = reader.Value;
                    break;
                case "nick-name":
                    _nickName = reader.Value;
                    break;
                default:
                    // Unknown attributes reach OnReadAttribute with the reader's current name and
                    // value; the base implementation drops them.
                    OnReadAttribute(reader.Name, reader.Value, context);
                    break;
                }
            }

            // A self-closing element such as <user-detail real-name="A"/> has no content and no
            // end tag, so reading on would consume the next sibling; parsing ends here.
            if (isEmpty) {
                OnAfterParse(context);
                return;
            }

            // moved records that a hook has already advanced the reader to the node after a child,
            // so the next pass inspects that node instead of calling Read, which would skip it.
            // For <user-detail><a/><b/></user-detail>, Skip on <a/> lands on <b/>, and moved keeps
            // <b/> from being passed over.
            bool moved = false;
            while (moved || reader.Read()) {
                moved = false;
                // Children are consumed whole by the hook, so the first end tag met at this level
                // is this element's own; the reader is left on it.
                if (reader.NodeType == XmlNodeType.EndElement) {
                    break;
                }
                // Text, comments, whitespace and other non-element nodes between children are
                // passed over.
                if (reader.NodeType != XmlNodeType.Element) {
                    continue;
                }
                switch (reader.Name) {
                default:
                    // An override must leave the reader on the node after the child, as
                    // reader.Skip does in the base; leaving it inside the child would make
                    // ReadFrom take the child's end tag as its own.
                    OnReadChildNode(reader, context);
                    moved = true;
                    break;
                }
            }
            OnAfterParse(context);
        }

        /// <summary>
        /// Writes one complete element from start to end tag, named user-detail when name is null
        /// or empty, and throws ArgumentNullException for a null writer.
        /// </summary>
        public virtual void WriteTo(XmlWriter writer, string name) {
            if (writer == null) {
                throw new ArgumentNullException("writer");
            }

            if (name == null || name.Length < 1) {
                name = @"user-detail";
            }

            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "real-name", TypeConvert.ToString(_realName), null);
            XmlWriterHelper.AddAttribute(writer, "gender", TypeConvert.ToString(_gender), null);
            XmlWriterHelper.AddAttribute(writer, "nationality", TypeConvert.ToString(_nationality), null);
            XmlWriterHelper.AddAttribute(writer, "province", TypeConvert.ToString(_province), null);
            XmlWriterHelper.AddAttribute(writer, "password-question", TypeConvert.ToString(_passwordQuestion), null);
            XmlWriterHelper.AddAttribute(writer, "password-anwser", TypeConvert.ToString(_passwordAnwser), null);
            XmlWriterHelper.AddAttribute(writer, "id-card-no", TypeConvert.ToString(_idCardNo), null);
            XmlWriterHelper.AddAttribute(writer, "post-address", TypeConvert.ToString(_postAddress), null);
            XmlWriterHelper.AddAttribute(writer, "postalcode", TypeConvert.ToString(_postalcode), null);
            XmlWriterHelper.AddAttribute(writer, "mobile-no", TypeConvert.ToString(_mobileNo), null);
            XmlWriterHelper.AddAttribute(writer, "phone-no", TypeConvert.ToString(_phoneNo), null);
            XmlWriterHelper.AddAttribute(writer, "birthday", TypeConvert.ToString(_birthday), null);
            XmlWriterHelper.AddAttribute(writer, "msn", TypeConvert.ToString(_msn), null);
            XmlWriterHelper.AddAttribute(writer, "home-page", TypeConvert.ToString(_homePage), null);
            XmlWriterHelper.AddAttribute(writer, "qq", TypeConvert.ToString(_qq), null);
            XmlWriterHelper.AddAttribute(writer, "occupation", TypeConvert.ToString(_occupation), null);
            XmlWriterHelper.AddAttribute(writer, "edu-degree", TypeConvert.ToString(_eduDegree), null);
            XmlWriterHelper.AddAttribute(writer, "topic", TypeConvert.ToString(_topic), null);
            XmlWriterHelper.AddAttribute(writer, "nick-name", TypeConvert.ToString(_nickName), null);
            // Hook attributes must be written here, before OnAppendChildNodes: XmlWriter accepts
            // attributes only until element content starts, so an attribute written from the
            // child-node hook would fail.
            OnAppendAttributes(writer);
            OnAppendChildNodes(writer);
            // Closes the element started above, so the hooks must close every element they open.
            writer.WriteEndElement();
        }
        #endregion

        /// <summary>
        /// Serializes through WriteTo with the default element name, no indentation and no XML
        /// declaration, returning the single element as a string.
        /// </summary>
        public override string ToString() {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            XmlWriter w = XmlWriter.Create(buf, settings);
            WriteTo(w, null);
            // Close flushes the writer into buf; reading buf before this could return partial or
            // empty output.
            w.Close();
            return buf.ToString();
        }

        /// <summary>
        /// Called before any attribute is read, with the context that already holds _NodeName;
        /// empty in this class.
        /// </summary>
        protected virtual void OnBeforeParse(Hashtable context) {
        }

        /// <summary>
        /// Receives each attribute that matched no known name; empty in this class.
        /// </summary>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context) {
        }

        /// <summary>
        /// Ignores the child; no reader position is involved, so doing nothing cannot disturb the
        /// loop in FromXmlNode.
        /// </summary>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {
        }

        /// <summary>
        /// Skip moves past the child's whole subtree to the following node, which the moved flag in
        /// ReadFrom relies on.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) {
            reader.Skip();
        }

        /// <summary>
        /// Called once after attributes and children on both read paths; empty in this class.
        /// </summary>
        protected virtual void OnAfterParse(Hashtable context) {
        }

        /// <summary>
        /// Called by WriteTo after the built-in attributes and before child content; only
        /// attributes belong here.
        /// </summary>
        protected virtual void OnAppendAttributes(XmlWriter writer) {
        }

        /// <summary>
        /// Called by WriteTo just before the end tag is written; empty in this class.
        /// </summary>
        protected virtual void OnAppendChildNodes(XmlWriter writer) {
        }
    } // class UserDetailBase
} // namespace VelleRa.ConfigReader.UserStatusManager.Config
