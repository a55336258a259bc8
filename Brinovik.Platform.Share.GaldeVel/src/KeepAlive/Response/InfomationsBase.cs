/*
 * Maps an infomations XML element to an object holding up to three child nodes (side-window-infos,
 * status-bar-infos, icon-tray-infos) and back again. Reading goes through FromXmlNode for a DOM
 * node or ReadFrom for a forward-only XmlReader. Both create each known child with this instance's
 * document and itself as parent, then let that child parse its own subtree. Writing goes through
 * ToXmlNode or WriteTo, which emit only non-null children in a fixed order. The protected On...
 * hooks let subclasses handle attributes and unknown children, sharing a per-parse Hashtable
 * context.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Text;

using Kumaraji;
using Kumaraji.Xml;
using Kumaraji.Xml.Linq;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
    #region Infomations
    /// <summary>
    /// Represents the <c>infomations</c> node.
    /// </summary>
    [Serializable()]
    public abstract class InfomationsBase : IXmlNode
    {
        #region Instance
        // Constructor
        public InfomationsBase()
        {
        }
        // Constructor
        public InfomationsBase(IXmlDocument document)
        {
            // This document is handed on to every child created during parsing; Parent stays null
            // with this constructor.
            _document = document;
        }
        // Constructor
        public InfomationsBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }
        #endregion


        #region FromXmlNode
        /// <summary>
        /// Deserializes the instance from a given <see cref="XmlNode"/>.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            Hashtable context = new Hashtable();
            // Each parse builds a fresh context, so hook state never carries from one parse to the
            // next. Hooks find the element name under the "_NodeName" key.
            context["_NodeName"] = node.Name;
            
            OnBeforeParse(context);

            // No attribute is mapped to a field here; every attribute goes to OnReadAttribute,
            // which ignores it by default.
            foreach(XmlAttribute attr in node.Attributes)
            {
                OnReadAttribute(attr.Name, attr.Value, context);
            }


            foreach(XmlNode childNode in node.ChildNodes)
            {
                switch (childNode.Name)
                {
		            // If a known child element appears twice, the later one replaces the earlier
		            // instance. Text, whitespace and any other named nodes fall through to
		            // OnReadChildNode.
		            case "side-window-infos":
                        {
                            // The child gets the same document and this node as its parent, so the
                            // built tree keeps back references upward.
                            _sideWindowInfos = new SideWindowInfos(_document, this);
                            _sideWindowInfos.FromXmlNode(childNode);
                            break;
                        }
		            case "status-bar-infos":
                        {
                            _statusBarInfos = new StatusBarInfos(_document, this);
                            _statusBarInfos.FromXmlNode(childNode);
                            break;
                        }
		            case "icon-tray-infos":
                        {
                            _iconTrayInfos = new IconTrayInfos(_document, this);
                            _iconTrayInfos.FromXmlNode(childNode);
                            break;
                        }
                    default:
                        OnReadChildNode(childNode, context);
                        break;
                };
            }

            OnAfterParse(context);
        }
        #endregion

        #region ToXmlNodes
        /// <summary>
        /// Serializes this instance as an xml element.
        /// </summary>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
                name = "infomations";

            XmlElement _elem;
            // With a null doc, a new document is created and the element becomes its root.
            // Otherwise the element is only created, and the caller must append it where it
            // belongs.
            if (doc == null)
            {
                doc = new XmlDocument();
                _elem = doc.CreateElement(name);
                doc.AppendChild(_elem);
            }
            else
                _elem = doc.CreateElement(name);

                // Null children are omitted, so an instance with no children serializes as an
                // empty element. Output order is fixed whatever the input order was.
                if (_sideWindowInfos != null)
                    _elem.AppendChild(_sideWindowInfos.ToXmlNode(doc, "side-window-infos"));
                if (_statusBarInfos != null)
                    _elem.AppendChild(_statusBarInfos.ToXmlNode(doc, "status-bar-infos"));
                if (_iconTrayInfos != null)
                    _elem.AppendChild(_iconTrayInfos.ToXmlNode(doc, "icon-tray-infos"));
            return _elem;
        }

        #endregion



        #region ParseElement
        /// <summary>
        /// Deserializes the instance from a given <see cref="XmlReader"/>
        /// </summary>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // IsEmptyElement and Name must be captured before MoveToNextAttribute runs. Once the
            // reader sits on an attribute, these properties describe that attribute instead of the
            // element.
            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            
            OnBeforeParse(context);

            while(reader.MoveToNextAttribute())
            {
                OnReadAttribute(reader.Name, reader.Value, context);
            }

            // An element like <infomations/> has no end tag. Reading on from here would consume
            // sibling content, so parsing stops after the after-parse hook.
            if(isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            bool readChildNode = false;

            // readChildNode is set after OnReadChildNode because its default Skip already leaves
            // the reader on the next node. Calling Read again would then skip that node. A known
            // child's ReadFrom stops on its own end tag (or on the element itself when it is
            // empty), so Read is still needed after it.
            while (readChildNode || reader.Read())
            {
                readChildNode = false;
                // Nested elements are consumed either by a child's ReadFrom or by Skip. Any
                // EndElement met at this level is therefore this element's own closing tag, and
                // the reader is left on it.
                if (reader.NodeType == XmlNodeType.EndElement )
                {
                    // </Nodename>
                    break;
                }
                // Text, comments and whitespace between children are ignored.
                if (reader.NodeType != XmlNodeType.Element)
                    continue;


                switch (reader.Name)
                {
		            case "side-window-infos":
                        {
                            _sideWindowInfos = new SideWindowInfos(_document, this);
                            _sideWindowInfos.ReadFrom(reader);
                            break;
                        }
		            case "status-bar-infos":
                        {
                            _statusBarInfos = new StatusBarInfos(_document, this);
                            _statusBarInfos.ReadFrom(reader);
                            break;
                        }
		            case "icon-tray-infos":
                        {
                            _iconTrayInfos = new IconTrayInfos(_document, this);
                            _iconTrayInfos.ReadFrom(reader);
                            break;
                        }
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
        /// Serializes this instance as an xml element.
        /// </summary>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (name == null || name.Length < 1)
                name = "infomations";
            writer.WriteStartElement(name);

                // The attributes hook must run before any child element is written, because
                // XmlWriter cannot add attributes once element content has started.
                OnAppendAttributes(writer);
                if (_sideWindowInfos != null)
                    _sideWindowInfos.WriteTo(writer, "side-window-infos");
                if (_statusBarInfos != null)
                    _statusBarInfos.WriteTo(writer, "status-bar-infos");
                if (_iconTrayInfos != null)
                    _iconTrayInfos.WriteTo(writer, "icon-tray-infos");
                OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns document of this instance.
        /// </summary>
        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            StringBuilder builder = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, settings);
            // The default name "infomations" is used, with no indentation and no XML declaration.
            // An instance with no children yields a single self-closing infomations element.
            this.WriteTo(writer, null);
            // Close flushes pending output into the builder. Reading the builder before this point
            // can give incomplete text.
            writer.Close();
            return builder.ToString() ;
        }
        #endregion

        #region Properties
        private IXmlDocument _document = null;
        /// <summary>
        /// Holds node instances of the owning <see cref="IXmlDocument"/> and all descendent nodes.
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

        /// <summary>
        /// A null value means the element was absent in the input or was never set, and it is then
        /// left out on output.
        /// </summary>
        private SideWindowInfos _sideWindowInfos;
        public SideWindowInfos SideWindowInfos
        {
            get { return _sideWindowInfos; }
            set { _sideWindowInfos = value; }
        }

        private StatusBarInfos _statusBarInfos;
        public StatusBarInfos StatusBarInfos
        {
            get { return _statusBarInfos; }
            set { _statusBarInfos = value; }
        }

        private IconTrayInfos _iconTrayInfos;
        public IconTrayInfos IconTrayInfos
        {
            get { return _iconTrayInfos; }
            set { _iconTrayInfos = value; }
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
            // Skip moves past the whole unknown element, descendants included, and leaves the
            // reader on the following node. ReadFrom relies on this position when it sets
            // readChildNode.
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
