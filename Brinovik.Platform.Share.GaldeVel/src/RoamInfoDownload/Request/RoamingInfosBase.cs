namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Request
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Text;
    using System.Xml;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// Defines the base implementation of the RoamingInfos class.
    /// </summary>
    [Serializable]
    public abstract class RoamingInfosBase : IXmlNode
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
        /// Gets the roaming infos.
        /// </summary>
        /// <value>The roaming infos.</value>
        public RoamingInfoCollection RoamingInfos => _roamingInfos;

        private RoamingInfoCollection _roamingInfos = new RoamingInfoCollection();

        /// <summary>
        /// Initializes a new instance of the RoamingInfosBase class.
        /// </summary>
        public RoamingInfosBase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the RoamingInfosBase class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        public RoamingInfosBase(IXmlDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// Initializes a new instance of the RoamingInfosBase class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        /// <param name="parent">An <see cref="IXmlNode"/> object.</param>
        public RoamingInfosBase(IXmlDocument document, IXmlNode parent)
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

            // Each parse gets a fresh context holding the element name under "_NodeName".
            // Overrides can keep state in it from OnBeforeParse through the read hooks to
            // OnAfterParse.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);

            // Attributes is null for non-element nodes, so node must be an element. The switch has
            // no cases, so every attribute goes to OnReadAttribute.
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

            // Items are only ever appended. Parsing twice into one object keeps the old items, and
            // every repeated "roaming-info" element adds one more. Text, whitespace and comment
            // children reach OnReadChildNode on this path, unlike in ReadFrom.
            foreach (XmlNode cNode in node.ChildNodes)
            {
                switch (cNode.Name)
                {
                    case "roaming-info":
                        {
                            // Each item shares this object's document and takes this object as its
                            // parent.
                            RoamingInfo cObj = new RoamingInfo(_document, this);

                            cObj.FromXmlNode(cNode);

                            _roamingInfos.Add(cObj);
                        }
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
            // A null or empty name falls back to "roaming-infos".
            if (name == null || name.Length < 1) name = "roaming-infos";

            XmlElement node;
            // The element becomes a root only in a newly created document. With the caller's
            // document it is returned unattached, and the caller must append it.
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

            // No OnAppend hooks run on this path, so anything overrides add appears only in
            // WriteTo output.
            foreach (RoamingInfo e in _roamingInfos)
            {
                node.AppendChild(e.ToXmlNode(doc, "roaming-info"));
            }

            return node;
        }

        /// <summary>
        /// Copy the values from the xml reader to the current object.
        /// </summary>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // Both values must be taken before moving onto the attributes. On an attribute node
            // IsEmptyElement is false and Name is the attribute's name.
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

            // A self-closing element has no end tag, so reading further would consume the nodes
            // that follow it in the parent.
            if (isEmpty)
            {
                OnAfterParse(context);
                return;
            }

            // OnReadChildNode's Skip already leaves the reader on the next node. This flag makes
            // the loop examine that node instead of reading past it.
            bool needToSkip = false;
            while (needToSkip || reader.Read())
            {
                needToSkip = false;
                // Children and skipped subtrees are consumed whole, so the first end tag seen is
                // this element's own. The reader stays on it for the caller's next Read.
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
                    case "roaming-info":
                        {
                            RoamingInfo cObj = new RoamingInfo(_document, this);

                            // The item's ReadFrom stops on its own end tag, so the normal Read
                            // resumes at the next sibling.
                            cObj.ReadFrom(reader);

                            _roamingInfos.Add(cObj);
                        }
                        break;


                    default:
                        // An override must leave the reader just past the child, as Skip does.
                        // Stopping on the child's start or end tag throws the loop out of
                        // position.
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

            if (name == null || name.Length < 1) name = "roaming-infos";

            writer.WriteStartElement(name);

            // This has to come before any child element is written, because XmlWriter cannot add
            // attributes once element content has started.
            OnAppendAttributes(writer);

            foreach (RoamingInfo e in _roamingInfos)
            {
                e.WriteTo(writer, "roaming-info");
            }

            // Elements added by overrides follow the roaming-info elements.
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
            // Close flushes the writer into the builder. Reading the builder before this can
            // return incomplete text.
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
            // Skip moves past the whole subtree, end tag included, which the caller's needToSkip
            // handling depends on.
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
