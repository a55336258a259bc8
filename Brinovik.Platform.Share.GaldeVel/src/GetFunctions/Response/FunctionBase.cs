/*
 * Maps a function element that carries type and version attributes and a list of item children, to
 * and from DOM nodes or a streaming XmlReader/XmlWriter. Parsing copies the two known attributes
 * into string fields and sends every other attribute to OnReadAttribute. Each item child becomes
 * an Item, built with this node's document and this node as parent, and is appended to the
 * collection. Other children go to OnReadChildNode. Output writes type and version first, then any
 * hook attributes, then the items, then any hook children.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Response
{
    [XmlRoot(IsNullable = false)]
    [Serializable]
    public abstract class FunctionBase : IXmlNode
    {
        private IXmlDocument _document = null;
        private IXmlNode _parent = null;

        /// <summary>
        /// Null until a type attribute is parsed or the property is set; a later parse overwrites
        /// it, while items accumulate.
        /// </summary>
        private string _type = null;
        private string _version = null;
        /// <summary>
        /// Never replaced, since Items has no setter, so parsing the same instance twice leaves the
        /// first parse's items ahead of the second's.
        /// </summary>
        private ItemCollection _items = new ItemCollection();

        public FunctionBase()
        {
        }

        public FunctionBase(IXmlDocument document)
        {
            _document = document;
        }

        public FunctionBase(IXmlDocument document, IXmlNode parent)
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
                    // Only exact, case-sensitive names match, so an attribute written as Type
                    // falls through to OnReadAttribute.
                    case "type": _type = attribute.Value; break;
                    case "version": _version = attribute.Value; break;
                    default: OnReadAttribute(attribute.Name, attribute.Value, context); break;
                }
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {

                string name = childNode.Name;

                switch (name)
                {
                    case "item":
                        {
                            Item item = new Item(_document, this);
                            item.FromXmlNode(childNode);
                            _items.Add(item);
                        }
                        break;

                    // Unknown elements and text nodes such as whitespace end here; the default
                    // hook ignores them.
                    default: OnReadChildNode(childNode, context); break;
                }
            }

            this.OnAfterParse(context);
        }

        /// <summary>
        /// Null or empty name becomes function, matching the default WriteTo uses.
        /// </summary>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) name = "function";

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

            // Conversion and null handling are left to TypeConvert and DomHelper, so whether an
            // unset type or version appears in the output depends on them.
            DomHelper.AddAttribute(node, "type", TypeConvert.ToString(_type));
            DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version));

            // As on the DOM paths of the other classes, OnAppendAttributes and OnAppendChildNodes
            // are not called here.
            foreach (Item item in _items) node.AppendChild(item.ToXmlNode(doc, "item"));

            return node;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");

            // Read while still on the element; after MoveToNextAttribute, IsEmptyElement would
            // report false for the attribute.
            bool empty = reader.IsEmptyElement;
            string nodeName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            this.OnBeforeParse(context);

            while (reader.MoveToNextAttribute())
            {
                string name = reader.Name;

                switch (name)
                {
                    case "type": _type = reader.Value; break;
                    case "version": _version = reader.Value; break;
                    default: OnReadAttribute(reader.Name, reader.Value, context); break;
                }
            }

            // For <function type="t"/> only the attributes are read, and the reader stays on the
            // last attribute for the caller's next Read.
            if (empty)
            {
                OnAfterParse(context);
                return;
            }

            bool skip = false;

            // The first EndElement seen after items and unknown children are handed off ends the
            // loop; a hook's Skip leaves the reader on the next node, so skip avoids an extra Read
            // that would miss it.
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
                    case "item":
                        {
                            Item item = new Item(_document, this);
                            item.ReadFrom(reader);
                            _items.Add(item);
                        }
                        break;

                    // Overrides must consume the whole element and leave the reader after it, as
                    // Skip does.
                    default: OnReadChildNode(reader, context); skip = true; break;
                }
            }

            this.OnAfterParse(context);
        }

        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            if (name == null || name.Length < 1) name = "function";

            writer.WriteStartElement(name);

            // type and version come before OnAppendAttributes, so hook attributes follow them; all
            // attributes must precede the items, because XmlWriter rejects attributes after child
            // content.
            XmlWriterHelper.AddAttribute(writer, "type", TypeConvert.ToString(_type));
            XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version));
            OnAppendAttributes(writer);

            foreach (Item item in _items) item.WriteTo(writer, "item");

            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        #region Override Object

        /// <summary>
        /// Produces the element as a compact string under the function tag, with no declaration;
        /// Close flushes the writer into the builder first.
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
        /// Skip moves past the element's full subtree, and ReadFrom counts on that when it sets
        /// skip.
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
        /// A plain string with no checking; any value set here is written back out as the type
        /// attribute.
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public ItemCollection Items
        {
            get { return _items; }
        }
        #endregion
    }
}
