/*
 * Holds an item element's uri and seq-no attributes as strings and converts the item to and from
 * XML, through an XmlNode tree or through an XmlReader and XmlWriter. Both read paths copy those
 * two attributes into the fields and pass every other attribute and child to the protected virtual
 * hooks, which by default store nothing. A per-call Hashtable context holding the element name
 * under "_NodeName" travels through the hooks for one parse. Writing emits uri and seq-no first
 * and then whatever the hooks add, under the name item unless another name is given.
 */
using System;
using System.Xml;
using System.Collections;
using System.IO;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Response
{


    [Serializable]
    public abstract class ItemBase: IXmlNode
    {
        #region IXmlNode ÉÅÉìÉoÅ[

        private IXmlDocument _document = null;
        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        private IXmlNode _parent = null;
        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
        #endregion

        #region ItemBase Ç…ñÒÇÈ ÉÅÉìÉoÅ[

        /// <summary>
        /// Kept exactly as read, with no trimming or format check. Parsing never clears it, so a
        /// missing attribute leaves any earlier value in place.
        /// </summary>
        private string _uri = null;
        public string Uri { get { return _uri; } set { _uri = value; } }

        /// <summary>
        /// Stored as text, so no numeric parse or range check applies.
        /// </summary>
        private string _seqNo = null;
        public string SeqNo { get { return _seqNo; } set { _seqNo = value; } }
        #endregion

        #region ItemBase ÇÃÇ‹Ç∆Ç›åˆí†ñÒåæ
        public ItemBase()
        {
        }

        public ItemBase(IXmlDocument document)
        {
            _document = document;

        }

        public ItemBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;

        }

        #endregion

        #region ItemBase Ç™é¿┤éÇ∑ÇÈèàóù

        #region IXmlNode ÉÅÉìÉoÅ[ÇÃé¿ëï

        /// <summary>
        /// node must be an element, because its Attributes collection is enumerated directly. Names
        /// are matched case-sensitively, so only the exact spellings uri and seq-no are captured.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);
            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "uri":
                        _uri = attr.Value;
                        break;
                    case "seq-no":
                        _seqNo = attr.Value;
                        break;
                    default:
                        OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                }
            }
            // No child element is recognised. Text and comment nodes arrive here too, and the
            // default hook ignores them.
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    default:
                        OnReadChildNode(child, context);
                        break;
                }
            }
            OnAfterParse(context);
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) name = "item";
            XmlElement node = null;
            // Without a document, a new one is made with the element as its root. Otherwise the
            // element is returned unattached for the caller to append.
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
            // Only uri and seq-no are written on this path; the OnAppend hooks take part only in
            // WriteTo.
            DomHelper.AddAttribute(node, "uri", TypeConvert.ToString(_uri), null);
            DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(_seqNo), null);
            return node;
        }

        #endregion

        #region IXmlDocument ÉÅÉìÉoÅ[ÇÃé¿ëï
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }
            // Captured before the attribute loop, because on an attribute IsEmptyElement and Name
            // describe the attribute, not the element.
            bool isEmptyElement = reader.IsEmptyElement;
            string name = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = name;
            OnBeforeParse(context);
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "uri":
                        _uri = reader.Value;
                        break;
                    case "seq-no":
                        _seqNo = reader.Value;
                        break;
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }
            // A self-closing element has no children or end tag, so parsing ends here with the
            // reader on the element.
            if (isEmptyElement) { OnAfterParse(context); return; }
            // Trace <item uri="u" seq-no="3"><note/></item>: the fields become "u" and "3", note
            // is skipped onto </item>, and because haveAlreadyRead is set the loop checks that end
            // tag without another Read and stops.
            bool haveAlreadyRead = false;
            while (haveAlreadyRead || reader.Read())
            {
                haveAlreadyRead = false;
                // Child elements are consumed by the hook, so the first end tag seen is this
                // element's own.
                if (reader.NodeType == XmlNodeType.EndElement) { break; }
                if (reader.NodeType != XmlNodeType.Element) { continue; }
                switch (reader.Name)
                {
                    default:
                        // An override must advance the reader past the element; otherwise the same
                        // element is handled again and the loop never ends.
                        OnReadChildNode(reader, context);
                        haveAlreadyRead = true;
                        break;
                }
            }
            OnAfterParse(context);
        }

        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
            if (name == null || name.Length < 1) name = "item";
            writer.WriteStartElement(name);
            // uri and seq-no come before OnAppendAttributes, so a subclass's attributes follow
            // them, and all attributes precede OnAppendChildNodes.
            XmlWriterHelper.AddAttribute(writer, "uri", TypeConvert.ToString(_uri), null);
            XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo), null);
            OnAppendAttributes(writer);
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        #endregion

        public override string ToString()
        {
            XmlWriterSettings ws = new XmlWriterSettings();
            ws.Indent = false;
            ws.OmitXmlDeclaration = true;
            StringBuilder sb = new StringBuilder();
            // Closing the writer flushes it into the builder. The output carries no declaration
            // and no indentation.
            XmlWriter wr = XmlWriter.Create(sb, ws);
            this.WriteTo(wr, null);
            wr.Close();
            return sb.ToString();
        }

        protected virtual void OnBeforeParse(Hashtable context)
        {
        }
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        {
        }
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        {

        }
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            // Skip consumes the whole element and leaves the reader on the node after it.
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
}
