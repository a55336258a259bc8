/*
 * Maps a resource element with one uri attribute to an object and back, through the DOM
 * (FromXmlNode, ToXmlNode) or through streaming readers and writers (ReadFrom, WriteTo).
 * Attributes other than uri and all child content go to protected virtual hooks. These do nothing
 * by default, except that the XmlReader child hook skips the child. Each parse creates its own
 * Hashtable context, seeded with the element name, and passes it from OnBeforeParse through the
 * read hooks to OnAfterParse.
 */
using System;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetResource.Request {
    [Serializable]
    public abstract class ResourceBase : IXmlNode {
        #region Field Declarations

        /// <summary>
        /// Set only by the constructors or the property setters; ResourcesBase passes its own
        /// document and itself when it creates items.
        /// </summary>
        private IXmlDocument _document = null;
        private IXmlNode _parent = null;

        /// <summary>
        /// Stays null until a parse meets a uri attribute; a later parse without one keeps the old
        /// value.
        /// </summary>
        private string _uri = null;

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

        public string Uri {
            get { return _uri; }
            set { _uri = value; }
        }

        #endregion
        #region Constructors

        public ResourceBase() {
        }

        public ResourceBase(IXmlDocument document) {
            _document = document;
        }

        public ResourceBase(IXmlDocument document, IXmlNode parent) {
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
                    case "uri": {
                        _uri = attrib.Value;
                        break;
                    }
                    default : {
                        OnReadAttribute(attrib.Name, attrib.Value, context);
                        break;
                    }
                    }
                }

                // No node-type filter here: text, comments and elements alike go to
                // OnReadChildNode, which ignores them by default.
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
            if (name == null || name.Length < 1) name = "resource";

            XmlElement node;

            // With no document a new one is created and this element made its root; otherwise the
            // element is returned detached for the caller to append, as ResourcesBase does.
            if (doc == null) {
                doc = new XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            } else {
                node = doc.CreateElement(name);
            }

            DomHelper.AddAttribute(node, "uri", TypeConvert.ToString(_uri), null);
            return node;
        }

        public virtual void ReadFrom(XmlReader reader) {
            if (reader == null) throw new ArgumentNullException("reader");

            // Captured while the reader is still on the start tag, since the attribute loop below
            // moves it onto attributes.
            bool empty = reader.IsEmptyElement;
            string name = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = name;
            OnBeforeParse(context);
            {
                while (reader.MoveToNextAttribute()) {
                    switch (reader.Name) {
                    case "uri": {
                        _uri = reader.Value;
                        break;
                    }
                    default : {
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                    }
                    }
                }

                // For <resource uri="a"/> parsing ends here with _uri set to "a" and the reader
                // left on the uri attribute, so the caller's next Read moves past the element.
                if (empty) {
                    OnAfterParse(context);
                    return;
                }

                // Each unknown child is skipped whole by the default hook, which already advances
                // the reader. The flag stops the loop from calling Read and losing the following
                // node, so the first EndElement met is this element's own close tag.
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

            if (name == null || name.Length < 1) name = "resource";

            // uri is written before the hooks so subclass attributes land on the same start tag,
            // and child nodes come last.
            writer.WriteStartElement(name);
            {
                XmlWriterHelper.AddAttribute(writer, "uri", TypeConvert.ToString(_uri), null);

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
        /// Overrides must leave the reader past the child element, because ReadFrom does not Read
        /// again after this call.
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
