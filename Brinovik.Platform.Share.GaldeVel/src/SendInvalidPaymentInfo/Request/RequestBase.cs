namespace Brinovik.Platform.Share.GaldeVel.SendInvalidPaymentInfo.Request
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Text;
    using System.Xml;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// Defines the base implementation of the Request class.
    /// </summary>
    [Serializable]
    public abstract class RequestBase : IXmlDocument, IXmlNode
    {
        /// <summary>
        /// Gets or sets the document.
        /// </summary>
        /// <value>The document.</value>
        public virtual IXmlDocument Document
        {
            get => _document;

            set => _document = value;
        }

        private IXmlDocument _document = null;

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public virtual IXmlNode Parent
        {
            get => _parent;

            set => _parent = value;
        }

        private IXmlNode _parent = null;

        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>The error.</value>
        public Error Error
        {
            get => _error;

            set => _error = value;
        }

        private Error _error;

        /// <summary>
        /// Initializes a new instance of the RequestBase class.
        /// </summary>
        public RequestBase()
        {
            // A request made without a document serves as its own, so the error parsed into it
            // refers back to this root.
            _document = this;
        }

        /// <summary>
        /// Initializes a new instance of the RequestBase class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        public RequestBase(IXmlDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// Initializes a new instance of the RequestBase class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        /// <param name="parent">An <see cref="IXmlNode"/> object.</param>
        public RequestBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        /// <summary>
        /// Copy the values from the xml node to the current object.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");

            Hashtable context = new Hashtable();
            // The context lives for one parse and tells every hook the element name under
            // "_NodeName".
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);

            // This requires an element node, as Attributes is null for others. Each attribute is
            // passed to OnReadAttribute.
            foreach (XmlAttribute attr in node.Attributes)
            {
                string name = attr.Name;

                switch (name)
                {
                    default:
                        OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                }
            }

            foreach (XmlNode cNode in node.ChildNodes)
            {
                switch (cNode.Name)
                {
                    // Only the last "error" element is kept, since each one replaces the previous.
                    // With none present, the earlier value, null on a new object, remains.
                    case "error":
                        _error = new Error(_document, this);

                        _error.FromXmlNode(cNode);
                        break;

                    default:
                        OnReadChildNode(cNode, context);
                        break;
                }
            }

            OnAfterParse(context);
        }

        /// <summary>
        /// Creates an xml node from the current object.
        /// </summary>
        /// <returns>An initialized <see cref="XmlNode"/> object.</returns>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to "request".
            if (name == null || name.Length < 1) name = "request";

            XmlElement node;
            // The element is attached only to a document created here. A supplied document gets it
            // back unattached.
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

            // No error means no "error" element in the output.
            if (_error != null)
            {
                node.AppendChild(_error.ToXmlNode(doc, "error"));
            }

            return node;
        }

        /// <summary>
        /// Creates an xml document from the current object.
        /// </summary>
        /// <returns>An initialized <see cref="XmlDocument"/> object.</returns>
        public virtual XmlDocument ToXmlDocument()
        {
            // ToXmlNode gets this document so it does not create another, and the element is
            // appended here as the root.
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(this.ToXmlNode(doc, null));
            return doc;
        }

        /// <summary>
        /// Copy the values from the xml reader to the current object.
        /// </summary>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // Read these before the attribute loop moves the reader off the element node.
            bool isEmpty = reader.IsEmptyElement;
            string oriNodeName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = oriNodeName;
            OnBeforeParse(context);

            while (reader.MoveToNextAttribute())
            {
                string name = reader.Name;

                switch (name)
                {
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }

            // A self-closing request has no end tag, so the method stops here instead of reading
            // into later nodes.
            if (isEmpty)
            {
                OnAfterParse(context);
                return;
            }

            // When a hook has skipped a child, the reader is already on the next node, so no
            // further Read is done before examining it.
            bool needToSkip = false;
            while (needToSkip || reader.Read())
            {
                needToSkip = false;
                // Nested elements are fully consumed, so this is the request's own end tag. The
                // reader stays on it.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }

                if (!(reader.NodeType == XmlNodeType.Element))
                {
                    continue;
                }

                switch (reader.Name)
                {
                    case "error":
                        _error = new Error(_document, this);

                        // The error's ReadFrom stops on its end tag, and the following Read moves
                        // on to the next sibling.
                        _error.ReadFrom(reader);
                        break;


                    default:
                        // An override must leave the reader where Skip would, just past the child.
                        OnReadChildNode(reader, context);
                        needToSkip = true;
                        break;
                }
            }

            OnAfterParse(context);
        }

        /// <summary>
        /// Writes the current object to xml element with the specified name.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> to which you want to write.</param>
        /// <param name="name">The name of the element.</param>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (name == null || name.Length < 1) name = "request";

            writer.WriteStartElement(name);

            // Attributes from overrides must be written before the error element starts.
            OnAppendAttributes(writer);

            if (_error != null) _error.WriteTo(writer, "error");

            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Loads the xml document from the specified stream.
        /// </summary>
        /// <param name="stream">The stream containing the xml document to load.</param>
        public virtual void Load(Stream stream)
        {
            // The caller owns the stream and it stays open. External resources are not resolved
            // because the resolver is null. MoveToContent positions the reader on the root element
            // whatever its name.
            XmlTextReader reader = new XmlTextReader(stream);
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
        }

        /// <summary>
        /// Loads the xml document from the specified file.
        /// </summary>
        /// <param name="fileName">The file name of the file containing the xml document to load.</param>
        public virtual void Load(string fileName)
        {
            // The file is opened read-only with a 1 MB buffer and shared for reading. It closes
            // even if parsing fails.
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024))
            {
                XmlTextReader reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                reader.MoveToContent();
                this.ReadFrom(reader);
            }
        }

        /// <summary>
        /// Loads the xml document from the specified System.IO.TextReader.
        /// </summary>
        /// <param name="txtReader">The TextReader that contains the xml document to load.</param>
        public virtual void Load(TextReader txtReader)
        {
            // The caller's text reader is not closed.
            XmlTextReader reader = new XmlTextReader(txtReader);
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
        }

        /// <summary>
        /// Loads the xml document from the specified string.
        /// </summary>
        /// <param name="xml">The xml used to load document.</param>
        public virtual void LoadXml(string xml)
        {
            // A null xml makes StringReader throw ArgumentNullException.
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
        }

        /// <summary>
        /// Returns the xml representation of the current object.
        /// </summary>
        /// <returns>The xml of the current object without an xml declaration.</returns>
        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            StringBuilder builder = new StringBuilder();

            XmlWriter writer = XmlWriter.Create(builder, settings);

            WriteTo(writer, null);
            // The builder holds the complete text only after Close flushes the writer.
            writer.Close();

            return builder.ToString();
        }

        /// <summary>
        /// You must override this method to do something before parsing the xml.
        /// </summary>
        /// <param name="context">The parsing context.</param>
        protected virtual void OnBeforeParse(Hashtable context)
        {
        }

        /// <summary>
        /// You must override this method to read the attribute that you need.
        /// </summary>
        /// <param name="name">The attribute name.</param>
        /// <param name="value">The attribute value.</param>
        /// <param name="context">The parsing context.</param>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        {
        }

        /// <summary>
        /// You must override this method to read the child node that you need.
        /// </summary>
        /// <param name="node">An <see cref="XmlNode"/> object.</param>
        /// <param name="context">The parsing context.</param>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        {
        }

        /// <summary>
        /// You must override this method to read the child node that you need.
        /// </summary>
        /// <remarks>Don't access the parent node.</remarks>
        /// <param name="reader">An <see cref="XmlReader"/> object.</param>
        /// <param name="context">The parsing context.</param>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            // Skip passes the child and everything inside it, leaving the reader on the next node.
            reader.Skip();
        }

        /// <summary>
        /// You must override this method to do something after parsing the xml.
        /// </summary>
        /// <param name="context">An <see cref="Hashtable"/> object.</param>
        protected virtual void OnAfterParse(Hashtable context)
        {
        }

        /// <summary>
        /// You must override this method to append more attributes.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> to which you want to write.</param>
        protected virtual void OnAppendAttributes(XmlWriter writer)
        {
        }

        /// <summary>
        /// You must override this method to append more child nodes.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> to which you want to write.</param>
        protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
        }
    }
}
