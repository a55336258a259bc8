/*
 * Holds a resources element whose resource children are kept in a ResourceCollection, and converts
 * it to and from XML by DOM or by streaming reader and writer. Each resource child becomes a
 * Resource created with this object's document and itself as parent, parsed by that item, and
 * appended in document order. Other attributes and children go to the protected hooks. On output
 * each item writes itself as a resource element inside this one.
 */
using System;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetResource.Request {
    [Serializable]
    public abstract class ResourcesBase : IXmlNode {
        #region Field Declarations

        private IXmlDocument _document = null;
        private IXmlNode _parent = null;

        /// <summary>
        /// Created once with the object and exposed read-only, so callers change its contents but
        /// never replace it; parsing appends without clearing, so parsing twice into one object
        /// keeps the first batch too.
        /// </summary>
        private ResourceCollection _resources = new ResourceCollection();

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

        public ResourceCollection Resources { get { return _resources; } }

        #endregion
        #region Constructors

        public ResourcesBase() {
        }

        public ResourcesBase(IXmlDocument document) {
            _document = document;
        }

        public ResourcesBase(IXmlDocument document, IXmlNode parent) {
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
                    default : {
                        OnReadAttribute(attrib.Name, attrib.Value, context);
                        break;
                    }
                    }
                }

                // For <resources><resource uri="a"/><resource uri="b"/></resources> the list gains
                // two items with Uri "a" then "b"; text or comment children fall to
                // OnReadChildNode.
                foreach (XmlNode childNode in node.ChildNodes) {
                    switch (childNode.Name) {
                    case "resource": {
                        Resource item = new Resource(_document, this);
                        item.FromXmlNode(childNode);
                        _resources.Add(item);
                        break;
                    }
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
            if (name == null || name.Length < 1) name = "resources";

            XmlElement node;

            // The document, new or given, is passed to each item so that every child element
            // belongs to it and can be appended here.
            if (doc == null) {
                doc = new XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            } else {
                node = doc.CreateElement(name);
            }

            foreach (Resource obj in _resources) node.AppendChild(obj.ToXmlNode(doc, "resource"));
            return node;
        }

        /// <summary>
        /// Expects the reader on the start tag; the empty flag is read before the attribute loop
        /// moves off it.
        /// </summary>
        public virtual void ReadFrom(XmlReader reader) {
            if (reader == null) throw new ArgumentNullException("reader");

            bool empty = reader.IsEmptyElement;
            string name = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = name;
            OnBeforeParse(context);
            {
                while (reader.MoveToNextAttribute()) {
                    switch (reader.Name) {
                    default : {
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                    }
                    }
                }

                // A self-closing <resources/> adds nothing to the list.
                if (empty) {
                    OnAfterParse(context);
                    return;
                }

                bool reading = false;
                while (reading || reader.Read()) {
                    reading = false;
                    if (reader.NodeType == XmlNodeType.EndElement) {
                        break;
                    } else if (reader.NodeType != XmlNodeType.Element) {
                        continue;
                    }

                    switch (reader.Name) {
                    // The reading flag stays false here: Resource.ReadFrom stops on the child's
                    // end tag, or on its last attribute for a self-closing child, so the loop's
                    // own Read is still needed to move on.
                    case "resource": {
                        Resource item = new Resource(_document, this);
                        item.ReadFrom(reader);
                        _resources.Add(item);
                        break;
                    }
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

            if (name == null || name.Length < 1) name = "resources";

            writer.WriteStartElement(name);
            {
                // Hook attributes go first because an XmlWriter takes attributes only before child
                // elements; items follow in list order, each under the name "resource".
                OnAppendAttributes(writer);
                foreach (Resource item in _resources) item.WriteTo(writer, "resource");
                OnAppendChildNodes(writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Gives the element on one line without an XML declaration, using the default name
        /// "resources".
        /// </summary>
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
        /// Any override must advance beyond the child, because the loop does not call Read after
        /// this hook returns.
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
