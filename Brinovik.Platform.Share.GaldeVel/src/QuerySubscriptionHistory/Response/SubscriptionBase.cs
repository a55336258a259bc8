/*
 * Maps one subscription element's ten attributes, all held as plain strings, to and from this
 * object through a DOM node, a forward-only XmlReader, a DOM element or an XmlWriter. Each read
 * route runs OnBeforeParse, then attributes, then children, then OnAfterParse. They pass one fresh
 * Hashtable per call, seeded with the element name under "_NodeName", to every hook. Attributes
 * outside the fixed set and all children are handed to protected virtual hooks. These do nothing
 * by default, except that the reader version skips the child. ToString renders through WriteTo, so
 * subclass hooks also shape the string form.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Response {
    [Serializable]
    public abstract class SubscriptionBase: IXmlNode {
        /// <summary>
        /// Document and parent are only stored and returned; none of the parsing or writing code in
        /// this class reads them.
        /// </summary>
        private IXmlDocument _document = null;
        private IXmlNode _parent = null;

        #region -- Constructors / Destructors --
        public SubscriptionBase() { }
        public SubscriptionBase(IXmlDocument document) { _document = document; }
        public SubscriptionBase(IXmlDocument document, IXmlNode parent)
        { _document = document; _parent = parent; }
        #endregion
        #region -- IXmlNode interface --

        public virtual IXmlDocument Document {
            get { return _document; }
            set { _document = value; }
        }

        public virtual IXmlNode Parent {
            get { return _parent; }
            set { _parent = value; }
        }

        public virtual void FromXmlNode(XmlNode node) {
            if (node == null) throw new ArgumentNullException("node");

            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;

            this.OnBeforeParse(context);
            // Each case matches the qualified name exactly and case-sensitively; anything else,
            // such as a prefixed seq-no, goes to OnReadAttribute. Attributes missing from the node
            // leave their fields unchanged, so a reused instance keeps earlier values.
            foreach (XmlAttribute attr in node.Attributes) {
                switch (attr.Name) {
                case "seq-no":
                    _seqNo = attr.Value;
                    break;
                case "prod-code":
                    _prodCode = attr.Value;
                    break;
                case "prod-price":
                    _prodPrice = attr.Value;
                    break;
                case "prod-count":
                    _prodCount = attr.Value;
                    break;
                case "payment-time":
                    _paymentTime = attr.Value;
                    break;
                case "payment-type":
                    _paymentType = attr.Value;
                    break;
                case "payment-amount":
                    _paymentAmount = attr.Value;
                    break;
                case "coop-pltf-domain":
                    _coopPltfDomain = attr.Value;
                    break;
                case "coop-pltf-name":
                    _coopPltfName = attr.Value;
                    break;
                case "expired-time":
                    _expiredTime = attr.Value;
                    break;
                default:
                    this.OnReadAttribute(attr.Name, attr.Value, context);
                    break;
                }
            }

            // With only a default branch, every child node, including text, whitespace and
            // comments, goes to OnReadChildNode; ReadFrom, by contrast, passes on elements alone.
            foreach (XmlNode childNode in node.ChildNodes) {
                switch (childNode.Name) {
                default:
                    this.OnReadChildNode(childNode, context);
                    break;
                }
            }

            this.OnAfterParse(context);
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
            if (name == null || name.Length < 1) name = "subscription";
            XmlElement elementNode;
            // Without a document, a new one is created with the element as its root; with one, the
            // element is created in it but left unattached, and the caller must append it.
            if (doc == null) {
                doc = new XmlDocument();
                elementNode = doc.CreateElement(name);
                doc.AppendChild(elementNode);
            } else {
                elementNode = doc.CreateElement(name);
            }

            // Only the ten fixed attributes are added here; OnAppendAttributes and
            // OnAppendChildNodes are called by WriteTo alone.
            DomHelper.AddAttribute(elementNode, "seq-no", TypeConvert.ToString(_seqNo));
            DomHelper.AddAttribute(elementNode, "prod-code", TypeConvert.ToString(_prodCode));
            DomHelper.AddAttribute(elementNode, "prod-price", TypeConvert.ToString(_prodPrice));
            DomHelper.AddAttribute(elementNode, "prod-count", TypeConvert.ToString(_prodCount));
            DomHelper.AddAttribute(elementNode, "payment-time", TypeConvert.ToString(_paymentTime));
            DomHelper.AddAttribute(elementNode, "payment-type", TypeConvert.ToString(_paymentType));
            DomHelper.AddAttribute(elementNode, "payment-amount", TypeConvert.ToString(_paymentAmount));
            DomHelper.AddAttribute(elementNode, "coop-pltf-domain", TypeConvert.ToString(_coopPltfDomain));
            DomHelper.AddAttribute(elementNode, "coop-pltf-name", TypeConvert.ToString(_coopPltfName));
            DomHelper.AddAttribute(elementNode, "expired-time", TypeConvert.ToString(_expiredTime));

            return elementNode;
        }

        public virtual void ReadFrom(XmlReader reader) {
            if (reader == null) throw new ArgumentNullException("reader");

            // Read before MoveToNextAttribute, because once the reader sits on an attribute, Name
            // and IsEmptyElement describe the attribute instead.
            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;

            this.OnBeforeParse(context);
            // After this loop the reader rests on the last attribute, or on the element if there
            // are none; the next Read moves into the element's content.
            while (reader.MoveToNextAttribute()) {
                switch (reader.Name) {
                case "seq-no":
                    _seqNo = reader.Value;
                    break;
                case "prod-code":
                    _prodCode = reader.Value;
                    break;
                case "prod-price":
                    _prodPrice = reader.Value;
                    break;
                case "prod-count":
                    _prodCount = reader.Value;
                    break;
                case "payment-time":
                    _paymentTime = reader.Value;
                    break;
                case "payment-type":
                    _paymentType = reader.Value;
                    break;
                case "payment-amount":
                    _paymentAmount = reader.Value;
                    break;
                case "coop-pltf-domain":
                    _coopPltfDomain = reader.Value;
                    break;
                case "coop-pltf-name":
                    _coopPltfName = reader.Value;
                    break;
                case "expired-time":
                    _expiredTime = reader.Value;
                    break;
                default:
                    this.OnReadAttribute(reader.Name, reader.Value, context);
                    break;
                }
            }

            // A self-closing element has no content or end tag, so reading further would consume
            // the following sibling; OnAfterParse still runs.
            if (isEmptyElement) {
                this.OnAfterParse(context);
                return;
            }

            // skipRead keeps the loop from calling Read right after a hook, whose Skip has already
            // moved past the child. Example: for <subscription
            // seq-no="1"><x/><y>t</y></subscription>, Read lands on <x/>, and Skip moves to <y>.
            // The next pass handles <y> without reading, and Skip then lands on the end tag, which
            // ends the loop.
            bool skipRead = false;
            while (skipRead || reader.Read()) {
                skipRead = false;

                // Children are consumed whole, so the first end tag reached belongs to this
                // element; the reader is left on it.
                if (reader.NodeType == XmlNodeType.EndElement) {
                    break;
                }

                // Text, whitespace and comment nodes directly inside the element are passed over
                // here.
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                switch (reader.Name) {
                default:
                    this.OnReadChildNode(reader, context);
                    skipRead = true;
                    break;
                }
            }

            this.OnAfterParse(context);
        }

        public virtual void WriteTo(XmlWriter writer, string name) {
            if (writer == null) throw new ArgumentNullException("writer");
            if (name == null || name.Length < 1) name = "subscription";
            writer.WriteStartElement(name);

            XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo));
            XmlWriterHelper.AddAttribute(writer, "prod-code", TypeConvert.ToString(_prodCode));
            XmlWriterHelper.AddAttribute(writer, "prod-price", TypeConvert.ToString(_prodPrice));
            XmlWriterHelper.AddAttribute(writer, "prod-count", TypeConvert.ToString(_prodCount));
            XmlWriterHelper.AddAttribute(writer, "payment-time", TypeConvert.ToString(_paymentTime));
            XmlWriterHelper.AddAttribute(writer, "payment-type", TypeConvert.ToString(_paymentType));
            XmlWriterHelper.AddAttribute(writer, "payment-amount", TypeConvert.ToString(_paymentAmount));
            XmlWriterHelper.AddAttribute(writer, "coop-pltf-domain", TypeConvert.ToString(_coopPltfDomain));
            XmlWriterHelper.AddAttribute(writer, "coop-pltf-name", TypeConvert.ToString(_coopPltfName));
            XmlWriterHelper.AddAttribute(writer, "expired-time", TypeConvert.ToString(_expiredTime));

            // Attributes must come before children, because XmlWriter rejects an attribute once
            // child content has been written.
            this.OnAppendAttributes(writer);
            this.OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

        #endregion
        #region -- Methods --

        /// <summary>
        /// Writes an element named "subscription", with no indentation and no XML declaration, into
        /// a StringBuilder; Close flushes the writer before the text is read.
        /// </summary>
        public override string ToString() {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            StringBuilder sb = new StringBuilder();
            XmlWriter w = XmlWriter.Create(sb, settings);
            this.WriteTo(w, null);
            w.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Parse hooks are empty by default; a subclass overrides them to take extra attributes or
        /// children and to use the shared context.
        /// </summary>
        protected virtual void OnBeforeParse(Hashtable context) {
        }

        protected virtual void OnReadAttribute(string name, string value, Hashtable context) {
        }

        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {
        }

        /// <summary>
        /// ReadFrom does not call Read after this hook returns, so an override must leave the
        /// reader past the child element, as Skip does.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) {
            reader.Skip();
        }

        protected virtual void OnAfterParse(Hashtable context) {
        }

        protected virtual void OnAppendAttributes(XmlWriter writer) {
        }

        protected virtual void OnAppendChildNodes(XmlWriter writer) {
        }
        #endregion

        #region -- Fields & Properties --
        /// <summary>
        /// Each field holds the attribute text exactly as read; nothing here parses, trims or
        /// validates it, and null means it was never set.
        /// </summary>
        private string _seqNo = null;
        private string _prodCode = null;
        private string _prodPrice = null;
        private string _prodCount = null;
        private string _paymentTime = null;
        private string _paymentType = null;
        private string _paymentAmount = null;
        private string _coopPltfDomain = null;
        private string _coopPltfName = null;
        private string _expiredTime = null;

        public string SeqNo {
            get { return _seqNo; }
            set { _seqNo = value; }
        }

        public string ProdCode
        {
            get { return _prodCode; }
            set { _prodCode = value; }
        }

        public string ProdPrice
        {
            get { return _prodPrice; }
            set { _prodPrice = value; }
        }

        public string ProdCount
        {
            get { return _prodCount; }
            set { _prodCount = value; }
        }

        public string PaymentTime
        {
            get { return _paymentTime; }
            set { _paymentTime = value; }
        }

        public string PaymentType
        {
            get { return _paymentType; }
            set { _paymentType = value; }
        }

        public string PaymentAmount
        {
            get { return _paymentAmount; }
            set { _paymentAmount = value; }
        }

        public string CoopPltfDomain
        {
            get { return _coopPltfDomain; }
            set { _coopPltfDomain = value; }
        }
        public string CoopPltfName
        {
            get { return _coopPltfName; }
            set { _coopPltfName = value; }
        }

        public string ExpiredTime
        {
            get { return _expiredTime; }
            set { _expiredTime = value; }
        }


        #endregion
    }
}
