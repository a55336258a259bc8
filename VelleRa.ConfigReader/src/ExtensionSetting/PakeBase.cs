/*
 * Abstract XML node type whose element carries three required attributes: name, value and an
 * integer index. It reads them from a DOM XmlNode or a streaming XmlReader and writes them as a
 * DOM element or through an XmlWriter; the default element name is pake. Each read calls
 * OnBeforeParse, then the known attributes with any other attribute going to OnReadAttribute, then
 * presence checks, then the children through OnReadChildNode, then OnAfterParse. All hooks of one
 * read share a new Hashtable that starts with the element name under _NodeName.
 */
using System;
using Kumaraji.Xml.Stxd;
using System.Xml;
using System.Collections;

namespace VelleRa.ConfigReader.ExtensionSetting
{
    [Serializable]
    public abstract class PakeBase : IXmlNode
    {
        /// <summary>
        /// Held for callers through Document and Parent; the parsing and writing code in this class
        /// does not use _document or _parent.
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
        /// Left at 0 until a read parses the index attribute; if the attribute is absent the read
        /// throws.
        /// </summary>
        private int _index;
	
        public int Index
        {
	        get { return _index; }
	        set { _index = value; }
        }

        #region Constructors

        public PakeBase()
        {
        }

        public PakeBase(IXmlDocument document)
        {
            _document = document;
        }

        public PakeBase(IXmlDocument document, IXmlNode parent)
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

            // Made anew on each call, so hooks of separate parses never see each other's state.
            Hashtable tContext = new Hashtable();
            tContext["_NodeName"] = node.Name;
            OnBeforeParse(tContext);

            Boolean tFoundName = false;
            Boolean tFoundValue = false;
            Boolean tFoundIndex = false;
            // The try wraps one attribute at a time, so an index such as "1.5" that Int32.Parse
            // rejects, or an exception from OnReadAttribute, is rethrown wrapped with the element
            // and attribute name and value.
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

            // Checked in the order name, value, index: an element missing both name and index
            // reports name.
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


            // Every child node reaches OnReadChildNode, including whitespace, text and comments;
            // the base hook ignores them.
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
            // An empty or null name falls back to pake.
            if (name == null || name.Length < 1)
            {
                name = "pake";
            }
            XmlElement tSelf;

            // With no document given, one is made and holds the element as its root; with a
            // document, the new element is not attached and the caller must append it.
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


            // Only these three attributes are set on this path; OnAppendAttributes and
            // OnAppendChildNodes are not called.
            DomHelper.AddAttribute(tSelf, "name", TypeConvert.ToString(_name));

            DomHelper.AddAttribute(tSelf, "value", TypeConvert.ToString(_value));

            DomHelper.AddAttribute(tSelf, "index", TypeConvert.ToString(_index));




            return tSelf;
        }

        #endregion

        #region ReadFrom

        /// <summary>
        /// The reader must be on the element's start tag. For an element with content the method
        /// returns with the reader on its end tag; for a self-closing element it returns right
        /// after the attributes.
        /// </summary>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Read while the reader is still on the element; after MoveToNextAttribute, Name gives
            // attribute names.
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
                    // reader.Name and reader.Value here belong to the attribute being read when
                    // the failure happened.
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


            // A self-closing element has no end tag to stop at, so running the child loop would
            // consume nodes that follow it.
            if (tIsEmptyElement)
            {
                OnAfterParse(tContext);
                return;
            }


            // Set after each hook call so the node the hook left the reader on is examined before
            // any further Read. Example: pake with empty children X and Y. Read reaches X, Skip
            // moves to Y, Y is examined without Read, Skip moves to the pake end tag, and the loop
            // breaks.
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
                            // An override must end on the node right after the child, as Skip
                            // does; leaving the reader on the child's end tag would end the loop
                            // early.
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
                name = "pake";
            }


            writer.WriteStartElement(name);



            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name));


            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "value", TypeConvert.ToString(_value));


            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "index", TypeConvert.ToString(_index));








            // Attributes must come first: XmlWriter refuses attributes once child content has been
            // written.
            OnAppendAttributes(writer);
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        #endregion

        #region Misc

        /// <summary>
        /// Builds the same markup WriteTo makes with the default name pake, unindented and without
        /// an XML declaration.
        /// </summary>
        public override string ToString()
        {
            XmlWriterSettings tSettings = new XmlWriterSettings();
            tSettings.Indent = false;
            tSettings.OmitXmlDeclaration = true;
            System.Text.StringBuilder tStrBuilder = new System.Text.StringBuilder();
            XmlWriter tWriter = XmlWriter.Create(tStrBuilder, tSettings);
            WriteTo(tWriter, null);
            // Closing flushes pending output into the StringBuilder before it is read.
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
        /// Skip moves past the whole child and its end tag, which is where ReadFrom's loop expects
        /// the reader to be.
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
