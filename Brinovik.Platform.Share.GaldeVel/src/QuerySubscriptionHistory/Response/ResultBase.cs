/*
 * Reads and writes a result root that carries a code attribute and may hold one subscriptions
 * child, built as a Subscriptions object linked back to this root. The class is both IXmlDocument
 * and IXmlNode, so a default-constructed instance acts as its own document. The Load overloads and
 * LoadXml open an XmlTextReader with no resolver, move to the root element and hand over to
 * ReadFrom. ToString, WriteTo, ToXmlNode and ToXmlDocument produce output. Parsing calls
 * OnBeforeParse, attributes, children and OnAfterParse in that order, with a shared Hashtable
 * context holding _NodeName.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Response {
    //QuerySubscriptionHistory->Response
    [Serializable()]
    public abstract class ResultBase:Kumaraji.Xml.Stxd.IXmlDocument,Kumaraji.Xml.Stxd.IXmlNode {
        public virtual Kumaraji.Xml.Stxd.IXmlDocument Document {
            get{return m_document;}
            set{m_document=value;}
        }
        #region Root Node's Properties
        private Kumaraji.Xml.Stxd.IXmlDocument m_document=null;
        public virtual Kumaraji.Xml.Stxd.IXmlNode Parent {
            get{return m_parent;}
            set{m_parent=value;}
        }
        private Kumaraji.Xml.Stxd.IXmlNode m_parent=null;
        public string Code {
            get{return m_code;}
            set{m_code=value;}
        }
        private string m_code=null;
        #region Child Nodes's Properties
        /// <summary>
        /// Null until a subscriptions child is parsed or assigned; both output paths skip it while
        /// null.
        /// </summary>
        private Subscriptions m_subscriptions;
        public  Subscriptions Subscriptions {
            get{return m_subscriptions;}
            set{m_subscriptions=value;}
        }
        #endregion
        #endregion
        #region Root Node's C-R-U-D Operations
        /// <summary>
        /// A standalone root is its own document, so children created while parsing receive this
        /// instance as both document and parent.
        /// </summary>
        public ResultBase() {
            m_document=this;
        }
        /// <summary>
        /// Used when this node sits inside another document; children parsed later inherit that
        /// document, not this instance.
        /// </summary>
        public ResultBase(Kumaraji.Xml.Stxd.IXmlDocument document) {
            m_document=document;
        }
        public ResultBase(Kumaraji.Xml.Stxd.IXmlDocument document,Kumaraji.Xml.Stxd.IXmlNode parent) {
            m_document=document;
            m_parent=parent;
        }
        public virtual void FromXmlNode(XmlNode node) {
            if(node==null)throw new ArgumentNullException("node");
            Hashtable context=new Hashtable();
            context["_NodeName"]=node.Name;
            OnBeforeParse(context);
            // Only code is stored directly; any other attribute goes to OnReadAttribute with the
            // shared context.
            foreach(XmlAttribute attr in node.Attributes) {
                string attrName=attr.Name;
                switch(attrName){
                    case "code":{
                        m_code=attr.Value;
                        break;
                    }
                    default:{
                        OnReadAttribute(attr.Name,attr.Value,context);
                        break;
                    }
                }
            }
            foreach(XmlNode child in node.ChildNodes) {
                string childName=child.Name;
                switch(childName){
                    // Each subscriptions child builds a fresh object, so a second occurrence
                    // replaces the first. When the child is absent, the field keeps whatever value
                    // it had.
                    case "subscriptions":{
                        m_subscriptions=new Subscriptions(m_document,this);
                        m_subscriptions.FromXmlNode(child);
                        break;
                    }
                    default:{
                        OnReadChildNode(child,context);
                        break;
                    }
                }
            }
            OnAfterParse(context);
        }
        public virtual XmlNode ToXmlNode(XmlDocument doc,string name) {
            if(name==null||name.Length<1)name="result";
            XmlElement node;
            if(doc==null) {
                doc=new XmlDocument();
                node=doc.CreateElement(name);
                doc.AppendChild(node);
            } else{
                node=doc.CreateElement(name);
            }
            #region Root Node's Properties
            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node,"code",Kumaraji.Xml.Stxd.TypeConvert.ToString(m_code),null);
            #region Child Nodes's Properties
            // The child is created in the same doc, which XmlDocument requires before AppendChild
            // accepts it.
            if(m_subscriptions!=null)node.AppendChild(m_subscriptions.ToXmlNode(doc,"subscriptions"));
            #endregion
            #endregion
            return node;
        }
        public virtual XmlDocument ToXmlDocument() {
            XmlDocument doc=new XmlDocument();
            // Passing a non-null doc makes ToXmlNode create the element without appending it, so
            // it is appended here once as the root. With null, the element would belong to a
            // different document.
            doc.AppendChild(ToXmlNode(doc,null));
            return doc;
        }
        public virtual void ReadFrom(XmlReader reader) {
            if(reader==null)throw new ArgumentNullException("reader");
            // Captured before the attribute loop moves the reader onto attributes, where
            // IsEmptyElement is false.
            bool isEmptyElement=reader.IsEmptyElement;
            string readerName=reader.Name;
            Hashtable context=new Hashtable();
            context["_NodeName"]=readerName;
            OnBeforeParse(context);
            while(reader.MoveToNextAttribute()) {
                string attrName=reader.Name;
                switch(attrName){
                    case "code":{
                        m_code=reader.Value;
                        break;
                    }
                    default:{
                        OnReadAttribute(reader.Name,reader.Value,context);
                        break;
                    }
                }
            }
            if(isEmptyElement)OnAfterParse(context);
            else{
                bool skipRead=false;
                while(skipRead||reader.Read()) {
                    skipRead=false;
                    if(reader.NodeType==XmlNodeType.EndElement)break;
                    if(reader.NodeType!=XmlNodeType.Element)continue;
                    string childName=reader.Name;
                    switch(childName){
                        case "subscriptions":{
                            m_subscriptions=new Subscriptions(m_document,this);
                            // skipRead stays false, so the loop then calls Read. This relies on
                            // the child's ReadFrom leaving the reader on the child's last node, as
                            // this class's own ReadFrom does.
                            m_subscriptions.ReadFrom(reader);
                            break;
                        }
                        default:{
                            OnReadChildNode(reader,context);
                            // The default hook calls Skip, which already lands on the next
                            // sibling; another Read there would silently pass over one node.
                            skipRead=true;
                            break;
                        }
                    }
                }
                OnAfterParse(context);
            }
        }
        public virtual void WriteTo(XmlWriter writer,string name) {
            if(writer==null)throw new ArgumentNullException("writer");
            if(name==null||name.Length<1)name="result";
            writer.WriteStartElement(name);
            #region Root Node's Properties
            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer,"code",Kumaraji.Xml.Stxd.TypeConvert.ToString(m_code),null);
            // Hook attributes go out before the child element, while the start tag is still open
            // for attributes.
            OnAppendAttributes(writer);
            #region Child Nodes's Properties
            if(m_subscriptions!=null)m_subscriptions.WriteTo(writer,"subscriptions");
            #endregion
            #endregion
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }
        public virtual void Load(Stream stream) {
            // The reader is not closed, so the stream stays open and remains the caller's to
            // dispose.
            XmlTextReader reader=new XmlTextReader(stream);
            // With no resolver, external DTDs and entities are not fetched while reading.
            reader.XmlResolver=null;
            // Skips the declaration, whitespace, comments and doctype, so ReadFrom starts on the
            // root element as it expects.
            reader.MoveToContent();
            ReadFrom(reader);
        }
        public virtual void Load(string fileName) {
            // The file is opened read-only with shared reads and a 1 MB buffer. The using block
            // disposes the stream even when parsing throws.
            using(FileStream stream=new FileStream(fileName,FileMode.Open,FileAccess.Read,FileShare.Read,1*1024*1024)) {
                XmlTextReader reader=new XmlTextReader(stream);
                try {
                    reader.XmlResolver=null;
                    reader.MoveToContent();
                    ReadFrom(reader);
                } finally {
                    reader.Close();
                }
            }
        }
        public virtual void Load(System.IO.TextReader txtReader) {
            XmlTextReader reader=new XmlTextReader(txtReader);
            reader.XmlResolver=null;
            reader.MoveToContent();
            ReadFrom(reader);
        }
        public virtual void LoadXml(string xml) {
            // A null xml makes the StringReader constructor throw ArgumentNullException before any
            // parsing happens.
            XmlTextReader reader=new XmlTextReader(new System.IO.StringReader(xml));
            reader.XmlResolver=null;
            reader.MoveToContent();
            ReadFrom(reader);
        }
        public override string ToString() {
            XmlWriterSettings settings=new XmlWriterSettings();
            settings.Indent=false;//不将xml的内容进行缩进 
            settings.OmitXmlDeclaration=true;//忽略xml声明 
            StringBuilder sb=new StringBuilder();
            XmlWriter writer=XmlWriter.Create(sb,settings);
            WriteTo(writer,null);
            writer.Close();
            return sb.ToString();
        }
        #endregion
        #region Virtual Methods
        protected virtual void OnBeforeParse(Hashtable context) { }
        protected virtual void OnReadAttribute(string name,string value,Hashtable context) { }
        protected virtual void OnReadChildNode(XmlNode node,Hashtable context) { }
        protected virtual void OnReadChildNode(XmlReader reader,Hashtable context) { reader.Skip(); }
        protected virtual void OnAfterParse(Hashtable context) { }
        protected virtual void OnAppendAttributes(XmlWriter writer) { }
        protected virtual void OnAppendChildNodes(XmlWriter writer) { }
        #endregion
    }

}
