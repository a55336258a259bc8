/*
 * Maps a result element carrying a code attribute to an object that can also act as its own XML
 * document. Besides the node-level FromXmlNode, ReadFrom, ToXmlNode and WriteTo, it adds Load and
 * LoadXml, which position a text reader on the root element and hand it to ReadFrom, and
 * ToXmlDocument, which wraps ToXmlNode in a fresh document. Parsing calls OnBeforeParse,
 * OnReadAttribute for each unknown attribute, OnReadChildNode for each child, then OnAfterParse;
 * writing calls OnAppendAttributes then OnAppendChildNodes. By default unknown attributes and DOM
 * children are ignored and reader children are skipped.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendUserInfo.Response
{
    [Serializable]
    public abstract class ResultBase : Kumaraji.Xml.Stxd.IXmlDocument, Kumaraji.Xml.Stxd.IXmlNode
    {
        #region Members
        
        // Parent document object
        private IXmlDocument _document = null;
        // Parent object
        private IXmlNode _parent = null;

        private string _code = null;

        #endregion
        
        #region Constructor and Deconstructor
        
        /// <summary>
        /// With no arguments the object serves as its own document because _document points back to
        /// itself; the derived Result() constructor reaches this through its implicit base call.
        /// </summary>
        public ResultBase()
        {
            _document = this;
        }

        public ResultBase(IXmlDocument document)
        {
            _document = document;
        }

        public ResultBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }
        
        #endregion

        #region Properties
        
        #region IXmlNode Members
        
        /// <summary>
        /// Parent document object
        /// </summary>
        public virtual IXmlDocument Document 
        {
            get { return _document; }
            set { _document = value; }
        }
        
        /// <summary>
        /// Parent object
        /// </summary>
        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
        
        #endregion
        

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        #endregion
        
        
        #region IXmlNode Members
        
        /// <summary>
        /// The code attribute is stored as raw text and any other attribute goes to
        /// OnReadAttribute; if code is absent, _code keeps its earlier value.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");
            
            // Parsing xml attributes
            Hashtable context = new Hashtable();
            // The context table lasts for one parse and is passed to every hook; _NodeName lets
            // hooks see the element name.
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);

            foreach (XmlAttribute attr in node.Attributes) 
            {
                switch(attr.Name) 
                {
                    case "code":
                        _code = attr.Value;
                        break;
                    default:
                        OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                }   // End switch
            }

            foreach (XmlNode child in node.ChildNodes) 
            {
                switch(child.Name) 
                {
                    default:
                        OnReadChildNode(child, context);
                        break;
                }   // End switch
            }
            OnAfterParse(context);
        }
        
        /// <summary>
        /// With a null doc a new document is created and the element becomes its root; with a given
        /// doc the element is created unattached and the caller must append it.
        /// </summary>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) name = "result";
            
            // Create xml element node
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
            
            DomHelper.AddAttribute(node, "code", TypeConvert.ToString(_code), null);
            
            return node;
        }
        
        /// <summary>
        /// Passing doc in keeps the element in this same document so it can be appended as the
        /// root; the null name yields the default result element.
        /// </summary>
        public virtual XmlDocument ToXmlDocument()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(ToXmlNode(doc, null));
            return doc;
        }
        
        #endregion
        
        #region Read and write fast method

        /// <summary>
        /// Read the object's data from xml reader.
        /// </summary>
        /// <param name="reader">XmlReader</param>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            // Read before the attribute walk, since after MoveToNextAttribute the reader's
            // IsEmptyElement and Name describe an attribute rather than the element.
            bool isEmpty = reader.IsEmptyElement;
            string nodeName = reader.Name;

            // Parsing xml attributes
            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            OnBeforeParse(context);

            while(reader.MoveToNextAttribute()) 
            {
                switch(reader.Name) 
                {
                    case "code":
                        _code = reader.Value;
                        break;
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }   // End switch
            }

            // For example, LoadXml("<result code=\"0\"/>") sets Code to "0", finds the element
            // empty, runs OnAfterParse and returns here without reading further.
            if (isEmpty) 
            {
                OnAfterParse(context);
                return;
            }
            
            // bypassRead marks that a hook already moved the reader onto the next node, so the
            // loop must not Read again or it would skip a sibling.
            bool bypassRead = false;
            while (bypassRead || reader.Read())
            {
                bypassRead = false;
                // Nested end tags are consumed by child handling, so the first end tag reached
                // here closes this element.
                if (reader.NodeType == XmlNodeType.EndElement)
                    break;

                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            default:
                                // An override must leave the reader just past the child, as Skip
                                // does, because the loop will not read again.
                                OnReadChildNode(reader, context);
                                bypassRead = true;
                                break;
                        }
                        break;
                }   // End switch
            }   // End while

            OnAfterParse(context);
        }
        
        /// <summary>
        /// Write the object's data to xml writer.
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        /// <param name="name">xml element node's name</param>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            
            if (name == null || name.Length < 1) name = "result";
            
			writer.WriteStartElement(name);

            // Append xml attributes

            XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code), null);

            // The code attribute and any hook attributes are written before OnAppendChildNodes,
            // because an XmlWriter cannot add attributes after element content has begun.
            OnAppendAttributes(writer);

            OnAppendChildNodes(writer);
            
			writer.WriteEndElement();
        }
        
        #endregion
        
        #region IXmlDocument Members
        
        /// <summary>
        /// The stream and the reader built on it are not closed here, so the caller keeps ownership
        /// of the stream. MoveToContent skips any declaration, comments and whitespace so ReadFrom
        /// starts on the root element, which it needs for IsEmptyElement and Name.
        /// </summary>
        public virtual void Load(System.IO.Stream stream)
        {
            XmlTextReader reader = new XmlTextReader(stream);
            // A null resolver stops the reader from fetching external resources, such as a
            // referenced DTD, while parsing.
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }
        
        public virtual void Load(string fileName)
        {
            // The file is opened read-only with a 1024*1024 = 1,048,576-byte buffer and
            // FileShare.Read, so other processes may read it meanwhile but not write it; a missing
            // file makes FileMode.Open throw before any parsing.
            XmlTextReader reader = new XmlTextReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1024*1024));
            try
            {
                reader.XmlResolver = null;
                reader.MoveToContent();
                ReadFrom(reader);
            }
            finally
            {
                // Closing the reader in finally also closes the file stream, even when parsing
                // throws.
                reader.Close();
            }
        }
        
        /// <summary>
        /// The caller keeps ownership of txtReader; it is not closed here.
        /// </summary>
        public virtual void Load(System.IO.TextReader txtReader)
        {
            XmlTextReader reader = new XmlTextReader(txtReader);
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }
        
        /// <summary>
        /// A null xml makes the StringReader constructor throw ArgumentNullException before any
        /// parsing starts.
        /// </summary>
        public virtual void LoadXml(string xml)
        {
            XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xml));
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }
        
        #endregion
        
        /// <summary>
        /// Convert the xml node to xml string.
        /// </summary>
        /// <returns>The string of xml</returns>
        public override string ToString()
        {
            // Setup settings
            XmlWriterSettings settings = new XmlWriterSettings();
            // No indentation and no XML declaration give a one-line fragment such as <result
            // code="0" />.
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            // Create string builder
            StringBuilder sb = new StringBuilder();
            // Create xml writer
            XmlWriter writer = XmlWriter.Create(sb, settings);
            
            WriteTo(writer, null);
            
            // Close flushes buffered output into sb; reading sb earlier could return partial XML.
            writer.Close();
            
            return sb.ToString();
        }
        
        #region Events Functions
        
        protected virtual void OnBeforeParse(Hashtable context)
        {
        }
        
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        {
        }
        
        /// <summary>
        /// Invoke this function to read a child xml node during "FromXmlNode" if no child node loader is found.
        /// </summary>
        /// <param name="node">The child xml node.</param>
        /// <param name="context">User data, store member variables needed.</param>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        {
        }
        
        /// <summary>
        /// Invoke this function to read a child xml node during "ReadFrom" if no child node loader is found.
        /// The function must be a new one of FromXmlNode(...), because it uses the reader instead of the data node object to read xml nodes.
        /// </summary>
        /// <param name="reader">The xml reader positioned on the child node.</param>
        /// <param name="context">User data, store member variables needed.</param>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            // Skip passes over the whole child subtree, end tag included, leaving the reader on
            // the next node; ReadFrom sets bypassRead for that reason.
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

    
    [Serializable]
    public class Result : ResultBase
    {
        
        #region Constructor and Deconstructor
        
        public Result()
        {
        }

        public Result(IXmlDocument document) : base (document)
        {
        }

        public Result(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }

        #endregion
    }
}
