/*
 * Models a result element with a code attribute and an optional roaming-infos child, and can act
 * as its own XML document root. Content arrives through FromXmlNode or ReadFrom. The Load and
 * LoadXml overloads call ReadFrom after opening an XmlTextReader on a stream, file, text reader or
 * string and moving to the root element. Output goes through ToXmlNode, ToXmlDocument or WriteTo.
 * Unknown attributes and children reach protected hooks that share a per-parse Hashtable holding
 * the element name.
 */
using System;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Response {
    [Serializable]
    public abstract class ResultBase : IXmlDocument, IXmlNode {

        #region Field Declarations

        private IXmlDocument _document = null;
        private IXmlNode _parent = null;

        private string _code = null;
        /// <summary>
        /// Null until a roaming-infos child is parsed or the property is set; a null value is
        /// simply left out when writing.
        /// </summary>
        private RoamingInfos _roamingInfos;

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

        public string Code {
            get { return _code; }
            set { _code = value; }
        }

        public RoamingInfos RoamingInfos {
            get { return _roamingInfos; }
            set { _roamingInfos = value; }
        }

        #endregion
        #region Constructors

        public ResultBase() {
            // Makes this object the document for everything it parses; the other constructors take
            // the document from the caller instead.
            _document = this;
        }

        public ResultBase(IXmlDocument document) {
            _document = document;
        }

        public ResultBase(IXmlDocument document, IXmlNode parent) {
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
                    case "code": {
                        _code = attrib.Value;
                        break;
                    }
                    default : {
                        OnReadAttribute(attrib.Name, attrib.Value, context);
                        break;
                    }
                    }
                }

                foreach (XmlNode childNode in node.ChildNodes) {
                    switch (childNode.Name) {
                    // A new RoamingInfos replaces the previous one for each roaming-infos child,
                    // so if the element repeats, only the last survives.
                    case "roaming-infos": {
                        _roamingInfos = new RoamingInfos(_document, this);
                        _roamingInfos.FromXmlNode(childNode);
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
            if (name == null || name.Length < 1) name = "result";

            XmlElement node;

            // With no document a new one is made and the element becomes its root; with a caller's
            // document it is returned unattached.
            if (doc == null) {
                doc = new XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            } else {
                node = doc.CreateElement(name);
            }

            DomHelper.AddAttribute(node, "code", TypeConvert.ToString(_code), null);

            if (_roamingInfos != null) node.AppendChild(_roamingInfos.ToXmlNode(doc, "roaming-infos"));

            return node;
        }

        /// <summary>
        /// Passes a fresh document to ToXmlNode, which returns the element unattached, then appends
        /// it as the root, so ToXmlNode's root-creating branch is not used here.
        /// </summary>
        public virtual XmlDocument ToXmlDocument() {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(ToXmlNode(doc, null));
            return doc;
        }

        public virtual void ReadFrom(XmlReader reader) {
            if (reader == null) throw new ArgumentNullException("reader");

            // Taken before the attribute loop moves the reader off the start tag.
            bool empty = reader.IsEmptyElement;
            string name = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = name;
            OnBeforeParse(context);
            {
                while (reader.MoveToNextAttribute()) {
                    switch (reader.Name) {
                    case "code": {
                        _code = reader.Value;
                        break;
                    }
                    default : {
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                    }
                    }
                }

                // For <result code="0"/> only Code is set and the method returns; RoamingInfos
                // keeps whatever value it had.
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
                    // The reading flag is not set, so the loop calls Read again after
                    // RoamingInfos.ReadFrom returns and continues from there.
                    case "roaming-infos": {
                        _roamingInfos = new RoamingInfos(_document, this);
                        _roamingInfos.ReadFrom(reader);
                        break;
                    }
                    // The default hook skips the child and lands on the next node, so the flag
                    // suppresses one Read to avoid losing it.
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

            if (name == null || name.Length < 1) name = "result";

            writer.WriteStartElement(name);
            {
                XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code), null);

                // Hook attributes are written before the roaming-infos child, as an XmlWriter
                // accepts attributes only on an open start tag.
                OnAppendAttributes(writer);

                if (_roamingInfos != null) _roamingInfos.WriteTo(writer, "roaming-infos");

                OnAppendChildNodes(writer);
            }
            writer.WriteEndElement();
        }

        public virtual void Load(System.IO.Stream stream) {
            // The reader is not closed here, so the stream stays open after loading for the caller
            // to dispose.
            XmlTextReader reader = new XmlTextReader(stream);
            // A null resolver keeps the parser from fetching external resources such as DTDs or
            // entities; MoveToContent steps over the declaration, comments and whitespace so
            // ReadFrom starts on the root element.
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }

        public virtual void Load(string fileName) {
            // The file is opened read-only with other readers allowed and a 1 MiB buffer, and the
            // finally block closes the reader, releasing the file even when parsing throws.
            XmlTextReader reader = new XmlTextReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576));
            try {
                reader.XmlResolver = null;
                reader.MoveToContent();
                ReadFrom(reader);
            } finally {
                reader.Close();
            }
        }

        public virtual void Load(System.IO.TextReader txtReader) {
            XmlTextReader reader = new XmlTextReader(txtReader);
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }

        public virtual void LoadXml(string xml) {
            XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xml));
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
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
