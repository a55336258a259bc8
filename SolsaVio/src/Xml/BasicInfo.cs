namespace SolsaVio.Xml
{
    using System;
    using System.Collections;
    using System.Text;
    using System.Xml;

    using Kumaraji.Xml.Stxd; // TypeConvert, StxdParsingException, DomHelper, XmlWriterHelper

    /// <summary>
    /// Concrete type whose constructors forward to the base; all of its behavior lives in
    /// BasicInfoBase.
    /// </summary>
    [Serializable()]	
	public class BasicInfo : BasicInfoBase
	{
		public BasicInfo() : base() {}
		public BasicInfo(IXmlDocument document) : base(document) {}
		public BasicInfo(IXmlDocument document, IXmlNode parent) : base(document, parent) {}
    }

    [Serializable()]
    public abstract class BasicInfoBase : IXmlNode
    {
        #region Fields

		/// <summary>
		/// The document and parent links are only stored here; neither parsing nor writing uses
		/// them.
		/// </summary>
		private IXmlDocument _document = null;
        private IXmlNode _parent = null;

        private string _name = null;
        private string _author = null;
        private string _copyRightShort = null;
        private string _copyRightFull = null;
        /// <summary>
        /// Stays DateTime.MinValue until a created-at attribute is parsed.
        /// </summary>
        private DateTime _createdAt = default(DateTime);
        private string _description = null;
        private string _version = null;
        private string _guid = null;

        #endregion // Fields

        #region Properties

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

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }

        public string CopyRightShort
        {
            get { return _copyRightShort; }
            set { _copyRightShort = value; }
        }

        public string CopyRightFull
        {
            get { return _copyRightFull; }
            set { _copyRightFull = value; }
        }

        public DateTime CreatedAt
        {
            get { return _createdAt; }
            set { _createdAt = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        #endregion // Properties

        #region Methods

		public BasicInfoBase()
		{
		}

		public BasicInfoBase(IXmlDocument document)
		{
			_document = document;
		}

		public BasicInfoBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

        #region IXmlNode Members - DOM API

        /// <summary>
        /// Throws ArgumentNullException on a null node. Any exception raised while handling one
        /// attribute, including one from an OnReadAttribute override, is rewrapped as an
        /// invalid-attribute error that names the node, the attribute and its value.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
			if(node == null)
				throw new ArgumentNullException("node");

			// Context shared by every hook during this parse. It starts with the element name
			// under _NodeName, so overrides can see which element they are in.
			Hashtable ctx = new Hashtable();
			ctx["_NodeName"] = node.Name;
            OnBeforeParse(ctx);

			// flags
			bool nameHasValue = false;
			bool authorHasValue = false;
			bool copyRightShortHasValue = false;
			bool createdAtHasValue = false;
			bool versionHasValue = false;
			bool guidHasValue = false;

            // node attributes
            foreach (XmlAttribute attr in node.Attributes)
            {
                try
                {

					switch(attr.Name)
					{
					case "name":
						// Schema(string)
						_name = attr.Value;
						nameHasValue = true;
						break;

					case "author":
						// Schema(string)
						_author = attr.Value;
						authorHasValue = true;
						break;

					case "copy-right-short":
						// Schema(string)
						_copyRightShort = attr.Value;
						copyRightShortHasValue = true;
						break;

					case "copy-right-full":
						// Schema(string)
						_copyRightFull = attr.Value;					
						break;

					case "created-at":
						// Schema(dateTime)
						_createdAt = DateTime.Parse(attr.Value);
						createdAtHasValue = true;
						break;

					case "description":
						// Schema(string)
						_description = attr.Value;					
						break;

					case "version":
						// Schema(string)
						_version = attr.Value;
						versionHasValue = true;
						break;

					case "guid":
						// Schema(string)
						_guid = attr.Value;
						guidHasValue = true;
						break;
                    default:
						// Attribute names this class does not know go to the hook. The base hook
						// ignores them, so without an override unknown attributes are dropped.
						OnReadAttribute(attr.Name, attr.Value, ctx);
                        break;
                    } // switch(attr.Name)
                }
                catch (Exception ex)
                {
					throw StxdParsingException.CreateInvalidAttribute(node.Name, attr.Name, attr.Value, ex);
                }
            }

			// check whether required properties  have bean read.
			if(nameHasValue == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "name");

			// Each missing required attribute throws in this fixed order, so a node lacking both
			// author and version reports author. All the checks run before any child is visited or
			// OnAfterParse is called.
			if(authorHasValue == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "author");

			if(copyRightShortHasValue == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "copy-right-short");

			if(createdAtHasValue == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "created-at");

			if(versionHasValue == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "version");

			if(guidHasValue == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "guid");

			// child nodes
			foreach (XmlNode subNode in node.ChildNodes)
			{
				// ChildNodes holds text, comment and whitespace nodes as well as elements, so
				// every one of them reaches OnReadChildNode; the base version ignores them all.
				string subNodeName = subNode.Name;
				switch(subNodeName)
				{
				default:
					OnReadChildNode(subNode, ctx); // abstract members or virtual members
					break;
				}
			}

			// Reached only when every required attribute was found.
			OnAfterParse(ctx);
        }

        /// <summary>
        /// A null or empty name falls back to basic-info. Unlike WriteTo, this path does not call
        /// OnAppendAttributes or OnAppendChildNodes, so subclass additions appear only in the
        /// streaming output.
        /// </summary>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
			if(name == null || name.Length < 1)
				name = "basic-info";

			XmlElement /* node */ _node;

			// With no document, a new one is made and the element becomes its root. With a given
			// document the element is created but not appended, so the caller must insert it.
			if(doc == null)
			{
				doc = new XmlDocument();
				_node = doc.CreateElement(name);
				doc.AppendChild(_node);
			}
			else
			{
				_node = doc.CreateElement(name);
			}

			// Attributes
			DomHelper.AddAttribute(_node, "name", TypeConvert.ToString(_name));
			DomHelper.AddAttribute(_node, "author", TypeConvert.ToString(_author));
			DomHelper.AddAttribute(_node, "copy-right-short", TypeConvert.ToString(_copyRightShort));
			DomHelper.AddAttribute(_node, "copy-right-full", TypeConvert.ToString(_copyRightFull), null);
			DomHelper.AddAttribute(_node, "created-at", TypeConvert.ToString(_createdAt));
			DomHelper.AddAttribute(_node, "description", TypeConvert.ToString(_description), null);
			DomHelper.AddAttribute(_node, "version", TypeConvert.ToString(_version));
			DomHelper.AddAttribute(_node, "guid", TypeConvert.ToString(_guid));


            return _node;
        }

        #endregion // IXmlNode Members - DOM API

        #region IXmlNode Members - XmlReader/XmlWriter API

        /// <summary>
        /// Expects the reader on the element's start tag. On return the reader is on this element's
        /// end tag, or still inside the start tag when the element is empty, so the caller must
        /// advance past it.
        /// </summary>
        public virtual void ReadFrom(XmlReader reader)
        {
			if(reader == null)
				throw new ArgumentNullException("reader");

			// Captured before moving to the attributes, because once the reader sits on an
			// attribute, IsEmptyElement reports false and Name reports the attribute's name.
			bool isEmptyElement = reader.IsEmptyElement;

			// Kept for error messages, which are raised while the reader is positioned on an
			// attribute.
			string nodeName = reader.Name;
			Hashtable ctx = new Hashtable();
			ctx["_NodeName"] = nodeName;
			OnBeforeParse(ctx);

			// flags
			bool nameHasValue = false;
			bool authorHasValue = false;
			bool copyRightShortHasValue = false;
			bool createdAtHasValue = false;
			bool versionHasValue = false;
			bool guidHasValue = false;

            // node attributes
			while(reader.MoveToNextAttribute())
			{
                try
                {

					switch(reader.Name)
					{
					case "name":
						// Schema(string)
						_name = reader.Value;
						nameHasValue = true;
						break;

					case "author":
						// Schema(string)
						_author = reader.Value;
						authorHasValue = true;
						break;

					case "copy-right-short":
						// Schema(string)
						_copyRightShort = reader.Value;
						copyRightShortHasValue = true;
						break;

					case "copy-right-full":
						// Schema(string)
						_copyRightFull = reader.Value;					
						break;

					case "created-at":
						// Schema(dateTime)
						_createdAt = DateTime.Parse(reader.Value);
						createdAtHasValue = true;
						break;

					case "description":
						// Schema(string)
						_description = reader.Value;					
						break;

					case "version":
						// Schema(string)
						_version = reader.Value;
						versionHasValue = true;
						break;

					case "guid":
						// Schema(string)
						_guid = reader.Value;
						guidHasValue = true;
						break;
                    default:
						OnReadAttribute(reader.Name, reader.Value, ctx);
                        break;
                    } // switch(reader.Name)
                }
                catch (Exception ex)
                {
					// Here reader.Name and reader.Value belong to the failing attribute, since the
					// reader is still positioned on it.
					throw StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, ex);
                }
            }

			// check whether required properties have bean read.
			if(nameHasValue == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "name");

			if(authorHasValue == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "author");

			if(copyRightShortHasValue == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "copy-right-short");

			if(createdAtHasValue == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "created-at");

			if(versionHasValue == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "version");

			if(guidHasValue == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "guid");


			// An empty element has no content and no end tag, so reading on would consume nodes
			// that belong to the parent.
			if(isEmptyElement == true)
			{
				OnAfterParse(ctx);
				return;
			}

			// OnReadChildNode must leave the reader on the node after the child it consumed, as
			// Skip does. skipRead then stops the next pass from calling Read, which would pass
			// over that node.
			bool skipRead = false;
			while(skipRead == true || reader.Read() == true)
			{
				skipRead = false;
				// Each child is consumed whole, so the first end tag met here is this element's
				// own.
				if(reader.NodeType == XmlNodeType.EndElement)
					break;

				// Text, whitespace and comment nodes between children are passed over.
				if(reader.NodeType == XmlNodeType.Element)
				{
					string subNodeName = reader.Name;
					switch(subNodeName)
					{
					default:
						OnReadChildNode(reader, ctx); // abstract members or virtual members

						skipRead = true; // prevent reader from move pointer to next node. Because it's not necesssary since now.
						break;
					}
				}
			} // end while


			OnAfterParse(ctx);
        }

        /// <summary>
        /// Writes the start tag, the eight attributes, the two subclass hooks, then the end tag.
        /// Attributes added by an override must be written in OnAppendAttributes, before any child
        /// content is written.
        /// </summary>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
			if(writer == null)
				throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1)
				name = "basic-info";

			// Start Element
			writer.WriteStartElement(name);

			// Attributes
			XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name));
			XmlWriterHelper.AddAttribute(writer, "author", TypeConvert.ToString(_author));
			XmlWriterHelper.AddAttribute(writer, "copy-right-short", TypeConvert.ToString(_copyRightShort));
			XmlWriterHelper.AddAttribute(writer, "copy-right-full", TypeConvert.ToString(_copyRightFull), null);
			XmlWriterHelper.AddAttribute(writer, "created-at", TypeConvert.ToString(_createdAt));
			XmlWriterHelper.AddAttribute(writer, "description", TypeConvert.ToString(_description), null);
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version));
			XmlWriterHelper.AddAttribute(writer, "guid", TypeConvert.ToString(_guid));

			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			// End Element
			writer.WriteEndElement();
        }

        #endregion // IXmlNode Members

        /// <summary>
        /// Produces a compact fragment with no XML declaration, using the default element name
        /// basic-info.
        /// </summary>
        public override string ToString()
        {
			XmlWriterSettings setting = new XmlWriterSettings();
			setting.Indent = false;
			setting.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, setting);

			// Delagate to WriteTo
			WriteTo(writer, null);

			// Close flushes the writer; reading the builder before this call could miss buffered
			// output.
			writer.Close();
			return sb.ToString();
        }

		// Abstract and Virtual Members
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		protected virtual void OnReadAttribute(string name , string value, Hashtable context)
		{
		}

		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// The default skips the whole child subtree and leaves the reader on the following node,
		/// which is the position ReadFrom's loop relies on.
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

        #endregion // Methods
    }
}
