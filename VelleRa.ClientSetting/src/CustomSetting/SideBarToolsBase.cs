using System;
using System.Collections;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.CustomSetting
{
    /// <summary>
    /// Represents SideBarTools
    /// </summary>
#if WITH_XSD || WITH_XSD_BASE_ONLY
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Stxd", "3.0")]
#endif
    [Serializable()]
    public abstract class SideBarToolsBase : IXmlNode
    {
        private IXmlDocument _document;
        private IXmlNode _parent;
        private SideBarToolItemCollection _sideBarToolItems = new SideBarToolItemCollection();
        private SideBarHideToolItemCollection _sideBarHideToolItems = new SideBarHideToolItemCollection();

        /// <summary>
        /// Gets or sets the xml document
        /// </summary>
        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        /// <summary>
        /// Gets or sets the parent node
        /// </summary>
        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Gets SideBarToolItem elements
        /// </summary>
        public SideBarToolItemCollection SideBarToolItems
        {
            get { return _sideBarToolItems; }
        }

        /// <summary>
        /// Gets SideBarHideToolItem elements
        /// </summary>
        public SideBarHideToolItemCollection SideBarHideToolItems
        {
            get { return _sideBarHideToolItems; }
        }

        /// <summary>
        /// Initializes a new instance of the SideBarToolsBase class
        /// </summary>
        public SideBarToolsBase()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the SideBarToolsBase class
        /// </summary>
        /// <param name="document">The xml document</param>
        public SideBarToolsBase(IXmlDocument document)
        {
            _document = document;
        }
        
        /// <summary>
        /// Initializes a new instance of the SideBarToolsBase class
        /// </summary>
        /// <param name="document">The xml document</param>
        /// <param name="parent">The parent node</param>
        public SideBarToolsBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }
        
        /// <summary>
        /// Initializes from a xml node
        /// </summary>
        /// <param name="node">The xml node</param>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            
            Hashtable context = new Hashtable();
            
            context["_NodeName"] = node.Name;
            
            OnBeforeParse(context);
            
            // Read attributes
            
            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    default:
                        OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                }
            }
            
            // Read child nodes
            
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.NodeType == XmlNodeType.Element)
                {
                switch (childNode.Name)
                {
                    case "side-bar-tool-item":
                        SideBarToolItem nodeSideBarToolItems = new SideBarToolItem(_document, this);
                        nodeSideBarToolItems.FromXmlNode(childNode);
                        _sideBarToolItems.Add(nodeSideBarToolItems);
                        break;
                    case "side-bar-hide-tool-item":
                        SideBarHideToolItem nodeSideBarHideToolItems = new SideBarHideToolItem(_document, this);
                        nodeSideBarHideToolItems.FromXmlNode(childNode);
                        _sideBarHideToolItems.Add(nodeSideBarHideToolItems);
                        break;
                    default:
                        OnReadChildNode(childNode, context);
                        break;
                    }
                }
                else
                {
                    OnReadChildNode(childNode, context);
                }
            }
            
            OnAfterParse(context);
        }

        /// <summary>
        /// Creates a xml node from this instance
        /// </summary>
        /// <param name="doc">The xml document</param>
        /// <param name="name">The tag name of the root node</param>
        /// <returns>The xml node</returns>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
            {
                name = "side-bar-tools";
            }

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
            
            // Append child nodes
            
            foreach (SideBarToolItem node in _sideBarToolItems)
            {
                element.AppendChild(node.ToXmlNode(doc, "side-bar-tool-item"));
            }
            
            foreach (SideBarHideToolItem node in _sideBarHideToolItems)
            {
                element.AppendChild(node.ToXmlNode(doc, "side-bar-hide-tool-item"));
            }
            
            return element;
        }
        
        /// <summary>
        /// Initializes this instance from a xml reader
        /// </summary>
        /// <param name="reader">The xml reader</param>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            
            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;
            
            Hashtable context = new Hashtable();
            
            context["_NodeName"] = nodeName;
            
            OnBeforeParse(context);
            
            // Read attributes
            
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }
            
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }
            
            // Read child nodes
            
            bool finished = false;
            
            while (finished || reader.Read())
            {
                finished = false;
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "side-bar-tool-item":
                            SideBarToolItem nodeSideBarToolItems = new SideBarToolItem(_document, this);
                            nodeSideBarToolItems.ReadFrom(reader);
                            _sideBarToolItems.Add(nodeSideBarToolItems);
                            break;
                        case "side-bar-hide-tool-item":
                            SideBarHideToolItem nodeSideBarHideToolItems = new SideBarHideToolItem(_document, this);
                            nodeSideBarHideToolItems.ReadFrom(reader);
                            _sideBarHideToolItems.Add(nodeSideBarHideToolItems);
                            break;
                        default:
                            OnReadChildNode(reader, context);
                            finished = true;
                            break;
                    }
                }
            }
            
            OnAfterParse(context);
        }
        
        /// <summary>
        /// Writes to a xml writer
        /// </summary>
        /// <param name="writer">The xml writer</param>
        /// <param name="name">The tag name of the root node, uses default name if null or empty</param>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (name == null || name.Length < 1)
            {
                name = "side-bar-tools";
            }
            
            writer.WriteStartElement(name);
            
            OnAppendAttributes(writer);
            
            foreach (SideBarToolItem node in _sideBarToolItems)
            {
                node.WriteTo(writer, "side-bar-tool-item");
            }
            
            foreach (SideBarHideToolItem node in _sideBarHideToolItems)
            {
                node.WriteTo(writer, "side-bar-hide-tool-item");
            }
            
            OnAppendChildNodes(writer);
            
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// Returns a string that represents this instance
        /// </summary>
        /// <returns>A string that represents this instance</returns>
        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            
            StringBuilder sb = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(sb, settings);
            
            WriteTo(writer, null);
            
            writer.Close();
            
            return sb.ToString();
        }

        /// <summary>
        /// When overridden in a derived class, performs operations before parsing 
        /// </summary>
        /// <param name="context">The context for parsing</param>
        /// <remarks>Called before this instance initialize from a xml node or xml reader.</remarks>
        protected virtual void OnBeforeParse(Hashtable context)
        {
        }

        /// <summary>
        /// When overridden in a derived class, performs operations when reads an attribute
        /// </summary>
        /// <param name="name">The name of the attribute</param>
        /// <param name="value">The value of the attribute</param>
        /// <param name="context">The context for parsing</param>
        /// <remarks>Called for each attribute that not processed.</remarks>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        {
        }

        /// <summary>
        /// When overridden in a derived class, performs operations when reads a child node
        /// </summary>
        /// <param name="node">A child node of this node</param>
        /// <param name="context">The context for parsing</param>
        /// <remarks>
        /// Called for each child nodes that not processed when this instance initialize from a xml node.
        /// The base type of the value of the <b>node</b> parameter is XmlNode not XmlElement, 
        /// so there are Text,CDATA And Comment Nodes etc.
        /// </remarks>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        {
        }

        /// <summary>
        /// When overridden in a derived class, performs operations when reads a child node
        /// </summary>
        /// <param name="reader">The xml reader</param>
        /// <param name="context">The context for parsing</param>
        /// <remarks>
        /// Called for each child nodes that not processed when this instance initialize from a xml reader.
        /// The node type for reader.NodeType is XmlNodeType.Element, XmlNodeType.Text or XmlNodeType.CDATA.
        /// </remarks>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            reader.Skip();
        }

        /// <summary>
        /// When overridden in a derived class, performs operations after parsing 
        /// </summary>
        /// <param name="context">The context for parsing</param>
        /// <remarks>Called after this instance initialize from a xml node or xml reader.</remarks>
        protected virtual void OnAfterParse(Hashtable context)
        {
        }
        
        /// <summary>
        /// When overridden in a derived class, appends attributes to an xml writer
        /// </summary>
        /// <param name="writer">The xml writer</param>
        /// <remarks>Called after default and built-in attributes are appended</remarks>
        protected virtual void OnAppendAttributes(XmlWriter writer)
        {
        }

        /// <summary>
        /// When overridden in a derived class, appends child nodes to an xml writer
        /// </summary>
        /// <param name="writer">The xml writer</param>
        protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
        }
    }
}
