using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Text;
using Kumaraji;
using Kumaraji.Xml;
using Kumaraji.Xml.Linq;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Request
{
    #region Client
    /// <summary>
    /// Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Request.Client abstract implementation.
    /// </summary>
    [Serializable()]
    public abstract class ClientBase : IXmlNode
    {
        #region Properties

        /// <summary>
        /// Left null by the parameterless constructor; this type is not an IXmlDocument itself.
        /// </summary>
        private IXmlDocument _document = null;
        /// <summary>
        /// Holds <see cref="Client"/> instances of the owning <see cref="IXmlDocument"/> and all descendent nodes.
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

        private string _editionType = null;
        /// <summary>
        /// Represents the <c>edition-type</c> attribute.
        /// </summary>
        public string EditionType
        {
            get { return _editionType; }
            set { _editionType = value; }
        }

        private string _version = null;
        /// <summary>
        /// Represents the <c>version</c> attribute.
        /// </summary>
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        private string _region = null;
        /// <summary>
        /// Represents the <c>region</c> attribute.
        /// </summary>
        public string Region
        {
            get { return _region; }
            set { _region = value; }
        }

        private string _endpointId = null;
        /// <summary>
        /// Represents the <c>endpoint-id</c> attribute.
        /// </summary>
        public string EndpointId
        {
            get { return _endpointId; }
            set { _endpointId = value; }
        }



        #endregion

        #region Instance
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public ClientBase() {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        public ClientBase(IXmlDocument document)
        {
            _document = document;
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public ClientBase(IXmlDocument document, IXmlNode parent)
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

            // A fresh context per parse carries the element name as read to every hook.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            
            OnBeforeParse(context);

            // Fields are not reset first, so an attribute absent from the input keeps the value
            // already held by this instance.
            foreach(XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "edition-type":
                        _editionType = attr.Value;
                        break;
                    case "version":
                        _version = attr.Value;
                        break;
                    case "region":
                        _region = attr.Value;
                        break;
                    case "endpoint-id":
                        _endpointId = attr.Value;
                        break;
                    // Only edition-type, version, region and endpoint-id are stored; any other
                    // attribute goes to OnReadAttribute. Well-formed XML cannot repeat an
                    // attribute, so each field is set at most once.
                    default:
                        OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                };
            }


            // No child element is known here, so every child node goes to OnReadChildNode, which
            // ignores it by default.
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
            if (name == null || name.Length < 1)
                name = "client";

            XmlElement _elem;
            // With no document the element becomes the root of a new one; otherwise it is returned
            // unattached for the caller to append.
            if (doc == null)
            {
                doc = new XmlDocument();
                _elem = doc.CreateElement(name);
                doc.AppendChild(_elem);
            }
            else
                _elem = doc.CreateElement(name);

                // Attributes are written in a fixed order: edition-type, version, region,
                // endpoint-id.
                DomHelper.AddAttribute(_elem, "edition-type", TypeConvert.ToString(_editionType), null);
                DomHelper.AddAttribute(_elem, "version", TypeConvert.ToString(_version), null);
                DomHelper.AddAttribute(_elem, "region", TypeConvert.ToString(_region), null);
                DomHelper.AddAttribute(_elem, "endpoint-id", TypeConvert.ToString(_endpointId), null);
            return _elem;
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

            // Captured before the attribute loop, because on an attribute Name and IsEmptyElement
            // describe that attribute.
            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            
            OnBeforeParse(context);

            while(reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "edition-type":
                        _editionType = reader.Value;
                        break;
                    case "version":
                        _version = reader.Value;
                        break;
                    case "region":
                        _region = reader.Value;
                        break;
                    case "endpoint-id":
                        _endpointId = reader.Value;
                        break;
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                };
            }

            // A self-closing element has no end tag; reading further would consume the parent's
            // following nodes.
            if(isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            bool readChildNode = false;

            // The flag stops a second Read() after OnReadChildNode, which has already moved the
            // reader past the child.
            while (readChildNode || reader.Read())
            {
                readChildNode = false;
                // Children are consumed whole, so this end tag is this element's own; the reader
                // is left on it.
                if (reader.NodeType == XmlNodeType.EndElement )
                {
                    // </Nodename>
                    break;
                }
                if (reader.NodeType != XmlNodeType.Element)
                    continue;


                switch (reader.Name)
                {
                    default:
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
                name = "client";
            writer.WriteStartElement(name);

                XmlWriterHelper.AddAttribute(writer, "edition-type", TypeConvert.ToString(_editionType), null);
                XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);
                XmlWriterHelper.AddAttribute(writer, "region", TypeConvert.ToString(_region), null);
                XmlWriterHelper.AddAttribute(writer, "endpoint-id", TypeConvert.ToString(_endpointId), null);
                // Hook attributes are written before any child content, as XmlWriter requires.
                OnAppendAttributes(writer);
                    OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }
        #endregion
        #region Load & LoadXml
        /// <summary>
        /// Returns Xml document of this instance.
        /// </summary>
        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            StringBuilder builder = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, settings);
            this.WriteTo(writer, null);

            // Close flushes the writer so the builder holds the complete text.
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
            // Skips the unknown element and its subtree, leaving the reader on the next node as
            // ReadFrom expects.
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
