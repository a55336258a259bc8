using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Text;
using Kumaraji;
using Kumaraji.Xml;
using Kumaraji.Xml.Linq;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    #region PayUrlAcquireService
    /// <summary>
    /// Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response.PayUrlAcquireService abstract implementation.
    /// </summary>
    [Serializable()]
    public abstract class PayUrlAcquireServiceBase : IXmlDocument, IXmlNode
    {
        #region Properties

        private IXmlDocument _document = null;
        /// <summary>
        /// Holds <see cref="PayUrlAcquireService"/> instances of the owning <see cref="IXmlDocument"/> and all descendent nodes.
        /// </summary>
        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        private IXmlNode _parent = null;
        /// <summary>
        /// Holds parent node.
        /// </summary>
        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        private string _url = null;
        /// <summary>
        /// Represents the <c>url</c> attribute.
        /// </summary>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }



        #endregion

        #region Instance

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public PayUrlAcquireServiceBase() {
            // This type is also an IXmlDocument, so when created alone it acts as its own owning
            // document; the other constructors take the owner from the caller instead.
            _document = this;
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        public PayUrlAcquireServiceBase(IXmlDocument document)
        {
            _document = document;
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public PayUrlAcquireServiceBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }
        #endregion


        #region ReadFrom
        /// <summary>
        /// Reads document from a <see cref="XmlNode"/>.
        /// </summary>
        /// <param name="node"></param>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            // The context lives for one parse only and is handed to every hook; "_NodeName"
            // records the element name as read, which may differ from the default element name.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            
            OnBeforeParse(context);

            foreach(XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "url":
                        _url = attr.Value;
                        break;
                    // Attributes other than url are not stored here; they reach OnReadAttribute,
                    // which ignores them unless a subclass overrides it.
                    default:
                        OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                };
            }


            // No child element is known to this type, so every child node, text and whitespace
            // included, goes to OnReadChildNode.
            foreach(XmlNode childNode in node.ChildNodes)
            {
                switch (childNode.Name)
                {
                    default:
                        OnReadChildNode(childNode, context);
                        break;
                };
            }

            OnAfterParse(context);
        }
        #endregion

        #region ToXmlNode
        /// <summary>
        /// Converts this document to a serie of xml nodes.
        /// </summary>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to the schema element name; WriteTo applies the same
            // rule.
            if (name == null || name.Length < 1)
                name = "pay-url-acquire-service";

            XmlElement _elem;
            // Only when no document is given is the new element appended as a root; with a
            // caller's document the element is returned unattached and the caller must place it.
            if (doc == null)
            {
                doc = new XmlDocument();
                _elem = doc.CreateElement(name);
                doc.AppendChild(_elem);
            }
            else
                _elem = doc.CreateElement(name);

                DomHelper.AddAttribute(_elem, "url", TypeConvert.ToString(_url), null);
            return _elem;
        }

        /// <summary>
        /// Converts this document to an xml document.
        /// </summary>
        public virtual XmlDocument ToXmlDocument()
        {
            XmlDocument doc = new XmlDocument();
            // Passing a document means ToXmlNode does not attach the element, so it is appended
            // here as the root.
            doc.AppendChild(this.ToXmlNode(doc, null));
            return doc;
        }

        #endregion

        #region ReadFrom
        /// <summary>
        /// Reads document from a <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="reader"></param>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // IsEmptyElement and Name are captured before the attribute loop, because once the
            // reader sits on an attribute both describe the attribute, not this element.
            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            
            OnBeforeParse(context);

            while(reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "url":
                        _url = reader.Value;
                        break;
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                };
            }

            // A self-closing element has no end tag to wait for; reading on would consume nodes
            // that belong to the parent.
            if(isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            bool readChildNode = false;

            // After OnReadChildNode the reader already stands on the node that follows the child,
            // so the flag skips one Read() call; otherwise that sibling or the closing tag would
            // be passed over.
            while (readChildNode || reader.Read())
            {
                readChildNode = false;
                // Children are consumed whole, so the first end tag met here is this element's
                // own; the reader is left on it for the caller.
                if (reader.NodeType == XmlNodeType.EndElement )
                {
                    // </Nodename>
                    break;
                }
                // Text, whitespace and comments between children are ignored.
                if (reader.NodeType != XmlNodeType.Element)
                    continue;


                switch (reader.Name)
                {
                    default:
                        // Any override must leave the reader just past the child, as Skip() does.
                        OnReadChildNode(reader, context);
                        readChildNode = true;
                        break;
                };
            }
            OnAfterParse(context);
        }

        #endregion

        #region WriteTo
        /// <summary>
        /// Writes the this document as an xml node.
        /// </summary>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (name == null || name.Length < 1)
                name = "pay-url-acquire-service";
            writer.WriteStartElement(name);

                XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(_url), null);
                // Hook attributes must come before any child content, since XmlWriter does not
                // accept an attribute once content has been written.
                OnAppendAttributes(writer);
                    OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Deserializes this instance of <see cref="PayUrlAcquireService"/>
        /// from the specified <see cref="Stream"/>.
        /// </summary>
        /// <param name="stream"></param>
        public virtual void Load(Stream stream)
        {
            // Without a resolver no external DTD or entity is fetched; MoveToContent moves past
            // the declaration, whitespace and comments so ReadFrom starts on the root element.
            XmlTextReader reader = new XmlTextReader(stream);
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
        }
        /// <summary>
        /// Deserializes this instance of <see cref="PayUrlAcquireService"/>
        /// from the specified file.
        /// </summary>
        /// <param name="fileName"></param>
        public virtual void Load(string fileName)
        {
            // The file is opened read-only with FileShare.Read, so other readers may open it at
            // the same time; the buffer is 1048576 bytes, i.e. 1 MiB.
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576))
            {
                XmlTextReader reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                reader.MoveToContent();
                this.ReadFrom(reader);
            }
        }
        #endregion

        #region Load & LoadXml
        /// <summary>
        /// Deserializes this instance of <see cref="PayUrlAcquireService"/>
        /// from the specified <see cref="TextReader"/>.
        /// </summary>
        /// <param name="txtReader"></param>
        public virtual void Load(TextReader txtReader)
        {
            XmlTextReader reader = new XmlTextReader(txtReader);
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }

        /// <summary>
        /// Deserializes this instance from the specified xml string.
        /// </summary>
        /// <param name="xml"></param>
        public virtual void LoadXml(string xml)
        {
            TextReader reader = new StringReader(xml);
            XmlTextReader txtReader = new XmlTextReader(reader);
            txtReader.XmlResolver = null;
            txtReader.MoveToContent();
            ReadFrom(txtReader);
        }
        /// <summary>
        /// Returns Xml document of this instance.
        /// </summary>
        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            // Output has no indentation and no XML declaration, so the string is the bare element.
            settings.OmitXmlDeclaration = true;

            StringBuilder builder = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, settings);
            this.WriteTo(writer, null);

            // Close flushes the writer; reading the builder before that can return incomplete
            // text.
            writer.Close();
            return builder.ToString() ;
        }
        #endregion

        #region On...
        /// <summary>
        /// Called by ReadFrom(), ReadElement(), FromXmlNode() before actually parse this node.
        /// </summary>
        protected virtual void OnBeforeParse(Hashtable context)
        {
        }

        /// <summary>
        /// Called by ReadFrom(), ReadElement(), FromXmlNode() when reading an unknown node.
        /// </summary>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        {
        }

        /// <summary>
        /// Called by ReadFrom(), ReadElement(), FromXmlNode() when reading an unknown node.
        /// </summary>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        {
        }


        /// <summary>
        /// Called by ReadFrom(), ReadElement(), FromXmlNode() when reading an unknown node.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            // Skip moves past the whole unknown element with its descendants and stops on the next
            // node; ReadFrom depends on that position.
            reader.Skip();
        }

        /// <summary>
        /// Called by ReadFrom(), ReadElement(), FromXmlNode() after parsed finished this node.
        /// </summary>
        protected virtual void OnAfterParse(Hashtable context)
        {
        }


        /// <summary>
        /// Called by WriteTo() just before appends additional xml nodes.
        /// </summary>
        protected virtual void OnAppendAttributes(XmlWriter writer)
        {
        }


        /// <summary>
        /// Called by WriteTo() just before appends additional xml nodes.
        /// </summary>
        protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
        }
        #endregion
    }
    #endregion
}
