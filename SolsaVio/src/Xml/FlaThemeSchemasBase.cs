using System;
using System.IO;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
    /// <summary>
    /// Root of the schemas file of a theme ("fla-theme-schemas"): one "schema" element per colour
    /// scheme, each mapping view ids to resource ids.
    /// </summary>
    [Serializable]
    public abstract class FlaThemeSchemasBase : IXmlDocument, IXmlNode
    {
        private IXmlDocument _document;
        private IXmlNode _parent;
        private ThemeSchemaCollection _schemas = new ThemeSchemaCollection();

        public FlaThemeSchemasBase()
        {
            // A root object is its own document.
            _document = this;
        }

        public FlaThemeSchemasBase(IXmlDocument document)
        {
            _document = document;
        }

        public FlaThemeSchemasBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// The "schema" children in file order. Parsing appends to it.
        /// </summary>
        public ThemeSchemaCollection Schemas
        {
            get { return _schemas; }
        }

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name == XmlNodeName.Schema)
                {
                    ThemeSchema schema = new ThemeSchema(_document, this);
                    schema.FromXmlNode(child);
                    _schemas.Add(schema);
                }
            }
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) { name = XmlNodeName.FlaThemeSchemas; }

            XmlElement element;
            if (doc == null)
            {
                doc = new XmlDocument();
                element = doc.CreateElement(name);
                doc.AppendChild(element);
            }
            else
            {
                element = doc.CreateElement(name);
            }

            foreach (ThemeSchema schema in _schemas)
            {
                element.AppendChild(schema.ToXmlNode(doc, XmlNodeName.Schema));
            }
            return element;
        }

        public virtual XmlDocument ToXmlDocument()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(ToXmlNode(doc, null));
            return doc;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            // An empty element has no end tag, so reading on would consume the next sibling.
            if (reader.IsEmptyElement) { return; }

            bool retain = false;
            while (retain || reader.Read())
            {
                retain = false;
                if (reader.NodeType == XmlNodeType.EndElement) { break; }
                if (reader.NodeType != XmlNodeType.Element) { continue; }

                if (reader.Name == XmlNodeName.Schema)
                {
                    ThemeSchema schema = new ThemeSchema(_document, this);
                    schema.ReadFrom(reader);
                    _schemas.Add(schema);
                }
                else
                {
                    // Skip leaves the reader on the node after the unknown element.
                    reader.Skip();
                    retain = true;
                }
            }
        }

        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
            if (name == null || name.Length < 1) { name = XmlNodeName.FlaThemeSchemas; }

            writer.WriteStartElement(name);
            foreach (ThemeSchema schema in _schemas)
            {
                schema.WriteTo(writer, XmlNodeName.Schema);
            }
            writer.WriteEndElement();
        }

        public virtual void Load(Stream stream)
        {
            XmlTextReader reader = new XmlTextReader(stream);
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }

        public virtual void Load(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Load(fs);
            }
        }

        public virtual void Load(TextReader txtReader)
        {
            XmlTextReader reader = new XmlTextReader(txtReader);
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }

        public virtual void LoadXml(string xml)
        {
            Load(new StringReader(xml));
        }

        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            XmlWriter writer = XmlWriter.Create(sb, settings);
            WriteTo(writer, null);
            writer.Close();
            return sb.ToString();
        }
    }
}
