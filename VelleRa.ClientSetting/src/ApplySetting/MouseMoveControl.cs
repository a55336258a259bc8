using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;
namespace VelleRa.ApplySetting
{
    /// <summary>
    /// Binds a "mouse-move-control" element with a required boolean "in-use" attribute and any
    /// number of "mouse-move" children. The children are kept in document order.
    /// </summary>
    [Serializable]
    public abstract class MouseMoveControlBase : IXmlNode
    {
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
        private bool _inUse = true;
        public bool InUse
        {
            get
            {
                return _inUse;
            }
            set
            {
                _inUse = value;
            }
        }
        /// <summary>
        /// The collection can be replaced only by editing its contents. Parsing appends to it and
        /// never clears it, so loading twice into one instance holds each child twice.
        /// </summary>
        private MouseMoveCollection _mouseMoves = new MouseMoveCollection();
        public MouseMoveCollection MouseMoves
        {
            get
            {
                return _mouseMoves;
            }
        }

        public MouseMoveControlBase()
        {
        }

        public MouseMoveControlBase(IXmlDocument document)
        {
            _document = document;
        }

        public MouseMoveControlBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        /// <summary>
        /// "in-use" is required. An exception from OnReadAttribute is rethrown as an
        /// invalid-attribute error. Child names are matched case-sensitively, and every other child
        /// goes to OnReadChildNode.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
                throw new System.ArgumentNullException("node");

            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            this.OnBeforeParse(context);

            bool foundAttribute_in_use = false;

            foreach (XmlAttribute att in node.Attributes)
            {
                switch (att.Name)
                {
                    case "in-use":
                        try
                        {
                            _inUse = bool.Parse(att.Value);
                        }
                        catch (System.Exception e)
                        {
                            throw StxdParsingException.CreateInvalidAttribute(node.Name, att.Name, att.Value, e);
                        }
                        foundAttribute_in_use = true;
                        break;
                    default:
                        try
                        {
                            OnReadAttribute(att.Name, att.Value, context);
                        }
                        catch (System.Exception e)
                        {
                            throw StxdParsingException.CreateInvalidAttribute(node.Name, att.Name, att.Value, e);
                        }
                        break;
                }
            }
            if (!foundAttribute_in_use)
                throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "in-use");

			foreach (XmlNode ch in node.ChildNodes)
			{
				switch (ch.Name)
				{
					case "mouse-move":
						{
							// Each child shares this object's document and gets this object as its
							// parent.
							MouseMove child = new MouseMove(_document, this);
							child.FromXmlNode(ch);
							this._mouseMoves.Add(child);
						}
						break;
					default:
						OnReadChildNode(ch, context);
						break;
				}
			}

            this.OnAfterParse(context);
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
                name = "mouse-move-control";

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

            DomHelper.AddAttribute(element, "in-use", TypeConvert.ToString(_inUse));

            // Children are written in collection order, so a round trip keeps their order.
            foreach (MouseMove child in this._mouseMoves)
            {
                element.AppendChild(child.ToXmlNode(doc, "mouse-move"));
            }

            return element;
        }

        /// <summary>
        /// The reader must be on this element's start tag. It ends on the end tag, or on the last
        /// attribute if the element is self-closing.
        /// </summary>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
                throw new System.ArgumentNullException("reader");

            // Read before moving to the attributes, after which these members would describe an
            // attribute instead.
            bool isEmptyElement = reader.IsEmptyElement;
            string initialElementName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = initialElementName;
            this.OnBeforeParse(context);

            bool foundAttribute_in_use = false;

            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "in-use":
                        try
                        {
                            _inUse = bool.Parse(reader.Value);
                        }
                        catch (System.Exception e)
                        {
                            throw StxdParsingException.CreateInvalidAttribute(initialElementName, reader.Name, reader.Value, e);
                        }
                        foundAttribute_in_use = true;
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
            if (!foundAttribute_in_use)
                throw StxdParsingException.CreateAbsenceOfAttribute(initialElementName, "in-use");
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

			bool dontread = false;

			while (dontread || reader.Read())
			{
				dontread = false;
				if (reader.NodeType == XmlNodeType.EndElement)
					break;

				if (reader.NodeType != XmlNodeType.Element)
					continue;

				switch (reader.Name)
				{
					// dontread stays false here: the child's ReadFrom stops on its own end tag, so
					// the loop's Read is needed to move past it.
					case "mouse-move":
						{
							MouseMove child = new MouseMove(_document, this);
							child.ReadFrom(reader);
							this._mouseMoves.Add(child);
						}
						break;
					default:
						this.OnReadChildNode(reader, context);
						// The default hook has already skipped past the child, so the current node
						// is examined next without another Read.
						dontread = true;
						break;
				}
			}

            OnAfterParse(context);
        }

        /// <summary>
        /// Own attributes and hook attributes are written before any child. XmlWriter cannot add
        /// attributes to an element once content has been written.
        /// </summary>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (name == null || name.Length < 1)
                name = "mouse-move-control";

            writer.WriteStartElement(name);

            XmlWriterHelper.AddAttribute(writer, "in-use", TypeConvert.ToString(_inUse));
            OnAppendAttributes(writer);

            foreach (MouseMove child in this._mouseMoves)
            {
                child.WriteTo(writer, "mouse-move");
            }
            OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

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

    [Serializable]
    public class MouseMoveControl : MouseMoveControlBase
    {
        public MouseMoveControl()
        {
        }

        public MouseMoveControl(IXmlDocument document)
            : base(document)
        {
        }

        public MouseMoveControl(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        {
        }
    }

    /// <summary>
    /// Binds a "short-cut-key" element holding "Key" children in document order. No attribute is
    /// required.
    /// </summary>
    [Serializable]
    public abstract class ShortCutKeyBase : IXmlNode
    {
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
        private KeyCollection _keys = new KeyCollection();
        public KeyCollection Keys
        {
            get
            {
                return _keys;
            }
            set
            {
                _keys = value;
            }
        }

        public ShortCutKeyBase()
        {
        }

        public ShortCutKeyBase(IXmlDocument document)
        {
            _document = document;
        }

        public ShortCutKeyBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
                throw new System.ArgumentNullException("node");

            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            this.OnBeforeParse(context);

            foreach (XmlAttribute att in node.Attributes)
            {
                switch (att.Name)
                {
                    default:
                        // Unlike the other bound types, exceptions thrown by OnReadAttribute here
                        // propagate unwrapped.
                        OnReadAttribute(att.Name, att.Value, context);
                        break;
                }
            }

			foreach (XmlNode ch in node.ChildNodes)
			{
				switch (ch.Name)
				{
					// The match is case-sensitive, so "key" in lower case goes to OnReadChildNode
					// and is dropped by default.
					case "Key":
						{
							Key child = new Key(this._document, this);
							child.FromXmlNode(ch);
							this._keys.Add(child);
						}
						break;
					default:
						OnReadChildNode(ch, context);
						break;
				}
			}

            this.OnAfterParse(context);
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
                name = "short-cut-key";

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

            // The written output holds only the children, and ToXmlNode calls no hook.
            foreach (Key child in this._keys)
            {
                element.AppendChild(child.ToXmlNode(doc, "Key"));
            }

            return element;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
                throw new System.ArgumentNullException("reader");

            bool isEmptyElement = reader.IsEmptyElement;
            string initialElementName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = initialElementName;
            this.OnBeforeParse(context);

            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    default:
                        OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
            }
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

			bool dontread = false;

			while (dontread || reader.Read())
			{
				dontread = false;
				if (reader.NodeType == XmlNodeType.EndElement)
					break;

				if (reader.NodeType != XmlNodeType.Element)
					continue;

				switch (reader.Name)
				{
					case "Key":
						{
							Key child = new Key(this._document, this);
							child.ReadFrom(reader);
							this._keys.Add(child);
						}
						break;
					default:
						this.OnReadChildNode(reader, context);
						dontread = true;
						break;
				}
			}

            OnAfterParse(context);
        }

        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (name == null || name.Length < 1)
                name = "short-cut-key";

            writer.WriteStartElement(name);

            OnAppendAttributes(writer);

            foreach (Key child in this._keys)
            {
                child.WriteTo(writer, "Key");
            }
            OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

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
    /// Adds no rule over List&lt;Key&gt;, so duplicates and nulls are accepted.
    /// </summary>
    [Serializable]
    public abstract class KeyCollectionBase :List<Key>
    {
        protected KeyCollectionBase()
            : base()
        {
        }
    }

    /// <summary>
    /// Concrete type over AddressBarBase that adds only constructors.
    /// </summary>
    [Serializable]
	public class AddressBar : AddressBarBase
    {
        public AddressBar()
        {
        }

        public AddressBar(IXmlDocument document)
            : base(document)
        {
        }

        public AddressBar(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        {
        }
    }
}
