using System;
using System.Collections;
using Kumaraji.Xml.Stxd;
using System.Xml;
using System.IO;
using System.Text;


namespace VelleRa.ClientSetting {
	/// <summary>
	/// The root of the settings file. It holds one object per known section, and a section that was
	/// never read stays null. It is both the document and a node, so every section it builds can
	/// reach it through Document.
	/// </summary>
	[Serializable]
	public abstract class ConfigurationBase : IXmlDocument, IXmlNode
	{
		//	Properties
		private IXmlDocument _document;
		public virtual IXmlDocument Document
		{
			get	{	return _document;	}
			set	{	_document = value;	}
		}


		private IXmlNode _parent;
		public virtual IXmlNode Parent
		{
			get	{	return _parent;	}
			set	{	_parent = value;	}
		}


		private CncmaxIm _cncmaxIm;
		public CncmaxIm CncmaxIm
		{
			get	{	return _cncmaxIm;	}
			set	{	_cncmaxIm = value;	}
		}


		private FixedName _fixedName;
		public FixedName FixedName
		{
			get	{	return _fixedName;	}
			set	{	_fixedName = value;	}
		}


		private Base _base;
		public Base Base
		{
			get	{	return _base;	}
			set	{	_base = value;	}
		}


		private SearchEngine _searchEngine;
		public SearchEngine SearchEngine
		{
			get	{	return _searchEngine;	}
			set	{	_searchEngine = value;	}
		}


		private UserCareList _userCareList;
		public UserCareList UserCareList
		{
			get	{	return _userCareList;	}
			set	{	_userCareList = value;	}
		}


		private Liveupdate _liveupdate;
		public Liveupdate Liveupdate
		{
			get	{	return _liveupdate;	}
			set	{	_liveupdate = value;	}
		}


		private PasswordQuestion _passwordQuestion;
		public PasswordQuestion PasswordQuestion
		{
			get	{	return _passwordQuestion;	}
			set	{	_passwordQuestion = value;	}
		}


		private DefaultShortCutKey _defaultShortCutKey;
		public DefaultShortCutKey DefaultShortCutKey
		{
			get	{	return _defaultShortCutKey;	}
			set	{	_defaultShortCutKey = value;	}
		}


		private DefaultUrlNickName _defaultUrlNickName;
		public DefaultUrlNickName DefaultUrlNickName
		{
			get	{	return _defaultUrlNickName;	}
			set	{	_defaultUrlNickName = value;	}
		}


		private AdslSuppost _adslSuppost;
		public AdslSuppost AdslSuppost
		{
			get	{	return _adslSuppost;	}
			set	{	_adslSuppost = value;	}
		}


		private DefaultTheme _defaultTheme;
		public DefaultTheme DefaultTheme
		{
			get	{	return _defaultTheme;	}
			set	{	_defaultTheme = value;	}
		}


		//	Constructors
		public ConfigurationBase()
		{
			// With no document given, the instance is its own document. Sections built while
			// parsing then receive this object as their Document.
			this._document = this;
		}


		/// <summary>
		/// Sections parsed later receive the document passed in here, not this object.
		/// </summary>
		public ConfigurationBase(IXmlDocument document)
		{
			this._document = document;
		}



		public ConfigurationBase(IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}




		
		/// <summary>
		/// Initialize XmlNode from an XmlNode instance.
		/// </summary>
		/// <param name="node">The XmlNode instance which seriallized data is contained.</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if ( node == null )
				throw new ArgumentNullException("node");
			
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			
			this.OnBeforeParse(context);
			
			//	1. Attributes
			
			foreach (XmlAttribute attribute in node.Attributes) {
				switch (attribute.Name)
				{
					default:
						this.OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
				}
			}

			//	2. Child Nodes
			
			foreach (XmlNode child in node.ChildNodes) {
				switch (child.Name)
				{
					// A repeated section element replaces the earlier one, so only the last
					// occurrence is kept. Fields are not cleared before parsing, so reloading into
					// the same instance keeps any section that the new XML leaves out.
					case "cncmax-im":
						this._cncmaxIm = new CncmaxIm(this._document, this);
						this._cncmaxIm.FromXmlNode(child);
						break;

					case "fixed-name":
						this._fixedName = new FixedName(this._document, this);
						this._fixedName.FromXmlNode(child);
						break;

					case "base":
						this._base = new Base(this._document, this);
						this._base.FromXmlNode(child);
						break;

					case "search-engine":
						this._searchEngine = new SearchEngine(this._document, this);
						this._searchEngine.FromXmlNode(child);
						break;

					case "user-care-list":
						this._userCareList = new UserCareList(this._document, this);
						this._userCareList.FromXmlNode(child);
						break;

					case "liveupdate":
						this._liveupdate = new Liveupdate(this._document, this);
						this._liveupdate.FromXmlNode(child);
						break;

					case "password-question":
						this._passwordQuestion = new PasswordQuestion(this._document, this);
						this._passwordQuestion.FromXmlNode(child);
						break;

					case "default-short-cut-key":
						this._defaultShortCutKey = new DefaultShortCutKey(this._document, this);
						this._defaultShortCutKey.FromXmlNode(child);
						break;

					case "default-url-nick-name":
						this._defaultUrlNickName = new DefaultUrlNickName(this._document, this);
						this._defaultUrlNickName.FromXmlNode(child);
						break;

					case "adsl-suppost":
						this._adslSuppost = new AdslSuppost(this._document, this);
						this._adslSuppost.FromXmlNode(child);
						break;

					case "default-theme":
						this._defaultTheme = new DefaultTheme(this._document, this);
						this._defaultTheme.FromXmlNode(child);
						break;

					default:
						this.OnReadChildNode(child, context);
						break;
				}
			}
			
			this.OnAfterParse(context);
		}
		
		/// <summary>
		/// Serialize to an XmlNode instance.
		/// </summary>
		/// <param name="doc">Base XmlDocument instance.</param>
		/// <param name="name">Name of node to create</param>
		/// <returns>XmlNode instance which seriallized data is contained.</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "configuration".
			if ( name == null || name.Length < 1 ) {
				name = "configuration";
			}
			
			XmlElement self;
			if ( doc == null ) {
				doc = new XmlDocument();
				self = doc.CreateElement(name);
				doc.AppendChild(self);
			} else {
				self = doc.CreateElement(name);
			}
			
			//	Child Nodes
			if ( this._cncmaxIm != null ) {
				self.AppendChild(this._cncmaxIm.ToXmlNode(doc, "cncmax-im"));
			}

			if ( this._fixedName != null ) {
				self.AppendChild(this._fixedName.ToXmlNode(doc, "fixed-name"));
			}

			if ( this._base != null ) {
				self.AppendChild(this._base.ToXmlNode(doc, "base"));
			}

			if ( this._searchEngine != null ) {
				self.AppendChild(this._searchEngine.ToXmlNode(doc, "search-engine"));
			}

			if ( this._userCareList != null ) {
				self.AppendChild(this._userCareList.ToXmlNode(doc, "user-care-list"));
			}

			if ( this._liveupdate != null ) {
				self.AppendChild(this._liveupdate.ToXmlNode(doc, "liveupdate"));
			}

			if ( this._passwordQuestion != null ) {
				self.AppendChild(this._passwordQuestion.ToXmlNode(doc, "password-question"));
			}

			if ( this._defaultShortCutKey != null ) {
				self.AppendChild(this._defaultShortCutKey.ToXmlNode(doc, "default-short-cut-key"));
			}

			if ( this._defaultUrlNickName != null ) {
				self.AppendChild(this._defaultUrlNickName.ToXmlNode(doc, "default-url-nick-name"));
			}

			if ( this._adslSuppost != null ) {
				self.AppendChild(this._adslSuppost.ToXmlNode(doc, "adsl-suppost"));
			}

			if ( this._defaultTheme != null ) {
				self.AppendChild(this._defaultTheme.ToXmlNode(doc, "default-theme"));
			}

			
			return self;
		}

	
		/// <summary>
		/// Serialize to an XmlDocument instance.
		/// </summary>
		/// <returns>XmlDocument instance which seriallized data is contained.</returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// A document is passed in, so ToXmlNode returns an unattached element, which is
			// appended here as the root.
			doc.AppendChild(this.ToXmlNode(doc, null));
			
			return doc;
		}		
		
		/// <summary>
		/// Reads data for serialization from XmlReader instance.
		/// </summary>
		/// <param name="reader">XmlReader instance of XmlTextReader, which has not been read yet.</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if ( reader == null )
				throw new ArgumentNullException("reader");
			
			// Capture these before the attributes are visited, since IsEmptyElement is false on an
			// attribute node.
			bool isEmpty = reader.IsEmptyElement;
			string currentNodeName = reader.Name;
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = currentNodeName;
			
			this.OnBeforeParse(context);
			
			//	1. Attributes
			
			while (reader.MoveToNextAttribute()) {
				switch (reader.Name)
				{
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			// An empty root leaves every section as it was.
			if ( isEmpty ) {
				//	End of node
				this.OnAfterParse(context);
				return;
			}
			
			//	2. Child Nodes
			
			bool nextNodeIsRead = false;
			while ( nextNodeIsRead || reader.Read() ) {
				nextNodeIsRead = false;
				
				if ( reader.NodeType == XmlNodeType.EndElement )
					break;
				
				if ( reader.NodeType != XmlNodeType.Element )
					continue;
				
				switch (reader.Name)
				{
					// A section's ReadFrom leaves the reader on that section's own end tag, or on
					// the empty element. nextNodeIsRead therefore stays false, and the next Read
					// moves past it.
					case "cncmax-im":
						this._cncmaxIm = new CncmaxIm(this._document, this);
						this._cncmaxIm.ReadFrom(reader);
						break;

					case "fixed-name":
						this._fixedName = new FixedName(this._document, this);
						this._fixedName.ReadFrom(reader);
						break;

					case "base":
						this._base = new Base(this._document, this);
						this._base.ReadFrom(reader);
						break;

					case "search-engine":
						this._searchEngine = new SearchEngine(this._document, this);
						this._searchEngine.ReadFrom(reader);
						break;

					case "user-care-list":
						this._userCareList = new UserCareList(this._document, this);
						this._userCareList.ReadFrom(reader);
						break;

					case "liveupdate":
						this._liveupdate = new Liveupdate(this._document, this);
						this._liveupdate.ReadFrom(reader);
						break;

					case "password-question":
						this._passwordQuestion = new PasswordQuestion(this._document, this);
						this._passwordQuestion.ReadFrom(reader);
						break;

					case "default-short-cut-key":
						this._defaultShortCutKey = new DefaultShortCutKey(this._document, this);
						this._defaultShortCutKey.ReadFrom(reader);
						break;

					case "default-url-nick-name":
						this._defaultUrlNickName = new DefaultUrlNickName(this._document, this);
						this._defaultUrlNickName.ReadFrom(reader);
						break;

					case "adsl-suppost":
						this._adslSuppost = new AdslSuppost(this._document, this);
						this._adslSuppost.ReadFrom(reader);
						break;

					case "default-theme":
						this._defaultTheme = new DefaultTheme(this._document, this);
						this._defaultTheme.ReadFrom(reader);
						break;

					// Unknown elements are skipped whole by the default hook. The reader is then
					// already on the following node, so the next pass must not Read again.
					default:
						this.OnReadChildNode(reader, context);
						nextNodeIsRead = true;
						break;
				}
				
			}
			
			this.OnAfterParse(context);
		}
		
		/// <summary>
		/// Serializes data in an XmlWriter instance.
		/// </summary>
		/// <param name="writer">XmlWriter instance whick does not contain any value.</param>
		/// <param name="name">Name of node to create</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if ( writer == null )
				throw new ArgumentNullException("writer");
			
			if ( name == null || name.Length < 1 ) {
				name = "configuration";
			}
			
			// OnAppendAttributes must run before any section is written, because attributes cannot
			// follow child content.
			writer.WriteStartElement(name);
			
			//	1. Event call of "Append Attributes"
			
			this.OnAppendAttributes(writer);
			
			//	2. Append Child Nodes
			if ( this._cncmaxIm != null ) {
				this._cncmaxIm.WriteTo(writer, "cncmax-im");
			}

			if ( this._fixedName != null ) {
				this._fixedName.WriteTo(writer, "fixed-name");
			}

			if ( this._base != null ) {
				this._base.WriteTo(writer, "base");
			}

			if ( this._searchEngine != null ) {
				this._searchEngine.WriteTo(writer, "search-engine");
			}

			if ( this._userCareList != null ) {
				this._userCareList.WriteTo(writer, "user-care-list");
			}

			if ( this._liveupdate != null ) {
				this._liveupdate.WriteTo(writer, "liveupdate");
			}

			if ( this._passwordQuestion != null ) {
				this._passwordQuestion.WriteTo(writer, "password-question");
			}

			if ( this._defaultShortCutKey != null ) {
				this._defaultShortCutKey.WriteTo(writer, "default-short-cut-key");
			}

			if ( this._defaultUrlNickName != null ) {
				this._defaultUrlNickName.WriteTo(writer, "default-url-nick-name");
			}

			if ( this._adslSuppost != null ) {
				this._adslSuppost.WriteTo(writer, "adsl-suppost");
			}

			if ( this._defaultTheme != null ) {
				this._defaultTheme.WriteTo(writer, "default-theme");
			}

			//	3. Event call of "Append Child Nodes"
			
			this.OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}

		
		/// <summary>
		/// Reads from a stream, and then initialize properties with the data.
		/// </summary>
		/// <param name="stream">Stream to read.</param>
		public virtual void Load(Stream stream)
		{
			// A null XmlResolver stops external DTDs and entities from being fetched.
			// MoveToContent skips the declaration, whitespace and comments, so ReadFrom starts on
			// the root element.
			XmlTextReader rdr = new XmlTextReader(stream);
			rdr.XmlResolver = null;
			rdr.MoveToContent();
			this.ReadFrom(rdr);
		}
	
		/// <summary>
		/// Reads from an XML of file, and then initialize properties with the data.
		/// </summary>
		/// <param name="fileName">File path to read XML file.</param>
		public virtual void Load(string fileName)
		{
			// The file is opened read-only. FileShare.Read lets other readers open it but blocks
			// writers while it is open. The buffer is 1048576 bytes, which is 1024 × 1024 (1 MiB).
			XmlTextReader rdr = new XmlTextReader(
					new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576));
			try {
				rdr.XmlResolver = null;
				rdr.MoveToContent();
				this.ReadFrom(rdr);
			} finally {
				rdr.Close();
			}
		}

	
		/// <summary>
		/// Reads from an instance of TextReader, and then initialize properties with the data.
		/// </summary>
		/// <param name="txtReader">TextReader instance to read.</param>
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader rdr = new XmlTextReader(txtReader);
			rdr.XmlResolver = null;
			rdr.MoveToContent();
			this.ReadFrom(rdr);
		}


		/// <summary>
		/// Reads from an xml string, and then initialize properties with the data.
		/// </summary>
		/// <param name="xml">A string of XML to read.</param>
		public virtual void LoadXml(string xml)
		{
			// A null xml makes the StringReader constructor throw ArgumentNullException before any
			// parsing starts.
			TextReader tr = new StringReader(xml);
			XmlTextReader rdr = new XmlTextReader(tr);
			rdr.XmlResolver = null;
			rdr.MoveToContent();
			this.ReadFrom(rdr);
		}

		/// <summary>
		/// Overrides and returns a string with formatting of XML.
		/// </summary>
		/// <returns>A string of XML of self.</returns>
		public override string ToString()
		{
			// Compact output with no declaration, under the "configuration" root name.
			XmlWriterSettings writerSettings = new XmlWriterSettings();
			writerSettings.Indent = false;
			writerSettings.OmitXmlDeclaration = true;
			
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, writerSettings);
			
			this.WriteTo(writer, null);
			writer.Close();
			
			return sb.ToString();
		}

		//-------------------------------------------------------------
		//	Events/Handlers
		//-------------------------------------------------------------
		
		/// <summary>
		/// A method to call on process of deserialization, before any data were assigned to properties.
		/// </summary>
		/// <param name="context">Reserved context.</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// A method to call on process of deserialization to attribute of this node.
		/// </summary>
		/// <param name="name">Name of the attribute.</param>
		/// <param name="value">Value of the attribute.</param>
		/// <param name="context">Reserved context.</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}


		/// <summary>
		/// A method to call on process of deserialization to child node of XmlNode type.
		/// </summary>
		/// <param name="node">A child node of XmlNode type.</param>
		/// <param name="context">Reserved context.</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// A method to call on process of deserialization to child node of XmlReader type.
		/// </summary>
		/// <param name="reader">A child node of XmlReader type.</param>
		/// <param name="context">Reserved context.</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			//	Skip child nodes.
			reader.Skip();
		}
		
		/// <summary>
		/// A method to call after process of deserialization, after all data were assigned to properties.
		/// </summary>
		/// <param name="context">Reserved context.</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}



		/// <summary>
		/// A method to call on process of serialization to append XML attribute at the end of tag of self.
		/// </summary>
		/// <param name="writer">XmlWriter instance to write.</param>
		/// <example>
		/// <code>
		/// XmlWriterHelper.AddAttribute(writer, "attr_name", Text);
		/// </code>
		/// </example>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// A method to call on process of serialization to append child nodes at end of the node of self. This process is called after writing any child nodes.
		/// </summary>
		/// <param name="writer">XmlWriter instance to write.</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}



	}
}
