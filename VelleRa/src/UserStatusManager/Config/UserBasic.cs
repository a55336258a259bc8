/*
 * Maps a user's basic logon record (name, password, email and the save-password and auto-logon
 * flags) to and from the attributes of one XML element. Reading works from a DOM node through
 * FromXmlNode or from a streaming XmlReader through ReadFrom. Writing either builds a DOM element
 * or streams to an XmlWriter. Both read paths call the same protected hooks in the same order:
 * OnBeforeParse, OnReadAttribute for unknown attributes, OnReadChildNode for children, then
 * OnAfterParse. They share one Hashtable context that starts with the element name under
 * _NodeName. UserBasic is the concrete subclass and overrides no hook.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.UserStatusManager.Config
{
    [Serializable]
    public abstract class UserBasicBase : IXmlNode
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _email;
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        private bool _savePsw;
        public bool SavePsw
        {
            get { return _savePsw; }
            set { _savePsw = value; }
        }

        private bool _autoLogon;
        public bool AutoLogon
        {
            get { return _autoLogon; }
            set { _autoLogon = value; }
        }

        /// <summary>
        /// Document and Parent are only stored here; none of the parsing or writing code shown
        /// reads them.
        /// </summary>
        private IXmlDocument _document;
        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        private IXmlNode _parent;
        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public UserBasicBase()
            : base() { }
        public UserBasicBase(IXmlDocument document)
            : base() { this._document = document; }
        public UserBasicBase(IXmlDocument document, IXmlNode parent)
            : base() { this._document = document; this._parent = parent; }

        #region IXmlNode 成员

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");

            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);

            foreach (XmlAttribute att in node.Attributes)
            {
                try
                {
                    switch (att.Name)
                    {
                        case "name":
                            _name = att.Value;
                            break;
                        case "password":
                            _password = att.Value;
                            break;
                        case "email":
                            _email = att.Value;
                            break;
                        case "save-psw":
                            // Boolean.Parse accepts only "True" or "False", in any letter case and
                            // with surrounding spaces. A value such as "1" throws and is rethrown
                            // as an invalid-attribute error that names the element, the attribute
                            // and the value.
                            _savePsw = Boolean.Parse(att.Value);
                            break;
                        case "auto-logon":
                            _autoLogon = Boolean.Parse(att.Value);
                            break;
                        default:
                            // Unrecognised attributes go to the hook; the base hook ignores them,
                            // so they are dropped.
                            OnReadAttribute(att.Name, att.Value, context);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    throw StxdParsingException.CreateInvalidAttribute(node.Name, att.Name, att.Value, ex);
                }
            }
            // The element defines no children of its own, so every child node, including text and
            // comments, is passed to OnReadChildNode.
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
            // A null or empty name falls back to the element name user-basic.
            if (name == null || name.Length < 1) { name = "user-basic"; }

            XmlElement node;
            // With no document, a new one is created and the element becomes its root. With a
            // document, the element is created but not appended, so the caller must insert it.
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

            DomHelper.AddAttribute(node, "name", TypeConvert.ToString(_name), null);
            DomHelper.AddAttribute(node, "password", TypeConvert.ToString(_password), null);
            DomHelper.AddAttribute(node, "email", TypeConvert.ToString(_email), null);
            DomHelper.AddAttribute(node, "save-psw", TypeConvert.ToString(_savePsw), "False");
            DomHelper.AddAttribute(node, "auto-logon", TypeConvert.ToString(_autoLogon), "False");

            // Unlike WriteTo, this path does not call OnAppendAttributes or OnAppendChildNodes, so
            // subclass additions appear only in streamed output.
            return node;
        }
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            // Read before MoveToNextAttribute moves the reader onto the attributes, because after
            // that IsEmptyElement and Name describe an attribute, not the element.
            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            OnBeforeParse(context);

            while (reader.MoveToNextAttribute())
            {
                try
                {
                    switch (reader.Name)
                    {
                        case "name":
                            _name = reader.Value;
                            break;
                        case "password":
                            _password = reader.Value;
                            break;
                        case "email":
                            _email = reader.Value;
                            break;
                        case "save-psw":
                            _savePsw = Boolean.Parse(reader.Value);
                            break;
                        case "auto-logon":
                            _autoLogon = Boolean.Parse(reader.Value);
                            break;
                        default:
                            OnReadAttribute(reader.Name, reader.Value, context);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    throw StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, ex);
                }
            }
            // A self-closing element has no content and no end tag, so reading stops here; reading
            // on would consume the next sibling.
            if (isEmptyElement) { OnAfterParse(context); return; }

            // The base OnReadChildNode calls reader.Skip, which already moves past the child. The
            // skip flag makes the loop test that node instead of calling Read and passing over it.
            bool skip = false;
            while (skip || reader.Read())
            {
                skip = false;
                // As long as each hook consumes its whole child, the first end element reached is
                // this element's own end tag, and the reader is left on it.
                if (reader.NodeType == XmlNodeType.EndElement) { break; }
                // Text, whitespace and comments between children are ignored here, whereas
                // FromXmlNode passes them to the hook.
                if (reader.NodeType != XmlNodeType.Element) { continue; }
                switch (reader.Name)
                {
                    default:
                        OnReadChildNode(reader, context);
                        skip = true;
                        break;
                }
            }
            OnAfterParse(context);
        }
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
            if (name == null || name.Length < 1) { name = "user-basic"; }

            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name), null);
            XmlWriterHelper.AddAttribute(writer, "password", TypeConvert.ToString(_password), null);
            XmlWriterHelper.AddAttribute(writer, "email", TypeConvert.ToString(_email), null);
            XmlWriterHelper.AddAttribute(writer, "save-psw", TypeConvert.ToString(_savePsw), "False");
            XmlWriterHelper.AddAttribute(writer, "auto-logon", TypeConvert.ToString(_autoLogon), "False");

            // Hook attributes are written before hook child nodes, because XmlWriter requires
            // attributes to come before any content.
            OnAppendAttributes(writer);
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        public override string ToString()
        {
            // Produces the element as one line with no XML declaration, using the default name
            // user-basic.
            System.Xml.XmlWriterSettings setting = new System.Xml.XmlWriterSettings();
            setting.Indent = false; setting.OmitXmlDeclaration = true;
            StringBuilder sb = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(sb, setting);
            WriteTo(writer, null);
            writer.Close();
            return sb.ToString();
        }

        #endregion

        #region 可重载的函数
        protected virtual void OnBeforeParse(Hashtable context) { }
        protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }
        /// <summary>
        /// An override must leave the reader past the child element, because ReadFrom resumes from
        /// wherever the reader stops.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            reader.Skip();
        }
        protected virtual void OnAfterParse(Hashtable context) { }
        protected virtual void OnAppendAttributes(XmlWriter writer) { }
        protected virtual void OnAppendChildNodes(XmlWriter writer) { }
        #endregion
    }

    /// <summary>
    /// Handles only the five named attributes and drops any other attribute, because it overrides
    /// no hook.
    /// </summary>
    [Serializable]
    public class UserBasic : UserBasicBase
    {
        public UserBasic()
            : base() { }
        public UserBasic(IXmlDocument document)
            : base(document) { }
        public UserBasic(IXmlDocument document, IXmlNode parent)
            : base(document, parent) { }
    }
}
