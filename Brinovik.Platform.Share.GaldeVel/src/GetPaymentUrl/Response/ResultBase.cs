/*
 * Maps a result element, with a code attribute and an optional payment child, between XML and an
 * object in both directions. Reading goes through either an XmlNode tree (FromXmlNode) or a
 * forward-only XmlReader (ReadFrom), which every Load overload and LoadXml reach once the reader
 * is moved to the root element. Writing goes to a DOM node (ToXmlNode, ToXmlDocument) or an
 * XmlWriter (WriteTo, used by ToString). Both read paths call the protected hooks in the same
 * order: OnBeforeParse first, then one call per unknown attribute and child, then OnAfterParse.
 * All hooks in one parse share a single Hashtable context, and each Payment created receives this
 * object's owner document and this object as its parent.
 */
using System;
using System.Xml;
using System.Text;
using System.IO;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Response
{
    [Serializable]
    public abstract class ResultBase : IXmlDocument, IXmlNode
    {
        private Payment _payment;
        private IXmlDocument _document = null;
        private IXmlNode _parent = null;
        private string _code = null;
    
        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public string Code 
        {
            get { return _code; }
            set { _code = value; }
        }

        public Payment Payment
        {
            get { return _payment; }
            set { _payment = value; }
        }
    
        public ResultBase()
        {
            // Without an owner, the result acts as its own document, so payments created while
            // parsing get this object as both document and parent.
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

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");
            // The context is passed to every hook in this parse, and "_NodeName" gives subclasses
            // the name of the element being read.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);

            foreach (XmlAttribute attribute in node.Attributes)
            {
                switch (attribute.Name)
                {
                    // Only the code attribute is mapped; every other attribute goes to the hook,
                    // which ignores it by default.
                    case "code": _code = attribute.Value; break;
                    default: OnReadAttribute(attribute.Name, attribute.Value, context); break;
                }
            }

            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    // Each payment child creates a fresh Payment, so if there are several payment
                    // children, the last one wins.
                    case "payment": _payment = new Payment(_document, this); _payment.FromXmlNode(child); break;
                    // Other child nodes, including text and whitespace, go to the hook, which
                    // ignores them by default.
                    default: OnReadChildNode(child, context); break;
                }
            }
            OnAfterParse(context);
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to "result", which is how ToXmlDocument gets its
            // root name.
            if (name == null || name.Length < 1) name = "result";
            XmlElement node;

            // If no document is given, one is created and the node becomes its root; if a document
            // is given, the node is created but not attached, and the caller must append it.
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
            if (_payment != null) node.AppendChild(_payment.ToXmlNode(doc, "payment"));
            return node;
        }

        public virtual XmlDocument ToXmlDocument()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(ToXmlNode(doc, null));
            return doc;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            // IsEmptyElement and Name are read before moving to the attributes, because once the
            // reader sits on an attribute they describe that attribute instead.
            bool isEmptyElement = reader.IsEmptyElement;
            string localName = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = localName;
            OnBeforeParse(context);

            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "code": _code = reader.Value; break;
                    default: OnReadAttribute(reader.Name, reader.Value, context); break;
                }
            }

            // A self-closing element has no children and no end tag, so reading further would
            // consume the following sibling's nodes.
            if (isEmptyElement)
            {
                OnAfterParse(context);
            }
            else
            {
                // The flag skips the next Read after a hook that has already advanced the reader,
                // since the default Skip leaves it on the node after the unknown element; an extra
                // Read would silently drop that node.
                bool skiping = false;

                while (skiping || reader.Read())
                {
                    skiping = false;

                    // Nested end tags are consumed by the child readers, so the first end tag met
                    // here is this element's own.
                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        break;
                    }
                
                    if (reader.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                
                    switch (reader.Name)
                    {
                        case "payment": _payment = new Payment(_document, this); _payment.ReadFrom(reader); break;
                        default: OnReadChildNode(reader, context); skiping = true; break;
                    }
                }
                OnAfterParse(context);
            }
        }

        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            if (name == null || name.Length < 1) name = "result";
            writer.WriteStartElement(name);

            XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code), null);
            // Custom attributes must be written here, before payment, because XmlWriter cannot add
            // attributes once child content has started.
            OnAppendAttributes(writer);
            if (_payment != null) _payment.WriteTo(writer, "payment");
            
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        public virtual void Load(Stream stream)
        {
            XmlTextReader reader = new XmlTextReader(stream);
            // A null resolver keeps the reader from fetching external resources such as DTDs.
            reader.XmlResolver = null;
            // MoveToContent skips the declaration, comments and whitespace, so ReadFrom starts on
            // the root element.
            reader.MoveToContent();
            ReadFrom(reader);
        }

        public virtual void Load(string fileName)
        {
            // Opens the file read-only with a 1 MiB buffer and disposes the stream after parsing;
            // the other overloads leave disposal of their stream or reader to the caller.
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 0x100000))
            {
                XmlTextReader reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                reader.MoveToContent();
                ReadFrom(reader);
            }
        }

        public virtual void Load(TextReader txtReader)
        {
            XmlTextReader reader = new XmlTextReader(txtReader);
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }

        public virtual void LoadXml(string xml)
        {
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }

        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            // The output is a single unindented line with no XML declaration.
            settings.OmitXmlDeclaration = true;
            StringBuilder builder = new StringBuilder();
            XmlWriter xmlWriter = XmlWriter.Create(builder, settings);
            WriteTo(xmlWriter, null);
            // Close flushes the writer; reading the builder before this could return truncated
            // output.
            xmlWriter.Close();
            return builder.ToString();
        }
        
        protected virtual void OnBeforeParse(Hashtable context){}
        protected virtual void OnReadAttribute(string name, string value, Hashtable context){}
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context){}
        /// <summary>
        /// Overrides must leave the reader past the child element, as Skip does, because ReadFrom
        /// examines the current node next without calling Read again.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }
        protected virtual void OnAfterParse(Hashtable context){}
        protected virtual void OnAppendAttributes(XmlWriter writer){}
        protected virtual void OnAppendChildNodes(XmlWriter writer){}
    }
}
