/*
 * Maps an ivr element with one price attribute to and from an object, using either a DOM node or a
 * streaming XmlReader/XmlWriter. Parsing always runs OnBeforeParse, then the attributes, then the
 * children, then OnAfterParse. These steps share one Hashtable context whose _NodeName entry holds
 * the element name. The protected hooks let a subclass take unknown attributes and children and
 * add its own output. Ivr is the concrete class and only forwards its constructors.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Response {
    //IvrPay->Response
    [Serializable()]
    public abstract class IvrBase:Kumaraji.Xml.Stxd.IXmlNode {
        public virtual Kumaraji.Xml.Stxd.IXmlDocument Document {
            get{return m_document;}
            set{m_document=value;}
        }
        #region Root Node's Properties
        /// <summary>
        /// Document and Parent are set only by the constructors and the setters; neither parse
        /// method touches them.
        /// </summary>
        private Kumaraji.Xml.Stxd.IXmlDocument m_document=null;
        public virtual Kumaraji.Xml.Stxd.IXmlNode Parent {
            get{return m_parent;}
            set{m_parent=value;}
        }
        private Kumaraji.Xml.Stxd.IXmlNode m_parent=null;
        public string Price {
            get{return m_price;}
            set{m_price=value;}
        }
        /// <summary>
        /// Raw attribute text, kept unconverted; it stays null until a price attribute is read or
        /// the property is set.
        /// </summary>
        private string m_price=null;
        #endregion
        #region Root Node's C-R-U-D Operations
		public IvrBase() {}
        public IvrBase(Kumaraji.Xml.Stxd.IXmlDocument document) {
            m_document=document;
        }
        public IvrBase(Kumaraji.Xml.Stxd.IXmlDocument document,Kumaraji.Xml.Stxd.IXmlNode parent) {
            m_document=document;
            m_parent=parent;
        }
        /// <summary>
        /// Fields are not reset first, so on a reused instance a node without price keeps the
        /// earlier value. The element has no known children, so every child node, text included,
        /// goes to OnReadChildNode.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node) {
            if(node==null)throw new ArgumentNullException("node");
            Hashtable context=new Hashtable();
            context["_NodeName"]=node.Name;
            OnBeforeParse(context);
            foreach(XmlAttribute attr in node.Attributes) {
                string attrName=attr.Name;
                switch(attrName){
                    case "price":{
                        m_price=attr.Value;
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
                OnReadChildNode(child,context);
            }
            OnAfterParse(context);
        }
        /// <summary>
        /// An empty or null name falls back to ivr. When doc is null, the element becomes the root
        /// of a new document; otherwise it is only created in doc and the caller must append it.
        /// The OnAppend hooks are not called here.
        /// </summary>
        public virtual XmlNode ToXmlNode(XmlDocument doc,string name) {
            if(name==null||name.Length<1)name="ivr";
            XmlElement node;
            if(doc==null) {
                doc=new XmlDocument();
                node=doc.CreateElement(name);
                doc.AppendChild(node);
            } else{
                node=doc.CreateElement(name);
            }
            #region Root Node's Properties
            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node,"price",Kumaraji.Xml.Stxd.TypeConvert.ToString(m_price),null);
            #endregion
            return node;
        }
        public virtual void ReadFrom(XmlReader reader) {
            if(reader==null)throw new ArgumentNullException("reader");
            // Read before the attribute loop, because afterwards the reader sits on an attribute,
            // where IsEmptyElement reports false.
            bool isEmptyElement=reader.IsEmptyElement;
            string readerName=reader.Name;
            Hashtable context=new Hashtable();
            context["_NodeName"]=readerName;
            OnBeforeParse(context);
            while(reader.MoveToNextAttribute()) {
                string attrName=reader.Name;
                switch(attrName){
                    case "price":{
                        m_price=reader.Value;
                        break;
                    }
                    default:{
                        OnReadAttribute(reader.Name,reader.Value,context);
                        break;
                    }
                }
            }
            // For an empty element there is no child loop, and the reader stays on the element or
            // its last attribute, so the caller's next Read moves past it.
            if(isEmptyElement)OnAfterParse(context);
            else{
                bool skipRead=false;
                // skipRead stops an extra Read after a hook has already moved on. For
                // <ivr><a/><b/></ivr>, Read reaches a, and Skip leaves the reader on b. The loop
                // then handles b without reading, and Skip leaves it on </ivr>, where the loop
                // ends.
                while(skipRead||reader.Read()) {
                    skipRead=false;
                    // Each child is consumed whole by its hook, so the first EndElement seen here
                    // is this element's own end tag.
                    if(reader.NodeType==XmlNodeType.EndElement)break;
                    if(reader.NodeType!=XmlNodeType.Element)continue;
                    string childName=reader.Name;
                    OnReadChildNode(reader,context);
                    skipRead=true;
                }
                OnAfterParse(context);
            }
        }
        public virtual void WriteTo(XmlWriter writer,string name) {
            if(writer==null)throw new ArgumentNullException("writer");
            if(name==null||name.Length<1)name="ivr";
            writer.WriteStartElement(name);
            #region Root Node's Properties
            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer,"price",Kumaraji.Xml.Stxd.TypeConvert.ToString(m_price),null);
            // The hook runs before any child content, because attributes can only be written while
            // the start tag is still open.
            OnAppendAttributes(writer);
            #endregion
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }
        public override string ToString() {
            XmlWriterSettings settings=new XmlWriterSettings();
            settings.Indent=false;//不将xml的内容进行缩进 
            settings.OmitXmlDeclaration=true;//忽略xml声明 
            StringBuilder sb=new StringBuilder();
            // A null name makes WriteTo use ivr, and Close flushes the writer's buffered output
            // into sb before it is read.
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
namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Response {
    [Serializable()]
    public class Ivr:Brinovik.Platform.Share.GaldeVel.IvrPay.Response.IvrBase{
		public Ivr():base() { }
		public Ivr(Kumaraji.Xml.Stxd.IXmlDocument document):base(document) { }
		public Ivr(Kumaraji.Xml.Stxd.IXmlDocument document,Kumaraji.Xml.Stxd.IXmlNode parent):base(document,parent) { }
    }
}
