/*
 * Holds six string settings that are all required attributes of one XML element, named "base" by
 * default, and converts them to and from XML. There are two parse paths: FromXmlNode works over a
 * loaded DOM node and ReadFrom over a forward-only XmlReader. Each calls OnBeforeParse, fills the
 * known fields, passes unknown attributes and every child element to overridable hooks, then calls
 * OnAfterParse, with one context table shared across a single parse. There are also two write
 * paths: ToXmlNode builds a DOM element and WriteTo streams through an XmlWriter, which ToString
 * reuses to render compact markup. Subclasses change the format only through the protected On*
 * hooks.
 */
using System;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
    using StringHashtable = System.Collections.Hashtable;

    [Serializable]
    public abstract class BaseBase : IXmlNode
    {
        // BaseBase
            IXmlDocument     _document;
            /// <summary>
            /// The owning document and parent are only stored here. The constructors and the
            /// IXmlNode setters are the only code that changes them; parsing leaves them alone.
            /// </summary>
            IXmlNode         _parent;

            /// <summary>
            /// Each of the six fields maps to one required attribute. A fresh instance keeps them
            /// null until a parse or a setter fills them.
            /// </summary>
            String           _configServer;
            String           _provinceCode;
            String           _version;
            String           _editionType;
            String           _userProtocol;
            String           _logLevel;

        // IXmlNode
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

        // Category
            public String ConfigServer
            {
                get { return _configServer; }
                set { _configServer = value; }
            }
            
            public String ProvinceCode
            {
                get { return _provinceCode; }
                set { _provinceCode = value; }
            }
            
            public String Version
            {
                get { return _version; }
                set { _version = value; }
            }
            
            public String EditionType
            {
                get { return _editionType; }
                set { _editionType = value; }
            }
            
            public String UserProtocol
            {
                get { return _userProtocol; }
                set { _userProtocol = value; }
            }
            
            public String LogLevel
            {
                get { return _logLevel; }
                set { _logLevel = value; }
            }


        public BaseBase()
        {
        }

        public BaseBase(IXmlDocument document)
        {
            _document = document;
        }

        public BaseBase(
            IXmlDocument document, 
            IXmlNode parent)
        {
            _document = document;
            _parent   = parent;
        }

        /// <summary>
        /// Fills the six fields from the node's attributes, throws if any is absent, then hands
        /// each child node to OnReadChildNode. A null node throws ArgumentNullException before any
        /// hook runs.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // A new table is made for each call and carries the element name under "_NodeName" for
            // the hooks. Keys added by OnBeforeParse or OnReadAttribute are visible to later hooks
            // in the same parse.
            StringHashtable context = new StringHashtable();
            context["_NodeName"] = node.Name;

            this.OnBeforeParse(context);
            {
                 Boolean hasConfigServer = false;
                 Boolean hasProvinceCode = false;
                 Boolean hasVersion = false;
                 Boolean hasEditionType = false;
                 Boolean hasUserProtocol = false;
                 Boolean hasLogLevel = false;
                // Names are matched exactly and case-sensitively. For example, an attribute
                // written Version falls through to OnReadAttribute, and the version check below
                // then throws.
                foreach(XmlAttribute attribute in node.Attributes)
                {
                    switch(attribute.Name)
                    {
                    case "config-server":
                         this._configServer = attribute.Value;
                         hasConfigServer    = true;
                        break;
                    case "province-code":
                         this._provinceCode = attribute.Value;
                         hasProvinceCode    = true;
                        break;
                    case "version":
                         this._version   = attribute.Value;
                         hasVersion      = true;
                        break;
                    case "edition-type":
                         this._editionType = attribute.Value;
                         hasEditionType    = true;
                        break;
                    case "user-protocol":
                         this._userProtocol = attribute.Value;
                         hasUserProtocol    = true;
                        break;
                    case "log-level":
                         this._logLevel = attribute.Value;
                         hasLogLevel    = true;
                        break;
                    default:
                        this.OnReadAttribute(attribute.Name, attribute.Value, context);
                        break;
                    }
                }


                // These checks run in a fixed order after all attributes have been read. When
                // several attributes are missing, only the first in this order is reported,
                // config-server before province-code and so on. Fields already set from attributes
                // that were present keep their new values when a check throws.
                if (!hasConfigServer)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "config-server");
                }

                if (!hasProvinceCode)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "province-code");
                }

                if (!hasVersion)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "version");
                }

                if (!hasEditionType)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "edition-type");
                }

                if (!hasUserProtocol)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "user-protocol");
                }

                if (!hasLogLevel)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "log-level");
                }

                // The switch has no named cases, so each child, text and comment nodes included,
                // goes to OnReadChildNode; the base hook ignores them.
                foreach(XmlNode subnode in node.ChildNodes)
                {
                    switch(subnode.Name)
                    {
                    default:
                         this.OnReadChildNode(subnode, context);
                         break;
                    }
                }
            }
            this.OnAfterParse(context);
        }

        /// <summary>
        /// Builds an element carrying the six attributes. Unlike WriteTo, it calls neither
        /// OnAppendAttributes nor OnAppendChildNodes, so nothing a subclass hook adds appears in
        /// this output.
        /// </summary>
        public virtual System.Xml.XmlNode ToXmlNode(
            XmlDocument doc, 
            String name)
        {
            if (name == null || name.Length < 1)
            {
                name = "base";
            }

            XmlElement node;

            // When no document is passed, a new one is created and the element becomes its root.
            // When a document is passed, the element is only created and stays detached until the
            // caller appends it.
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

                DomHelper.AddAttribute(node, "config-server", TypeConvert.ToString(this._configServer));
                DomHelper.AddAttribute(node, "province-code", TypeConvert.ToString(this._provinceCode));
                DomHelper.AddAttribute(node, "version", TypeConvert.ToString(this._version));
                DomHelper.AddAttribute(node, "edition-type", TypeConvert.ToString(this._editionType));
                DomHelper.AddAttribute(node, "user-protocol", TypeConvert.ToString(this._userProtocol));
                DomHelper.AddAttribute(node, "log-level", TypeConvert.ToString(this._logLevel));

            return node;
        }

        /// <summary>
        /// Streaming counterpart of FromXmlNode. The reader must be positioned on the element's
        /// start tag, and the same required-attribute checks and hook order apply.
        /// </summary>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // IsEmptyElement and Name are captured before MoveToNextAttribute. Once the reader
            // sits on an attribute, IsEmptyElement reports false and Name returns the attribute's
            // name.
            Boolean isEmptyElement = reader.IsEmptyElement;

            String nodeName = reader.Name;

            StringHashtable context = new StringHashtable();
            context["_NodeName"] = nodeName;

            this.OnBeforeParse(context);
            {
                Boolean hasConfigServer = false;
                Boolean hasProvinceCode = false;
                Boolean hasVersion = false;
                Boolean hasEditionType = false;
                Boolean hasUserProtocol = false;
                Boolean hasLogLevel = false;
            
                while(reader.MoveToNextAttribute())
                {
                    switch(reader.Name)
                    {
                    case "config-server":
                         this._configServer = reader.Value;
                         hasConfigServer    = true;
                        break;
                    case "province-code":
                         this._provinceCode = reader.Value;
                         hasProvinceCode    = true;
                        break;
                    case "version":
                         this._version = reader.Value;
                         hasVersion    = true;
                        break;
                    case "edition-type":
                         this._editionType = reader.Value;
                         hasEditionType    = true;
                        break;
                    case "user-protocol":
                         this._userProtocol = reader.Value;
                         hasUserProtocol    = true;
                        break;
                    case "log-level":
                         this._logLevel = reader.Value;
                         hasLogLevel    = true;
                        break;
                    default:
                        this.OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                    }
                }

                if (!hasConfigServer)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "config-server");
                }

                if (!hasProvinceCode)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "province-code");
                }

                if (!hasVersion)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "version");
                }

                if (!hasEditionType)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "edition-type");
                }

                if (!hasUserProtocol)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "user-protocol");
                }

                if (!hasLogLevel)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "log-level");
                }

                // A self-closing element has no content, so parsing ends here. Because the six
                // attributes were found, the reader is left on the last attribute.
                if (isEmptyElement)
                {
                    this.OnAfterParse(context);
                    return;
                }

                // continueRead lets the loop re-examine the current node without calling Read.
                // After OnReadChildNode consumes a child, the reader already rests on the
                // following node. Another Read would step over it, for instance losing a sibling
                // element that directly follows the first.
                Boolean continueRead = false;
                while(continueRead || reader.Read())
                {
                    continueRead = false;
                    // Every child element is consumed whole by the hook, so the first end tag met
                    // here is this element's own. The loop stops with the reader on it.
                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        break;
                    }

                    if (reader.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }

                    switch(reader.Name)
                    {
                    default:
                        this.OnReadChildNode(reader, context);
                        continueRead = true;
                        break;
                    }
                }
            }
            
            this.OnAfterParse(context);
        }

        /// <summary>
        /// Writes the six attributes, then the hook attributes, then the hook children. The order
        /// matters because XmlWriter rejects attributes once element content has been written.
        /// </summary>
        public virtual void WriteTo(
            XmlWriter writer,
            String name)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            if (name == null || name.Length < 1)
            {
                name = "base";
            }

            writer.WriteStartElement(name);
                XmlWriterHelper.AddAttribute(writer, "config-server", TypeConvert.ToString(this._configServer));
                XmlWriterHelper.AddAttribute(writer, "province-code", TypeConvert.ToString(this._provinceCode));
                XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(this._version));
                XmlWriterHelper.AddAttribute(writer, "edition-type", TypeConvert.ToString(this._editionType));
                XmlWriterHelper.AddAttribute(writer, "user-protocol", TypeConvert.ToString(this._userProtocol));
                XmlWriterHelper.AddAttribute(writer, "log-level", TypeConvert.ToString(this._logLevel));

                this.OnAppendAttributes(writer);
                this.OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Renders the element under the default name, unindented and without an XML declaration.
        /// With no hook output it is written as a single self-closing tag.
        /// </summary>
        public override String ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent              = false;
            settings.OmitXmlDeclaration  = true;

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, settings);
            this.WriteTo(writer, null);

            // Close flushes buffered output into builder; reading builder earlier could give
            // incomplete text.
            writer.Close();
            return builder.ToString();
        }

        protected virtual void OnBeforeParse(StringHashtable context)
        {
        }

        /// <summary>
        /// Receives each attribute other than the six known names; the base ignores them, so they
        /// are dropped.
        /// </summary>
        protected virtual void OnReadAttribute(String name, String value, StringHashtable context)
        {
        }

        protected virtual void OnReadChildNode(XmlNode node, StringHashtable context)
        {
        }

        /// <summary>
        /// The default skips the whole child element and leaves the reader on the node after it. An
        /// override must end in the same place, because ReadFrom then sets continueRead and does
        /// not call Read again.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, StringHashtable context)
        {
            reader.Skip();
        }

        protected virtual void OnAfterParse(StringHashtable context)
        {
        }

        protected virtual void OnAppendAttributes(XmlWriter writer)
        {
        }

        protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
        }

    }
}
