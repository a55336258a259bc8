using System;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.CustomSetting
{
    /// <summary>
    /// The "tool-bar-hide-tool-item" element: string attributes only; an absent attribute leaves its property null.
    /// ReadFrom leaves the reader on this element's end tag (or on the element when it is empty),
    /// as the parents' read loops expect.
    /// </summary>
    [Serializable]
    public abstract class ToolBarHideToolItemBase : IXmlNode
    {
        private IXmlDocument _document;
        private IXmlNode _parent;
        private string _id;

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

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public ToolBarHideToolItemBase()
        {
        }

        public ToolBarHideToolItemBase(IXmlDocument document)
        {
            _document = document;
        }

        public ToolBarHideToolItemBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "id": _id = attr.Value; break;
                }
            }
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
                name = "tool-bar-hide-tool-item";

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

            DomHelper.AddAttribute(element, "id", TypeConvert.ToString(_id));
            return element;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            bool isEmptyElement = reader.IsEmptyElement;
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "id": _id = reader.Value; break;
                }
            }
            if (isEmptyElement)
                return;

            // Content is not used: move to this element's own end tag.
            reader.MoveToElement();
            int depth = reader.Depth;
            while (reader.Read() && !(reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth))
            {
            }
        }

        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            if (name == null || name.Length < 1)
                name = "tool-bar-hide-tool-item";

            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(_id));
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
