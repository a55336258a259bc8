using Kumaraji.Xml.Stxd;
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionRelationByUser.Request
{
    /// <summary>
    /// <para>Implementation class of the XML element type <subscription> (This is a base class).</para>
    /// </summary>
    [Serializable]
    public abstract class SubscriptionBase : IXmlNode
    {
        #region Public properties
        /// <summary>
        /// <para>Instance of document (Implements IXmlDocument).</para>
        /// </summary>
        public virtual IXmlDocument Document
        {
            get
            {
                return _document;
            }
            set
            {
                _document = value;
            }
        }

        /// <summary>
        /// <para>Parent node (Implements IXmlDocument).</para>
        /// </summary>
        public virtual IXmlNode Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        public string UserAccount
        {
            get
            {
                return _userAccount;
            }
            set
            {
                _userAccount = value;
            }
        }

        public string ProdCode
        {
            get
            {
                return _prodCode;
            }
            set
            {
                _prodCode = value;
            }
        }

        #endregion

        #region Private fields
        private IXmlDocument _document=null;
        private IXmlNode _parent=null;
        /// <summary>
        /// Here user-account is a plain string attribute, not a child element.
        /// </summary>
        private string _userAccount;
        private string _prodCode;

        #endregion

        #region Constructors
        /// <summary>
        /// <para>Initializes a new instance of the SubscriptionBase class.</para>
        /// </summary>
        public SubscriptionBase() 
        {
        }

        /// <summary>
        /// <para>Initializes a new instance of the SubscriptionBase class.</para>
        /// </summary>
        /// <param name="document">Instance of document (Implements IXmlDocument).</param>
        public SubscriptionBase(IXmlDocument document) 
        {
            _document=document;
        }

        /// <summary>
        /// <para>Initializes a new instance of the SubscriptionBase class.</para>
        /// </summary>
        /// <param name="document">Instance of document (Implements IXmlDocument).</param>
        /// <param name="parent">Parent node (Implements IXmlDocument).</param>
        public SubscriptionBase(IXmlDocument document, IXmlNode parent) 
        {
            // Both references are stored as given, and neither is checked for null. With the
            // parameterless constructor, Document stays null.
            _document=document;
            _parent=parent;
        }

        #endregion

        #region Methods implemented IXmlComplexType
        /// <summary>
        /// <para>Read within this object from a specified System.Xml.XmlNode.</para>
        /// </summary>
        /// <param name="node">A XmlNode to read from.</param>
        public virtual void FromXmlNode(XmlNode node)
        {
            if(node==null)
                throw new System.ArgumentNullException("node");

            // A new context table is made for each call and passed to every hook. "_NodeName"
            // holds the element's actual name.
            Hashtable context=new Hashtable();
            context["_NodeName"]=node.Name;
            OnBeforeParse(context);

            // node must be an element, because XmlNode.Attributes is null for other node types and
            // this loop would then throw.
            foreach(System.Xml.XmlAttribute attr in node.Attributes)
            {
                switch(attr.Name)
                {
                    case "user-account":
                        _userAccount=attr.Value;
                        continue;
                    case "prod-code":
                        _prodCode=attr.Value;
                        continue;
                    // Attributes other than the two known ones go to OnReadAttribute. The base
                    // hook ignores them, so they are dropped on a round trip.
                    default:
                        //other attributes...
                        OnReadAttribute(attr.Name,attr.Value,context);
                        continue;
                }
            }

            // There are no known children. Every child node, including text, whitespace and
            // comments, reaches OnReadChildNode.
            foreach(System.Xml.XmlNode chilNd in node.ChildNodes)
            {
                switch(chilNd.Name)
                {
                    default:
                        //other elements...
                        OnReadChildNode(chilNd,context);
                        continue;
                }
            }	
            // OnAfterParse runs once after attributes and children, even when there are none.
            OnAfterParse(context);
        }
        /// <summary>
        /// <para>Writes this object to an XML document.</para>
        /// </summary>
        /// <param name="doc">The System.Xml.XmlDocument to append the XML tree to.</param>
        /// <param name="name">name of root node.</param>
        public virtual XmlNode ToXmlNode(XmlDocument doc,string name)
        {
            //create root element.
            XmlElement elme;
            // A null or empty name falls back to "subscription".
            if(string.IsNullOrEmpty(name))name="subscription";
            // With no document, a new one is made and the element becomes its root. It is
            // reachable only through OwnerDocument.
            if(doc==null)
            {
                doc=new XmlDocument();
                elme = doc.CreateElement(name);
                doc.AppendChild(elme); //if no parents
            }
            else
            {
                // With a given document, the element is returned unattached for the enclosing
                // element to append.
                elme = doc.CreateElement(name);
                //parent will be appended outside this method.
            }

            //add attributes
            DomHelper.AddAttribute(elme,"user-account",TypeConvert.ToString(_userAccount),null);
            // Attributes are added in this order: user-account, then prod-code.
            DomHelper.AddAttribute(elme,"prod-code",TypeConvert.ToString(_prodCode),null);

            return elme;
        }

        /// <summary>
        /// <para>Read within this object from a TextReader.</para>
        /// </summary>
        /// <param name="reader">A TextReader to read from.</param>
        public virtual void ReadFrom(System.Xml.XmlReader reader)
        {
            // Precondition: the reader is on this element's start tag. With no Load methods here,
            // the caller positions it.
            if(reader==null)
                throw new System.ArgumentNullException("reader");

            //Check if current node is empty. If so, do not move to next.
            bool isEmpty=reader.IsEmptyElement;
            //Current node name
            string nodeName=reader.Name;
            // The empty flag and name were captured above before moving onto attributes. On an
            // attribute node, IsEmptyElement is false and Name is the attribute's name.
            Hashtable context=new Hashtable();
            context["_NodeName"]=nodeName;
            OnBeforeParse(context);

            //Reads attributes.
            while(reader.MoveToNextAttribute())
            {
                switch(reader.Name)
                {
                    case "user-account":
                        _userAccount=reader.Value;
                        continue;
                    case "prod-code":
                        _prodCode=reader.Value;
                        continue;
                    default:
                        //other attributes...
                        OnReadAttribute(reader.Name,reader.Value,context);
                        continue;
                }
            }
            
            //If empty element is empty, do not go to next.
            if(isEmpty)
            {
                // An empty <subscription/> has no end tag to consume. The caller's next Read moves
                // past it.
                OnAfterParse(context);
                return;
            }


            // breakFlg means the reader already sits on the next node, after OnReadChildNode's
            // default Skip. Calling Read again would jump over a sibling.
            bool breakFlg=false;
            //Reads child elements.
            while( (breakFlg)||reader.Read())
            {
                breakFlg=false;
                // The first EndElement here is this element's own end tag, because each child is
                // consumed whole. The reader is left on it for the enclosing parser.
                if(reader.NodeType==XmlNodeType.EndElement)
                {
                    //If currnt node is the end of this node, escape the while loop.
                    break;
                }
                else if (reader.NodeType == XmlNodeType.Element)
                {
                    // An override of OnReadChildNode(XmlReader) must leave the reader past the
                    // whole child, or the loop meets it again and never ends. Non-element nodes
                    // fall through to Read.
                    switch(reader.Name)
                    {
                        default:
                            //other elements...
                            OnReadChildNode(reader,context);
                            //By default, XmlReader.ReadXXXX do not move to next.
                            //breakFlg=true makes skip read.Read().
                            breakFlg=true;
                            continue;
                    }
                }
            }
            // If the input ends first, Read returns false and OnAfterParse still runs.
            OnAfterParse(context);
        }

        /// <summary>
        /// <para>Writes this object to a XML stream.</para>
        /// </summary>
        /// <param name="writer">The destination XmlWriter.</param>
        /// <param name="name">name of root node.</param>
        public virtual void WriteTo(XmlWriter writer,string name)
        {
            if(writer==null)
                throw new System.ArgumentNullException("writer");
            
            //write start element tag
            if(string.IsNullOrEmpty(name))name="subscription";
            writer.WriteStartElement(name);

            //write attributes
            XmlWriterHelper.AddAttribute(writer,"user-account",TypeConvert.ToString(_userAccount),null);
            XmlWriterHelper.AddAttribute(writer,"prod-code",TypeConvert.ToString(_prodCode),null);
            // OnAppendAttributes must run before OnAppendChildNodes, because XmlWriter cannot add
            // attributes once element content has started.
            OnAppendAttributes(writer);
            OnAppendChildNodes(writer);
            //write end element tag
            writer.WriteEndElement();
        }

        #endregion

        #region Methods for loading and writing xml.
        /// <summary>
        /// <para>Gets XML tree as string.</para>
        /// </summary>
        /// <returns>XML string.</returns>
        public override string ToString()
        {
            //using indented xml takes long time.

            XmlWriterSettings settings = new XmlWriterSettings(); 
            settings.Indent = false; 
            //keep out xml declarations
            settings.OmitXmlDeclaration = true; 

            StringBuilder sb=new StringBuilder();
            // Indentation is off and the declaration is omitted, so the output is this element
            // alone on one line.
            XmlWriter writer = XmlWriter.Create(sb, settings); 
            WriteTo(writer,null);
            // Close flushes the writer into sb. Reading sb earlier could give partial output.
            writer.Close();

            return sb.ToString();
        }

        #endregion

        #region Methods for extentions
        /// <summary>
        /// <para>Called before parsing child nodes and attributes.</para>
        /// </summary>
        /// <param name="context">Hash context contains following items:
        /// _NodeName : node name being parsed now.</param>
        protected virtual void OnBeforeParse(System.Collections.Hashtable context)
        {
            //NOP
        }

        /// <summary>
        /// <para>Called while parsing other attribute exist.</para>
        /// </summary>
        /// <param name="name">Attribute name being parsed now.</param>
        /// <param name="value">Attribute value being parsed now.</param>
        /// <param name="context">Hash context contains following items:
        /// _NodeName : node name being parsed now.</param>
        protected virtual void OnReadAttribute(string name,string value,System.Collections.Hashtable context)
        {
            //NOP
        }

        /// <summary>
        /// <para>Called while parsing other child node exist.</para>
        /// </summary>
        /// <param name="node">Parsing XmlNode now.</param>
        /// <param name="context">Hash context contains following items:
        /// _NodeName : node name being parsed now.</param>
        protected virtual void OnReadChildNode(System.Xml.XmlNode node,System.Collections.Hashtable context)
        {
            //NOP
        }

        /// <summary>
        /// <para>Called while parsing other child node exist.</para>
        /// </summary>
        /// <param name="reader">Current System.Xml.XmlReader for parsing.
        /// This method do not have to Read or Skip node.</param>
        /// <param name="context">Hash context contains following items:
        /// _NodeName : node name being parsed now.</param>
        protected virtual void OnReadChildNode(System.Xml.XmlReader reader,System.Collections.Hashtable context)
        {
            //Default implement skips until next node by passing context state.
            reader.Skip();
        }

        /// <summary>
        /// <para>Called after parsing child nodes and attributes.</para>
        /// </summary>
        /// <param name="context">Hash context contains following items:
        /// _NodeName : node name being parsed now.</param>
        protected virtual void OnAfterParse(System.Collections.Hashtable context)
        {
            //NOP
        }

        /// <summary>
        /// <para>Called before writing out attributes.</para>
        /// </summary>
        /// <param name="writer">Current System.Xml.XmlWriter.</param>
        protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer)
        {
            //NOP
        }

        /// <summary>
        /// <para>Called before writing out child elements.</para>
        /// </summary>
        /// <param name="writer">Current System.Xml.XmlWriter.</param>
        protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer)
        {
            //NOP
        }

        #endregion
    }
}
