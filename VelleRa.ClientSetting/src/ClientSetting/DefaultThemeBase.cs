/*
 * Holds a default theme id and a default scheme id, taken from two required attributes of an
 * element named "default-theme" by default. Parsing works from either a DOM node or an XmlReader.
 * Both paths call OnBeforeParse, read the two attributes, throw if one is missing, pass other
 * attributes and every child to hooks, then call OnAfterParse. Writing produces either a DOM
 * element or streamed output through an XmlWriter, and ToString reuses the writer path.
 */
using System;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
    using StringHashtable = System.Collections.Hashtable;

    [Serializable]
    public abstract class DefaultThemeBase : IXmlNode
    {
        // DefaultThemeBase
            IXmlDocument     _document;
            IXmlNode         _parent;

            /// <summary>
            /// Both ids are required when parsing and are always written on output.
            /// </summary>
            String           _defaultThemeId;
            String           _defaultSchemeId;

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
            public String DefaultThemeId
            {
                get { return _defaultThemeId; }
                set { _defaultThemeId = value; }
            }
            
            public String DefaultSchemeId
            {
                get { return _defaultSchemeId; }
                set { _defaultSchemeId = value; }
            }


        public DefaultThemeBase()
        {
        }

        public DefaultThemeBase(IXmlDocument document)
        {
            _document = document;
        }

        public DefaultThemeBase(
            IXmlDocument document, 
            IXmlNode parent)
        {
            _document = document;
            _parent   = parent;
        }

        /// <summary>
        /// DOM parse; a null node throws ArgumentNullException. For example, &lt;default-theme
        /// default-theme-id="a"/&gt; first sets DefaultThemeId to "a", then throws, reporting
        /// default-scheme-id as absent.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            StringHashtable context = new StringHashtable();
            context["_NodeName"] = node.Name;

            this.OnBeforeParse(context);
            {
                 Boolean hasDefaultThemeId = false;
                 Boolean hasDefaultSchemeId = false;
                // Any attribute other than the two ids goes to OnReadAttribute, which discards it
                // in the base.
                foreach(XmlAttribute attribute in node.Attributes)
                {
                    switch(attribute.Name)
                    {
                    case "default-theme-id":
                         this._defaultThemeId = attribute.Value;
                         hasDefaultThemeId    = true;
                        break;
                    case "default-scheme-id":
                         this._defaultSchemeId = attribute.Value;
                         hasDefaultSchemeId    = true;
                        break;
                    default:
                        this.OnReadAttribute(attribute.Name, attribute.Value, context);
                        break;
                    }
                }


                // The theme id is checked first, so an element missing both ids reports only
                // default-theme-id.
                if (!hasDefaultThemeId)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "default-theme-id");
                }

                if (!hasDefaultSchemeId)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "default-scheme-id");
                }

                // The switch has no named cases, so each child node reaches OnReadChildNode; the
                // base ignores it.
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
        /// When this method creates the document itself, the element is appended as its root. With
        /// a supplied document, the element is returned detached and carries no hook output.
        /// </summary>
        public virtual System.Xml.XmlNode ToXmlNode(
            XmlDocument doc, 
            String name)
        {
            if (name == null || name.Length < 1)
            {
                name = "default-theme";
            }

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

                DomHelper.AddAttribute(node, "default-theme-id", TypeConvert.ToString(this._defaultThemeId));
                DomHelper.AddAttribute(node, "default-scheme-id", TypeConvert.ToString(this._defaultSchemeId));

            return node;
        }

        /// <summary>
        /// The reader must start on the element's start tag. Its name and empty flag are saved
        /// before the attribute loop moves the reader away from the element.
        /// </summary>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            Boolean isEmptyElement = reader.IsEmptyElement;

            String nodeName = reader.Name;

            StringHashtable context = new StringHashtable();
            context["_NodeName"] = nodeName;

            this.OnBeforeParse(context);
            {
                Boolean hasDefaultThemeId = false;
                Boolean hasDefaultSchemeId = false;
            
                while(reader.MoveToNextAttribute())
                {
                    switch(reader.Name)
                    {
                    case "default-theme-id":
                         this._defaultThemeId = reader.Value;
                         hasDefaultThemeId    = true;
                        break;
                    case "default-scheme-id":
                         this._defaultSchemeId = reader.Value;
                         hasDefaultSchemeId    = true;
                        break;
                    default:
                        this.OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                    }
                }

                if (!hasDefaultThemeId)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "default-theme-id");
                }

                if (!hasDefaultSchemeId)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "default-scheme-id");
                }

                // For a self-closing element, OnAfterParse still runs, then the method returns
                // with the reader on an attribute.
                if (isEmptyElement)
                {
                    this.OnAfterParse(context);
                    return;
                }

                // Once the hook has consumed a child, continueRead makes the next pass inspect the
                // node the reader already sits on instead of advancing past it.
                Boolean continueRead = false;
                while(continueRead || reader.Read())
                {
                    continueRead = false;
                    // The loop ends on this element's end tag and leaves it for the caller.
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
        /// Hook attributes are written after the two ids and before any hook children, while the
        /// start tag is still open.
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
                name = "default-theme";
            }

            writer.WriteStartElement(name);
                XmlWriterHelper.AddAttribute(writer, "default-theme-id", TypeConvert.ToString(this._defaultThemeId));
                XmlWriterHelper.AddAttribute(writer, "default-scheme-id", TypeConvert.ToString(this._defaultSchemeId));

                this.OnAppendAttributes(writer);
                this.OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns compact markup under the default name with no XML declaration, built through
        /// WriteTo.
        /// </summary>
        public override String ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent              = false;
            settings.OmitXmlDeclaration  = true;

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, settings);
            this.WriteTo(writer, null);

            writer.Close();
            return builder.ToString();
        }

        protected virtual void OnBeforeParse(StringHashtable context)
        {
        }

        protected virtual void OnReadAttribute(String name, String value, StringHashtable context)
        {
        }

        protected virtual void OnReadChildNode(XmlNode node, StringHashtable context)
        {
        }

        /// <summary>
        /// The default consumes the whole child element. An override that reads less would leave
        /// ReadFrom's loop inspecting a node from inside that child.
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
