/*
 * Represents a side-window-infos element whose only data is a version attribute, and converts it
 * in both directions through DOM nodes or through XmlReader and XmlWriter streaming. Both parse
 * paths store version and hand every other attribute and child to virtual hooks, between
 * OnBeforeParse and OnAfterParse. Each parse uses one Hashtable that starts with the element name
 * under "_NodeName". Both write paths name the element side-window-infos when no name is given.
 */
using System;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response {
    [Serializable]
    public abstract class SideWindowInfosBase : IXmlNode {
        #region Field Declarations

        private IXmlDocument _document = null;
        private IXmlNode _parent = null;
        /// <summary>
        /// Kept as the raw attribute text; null until parsed, and a parse without the attribute
        /// leaves the previous value.
        /// </summary>
        private string _version = null;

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

        public string Version {
            get { return _version; }
            set { _version = value; }
        }

        #endregion
        #region Constructors

        public SideWindowInfosBase() {
        }

        public SideWindowInfosBase(IXmlDocument document) {
            _document = document;
        }

        public SideWindowInfosBase(IXmlDocument document, IXmlNode parent) {
            _document = document;
            _parent = parent;
        }
        #endregion
        #region DOM Parser

        public virtual void FromXmlNode(XmlNode node) {
            if (node == null) throw new ArgumentNullException("node");

            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);
            {
                foreach (XmlAttribute attrib in node.Attributes) {
                    switch (attrib.Name) {
                    case "version": {
                        _version = attrib.Value;
                        break;
                    }
                    default : {
                        OnReadAttribute(attrib.Name, attrib.Value, context);
                        break;
                    }
                    }
                }

                // Every child node, elements and non-elements alike, is handed to OnReadChildNode;
                // the DOM path has no element-only filter as ReadFrom does.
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
            if (name == null || name.Length < 1) name = "side-window-infos";

            XmlElement node;

            // Only when no document is given does the element become a document root; an element
            // from a supplied document comes back unattached.
            if (doc == null) {
                doc = new XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            } else {
                node = doc.CreateElement(name);
            }

            // Only version is written here; the append hooks are called by WriteTo alone, so
            // subclass additions do not appear in the DOM output.
            DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version), null);
            return node;
        }

        public virtual void ReadFrom(XmlReader reader) {
            if (reader == null) throw new ArgumentNullException("reader");

            // Must be taken before MoveToNextAttribute shifts the reader onto an attribute node.
            bool empty = reader.IsEmptyElement;
            string name = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = name;
            OnBeforeParse(context);
            {
                while (reader.MoveToNextAttribute()) {
                    switch (reader.Name) {
                    case "version": {
                        _version = reader.Value;
                        break;
                    }
                    default : {
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                    }
                    }
                }

                // With <side-window-infos version="2"/>, Version becomes "2" and the method
                // returns at once, the reader resting on the version attribute.
                if (empty) {
                    OnAfterParse(context);
                    return;
                }

                // Read is skipped on the pass after a child was handled, because the default
                // hook's Skip has already placed the reader on the next node. Non-element nodes
                // are passed over, and the first end tag reached closes this element.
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

            if (name == null || name.Length < 1) name = "side-window-infos";

            // Hook attributes must follow version and precede the hook's children, since XmlWriter
            // rejects attributes after child content.
            writer.WriteStartElement(name);
            {
                XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);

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
            // Builds compact markup with no declaration or indentation.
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
        /// Replacements must consume the whole child element, since ReadFrom expects the reader to
        /// be past it on return.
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
