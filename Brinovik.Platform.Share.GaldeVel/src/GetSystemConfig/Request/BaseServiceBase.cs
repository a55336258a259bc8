/*
 * Reads an element with a single version attribute from a DOM XmlNode or a streaming XmlReader,
 * and writes it to a DOM document or an XmlWriter. Each parse builds its own Hashtable context,
 * with the element name under "_NodeName", and hands it to OnBeforeParse, OnReadAttribute,
 * OnReadChildNode and OnAfterParse in that order. All these hooks are empty except the reader form
 * of OnReadChildNode, which skips the child. "base-service" is the element name used when a null
 * or empty name is passed.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
    [System.Serializable]
    public abstract class BaseServiceBase : Kumaraji.Xml.Stxd.IXmlNode
    {
        /// <summary>
        /// Document and parent links come from the constructors or the setters; parsing leaves them
        /// unchanged.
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


        public BaseServiceBase() { }


        public BaseServiceBase(Kumaraji.Xml.Stxd.IXmlDocument document)
        {
            _document = document;
        }

        public BaseServiceBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        /// <summary>
        /// Only version is stored; any other attribute name is passed to OnReadAttribute. Child
        /// nodes of every type, text included, reach OnReadChildNode. A missing version attribute
        /// leaves _version as it was.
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
        /// Only the version attribute is emitted. OnAppendAttributes and OnAppendChildNodes are not
        /// invoked here, so subclass output appears only through WriteTo. When doc is non-null, the
        /// returned element is not yet part of the document.
        /// </summary>
        public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) name = "base-service";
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
            // Both values are captured before the reader moves through the attributes, since
            // afterwards Name and IsEmptyElement would refer to the current attribute.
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

            // A self-closing element has no content or end tag to consume, so the loop below must
            // not run.
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            // Example: for <base-service version="1"><x/></base-service>, the first Read lands on
            // x. OnReadChildNode skips it and leaves the reader on the end tag, and skip avoids a
            // second Read. The next pass sees the EndElement and stops. Whitespace and text are
            // passed over.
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
            if (name == null || name.Length < 1) name = "base-service";
            // Attributes are written first, while the start tag is open. Subclass child content
            // comes last, just before the end tag closes the element.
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
            // Output is compact and has no declaration. Closing the writer flushes it into sb
            // before sb is read.
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
            WriteTo(writer, null);
            writer.Close();
            return sb.ToString();
        }


        protected virtual void OnBeforeParse(System.Collections.Hashtable context) { }
        protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context) { }
        protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context) { }
        /// <summary>
        /// The streaming default skips the whole child subtree, so ReadFrom's loop stays at this
        /// element's depth.
        /// </summary>
        protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context) { reader.Skip(); }
        protected virtual void OnAfterParse(System.Collections.Hashtable context) { }

        protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer) { }
        protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer) { }

    }
}
