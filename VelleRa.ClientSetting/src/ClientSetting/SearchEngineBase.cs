using System;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
    /// <summary>
    /// The "search-engine" element: a list of "search-engine-item" children, kept in SearchEngineItems. Other children and all
    /// attributes are ignored. ReadFrom leaves the reader on this element's end tag (or on the
    /// element itself when it is empty), as the parents' read loops expect.
    /// </summary>
    [Serializable]
    public abstract class SearchEngineBase : IXmlNode
    {
        private IXmlDocument _document;
        private IXmlNode _parent;
        private SearchEngineItemCollection _items = new SearchEngineItemCollection();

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

        public SearchEngineItemCollection SearchEngineItems
        {
            get { return _items; }
        }

        public SearchEngineBase()
        {
        }

        public SearchEngineBase(IXmlDocument document)
        {
            _document = document;
        }

        public SearchEngineBase(IXmlDocument document, IXmlNode parent)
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
                if (child.NodeType == XmlNodeType.Element && child.Name == "search-engine-item")
                {
                    SearchEngineItem item = new SearchEngineItem(_document, this);
                    item.FromXmlNode(child);
                    _items.Add(item);
                }
            }
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
                name = "search-engine";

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

            foreach (SearchEngineItem item in _items)
            {
                element.AppendChild(item.ToXmlNode(doc, "search-engine-item"));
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

                if (reader.Name == "search-engine-item")
                {
                    SearchEngineItem item = new SearchEngineItem(_document, this);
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
                name = "search-engine";

            writer.WriteStartElement(name);
            foreach (SearchEngineItem item in _items)
            {
                item.WriteTo(writer, "search-engine-item");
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
