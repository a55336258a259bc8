using System;
using System.IO;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
    /// <summary>
    /// Root of the templates file of a theme ("fla-theme-templates"): the "template" element holds
    /// the default element of each control type, the "instance" element the settings of named
    /// controls.
    /// </summary>
    [Serializable]
    public abstract class FlaThemeTemplatesBase : IXmlDocument, IXmlNode
    {
        private IXmlDocument _document;
        private IXmlNode _parent;
        /// <summary>
        /// Single children, as the group of res.fct: a later element replaces an earlier one, and
        /// each stays null when the file has none.
        /// </summary>
        private Template _template;
        private Instance _instance;

        public FlaThemeTemplatesBase()
        {
            // A root object is its own document.
            _document = this;
        }

        public FlaThemeTemplatesBase(IXmlDocument document)
        {
            _document = document;
        }

        public FlaThemeTemplatesBase(IXmlDocument document, IXmlNode parent)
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

        public Template Template
        {
            get { return _template; }
            set { _template = value; }
        }

        public Instance Instance
        {
            get { return _instance; }
            set { _instance = value; }
        }

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case XmlNodeName.Template:
                        _template = new Template(_document, this);
                        _template.FromXmlNode(child);
                        break;
                    case XmlNodeName.Instance:
                        _instance = new Instance(_document, this);
                        _instance.FromXmlNode(child);
                        break;
                }
            }
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) { name = XmlNodeName.FlaThemeTemplates; }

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

            if (_template != null)
            {
                element.AppendChild(_template.ToXmlNode(doc, XmlNodeName.Template));
            }
            if (_instance != null)
            {
                element.AppendChild(_instance.ToXmlNode(doc, XmlNodeName.Instance));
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

                switch (reader.Name)
                {
                    case XmlNodeName.Template:
                        _template = new Template(_document, this);
                        _template.ReadFrom(reader);
                        break;
                    case XmlNodeName.Instance:
                        _instance = new Instance(_document, this);
                        _instance.ReadFrom(reader);
                        break;
                    default:
                        // Skip leaves the reader on the node after the unknown element.
                        reader.Skip();
                        retain = true;
                        break;
                }
            }
        }

        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
            if (name == null || name.Length < 1) { name = XmlNodeName.FlaThemeTemplates; }

            writer.WriteStartElement(name);
            if (_template != null)
            {
                _template.WriteTo(writer, XmlNodeName.Template);
            }
            if (_instance != null)
            {
                _instance.WriteTo(writer, XmlNodeName.Instance);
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
