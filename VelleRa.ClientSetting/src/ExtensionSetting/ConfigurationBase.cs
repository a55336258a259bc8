using System;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ExtensionSetting
{
    /// <summary>
    /// The root "configuration" element of the settings file, with one optional child of each kind
    /// (proxy-setting, url-pake, tools, popup-blocker). A child missing from the file stays null;
    /// the manager's CheckSetting creates it. Unknown children are skipped.
    /// </summary>
    [Serializable]
    public abstract class ConfigurationBase : IXmlDocument, IXmlNode
    {
        private IXmlDocument _document;
        private IXmlNode _parent;
        private ProxySetting _proxySetting;
        private UrlPakes _urlPake;
        private Tools _tools;
        private PopupBlocker _popupBlocker;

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

        public ProxySetting ProxySetting
        {
            get { return _proxySetting; }
            set { _proxySetting = value; }
        }

        public UrlPakes UrlPake
        {
            get { return _urlPake; }
            set { _urlPake = value; }
        }

        public Tools Tools
        {
            get { return _tools; }
            set { _tools = value; }
        }

        public PopupBlocker PopupBlocker
        {
            get { return _popupBlocker; }
            set { _popupBlocker = value; }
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
                    case "proxy-setting":
                        _proxySetting = new ProxySetting(_document, this);
                        _proxySetting.FromXmlNode(child);
                        break;
                    case "url-pake":
                        _urlPake = new UrlPakes(_document, this);
                        _urlPake.FromXmlNode(child);
                        break;
                    case "tools":
                        _tools = new Tools(_document, this);
                        _tools.FromXmlNode(child);
                        break;
                    case "popup-blocker":
                        _popupBlocker = new PopupBlocker(_document, this);
                        _popupBlocker.FromXmlNode(child);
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

            if (_proxySetting != null)
                element.AppendChild(_proxySetting.ToXmlNode(doc, "proxy-setting"));
            if (_urlPake != null)
                element.AppendChild(_urlPake.ToXmlNode(doc, "url-pake"));
            if (_tools != null)
                element.AppendChild(_tools.ToXmlNode(doc, "tools"));
            if (_popupBlocker != null)
                element.AppendChild(_popupBlocker.ToXmlNode(doc, "popup-blocker"));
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
                    case "proxy-setting":
                        _proxySetting = new ProxySetting(_document, this);
                        _proxySetting.ReadFrom(reader);
                        break;
                    case "url-pake":
                        _urlPake = new UrlPakes(_document, this);
                        _urlPake.ReadFrom(reader);
                        break;
                    case "tools":
                        _tools = new Tools(_document, this);
                        _tools.ReadFrom(reader);
                        break;
                    case "popup-blocker":
                        _popupBlocker = new PopupBlocker(_document, this);
                        _popupBlocker.ReadFrom(reader);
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
            if (_proxySetting != null)
                _proxySetting.WriteTo(writer, "proxy-setting");
            if (_urlPake != null)
                _urlPake.WriteTo(writer, "url-pake");
            if (_tools != null)
                _tools.WriteTo(writer, "tools");
            if (_popupBlocker != null)
                _popupBlocker.WriteTo(writer, "popup-blocker");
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
