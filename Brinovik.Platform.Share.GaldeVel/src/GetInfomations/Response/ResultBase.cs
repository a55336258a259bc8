/*
 * Represents a result element with its code attribute and an optional infomations child, and can
 * act as the root XML document itself. Load and LoadXml open an XmlTextReader over a file, a
 * stream, a text reader or a string, move to the root element and hand it to ReadFrom; FromXmlNode
 * does the same job from a DOM node. Parsing stores code, builds a new Infomations under this
 * object for each infomations child, and routes everything else through protected virtual hooks
 * that share a per-call Hashtable context. ToXmlNode, ToXmlDocument, WriteTo and ToString write
 * the result back under the name result unless another name is given.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
    [Serializable]
    public abstract class ResultBase : IXmlDocument, IXmlNode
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

        #region ResultBase Ç…ñÒÇÈ ÉÅÉìÉoÅ[

        /// <summary>
        /// Kept as read, as a string; nothing here checks its value.
        /// </summary>
        private string _code = null;
        public string Code { get { return _code; } set { _code = value; } }

        /// <summary>
        /// Null until an infomations child is parsed or the property is set. While it is null, both
        /// write paths leave it out.
        /// </summary>
        private Infomations _infomations = null;
        public Infomations Infomations { get { return _infomations; } set { _infomations = value; } }
        #endregion

        #region ResultBase ÇÃÇ‹Ç∆Ç›åˆí†ñÒåæ
        /// <summary>
        /// With no outer document, the result is its own document, so children created during
        /// parsing receive this object as their Document.
        /// </summary>
        public ResultBase()
        {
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

        #endregion

        #region ResultBase Ç™é¿┤éÇ∑ÇÈèàóù

        #region IXmlNode ÉÅÉìÉoÅ[ÇÃé¿ëï

        public virtual void FromXmlNode(XmlNode node)
        {
            // node must be an element, because its Attributes collection is enumerated directly.
            if (node == null) { throw new ArgumentNullException("node"); }
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);
            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "code":
                        _code = attr.Value;
                        break;
                    default:
                        OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                }
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    // Each infomations child builds a new object, so if several appear only the
                    // last one is kept.
                    case "infomations":
                        _infomations = new Infomations(_document, this);
                        _infomations.FromXmlNode(child);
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
            // A null or empty name falls back to result.
            if (name == null || name.Length < 1) name = "result";
            XmlElement node = null;
            // Without a document, a new one is made with the element as its root. Otherwise the
            // element is returned unattached.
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
            if (_infomations != null) node.AppendChild(_infomations.ToXmlNode(doc, "infomations"));
            return node;
        }

        #endregion

        #region IXmlDocument ÉÅÉìÉoÅ[ÇÃé¿ëï

        /// <summary>
        /// Passes the new document so that ToXmlNode creates the element in it without attaching
        /// it, then makes the element the root. Passing null would build the element in a separate
        /// document.
        /// </summary>
        public virtual XmlDocument ToXmlDocument()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(this.ToXmlNode(doc, null));
            return doc;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }
            // Captured before the attributes are visited, because on an attribute these properties
            // describe the attribute instead of the element.
            bool isEmptyElement = reader.IsEmptyElement;
            string name = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = name;
            OnBeforeParse(context);
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "code":
                        _code = reader.Value;
                        break;
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }
            // A self-closing result has no children to read, so parsing ends with the reader on
            // the element.
            if (isEmptyElement) { OnAfterParse(context); return; }
            // Trace <result code="0"><infomations/><extra/></result>: code becomes "0", a new
            // Infomations reads its element, extra is skipped onto </result>, and because
            // haveAlreadyRead is set the loop checks that end tag without another Read and stops.
            bool haveAlreadyRead = false;
            while (haveAlreadyRead || reader.Read())
            {
                haveAlreadyRead = false;
                if (reader.NodeType == XmlNodeType.EndElement) { break; }
                if (reader.NodeType != XmlNodeType.Element) { continue; }
                switch (reader.Name)
                {
                    case "infomations":
                        // The new Infomations receives the shared document and this result as its
                        // parent.
                        _infomations = new Infomations(_document, this);
                        _infomations.ReadFrom(reader);
                        break;
                    default:
                        // An override must move the reader past the element; otherwise the same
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
            if (name == null || name.Length < 1) name = "result";
            writer.WriteStartElement(name);
            // code is written first, so any attributes from OnAppendAttributes follow it and all
            // attributes precede the infomations child.
            XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code), null);
            OnAppendAttributes(writer);
            if (_infomations != null) { _infomations.WriteTo(writer, "infomations"); }
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        public virtual void Load(Stream stream)
        {
            // The reader is never closed here, so the stream stays open and remains the caller's
            // to dispose.
            XmlTextReader reader = new XmlTextReader(stream);
            // A null XmlResolver stops the reader from fetching external DTDs or entities.
            reader.XmlResolver = null;
            // MoveToContent skips the declaration, comments and whitespace so that ReadFrom starts
            // on the root element.
            reader.MoveToContent();
            ReadFrom(reader);

        }

        public virtual void Load(string fileName)
        {
            // This method owns the FileStream, which has a buffer of 1024 * 1024 bytes. Closing
            // the reader in finally also closes the file, even when parsing throws.
            XmlTextReader reader = new XmlTextReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024));
            try
            {
                reader.XmlResolver = null;
                reader.MoveToContent();
                ReadFrom(reader);
            }
            finally
            {
                reader.Close();
            }
        }

        public virtual void Load(TextReader txtReader)
        {
            // As with Load(Stream), the text reader is not closed here and stays with the caller.
            XmlTextReader reader = new XmlTextReader(txtReader);
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);

        }

        public virtual void LoadXml(string xml)
        {
            // Parses the string through a StringReader, with the same resolver and positioning as
            // the other loaders.
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }
        #endregion

        public override string ToString()
        {
            XmlWriterSettings ws = new XmlWriterSettings();
            ws.Indent = false;
            ws.OmitXmlDeclaration = true;
            StringBuilder sb = new StringBuilder();
            // Closing the writer flushes it into the builder. The output has no declaration and no
            // indentation.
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
            // Skip consumes the element and its descendants and stops on the following node.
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
