using System;
using System.Collections;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
    /// <summary>
    /// Represents the edition settings for Adsl handling.
    /// </summary>
#if WITH_XSD || WITH_XSD_BASE_ONLY
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Stxd", "3.0")]
#endif
    [Serializable()]
    public abstract class AdslEditionBase : IXmlNode
    {
        private IXmlDocument _document;
        private IXmlNode _parent;
        private string _installPathRegKey;
        private string _installPathRegValue;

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
        /// Gets or sets the value of "install-path-reg-key" attribute
        /// </summary>
        public string InstallPathRegKey
        {
            get { return _installPathRegKey; }
            set { _installPathRegKey = value; }
        }

        /// <summary>
        /// Gets or sets the value of "install-path-reg-value" attribute
        /// </summary>
        public string InstallPathRegValue
        {
            get { return _installPathRegValue; }
            set { _installPathRegValue = value; }
        }

        /// <summary>
        /// Initializes a new instance of the AdslEditionBase class
        /// </summary>
        public AdslEditionBase()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the AdslEditionBase class
        /// </summary>
        /// <param name="document">The xml document</param>
        public AdslEditionBase(IXmlDocument document)
        {
            _document = document;
        }
        
        /// <summary>
        /// Initializes a new instance of the AdslEditionBase class
        /// </summary>
        /// <param name="document">The xml document</param>
        /// <param name="parent">The parent node</param>
        public AdslEditionBase(IXmlDocument document, IXmlNode parent)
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
            
            bool hasInstallpathregkey = false;
            bool hasInstallpathregvalue = false;
            
            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "install-path-reg-key":
                        InstallPathRegKey = attr.Value;
                        hasInstallpathregkey = true;
                        break;
                    case "install-path-reg-value":
                        InstallPathRegValue = attr.Value;
                        hasInstallpathregvalue = true;
                        break;
                    default:
                        OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                }
            }

            if (!hasInstallpathregkey)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "install-path-reg-key");
            }
            if (!hasInstallpathregvalue)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "install-path-reg-value");
            }
            
            // Read child nodes
            
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.NodeType == XmlNodeType.Element)
                {
                switch (childNode.Name)
                {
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
                name = "adsl-edition";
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
            
            // Append attributes
            
            DomHelper.AddAttribute(element, "install-path-reg-key", TypeConvert.ToString(_installPathRegKey));
            DomHelper.AddAttribute(element, "install-path-reg-value", TypeConvert.ToString(_installPathRegValue));
            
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
            
            bool hasInstallpathregkey = false;
            bool hasInstallpathregvalue = false;
            
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "install-path-reg-key":
                        InstallPathRegKey = reader.Value;
                        hasInstallpathregkey = true;
                        break;
                    case "install-path-reg-value":
                        InstallPathRegValue = reader.Value;
                        hasInstallpathregvalue = true;
                        break;
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }
            if (!hasInstallpathregkey)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "install-path-reg-key");
            }
            if (!hasInstallpathregvalue)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "install-path-reg-value");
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
                name = "adsl-edition";
            }
            
            writer.WriteStartElement(name);
            
            XmlWriterHelper.AddAttribute(writer, "install-path-reg-key", TypeConvert.ToString(_installPathRegKey));
            XmlWriterHelper.AddAttribute(writer, "install-path-reg-value", TypeConvert.ToString(_installPathRegValue));
            
            OnAppendAttributes(writer);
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
