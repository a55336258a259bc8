/*
 * Maps a functions element to and from an in-memory list of Function objects, either through an
 * XmlNode tree (FromXmlNode and ToXmlNode) or through a forward-only XmlReader and XmlWriter
 * (ReadFrom and WriteTo). Each parsed function element becomes a Function built with this object's
 * document and this object as its parent, and is appended to Functions in document order.
 * Attributes and other children are not stored here. They go to the protected virtual hooks, which
 * a subclass can override. For one parse, those hooks share a per-call Hashtable context that
 * holds the element name under "_NodeName".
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
    public abstract class FunctionsBase: IXmlNode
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

        #region FunctionsBase Ç…ñÒÇÈ ÉÅÉìÉoÅ[

        /// <summary>
        /// Created once per instance and never replaced, so parsing twice into the same object
        /// appends to the existing list.
        /// </summary>
        private FunctionCollection _functions = new FunctionCollection();
        public FunctionCollection Functions { get { return _functions; } }
        #endregion

        #region FunctionsBase ÇÃÇ‹Ç∆Ç›åˆí†ñÒåæ
        public FunctionsBase()
        {
        }

        public FunctionsBase(IXmlDocument document)
        {
            _document = document;

        }

        public FunctionsBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;

        }

        #endregion

        #region FunctionsBase Ç™é¿┤éÇ∑ÇÈèàóù

        #region IXmlNode ÉÅÉìÉoÅ[ÇÃé¿ëï

        /// <summary>
        /// node must be an element, because the attribute loop enumerates node.Attributes directly.
        /// Every attribute reaches OnReadAttribute, since the switch has no named cases.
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
                    default:
                        OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                }
            }
            // ChildNodes holds text, comment and whitespace nodes as well as elements. Those have
            // names such as #text, so they fall to OnReadChildNode, whose default ignores them.
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "function":
                        Function function = new Function(_document, this);
                        function.FromXmlNode(child);
                        _functions.Add(function);
                        break;
                    default:
                        OnReadChildNode(child, context);
                        break;
                }
            }
            OnAfterParse(context);
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to functions, so ToXmlNode(doc, "") yields a
            // functions element.
            if (name == null || name.Length < 1) name = "functions";
            XmlElement node = null;
            // Without a document, a new one is made and the element becomes its root. With one,
            // the element is created but left unattached, so the caller must append it.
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
            // Each child is built in the same document as node, which AppendChild requires.
            foreach (Function child in _functions) node.AppendChild(child.ToXmlNode(doc, "function"));
            return node;
        }

        #endregion

        #region IXmlDocument ÉÅÉìÉoÅ[ÇÃé¿ëï

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }
            // IsEmptyElement and Name are captured before moving onto attributes, because once the
            // reader sits on an attribute both describe that attribute instead of the element.
            bool isEmptyElement = reader.IsEmptyElement;
            string name = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = name;
            OnBeforeParse(context);
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }
            // A self-closing element has no end tag to consume, so the hooks finish and the reader
            // is left on that element.
            if (isEmptyElement) { OnAfterParse(context); return; }
            // haveAlreadyRead marks that a hook has already moved the reader to the next node, so
            // the loop must examine that node without calling Read again. Trace <functions
            // a="1"><function/><x/></functions>: a goes to OnReadAttribute, function is parsed and
            // added, x is skipped onto </functions>, and that end tag stops the loop without a
            // further Read.
            bool haveAlreadyRead = false;
            while (haveAlreadyRead || reader.Read())
            {
                haveAlreadyRead = false;
                // Child elements are consumed by their handlers, so the first end tag met here is
                // this element's own, and the reader is left on it.
                if (reader.NodeType == XmlNodeType.EndElement) { break; }
                if (reader.NodeType != XmlNodeType.Element) { continue; }
                switch (reader.Name)
                {
                    case "function":
                        Function child = new Function(_document, this);
                        child.ReadFrom(reader);
                        _functions.Add(child);
                        break;
                    default:
                        // An override must leave the reader past the element it handled. If it
                        // does not move the reader, the same element is handled again and the loop
                        // never ends.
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
            if (name == null || name.Length < 1) name = "functions";
            // Attributes from OnAppendAttributes must be written before any child element, so the
            // order of these calls is fixed.
            writer.WriteStartElement(name);
            OnAppendAttributes(writer);
            foreach (Function child in _functions) child.WriteTo(writer, "function");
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
            // The writer is closed before the builder is read so that buffered output is flushed.
            // The result has no XML declaration and no indentation.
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
            // Skip moves past the whole element, descendants included, onto the following node.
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
