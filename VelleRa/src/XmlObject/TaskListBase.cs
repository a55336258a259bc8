using System;

namespace VelleRa.XmlObject
{
    using Kumaraji.Xml.Stxd;

    #region TaskListBase
    /// <summary>
    /// A base type of <see cref="TaskList"/>.
    /// </summary>
    /// <remarks>
    ///<para> This is a code generated type. Generator: Stxd.NET</para>
    ///</remarks>
    [Serializable]
    public abstract class TaskListBase : System.Object, IXmlNode
    {
        #region Protected Fields

        private IXmlDocument _document;
        private IXmlNode _parent;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the document that the node belongs to.
        /// </summary>
        /// <value>
        /// The document that the node belongs to.
        /// </value>
        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        /// <summary>
        /// Gets or sets the parent node of the node.
        /// </summary>
        /// <value>
        /// The parent node of the node.
        /// </value>
        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Gets a sub node collection of <c>TaskItem</c>.
        /// </summary>
        /// <value>
        /// A collection of <c>TaskItem</c>.
        /// </value>
        public TaskItemCollection TaskItems
        {
            get { return _taskItems; }
        }

        /// <summary>
        /// Created with the instance and exposed only through a getter, so it is never null.
        /// Parsing appends without clearing, so reading twice into one object duplicates the items.
        /// </summary>
        private TaskItemCollection _taskItems = new TaskItemCollection();
        #endregion

        #region Constructors

        /// <summary>
        /// <see cref="System.Object"/> 类的新实例。
        /// </summary>
        public TaskListBase() { }

        /// <summary>
        /// <see cref="System.Object"/> 类的新实例。
        /// </summary>
        public TaskListBase(IXmlDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// <see cref="System.Object"/> 类的新实例。
        /// </summary>
        public TaskListBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes a node from an <see cref="System.Xml.XmlNode" />.
        /// </summary>
        /// <exception cref="Kumaraji.Xml.Stxd.StxdParsingException">Failed to parse the node.</exception>
        public virtual void FromXmlNode(System.Xml.XmlNode node)
        {
            // The list has no required attributes; all go to OnReadAttribute. Only TaskItem
            // children are parsed. Each item gets this list's document and this list as its
            // parent.
            if (node == null)
                throw new ArgumentNullException("node");

            System.Collections.Hashtable context = new System.Collections.Hashtable();
            context["_NodeName"] = node.Name;

            OnBeforeParse(context);

            foreach (System.Xml.XmlAttribute att in node.Attributes)
            {
                switch (att.Name)
                {
                    default:
                        OnReadAttribute(att.Name, att.Value, context);
                        break;
                }
            }

            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "TaskItem":
                        TaskItem tempTaskItem = new TaskItem(_document, this);
                        tempTaskItem.FromXmlNode(child);
                        _taskItems.Add(tempTaskItem);
                        break;
                    default:
                        OnReadChildNode(child, context);
                        break;
                }
            }

            OnAfterParse(context);
        }

        /// <summary>
        /// Returns an <see cref="System.Xml.XmlNode" /> instance representing the node.
        /// </summary>
        public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
                name = "TaskList";

            System.Xml.XmlElement node;

            // Same rule as the item type: with no document the element becomes a new root,
            // otherwise the caller must append it. The OnAppend hooks are not called here.
            if (doc == null)
            {
                doc = new System.Xml.XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            }
            else
            {
                node = doc.CreateElement(name);
            }

            foreach (TaskItem child in _taskItems)
            {
                node.AppendChild(child.ToXmlNode(doc, "TaskItem"));
            }

            return node;
        }

        /// <summary>
        /// Initializes a node from an <see cref="System.Xml.XmlReader" />.
        /// </summary>
        /// <exception cref="Kumaraji.Xml.Stxd.StxdParsingException">Failed to parse the node.</exception>
        public virtual void ReadFrom(System.Xml.XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // IsEmptyElement and Name must be captured before the reader moves onto attributes.
            bool empty = reader.IsEmptyElement;
            string nodeName = reader.Name;

            System.Collections.Hashtable context = new System.Collections.Hashtable();
            context["_NodeName"] = nodeName;

            OnBeforeParse(context);

            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }

            if (empty)
            {
                OnAfterParse(context);
                return;
            }

            bool tryRead = false;

            while (tryRead || reader.Read())
            {
                tryRead = false;

                if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
                    break; ;

                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        // tryRead stays false here, unlike the default branch. The next Read moves
                        // on from where TaskItem.ReadFrom left the reader.
                        case "TaskItem":
                            TaskItem tempTaskItem = new TaskItem(_document, this);
                            tempTaskItem.ReadFrom(reader);
                            _taskItems.Add(tempTaskItem);
                            break;
                        default:
                            OnReadChildNode(reader, context);
                            tryRead = true;
                            break;
                    }
                }
            }

            OnAfterParse(context);
        }

        /// <summary>
        /// Writes a node to a <see cref="System.Xml.XmlWriter"/>.
        /// </summary>
        public virtual void WriteTo(System.Xml.XmlWriter writer, string name)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            if (name == null || name.Length < 1)
                name = "TaskList";

            writer.WriteStartElement(name);

            // Attribute hook output must come before any TaskItem element. XmlWriter allows
            // attributes only before child content.
            OnAppendAttributes(writer);

            foreach (TaskItem child in _taskItems)
            {
                child.WriteTo(writer, "TaskItem");
            }

            // Extra child nodes from the hook always follow all TaskItem elements.
            OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns the XML representation of this node.
        /// </summary>
        public override string ToString()
        {
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(builder, settings);
            WriteTo(writer, null);
            writer.Close();
            return builder.ToString();
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Occurs before parsing.
        /// </summary>
        protected virtual void OnBeforeParse(System.Collections.Hashtable context) { }

        /// <summary>
        /// Occurs when an unknown attribute is read.
        /// </summary>
        protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context) { }

        /// <summary>
        /// Occurs when an unknown child node is read.
        /// </summary>
        protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context) { }

        /// <summary>
        /// Occurs when an unknown child node is read.
        /// </summary>
        protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context)
        {
            reader.Skip();
        }

        /// <summary>
        /// Occurs after parsed.
        /// </summary>
        protected virtual void OnAfterParse(System.Collections.Hashtable context) { }

        /// <summary>
        /// Occurs when ready to append some attributes, component of a Xml node.
        /// </summary>
        protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer) { }

        /// <summary>
        /// Occurs when ready to append some child nodes.
        /// </summary>
        protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer) { }
        #endregion

    }
    #endregion
}
