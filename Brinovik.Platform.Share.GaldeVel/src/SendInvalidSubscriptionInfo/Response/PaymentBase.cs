namespace Brinovik.Platform.Share.GaldeVel.SendInvalidSubscriptionInfo.Response
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Text;
    using System.Xml;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// Defines the base implementation of the Payment class.
    /// </summary>
    [Serializable]
    public abstract class PaymentBase : IXmlNode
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
        /// Gets or sets the seqNo.
        /// </summary>
        /// <value>The seqNo.</value>
        public string SeqNo
        {
            get => _seqNo;

            set => _seqNo = value;
        }

        /// <summary>
        /// Null until a "seq-no" attribute is read or the property is set.
        /// </summary>
        private string _seqNo = null;

        /// <summary>
        /// Initializes a new instance of the PaymentBase class.
        /// </summary>
        public PaymentBase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PaymentBase class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        public PaymentBase(IXmlDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// Initializes a new instance of the PaymentBase class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        /// <param name="parent">An <see cref="IXmlNode"/> object.</param>
        public PaymentBase(IXmlDocument document, IXmlNode parent)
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
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);

            // The node must be an element, since Attributes is null otherwise. "seq-no" is taken
            // here and never reaches OnReadAttribute; every other attribute does.
            foreach (XmlAttribute attr in node.Attributes)
            {
                string name = attr.Name;

                switch (name)
                {
                    // If the attribute is absent, _seqNo keeps its previous value rather than
                    // being reset.
                    case "seq-no":
                        _seqNo = attr.Value;
                        break;

                    default:
                        OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                }
            }

            // Payment defines no child elements, so every child, including text and whitespace,
            // goes to OnReadChildNode.
            foreach (XmlNode cNode in node.ChildNodes)
            {
                switch (cNode.Name)
                {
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
            // A null or empty name falls back to "payment".
            if (name == null || name.Length < 1) name = "payment";

            XmlElement node;
            // With the caller's document the element is returned unattached and the caller must
            // append it.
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

            // No OnAppend hooks run on this path, so extra attributes or children from overrides
            // appear only through WriteTo.
            DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString( _seqNo ));

            return node;
        }

        /// <summary>
        /// Copy the values from the xml reader to the current object.
        /// </summary>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // These must be read before MoveToNextAttribute leaves the reader on an attribute
            // node.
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
                    // Same mapping as FromXmlNode: "seq-no" is kept here and not passed to the
                    // hook.
                    case "seq-no":
                        _seqNo = reader.Value;
                        break;

                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }

            // A payment carrying only its attribute is usually self-closing. Without this return,
            // the reader would run on into the parent's nodes.
            if (isEmpty)
            {
                OnAfterParse(context);
                return;
            }

            // Every child element goes to the hook, whose Skip already advances the reader, so the
            // next node is examined without another Read.
            bool needToSkip = false;
            while (needToSkip || reader.Read())
            {
                needToSkip = false;
                // This is the payment's own end tag, since children are consumed whole. The reader
                // is left on it for the caller.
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

                    default:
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

            if (name == null || name.Length < 1) name = "payment";

            writer.WriteStartElement(name);

            // "seq-no" is written before OnAppendAttributes, so attributes from overrides follow
            // it.
            XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo));

            // Attributes must come before OnAppendChildNodes writes any content.
            OnAppendAttributes(writer);

            OnAppendChildNodes(writer);
            writer.WriteEndElement();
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
            // Close flushes into the builder before it is read.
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
            // Skip leaves the reader after the child's end tag, which the needToSkip loop relies
            // on.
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
