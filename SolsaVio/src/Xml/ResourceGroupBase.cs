using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
    /// <summary>
    /// The resource group of res.fct: a list of "res" elements, each naming one colour, font,
    /// image or icon.
    /// </summary>
    [Serializable]
    public abstract class ResourceGroupBase : IXmlNode
    {
        private IXmlDocument _document;
        private IXmlNode _parent;
        private ResCollection _ress = new ResCollection();

        public ResourceGroupBase()
        {
        }

        public ResourceGroupBase(IXmlDocument document)
        {
            _document = document;
        }

        public ResourceGroupBase(IXmlDocument document, IXmlNode parent)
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
        /// The "res" children in file order. Parsing appends to it.
        /// </summary>
        public ResCollection Ress
        {
            get { return _ress; }
        }

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name == "res")
                {
                    Res res = new Res(_document, this);
                    res.FromXmlNode(child);
                    _ress.Add(res);
                }
            }
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) { name = "resource-group"; }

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

            foreach (Res res in _ress)
            {
                element.AppendChild(res.ToXmlNode(doc, "res"));
            }
            return element;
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

                if (reader.Name == "res")
                {
                    Res res = new Res(_document, this);
                    res.ReadFrom(reader);
                    _ress.Add(res);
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
            if (name == null || name.Length < 1) { name = "resource-group"; }

            writer.WriteStartElement(name);
            foreach (Res res in _ress)
            {
                res.WriteTo(writer, "res");
            }
            writer.WriteEndElement();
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
