/*
 * Maps a request element that holds at most one client and one functions child, and serves as the
 * root document. It loads from a stream, file, TextReader or string, and writes back through DOM
 * or XmlWriter. Each Load variant positions an XmlTextReader on the root element and hands it to
 * ReadFrom. ReadFrom and FromXmlNode build the children with this object's document and this
 * object as parent. Unrecognised attributes and children go to the same overridable hooks as the
 * other parse paths. Either child may be null, and then it is simply omitted on output.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Request
{
    [XmlRoot(IsNullable = false)]
    [Serializable]
    public abstract class RequestBase : IXmlDocument, IXmlNode
    {
        private IXmlDocument _document = null;
        private IXmlNode _parent = null;

        private Client _client;
        private Functions _functions;

        public RequestBase()
        {
            // Built without a document, the request is its own document, so every Client and
            // Functions it creates points back to this instance.
            _document = this;
        }

        public RequestBase(IXmlDocument document)
        {
            _document = document;
        }

        public RequestBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        #region IXmlNode Members

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");

            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            this.OnBeforeParse(context);

            foreach (XmlAttribute attribute in node.Attributes)
            {
                string name = attribute.Name;

                switch (name)
                {
                    default: OnReadAttribute(attribute.Name, attribute.Value, context); break;
                }
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {

                string name = childNode.Name;

                switch (name)
                {
                    case "client":
                        // A repeated client element replaces the earlier one, so only the last
                        // occurrence is kept; the same holds for functions.
                        _client = new Client(_document, this); _client.FromXmlNode(childNode);
                        break;

                    case "functions":
                        _functions = new Functions(_document, this); _functions.FromXmlNode(childNode);
                        break;

                    default: OnReadChildNode(childNode, context); break;
                }
            }

            this.OnAfterParse(context);
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) name = "request";

            XmlElement node;

            if (doc == null)
            {
                doc = new XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            }
            else
            {
                node = doc.CreateElement(name);
            }

            // Children that were never parsed or set are left out rather than written empty.
            if (_client != null) node.AppendChild(_client.ToXmlNode(doc, "client"));
            if (_functions != null) node.AppendChild(_functions.ToXmlNode(doc, "functions"));

            return node;
        }

        /// <summary>
        /// Here the document is passed in, so ToXmlNode only creates the root, and this method
        /// appends it.
        /// </summary>
        public virtual XmlDocument ToXmlDocument()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(ToXmlNode(doc, null));
            return doc;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");

            // Captured before the attribute loop moves the reader off the element, after which
            // both would describe an attribute.
            bool empty = reader.IsEmptyElement;
            string nodeName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            this.OnBeforeParse(context);

            // The root's own name is not checked; whatever element the reader is on is read as the
            // request, and its name is only recorded in the context.
            while (reader.MoveToNextAttribute())
            {
                string name = reader.Name;

                switch (name)
                {
                    default: OnReadAttribute(reader.Name, reader.Value, context); break;
                }
            }

            // An empty <request/> leaves both children null.
            if (empty)
            {
                OnAfterParse(context);
                return;
            }

            bool skip = false;

            // skip stays true after the default hook's Skip, which already moved the reader to the
            // next node, so that node is examined without another Read.
            while (skip || reader.Read())
            {
                skip = false;

                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }

                if (reader.NodeType != XmlNodeType.Element) continue;


                string name = reader.Name;

                switch (name)
                {
                    case "client":
                        _client = new Client(_document, this);
                        _client.ReadFrom(reader);
                        break;

                    case "functions":
                        _functions = new Functions(_document, this);
                        _functions.ReadFrom(reader);
                        break;

                    // A replacing override must leave the reader after the element it consumed,
                    // because the loop will not call Read before checking the next node.
                    default: OnReadChildNode(reader, context); skip = true; break;
                }
            }

            this.OnAfterParse(context);
        }

        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            if (name == null || name.Length < 1) name = "request";

            writer.WriteStartElement(name);

            // Called before any child is written, since XmlWriter rejects attributes after child
            // content.
            OnAppendAttributes(writer);

            if (_client != null) _client.WriteTo(writer, "client");
            if (_functions != null) _functions.WriteTo(writer, "functions");

            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        public virtual void Load(Stream stream)
        {
            // Create the XmlTextReader
            XmlTextReader reader = new XmlTextReader(stream);
            // With no resolver, external DTDs and entities referenced by the input are not
            // fetched.
            reader.XmlResolver = null;

            // Start reading the XML
            reader.MoveToContent();

            // Load from the XmlTextReader
            this.ReadFrom(reader);
        }

        public virtual void Load(string fileName)
        {
            // Create the XmlTextReader
            XmlTextReader reader = new XmlTextReader(
                new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576)
                );
            // The reader owns the file handle here, so it is closed in finally even when parsing
            // throws.
            try
            {
                reader.XmlResolver = null;

                // Start reading the XML
                reader.MoveToContent();

                // Load from the XmlTextReader
                this.ReadFrom(reader);
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// As with the Stream overload, the reader is not closed, and the TextReader remains the
        /// caller's to close.
        /// </summary>
        public virtual void Load(TextReader txtReader)
        {
            // Create the XmlTextReader
            XmlTextReader reader = new XmlTextReader(txtReader);
            reader.XmlResolver = null;

            // Start reading the XML
            reader.MoveToContent();

            // Load from the XmlTextReader
            this.ReadFrom(reader);
        }

        /// <summary>
        /// A null xml makes StringReader throw before any parsing.
        /// </summary>
        public virtual void LoadXml(string xml)
        {
            // Create the XmlTextReader
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            reader.XmlResolver = null;

            // Start reading the XML
            reader.MoveToContent();

            // Load from the XmlTextReader
            this.ReadFrom(reader);
        }

        #endregion

        #region Override Object

        /// <summary>
        /// Serialises through WriteTo with the default request tag, without indentation or XML
        /// declaration; Close flushes the output into the builder.
        /// </summary>
        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, settings);

            this.WriteTo(writer, null);

            writer.Close();
            return builder.ToString();
        }
        #endregion

        protected virtual void OnBeforeParse(Hashtable context) { }

        protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }

        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }

        /// <summary>
        /// The default Skip advances past the unknown element and its whole subtree, which is what
        /// ReadFrom's skip flag relies on.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }

        protected virtual void OnAfterParse(Hashtable context) { }

        protected virtual void OnAppendAttributes(XmlWriter writer) { }

        protected virtual void OnAppendChildNodes(XmlWriter writer) { }

        [XmlIgnore]
        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        [XmlIgnore]
        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Settable, unlike the collection on FunctionsBase, so a caller can attach or clear a
        /// child before writing.
        /// </summary>
        public Client Client
        {
            get { return _client; }
            set { _client = value; }
        }

        public Functions Functions
        {
            get { return _functions; }
            set { _functions = value; }
        }
    }
}
