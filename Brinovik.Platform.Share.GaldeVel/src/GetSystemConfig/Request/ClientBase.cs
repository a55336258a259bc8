/*
 * Binds an element with four string attributes, edition-type, version, region and endpoint-id, to
 * matching properties. It reads from a DOM node or an XmlReader and writes to a DOM document or an
 * XmlWriter. Parsing routes each known attribute to its field and every other attribute and child
 * to the protected hooks. Those hooks share one per-call Hashtable context that already holds the
 * element name under "_NodeName". Subclasses extend the format by overriding the hooks, and the
 * writer path also calls OnAppendAttributes and OnAppendChildNodes. The default element name is
 * "client".
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
    [System.Serializable]
    public abstract class ClientBase : Kumaraji.Xml.Stxd.IXmlNode
    {
        /// <summary>
        /// Set by the constructors or the properties; parsing in this class never changes them.
        /// </summary>
        private Kumaraji.Xml.Stxd.IXmlDocument _document = null;
        private Kumaraji.Xml.Stxd.IXmlNode _parent = null;

        /// <summary>
        /// Each field starts null and holds the raw attribute text exactly as read, with no
        /// conversion or validation.
        /// </summary>
        private string _editionType = null;
        private string _version = null;
        private string _region = null;
        private string _endpointId = null;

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



        public string EditionType
        {
            get { return _editionType; }
            set { _editionType = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public string Region
        {
            get { return _region; }
            set { _region = value; }
        }

        public string EndpointId
        {
            get { return _endpointId; }
            set { _endpointId = value; }
        }


        public ClientBase() { }


        public ClientBase(Kumaraji.Xml.Stxd.IXmlDocument document)
        {
            _document = document;
        }

        public ClientBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        /// <summary>
        /// Attribute names are matched exactly and case-sensitively, so a name such as Region falls
        /// through to OnReadAttribute. Every child node, text and comments included, goes to
        /// OnReadChildNode, which does nothing by default. Fields whose attribute is missing keep
        /// their earlier values.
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
                    case "edition-type": _editionType = attr.Value; break;
                    case "version": _version = attr.Value; break;
                    case "region": _region = attr.Value; break;
                    case "endpoint-id": _endpointId = attr.Value; break;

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
        /// A null doc produces a standalone document with this element as its root. A supplied doc
        /// only creates the element, which the caller must append. Neither OnAppend hook is called
        /// here.
        /// </summary>
        public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) name = "client";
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


            // The attributes are added in this fixed order. How a null field is rendered is left
            // to TypeConvert.ToString and DomHelper.AddAttribute.
            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(element, "edition-type", Kumaraji.Xml.Stxd.TypeConvert.ToString(_editionType));
            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(element, "version", Kumaraji.Xml.Stxd.TypeConvert.ToString(_version));
            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(element, "region", Kumaraji.Xml.Stxd.TypeConvert.ToString(_region));
            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(element, "endpoint-id", Kumaraji.Xml.Stxd.TypeConvert.ToString(_endpointId));
            return element;
        }

        public virtual void ReadFrom(System.Xml.XmlReader reader)
        {
            if (reader == null) throw new System.ArgumentNullException("reader");
            // Both values are read before MoveToNextAttribute moves the reader onto attributes,
            // after which they would describe an attribute.
            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;
            System.Collections.Hashtable context = new System.Collections.Hashtable();
            context[("_NodeName")] = nodeName;
            OnBeforeParse(context);

            // Example: on <client region="eu" foo="1"/>, region is stored and foo goes to
            // OnReadAttribute. Because the element is empty, OnAfterParse runs and the method
            // returns, leaving edition-type, version and endpoint-id unchanged.
            while (reader.MoveToNextAttribute())
            {

                switch (reader.Name)
                {
                    case "edition-type": _editionType = reader.Value; break;
                    case "version": _version = reader.Value; break;
                    case "region": _region = reader.Value; break;
                    case "endpoint-id": _endpointId = reader.Value; break;

                    default: OnReadAttribute(reader.Name, reader.Value, context); break;
                }
            }

            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            // Skip in OnReadChildNode already advances past the child, so skip suppresses the next
            // Read. The loop ends at the first end tag at this depth, which belongs to this
            // element.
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
            if (name == null || name.Length < 1) name = "client";
            // The four known attributes are written before OnAppendAttributes. All attributes must
            // come before any child content, since an XmlWriter accepts attributes only while the
            // start tag is open.
            writer.WriteStartElement(name);

            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "edition-type", Kumaraji.Xml.Stxd.TypeConvert.ToString(_editionType));
            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "version", Kumaraji.Xml.Stxd.TypeConvert.ToString(_version));
            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "region", Kumaraji.Xml.Stxd.TypeConvert.ToString(_region));
            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "endpoint-id", Kumaraji.Xml.Stxd.TypeConvert.ToString(_endpointId));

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
            // No indentation and no declaration. Close flushes the writer into sb before the
            // string is taken.
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
            WriteTo(writer, null);
            writer.Close();
            return sb.ToString();
        }


        protected virtual void OnBeforeParse(System.Collections.Hashtable context) { }
        protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context) { }
        protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context) { }
        /// <summary>
        /// The streaming default skips the child's whole subtree and leaves the reader on the
        /// following node; ReadFrom relies on this through its skip flag.
        /// </summary>
        protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context) { reader.Skip(); }
        protected virtual void OnAfterParse(System.Collections.Hashtable context) { }

        protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer) { }
        protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer) { }

    }
}
