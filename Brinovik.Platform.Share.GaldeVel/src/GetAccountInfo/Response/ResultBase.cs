using Kumaraji.Xml.Stxd;
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.GetAccountInfo.Response
{
    /// <summary>
    /// <para>Implementation class of the XML element type <result> (This is a base class).</para>
    /// </summary>
    [Serializable]
    public abstract class ResultBase : IXmlDocument, IXmlNode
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

        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }

        public UserAccount UserAccount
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

        #endregion

        #region Private fields
        private IXmlDocument _document=null;
        private IXmlNode _parent=null;
        private string _code;
        private UserAccount _userAccount;

        #endregion

        #region Constructors
        /// <summary>
        /// <para>Initializes a new instance of the ResultBase class.</para>
        /// </summary>
        public ResultBase() 
        {
            // A root <result> is its own document, so the parameterless constructor points
            // Document at this object. Child objects made while parsing inherit that document.
            _document=this;
        }

        /// <summary>
        /// <para>Initializes a new instance of the ResultBase class.</para>
        /// </summary>
        /// <param name="document">Instance of document (Implements IXmlDocument).</param>
        public ResultBase(IXmlDocument document) 
        {
            _document=document;
        }

        /// <summary>
        /// <para>Initializes a new instance of the ResultBase class.</para>
        /// </summary>
        /// <param name="document">Instance of document (Implements IXmlDocument).</param>
        /// <param name="parent">Parent node (Implements IXmlDocument).</param>
        public ResultBase(IXmlDocument document, IXmlNode parent) 
        {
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

            // A new context table is made for each call and shared by all hooks of this parse.
            // "_NodeName" holds the element's actual name.
            Hashtable context=new Hashtable();
            context["_NodeName"]=node.Name;
            OnBeforeParse(context);

            // node must be an element, because XmlNode.Attributes is null for other node types and
            // this loop would then throw.
            foreach(System.Xml.XmlAttribute attr in node.Attributes)
            {
                switch(attr.Name)
                {
                    case "code":
                        _code=attr.Value;
                        continue;
                    // Attributes other than "code" go to OnReadAttribute. The base hook ignores
                    // them, so they are lost on a round trip unless a subclass keeps them.
                    default:
                        //other attributes...
                        OnReadAttribute(attr.Name,attr.Value,context);
                        continue;
                }
            }

            // ChildNodes includes text, whitespace and comments. Only nodes named "user-account"
            // are parsed here, and everything else reaches OnReadChildNode.
            foreach(System.Xml.XmlNode chilNd in node.ChildNodes)
            {
                switch(chilNd.Name)
                {
                    case "user-account":
                        // Each <user-account> child replaces any earlier one, so only the last
                        // survives. It gets this result's document and this object as its parent.
                        _userAccount=new UserAccount(_document,this);
                        _userAccount.FromXmlNode(chilNd);
                        continue;
                    default:
                        //other elements...
                        OnReadChildNode(chilNd,context);
                        continue;
                }
            }	
            // OnAfterParse runs once after all attributes and children, even when there are none.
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
            // A null or empty name falls back to "result".
            if(string.IsNullOrEmpty(name))name="result";
            // With no document, a new one is made and the element becomes its root. It is
            // reachable only through the returned element's OwnerDocument.
            if(doc==null)
            {
                doc=new XmlDocument();
                elme = doc.CreateElement(name);
                doc.AppendChild(elme); //if no parents
            }
            else
            {
                // With a given document, the element is returned unattached for the caller to
                // append. ToXmlDocument relies on this, and user-account below is appended to elme
                // under the same rule.
                elme = doc.CreateElement(name);
                //parent will be appended outside this method.
            }

            //add attributes
            DomHelper.AddAttribute(elme,"code",TypeConvert.ToString(_code),null);

            //add child element
            if(_userAccount!=null)elme.AppendChild(_userAccount.ToXmlNode(doc,"user-account"));
            return elme;
        }

        /// <summary>
        /// <para>Writes this object to an XML document.</para>
        /// </summary>
        /// <returns>A System.Xml.XmlDocument with the element tree.</returns>
        public virtual XmlDocument ToXmlDocument()
        {
            //We can't declare to derived class due to Silverlight doesn't support covariant return types.
            XmlDocument doc;
            doc=new XmlDocument();
            doc.AppendChild(ToXmlNode(doc,null));
            return doc;
        }

        /// <summary>
        /// <para>Read within this object from a TextReader.</para>
        /// </summary>
        /// <param name="reader">A TextReader to read from.</param>
        public virtual void ReadFrom(System.Xml.XmlReader reader)
        {
            // Precondition: the reader is on this element's start tag, as the Load methods arrange
            // with MoveToContent.
            if(reader==null)
                throw new System.ArgumentNullException("reader");

            //Check if current node is empty. If so, do not move to next.
            bool isEmpty=reader.IsEmptyElement;
            //Current node name
            string nodeName=reader.Name;
            // isEmpty and nodeName were captured above before moving onto attributes. On an
            // attribute node, IsEmptyElement is false and Name is the attribute's name.
            Hashtable context=new Hashtable();
            context["_NodeName"]=nodeName;
            OnBeforeParse(context);

            //Reads attributes.
            while(reader.MoveToNextAttribute())
            {
                switch(reader.Name)
                {
                    case "code":
                        _code=reader.Value;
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
                // An empty <result/> has no end tag to consume, and UserAccount stays as it was.
                // The caller's next Read moves past the element.
                OnAfterParse(context);
                return;
            }


            // breakFlg means the reader already sits on the next node, after OnReadChildNode's
            // default Skip. Calling Read again would jump over that sibling.
            bool breakFlg=false;
            //Reads child elements.
            while( (breakFlg)||reader.Read())
            {
                breakFlg=false;
                // The first EndElement reached here is this element's own end tag, because every
                // child is consumed whole. The method returns with the reader on it.
                if(reader.NodeType==XmlNodeType.EndElement)
                {
                    //If currnt node is the end of this node, escape the while loop.
                    break;
                }
                else if (reader.NodeType == XmlNodeType.Element)
                {
                    // Text, whitespace and comments match neither branch and are passed over by
                    // the Read in the loop condition.
                    switch(reader.Name)
                    {
                        case "user-account":
                            _userAccount=new UserAccount(_document,this);
                            _userAccount.ReadFrom(reader);
                            // No breakFlg is set here, so the next Read moves off wherever
                            // UserAccount.ReadFrom stops. This relies on it stopping on the
                            // child's own end tag, as ReadFrom in this class does.
                            continue;
                        // An override of OnReadChildNode(XmlReader) must leave the reader past the
                        // whole child. If it stays on the child, the loop meets that element again
                        // and never ends.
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
            // If the input ends before the end tag, Read returns false and OnAfterParse still
            // runs.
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
            if(string.IsNullOrEmpty(name))name="result";
            writer.WriteStartElement(name);

            //write attributes
            XmlWriterHelper.AddAttribute(writer,"code",TypeConvert.ToString(_code),null);
            // OnAppendAttributes must come before the user-account child, because XmlWriter cannot
            // add attributes once element content has started.
            OnAppendAttributes(writer);
            // A null UserAccount writes no <user-account> element. Anything from
            // OnAppendChildNodes comes after it.
            if(_userAccount!=null)_userAccount.WriteTo(writer,"user-account");
            OnAppendChildNodes(writer);
            //write end element tag
            writer.WriteEndElement();
        }

        #endregion

        #region Methods for loading and writing xml.
        /// <summary>
        /// <para>Read within this object from a Stream.</para>
        /// </summary>
        /// <param name="stream">The stream to read from.</param>
        public virtual void Load(Stream stream)
        {
            XmlTextReader reader=new XmlTextReader(stream);
            // MoveToContent skips the XML declaration, whitespace and comments, so ReadFrom starts
            // on the root element.
            reader.MoveToContent();
            ReadFrom(reader);
        }

        /// <summary>
        /// <para>Read within this object from a specified file.</para>
        /// </summary>
        /// <param name="fileName">The destination XmlWriter.</param>
        public virtual void Load(string fileName)
        {
            // The file is opened read-only with FileShare.Read, so others may read but not write
            // while it is open. The buffer is 8192*128 = 1,048,576 bytes.
            XmlTextReader reader=new XmlTextReader(new FileStream(fileName,FileMode.Open,FileAccess.Read,FileShare.Read,8192*128));
            try
            {
                reader.MoveToContent();
                ReadFrom(reader);
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// <para>Read within this object from a TextReader.</para>
        /// </summary>
        /// <param name="txtReader">A TextReader from which the XML is read.</param>
        public virtual void Load(System.IO.TextReader txtReader)
        {
            XmlTextReader reader=new XmlTextReader(txtReader);
            reader.MoveToContent();
            ReadFrom(reader);
        }

        /// <summary>
        /// <para>Read within this object from a specified xml string.</para>
        /// </summary>
        /// <param name="xml">XML String.</param>
        public virtual void LoadXml(string xml)
        {
            // A null xml makes StringReader throw ArgumentNullException before any parsing.
            XmlTextReader reader=new XmlTextReader(new StringReader(xml));
            reader.MoveToContent();
            ReadFrom(reader);
        }

        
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
