/*
 * Converts a software XML element, whose only built-in content is a list of file children, to and
 * from an object. It can be filled from a DOM node through FromXmlNode or from a positioned
 * XmlReader through ReadFrom. It can be written through ToXmlNode or WriteTo, with software as the
 * default element name. Attributes and any non-file children are handled only by protected virtual
 * hooks that subclasses override, and those hooks share a Hashtable for the length of one parse.
 */
using System;
using System.Text;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response
{
    [Serializable()]
    public abstract class SoftwareBase : IXmlNode
    {
        private IXmlDocument _document = null;
        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        private IXmlNode _parent = null;
        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Each File parsed is appended here with this object as its parent; earlier entries remain
        /// when the object is parsed again.
        /// </summary>
        private FileCollection _files = new FileCollection();
        public FileCollection Files
        {
            get { return _files; }
        }

        public SoftwareBase()
        {
        }
        public SoftwareBase(IXmlDocument document)
        {
            _document = document;
        }
        public SoftwareBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");
            // Lives only for this call; hooks may store values in it for OnAfterParse to combine.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);
            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    // No attribute names are recognised here, so all attributes reach
                    // OnReadAttribute, which does nothing unless overridden.
                    default: OnReadAttribute(attr.Name, attr.Value, context); break;
                }
            }
            File __file;
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "file": __file = new File(_document, this); __file.FromXmlNode(child); _files.Add(__file); break;
                    // Text, comments and unknown elements all end up here; the DOM overload of the
                    // hook ignores them by default.
                    default: OnReadChildNode(child, context); break;
                }
            }
            OnAfterParse(context);
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) name = "software";
            XmlElement me;
            // When doc is null, the new element becomes the root of a fresh document; otherwise it
            // is created in doc but left unattached.
            if (doc == null)
            {
                doc = new XmlDocument();
                me = doc.CreateElement(name);
                doc.AppendChild(me);
            }
            else { me = doc.CreateElement(name); }
            foreach (File s in _files) me.AppendChild(s.ToXmlNode(doc, "file"));
            return me;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            // Captured before attribute traversal because MoveToNextAttribute moves the reader off
            // the element node.
            bool isEmpty = reader.IsEmptyElement;
            string nodeName = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            OnBeforeParse(context);
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    default: OnReadAttribute(reader.Name, reader.Value, context); break;
                }
            }
            // An empty element has no children and no end tag, so the hooks finish here without
            // calling Read again.
            if (isEmpty) { OnAfterParse(context); return; }
            bool __read_bypass = false; while (__read_bypass || reader.Read())
            {
                __read_bypass = false;
                if (reader.NodeType == XmlNodeType.EndElement) break;
                // Whitespace and other non-element nodes between children are ignored.
                if (reader.NodeType != XmlNodeType.Element) continue;
                File __file;
                switch (reader.Name)
                {
                    case "file": __file = new File(_document, this); __file.ReadFrom(reader); _files.Add(__file); break;
                    default: OnReadChildNode(reader, context); __read_bypass = true; break;
                }
            }
            OnAfterParse(context);
        }

        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            if (name == null || name.Length < 1) name = "software";
            writer.WriteStartElement(name);
            // Runs before the file children so that attributes written by an override come right
            // after the start tag.
            OnAppendAttributes(writer);
            foreach (File s in _files) s.WriteTo(writer, "file");
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            StringBuilder sb = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(sb, settings);
            // A null name selects software; closing the writer flushes it into the StringBuilder,
            // giving unindented XML with no declaration.
            WriteTo(writer, null);
            writer.Close();
            return sb.ToString();
        }

        protected virtual void OnBeforeParse(Hashtable context) { }
        protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }
        /// <summary>
        /// The default Skip moves the reader past the whole unknown element, including its
        /// descendants.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }
        protected virtual void OnAfterParse(Hashtable context) { }

        protected virtual void OnAppendAttributes(XmlWriter writer) { }
        protected virtual void OnAppendChildNodes(XmlWriter writer) { }
    }
}
