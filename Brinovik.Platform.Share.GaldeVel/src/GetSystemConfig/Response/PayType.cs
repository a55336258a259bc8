/*
 * Maps a pay-type element with four optional attributes, name, desc, max-amount and display-name,
 * to string properties and back. FromXmlNode reads from a DOM node, and ReadFrom reads from an
 * XmlReader positioned on the start tag. Both store the four known attributes, pass any other
 * attribute and each child to the protected hooks, and end with OnAfterParse. ToXmlNode and
 * WriteTo emit the four attributes in a fixed order, and PayType is the concrete type to
 * instantiate.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    /// <summary>
    /// Implements only IXmlNode, so it has no Load or ToXmlDocument methods; callers parse it from
    /// a node or a reader they already hold.
    /// </summary>
    [Serializable]
    public abstract class PayTypeBase : IXmlNode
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
        private String _name = null;
        private String _desc = null;
        /// <summary>
        /// Kept as the raw attribute text; no numeric format or range is checked here.
        /// </summary>
        private String _maxAmount = null;
        private String _displayName = null;

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public String Desc
        {
            get { return _desc; }
            set { _desc = value; }
        }

        public String MaxAmount
        {
            get { return _maxAmount; }
            set { _maxAmount = value; }
        }

        public String DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public PayTypeBase() {}

        public PayTypeBase(IXmlDocument document)
        {
            _document = document;
        }

        public PayTypeBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");

            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);

            // No attribute is required. Any of the four that is absent leaves its field at the
            // value it already had, null on a new object, because nothing is reset before the
            // loop.
            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "name":  _name = attr.Value; break;
                    case "desc":  _desc = attr.Value; break;
                    // Hyphenated XML names map to camel-case fields, for example max-amount to
                    // _maxAmount. Matching is exact and case-sensitive, so Max-Amount goes to
                    // OnReadAttribute.
                    case "max-amount":  _maxAmount = attr.Value; break;
                    case "display-name":  _displayName = attr.Value; break;
                    default: OnReadAttribute(attr.Name, attr.Value, context); break;
                }
            }

            // Every child node, text and comments included, goes to the XmlNode hook, whose
            // default ignores it.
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
            if (name == null || name.Length < 1) name = "pay-type";

            XmlElement node;

            // A null document yields a new document with this element as its root. Otherwise the
            // element is created in the given document and returned unattached.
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

            // The four attributes are added in a fixed order (name, desc, max-amount,
            // display-name), matching WriteTo, whatever order they had when read.
            DomHelper.AddAttribute(node, "name", TypeConvert.ToString(_name));
            DomHelper.AddAttribute(node, "desc", TypeConvert.ToString(_desc));
            DomHelper.AddAttribute(node, "max-amount", TypeConvert.ToString(_maxAmount));
            DomHelper.AddAttribute(node, "display-name", TypeConvert.ToString(_displayName));

            return node;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) throw new System.ArgumentNullException("reader");

            bool isEmptyElement = reader.IsEmptyElement;
            string rootName = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = rootName;
            OnBeforeParse(context);

            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "name":  _name = reader.Value; break;
                    case "desc":  _desc = reader.Value; break;
                    case "max-amount":  _maxAmount = reader.Value; break;
                    case "display-name":  _displayName = reader.Value; break;
                    default: OnReadAttribute(reader.Name, reader.Value, context); break;
                }
            }

            // A self-closing pay-type element ends here, with only its attributes applied and
            // OnAfterParse still called.
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            bool needReadOnNodeTypeElement = false;
            while (needReadOnNodeTypeElement || reader.Read())
            {
                needReadOnNodeTypeElement = false;
                // The loop ends on this element's closing tag and leaves the reader there, so a
                // caller that keeps reading must account for that position.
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

            // A null or empty name becomes pay-type, so WriteTo(writer, "") and WriteTo(writer,
            // null) both write a pay-type element.
            if (name == null || name.Length < 1) name = "pay-type";
            writer.WriteStartElement(name);
            XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name));
            XmlWriterHelper.AddAttribute(writer, "desc", TypeConvert.ToString(_desc));
            XmlWriterHelper.AddAttribute(writer, "max-amount", TypeConvert.ToString(_maxAmount));
            XmlWriterHelper.AddAttribute(writer, "display-name", TypeConvert.ToString(_displayName));
            OnAppendAttributes(writer);
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes through WriteTo with the default name, unindented and without a declaration. The
        /// writer is closed so its output reaches the StringBuilder.
        /// </summary>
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
        /// Skip consumes the child and its whole subtree, leaving the reader on the next node,
        /// which ReadFrom then examines without calling Read.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }

        protected virtual void OnAfterParse(Hashtable context) { }

        protected virtual void OnAppendAttributes(XmlWriter writer) { }

        protected virtual void OnAppendChildNodes(XmlWriter writer) { }
    }

    /// <summary>
    /// Concrete type over PayTypeBase with no added members; its constructors forward document and
    /// parent to the base.
    /// </summary>
    [Serializable]
    public class PayType  : PayTypeBase
    {
        public PayType() {}

        public PayType(IXmlDocument document)
            : base(document)
        {
        }

        public PayType(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        {
        }
    }
}
