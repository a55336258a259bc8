namespace Brinovik.Platform.Share.GaldeVel.SendInvalidSubscriptionInfo.Response
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Text;
    using System.Xml;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// Defines the base implementation of the Result class.
    /// </summary>
    [Serializable]
    public abstract class ResultBase : IXmlDocument, IXmlNode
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
        /// Gets or sets the payment.
        /// </summary>
        /// <value>The payment.</value>
        public Payment Payment
        {
            get => _payment;

            set => _payment = value;
        }

        private Payment _payment;

        /// <summary>
        /// Initializes a new instance of the ResultBase class.
        /// </summary>
        public ResultBase()
        {
            // Without an explicit document the root acts as its own document, so the payment
            // created while parsing points back to it.
            _document = this;
        }

        /// <summary>
        /// Initializes a new instance of the ResultBase class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        public ResultBase(IXmlDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// Initializes a new instance of the ResultBase class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        /// <param name="parent">An <see cref="IXmlNode"/> object.</param>
        public ResultBase(IXmlDocument document, IXmlNode parent)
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
            // A new context per parse, keyed "_NodeName" with the element name, is shared by all
            // hooks of this one parse.
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);

            // The node must be an element, since Attributes is null otherwise. All attributes are
            // handed to OnReadAttribute.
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
                    // A repeated "payment" element replaces the earlier one, so the last one wins.
                    // If none is present, _payment keeps its previous value, which is null on a
                    // new object.
                    case "payment":
                        _payment = new Payment(_document, this);

                        _payment.FromXmlNode(cNode);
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
            // A null or empty name falls back to "result".
            if (name == null || name.Length < 1) name = "result";

            XmlElement node;
            // A caller's document receives the element unattached, so the caller must append it.
            // Only a document made here gets it as root.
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

            // A missing payment writes no element at all rather than an empty one.
            if (_payment != null)
            {
                node.AppendChild(_payment.ToXmlNode(doc, "payment"));
            }

            return node;
        }

        /// <summary>
        /// Creates an xml document from the current object.
        /// </summary>
        /// <returns>An initialized <see cref="XmlDocument"/> object.</returns>
        public virtual XmlDocument ToXmlDocument()
        {
            // Passing this document stops ToXmlNode from making its own. The returned element is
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

            // Capture both before the attribute loop, which moves the reader onto attribute nodes
            // where these values differ.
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

            // A self-closing result has no end tag to read up to, so parsing ends here.
            if (isEmpty)
            {
                OnAfterParse(context);
                return;
            }

            // After a hook's Skip the reader already sits on the next node, so the loop checks it
            // before reading again.
            bool needToSkip = false;
            while (needToSkip || reader.Read())
            {
                needToSkip = false;
                // Nested elements are consumed whole, so this end tag is the result's own and the
                // reader is left on it.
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
                    case "payment":
                        _payment = new Payment(_document, this);

                        // The payment stops on its own end tag, and the next Read moves past it.
                        _payment.ReadFrom(reader);
                        break;


                    default:
                        // Overrides must leave the reader just past the child, as Skip does.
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

            if (name == null || name.Length < 1) name = "result";

            writer.WriteStartElement(name);

            // Attributes must precede the payment element, because XmlWriter rejects attributes
            // after content.
            OnAppendAttributes(writer);

            if (_payment != null) _payment.WriteTo(writer, "payment");

            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Loads the xml document from the specified stream.
        /// </summary>
        /// <param name="stream">The stream containing the xml document to load.</param>
        public virtual void Load(Stream stream)
        {
            // The stream is not closed here, so the caller keeps ownership. With no resolver,
            // external DTDs and entities are not fetched. MoveToContent steps over the
            // declaration, whitespace and comments onto the root, which ReadFrom expects as the
            // current node. The root's name is never checked.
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
            // The 1 MB buffer reads the file in large blocks, and FileShare.Read lets other
            // readers open it meanwhile. The using block closes the file even if parsing throws.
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
            // The text reader stays open for the caller to close.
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
            // A null xml makes StringReader throw ArgumentNullException before any parsing.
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
            // Close flushes the writer, so the builder holds the full text only after this call.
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
            // Skip consumes the entire child subtree, so the reader ends on the following node.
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
