using System;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.UserStatusManager.Config
{
    /// <summary>
    /// 用户配置文件（UserStatusConfig.date）的根节点：一个 status 子节点（上次登录用户、自动登录用户），
    /// 每个保存的用户一个 user 子节点。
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
            {
                throw new ArgumentNullException("node");
            }

            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case XmlNodeNameBase.Status:
                        _status = new Status(_document, this);
                        _status.FromXmlNode(child);
                        break;
                    case XmlNodeNameBase.User:
                        User user = new User(_document, this);
                        user.FromXmlNode(child);
                        _users.Add(user);
                        break;
                }
            }
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if ((name == null) || (name.Length < 1))
            {
                name = XmlNodeNameBase.Configuration;
            }

            XmlElement node;
            if (doc == null)
            {
                doc = new XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            }
            else
            {
                node = doc.CreateElement(name);
            }

            if (_status != null)
            {
                node.AppendChild(_status.ToXmlNode(doc, XmlNodeNameBase.Status));
            }
            foreach (User user in _users)
            {
                node.AppendChild(user.ToXmlNode(doc, XmlNodeNameBase.User));
            }
            return node;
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
            {
                throw new ArgumentNullException("reader");
            }

            if (reader.IsEmptyElement)
            {
                return;
            }

            bool flag = false;
            while (flag || (reader.Read() == true))
            {
                flag = false;
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
                if (reader.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                switch (reader.Name)
                {
                    case XmlNodeNameBase.Status:
                        _status = new Status(_document, this);
                        _status.ReadFrom(reader);
                        break;
                    case XmlNodeNameBase.User:
                        User user = new User(_document, this);
                        user.ReadFrom(reader);
                        _users.Add(user);
                        break;
                    default:
                        reader.Skip();
                        flag = true;
                        break;
                }
            }
        }

        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if ((name == null) || (name.Length < 1))
            {
                name = XmlNodeNameBase.Configuration;
            }

            writer.WriteStartElement(name);
            if (_status != null)
            {
                _status.WriteTo(writer, XmlNodeNameBase.Status);
            }
            foreach (User user in _users)
            {
                user.WriteTo(writer, XmlNodeNameBase.User);
            }
            writer.WriteEndElement();
        }

        public virtual void Load(Stream stream)
        {
            Load(new XmlTextReader(stream));
        }

        public virtual void Load(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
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

    [Serializable]
    public class Configuration : ConfigurationBase
    {
        public Configuration()
            : base() { }
        public Configuration(IXmlDocument document)
            : base(document) { }
        public Configuration(IXmlDocument document, IXmlNode parent)
            : base(document, parent) { }
    }
}
