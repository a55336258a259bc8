using System;
using System.Collections;
using System.Text;
using System.Xml;
using Kumaraji.Collections;
using Kumaraji.Data;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ApplySetting
{
    /// <summary>
    /// Class for search history base.
    /// </summary>
    [Serializable]
    public abstract class SearchHistroyBase : IXmlNode
    {
        #region Field

        IXmlDocument _document;
        IXmlNode _parent;
        string _searchKey;

        #endregion

        #region Properties

        /// <inherits/>
        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }
        /// <inherits/>
        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Gets or sets the search key.
        /// </summary>
        /// <value>The search key.</value>
        public string SearchKey
        {
            get { return _searchKey; }
            set { _searchKey = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchHistroyBase"/> class.
        /// </summary>
        public SearchHistroyBase()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchHistroyBase"/> class.
        /// </summary>
        /// <param name="document">The document for this editor.</param>
        public SearchHistroyBase(IXmlDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchHistroyBase"/> class.
        /// </summary>
        /// <param name="document">The document for this editor.</param>
        /// <param name="parent">The parent node for this editor</param>
        public SearchHistroyBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the parameters from the specified XML node.
        /// </summary>
        /// <param name="node">The XML node.</param>
        public virtual void FromXmlNode(XmlNode node)
        {
            // A null node is rejected up front, so subclasses never see a parse hook called
            // without a node.
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // The context table is created fresh for each parse and passed to every hook, so
            // subclasses can carry state between attributes and child nodes. "_NodeName" holds the
            // element name as read.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);

            bool parsedKey = false;

            // Any attribute other than "search-key" goes to OnReadAttribute, so subclasses see
            // every extra attribute in document order.
            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "search-key":
                        _searchKey = attr.Value;
                        parsedKey = true;
                        break;
                    default:
                        OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                }
            }

            // "search-key" is required. Its absence throws before any child node is visited, so
            // OnReadChildNode and OnAfterParse never run for a node without a key.
            if (!parsedKey)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "search-key");
            }

            foreach (XmlNode child in node.ChildNodes)
            {
                OnReadChildNode(child, context);
            }

            OnAfterParse(context);
        }

        /// <summary>
        /// Creates the node to which this element is mapped.
        /// </summary>
        /// <param name="doc">The XML document in which the node is generated, or null.</param>
        /// <param name="name">The name of the node which is generated.</param>
        /// <returns>The generated node</returns>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to "search-histroy". WriteTo uses the same spelling,
            // so both output paths give the same element name.
            if (name == null || name.Length < 1)
                name = "search-histroy";

            XmlElement node;

            // With no document given, a new one is made and the element becomes its root. With a
            // document given, the element is created but not appended, so the caller must attach
            // it.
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

            // Append attributes
            DomHelper.AddAttribute(node, "search-key", TypeConvert.ToString(_searchKey));

            return node;
        }

        /// <summary>
        /// Reads the parameters using the specified XML reader.
        /// </summary>
        /// <param name="reader">The XML reader.</param>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // Initializes context dictionary.
            bool isEmpty = reader.IsEmptyElement;
            string nodename = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = nodename;

            OnBeforeParse(context);
            // The rule matches FromXmlNode: the key attribute must be present, or parsing throws
            // before any child is read.
            bool parsedKey = false;

            // Read attribute
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "search-key":
                        _searchKey = reader.Value;
                        parsedKey = true;
                        break;
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }

            if (!parsedKey)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(nodename, "search-key");
            }

            // An empty element has no end tag, so the child loop is skipped and only OnAfterParse
            // runs.
            if (isEmpty)
            {
                OnAfterParse(context);
                return;
            }

            // Read elements.
            bool del = false;
            while (del || reader.Read())
            {
                del = false;
                // The first EndElement at this level is this element's own end tag, so reading
                // stops with the reader on it.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
                else if (reader.NodeType == XmlNodeType.Element)
                {
                    OnReadChildNode(reader, context);
                    del = true;
                }
            }

            OnAfterParse(context);
        }

        /// <summary>
        /// Writes the element to the specified writer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="name">The name.</param>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (name == null || name.Length < 1)
                name = "search-histroy";

            // The key attribute is always written first, then subclass attributes, then children.
            // Attributes must precede child content for XmlWriter to accept them.
            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "search-key", TypeConvert.ToString(_searchKey));

            OnAppendAttributes(writer);
            OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns the element as an XML string.
        /// </summary>
        /// <returns>The XML string that represents this element.</returns>
        public override string ToString()
        {
            // Output is a compact fragment with no XML declaration, so it can be embedded or
            // compared as plain text.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            StringBuilder sb = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(sb, settings);
            WriteTo(writer, null);
            writer.Close();
            return sb.ToString();
        }

        #endregion

        #region Template Methods

        /// <summary>
        /// Called before parsing all nodes and attributes.
        /// </summary>
        /// <param name="context">A dictionary of a context.</param>
        protected virtual void OnBeforeParse(Hashtable context)
        {
        }

        /// <summary>
        /// Called when reading the attribute.
        /// </summary>
        /// <param name="name">The name of the attribute.</param>
        /// <param name="value">The value of the attribute.</param>
        /// <param name="context">A dictionary of a context.</param>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        {
        }

        /// <summary>
        /// Called when reading an child node.
        /// </summary>
        /// <param name="node">An XML node of child.</param>
        /// <param name="context">A dictionary of a context.</param>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        {
        }

        /// <summary>
        /// Called when reading an child node.
        /// </summary>
        /// <param name="reader">An XML reader.</param>
        /// <param name="context">A dictionary of a context.</param>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            // The base implementation discards the whole child subtree, so unknown children are
            // passed over and the reader moves beyond the child.
            reader.Skip();
        }

        /// <summary>
        /// Called after parsing all nodes and attributes.
        /// </summary>
        /// <param name="context">A dictionary of a context.</param>
        protected virtual void OnAfterParse(Hashtable context)
        {
        }

        /// <summary>
        /// Called when appending attributes.
        /// </summary>
        /// <param name="writer">An XML writer.</param>
        protected virtual void OnAppendAttributes(XmlWriter writer)
        {
        }

        /// <summary>
        /// Called when appending child nodes.
        /// </summary>
        /// <param name="writer">An XML writer.</param>
        protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
        }

        #endregion
    }
}
