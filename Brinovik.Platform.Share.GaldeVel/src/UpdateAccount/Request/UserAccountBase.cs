/*
 * Maps a user account XML element with eighteen fixed string attributes, such as nick-name, email
 * and edu-degree, to and from an object. FromXmlNode reads from a DOM node and ReadFrom from an
 * XmlReader positioned on the element; both assign the known attributes by exact name and route
 * anything else through the protected hooks. Each parse creates one Hashtable context with the
 * element name under "_NodeName" and calls OnBeforeParse, OnReadAttribute, OnReadChildNode and
 * OnAfterParse in that order. ToXmlNode and WriteTo emit the same eighteen attributes in one fixed
 * order, and only WriteTo and ToString also run the append hooks. HasProperties records whether a
 * parse met any attribute.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.UpdateAccount.Request
{
	[Serializable()]
	public abstract class UserAccountBase : IXmlNode
	{
		/// <summary>
		/// Unlike the result types, this one implements IXmlNode only, so the default constructor
		/// leaves Document null.
		/// </summary>
		public UserAccountBase()
		{
		}

		public UserAccountBase( IXmlDocument document )
		{
			this._document = document;
		}

		public UserAccountBase( IXmlDocument document, IXmlNode parent )
		{
			this._document = document;
			// Parent is only stored; parsing and writing never read it.
			this._parent = parent;
		}

		/// <summary>
		/// Becomes true once a parse meets any attribute, known or not, and nothing ever sets it
		/// back to false. Assigning properties directly does not change it.
		/// </summary>
		public bool HasProperties
		{
			get
			{
				return this._hasProperties;
			}
		}

		#region IXmlNode Members

		public virtual IXmlDocument Document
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

		public virtual IXmlNode Parent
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

		public virtual void FromXmlNode( XmlNode node )
		{
			// The node must be an element; for other node types Attributes is null and the count
			// check throws.
			if (node == null)
				throw new ArgumentNullException("node");
			// One context per parse, shared by all hooks, so values kept in OnBeforeParse or
			// OnReadAttribute are still there in OnAfterParse.
			Hashtable hashtable = new Hashtable();
			hashtable["_NodeName"] = node.Name;

			this.OnBeforeParse( hashtable );

			// Counts every attribute, so an element whose only attribute is unknown, for example
			// foo="1", still sets HasProperties.
			if (node.Attributes.Count > 0)
			{
				this._hasProperties = true;
			}

			foreach (XmlAttribute attribute in node.Attributes)
			{
				// Names match exactly and case-sensitively: "Email" or a prefixed "x:email" falls
				// to OnReadAttribute. An attribute missing from the input leaves the field's
				// earlier value, so a reused instance can mix values from two parses.
				switch (attribute.Name)
				{
					case "nick-name":
						this._nickName = attribute.Value;
						break;
					case "real-name":
						this._realName = attribute.Value;
						break;
					case "gender":
						this._gender = attribute.Value;
						break;
					case "nationality":
						this._nationality = attribute.Value;
						break;
					case "province":
						this._province = attribute.Value;
						break;
					case "email":
						this._email = attribute.Value;
						break;
					case "topic":
						this._topic = attribute.Value;
						break;
					case "id-card-no":
						this._idCardNo = attribute.Value;
						break;
					case "post-address":
						this._postAddress = attribute.Value;
						break;
					case "postalcode":
						this._postalcode = attribute.Value;
						break;
					case "mobile-no":
						this._mobileNo = attribute.Value;
						break;
					case "phone-no":
						this._phoneNo = attribute.Value;
						break;
					case "birthday":
						this._birthday = attribute.Value;
						break;
					case "msn":
						this._msn = attribute.Value;
						break;
					case "home-page":
						this._homePage = attribute.Value;
						break;
					case "qq":
						this._qq = attribute.Value;
						break;
					case "occupation":
						this._occupation = attribute.Value;
						break;
					case "edu-degree":
						this._eduDegree = attribute.Value;
						break;
					default:
						this.OnReadAttribute( attribute.Name, attribute.Value, hashtable );
						break;
				}
			}

			// All child nodes, including text and comments, are handed to the hook; this class
			// reads no child element itself.
			foreach (XmlNode node2 in node.ChildNodes)
			{
				switch (node2.Name)
				{
					default:
						this.OnReadChildNode( node2, hashtable );
						break;
				}
			}

			this.OnAfterParse( hashtable );
		}

		public virtual XmlNode ToXmlNode( XmlDocument doc, string name )
		{
			if (name == null || name.Length <= 0)
				name = "user-account";
			XmlElement element;
			// Without a document, the element becomes the root of a new one; with a document it is
			// created but not attached, so the caller must append it.
			if (doc == null)
			{
				doc = new XmlDocument();
				element = doc.CreateElement( name );
				doc.AppendChild( element );
			}
			else
			{
				element = doc.CreateElement( name );
			}
			// The same eighteen attributes in the same order as WriteTo; neither append hook runs
			// here, so subclass additions are left out of DOM output.
			DomHelper.AddAttribute( element, "nick-name", TypeConvert.ToString( this._nickName ) );
			DomHelper.AddAttribute( element, "real-name", TypeConvert.ToString( this._realName ) );
			DomHelper.AddAttribute( element, "gender", TypeConvert.ToString( this._gender ) );
			DomHelper.AddAttribute( element, "nationality", TypeConvert.ToString( this._nationality ) );
			DomHelper.AddAttribute( element, "province", TypeConvert.ToString( this._province ) );
			DomHelper.AddAttribute( element, "email", TypeConvert.ToString( this._email ) );
			DomHelper.AddAttribute( element, "topic", TypeConvert.ToString( this._topic ) );
			DomHelper.AddAttribute( element, "id-card-no", TypeConvert.ToString( this._idCardNo ) );
			DomHelper.AddAttribute( element, "post-address", TypeConvert.ToString( this._postAddress ) );
			DomHelper.AddAttribute( element, "postalcode", TypeConvert.ToString( this._postalcode ) );
			DomHelper.AddAttribute( element, "mobile-no", TypeConvert.ToString( this._mobileNo ) );
			DomHelper.AddAttribute( element, "phone-no", TypeConvert.ToString( this._phoneNo ) );
			DomHelper.AddAttribute( element, "birthday", TypeConvert.ToString( this._birthday ) );
			DomHelper.AddAttribute( element, "msn", TypeConvert.ToString( this._msn ) );
			DomHelper.AddAttribute( element, "home-page", TypeConvert.ToString( this._homePage ) );
			DomHelper.AddAttribute( element, "qq", TypeConvert.ToString( this._qq ) );
			DomHelper.AddAttribute( element, "occupation", TypeConvert.ToString( this._occupation ) );
			DomHelper.AddAttribute( element, "edu-degree", TypeConvert.ToString( this._eduDegree ) );

			return element;
		}

		public virtual void ReadFrom( XmlReader reader )
		{
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Captured before the attribute loop moves the reader onto attribute nodes, where Name
			// and IsEmptyElement no longer describe the element.
			bool isEmptyElement = reader.IsEmptyElement;
			string currentName = reader.Name;
			Hashtable hashtable = new Hashtable();
			hashtable["_NodeName"] = currentName;

			this.OnBeforeParse( hashtable );

			while (reader.MoveToNextAttribute())
			{
				// Set on every attribute the reader visits, matching the Count check in
				// FromXmlNode.
				this._hasProperties = true;
				switch (reader.Name)
				{
					case "nick-name":
						this._nickName = reader.Value;
						break;
					case "real-name":
						this._realName = reader.Value;
						break;
					case "gender":
						this._gender = reader.Value;
						break;
					case "nationality":
						this._nationality = reader.Value;
						break;
					case "province":
						this._province = reader.Value;
						break;
					case "email":
						this._email = reader.Value;
						break;
					case "topic":
						this._topic = reader.Value;
						break;
					case "id-card-no":
						this._idCardNo = reader.Value;
						break;
					case "post-address":
						this._postAddress = reader.Value;
						break;
					case "postalcode":
						this._postalcode = reader.Value;
						break;
					case "mobile-no":
						this._mobileNo = reader.Value;
						break;
					case "phone-no":
						this._phoneNo = reader.Value;
						break;
					case "birthday":
						this._birthday = reader.Value;
						break;
					case "msn":
						this._msn = reader.Value;
						break;
					case "home-page":
						this._homePage = reader.Value;
						break;
					case "qq":
						this._qq = reader.Value;
						break;
					case "occupation":
						this._occupation = reader.Value;
						break;
					case "edu-degree":
						this._eduDegree = reader.Value;
						break;
					default:
						this.OnReadAttribute( reader.Name, reader.Value, hashtable );
						break;
				}
			}
			// A self-closing element such as <user-account email="a"/> has no content or end tag,
			// so only OnAfterParse runs, and the reader stays where the attribute loop left it.
			if (isEmptyElement)
			{
				this.OnAfterParse( hashtable );
			}
			else
			{
				// The default child hook calls Skip, which already moves the reader to the node
				// after the child. abortRead makes the next pass test that node instead of calling
				// Read and passing over it. An override of OnReadChildNode(XmlReader) must leave
				// the reader in that same place.
				bool abortRead = false;
				while (abortRead || reader.Read())
				{
					abortRead = false;
					// Each child is consumed whole, so the first EndElement is this element's own
					// closing tag; the loop ends with the reader on it.
					if (reader.NodeType == XmlNodeType.EndElement)
						break;
					// Text, whitespace and comments between children are passed over without
					// reaching a hook.
					if (reader.NodeType != XmlNodeType.Element)
						continue;
					string name = reader.Name;
					switch (name)
					{
						default:
							this.OnReadChildNode( reader, hashtable );
							abortRead = true;
							break;
					}
				}

				this.OnAfterParse( hashtable );
			}
		}

		public virtual void WriteTo( XmlWriter writer, string name )
		{
			if (writer == null)
				throw new ArgumentNullException("writer");
			// "user-account" is the default element name for both writing paths.
			if (name == null || name.Length <= 0)
				name = "user-account";
			writer.WriteStartElement( name );
			XmlWriterHelper.AddAttribute( writer, "nick-name", TypeConvert.ToString( this._nickName ) );
			XmlWriterHelper.AddAttribute( writer, "real-name", TypeConvert.ToString( this._realName ) );
			XmlWriterHelper.AddAttribute( writer, "gender", TypeConvert.ToString( this._gender ) );
			XmlWriterHelper.AddAttribute( writer, "nationality", TypeConvert.ToString( this._nationality ) );
			XmlWriterHelper.AddAttribute( writer, "province", TypeConvert.ToString( this._province ) );
			XmlWriterHelper.AddAttribute( writer, "email", TypeConvert.ToString( this._email ) );
			XmlWriterHelper.AddAttribute( writer, "topic", TypeConvert.ToString( this._topic ) );
			XmlWriterHelper.AddAttribute( writer, "id-card-no", TypeConvert.ToString( this._idCardNo ) );
			XmlWriterHelper.AddAttribute( writer, "post-address", TypeConvert.ToString( this._postAddress ) );
			XmlWriterHelper.AddAttribute( writer, "postalcode", TypeConvert.ToString( this._postalcode ) );
			XmlWriterHelper.AddAttribute( writer, "mobile-no", TypeConvert.ToString( this._mobileNo ) );
			XmlWriterHelper.AddAttribute( writer, "phone-no", TypeConvert.ToString( this._phoneNo ) );
			XmlWriterHelper.AddAttribute( writer, "birthday", TypeConvert.ToString( this._birthday ) );
			XmlWriterHelper.AddAttribute( writer, "msn", TypeConvert.ToString( this._msn ) );
			XmlWriterHelper.AddAttribute( writer, "home-page", TypeConvert.ToString( this._homePage ) );
			XmlWriterHelper.AddAttribute( writer, "qq", TypeConvert.ToString( this._qq ) );
			XmlWriterHelper.AddAttribute( writer, "occupation", TypeConvert.ToString( this._occupation ) );
			XmlWriterHelper.AddAttribute( writer, "edu-degree", TypeConvert.ToString( this._eduDegree ) );
			// Subclass attributes follow the eighteen built-in ones. They must all be written
			// here, because once OnAppendChildNodes writes content, XmlWriter no longer accepts
			// attributes.
			this.OnAppendAttributes( writer );
			this.OnAppendChildNodes( writer );
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one element named by the default without an XML declaration or indentation, then
		/// closes the writer so the StringBuilder holds the finished text.
		/// </summary>
		public override string ToString()
		{
			System.Xml.XmlWriterSettings conf = new System.Xml.XmlWriterSettings();
			conf.Indent = false;
			conf.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create( sb, conf );
			this.WriteTo( writer, null );
			writer.Close();
			return sb.ToString();
		}

		#endregion

		private IXmlDocument _document = null;

		private IXmlNode _parent = null;

		/// <summary>
		/// Each field is null until set or parsed, and a later parse overwrites only the fields
		/// whose attributes are present.
		/// </summary>
		private string _nickName = null;

		private string _realName = null;

		private string _gender = null;

		private string _nationality = null;

		private string _province = null;

		private string _email = null;

		private string _topic = null;

		private string _idCardNo = null;

		private string _postAddress = null;

		private string _postalcode = null;

		private string _mobileNo = null;

		private string _phoneNo = null;

		private string _birthday = null;

		private string _msn = null;

		private string _homePage = null;

		private string _qq = null;

		private string _occupation = null;

		private string _eduDegree = null;

		private bool _hasProperties = false;

		public string NickName
		{
			get
			{
				return this._nickName;
			}
			set
			{
				this._nickName = value;
			}
		}

		public string RealName
		{
			get
			{
				return this._realName;
			}
			set
			{
				this._realName = value;
			}
		}

		public string Gender
		{
			get
			{
				return this._gender;
			}
			set
			{
				this._gender = value;
			}
		}

		public string Nationality
		{
			get
			{
				return this._nationality;
			}
			set
			{
				this._nationality = value;
			}
		}

		public string Province
		{
			get
			{
				return this._province;
			}
			set
			{
				this._province = value;
			}
		}

		public string Email
		{
			get
			{
				return this._email;
			}
			set
			{
				this._email = value;
			}
		}

		public string Topic
		{
			get
			{
				return this._topic;
			}
			set
			{
				this._topic = value;
			}
		}

		public string IdCardNo
		{
			get
			{
				return this._idCardNo;
			}
			set
			{
				this._idCardNo = value;
			}
		}

		public string PostAddress
		{
			get
			{
				return this._postAddress;
			}
			set
			{
				this._postAddress = value;
			}
		}

		public string Postalcode
		{
			get
			{
				return this._postalcode;
			}
			set
			{
				this._postalcode = value;
			}
		}

		public string MobileNo
		{
			get
			{
				return this._mobileNo;
			}
			set
			{
				this._mobileNo = value;
			}
		}

		public string PhoneNo
		{
			get
			{
				return this._phoneNo;
			}
			set
			{
				this._phoneNo = value;
			}
		}

		public string Birthday
		{
			get
			{
				return this._birthday;
			}
			set
			{
				this._birthday = value;
			}
		}

		public string Msn
		{
			get
			{
				return this._msn;
			}
			set
			{
				this._msn = value;
			}
		}

		public string HomePage
		{
			get
			{
				return this._homePage;
			}
			set
			{
				this._homePage = value;
			}
		}

		public string Qq
		{
			get
			{
				return this._qq;
			}
			set
			{
				this._qq = value;
			}
		}

		public string Occupation
		{
			get
			{
				return this._occupation;
			}
			set
			{
				this._occupation = value;
			}
		}

		public string EduDegree
		{
			get
			{
				return this._eduDegree;
			}
			set
			{
				this._eduDegree = value;
			}
		}

		#region 预留，子类扩充接口

		protected virtual void OnBeforeParse( Hashtable context )
		{
		}

		protected virtual void OnReadAttribute( string name, string value, Hashtable context )
		{
		}

		protected virtual void OnReadChildNode( XmlNode node, Hashtable context )
		{
		}

		/// <summary>
		/// Skip moves past the whole child, including its descendants, which is the position the
		/// ReadFrom loop expects after this hook.
		/// </summary>
		protected virtual void OnReadChildNode( XmlReader reader, Hashtable context )
		{
			reader.Skip();
		}

		protected virtual void OnAfterParse( Hashtable context )
		{
		}

		protected virtual void OnAppendAttributes( XmlWriter writer )
		{
		}

		protected virtual void OnAppendChildNodes( XmlWriter writer )
		{
		}

		#endregion

	}
}
