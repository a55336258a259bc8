/*
 * Maps one XML element, named user-identity unless the caller gives another name, to an object
 * holding its version attribute. It reads from a DOM node with FromXmlNode or forward-only from an
 * XmlReader with ReadFrom, and writes back through ToXmlNode or WriteTo. Both read paths call
 * OnBeforeParse, then OnReadAttribute for each other attribute, then OnReadChildNode for each
 * child, then OnAfterParse, all sharing one Hashtable made for that call. Subclasses extend the
 * element only through these protected hooks.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
    [Serializable]
    public abstract class UserIdentityBase : IXmlNode
    {
        #region IXmlNode Members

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

        #endregion

        private IXmlDocument _document = null;
        private IXmlNode _parent = null;
        private String _version = null;

        public String Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public UserIdentityBase() {}

        public UserIdentityBase(IXmlDocument document)
        {
            _document = document;
        }

        public UserIdentityBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");

            // The context is new for each parse and starts with the element name under _NodeName,
            // so hook overrides can pass state between the callbacks of one parse without keeping
            // it on the instance.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);

            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "version":  _version = attr.Value; break;
                    default: OnReadAttribute(attr.Name, attr.Value, context); break;
                }
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {
                switch (childNode.Name)
                {
                    default: OnReadChildNode(childNode, context); break;
                }
            }

            OnAfterParse(context);
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, String name)
        {
            if (name == null || name.Length < 1) name = "user-identity";

            XmlElement node;

            // Without a document, a new one is created and the element becomes its root. With a
            // supplied document, the element is created detached, and the caller must append it.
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

            // Only version is emitted on this path. The OnAppend hooks are called from WriteTo
            // alone, so subclass attributes and children do not appear in the returned node.
            DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version));

            return node;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) throw new System.ArgumentNullException("reader");

            // Both values are read while the reader sits on the start tag. MoveToNextAttribute
            // moves it onto the attributes, where Name gives the attribute's name and
            // IsEmptyElement is false.
            bool isEmptyElement = reader.IsEmptyElement;
            string rootName = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = rootName;
            OnBeforeParse(context);

            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "version":  _version = reader.Value; break;
                    default: OnReadAttribute(reader.Name, reader.Value, context); break;
                }
            }

            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            // Each OnReadChildNode call leaves the reader on the node after that child, so the
            // flag makes the next pass inspect that node without calling Read. For
            // <user-identity><a/><b/></user-identity>, Read reaches a and Skip moves to b. b is
            // handled without a Read, Skip moves to the end tag, and the loop breaks there,
            // leaving the reader on that end tag.
            bool needReadOnNodeTypeElement = false;
            while (needReadOnNodeTypeElement || reader.Read())
            {
                needReadOnNodeTypeElement = false;
                if (reader.NodeType == XmlNodeType.EndElement) { break; }
                else if (reader.NodeType != XmlNodeType.Element) continue;

                switch (reader.Name)
                {
                    default: OnReadChildNode(reader, context); break;
                }
                needReadOnNodeTypeElement = true;
            }

            OnAfterParse(context);
        }

        public virtual void WriteTo(XmlWriter writer, String name)
        {
            if (writer == null) throw new System.ArgumentNullException("writer");

            if (name == null || name.Length < 1) name = "user-identity";
            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version));
            OnAppendAttributes(writer);
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            StringBuilder stringBuilder = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(stringBuilder, settings);
            WriteTo(writer, null);
            writer.Close();
            return stringBuilder.ToString();
        }

        protected virtual void OnBeforeParse(Hashtable context) { }

        protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }

        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }

        /// <summary>
        /// An override must leave the reader past the whole child, as Skip does. If it stayed on
        /// the child's start tag, ReadFrom would hand that same child back on every pass.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }

        protected virtual void OnAfterParse(Hashtable context) { }

        protected virtual void OnAppendAttributes(XmlWriter writer) { }

        protected virtual void OnAppendChildNodes(XmlWriter writer) { }
    }
}
