/*
 * Converts a client-update XML element to an object holding a list of file entries, and back
 * again. It has two read paths, FromXmlNode over a DOM node and ReadFrom over a streaming
 * XmlReader, and two write paths, ToXmlNode and WriteTo. Each path sends file children to File
 * objects and everything else to protected virtual hooks. A Hashtable created for each parse
 * carries state from OnBeforeParse through the attribute and child hooks to OnAfterParse.
 */
using System;
using System.Text;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response
{
    /// <summary>
    /// Subclasses override the hooks to handle attributes or extra children; this base class itself
    /// keeps only the file list.
    /// </summary>
    [Serializable()]
    public abstract class ClientUpdateBase : IXmlNode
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
        /// Created once per instance and has no setter; parsing adds to it and never clears it, so
        /// reading twice into one object keeps both sets of files.
        /// </summary>
        private FileCollection _files = new FileCollection();
        public FileCollection Files
        {
            get { return _files; }
        }

        public ClientUpdateBase()
        {
        }
        public ClientUpdateBase(IXmlDocument document)
        {
            _document = document;
        }
        public ClientUpdateBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");
            // The element name is stored under _NodeName before any hook runs, so every hook can
            // tell which tag it is reading.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);
            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    default: OnReadAttribute(attr.Name, attr.Value, context); break;
                }
            }
            File __file;
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    // Each file child becomes a File bound to the same document with this object
                    // as its parent, and files are appended in document order.
                    case "file": __file = new File(_document, this); __file.FromXmlNode(child); _files.Add(__file); break;
                    default: OnReadChildNode(child, context); break;
                }
            }
            OnAfterParse(context);
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) name = "client-update";
            XmlElement me;
            // Without a document, a new one is created and the element becomes its root; with a
            // given document, the element is returned unattached and the caller must append it.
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
            // A self-closing tag such as <client-update/> has no children and no end tag, so
            // reading further would consume nodes that belong to the parent.
            if (isEmpty) { OnAfterParse(context); return; }
            bool __read_bypass = false; while (__read_bypass || reader.Read())
            {
                __read_bypass = false;
                // Nested content is consumed by File.ReadFrom or by the hook, so the end element
                // reached here is this element's own closing tag.
                if (reader.NodeType == XmlNodeType.EndElement) break;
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
            if (name == null || name.Length < 1) name = "client-update";
            writer.WriteStartElement(name);
            // Attributes must be written before any child element, which is why this hook runs
            // right after the start tag.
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
            WriteTo(writer, null);
            writer.Close();
            return sb.ToString();
        }

        protected virtual void OnBeforeParse(Hashtable context) { }
        protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }
        /// <summary>
        /// The reader overload must leave the reader past the unread element; ReadFrom depends on
        /// this when it sets __read_bypass.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }
        protected virtual void OnAfterParse(Hashtable context) { }

        protected virtual void OnAppendAttributes(XmlWriter writer) { }
        protected virtual void OnAppendChildNodes(XmlWriter writer) { }
    }
}
