/*
 * Maps an element with two required boolean attributes, show-rss-in-toolhelper and active-update,
 * to and from XML through both the XmlNode DOM and the streaming XmlReader/XmlWriter APIs. Each
 * parse creates a Hashtable context holding the element name and calls OnBeforeParse. It then
 * reads the two known attributes, hands every other attribute and child to virtual hooks, and
 * finally calls OnAfterParse, so subclasses extend the format by overriding hooks. Writing emits
 * the two attributes, and on the writer path OnAppendAttributes and OnAppendChildNodes can then
 * add more.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;
namespace VelleRa.ConfigReader.CustomSetting
{
    [Serializable]
    public abstract class RssBase : IXmlNode
    {
        /// <summary>
        /// Document and parent are only stored here; no parsing or writing method in this class
        /// reads them.
        /// </summary>
        private IXmlDocument _document = null;
        private IXmlNode _parent = null;
        public virtual IXmlDocument Document
        {
            get
            {
                return _document;
            }
            set
            {
                _document = value;
            }
        }
        public virtual IXmlNode Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }
        private bool _showRssInToolhelper = true;
        public bool ShowRssInToolhelper
        {
            get
            {
                return _showRssInToolhelper;
            }
            set
            {
                _showRssInToolhelper = value;
            }
        }
        private bool _activeUpdate = true;
        public bool ActiveUpdate
        {
            get
            {
                return _activeUpdate;
            }
            set
            {
                _activeUpdate = value;
            }
        }

        public RssBase()
        {
        }

        public RssBase(IXmlDocument document)
        {
            _document = document;
        }

        public RssBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        /// <summary>
        /// Both required attributes are checked only after the whole attribute loop, so an unknown
        /// attribute whose hook throws is reported before a missing one.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
                throw new System.ArgumentNullException("node");

            // The context exists only for this call and is passed to every hook, so a subclass can
            // carry state from OnBeforeParse through to OnAfterParse; _NodeName holds the element
            // name.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            this.OnBeforeParse(context);

            bool foundAttribute_show_rss_in_toolhelper = false;
            bool foundAttribute_active_update = false;

            foreach (XmlAttribute att in node.Attributes)
            {
                switch (att.Name)
                {
                    case "show-rss-in-toolhelper":
                        try
                        {
                            // bool.Parse accepts True or False in any letter case, so a value such
                            // as 1 or yes fails and is rethrown as an invalid-attribute error
                            // naming the element, attribute and value.
                            _showRssInToolhelper = bool.Parse(att.Value);
                        }
                        catch (System.Exception e)
                        {
                            throw StxdParsingException.CreateInvalidAttribute(node.Name, att.Name, att.Value, e);
                        }
                        foundAttribute_show_rss_in_toolhelper = true;
                        break;
                    case "active-update":
                        try
                        {
                            _activeUpdate = bool.Parse(att.Value);
                        }
                        catch (System.Exception e)
                        {
                            throw StxdParsingException.CreateInvalidAttribute(node.Name, att.Name, att.Value, e);
                        }
                        foundAttribute_active_update = true;
                        break;
                    default:
                        try
                        {
                            // Exceptions from the hook are wrapped the same way, so a subclass
                            // rejects an attribute just by throwing.
                            OnReadAttribute(att.Name, att.Value, context);
                        }
                        catch (System.Exception e)
                        {
                            throw StxdParsingException.CreateInvalidAttribute(node.Name, att.Name, att.Value, e);
                        }
                        break;
                }
            }
            if (!foundAttribute_show_rss_in_toolhelper)
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "show-rss-in-toolhelper");
            if (!foundAttribute_active_update)
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "active-update");

			// ChildNodes holds text and comment nodes as well as elements, so an override of
			// OnReadChildNode sees all of them and must check the node type itself.
			foreach (XmlNode ch in node.ChildNodes)
			{
				switch (ch.Name)
				{
					default:
						OnReadChildNode(ch, context);
						break;
				}
			}

            this.OnAfterParse(context);
        }

        /// <summary>
        /// Only the two flags are written on this path, and the attribute and child hooks are not
        /// called. With no document, a new XmlDocument is created and the element becomes its root.
        /// With a given document, the element is created but not appended, so the caller must
        /// insert it.
        /// </summary>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
                name = "rss";

            XmlElement element;
            if (doc == null)
            {
                doc = new XmlDocument();
                element = doc.CreateElement(name);
                doc.AppendChild(element);
            }
            else
            {
                element = doc.CreateElement(name);
            }

            DomHelper.AddAttribute(element, "show-rss-in-toolhelper", TypeConvert.ToString(_showRssInToolhelper));
            DomHelper.AddAttribute(element, "active-update", TypeConvert.ToString(_activeUpdate));

            return element;
        }

        /// <summary>
        /// Expects the reader to be positioned on the element's start tag.
        /// </summary>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
                throw new System.ArgumentNullException("reader");

            // Both values are captured before the attribute loop, because MoveToNextAttribute
            // repositions the reader and changes what IsEmptyElement and Name report.
            bool isEmptyElement = reader.IsEmptyElement;
            string initialElementName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = initialElementName;
            this.OnBeforeParse(context);

            bool foundAttribute_show_rss_in_toolhelper = false;
            bool foundAttribute_active_update = false;

            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "show-rss-in-toolhelper":
                        try
                        {
                            _showRssInToolhelper = bool.Parse(reader.Value);
                        }
                        catch (System.Exception e)
                        {
                            throw StxdParsingException.CreateInvalidAttribute(initialElementName, reader.Name, reader.Value, e);
                        }
                        foundAttribute_show_rss_in_toolhelper = true;
                        break;
                    case "active-update":
                        try
                        {
                            _activeUpdate = bool.Parse(reader.Value);
                        }
                        catch (System.Exception e)
                        {
                            throw StxdParsingException.CreateInvalidAttribute(initialElementName, reader.Name, reader.Value, e);
                        }
                        foundAttribute_active_update = true;
                        break;
                    default:
                        try
                        {
                            OnReadAttribute(reader.Name, reader.Value, context);
                        }
                        catch (System.Exception e)
                        {
                            throw StxdParsingException.CreateInvalidAttribute(initialElementName, reader.Name, reader.Value, e);
                        }
                        break;
                }
            }
            if (!foundAttribute_show_rss_in_toolhelper)
                throw StxdParsingException.CreateAbsenceOfAttribute(initialElementName, "show-rss-in-toolhelper");
            if (!foundAttribute_active_update)
                throw StxdParsingException.CreateAbsenceOfAttribute(initialElementName, "active-update");
            // An empty element such as <rss ... /> has no end tag, so reading further would run
            // into the parent's content.
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

			// OnReadChildNode must consume its whole child and leave the reader on the following
			// node, as the default Skip does. dontread then stops the next pass from calling Read
			// and losing that node, for example a second child element directly after the first.
			bool dontread = false;

			while (dontread || reader.Read())
			{
				dontread = false;
				// This is this element's own end tag only while every child hook consumes its
				// child completely.
				if (reader.NodeType == XmlNodeType.EndElement)
					break;

				// Text, comments and other non-element nodes between children are ignored.
				if (reader.NodeType != XmlNodeType.Element)
					continue;

				switch (reader.Name)
				{
					default:
						this.OnReadChildNode(reader, context);
						dontread = true;
						break;
				}
			}

            OnAfterParse(context);
        }

        /// <summary>
        /// OnAppendAttributes runs before OnAppendChildNodes and must write only attributes, since
        /// XmlWriter rejects attributes once element content has started.
        /// </summary>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (name == null || name.Length < 1)
                name = "rss";

            writer.WriteStartElement(name);

            XmlWriterHelper.AddAttribute(writer, "show-rss-in-toolhelper", TypeConvert.ToString(_showRssInToolhelper));
            XmlWriterHelper.AddAttribute(writer, "active-update", TypeConvert.ToString(_activeUpdate));
            OnAppendAttributes(writer);


            OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Produces the element as one unindented line without an XML declaration, named rss
        /// because WriteTo receives a null name. The writer is closed before the builder is read so
        /// that its buffered output is flushed.
        /// </summary>
        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            StringBuilder builder = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, settings);

            this.WriteTo(writer, null);

            writer.Close();
            return builder.ToString();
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

		/// <summary>
		/// Skip moves past the entire child subtree, which the dontread loop in ReadFrom relies on.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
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
    }

    /// <summary>
    /// Concrete form of RssBase with no additions; its constructors pass document and parent
    /// straight to the base.
    /// </summary>
    [Serializable]
    public class Rss : RssBase
    {
        public Rss()
        {
        }

        public Rss(IXmlDocument document)
            : base(document)
        {
        }

        public Rss(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        {
        }
    }
}
