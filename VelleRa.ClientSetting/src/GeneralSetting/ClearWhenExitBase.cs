using System;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.GeneralSetting
{
    /// <summary>
    /// The "clear-when-exit" element: which records are cleared when the program exits. Six
    /// boolean attributes (record, undo-histroy, cookies, input-web-address, search-histroy,
    /// is-use); an absent attribute leaves its property false. ReadFrom leaves the reader on this
    /// element's end tag (or on the element when it is empty), as the parent's read loop expects.
    /// </summary>
    [Serializable]
    public abstract class ClearWhenExitBase : IXmlNode
    {
        private IXmlDocument _document;
        private IXmlNode _parent;
        private bool _record;
        private bool _undoHistroy;
        private bool _cookies;
        private bool _inputWebAddress;
        private bool _searchHistroy;
        private bool _isUse;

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

        public bool Record
        {
            get { return _record; }
            set { _record = value; }
        }

        public bool UndoHistroy
        {
            get { return _undoHistroy; }
            set { _undoHistroy = value; }
        }

        public bool Cookies
        {
            get { return _cookies; }
            set { _cookies = value; }
        }

        public bool InputWebAddress
        {
            get { return _inputWebAddress; }
            set { _inputWebAddress = value; }
        }

        public bool SearchHistroy
        {
            get { return _searchHistroy; }
            set { _searchHistroy = value; }
        }

        public bool IsUse
        {
            get { return _isUse; }
            set { _isUse = value; }
        }

        public ClearWhenExitBase()
        {
        }

        public ClearWhenExitBase(IXmlDocument document)
        {
            _document = document;
        }

        public ClearWhenExitBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        private void ReadAttribute(string nodeName, string name, string value)
        {
            try
            {
                switch (name)
                {
                    case XmlNodeAttr.Record: _record = bool.Parse(value); break;
                    case XmlNodeAttr.UndoHistroy: _undoHistroy = bool.Parse(value); break;
                    case XmlNodeAttr.Cookies: _cookies = bool.Parse(value); break;
                    case XmlNodeAttr.InputWebAddress: _inputWebAddress = bool.Parse(value); break;
                    case XmlNodeAttr.SearchHistroy: _searchHistroy = bool.Parse(value); break;
                    case XmlNodeAttr.IsUse: _isUse = bool.Parse(value); break;
                }
            }
            catch (Exception ex)
            {
                throw StxdParsingException.CreateInvalidAttribute(nodeName, name, value, ex);
            }
        }

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            foreach (XmlAttribute attr in node.Attributes)
            {
                ReadAttribute(node.Name, attr.Name, attr.Value);
            }
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
                name = "clear-when-exit";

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

            DomHelper.AddAttribute(element, XmlNodeAttr.Record, TypeConvert.ToString(_record));
            DomHelper.AddAttribute(element, XmlNodeAttr.UndoHistroy, TypeConvert.ToString(_undoHistroy));
            DomHelper.AddAttribute(element, XmlNodeAttr.Cookies, TypeConvert.ToString(_cookies));
            DomHelper.AddAttribute(element, XmlNodeAttr.InputWebAddress, TypeConvert.ToString(_inputWebAddress));
            DomHelper.AddAttribute(element, XmlNodeAttr.SearchHistroy, TypeConvert.ToString(_searchHistroy));
            DomHelper.AddAttribute(element, XmlNodeAttr.IsUse, TypeConvert.ToString(_isUse));
            return element;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;
            while (reader.MoveToNextAttribute())
            {
                ReadAttribute(nodeName, reader.Name, reader.Value);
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
                name = "clear-when-exit";

            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, XmlNodeAttr.Record, TypeConvert.ToString(_record));
            XmlWriterHelper.AddAttribute(writer, XmlNodeAttr.UndoHistroy, TypeConvert.ToString(_undoHistroy));
            XmlWriterHelper.AddAttribute(writer, XmlNodeAttr.Cookies, TypeConvert.ToString(_cookies));
            XmlWriterHelper.AddAttribute(writer, XmlNodeAttr.InputWebAddress, TypeConvert.ToString(_inputWebAddress));
            XmlWriterHelper.AddAttribute(writer, XmlNodeAttr.SearchHistroy, TypeConvert.ToString(_searchHistroy));
            XmlWriterHelper.AddAttribute(writer, XmlNodeAttr.IsUse, TypeConvert.ToString(_isUse));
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
