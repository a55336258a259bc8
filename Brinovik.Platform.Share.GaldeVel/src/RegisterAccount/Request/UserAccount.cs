/*
 * Maps a user-account element with twenty-two string attributes, such as name, email, mobile-no
 * and edu-degree, onto fields and back, with no type conversion or validation on read. FromXmlNode
 * and ReadFrom fill the fields from a DOM node or a streaming reader, while ToXmlNode, WriteTo and
 * ToString produce the element again under the default name "user-account". Each read builds its
 * own Hashtable context holding "_NodeName" and threads it through the protected hooks, which are
 * empty except the reader child hook, which skips the child. UserAccount is the concrete type and
 * only forwards constructors.
 */
namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request
{
	using System;
	using System.Xml;
	using System.Collections;
	using System.Text;
	using Kumaraji.Xml.Stxd;
	
	[Serializable]
	public abstract class UserAccountBase : IXmlNode
	{
		#region "Properties"
		
		/// <summary>
		/// Set by the constructors or the properties and otherwise not read by any method shown
		/// here.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		
		/// <summary>
		/// Every value is kept as the raw attribute text, so birthday, gender or postalcode are not
		/// checked or normalized; a birthday in any format is stored and written back unchanged.
		/// </summary>
		private string _name = null;
		/// <summary>
		/// Password and password-answer are held as plain strings and passed to the attribute
		/// writers like any other field, ToString included.
		/// </summary>
		private string _password = null;
		private string _nickName = null;
		private string _realName = null;
		private string _gender = null;
		private string _nationality = null;
		private string _province = null;
		private string _email = null;
		private string _passwordQuestion = null;
		private string _passwordAnswer = null;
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
		
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		
		public string Password
		{
			get
			{
				return _password;
			}
			set
			{
				_password = value;
			}
		}
		
		public string NickName
		{
			get
			{
				return _nickName;
			}
			set
			{
				_nickName = value;
			}
		}
		
		public string RealName
		{
			get
			{
				return _realName;
			}
			set
			{
				_realName = value;
			}
		}
		
		public string Gender
		{
			get
			{
				return _gender;
			}
			set
			{
				_gender = value;
			}
		}
		
		public string Nationality
		{
			get
			{
				return _nationality;
			}
			set
			{
				_nationality = value;
			}
		}
		
		public string Province
		{
			get
			{
				return _province;
			}
			set
			{
				_province = value;
			}
		}
		
		public string Email
		{
			get
			{
				return _email;
			}
			set
			{
				_email = value;
			}
		}
		
		public string PasswordQuestion
		{
			get
			{
				return _passwordQuestion;
			}
			set
			{
				_passwordQuestion = value;
			}
		}
		
		public string PasswordAnswer
		{
			get
			{
				return _passwordAnswer;
			}
			set
			{
				_passwordAnswer = value;
			}
		}
		
		public string Topic
		{
			get
			{
				return _topic;
			}
			set
			{
				_topic = value;
			}
		}
		
		public string IdCardNo
		{
			get
			{
				return _idCardNo;
			}
			set
			{
				_idCardNo = value;
			}
		}
		
		public string PostAddress
		{
			get
			{
				return _postAddress;
			}
			set
			{
				_postAddress = value;
			}
		}
		
		public string Postalcode
		{
			get
			{
				return _postalcode;
			}
			set
			{
				_postalcode = value;
			}
		}
		
		public string MobileNo
		{
			get
			{
				return _mobileNo;
			}
			set
			{
				_mobileNo = value;
			}
		}
		
		public string PhoneNo
		{
			get
			{
				return _phoneNo;
			}
			set
			{
				_phoneNo = value;
			}
		}
		
		public string Birthday
		{
			get
			{
				return _birthday;
			}
			set
			{
				_birthday = value;
			}
		}
		
		public string Msn
		{
			get
			{
				return _msn;
			}
			set
			{
				_msn = value;
			}
		}
		
		public string HomePage
		{
			get
			{
				return _homePage;
			}
			set
			{
				_homePage = value;
			}
		}
		
		public string Qq
		{
			get
			{
				return _qq;
			}
			set
			{
				_qq = value;
			}
		}
		
		public string Occupation
		{
			get
			{
				return _occupation;
			}
			set
			{
				_occupation = value;
			}
		}
		
		public string EduDegree
		{
			get
			{
				return _eduDegree;
			}
			set
			{
				_eduDegree = value;
			}
		}
		
		#endregion
		
		public UserAccountBase()
		{
		}
		
		public UserAccountBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public UserAccountBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		
		/// <summary>
		/// Only attributes present on the node overwrite fields; absent ones keep whatever the
		/// instance held before. Attributes are visited in document order, so an OnReadAttribute
		/// override sees the unknown ones in that order.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null) throw new ArgumentNullException("node");
			
			Hashtable context = new Hashtable();
			
			context["_NodeName"] = node.Name;
			
			OnBeforeParse(context);
			
			foreach(XmlAttribute attr in node.Attributes)
			{
				// Names must match exactly: "postalcode" is recognised, but "postal-code" or
				// "Postalcode" is not and goes to OnReadAttribute, which ignores it by default.
				switch(attr.Name)
				{
					case "name":
						_name = attr.Value;
						break;
					case "password":
						_password = attr.Value;
						break;
					case "nick-name":
						_nickName = attr.Value;
						break;
					case "real-name":
						_realName = attr.Value;
						break;
					case "gender":
						_gender = attr.Value;
						break;
					case "nationality":
						_nationality = attr.Value;
						break;
					case "province":
						_province = attr.Value;
						break;
					case "email":
						_email = attr.Value;
						break;
					case "password-question":
						_passwordQuestion = attr.Value;
						break;
					case "password-answer":
						_passwordAnswer = attr.Value;
						break;
					case "topic":
						_topic = attr.Value;
						break;
					case "id-card-no":
						_idCardNo = attr.Value;
						break;
					case "post-address":
						_postAddress = attr.Value;
						break;
					case "postalcode":
						_postalcode = attr.Value;
						break;
					case "mobile-no":
						_mobileNo = attr.Value;
						break;
					case "phone-no":
						_phoneNo = attr.Value;
						break;
					case "birthday":
						_birthday = attr.Value;
						break;
					case "msn":
						_msn = attr.Value;
						break;
					case "home-page":
						_homePage = attr.Value;
						break;
					case "qq":
						_qq = attr.Value;
						break;
					case "occupation":
						_occupation = attr.Value;
						break;
					case "edu-degree":
						_eduDegree = attr.Value;
						break;
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			
			// The switch has only a default branch, so every child node of any type, text and
			// comments included, is handed to OnReadChildNode; the base hook discards them.
			foreach(XmlNode childNode in node.ChildNodes)
			{
				switch(childNode.Name)
				{
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}
			
			// Runs after all attributes and children, so an override already sees every field that
			// the node set.
			OnAfterParse(context);
		}
		
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "user-account"; any other string is used as
			// given.
			if(name == null || name.Length < 1) name = "user-account";
			XmlElement node;
			// A null doc yields a fresh document with this element as its root; a supplied doc
			// only creates the element, leaving insertion to the caller.
			if(doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}
			
			// Attributes are added in this fixed order, and this DOM path skips the
			// OnAppendAttributes and OnAppendChildNodes hooks that WriteTo calls.
			DomHelper.AddAttribute(node, "name", TypeConvert.ToString(_name), null);
			DomHelper.AddAttribute(node, "password", TypeConvert.ToString(_password), null);
			DomHelper.AddAttribute(node, "nick-name", TypeConvert.ToString(_nickName), null);
			DomHelper.AddAttribute(node, "real-name", TypeConvert.ToString(_realName), null);
			DomHelper.AddAttribute(node, "gender", TypeConvert.ToString(_gender), null);
			DomHelper.AddAttribute(node, "nationality", TypeConvert.ToString(_nationality), null);
			DomHelper.AddAttribute(node, "province", TypeConvert.ToString(_province), null);
			DomHelper.AddAttribute(node, "email", TypeConvert.ToString(_email), null);
			DomHelper.AddAttribute(node, "password-question", TypeConvert.ToString(_passwordQuestion), null);
			DomHelper.AddAttribute(node, "password-answer", TypeConvert.ToString(_passwordAnswer), null);
			DomHelper.AddAttribute(node, "topic", TypeConvert.ToString(_topic), null);
			DomHelper.AddAttribute(node, "id-card-no", TypeConvert.ToString(_idCardNo), null);
			DomHelper.AddAttribute(node, "post-address", TypeConvert.ToString(_postAddress), null);
			DomHelper.AddAttribute(node, "postalcode", TypeConvert.ToString(_postalcode), null);
			DomHelper.AddAttribute(node, "mobile-no", TypeConvert.ToString(_mobileNo), null);
			DomHelper.AddAttribute(node, "phone-no", TypeConvert.ToString(_phoneNo), null);
			DomHelper.AddAttribute(node, "birthday", TypeConvert.ToString(_birthday), null);
			DomHelper.AddAttribute(node, "msn", TypeConvert.ToString(_msn), null);
			DomHelper.AddAttribute(node, "home-page", TypeConvert.ToString(_homePage), null);
			DomHelper.AddAttribute(node, "qq", TypeConvert.ToString(_qq), null);
			DomHelper.AddAttribute(node, "occupation", TypeConvert.ToString(_occupation), null);
			DomHelper.AddAttribute(node, "edu-degree", TypeConvert.ToString(_eduDegree), null);
			
			return node;
		}
		
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");
			// Captured before moving onto attributes, since IsEmptyElement only holds while the
			// reader is on the start tag. For a self-closing element the method returns with the
			// reader on the last attribute, or on the element if it has none.
			bool isEmpty = reader.IsEmptyElement;
			string name = reader.Name;
			
			Hashtable context = new Hashtable();
			
			context["_NodeName"] = name;
			
			OnBeforeParse(context);
			
			// Uses the same twenty-two names as FromXmlNode, so both readers fill the same fields
			// and send the same unknown names to OnReadAttribute.
			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "name":
						_name = reader.Value;
						break;
					case "password":
						_password = reader.Value;
						break;
					case "nick-name":
						_nickName = reader.Value;
						break;
					case "real-name":
						_realName = reader.Value;
						break;
					case "gender":
						_gender = reader.Value;
						break;
					case "nationality":
						_nationality = reader.Value;
						break;
					case "province":
						_province = reader.Value;
						break;
					case "email":
						_email = reader.Value;
						break;
					case "password-question":
						_passwordQuestion = reader.Value;
						break;
					case "password-answer":
						_passwordAnswer = reader.Value;
						break;
					case "topic":
						_topic = reader.Value;
						break;
					case "id-card-no":
						_idCardNo = reader.Value;
						break;
					case "post-address":
						_postAddress = reader.Value;
						break;
					case "postalcode":
						_postalcode = reader.Value;
						break;
					case "mobile-no":
						_mobileNo = reader.Value;
						break;
					case "phone-no":
						_phoneNo = reader.Value;
						break;
					case "birthday":
						_birthday = reader.Value;
						break;
					case "msn":
						_msn = reader.Value;
						break;
					case "home-page":
						_homePage = reader.Value;
						break;
					case "qq":
						_qq = reader.Value;
						break;
					case "occupation":
						_occupation = reader.Value;
						break;
					case "edu-degree":
						_eduDegree = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			
			if(isEmpty)
			{
				OnAfterParse(context);
			}
			else
			{
				// Example: for <user-account name="a"><x/><y/></user-account>, Read moves to x,
				// OnReadChildNode skips it and leaves the reader on y, and skipRead keeps the loop
				// from reading past y, so y is handled too; Skip on y then lands on the closing
				// tag and the loop breaks.
				bool skipRead = false;
				while(skipRead || reader.Read())
				{
					skipRead = false;
					if(reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					if(reader.NodeType != XmlNodeType.Element)
					{
						continue;
					}
					switch(reader.Name)
					{
						default:
							OnReadChildNode(reader, context);
							skipRead = true;
							break;
					}
				}
				
				// The reader is left on this element's end tag, not after it, so the caller
				// decides whether to read past it.
				OnAfterParse(context);
			}
		}
		
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw new ArgumentNullException("writer");
			// The same fallback as ToXmlNode applies, so ToString, which passes null, always gets
			// a user-account root.
			if(name == null || name.Length < 1) name = "user-account";
			writer.WriteStartElement(name);
			
			XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name), null);
			XmlWriterHelper.AddAttribute(writer, "password", TypeConvert.ToString(_password), null);
			XmlWriterHelper.AddAttribute(writer, "nick-name", TypeConvert.ToString(_nickName), null);
			XmlWriterHelper.AddAttribute(writer, "real-name", TypeConvert.ToString(_realName), null);
			XmlWriterHelper.AddAttribute(writer, "gender", TypeConvert.ToString(_gender), null);
			XmlWriterHelper.AddAttribute(writer, "nationality", TypeConvert.ToString(_nationality), null);
			XmlWriterHelper.AddAttribute(writer, "province", TypeConvert.ToString(_province), null);
			XmlWriterHelper.AddAttribute(writer, "email", TypeConvert.ToString(_email), null);
			XmlWriterHelper.AddAttribute(writer, "password-question", TypeConvert.ToString(_passwordQuestion), null);
			XmlWriterHelper.AddAttribute(writer, "password-answer", TypeConvert.ToString(_passwordAnswer), null);
			XmlWriterHelper.AddAttribute(writer, "topic", TypeConvert.ToString(_topic), null);
			XmlWriterHelper.AddAttribute(writer, "id-card-no", TypeConvert.ToString(_idCardNo), null);
			XmlWriterHelper.AddAttribute(writer, "post-address", TypeConvert.ToString(_postAddress), null);
			XmlWriterHelper.AddAttribute(writer, "postalcode", TypeConvert.ToString(_postalcode), null);
			XmlWriterHelper.AddAttribute(writer, "mobile-no", TypeConvert.ToString(_mobileNo), null);
			XmlWriterHelper.AddAttribute(writer, "phone-no", TypeConvert.ToString(_phoneNo), null);
			XmlWriterHelper.AddAttribute(writer, "birthday", TypeConvert.ToString(_birthday), null);
			XmlWriterHelper.AddAttribute(writer, "msn", TypeConvert.ToString(_msn), null);
			XmlWriterHelper.AddAttribute(writer, "home-page", TypeConvert.ToString(_homePage), null);
			XmlWriterHelper.AddAttribute(writer, "qq", TypeConvert.ToString(_qq), null);
			XmlWriterHelper.AddAttribute(writer, "occupation", TypeConvert.ToString(_occupation), null);
			XmlWriterHelper.AddAttribute(writer, "edu-degree", TypeConvert.ToString(_eduDegree), null);
			
			// Attributes from the override must come before OnAppendChildNodes starts element
			// content, which an XmlWriter requires.
			OnAppendAttributes(writer);
			
			OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}
		
		public override string ToString()
		{
			// No indentation and no XML declaration, so the result is one compact element
			// fragment.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			
			StringBuilder builder = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, settings);
			WriteTo(writer, null);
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
		/// Overrides that read the child themselves must finish on the node after the child, as
		/// Skip does, because ReadFrom does not call Read before examining that node.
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
	/// Adds no overrides: its constructors forward the document and parent to the base, and all
	/// parsing and writing comes from UserAccountBase.
	/// </summary>
	[Serializable]
	public class UserAccount : UserAccountBase
	{
		public UserAccount()
		{
		}
		
		public UserAccount(IXmlDocument document) : base(document)
		{
		}
		
		public UserAccount(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
