/*
 * Maps a subscription element's expired-time attribute to and from this object by four routes: a
 * DOM node, a forward-only XmlReader, a DOM element and an XmlWriter. Both read routes run
 * OnBeforeParse, then attributes, then children, then OnAfterParse. They share one fresh Hashtable
 * per call, seeded with the element name under "_NodeName", so a subclass can keep state across a
 * single parse. Other attributes and all children go to protected virtual hooks.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Response {
    [Serializable]
    public abstract class SubscriptionBase: IXmlNode {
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
            // Names match exactly and case-sensitively on the qualified name, so a prefixed or
            // differently cased expired-time reaches OnReadAttribute. An absent attribute leaves
            // the field as it was.
            foreach (XmlAttribute attr in node.Attributes) {
                switch (attr.Name) {
                case "expired-time":
                    _expiredTime = attr.Value;
                    break;
                default:
                    this.OnReadAttribute(attr.Name, attr.Value, context);
                    break;
                }
            }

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
            // Without a document, a new one is made with the element as its root; with one, the
            // element is created there but not attached, so the caller must append it.
            if (doc == null) {
                doc = new XmlDocument();
                elementNode = doc.CreateElement(name);
                doc.AppendChild(elementNode);
            } else {
                elementNode = doc.CreateElement(name);
            }

            DomHelper.AddAttribute(elementNode, "expired-time", TypeConvert.ToString(_expiredTime));

            return elementNode;
        }

        public virtual void ReadFrom(XmlReader reader) {
            if (reader == null) throw new ArgumentNullException("reader");

            // Captured before the attribute loop, because moving onto an attribute changes what
            // Name and IsEmptyElement report.
            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;

            this.OnBeforeParse(context);
            while (reader.MoveToNextAttribute()) {
                switch (reader.Name) {
                case "expired-time":
                    _expiredTime = reader.Value;
                    break;
                default:
                    this.OnReadAttribute(reader.Name, reader.Value, context);
                    break;
                }
            }

            // A self-closing element has no content or end tag, so reading on would consume the
            // next sibling; OnAfterParse still runs.
            if (isEmptyElement) {
                this.OnAfterParse(context);
                return;
            }

            // skipRead stops the loop from calling Read after the hook, whose Skip already moved
            // past the child; an extra Read would drop the node after it. With <a/><b/> inside,
            // Skip leaves the reader on <b/>.
            bool skipRead = false;
            while (skipRead || reader.Read()) {
                skipRead = false;

                // Each child is consumed whole, so the first end tag met is this element's own,
                // and the reader stays on it.
                if (reader.NodeType == XmlNodeType.EndElement) {
                    break;
                }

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

            XmlWriterHelper.AddAttribute(writer, "expired-time", TypeConvert.ToString(_expiredTime));

            // Fixed attributes come first, then hook attributes, then children, because XmlWriter
            // rejects an attribute written after child content.
            this.OnAppendAttributes(writer);
            this.OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

        #endregion
        #region -- Methods --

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

        protected virtual void OnBeforeParse(Hashtable context) {
        }

        protected virtual void OnReadAttribute(string name, string value, Hashtable context) {
        }

        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {
        }

        /// <summary>
        /// ReadFrom does not call Read after this hook, so an override must leave the reader past
        /// the child, as Skip does.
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
        private string _expiredTime = null;
        public string ExpiredTime
        {
            get { return _expiredTime; }
            set { _expiredTime = value; }
        }
        #endregion
    }
}
