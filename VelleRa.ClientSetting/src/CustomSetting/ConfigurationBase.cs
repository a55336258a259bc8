/*
 * Reads and writes a settings XML element that must carry a setting-version attribute and may hold
 * up to eleven known child sections, each mapped to its own typed object. There are two read
 * paths. FromXmlNode walks a loaded DOM node. ReadFrom streams through an XmlReader, and the Load
 * and LoadXml overloads prepare that reader before calling it. There are two write paths:
 * ToXmlNode builds DOM nodes and WriteTo streams to an XmlWriter, while ToXmlDocument and ToString
 * wrap them. Every section is created with the shared _document and this as parent. Protected On*
 * hooks let subclasses handle unknown attributes and children, sharing one Hashtable context per
 * parse.
 */
#pragma warning disable 1591

namespace VelleRa.CustomSetting
{

	using System;
	using System.Xml;
	using System.Collections;
	using System.Text;
	using System.IO;

	/// <summary>
	/// Abstract so that subclasses such as Configuration can override the On* hooks; the parsing
	/// and writing logic lives entirely here.
	/// </summary>
	[Serializable()]
	public abstract class ConfigurationBase : Kumaraji.Xml.Stxd.IXmlDocument, Kumaraji.Xml.Stxd.IXmlNode
	{
		/// <summary>
		/// Root of the object tree. It is handed to every child section built during parsing; the
		/// parameterless constructor sets it to this instance itself.
		/// </summary>
		private Kumaraji.Xml.Stxd.IXmlDocument _document;
		/// <summary>
		/// Stays null unless given to the two-argument constructor, so a top-level instance has no
		/// parent.
		/// </summary>
		private Kumaraji.Xml.Stxd.IXmlNode _parent;
		/// <summary>
		/// Required on read: both parse methods throw when the attribute is absent. Both write
		/// methods always emit it, even when it is zero.
		/// </summary>
		private Int32 _settingVersion;
		private Tab _tab;
		private Picture _picture;
		private Downloader _downloader;
		private SearchEngines _searchEngines;
		private RssSearch _rssSearch;
		private Show _show;
		private ToolBarTools _toolBarTools;
		private StatusBarTools _statusBarTools;
		private DataRoam _dataRoam;
		private Promit _promit;
		private SideBarTools _sideBarTools;
		
		public virtual Kumaraji.Xml.Stxd.IXmlDocument Document
		{
			get
			{
				return this._document;
			}
			set
			{
				this._document = value;
			}
		}
		
		public virtual Kumaraji.Xml.Stxd.IXmlNode Parent
		{
			get
			{
				return this._parent;
			}
			set
			{
				this._parent = value;
			}
		}
		
		public Int32 SettingVersion
		{
			get
			{
				return this._settingVersion;
			}
			set
			{
				this._settingVersion = value;
			}
		}
		
		public Tab Tab
		{
			get
			{
				return this._tab;
			}
			set
			{
				this._tab = value;
			}
		}
		
		public Picture Picture
		{
			get
			{
				return this._picture;
			}
			set
			{
				this._picture = value;
			}
		}
		
		public Downloader Downloader
		{
			get
			{
				return this._downloader;
			}
			set
			{
				this._downloader = value;
			}
		}
		
		public SearchEngines SearchEngines
		{
			get
			{
				return this._searchEngines;
			}
			set
			{
				this._searchEngines = value;
			}
		}

        public RssSearch RssSearch
        {
            get { return _rssSearch; }
            set { _rssSearch = value; }
        }
		
		public Show Show
		{
			get
			{
				return this._show;
			}
			set
			{
				this._show = value;
			}
		}
		
		public ToolBarTools ToolBarTools
		{
			get
			{
				return this._toolBarTools;
			}
			set
			{
				this._toolBarTools = value;
			}
		}
		
		public StatusBarTools StatusBarTools
		{
			get
			{
				return this._statusBarTools;
			}
			set
			{
				this._statusBarTools = value;
			}
		}
		
		public DataRoam DataRoam
		{
			get
			{
				return this._dataRoam;
			}
			set
			{
				this._dataRoam = value;
			}
		}
		
		public Promit Promit
		{
			get
			{
				return this._promit;
			}
			set
			{
				this._promit = value;
			}
		}
		
		public SideBarTools SideBarTools
		{
			get
			{
				return this._sideBarTools;
			}
			set
			{
				this._sideBarTools = value;
			}
		}


		/// <summary>
		/// Makes the instance its own document, so a standalone configuration acts as the root that
		/// its child sections point back to.
		/// </summary>
		public ConfigurationBase()
		{
			this._document = this;
		}


		public ConfigurationBase(Kumaraji.Xml.Stxd.IXmlDocument document)
		{
			this._document = document;
		}


		/// <summary>
		/// Used when this element is nested inside another document's tree; no check ties parent to
		/// document.
		/// </summary>
		public ConfigurationBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}
		
		
		#region IXmlNode 成员

        /// <summary>
        /// Fills the fields from a DOM element in three steps: attributes, then child elements,
        /// then OnAfterParse. Sections absent from the node keep whatever values they already had,
        /// because only matched children assign a field.
        /// </summary>
        public virtual void FromXmlNode(XmlNode node)
        {
            #region 分析XmlNode

            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // The context lives for this one parse only; it carries the element name plus whatever
            // subclass hooks store between OnBeforeParse, OnReadAttribute, OnReadChildNode and
            // OnAfterParse.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);

            bool hasAttribute_settingVersion = false;
            foreach (XmlAttribute attribute in node.Attributes)
            {
                try
                {
                    // Any exception here, from Int32.Parse or from a subclass's OnReadAttribute,
                    // is rewrapped with the element name, attribute name and value. For example,
                    // setting-version="1.5" or "" fails Int32.Parse and surfaces as an
                    // invalid-attribute error.
                    switch (attribute.Name)
                    {
                        case "setting-version":
                            _settingVersion = Int32.Parse(attribute.Value);
                            hasAttribute_settingVersion = true;
                            break;
                        default:
                            OnReadAttribute(attribute.Name, attribute.Value, context);
                            break;
                    }
                }
                catch (Exception exception)
                {
                    throw Kumaraji.Xml.Stxd.StxdParsingException.CreateInvalidAttribute(node.Name, attribute.Name, attribute.Value, exception);
                }
            }
            // Checked only after all attributes are read, so an element lacking setting-version
            // fails before any child section is parsed.
            if (hasAttribute_settingVersion == false)
            {
                throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(node.Name, "setting-version");
            }

            // ChildNodes also yields text, whitespace and comment nodes; their names, such as
            // "#text", fall through to OnReadChildNode, which ignores them by default. A repeated
            // section name replaces the earlier object, so the last one wins.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                switch (childNode.Name)
                {
                    case "tab":
                        _tab = new Tab(_document, this);
                        _tab.FromXmlNode(childNode);
                        break;
                    case "picture":
                        _picture = new Picture(_document, this);
                        _picture.FromXmlNode(childNode);
                        break;
                    case "downloader":
                        _downloader = new Downloader(_document, this);
                        _downloader.FromXmlNode(childNode);
                        break;
                    case "search-engines":
                        _searchEngines = new SearchEngines(_document, this);
                        _searchEngines.FromXmlNode(childNode);
                        break;
                    case "rss-search":
                        _rssSearch  = new RssSearch(_document, this);
                        _rssSearch.FromXmlNode(childNode);
                        break;
                    case "show":
                        _show = new Show(_document, this);
                        _show.FromXmlNode(childNode);
                        break;
                    case "tool-bar-tools":
                        _toolBarTools = new ToolBarTools(_document, this);
                        _toolBarTools.FromXmlNode(childNode);
                        break;
                    case "status-bar-tools":
                        _statusBarTools = new StatusBarTools(_document, this);
                        _statusBarTools.FromXmlNode(childNode);
                        break;
                    case "data-roam":
                        _dataRoam = new DataRoam(_document, this);
                        _dataRoam.FromXmlNode(childNode);
                        break;
                    case "promit":
                        _promit = new Promit(_document, this);
                        _promit.FromXmlNode(childNode);
                        break;
                    case "side-bar-tools":
                        _sideBarTools = new SideBarTools(_document, this);
                        _sideBarTools.FromXmlNode(childNode);
                        break;
                    default:
                        OnReadChildNode(childNode, context);
                        break;
                }

            }

            OnAfterParse(context);

            #endregion
        }

        /// <summary>
        /// A null or empty name becomes "configuration". With no document given, a new one is
        /// created and the element becomes its root. With a document given, the element is only
        /// created and the caller must attach it. The On* write hooks are not called here, only in
        /// WriteTo.
        /// </summary>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1)
            {
                name = "configuration";
            }

            XmlElement node;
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

            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "setting-version", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._settingVersion));

            // Sections are emitted in this fixed order regardless of their order in the source
            // XML, and null sections are left out rather than written empty.
            if (_tab != null)
            {
                node.AppendChild(_tab.ToXmlNode(doc, "tab"));
            }

            if (_picture != null)
            {
                node.AppendChild(_picture.ToXmlNode(doc, "picture"));
            }

            if (_downloader != null)
            {
                node.AppendChild(_downloader.ToXmlNode(doc, "downloader"));
            }

            if (_searchEngines != null)
            {
                node.AppendChild(_searchEngines.ToXmlNode(doc, "search-engines"));
            }
            if (_rssSearch != null)
            {
                node.AppendChild(_rssSearch.ToXmlNode(doc, "rss-search"));
            }

            if (_show != null)
            {
                node.AppendChild(_show.ToXmlNode(doc, "show"));
            }

            if (_toolBarTools != null)
            {
                node.AppendChild(_toolBarTools.ToXmlNode(doc, "tool-bar-tools"));
            }

            if (_statusBarTools != null)
            {
                node.AppendChild(_statusBarTools.ToXmlNode(doc, "status-bar-tools"));
            }

            if (_dataRoam != null)
            {
                node.AppendChild(_dataRoam.ToXmlNode(doc, "data-roam"));
            }

            if (_promit != null)
            {
                node.AppendChild(_promit.ToXmlNode(doc, "promit"));
            }

            if (_sideBarTools != null)
            {
                node.AppendChild(_sideBarTools.ToXmlNode(doc, "side-bar-tools"));
            }

            return node;
        }

        #endregion

		#region IXmlDocument 成员

		/// <summary>
		/// Passing a non-null document keeps ToXmlNode from attaching the element itself, so it is
		/// appended exactly once here as the root, named "configuration".
		/// </summary>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(this.ToXmlNode(doc, null));
			return doc;
		}

		#endregion

		#region IXmlRead 成员

        /// <summary>
        /// The reader must be positioned on this element's start tag, as the Load methods arrange
        /// with MoveToContent. On return it rests on the element's end tag, or on the start tag
        /// when the element is empty.
        /// </summary>
        public virtual void ReadFrom(XmlReader reader)
        {
            #region 分析XmlReader

            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Captured before MoveToNextAttribute, because moving onto attributes changes
            // reader.Name, and IsEmptyElement describes only the element node itself.
            bool isEmptyElement = reader.IsEmptyElement;
            string name = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = name;
            OnBeforeParse(context);

            bool hasAttribute_settingVersion = false;
            while (reader.MoveToNextAttribute())
            {
                try
                {
                    switch (reader.Name)
                    {
                        case "setting-version":
                            _settingVersion = Int32.Parse(reader.Value);
                            hasAttribute_settingVersion = true;
                            break;
                        default:
                            OnReadAttribute(reader.Name, reader.Value, context);
                            break;
                    }
                }
                catch (Exception exception)
                {
                    // reader.Name and reader.Value still refer to the attribute being read, so the
                    // error reports the offending attribute rather than the element.
                    throw Kumaraji.Xml.Stxd.StxdParsingException.CreateInvalidAttribute(name, reader.Name, reader.Value, exception);
                }
            }
            if (hasAttribute_settingVersion == false)
            {
                throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(name, "setting-version");
            }

            // An element written as <configuration setting-version="3"/> has no end tag, so
            // reading on would consume content that follows it.
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            // skip is set after OnReadChildNode, whose default reader.Skip() already leaves the
            // reader on the next node; calling Read again would jump over that node. For known
            // sections the loop does call Read after their ReadFrom returns, so each section must
            // leave the reader on its own last node, not past it.
            bool skip = false;
            while (skip || reader.Read())
            {
                skip = false;
                // The first end tag met at this level is the element's own closing tag, because
                // nested elements are consumed by the section readers or by OnReadChildNode. Text
                // and comment nodes match neither branch and are ignored.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
                else if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "tab":
                            _tab = new Tab(_document, this);
                            _tab.ReadFrom(reader);
                            break;
                        case "picture":
                            _picture = new Picture(_document, this);
                            _picture.ReadFrom(reader);
                            break;
                        case "downloader":
                            _downloader = new Downloader(_document, this);
                            _downloader.ReadFrom(reader);
                            break;
                        case "search-engines":
                            _searchEngines = new SearchEngines(_document, this);
                            _searchEngines.ReadFrom(reader);
                            break;
                        case "rss-search":
                            _rssSearch = new RssSearch(_document, this);
                            _rssSearch.ReadFrom(reader);
                            break;
                        case "show":
                            _show = new Show(_document, this);
                            _show.ReadFrom(reader);
                            break;
                        case "tool-bar-tools":
                            _toolBarTools = new ToolBarTools(_document, this);
                            _toolBarTools.ReadFrom(reader);
                            break;
                        case "status-bar-tools":
                            _statusBarTools = new StatusBarTools(_document, this);
                            _statusBarTools.ReadFrom(reader);
                            break;
                        case "data-roam":
                            _dataRoam = new DataRoam(_document, this);
                            _dataRoam.ReadFrom(reader);
                            break;
                        case "promit":
                            _promit = new Promit(_document, this);
                            _promit.ReadFrom(reader);
                            break;
                        case "side-bar-tools":
                            _sideBarTools = new SideBarTools(_document, this);
                            _sideBarTools.ReadFrom(reader);
                            break;
                        // An override must move the reader off the child's start tag. Because skip
                        // prevents a Read, a reader left in place would be handed to this same
                        // branch again without end.
                        default:
                            OnReadChildNode(reader, context);
                            skip = true;
                            break;
                    }
                }
            }
            OnAfterParse(context);

            #endregion
        }

		#endregion

		#region IXmlWrite 成员

        /// <summary>
        /// Streams the same shape as ToXmlNode, with the same default name and fixed section order,
        /// and also runs the subclass write hooks.
        /// </summary>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (name == null || name.Length < 1)
            {
                name = "configuration";
            }

            writer.WriteStartElement(name);

            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "setting-version", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._settingVersion));
            // Must come straight after the built-in attribute and before any child element, since
            // an XmlWriter accepts attributes only while the start tag is still open.
            OnAppendAttributes(writer);

            if (_tab != null)
            {
                _tab.WriteTo(writer, "tab");
            }

            if (_picture != null)
            {
                _picture.WriteTo(writer, "picture");
            }

            if (_downloader != null)
            {
                _downloader.WriteTo(writer, "downloader");
            }

            if (_searchEngines != null)
            {
                _searchEngines.WriteTo(writer, "search-engines");
            }

            if (_rssSearch != null)
            {
                _rssSearch.WriteTo(writer, "rss-search");
            }

            if (_show != null)
            {
                _show.WriteTo(writer, "show");
            }

            if (_toolBarTools != null)
            {
                _toolBarTools.WriteTo(writer, "tool-bar-tools");
            }

            if (_statusBarTools != null)
            {
                _statusBarTools.WriteTo(writer, "status-bar-tools");
            }

            if (_dataRoam != null)
            {
                _dataRoam.WriteTo(writer, "data-roam");
            }

            if (_promit != null)
            {
                _promit.WriteTo(writer, "promit");
            }

            if (_sideBarTools != null)
            {
                _sideBarTools.WriteTo(writer, "side-bar-tools");
            }

            // Subclass children are placed after all known sections and before the closing tag.
            OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

		#endregion

        #region ReadXml Helper

        /// <summary>
        /// Setting XmlResolver to null stops the reader from resolving external resources such as a
        /// referenced DTD. MoveToContent skips the declaration, whitespace and comments so that
        /// ReadFrom starts on the root element. The stream is not closed here and stays owned by
        /// the caller.
        /// </summary>
        public virtual void Load(Stream stream)
        {
            XmlTextReader xmlTextReader = new XmlTextReader(stream);
            xmlTextReader.XmlResolver = null;
            xmlTextReader.MoveToContent();
            this.ReadFrom(xmlTextReader);
        }

        /// <summary>
        /// Opens the file read-only, lets other readers share it and uses a 1 MiB buffer. The using
        /// block closes the file even when ReadFrom throws a parsing exception.
        /// </summary>
        public virtual void Load(string fileName)
        {
            using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024))
            {
                XmlTextReader xmlTextReader = new XmlTextReader(fileStream);
                xmlTextReader.XmlResolver = null;
                xmlTextReader.MoveToContent();
                this.ReadFrom(xmlTextReader);
            }
        }

        public virtual void Load(TextReader txtReader)
        {
            XmlTextReader xmlTextReader = new XmlTextReader(txtReader);
            xmlTextReader.XmlResolver = null;
            xmlTextReader.MoveToContent();
            this.ReadFrom(xmlTextReader);
        }

        /// <summary>
        /// Parses an in-memory XML string through the same reader setup as the other Load
        /// overloads.
        /// </summary>
        public virtual void LoadXml(string xml)
        {
            XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(xml));
            xmlTextReader.XmlResolver = null;
            xmlTextReader.MoveToContent();
            this.ReadFrom(xmlTextReader);
        }

        #endregion

        /// <summary>
        /// Produces the element as a single unindented fragment with no XML declaration, rooted at
        /// "configuration". The writer is closed before reading the builder so that all buffered
        /// output is flushed into it.
        /// </summary>
        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            StringBuilder sb = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(sb, settings);
            this.WriteTo(writer, null);
            writer.Close();
            return sb.ToString();
        }


		#region OnEvent functions

        /// <summary>
        /// Called first in both read paths. The context already holds the element name under the
        /// "_NodeName" key.
        /// </summary>
        protected virtual void OnBeforeParse(Hashtable context)
        {
        }

        /// <summary>
        /// Receives every attribute other than setting-version; by default these are silently
        /// dropped.
        /// </summary>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context)
        {
        }

        /// <summary>
        /// DOM counterpart: the default does nothing, since the foreach loop advances past the node
        /// anyway.
        /// </summary>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
        {
        }

        /// <summary>
        /// Streaming counterpart: the default Skip moves past the whole unknown subtree, which
        /// satisfies the rule the ReadFrom loop relies on.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            reader.Skip();
        }

        /// <summary>
        /// Runs after all attributes and children, including the early return taken for an empty
        /// element.
        /// </summary>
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

	/// <summary>
	/// Concrete type to instantiate; it only forwards its constructors and inherits all reading,
	/// writing and default hook behaviour.
	/// </summary>
	[Serializable()]
	public class Configuration : ConfigurationBase
	{
		public Configuration()
		{
		}
		
		public Configuration(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document)
		{
		}
		
		public Configuration(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent)
		{
		}
	}
}

#pragma warning restore 1591
