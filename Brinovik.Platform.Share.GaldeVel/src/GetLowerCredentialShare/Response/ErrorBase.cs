/*
 * Holds an error element's three string attributes, error-code, error-msg and credential, and
 * moves them between objects and XML in two ways: FromXmlNode and ToXmlNode work on DOM nodes,
 * while ReadFrom and WriteTo stream through XmlReader and XmlWriter. Both parsers fill the fields
 * from matching attributes and pass every other attribute and child to protected hooks. These
 * calls sit between OnBeforeParse and OnAfterParse and share one Hashtable context per call.
 * Subclasses extend the format only through these virtual hooks, and ToString renders the object
 * through WriteTo.
 */
using System;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetLowerCredentialShare.Response {
    [Serializable]
    public abstract class ErrorBase : IXmlNode {
        #region Field Declarations

        private IXmlDocument _document = null;
        private IXmlNode _parent = null;

        /// <summary>
        /// Raw attribute text that stays null until a parse finds the matching attribute; a later
        /// parse that lacks one leaves the earlier value in place, since nothing resets these
        /// fields.
        /// </summary>
        private string _errorCode = null;
        private string _errorMsg = null;
        private string _credential = null;

        #endregion
        #region IXmlNode Implementations

        public virtual IXmlDocument Document {
            get { return _document; }
            set { _document = value; }
        }

        public virtual IXmlNode Parent {
            get { return _parent; }
            set { _parent = value; }
        }

        #endregion
        #region Properties

        public string ErrorCode {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        public string ErrorMsg {
            get { return _errorMsg; }
            set { _errorMsg = value; }
        }

        public string Credential {
            get { return _credential; }
            set { _credential = value; }
        }

        #endregion
        #region Constructors

        public ErrorBase() {
        }

        public ErrorBase(IXmlDocument document) {
            _document = document;
        }

        public ErrorBase(IXmlDocument document, IXmlNode parent) {
            _document = document;
            _parent = parent;
        }
        #endregion
        #region DOM Parser

        public virtual void FromXmlNode(XmlNode node) {
            if (node == null) throw new ArgumentNullException("node");

            // A fresh context per call carries the element name under "_NodeName", so hooks can
            // share state within one parse but never across parses.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);
            {
                foreach (XmlAttribute attrib in node.Attributes) {
                    switch (attrib.Name) {
                    case "error-code": {
                        _errorCode = attrib.Value;
                        break;
                    }
                    case "error-msg": {
                        _errorMsg = attrib.Value;
                        break;
                    }
                    case "credential": {
                        _credential = attrib.Value;
                        break;
                    }
                    default : {
                        OnReadAttribute(attrib.Name, attrib.Value, context);
                        break;
                    }
                    }
                }

                // Every child node, including text and comments, reaches OnReadChildNode here,
                // unlike ReadFrom, which passes only elements.
                foreach (XmlNode childNode in node.ChildNodes) {
                    switch (childNode.Name) {
                    default : {
                        OnReadChildNode(childNode, context);
                        break;
                    }
                    }
                }
            }
            OnAfterParse(context);
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
            if (name == null || name.Length < 1) name = "error";

            XmlElement node;

            // Without a document a new one is made and the element becomes its root; with a
            // caller's document the element is created but left unattached, so the caller must
            // append it.
            if (doc == null) {
                doc = new XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            } else {
                node = doc.CreateElement(name);
            }

            // Unlike WriteTo, no hook runs here, so anything a subclass adds through
            // OnAppendAttributes or OnAppendChildNodes is missing from the DOM form.
            DomHelper.AddAttribute(node, "error-code", TypeConvert.ToString(_errorCode), null);
            DomHelper.AddAttribute(node, "error-msg", TypeConvert.ToString(_errorMsg), null);
            DomHelper.AddAttribute(node, "credential", TypeConvert.ToString(_credential), null);
            return node;
        }

        public virtual void ReadFrom(XmlReader reader) {
            if (reader == null) throw new ArgumentNullException("reader");

            // Taken while the reader is still on the start tag, because MoveToNextAttribute moves
            // it onto an attribute node.
            bool empty = reader.IsEmptyElement;
            string name = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = name;
            OnBeforeParse(context);
            {
                while (reader.MoveToNextAttribute()) {
                    switch (reader.Name) {
                    case "error-code": {
                        _errorCode = reader.Value;
                        break;
                    }
                    case "error-msg": {
                        _errorMsg = reader.Value;
                        break;
                    }
                    case "credential": {
                        _credential = reader.Value;
                        break;
                    }
                    default : {
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                    }
                    }
                }

                // A self-closing element such as <error error-code="E1"/> has no content to walk,
                // so parsing ends here with the reader still on its last attribute.
                if (empty) {
                    OnAfterParse(context);
                    return;
                }

                // The flag is set after OnReadChildNode because the default Skip already leaves
                // the reader on the node after the child, and a further Read would pass over that
                // node. Since children are consumed whole, the first end tag met is this element's
                // own, and the reader is left on it.
                bool reading = false;
                while (reading || reader.Read()) {
                    reading = false;
                    if (reader.NodeType == XmlNodeType.EndElement) {
                        break;
                    } else if (reader.NodeType != XmlNodeType.Element) {
                        continue;
                    }

                    switch (reader.Name) {
                    default : {
                        OnReadChildNode(reader, context);
                        reading = true;
                        break;
                    }
                    }
                }
            }
            OnAfterParse(context);
        }

        public virtual void WriteTo(XmlWriter writer, string name) {
            if (writer == null) throw new ArgumentNullException("writer");

            if (name == null || name.Length < 1) name = "error";

            // A null or empty name gives "error"; the fixed attributes go out first, then the
            // hook's attributes, then child content, the only order XmlWriter accepts.
            writer.WriteStartElement(name);
            {
                XmlWriterHelper.AddAttribute(writer, "error-code", TypeConvert.ToString(_errorCode), null);
                XmlWriterHelper.AddAttribute(writer, "error-msg", TypeConvert.ToString(_errorMsg), null);
                XmlWriterHelper.AddAttribute(writer, "credential", TypeConvert.ToString(_credential), null);

                OnAppendAttributes(writer);
                OnAppendChildNodes(writer);
            }
            writer.WriteEndElement();
        }

        public override string ToString() {
            XmlWriterSettings xws = new XmlWriterSettings();
            {
                xws.Indent = false;
                xws.OmitXmlDeclaration = true;
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            XmlWriter xw = XmlWriter.Create(sb, xws);
            WriteTo(xw, null);
            xw.Close();

            return sb.ToString();
        }

        #endregion
        #region Virtuals

        protected virtual void OnBeforeParse(Hashtable context) {
        }

        protected virtual void OnReadAttribute(string name, string value, Hashtable context) {
        }

        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {
        }

        /// <summary>
        /// An override must move the reader past the whole child, as Skip does, because ReadFrom
        /// does not call Read after this hook; leaving it on the same element would make the loop
        /// meet that element again forever.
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
    }
}
