using System;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ApplySetting
{
    /// <summary>
    /// The root "configuration" element of the settings file, with one optional child of each kind
    /// (mouse-move-control, short-cut-key, browser-short-cut-key, search-bar, address-bar). A child
    /// missing from the file stays null; the manager's CheckSetting creates it. Unknown children
    /// are skipped.
    /// </summary>
    [Serializable]
    public abstract class ConfigurationBase : IXmlDocument, IXmlNode
    {
        private IXmlDocument _document;
        private IXmlNode _parent;
        private MouseMoveControl _mouseMoveControl;
        private ShortCutKey _shortCutKey;
        private BrowserShortCutKey _browserShortCutKey;
        private SearchBar _searchBar;
        private AddressBar _addressBar;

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

        public MouseMoveControl MouseMoveControl
        {
            get { return _mouseMoveControl; }
            set { _mouseMoveControl = value; }
        }

        public ShortCutKey ShortCutKey
        {
            get { return _shortCutKey; }
            set { _shortCutKey = value; }
        }

        public BrowserShortCutKey BrowserShortCutKey
        {
            get { return _browserShortCutKey; }
            set { _browserShortCutKey = value; }
        }

        public SearchBar SearchBar
        {
            get { return _searchBar; }
            set { _searchBar = value; }
        }

        public AddressBar AddressBar
        {
            get { return _addressBar; }
            set { _addressBar = value; }
        }

        public ConfigurationBase()
        {
            // The root owns itself, so the children created while parsing get a document.
            _document = this;
        }

        public ConfigurationBase(IXmlDocument document)
        {
            _document = document;
        }

        public ConfigurationBase(IXmlDocument document, IXmlNode parent)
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
                switch (child.Name)
                {
                    case "mouse-move-control":
                        _mouseMoveControl = new MouseMoveControl(_document, this);
                        _mouseMoveControl.FromXmlNode(child);
                        break;
                    case "short-cut-key":
                        _shortCutKey = new ShortCutKey(_document, this);
                        _shortCutKey.FromXmlNode(child);
                        break;
                    case "browser-short-cut-key":
                        _browserShortCutKey = new BrowserShortCutKey(_document, this);
                        _browserShortCutKey.FromXmlNode(child);
                        break;
                    case "search-bar":
                        _searchBar = new SearchBar(_document, this);
                        _searchBar.FromXmlNode(child);
                        break;
                    case "address-bar":
                        _addressBar = new AddressBar(_document, this);
                        _addressBar.FromXmlNode(child);
                        break;
                }
            }
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
                name = "configuration";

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

            if (_mouseMoveControl != null)
                element.AppendChild(_mouseMoveControl.ToXmlNode(doc, "mouse-move-control"));
            if (_shortCutKey != null)
                element.AppendChild(_shortCutKey.ToXmlNode(doc, "short-cut-key"));
            if (_browserShortCutKey != null)
                element.AppendChild(_browserShortCutKey.ToXmlNode(doc, "browser-short-cut-key"));
            if (_searchBar != null)
                element.AppendChild(_searchBar.ToXmlNode(doc, "search-bar"));
            if (_addressBar != null)
                element.AppendChild(_addressBar.ToXmlNode(doc, "address-bar"));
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
            if (reader == null)
                throw new ArgumentNullException("reader");

            if (reader.IsEmptyElement)
                return;

            // A child's ReadFrom stops on its own end tag, so the next Read moves past it; an
            // unknown element is skipped whole and examined without another Read.
            bool dontRead = false;
            while (dontRead || reader.Read())
            {
                dontRead = false;
                if (reader.NodeType == XmlNodeType.EndElement)
                    break;
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                switch (reader.Name)
                {
                    case "mouse-move-control":
                        _mouseMoveControl = new MouseMoveControl(_document, this);
                        _mouseMoveControl.ReadFrom(reader);
                        break;
                    case "short-cut-key":
                        _shortCutKey = new ShortCutKey(_document, this);
                        _shortCutKey.ReadFrom(reader);
                        break;
                    case "browser-short-cut-key":
                        _browserShortCutKey = new BrowserShortCutKey(_document, this);
                        _browserShortCutKey.ReadFrom(reader);
                        break;
                    case "search-bar":
                        _searchBar = new SearchBar(_document, this);
                        _searchBar.ReadFrom(reader);
                        break;
                    case "address-bar":
                        _addressBar = new AddressBar(_document, this);
                        _addressBar.ReadFrom(reader);
                        break;
                    default:
                        reader.Skip();
                        dontRead = true;
                        break;
                }
            }
        }

        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            if (name == null || name.Length < 1)
                name = "configuration";

            writer.WriteStartElement(name);
            if (_mouseMoveControl != null)
                _mouseMoveControl.WriteTo(writer, "mouse-move-control");
            if (_shortCutKey != null)
                _shortCutKey.WriteTo(writer, "short-cut-key");
            if (_browserShortCutKey != null)
                _browserShortCutKey.WriteTo(writer, "browser-short-cut-key");
            if (_searchBar != null)
                _searchBar.WriteTo(writer, "search-bar");
            if (_addressBar != null)
                _addressBar.WriteTo(writer, "address-bar");
            writer.WriteEndElement();
        }

        public virtual void Load(Stream stream)
        {
            Load(new XmlTextReader(stream));
        }

        public virtual void Load(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576))
            {
                Load(stream);
            }
        }

        public virtual void Load(TextReader txtReader)
        {
            Load(new XmlTextReader(txtReader));
        }

        public virtual void LoadXml(string xml)
        {
            Load(new XmlTextReader(new StringReader(xml)));
        }

        private void Load(XmlTextReader reader)
        {
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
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
