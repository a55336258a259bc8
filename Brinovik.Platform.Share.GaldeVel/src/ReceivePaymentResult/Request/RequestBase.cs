/*
 * Converts a request root that has no attributes of its own and may hold one payment child to and
 * from objects. The payment child is created with this request's document and this node as parent.
 * A default-constructed request is its own document. Parsing passes every attribute and every
 * unknown child to protected hooks in a fixed order with a shared Hashtable context. WriteTo,
 * ToXmlNode and ToString build output, while the Load overloads and LoadXml position an
 * XmlTextReader on the root and call ReadFrom.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Request {
    //ReceivePaymentResult->Request
    [Serializable()]
    public abstract class RequestBase:Kumaraji.Xml.Stxd.IXmlDocument,Kumaraji.Xml.Stxd.IXmlNode {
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
        #region Child Nodes's Properties
        /// <summary>
        /// Null until a payment child is parsed or assigned; output omits it while null.
        /// </summary>
        private Payment m_payment;
        public  Payment Payment {
            get{return m_payment;}
            set{m_payment=value;}
        }
        #endregion
        #endregion
        #region Root Node's C-R-U-D Operations
        /// <summary>
        /// The request acts as its own document, so a parsed Payment sees this instance as both
        /// document and parent.
        /// </summary>
        public RequestBase() {
            m_document=this;
        }
        public RequestBase(Kumaraji.Xml.Stxd.IXmlDocument document) {
            m_document=document;
        }
        public RequestBase(Kumaraji.Xml.Stxd.IXmlDocument document,Kumaraji.Xml.Stxd.IXmlNode parent) {
            m_document=document;
            m_parent=parent;
        }
        public virtual void FromXmlNode(XmlNode node) {
            if(node==null)throw new ArgumentNullException("node");
            Hashtable context=new Hashtable();
            context["_NodeName"]=node.Name;
            OnBeforeParse(context);
            // The request defines no attributes, so each attribute, in document order, is handed
            // to OnReadAttribute.
            foreach(XmlAttribute attr in node.Attributes) {
                string attrName=attr.Name;
                OnReadAttribute(attr.Name,attr.Value,context);
            }
            foreach(XmlNode child in node.ChildNodes) {
                string childName=child.Name;
                switch(childName){
                    // A new Payment is built for each payment child, so a later one replaces an
                    // earlier one. When none appears, the field keeps its previous value.
                    case "payment":{
                        m_payment=new Payment(m_document,this);
                        m_payment.FromXmlNode(child);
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
            // An empty or null name falls back to request. Without a doc, the element becomes the
            // root of a fresh document; with one, the caller must append the result.
            if(name==null||name.Length<1)name="request";
            XmlElement node;
            if(doc==null) {
                doc=new XmlDocument();
                node=doc.CreateElement(name);
                doc.AppendChild(node);
            } else{
                node=doc.CreateElement(name);
            }
            #region Root Node's Properties
            #region Child Nodes's Properties
            // Built in the same doc so AppendChild accepts it. Only the payment child is produced,
            // because the OnAppend hooks run only in WriteTo.
            if(m_payment!=null)node.AppendChild(m_payment.ToXmlNode(doc,"payment"));
            #endregion
            #endregion
            return node;
        }
        public virtual XmlDocument ToXmlDocument() {
            XmlDocument doc=new XmlDocument();
            // The element is created in this doc by ToXmlNode and appended here as the root.
            doc.AppendChild(ToXmlNode(doc,null));
            return doc;
        }
        public virtual void ReadFrom(XmlReader reader) {
            if(reader==null)throw new ArgumentNullException("reader");
            // Stored before attributes are visited, because the reader then moves onto attribute
            // nodes, where IsEmptyElement is false.
            bool isEmptyElement=reader.IsEmptyElement;
            string readerName=reader.Name;
            Hashtable context=new Hashtable();
            context["_NodeName"]=readerName;
            OnBeforeParse(context);
            while(reader.MoveToNextAttribute()) {
                string attrName=reader.Name;
                OnReadAttribute(reader.Name,reader.Value,context);
            }
            // For <request/> there is no content loop; the reader stays on the element or its last
            // attribute, and the caller's next Read moves past it.
            if(isEmptyElement)OnAfterParse(context);
            else{
                bool skipRead=false;
                // Example <request><payment/><x/></request>: Read reaches payment and
                // Payment.ReadFrom consumes it. Read then reaches x, which the default hook skips
                // to </request> with skipRead set, so the loop breaks without another Read.
                while(skipRead||reader.Read()) {
                    skipRead=false;
                    if(reader.NodeType==XmlNodeType.EndElement)break;
                    if(reader.NodeType!=XmlNodeType.Element)continue;
                    string childName=reader.Name;
                    switch(childName){
                        case "payment":{
                            m_payment=new Payment(m_document,this);
                            // The loop calls Read next, relying on the payment reader stopping on
                            // the payment element's last node.
                            m_payment.ReadFrom(reader);
                            break;
                        }
                        default:{
                            OnReadChildNode(reader,context);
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
            if(name==null||name.Length<1)name="request";
            writer.WriteStartElement(name);
            #region Root Node's Properties
            // Only hook attributes can appear, and they must precede the payment child while the
            // start tag is open.
            OnAppendAttributes(writer);
            #region Child Nodes's Properties
            if(m_payment!=null)m_payment.WriteTo(writer,"payment");
            #endregion
            #endregion
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }
        public virtual void Load(Stream stream) {
            // This overload does not close the reader, so the stream stays open for the caller.
            XmlTextReader reader=new XmlTextReader(stream);
            reader.XmlResolver=null;
            reader.MoveToContent();
            ReadFrom(reader);
        }
        public virtual void Load(string fileName) {
            // Opened read-only with shared reads and a 1 MB buffer. The finally block closes the
            // reader, and the using block disposes the stream even on exceptions.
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
            // A null xml throws ArgumentNullException from StringReader. MoveToContent then skips
            // any declaration or comments, so parsing starts at the root element.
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
            // A null name makes WriteTo use request; Close flushes the output into sb before it is
            // returned.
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
