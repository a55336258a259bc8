/*
 * Maps a system-config element with eight optional child sections (base service, pushing service,
 * user identity, user data, sso, pay subscribe, pay types, cooperate platforms) to and from XML,
 * either through the DOM or through an XmlReader and XmlWriter. Each recognised child becomes a
 * new section object built with this object's document and itself as parent, which then parses its
 * own element. Output writes only the sections that are set, in one fixed order, while input
 * accepts them in any order. Attributes and unrecognised children are left to protected hooks that
 * share a per-parse Hashtable context keyed "_NodeName".
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
	using Kumaraji.Xml.Stxd;
	using System;
	using System.Collections;
	using System.Xml;
	using System.Text;
	
	[ Serializable ]
	public abstract class SystemConfigBase : IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		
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
		
		/// <summary>
		/// The parameterless constructor leaves Document null, so sections parsed afterwards
		/// receive a null document unless one is assigned first.
		/// </summary>
		public SystemConfigBase()
		{
		}
		
		public SystemConfigBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public SystemConfigBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		
		public virtual void FromXmlNode(XmlNode node)
		{
			if ( node == null )
				throw new ArgumentNullException("node");
			
			Hashtable context = new Hashtable();
			context[ "_NodeName" ] = node.Name;
			OnBeforeParse(context);
			foreach ( XmlAttribute attr in node.Attributes )
			{
				switch ( attr.Name )
				{
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			// A section that appears twice replaces the earlier object; a section that is absent
			// keeps its previous value, null on a new instance. Text and whitespace children fall
			// through to OnReadChildNode too.
			foreach ( XmlNode child in node.ChildNodes )
			{
				switch ( child.Name )
				{
					case "base-service":
						_baseService = new BaseService(_document, this);
						_baseService.FromXmlNode(child);
						break;
					case "pushing-service":
						_pushingService = new PushingService(_document, this);
						_pushingService.FromXmlNode(child);
						break;
					case "user-identity":
						_userIdentity = new UserIdentity(_document, this);
						_userIdentity.FromXmlNode(child);
						break;
					case "user-data":
						_userData = new UserData(_document, this);
						_userData.FromXmlNode(child);
						break;
					case "sso":
						_sso = new Sso(_document, this);
						_sso.FromXmlNode(child);
						break;
					case "pay-subscribe":
						_paySubscribe = new PaySubscribe(_document, this);
						_paySubscribe.FromXmlNode(child);
						break;
					case "pay-types":
						_payTypes = new PayTypes(_document, this);
						_payTypes.FromXmlNode(child);
						break;
					case "cooperate-platforms":
						_cooperatePlatforms = new CooperatePlatforms(_document, this);
						_cooperatePlatforms.FromXmlNode(child);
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
			if ( name == null || name.Length < 1 )
				name = "system-config";
			XmlElement node;
			// With a null doc a new document is created and the element made its root; otherwise
			// the caller is responsible for appending the returned element.
			if ( doc == null )
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild( node );
			}
			else
			{
				node = doc.CreateElement(name);
			}
			// Unset sections produce no element, and sections appear in this order whatever order
			// they were read in; for example a config holding only sso and base-service writes
			// base-service first.
			if ( null != _baseService )
				node.AppendChild(_baseService.ToXmlNode(doc, "base-service"));
			if ( null != _pushingService )
				node.AppendChild(_pushingService.ToXmlNode(doc, "pushing-service"));
			if ( null != _userIdentity )
				node.AppendChild(_userIdentity.ToXmlNode(doc, "user-identity"));
			if ( null != _userData )
				node.AppendChild(_userData.ToXmlNode(doc, "user-data"));
			if ( null != _sso )
				node.AppendChild(_sso.ToXmlNode(doc, "sso"));
			if ( null != _paySubscribe )
				node.AppendChild(_paySubscribe.ToXmlNode(doc, "pay-subscribe"));
			if ( null != _payTypes )
				node.AppendChild(_payTypes.ToXmlNode(doc, "pay-types"));
			if ( null != _cooperatePlatforms )
				node.AppendChild(_cooperatePlatforms.ToXmlNode(doc, "cooperate-platforms"));
			
			return node;
		}
		
		public virtual void ReadFrom(XmlReader reader)
		{
			if ( reader == null )
				throw new ArgumentNullException("reader");
			// Name and emptiness are taken before the attribute loop changes the reader's
			// position.
			bool isEmpty = reader.IsEmptyElement;
			string name = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = name;
			OnBeforeParse(context);
			while ( reader.MoveToNextAttribute() )
			{
				switch ( reader.Name )
				{
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			if ( isEmpty )
			{
				OnAfterParse(context);
			}
			else
			{
				bool checkReader = false;
				// After a known section the loop calls Read to move on from where that section's
				// ReadFrom stopped; after the default hook it does not, because Skip has already
				// moved to the next node.
				while ( checkReader || reader.Read() )
				{
					checkReader = false;
					// An end tag at this depth closes the system-config element itself.
					if ( reader.NodeType == XmlNodeType.EndElement )
					{
						break;
					}
					if ( reader.NodeType != XmlNodeType.Element )
					{
						continue;
					}
					switch ( reader.Name )
					{
						// Each case creates a fresh section, so a section object assigned through
						// the properties before reading is replaced when the same element is read.
						case "base-service":
							_baseService = new BaseService(_document, this);
							_baseService.ReadFrom(reader);
							break;
						case "pushing-service":
							_pushingService = new PushingService(_document, this);
							_pushingService.ReadFrom(reader);
							break;
						case "user-identity":
							_userIdentity = new UserIdentity(_document, this);
							_userIdentity.ReadFrom(reader);
							break;
						case "user-data":
							_userData = new UserData(_document, this);
							_userData.ReadFrom(reader);
							break;
						case "sso":
							_sso = new Sso(_document, this);
							_sso.ReadFrom(reader);
							break;
						case "pay-subscribe":
							_paySubscribe = new PaySubscribe(_document, this);
							_paySubscribe.ReadFrom(reader);
							break;
						case "pay-types":
							_payTypes = new PayTypes(_document, this);
							_payTypes.ReadFrom(reader);
							break;
						case "cooperate-platforms":
							_cooperatePlatforms = new CooperatePlatforms(_document, this);
							_cooperatePlatforms.ReadFrom(reader);
							break;
						default:
							OnReadChildNode(reader, context);
							checkReader = true;
							break;
					}
				}
				OnAfterParse(context);
			}
		}
		
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if ( writer == null )
				throw new ArgumentNullException("writer");
			if ( name == null || name.Length < 1 )
				name = "system-config";
			
			writer.WriteStartElement(name);
			// Hook attributes must come before the first section element, since attributes can no
			// longer be written once content has started.
			OnAppendAttributes(writer);
			if ( null != _baseService )
				_baseService.WriteTo(writer, "base-service");
			if ( null != _pushingService )
				_pushingService.WriteTo(writer, "pushing-service");
			if ( null != _userIdentity )
				_userIdentity.WriteTo(writer, "user-identity");
			if ( null != _userData )
				_userData.WriteTo(writer, "user-data");
			if ( null != _sso )
				_sso.WriteTo(writer, "sso");
			if ( null != _paySubscribe )
				_paySubscribe.WriteTo(writer, "pay-subscribe");
			if ( null != _payTypes )
				_payTypes.WriteTo(writer, "pay-types");
			if ( null != _cooperatePlatforms )
				_cooperatePlatforms.WriteTo(writer, "cooperate-platforms");
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			// A null name makes the root "system-config"; the result has no declaration and no
			// indentation.
			WriteTo(writer, null);
			writer.Close();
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
			// Skip advances past the unknown element and all its content; an override must do the
			// same, or ReadFrom will inspect nodes inside that element as if they were siblings.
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
		
		
		/// <summary>
		/// Section fields start null and stay null until assigned or parsed; null sections are left
		/// out of the output.
		/// </summary>
		private BaseService _baseService;
		
		private PushingService _pushingService;
		
		private UserIdentity _userIdentity;
		
		private UserData _userData;
		
		private Sso _sso;
		
		private PaySubscribe _paySubscribe;
		
		private PayTypes _payTypes;
		
		private CooperatePlatforms _cooperatePlatforms;
		
		public BaseService BaseService
		{
			get { return _baseService; }
			set { _baseService = value; }
		}
		
		public PushingService PushingService
		{
			get { return _pushingService; }
			set { _pushingService = value; }
		}
		
		public UserIdentity UserIdentity
		{
			get { return _userIdentity; }
			set { _userIdentity = value; }
		}
		
		public UserData UserData
		{
			get { return _userData; }
			set { _userData = value; }
		}
		
		public Sso Sso
		{
			get { return _sso; }
			set { _sso = value; }
		}
		
		public PaySubscribe PaySubscribe
		{
			get { return _paySubscribe; }
			set { _paySubscribe = value; }
		}
		
		public PayTypes PayTypes
		{
			get { return _payTypes; }
			set { _payTypes = value; }
		}
		
		public CooperatePlatforms CooperatePlatforms
		{
			get { return _cooperatePlatforms; }
			set { _cooperatePlatforms = value; }
		}
	}
}
