using System;
using System.Xml;
using System.Text;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
    /// <summary>
    /// Element "switch-result" with no mapped attributes or children. All content passes through
    /// the hooks.
    /// </summary>
    [Serializable]
    public abstract class SwitchResultBase : Kumaraji.Xml.Stxd.IXmlNode
    {
        #region Members
        
        // Parent document object
        private IXmlDocument _document = null;
        // Parent object
        private IXmlNode _parent = null;

        #endregion
        
        #region Constructor and Deconstructor
        
        /// <summary>
        /// Leaves Document and Parent null.
        /// </summary>
        public SwitchResultBase()
        {
        }

        public SwitchResultBase(IXmlDocument document)
        {
            _document = document;
        }

        public SwitchResultBase(IXmlDocument document, IXmlNode parent)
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

        #endregion
        
        
        #region IXmlNode Members
        
        /// <summary>
        /// Builds this object from a DOM element. Every attribute and child goes to the hooks,
        /// which ignore them by default.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");
            
            // Parsing xml attributes
            Hashtable context = new Hashtable();
            // Lets the hooks see the element name, which may differ from the default.
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);

            foreach (XmlAttribute attr in node.Attributes) 
            {
                switch(attr.Name) 
                {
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
        /// With a null doc, the element becomes the root of a new document. Otherwise it is created
        /// but not appended.
        /// </summary>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to "switch-result".
            if (name == null || name.Length < 1) name = "switch-result";
            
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
            
            
            // Hook additions are not applied on this path. They appear only through WriteTo.
            return node;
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
            // Captured before the attribute loop, because the reader then sits on an attribute and
            // these values would change.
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
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }   // End switch
            }

            // A self-closing element has no end tag. Continuing would read into the parent's
            // content.
            if (isEmpty) 
            {
                OnAfterParse(context);
                return;
            }
            
            // Skip already advances to the next node, so that pass must not call Read again.
            bool bypassRead = false;
            while (bypassRead || reader.Read())
            {
                bypassRead = false;
                // The first end tag reached is this element's own, since Skip consumes each
                // child's end tag.
                if (reader.NodeType == XmlNodeType.EndElement)
                    break;

                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            default:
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
            
            if (name == null || name.Length < 1) name = "switch-result";
            
			// Any hook attributes must be written before child content, because XmlWriter cannot
			// add attributes afterwards.
			writer.WriteStartElement(name);

            // Append xml attributes

            OnAppendAttributes(writer);

            OnAppendChildNodes(writer);
            
			writer.WriteEndElement();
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
            // No indentation and no declaration, so the string is only the element markup.
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            // Create string builder
            StringBuilder sb = new StringBuilder();
            // Create xml writer
            XmlWriter writer = XmlWriter.Create(sb, settings);
            
            WriteTo(writer, null);
            
            // Close flushes into the builder before it is read.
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
            // Skips the whole child, including its end tag. ReadFrom relies on this position.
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
    public class SwitchResult : SwitchResultBase
    {
        
        #region Constructor and Deconstructor
        
        public SwitchResult()
        {
        }

        public SwitchResult(IXmlDocument document) : base (document)
        {
        }

        public SwitchResult(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }

        #endregion
    }
}
