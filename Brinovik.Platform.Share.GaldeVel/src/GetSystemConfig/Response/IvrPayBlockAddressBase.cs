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
    #region IvrPayBlockAddress
    /// <summary>
    /// Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response.IvrPayBlockAddress abstract implementation.
    /// </summary>
    [Serializable()]
    public abstract class IvrPayBlockAddressBase : IXmlNode
    {
        #region Properties

        /// <summary>
        /// Unlike a root type, this node is not its own document; it stays null unless a
        /// constructor or the setter supplies one.
        /// </summary>
        private IXmlDocument _document = null;
        /// <summary>
        /// Holds the owning <see cref="IXmlDocument"/>.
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
        public IvrPayBlockAddressBase() {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        public IvrPayBlockAddressBase(IXmlDocument document)
        {
            _document = document;
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public IvrPayBlockAddressBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }
        #endregion


        #region ReadFrom
        /// <summary>
        /// Reads this node from a <see cref="XmlNode"/>.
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

            foreach(XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "url":
                        _url = attr.Value;
                        break;
                    // Attributes other than url are handed to OnReadAttribute and dropped unless
                    // overridden.
                    default:
                        OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                };
            }


            // With no known children, every child node goes to OnReadChildNode, which ignores it
            // by default.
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
        /// Converts this node to an xml element.
        /// </summary>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
                name = "ivr-pay-block-address";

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

                DomHelper.AddAttribute(_elem, "url", TypeConvert.ToString(_url), null);
            return _elem;
        }

        #endregion

        #region ReadFrom
        /// <summary>
        /// Reads this node from a <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="reader"></param>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // Captured before moving onto attributes, where Name and IsEmptyElement would describe
            // the attribute instead.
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

            // A self-closing element has no children or end tag; returning here keeps the parent's
            // following nodes unread.
            if(isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            bool readChildNode = false;

            // Skip in OnReadChildNode has already advanced the reader, so the next pass examines
            // the current node instead of calling Read() again.
            while (readChildNode || reader.Read())
            {
                readChildNode = false;
                // The first end tag here closes this element; the reader stays on it.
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
        /// Writes this node as an xml element.
        /// </summary>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (name == null || name.Length < 1)
                name = "ivr-pay-block-address";
            writer.WriteStartElement(name);

                XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(_url), null);
                // Attributes from the hook must precede child content, which XmlWriter requires.
                OnAppendAttributes(writer);
                    OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }
        #endregion
        #region ToString
        /// <summary>
        /// Returns the xml text of this instance.
        /// </summary>
        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            StringBuilder builder = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, settings);
            this.WriteTo(writer, null);

            // Closing flushes pending output into the builder before it is read.
            writer.Close();
            return builder.ToString() ;
        }
        #endregion

        #region On...
        /// <summary>
        /// Called by ReadFrom(), FromXmlNode() before this node is parsed.
        /// </summary>
        protected virtual void OnBeforeParse(Hashtable context)
        {
        }

        /// <summary>
        /// Called by ReadFrom(), FromXmlNode() when reading an unknown attribute.
        /// </summary>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        {
        }

        /// <summary>
        /// Called by FromXmlNode() when reading an unknown node.
        /// </summary>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        {
        }


        /// <summary>
        /// Called by ReadFrom() when reading an unknown node.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            // Skips the unknown element with its subtree; ReadFrom relies on the reader stopping
            // on the next node.
            reader.Skip();
        }

        /// <summary>
        /// Called by ReadFrom(), FromXmlNode() after this node is parsed.
        /// </summary>
        protected virtual void OnAfterParse(Hashtable context)
        {
        }


        /// <summary>
        /// Called by WriteTo() to append additional attributes.
        /// </summary>
        protected virtual void OnAppendAttributes(XmlWriter writer)
        {
        }


        /// <summary>
        /// Called by WriteTo() to append additional xml nodes.
        /// </summary>
        protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
        }
        #endregion
    }
    #endregion
}
