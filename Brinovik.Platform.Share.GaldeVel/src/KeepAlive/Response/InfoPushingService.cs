/*
 * Maps an XML element, by default named info-pushing-service, to an object holding two optional
 * child objects, infomations and simple-infomations, and back again. Parsing runs through either
 * FromXmlNode on a loaded DOM node or ReadFrom on a forward-only reader, and both build each child
 * with this object's document and itself as parent before handing the child its own element.
 * Output goes through ToXmlNode into a DOM or WriteTo into a writer, and ToString is built on
 * WriteTo. Protected virtual hooks, called in a fixed order, let a subclass handle attributes and
 * unknown children; by default they do nothing, and unknown reader children are skipped.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
    [Serializable]
    public abstract class InfoPushingServiceBase : Kumaraji.Xml.Stxd.IXmlNode
    {
        #region Members
        
        // Parent document object
        private IXmlDocument _document = null;
        // Parent object
        private IXmlNode _parent = null;

        private Infomations _infomations = null;
        private SimpleInfomations _simpleInfomations = null;
        
        #endregion
        
        #region Constructor and Deconstructor
        
        /// <summary>
        /// Leaves document and parent null, so children created while parsing also receive a null
        /// document.
        /// </summary>
        public InfoPushingServiceBase()
        {
        }

        public InfoPushingServiceBase(IXmlDocument document)
        {
            _document = document;
        }

        public InfoPushingServiceBase(IXmlDocument document, IXmlNode parent)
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

        public Infomations Infomations
        {
            get { return _infomations; }
            set { _infomations = value; }
        }

        public SimpleInfomations SimpleInfomations
        {
            get { return _simpleInfomations; }
            set { _simpleInfomations = value; }
        }

        #endregion
        
        
        #region IXmlNode Members
        
        /// <summary>
        /// Runs OnBeforeParse, then passes every attribute to OnReadAttribute (none is recognised
        /// here), then dispatches each child, then OnAfterParse. Fields are not cleared first, so a
        /// child element missing from the node keeps whatever object an earlier parse stored.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");
            
            // Parsing xml attributes
            Hashtable context = new Hashtable();
            // The context table lives for one parse call and is handed to every hook; _NodeName
            // records the element's name so hooks can tell which element they are in.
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

            // ChildNodes also yields text, comment and whitespace nodes; their names match no
            // case, so they reach OnReadChildNode just like unknown elements.
            foreach (XmlNode child in node.ChildNodes) 
            {
                switch(child.Name) 
                {
                    // A repeated infomations element replaces the earlier object, so the last one
                    // wins; simple-infomations behaves the same way.
                    case "infomations":
                        _infomations = new Infomations(_document, this);
                        _infomations.FromXmlNode(child);
                        break;
                    case "simple-infomations":
                        _simpleInfomations = new SimpleInfomations(_document, this);
                        _simpleInfomations.FromXmlNode(child);
                        break;
                    default:
                        OnReadChildNode(child, context);
                        break;
                }   // End switch
            }
            OnAfterParse(context);
        }
        
        /// <summary>
        /// With a null doc a new document is made and the element becomes its root; otherwise the
        /// element is created in doc but left unattached, so the caller must append it. Children
        /// are created in the same doc, which lets AppendChild accept them.
        /// </summary>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) name = "info-pushing-service";
            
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
            
            
            // Null children are omitted. No hook is called in this method, so anything written by
            // overrides of the append hooks appears only in WriteTo output.
            if (_infomations != null) node.AppendChild(_infomations.ToXmlNode(doc, "infomations"));
            if (_simpleInfomations != null) node.AppendChild(_simpleInfomations.ToXmlNode(doc, "simple-infomations"));
            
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
            // IsEmptyElement and Name must be read now, while the reader is on the element itself;
            // once MoveToNextAttribute runs they describe an attribute instead.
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

            // A self-closing element has no children and no end tag, so parsing ends here with the
            // reader still on this element or one of its attributes; the caller's next Read moves
            // past it.
            if (isEmpty) 
            {
                OnAfterParse(context);
                return;
            }
            
            // bypassRead is set after a hook has already moved the reader onto the following node,
            // so the loop skips its own Read and does not lose that sibling. After a known child's
            // ReadFrom the reader is on the child's end tag, or on the child itself when it is
            // empty, so a normal Read is still needed.
            bool bypassRead = false;
            while (bypassRead || reader.Read())
            {
                bypassRead = false;
                // The first end tag met at this level is this element's own, because nested end
                // tags are consumed by the child reads; the reader is left on it.
                if (reader.NodeType == XmlNodeType.EndElement)
                    break;

                switch (reader.NodeType)
                {
                    // Text, whitespace and other non-element nodes match no case and are passed
                    // over by the next Read.
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            case "infomations":
                                _infomations = new Infomations(_document, this);
                                _infomations.ReadFrom(reader);
                                break;
                            case "simple-infomations":
                                _simpleInfomations = new SimpleInfomations(_document, this);
                                _simpleInfomations.ReadFrom(reader);
                                break;
                            default:
                                // An override must leave the reader just past the child element,
                                // as Skip does, because bypassRead stops the loop from reading
                                // again.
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
            
            // A null or empty name falls back to info-pushing-service; ToString relies on this by
            // passing null.
            if (name == null || name.Length < 1) name = "info-pushing-service";
            
			writer.WriteStartElement(name);

            // Append xml attributes

            OnAppendAttributes(writer);

            // OnAppendAttributes runs before any child is written because an XmlWriter cannot add
            // attributes to an element once its content has started.
            if (_infomations != null) _infomations.WriteTo(writer, "infomations");
            if (_simpleInfomations != null) _simpleInfomations.WriteTo(writer, "simple-infomations");


            // Children added by the hook follow the two known children.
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
            // No indentation and no XML declaration give a one-line fragment, such as
            // <info-pushing-service><infomations /></info-pushing-service> when only an empty
            // Infomations is set.
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            // Create string builder
            StringBuilder sb = new StringBuilder();
            // Create xml writer
            XmlWriter writer = XmlWriter.Create(sb, settings);
            
            WriteTo(writer, null);
            
            // Close flushes the writer's buffered output into sb; reading sb before this could
            // return incomplete XML.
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
            // Skip moves past the whole child subtree, end tag included, leaving the reader on the
            // next node; this is why ReadFrom sets bypassRead after this call.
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
    public class InfoPushingService : InfoPushingServiceBase
    {
        
        #region Constructor and Deconstructor
        
        public InfoPushingService()
        {
        }

        public InfoPushingService(IXmlDocument document) : base (document)
        {
        }

        public InfoPushingService(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }

        #endregion
    }
}
