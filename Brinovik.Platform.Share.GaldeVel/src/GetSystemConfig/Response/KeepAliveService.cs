/*
 * Maps a keep-alive-service element carrying url and interval to an object that can also serve as
 * its own document and be loaded from a stream, file, TextReader or string. Both attributes are
 * required: FromXmlNode and ReadFrom note which of the two they saw. They throw
 * StxdParsingException, naming the element and the first missing attribute, before any child is
 * read. Both values are kept as strings exactly as read, and KeepAliveService is the concrete type
 * with the same constructors.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    [Serializable]
    public abstract class KeepAliveServiceBase : IXmlDocument, IXmlNode
    {
        #region IXmlNode Members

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

        #endregion

        private IXmlDocument _document = null;
        private IXmlNode _parent = null;
        private String _url = null;
        /// <summary>
        /// Interval is stored as the raw attribute text; nothing here parses it as a number or
        /// checks its range.
        /// </summary>
        private String _interval = null;

        public String Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public String Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        /// <summary>
        /// With no arguments the object is its own document; the other constructors take the
        /// document, and optionally the parent, from the caller.
        /// </summary>
        public KeepAliveServiceBase()
        {
            _document = this;
        }

        public KeepAliveServiceBase(IXmlDocument document)
        {
            _document = document;
        }

        public KeepAliveServiceBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");

            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);

            // Each flag is set when its attribute is seen, so presence is tracked apart from
            // value: url="" counts as present and stores an empty string.
            bool isUrlCatched = false;
            bool isIntervalCatched = false;
            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "url":  _url = attr.Value;  isUrlCatched = true; break;
                    case "interval":  _interval = attr.Value;  isIntervalCatched = true; break;
                    default: OnReadAttribute(attr.Name, attr.Value, context); break;
                }
            }
            // The url check runs first, so an element missing both attributes reports url. When
            // only interval is missing, _url has already been overwritten with the new value
            // before the throw, and OnReadAttribute has already run for the other attributes.
            if (!isUrlCatched) throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "url");
            if (!isIntervalCatched) throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "interval");

            foreach (XmlNode childNode in node.ChildNodes)
            {
                switch (childNode.Name)
                {
                    default: OnReadChildNode(childNode, context); break;
                }
            }

            OnAfterParse(context);
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, String name)
        {
            if (name == null || name.Length < 1) name = "keep-alive-service";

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

            DomHelper.AddAttribute(node, "url", TypeConvert.ToString(_url));
            DomHelper.AddAttribute(node, "interval", TypeConvert.ToString(_interval));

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
            if (reader == null) throw new System.ArgumentNullException("reader");

            bool isEmptyElement = reader.IsEmptyElement;
            string rootName = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = rootName;
            OnBeforeParse(context);

            bool isUrlCatched = false;
            bool isIntervalCatched = false;
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "url":  _url = reader.Value;  isUrlCatched = true; break;
                    case "interval":  _interval = reader.Value;  isIntervalCatched = true; break;
                    default: OnReadAttribute(reader.Name, reader.Value, context); break;
                }
            }
            // rootName is used because the reader is now on an attribute, and reader.Name would
            // put that attribute's name in the message.
            if (!isUrlCatched) throw StxdParsingException.CreateAbsenceOfAttribute(rootName, "url");
            if (!isIntervalCatched) throw StxdParsingException.CreateAbsenceOfAttribute(rootName, "interval");

            // The required-attribute checks come before this return, so even a self-closing
            // keep-alive-service element with no attributes throws instead of completing.
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            bool needReadOnNodeTypeElement = false;
            // Children are handed to the hooks only after the checks pass. The flag keeps the node
            // that OnReadChildNode stops on from being passed over by an extra Read.
            while (needReadOnNodeTypeElement || reader.Read())
            {
                needReadOnNodeTypeElement = false;
                if (reader.NodeType == XmlNodeType.EndElement) { break; }
                else if (reader.NodeType != XmlNodeType.Element) continue;

                switch (reader.Name)
                {
                    default: OnReadChildNode(reader, context); break;
                }
                needReadOnNodeTypeElement = true;
            }

            OnAfterParse(context);
        }

        public virtual void WriteTo(XmlWriter writer, String name)
        {
            if (writer == null) throw new System.ArgumentNullException("writer");

            if (name == null || name.Length < 1) name = "keep-alive-service";
            writer.WriteStartElement(name);
            // Emits url and interval before OnAppendAttributes, since attributes must be written
            // before any child content that OnAppendChildNodes adds.
            XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(_url));
            XmlWriterHelper.AddAttribute(writer, "interval", TypeConvert.ToString(_interval));
            OnAppendAttributes(writer);
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// MoveToContent puts the reader on the root element, which ReadFrom expects for its
        /// IsEmptyElement and attribute reads. With XmlResolver cleared, no external DTD or entity
        /// is fetched.
        /// </summary>
        public virtual void Load(Stream stream)
        {
            XmlTextReader reader = new XmlTextReader(stream);
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }

        public virtual void Load(string fileName)
        {
            // The using block closes the file even when a missing attribute makes ReadFrom throw.
            using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576))
            {
                XmlTextReader reader = new XmlTextReader(fileStream);
                reader.XmlResolver = null;
                reader.MoveToContent();
                ReadFrom(reader);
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
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }

        /// <summary>
        /// Serialises through WriteTo with the default name into an unindented string without a
        /// declaration. The writer is closed so all output is in the StringBuilder.
        /// </summary>
        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            StringBuilder stringBuilder = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(stringBuilder, settings);
            WriteTo(writer, null);
            writer.Close();
            return stringBuilder.ToString();
        }

        protected virtual void OnBeforeParse(Hashtable context) { }

        protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }

        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }

        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }

        protected virtual void OnAfterParse(Hashtable context) { }

        protected virtual void OnAppendAttributes(XmlWriter writer) { }

        protected virtual void OnAppendChildNodes(XmlWriter writer) { }
    }

    /// <summary>
    /// Concrete form of KeepAliveServiceBase with no added members. Its parameterless constructor
    /// runs the base one, so a new instance is its own document.
    /// </summary>
    [Serializable]
    public class KeepAliveService  : KeepAliveServiceBase
    {
        public KeepAliveService() {}

        public KeepAliveService(IXmlDocument document)
            : base(document)
        {
        }

        public KeepAliveService(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        {
        }
    }
}
