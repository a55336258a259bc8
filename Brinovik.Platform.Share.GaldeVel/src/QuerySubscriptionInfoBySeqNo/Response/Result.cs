/*
 * Converts a result root with a code attribute and at most one stored subscription child to and
 * from objects, through DOM nodes or streaming readers and writers. A default-constructed
 * ResultBase is its own document. Children it creates get that document and this node as parent,
 * which ties the parsed tree to one root. The Load overloads and LoadXml prepare an XmlTextReader
 * and delegate to ReadFrom. Parsing runs hooks in a fixed order with a shared context, and the
 * concrete Result only forwards constructors.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionInfoBySeqNo.Response {
    //QuerySubscriptionInfoBySeqNo->Response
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
        /// Null until a subscription child is parsed or assigned; output skips it while null.
        /// </summary>
        private Subscription m_subscription;
        public  Subscription Subscription {
            get{return m_subscription;}
            set{m_subscription=value;}
        }
        #endregion
        #endregion
        #region Root Node's C-R-U-D Operations
        /// <summary>
        /// Makes the instance its own document, so a standalone Result can be parsed without
        /// supplying one.
        /// </summary>
        public ResultBase() {
            m_document=this;
        }
        public ResultBase(Kumaraji.Xml.Stxd.IXmlDocument document) {
            m_document=document;
        }
        /// <summary>
        /// For a result nested inside another tree: the given document and parent are stored as is
        /// and later passed on to any parsed subscription.
        /// </summary>
        public ResultBase(Kumaraji.Xml.Stxd.IXmlDocument document,Kumaraji.Xml.Stxd.IXmlNode parent) {
            m_document=document;
            m_parent=parent;
        }
        public virtual void FromXmlNode(XmlNode node) {
            if(node==null)throw new ArgumentNullException("node");
            Hashtable context=new Hashtable();
            context["_NodeName"]=node.Name;
            OnBeforeParse(context);
            // Only code is stored; other attributes reach OnReadAttribute, in document order.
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
                    // A repeated subscription child replaces the earlier object, because a new one
                    // is created each time. An absent child leaves the field unchanged, so the
                    // field is not cleared on a reused instance.
                    case "subscription":{
                        m_subscription=new Subscription(m_document,this);
                        m_subscription.FromXmlNode(child);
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
            // An empty or null name falls back to result. When doc is given, the element is
            // created but not attached; the caller must append it.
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
            // The child element is built in the same doc, as XmlDocument requires for AppendChild.
            if(m_subscription!=null)node.AppendChild(m_subscription.ToXmlNode(doc,"subscription"));
            #endregion
            #endregion
            return node;
        }
        public virtual XmlDocument ToXmlDocument() {
            XmlDocument doc=new XmlDocument();
            // ToXmlNode gets this document, so it creates the element unattached and it is
            // appended here as the single root.
            doc.AppendChild(ToXmlNode(doc,null));
            return doc;
        }
        public virtual void ReadFrom(XmlReader reader) {
            if(reader==null)throw new ArgumentNullException("reader");
            // Taken before the attribute loop, since on an attribute node IsEmptyElement is false.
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
                    // Children are consumed whole, so this EndElement is the result element's own
                    // closing tag.
                    if(reader.NodeType==XmlNodeType.EndElement)break;
                    // Text, whitespace and comments between children are passed over here.
                    if(reader.NodeType!=XmlNodeType.Element)continue;
                    string childName=reader.Name;
                    switch(childName){
                        case "subscription":{
                            m_subscription=new Subscription(m_document,this);
                            // No skipRead is set here, so the next Read moves past wherever the
                            // child's ReadFrom stopped, which for this pattern is the child's end
                            // tag or empty element.
                            m_subscription.ReadFrom(reader);
                            break;
                        }
                        default:{
                            OnReadChildNode(reader,context);
                            // After Skip the reader already sits on the next sibling, so the loop
                            // must test that node before calling Read again.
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
            // Hook attributes must be written before the child starts, while the start tag still
            // accepts attributes.
            OnAppendAttributes(writer);
            #region Child Nodes's Properties
            if(m_subscription!=null)m_subscription.WriteTo(writer,"subscription");
            #endregion
            #endregion
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }
        public virtual void Load(Stream stream) {
            // The reader is left open, so the stream remains owned by the caller.
            XmlTextReader reader=new XmlTextReader(stream);
            // Disables resolution of external DTDs and entities for this reader.
            reader.XmlResolver=null;
            // Moves past the prolog to the root element, where ReadFrom expects to start.
            reader.MoveToContent();
            ReadFrom(reader);
        }
        public virtual void Load(string fileName) {
            // The using block closes the file stream when parsing ends or throws; the reader
            // itself is not closed separately here.
            using(FileStream stream=new FileStream(fileName,FileMode.Open,FileAccess.Read,FileShare.Read,1*1024*1024)) {
                XmlTextReader reader=new XmlTextReader(stream);
                reader.XmlResolver=null;
                reader.MoveToContent();
                ReadFrom(reader);
            }
        }
        public virtual void Load(System.IO.TextReader txtReader) {
            XmlTextReader reader=new XmlTextReader(txtReader);
            reader.XmlResolver=null;
            reader.MoveToContent();
            ReadFrom(reader);
        }
        public virtual void LoadXml(string xml) {
            // A null xml makes the StringReader constructor throw ArgumentNullException.
            XmlTextReader reader=new XmlTextReader(new System.IO.StringReader(xml));
            reader.XmlResolver=null;
            reader.MoveToContent();
            ReadFrom(reader);
        }
        public override string ToString() {
            XmlWriterSettings settings=new XmlWriterSettings();
            // With Indent off and the declaration omitted, a result with code 0 and no child gives
            // a single line such as <result code="0" />, provided the helper writes the value as
            // given.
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
namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionInfoBySeqNo.Response {
    [Serializable()]
    public class Result:Brinovik.Platform.Share.GaldeVel.QuerySubscriptionInfoBySeqNo.Response.ResultBase{
		public Result():base() { }
		public Result(Kumaraji.Xml.Stxd.IXmlDocument document):base(document) { }
		public Result(Kumaraji.Xml.Stxd.IXmlDocument document,Kumaraji.Xml.Stxd.IXmlNode parent):base(document,parent) { }
    }
}
