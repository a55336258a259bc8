/*
 * Carries a user account's name, activate-code and password as strings and converts them to and
 * from a user-account element. FromXmlNode and ReadFrom copy those three attributes from an
 * XmlNode, or from an XmlReader positioned on the element. Any other attribute and every child go
 * to protected virtual hooks that by default keep nothing. The hooks share a per-call Hashtable
 * that holds the element name under "_NodeName". ToXmlNode, WriteTo and ToString emit the three
 * attributes in the order name, activate-code, password.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Request
{
    [Serializable]
    public abstract class UserAccountBase: IXmlNode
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

        #region UserAccountBase Ç…ñÒÇÈ ÉÅÉìÉoÅ[

        /// <summary>
        /// Holds the name attribute as read. Parsing does not clear it when the attribute is
        /// absent, so a reused instance keeps its earlier value.
        /// </summary>
        private string _name = null;
        public string Name { get { return _name; } set { _name = value; } }

        private string _activateCode = null;
        public string ActivateCode { get { return _activateCode; } set { _activateCode = value; } }

        /// <summary>
        /// Stored and written as plain attribute text, exactly as supplied.
        /// </summary>
        private string _password = null;
        public string Password { get { return _password; } set { _password = value; } }
        #endregion

        #region UserAccountBase ÇÃÇ‹Ç∆Ç›åˆí†ñÒåæ
        public UserAccountBase()
        {
        }

        public UserAccountBase(IXmlDocument document)
        {
            _document = document;

        }

        public UserAccountBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;

        }

        #endregion

        #region UserAccountBase Ç™é¿┤éÇ∑ÇÈèàóù

        #region IXmlNode ÉÅÉìÉoÅ[ÇÃé¿ëï

        /// <summary>
        /// node must be an element, because its Attributes collection is enumerated directly. Names
        /// are matched case-sensitively, so only name, activate-code and password in exactly that
        /// form are captured.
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
                    case "name":
                        _name = attr.Value;
                        break;
                    case "activate-code":
                        _activateCode = attr.Value;
                        break;
                    case "password":
                        _password = attr.Value;
                        break;
                    default:
                        OnReadAttribute(attr.Name, attr.Value, context);
                        break;
                }
            }
            // No child element is recognised. Text and comment nodes also arrive here, and the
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
            // A null or empty name falls back to user-account.
            if (name == null || name.Length < 1) name = "user-account";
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
            // Only the three attributes are written on this path; the OnAppend hooks take part
            // only in WriteTo.
            DomHelper.AddAttribute(node, "name", TypeConvert.ToString(_name), null);
            DomHelper.AddAttribute(node, "activate-code", TypeConvert.ToString(_activateCode), null);
            DomHelper.AddAttribute(node, "password", TypeConvert.ToString(_password), null);
            return node;
        }

        #endregion

        #region IXmlDocument ÉÅÉìÉoÅ[ÇÃé¿ëï

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }
            // Captured before the attribute loop, because once the reader sits on an attribute
            // these properties describe that attribute.
            bool isEmptyElement = reader.IsEmptyElement;
            string name = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = name;
            OnBeforeParse(context);
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "name":
                        _name = reader.Value;
                        break;
                    case "activate-code":
                        _activateCode = reader.Value;
                        break;
                    case "password":
                        _password = reader.Value;
                        break;
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }
            // A self-closing element has no content, so parsing ends with the reader on it.
            if (isEmptyElement) { OnAfterParse(context); return; }
            // Trace <user-account name="n" password="p"><x/></user-account>: name and password are
            // stored, activate-code is left untouched, x is skipped onto the end tag, and the loop
            // stops there without another Read.
            bool haveAlreadyRead = false;
            while (haveAlreadyRead || reader.Read())
            {
                haveAlreadyRead = false;
                // Children are consumed by the hook, so the first end tag seen is this element's
                // own.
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
            if (name == null || name.Length < 1) name = "user-account";
            writer.WriteStartElement(name);
            // The three attributes are written before OnAppendAttributes, so a subclass's
            // attributes follow them, and all attributes precede OnAppendChildNodes.
            XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name), null);
            XmlWriterHelper.AddAttribute(writer, "activate-code", TypeConvert.ToString(_activateCode), null);
            XmlWriterHelper.AddAttribute(writer, "password", TypeConvert.ToString(_password), null);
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
            // Skip moves past the whole element onto the following node.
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
