using System;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.UserStatusManager.Config
{
    /// <summary>
    /// The root element of the platform users file (UserStatusConfig.date): one "status" child
    /// (last and automatic logon user) and one "user" child per saved user. Unknown children are
    /// skipped.
    /// </summary>
    [Serializable]
    public abstract class ConfigurationBase : IXmlDocument, IXmlNode
    {
        private IXmlDocument _document;
        private IXmlNode _parent;
        private Status _status;
        private UserCollection _users = new UserCollection();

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

        public Status Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public UserCollection Users
        {
            get { return _users; }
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
                    case "status":
                        _status = new Status(_document, this);
                        _status.FromXmlNode(child);
                        break;
                    case "user":
                        User user = new User(_document, this);
                        user.FromXmlNode(child);
                        _users.Add(user);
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

            if (_status != null)
                element.AppendChild(_status.ToXmlNode(doc, "status"));
            foreach (User user in _users)
                element.AppendChild(user.ToXmlNode(doc, "user"));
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
                    case "status":
                        _status = new Status(_document, this);
                        _status.ReadFrom(reader);
                        break;
                    case "user":
                        User user = new User(_document, this);
                        user.ReadFrom(reader);
                        _users.Add(user);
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
            if (_status != null)
                _status.WriteTo(writer, "status");
            foreach (User user in _users)
                user.WriteTo(writer, "user");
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
