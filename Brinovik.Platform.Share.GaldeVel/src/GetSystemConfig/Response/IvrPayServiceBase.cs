/*
 * Maps an element named ivr-pay-service by default, with one url attribute, to an object that is
 * both a node and a standalone document, so it can be loaded directly from a stream, file,
 * TextReader or string and turned into an XmlDocument. Each Load overload positions an
 * XmlTextReader on the root element and hands it to ReadFrom. ReadFrom stores url, passes other
 * attributes and every child element to the parse hooks, and finishes with OnAfterParse. Output
 * goes through ToXmlNode, ToXmlDocument, WriteTo or ToString.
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
    public abstract class IvrPayServiceBase : IXmlDocument, IXmlNode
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

        public String Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Created without arguments, the object acts as its own document, so Document is set to
        /// this instance rather than left null.
        /// </summary>
        public IvrPayServiceBase()
        {
            _document = this;
        }

        public IvrPayServiceBase(IXmlDocument document)
        {
            _document = document;
        }

        public IvrPayServiceBase(IXmlDocument document, IXmlNode parent)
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

            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "url":  _url = attr.Value; break;
                    default: OnReadAttribute(attr.Name, attr.Value, context); break;
                }
            }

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
            if (name == null || name.Length < 1) name = "ivr-pay-service";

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

            return node;
        }

        /// <summary>
        /// Passing the new document makes ToXmlNode create the element without attaching it, so
        /// appending it here makes it the root exactly once. The null name selects ivr-pay-service.
        /// </summary>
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

            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "url":  _url = reader.Value; break;
                    default: OnReadAttribute(reader.Name, reader.Value, context); break;
                }
            }

            // A self-closing element has no content or end tag, so parsing ends once the
            // attributes are read.
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            bool needReadOnNodeTypeElement = false;
            while (needReadOnNodeTypeElement || reader.Read())
            {
                needReadOnNodeTypeElement = false;
                // Reaching an end tag closes this element. Text, whitespace and comments fall to
                // the continue, which reads on because the flag was just cleared.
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

            if (name == null || name.Length < 1) name = "ivr-pay-service";
            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(_url));
            OnAppendAttributes(writer);
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The reader is not disposed and the stream stays open, so the caller keeps ownership of
        /// it. Clearing XmlResolver stops external DTDs and entities from being fetched.
        /// MoveToContent skips any declaration, comments and whitespace, so ReadFrom starts on the
        /// root element.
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
            // The file is opened read-only with a 1048576-byte (1 MiB) buffer and lets other
            // readers open it at the same time. The using block closes it even if parsing throws.
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576))
            {
                XmlTextReader reader = new XmlTextReader(stream);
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

        /// <summary>
        /// Wraps the string in a StringReader so the same read path as the other Load overloads
        /// applies; a null string fails in the StringReader constructor.
        /// </summary>
        public virtual void LoadXml(string xml)
        {
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }

        /// <summary>
        /// Produces the element as text under the default name, with no indentation and no XML
        /// declaration. Closing the writer flushes its buffered output into the StringBuilder
        /// before it is read.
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

        /// <summary>
        /// Skip is what lets ReadFrom resume on the following node without another Read. Unlike the
        /// XmlNode overload, which does nothing, this one must consume the child.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }

        protected virtual void OnAfterParse(Hashtable context) { }

        protected virtual void OnAppendAttributes(XmlWriter writer) { }

        protected virtual void OnAppendChildNodes(XmlWriter writer) { }
    }
}
