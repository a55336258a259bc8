/*
 * Carries one string, CurrentSearchengine, stored in the required current-searchengine attribute
 * of an element named "search-engines" by default. FromXmlNode and ReadFrom both wrap the
 * attribute read in OnBeforeParse and OnAfterParse, sharing one context table within a parse. Any
 * other attributes and every child go to overridable hooks. ToXmlNode and WriteTo write the
 * attribute back, and ToString renders it through WriteTo.
 */
using System;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace VelleRa.CustomSetting
{
    using StringHashtable = System.Collections.Hashtable;

    [Serializable]
    public abstract class SearchEnginesBase : IXmlNode
    {
        // SearchEnginesBase
            IXmlDocument     _document;
            IXmlNode         _parent;

            /// <summary>
            /// Stays null until a parse or the setter fills it; a successful parse always sets it.
            /// </summary>
            String           _currentSearchengine;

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
            public String CurrentSearchengine
            {
                get { return _currentSearchengine; }
                set { _currentSearchengine = value; }
            }


        public SearchEnginesBase()
        {
        }

        public SearchEnginesBase(IXmlDocument document)
        {
            _document = document;
        }

        public SearchEnginesBase(
            IXmlDocument document, 
            IXmlNode parent)
        {
            _document = document;
            _parent   = parent;
        }

        /// <summary>
        /// A null node throws ArgumentNullException. An element without current-searchengine throws
        /// after its other attributes have reached OnReadAttribute.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // "_NodeName" holds the element's own name for the hooks to read.
            StringHashtable context = new StringHashtable();
            context["_NodeName"] = node.Name;

            this.OnBeforeParse(context);
            {
                 Boolean hasCurrentSearchengine = false;
                foreach(XmlAttribute attribute in node.Attributes)
                {
                    switch(attribute.Name)
                    {
                    // The match is exact, so an attribute named Current-Searchengine is treated as
                    // unknown and the required check below throws.
                    case "current-searchengine":
                         this._currentSearchengine = attribute.Value;
                         hasCurrentSearchengine    = true;
                        break;
                    default:
                        this.OnReadAttribute(attribute.Name, attribute.Value, context);
                        break;
                    }
                }


                if (!hasCurrentSearchengine)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "current-searchengine");
                }

                // Each child node, text included, goes to OnReadChildNode, which the base leaves
                // empty.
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
        /// A null or empty name becomes "search-engines". The element is attached only to a
        /// document this method creates itself, and it gets no hook output.
        /// </summary>
        public virtual System.Xml.XmlNode ToXmlNode(
            XmlDocument doc, 
            String name)
        {
            if (name == null || name.Length < 1)
            {
                name = "search-engines";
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

                DomHelper.AddAttribute(node, "current-searchengine", TypeConvert.ToString(this._currentSearchengine));

            return node;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Captured while the reader is still on the start tag, before the attribute loop moves
            // it.
            Boolean isEmptyElement = reader.IsEmptyElement;

            String nodeName = reader.Name;

            StringHashtable context = new StringHashtable();
            context["_NodeName"] = nodeName;

            this.OnBeforeParse(context);
            {
                Boolean hasCurrentSearchengine = false;
            
                while(reader.MoveToNextAttribute())
                {
                    switch(reader.Name)
                    {
                    case "current-searchengine":
                         this._currentSearchengine = reader.Value;
                         hasCurrentSearchengine    = true;
                        break;
                    default:
                        this.OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                    }
                }

                if (!hasCurrentSearchengine)
                {
                    throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "current-searchengine");
                }

                // Self-closing element: finish without reading further, leaving the reader on the
                // attribute.
                if (isEmptyElement)
                {
                    this.OnAfterParse(context);
                    return;
                }

                // continueRead skips the next Read after a hook call, because the hook has already
                // moved the reader onto the following node.
                Boolean continueRead = false;
                while(continueRead || reader.Read())
                {
                    continueRead = false;
                    // All children are consumed whole, so the first end tag reached belongs to
                    // this element; it is left unread.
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
        /// The required attribute is written first, then hook attributes, then hook children.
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
                name = "search-engines";
            }

            writer.WriteStartElement(name);
                XmlWriterHelper.AddAttribute(writer, "current-searchengine", TypeConvert.ToString(this._currentSearchengine));

                this.OnAppendAttributes(writer);
                this.OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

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
        /// The default skips the entire child. Overrides must likewise leave the reader just past
        /// the child, because no Read follows in ReadFrom.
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
