/*
 * Base for an XML node that holds a required name, value and integer index as attributes. It can
 * read from a DOM node or a forward-only XmlReader, and it can write a DOM element or write
 * through an XmlWriter. Both read paths run the same order: OnBeforeParse, the three known
 * attributes with any other attribute sent to OnReadAttribute, presence checks, each child sent to
 * OnReadChildNode, then OnAfterParse. A Hashtable made for each read holds the element name under
 * _NodeName and goes to every hook of that read, so a subclass can keep state between hooks.
 */
using System;
using Kumaraji.Xml.Stxd;
using System.Xml;
using System.Collections;

namespace VelleRa.ApplySetting
{
    [Serializable]
    public abstract class KeyBase : IXmlNode
    {
        /// <summary>
        /// _document and _parent are set only by the constructors and the property setters; none of
        /// the read or write methods here use them.
        /// </summary>
        private IXmlDocument _document;

        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        private IXmlNode _parent;

        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        private string _name;
	
        public string Name
        {
	        get { return _name; }
	        set { _name = value; }
        }

        private string _value;
	
        public string Value
        {
	        get { return _value; }
	        set { _value = value; }
        }

        /// <summary>
        /// Stays 0 until a read parses the index attribute; a read that lacks the attribute throws
        /// instead of keeping 0.
        /// </summary>
        private int _index;
	
        public int Index
        {
	        get { return _index; }
	        set { _index = value; }
        }

        #region Constructors

        public KeyBase()
        {
        }

        public KeyBase(IXmlDocument document)
        {
            _document = document;
        }

        public KeyBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        #endregion

        #region FromXml

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // A new context for each call, so state from one parse never carries into the next.
            Hashtable tContext = new Hashtable();
            tContext["_NodeName"] = node.Name;
            OnBeforeParse(tContext);

            Boolean tFoundName = false;
            Boolean tFoundValue = false;
            Boolean tFoundIndex = false;
            // Each attribute is handled inside its own try, so an index such as "abc" or an
            // exception from OnReadAttribute is rethrown wrapped with the element name and the
            // attribute's name and value.
            foreach (XmlAttribute tAttr in node.Attributes)
            {
                try
                {
                    switch (tAttr.Name)
                    {
                        case "name":
                            _name = tAttr.Value;
                            tFoundName = true;
                            break;
                        case "value":
                            _value = tAttr.Value;
                            tFoundValue = true;
                            break;
                        case "index":
                            _index = Int32.Parse(tAttr.Value);
                            tFoundIndex = true;
                            break;
                        default:
                            OnReadAttribute(tAttr.Name, tAttr.Value, tContext);
                            break;
                    }

                }
                catch (Exception ex)
                {
                    throw StxdParsingException.CreateInvalidAttribute(node.Name, tAttr.Name, tAttr.Value, ex);
                }
            }

            // Presence is checked in the order name, value, index, so an element missing both
            // value and index reports value.
            if (!tFoundName)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "name");
            }

            if (!tFoundValue)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "value");
            }

            if (!tFoundIndex)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "index");
            }


            // Every child node, including text, whitespace and comments, reaches OnReadChildNode;
            // the base hook ignores them all.
            foreach (XmlNode tChildNode in node.ChildNodes)
            {
                switch (tChildNode.Name)
                {
                    default:
                        OnReadChildNode(tChildNode, tContext);
                        break;
                }
            }

            OnAfterParse(tContext);
        }

        #endregion

        #region ToXml

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to Key, so ToXmlNode(doc, "") creates a Key element.
            if (name == null || name.Length < 1)
            {
                name = "Key";
            }
            XmlElement tSelf;

            // Without a document a new one is made and the element becomes its root; with a
            // document the element is created but not attached, and the caller must append it.
            if (doc == null)
            {
                doc = new XmlDocument();
                tSelf = doc.CreateElement(name);
                doc.AppendChild(tSelf);
            }
            else
            {
                tSelf = doc.CreateElement(name);
            }


            // Only the three fixed attributes are set on this path; OnAppendAttributes and
            // OnAppendChildNodes are not called here.
            DomHelper.AddAttribute(tSelf, "name", TypeConvert.ToString(_name));

            DomHelper.AddAttribute(tSelf, "value", TypeConvert.ToString(_value));

            DomHelper.AddAttribute(tSelf, "index", TypeConvert.ToString(_index));




            return tSelf;
        }

        #endregion

        #region ReadFrom

        /// <summary>
        /// Expects the reader on the element's start tag; when the element has content the method
        /// returns with the reader on its end tag, and for an empty element it returns right after
        /// the attributes.
        /// </summary>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Both are taken before MoveToNextAttribute moves the reader onto an attribute, where
            // Name gives the attribute's name instead of the element's.
            Boolean tIsEmptyElement = reader.IsEmptyElement;
            String tNodeName = reader.Name;
            Hashtable tContext = new Hashtable();
            tContext["_NodeName"] = tNodeName;
            OnBeforeParse(tContext);

            Boolean tFoundName = false;
            Boolean tFoundValue = false;
            Boolean tFoundIndex = false;
            while (reader.MoveToNextAttribute())
            {
                try
                {
                    switch (reader.Name)
                    {
                        case "name":
                            _name = reader.Value;
                            tFoundName = true;
                            break;
                        case "value":
                            _value = reader.Value;
                            tFoundValue = true;
                            break;
                        case "index":
                            _index = Int32.Parse(reader.Value);
                            tFoundIndex = true;
                            break;
                        default:
                            OnReadAttribute(reader.Name, reader.Value, tContext);
                            break;

                    }
                }
                catch (Exception ex)
                {
                    // reader.Name and reader.Value here are those of the attribute the reader was
                    // on when the failure happened.
                    throw StxdParsingException.CreateInvalidAttribute(tNodeName, reader.Name, reader.Value, ex);
                }
            }

            if (!tFoundName)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(tNodeName, "name");
            }

            if (!tFoundValue)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(tNodeName, "value");
            }

            if (!tFoundIndex)
            {
                throw StxdParsingException.CreateAbsenceOfAttribute(tNodeName, "index");
            }


            // A self-closing element has no children and no end tag, so the child loop must not
            // run; it would read past this element into whatever follows.
            if (tIsEmptyElement)
            {
                OnAfterParse(tContext);
                return;
            }


            // tSkipRead means the hook already left the reader on the next node, so the loop looks
            // at that node without calling Read. Example: Key with children A and B, both empty.
            // Read lands on A, the hook skips to B, B is handled with no Read, the hook skips to
            // the Key end tag, and the loop breaks there.
            bool tSkipRead = false;
            while (tSkipRead || reader.Read())
            {
                tSkipRead = false;
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }

                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        default:
                            // Overrides must leave the reader on the node right after the child,
                            // as Skip does; stopping on the child's own end tag would make the
                            // loop break early.
                            OnReadChildNode(reader, tContext);
                            tSkipRead = true;
                            break;
                    }
                }
            }

            OnAfterParse(tContext);
        }

        #endregion

        #region WriteTo

        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            if (name == null || name.Length < 1)
            {
                name = "Key";
            }


            writer.WriteStartElement(name);



            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name));


            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "value", TypeConvert.ToString(_value));


            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "index", TypeConvert.ToString(_index));








            // Extra attributes must be written before child content, because XmlWriter cannot add
            // attributes once element content has started.
            OnAppendAttributes(writer);
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        #endregion

        #region Misc

        /// <summary>
        /// Gives the same XML as WriteTo with the default element name, on one unindented line with
        /// no XML declaration.
        /// </summary>
        public override string ToString()
        {
            XmlWriterSettings tSettings = new XmlWriterSettings();
            tSettings.Indent = false;
            tSettings.OmitXmlDeclaration = true;
            System.Text.StringBuilder tStrBuilder = new System.Text.StringBuilder();
            XmlWriter tWriter = XmlWriter.Create(tStrBuilder, tSettings);
            WriteTo(tWriter, null);
            // Close flushes the writer into the StringBuilder; reading the builder before that
            // could return partial text.
            tWriter.Close();

            return tStrBuilder.ToString();
        }

        #endregion

        #region OnXXX methods

        protected virtual void OnBeforeParse(Hashtable context)
        {
        }

        protected virtual void OnReadAttribute(String name, String value, Hashtable context)
        {
        }

        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        {
        }

        /// <summary>
        /// Skip moves past the whole child, end tag included, and leaves the reader where
        /// ReadFrom's loop expects to go on.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            reader.Skip();
        }

        protected virtual void OnAfterParse(Hashtable context)
        {
        }

        protected virtual void OnAppendAttributes(XmlWriter writer)
        {
        }

        protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
        }

        #endregion
    }
}
