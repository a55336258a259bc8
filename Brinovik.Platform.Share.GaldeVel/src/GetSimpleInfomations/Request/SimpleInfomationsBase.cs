/*
 * Maps an XML element that carries one version attribute to and from this object, through either a
 * DOM node or a streaming reader and writer. Each parse creates a fresh Hashtable context that
 * holds the element name under "_NodeName". It passes that context to OnBeforeParse,
 * OnReadAttribute, OnReadChildNode and OnAfterParse in that order, so a subclass handles extra
 * attributes and children by overriding these hooks. Writing uses "simple-infomations" as the
 * element name when none is given.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Request
{
    [System.Serializable]
    public abstract class SimpleInfomationsBase : Kumaraji.Xml.Stxd.IXmlNode
    {
        /// <summary>
        /// The owning document and parent node are set only by the constructors or the properties,
        /// never by parsing.
        /// </summary>
        private Kumaraji.Xml.Stxd.IXmlDocument _document = null;
        private Kumaraji.Xml.Stxd.IXmlNode _parent = null;

        private string _version = null;

        public virtual Kumaraji.Xml.Stxd.IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        public virtual Kumaraji.Xml.Stxd.IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }


        public SimpleInfomationsBase() { }


        public SimpleInfomationsBase(Kumaraji.Xml.Stxd.IXmlDocument document)
        {
            _document = document;
        }

        public SimpleInfomationsBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        /// <summary>
        /// Any attribute other than version goes to OnReadAttribute. Every child node, including
        /// text and comment nodes, goes to OnReadChildNode, because nothing here filters by node
        /// type. When the version attribute is absent, the field keeps its previous value.
        /// </summary>
        public virtual void FromXmlNode(System.Xml.XmlNode node)
        {
            if (node == null) throw new System.ArgumentNullException("node");
            System.Collections.Hashtable context = new System.Collections.Hashtable();
            context[("_NodeName")] = node.Name;
            OnBeforeParse(context);

            foreach (System.Xml.XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "version": _version = attr.Value; break;

                    default: OnReadAttribute(attr.Name, attr.Value, context); break;
                }
            }


            foreach (System.Xml.XmlNode childNode in node.ChildNodes)
            {
                switch (childNode.Name)
                {

                    default: OnReadChildNode(childNode, context); break;
                }
            }
            OnAfterParse(context);
        }

        /// <summary>
        /// With a null doc, a new document is made and the element becomes its root. With a
        /// supplied doc, the element is created but not attached, so the caller must append it. The
        /// OnAppend hooks are not called on this path.
        /// </summary>
        public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) name = "simple-infomations";
            System.Xml.XmlElement element = null;
            if (doc == null)
            {
                doc = new System.Xml.XmlDocument();
                element = doc.CreateElement(name);
                doc.AppendChild(element);
            }
            else
            {
                element = doc.CreateElement(name);
            }




            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(element, "version", Kumaraji.Xml.Stxd.TypeConvert.ToString(_version));
            return element;
        }

        public virtual void ReadFrom(System.Xml.XmlReader reader)
        {
            if (reader == null) throw new System.ArgumentNullException("reader");
            // IsEmptyElement and Name are read before the attribute loop. MoveToNextAttribute
            // moves the reader onto attributes, after which both values would describe an
            // attribute instead.
            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;
            System.Collections.Hashtable context = new System.Collections.Hashtable();
            context[("_NodeName")] = nodeName;
            OnBeforeParse(context);

            while (reader.MoveToNextAttribute())
            {

                switch (reader.Name)
                {
                    case "version": _version = reader.Value; break;

                    default: OnReadAttribute(reader.Name, reader.Value, context); break;
                }
            }

            // An element such as <simple-infomations version="2"/> has no end tag. Reading on
            // would consume sibling nodes, so parsing ends after the attributes.
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            // The default OnReadChildNode calls Skip, which already leaves the reader on the node
            // after the child. The skip flag stops the loop from calling Read again and stepping
            // past that node. Non-element nodes are ignored, and the first EndElement met at this
            // level is this element's own end tag.
            bool skip = false;
            while (skip || reader.Read())
            {
                skip = false;
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
                else if (reader.NodeType != System.Xml.XmlNodeType.Element) { continue; }

                switch (reader.Name)
                {

                    default: OnReadChildNode(reader, context); skip = true; break;
                }
            }

            OnAfterParse(context);

        }

        public virtual void WriteTo(System.Xml.XmlWriter writer, string name)
        {
            if (writer == null) throw new System.ArgumentNullException("writer");
            if (name == null || name.Length < 1) name = "simple-infomations";
            // The version attribute and then the subclass attributes must come before any child
            // content, because an XmlWriter accepts attributes only while the start tag is open.
            writer.WriteStartElement(name);

            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "version", Kumaraji.Xml.Stxd.TypeConvert.ToString(_version));

            OnAppendAttributes(writer);

            OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

        public override string ToString()
        {
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The writer is closed before sb is read, so buffered output is flushed. The result
            // has no XML declaration and no indentation.
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
            WriteTo(writer, null);
            writer.Close();
            return sb.ToString();
        }


        protected virtual void OnBeforeParse(System.Collections.Hashtable context) { }
        protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context) { }
        protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context) { }
        protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context) { reader.Skip(); }
        protected virtual void OnAfterParse(System.Collections.Hashtable context) { }

        protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer) { }
        protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer) { }

    }
}
