using System;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ApplySetting
{
    /// <summary>
    /// The "browser-short-cut-key" element: a list of "browser-key" children, kept in BrowserKeys. Other children and all
    /// attributes are ignored. ReadFrom leaves the reader on this element's end tag (or on the
    /// element itself when it is empty), as the parents' read loops expect.
    /// </summary>
    [Serializable]
    public abstract class BrowserShortCutKeyBase : IXmlNode
    {
        private IXmlDocument _document;
        private IXmlNode _parent;
        private BrowserKeyCollection _items = new BrowserKeyCollection();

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

        public BrowserKeyCollection BrowserKeys
        {
            get { return _items; }
        }

        public BrowserShortCutKeyBase()
        {
        }

        public BrowserShortCutKeyBase(IXmlDocument document)
        {
            _document = document;
        }

        public BrowserShortCutKeyBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element && child.Name == "browser-key")
                {
                    BrowserKey item = new BrowserKey(_document, this);
                    item.FromXmlNode(child);
                    _items.Add(item);
                }
            }
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
                name = "browser-short-cut-key";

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

            foreach (BrowserKey item in _items)
            {
                element.AppendChild(item.ToXmlNode(doc, "browser-key"));
            }
            return element;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            if (reader.IsEmptyElement)
                return;

            // A child's ReadFrom stops on its own end tag, so the next Read moves past it; any
            // other element is skipped whole and examined without another Read.
            bool dontRead = false;
            while (dontRead || reader.Read())
            {
                dontRead = false;
                if (reader.NodeType == XmlNodeType.EndElement)
                    break;
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                if (reader.Name == "browser-key")
                {
                    BrowserKey item = new BrowserKey(_document, this);
                    item.ReadFrom(reader);
                    _items.Add(item);
                }
                else
                {
                    reader.Skip();
                    dontRead = true;
                }
            }
        }

        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            if (name == null || name.Length < 1)
                name = "browser-short-cut-key";

            writer.WriteStartElement(name);
            foreach (BrowserKey item in _items)
            {
                item.WriteTo(writer, "browser-key");
            }
            writer.WriteEndElement();
        }

        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            StringBuilder builder = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, settings);
            WriteTo(writer, null);
            writer.Close();
            return builder.ToString();
        }
    }
}
