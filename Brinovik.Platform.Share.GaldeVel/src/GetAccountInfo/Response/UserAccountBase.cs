/*
 * Maps a user-account XML element to and from a flat set of string fields, and defines name
 * constants for the element and for a "result" element. UserAccountBase reads either from a DOM
 * node (FromXmlNode) or from a streaming XmlReader (ReadFrom), and writes either as a DOM element
 * (ToXmlNode) or through an XmlWriter (WriteTo), which ToString also uses. Both read paths build a
 * new Hashtable context per call, store the element name in it under "_NodeName", and pass it to
 * the virtual hooks in this order: OnBeforeParse, then OnReadAttribute for each unmatched
 * attribute, then OnReadChildNode for each child, then OnAfterParse. WriteTo writes the known
 * attributes first and then calls OnAppendAttributes and OnAppendChildNodes, so subclasses can add
 * output after them.
 */
using System;
using System.Collections;
using System.Text;
using Kumaraji.Xml.Stxd;
using System.Xml;
namespace Brinovik.Platform.Share.GaldeVel.GetAccountInfo.Response
{
	#region XmlNodeNameBase
	/// <summary>
	/// 节点名称
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>
		/// result
		/// </summary>
		public const string Result = "result";
		/// <summary>
		/// user-account
		/// </summary>
		public const string UserAccount = "user-account";
		/// <summary>
		/// 构造函数
		/// </summary>
		protected XmlNodeNameBase()
		{

		}
	}
	#endregion XmlNodeNameBase

	#region UserAccountBase
	/// <summary>
	/// Holds twenty-two string attributes of an account element plus the owning document and
	/// parent. Parsing and writing go through the virtual methods, and derived classes extend the
	/// format through the protected hooks rather than by editing the switch statements.
	/// </summary>
	[Serializable]
	public abstract class UserAccountBase : IXmlNode
	{
		#region IXmlNode 成员

		/// <summary>
		/// Xml 描述文件
		/// </summary>
		public virtual IXmlDocument Document { get { return _document; } set { _document = value; } }
		/// <summary>
		/// 父级节点
		/// </summary>
		public virtual IXmlNode Parent { get { return _parent; } set { _parent = value; } }

		#endregion

		#region id 成员

		/// <summary>
		/// id 属性
		/// </summary>
		public string Id { get { return _id; } set { _id = value; } }

		#endregion

		#region name 成员

		/// <summary>
		/// name 属性
		/// </summary>
		public string Name { get { return _name; } set { _name = value; } }

		#endregion

		#region nick-name 成员

		/// <summary>
		/// nick-name 属性
		/// </summary>
		public string NickName { get { return _nickName; } set { _nickName = value; } }

		#endregion

		#region real-name 成员

		/// <summary>
		/// real-name 属性
		/// </summary>
		public string RealName { get { return _realName; } set { _realName = value; } }

		#endregion

		#region gender 成员

		/// <summary>
		/// gender 属性
		/// </summary>
		public string Gender { get { return _gender; } set { _gender = value; } }

		#endregion

		#region nationality 成员

		/// <summary>
		/// nationality 属性
		/// </summary>
		public string Nationality { get { return _nationality; } set { _nationality = value; } }

		#endregion

		#region province 成员

		/// <summary>
		/// province 属性
		/// </summary>
		public string Province { get { return _province; } set { _province = value; } }

		#endregion

		#region email 成员

		/// <summary>
		/// email 属性
		/// </summary>
		public string Email { get { return _email; } set { _email = value; } }

		#endregion

		#region password-question 成员

		/// <summary>
		/// password-question 属性
		/// </summary>
		public string PasswordQuestion { get { return _passwordQuestion; } set { _passwordQuestion = value; } }

		#endregion

		#region topic 成员

		/// <summary>
		/// topic 属性
		/// </summary>
		public string Topic { get { return _topic; } set { _topic = value; } }

		#endregion

		#region id-card-no 成员

		/// <summary>
		/// id-card-no 属性
		/// </summary>
		public string IdCardNo { get { return _idCardNo; } set { _idCardNo = value; } }

		#endregion

		#region post-address 成员

		/// <summary>
		/// post-address 属性
		/// </summary>
		public string PostAddress { get { return _postAddress; } set { _postAddress = value; } }

		#endregion

		#region postalcode 成员

		/// <summary>
		/// postalcode 属性
		/// </summary>
		public string Postalcode { get { return _postalcode; } set { _postalcode = value; } }

		#endregion

		#region mobile-no 成员

		/// <summary>
		/// mobile-no 属性
		/// </summary>
		public string MobileNo { get { return _mobileNo; } set { _mobileNo = value; } }

		#endregion

		#region phone-no 成员

		/// <summary>
		/// phone-no 属性
		/// </summary>
		public string PhoneNo { get { return _phoneNo; } set { _phoneNo = value; } }

		#endregion

		#region birthday 成员

		/// <summary>
		/// birthday 属性
		/// </summary>
		public string Birthday { get { return _birthday; } set { _birthday = value; } }

		#endregion

		#region msn 成员

		/// <summary>
		/// msn 属性
		/// </summary>
		public string Msn { get { return _msn; } set { _msn = value; } }

		#endregion

		#region home-page 成员

		/// <summary>
		/// home-page 属性
		/// </summary>
		public string HomePage { get { return _homePage; } set { _homePage = value; } }

		#endregion

		#region qq 成员

		/// <summary>
		/// qq 属性
		/// </summary>
		public string Qq { get { return _qq; } set { _qq = value; } }

		#endregion

		#region occupation 成员

		/// <summary>
		/// occupation 属性
		/// </summary>
		public string Occupation { get { return _occupation; } set { _occupation = value; } }

		#endregion

		#region edu-degree 成员

		/// <summary>
		/// edu-degree 属性
		/// </summary>
		public string EduDegree { get { return _eduDegree; } set { _eduDegree = value; } }

		#endregion

		#region version 成员

		/// <summary>
		/// version 属性
		/// </summary>
		public string Version { get { return _version; } set { _version = value; } }

		#endregion

		#region IXmlNode 成员

		/// <summary>
		/// 从 Xml 节点读取
		/// </summary>
		/// <param name="node">Xml 节点</param>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="XmlException"></exception>
		public virtual void FromXmlNode(XmlNode node)
		{
			// The null check comes before anything else, so no hook runs and no field changes when
			// the argument is missing.
			if (node == null)
				throw new ArgumentNullException("node");
			// The context is new on every call, so hooks can share state only within one parse,
			// never across calls.
			Hashtable context = new Hashtable();
			// "_NodeName" records the element's own name, so hooks can tell which element they are
			// handling when the same class is read under different names.
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			// The node is expected to be an element: XmlNode.Attributes is null for other node
			// types, and this loop would then throw.
			foreach (XmlAttribute attribute in node.Attributes)
			{
				// Matching is exact and case-sensitive, so "Email" does not fill _email and goes
				// to OnReadAttribute instead. Attributes missing from the node leave their fields
				// unchanged, so reading into a reused instance keeps older values for them.
				switch (attribute.Name)
				{
					case "id":
						_id = attribute.Value;
						break;
					case "name":
						_name = attribute.Value;
						break;
					case "nick-name":
						_nickName = attribute.Value;
						break;
					case "real-name":
						_realName = attribute.Value;
						break;
					case "gender":
						_gender = attribute.Value;
						break;
					case "nationality":
						_nationality = attribute.Value;
						break;
					case "province":
						_province = attribute.Value;
						break;
					case "email":
						_email = attribute.Value;
						break;
					case "password-question":
						_passwordQuestion = attribute.Value;
						break;
					case "topic":
						_topic = attribute.Value;
						break;
					case "id-card-no":
						_idCardNo = attribute.Value;
						break;
					case "post-address":
						_postAddress = attribute.Value;
						break;
					case "postalcode":
						_postalcode = attribute.Value;
						break;
					case "mobile-no":
						_mobileNo = attribute.Value;
						break;
					case "phone-no":
						_phoneNo = attribute.Value;
						break;
					case "birthday":
						_birthday = attribute.Value;
						break;
					case "msn":
						_msn = attribute.Value;
						break;
					case "home-page":
						_homePage = attribute.Value;
						break;
					case "qq":
						_qq = attribute.Value;
						break;
					case "occupation":
						_occupation = attribute.Value;
						break;
					case "edu-degree":
						_eduDegree = attribute.Value;
						break;

					case "version":
						_version = attribute.Value;
						break;

					// Every other attribute lands here, including namespace declarations such as
					// xmlns, which the DOM lists as attributes.
					default:
						OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
				}
			}

			// ChildNodes includes text, whitespace and comment nodes as well as elements, and
			// because the switch has only a default, each of them is handed to OnReadChildNode.
			foreach (XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{

					default:
						OnReadChildNode(child, context);
						break;
				}
			}
			// Runs only after every attribute and child has been seen, and only if nothing above
			// threw.
			OnAfterParse(context);
		}
		/// <summary>
		/// 将信息生成为 Xml 节点
		/// </summary>
		/// <param name="doc">Xml 节点需要被添加到的 Xml 文档</param>
		/// <param name="name">节点名称(为空或null时使用默认名称)</param>
		/// <returns>Xml 节点</returns>
		/// <exception cref="ArgumentNullException"></exception>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "user-account", the same text as
			// XmlNodeNameBase.UserAccount.
			if ((name == null) || (name.Length < 1))
				name = "user-account";
			XmlElement node = null;
			// With no document, a new one is created and the element becomes its root. With a
			// given document, the element is only created, not inserted, so the caller must append
			// the returned node itself.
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

			// Attributes are added in the same fixed order as the fields are declared. How null
			// values are written depends on DomHelper.AddAttribute and TypeConvert.ToString.
			DomHelper.AddAttribute(node, "id", TypeConvert.ToString(_id), null);
			DomHelper.AddAttribute(node, "name", TypeConvert.ToString(_name), null);
			DomHelper.AddAttribute(node, "nick-name", TypeConvert.ToString(_nickName), null);
			DomHelper.AddAttribute(node, "real-name", TypeConvert.ToString(_realName), null);
			DomHelper.AddAttribute(node, "gender", TypeConvert.ToString(_gender), null);
			DomHelper.AddAttribute(node, "nationality", TypeConvert.ToString(_nationality), null);
			DomHelper.AddAttribute(node, "province", TypeConvert.ToString(_province), null);
			DomHelper.AddAttribute(node, "email", TypeConvert.ToString(_email), null);
			DomHelper.AddAttribute(node, "password-question", TypeConvert.ToString(_passwordQuestion), null);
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
			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version), null);
			// ToXmlNode does not call OnAppendAttributes or OnAppendChildNodes, so output added by
			// those hooks appears only through WriteTo and ToString.
			return node;
		}

		/// <summary>
		/// 从 Xml 读取器读取
		/// </summary>
		/// <param name="reader">Xml 读取器</param>
		/// <exception cref="ArgumentNullException"></exception>
		public virtual void ReadFrom(XmlReader reader)
		{
			// The reader must be positioned on the element's start tag when this is called.
			if (reader == null)
				throw new ArgumentNullException("reader");
			// IsEmptyElement and Name must be read before MoveToNextAttribute. Once the reader
			// sits on an attribute, IsEmptyElement is false and Name is the attribute's name, so
			// for <user-account id="1"/> the method would wrongly look for content and an end tag.
			bool empty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);
			// When the loop ends, the reader is left on the last attribute. The Read call further
			// down then moves straight to the element's first content node.
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					case "id":
						_id = reader.Value;
						break;
					case "name":
						_name = reader.Value;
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

					case "version":
						_version = reader.Value;
						break;

					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// An empty element has no content or end tag, so reading on would consume the
			// following sibling nodes of the caller's document.
			if (!empty)
			{
				// skipRead tells the loop that the reader already sits on an unread node, so Read
				// must not be called again. For <user-account><x/><y/></user-account>,
				// OnReadChildNode skips x and lands on y; calling Read there would move on to the
				// end tag and y would never be seen.
				bool skipRead = false;
				while (skipRead || reader.Read())
				{
					skipRead = false;
					// Each child element is consumed whole, so the first EndElement reached is
					// this element's own closing tag, and the reader stays on it for the caller.
					if (reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					// Text, whitespace, comments and processing instructions between children are
					// passed over without calling any hook.
					if (reader.NodeType != XmlNodeType.Element)
					{
						continue;
					}

					switch (reader.Name)
					{

						default:
							// An override of OnReadChildNode(XmlReader) must consume the entire
							// child element and leave the reader on the node after it, as the base
							// Skip does. Otherwise this loop either re-reads part of the child or
							// skips a sibling.
							OnReadChildNode(reader, context);
							skipRead = true;
							break;
					}
				}
			}
			// This is reached with the reader on the closing tag, or, for an empty element, still
			// on its last attribute or the element itself.
			OnAfterParse(context);
		}

		/// <summary>
		/// 向 Xml 编写器写入
		/// </summary>
		/// <param name="writer">Xml 编写器</param>
		/// <param name="name">元素名称(为空或null时使用默认名称)</param>
		/// <exception cref="ArgumentNullException"></exception>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			// Checked first, so an exception here leaves nothing half-written to the writer.
			if (writer == null)
				throw new ArgumentNullException("writer");
			// Uses the same default element name as ToXmlNode, so both writers produce matching
			// output for the same instance.
			if ((name == null) || (name.Length < 1))
				name = "user-account";

			// Attributes must all be written before any child content, which is why the known
			// attributes, then OnAppendAttributes, come before OnAppendChildNodes.
			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(_id), null);
			XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name), null);
			XmlWriterHelper.AddAttribute(writer, "nick-name", TypeConvert.ToString(_nickName), null);
			XmlWriterHelper.AddAttribute(writer, "real-name", TypeConvert.ToString(_realName), null);
			XmlWriterHelper.AddAttribute(writer, "gender", TypeConvert.ToString(_gender), null);
			XmlWriterHelper.AddAttribute(writer, "nationality", TypeConvert.ToString(_nationality), null);
			XmlWriterHelper.AddAttribute(writer, "province", TypeConvert.ToString(_province), null);
			XmlWriterHelper.AddAttribute(writer, "email", TypeConvert.ToString(_email), null);
			XmlWriterHelper.AddAttribute(writer, "password-question", TypeConvert.ToString(_passwordQuestion), null);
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
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			// Closes only the element opened above, so the writer can keep writing siblings
			// afterwards.
			writer.WriteEndElement();
		}

		#endregion

		#region 覆盖实现


		/// <summary>
		/// 以字符串形式返回 Xml
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Indent off and the declaration omitted give a single-line bare element, such as
			// <user-account id="1" ... />, rather than a full XML document.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			WriteTo(writer, null);
			// Close flushes the writer's buffered output into sb. Without it the returned string
			// could be incomplete.
			writer.Close();
			return sb.ToString();
		}

		#endregion

		#region 子成员


		/// <summary>
		/// 构造函数
		/// </summary>
		public UserAccountBase()
		{
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document">文档节点</param>
		public UserAccountBase(IXmlDocument document)
		{
			// The document is only stored for the Document property. The read and write methods
			// here do not use it.
			_document = document;
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document">文档节点</param>
		/// <param name="parent">父级节点</param>
		public UserAccountBase(IXmlDocument document, IXmlNode parent)
		{
			// Derived or containing classes use this overload to link an account to both its
			// document and its parent node.
			_document = document;
			_parent = parent;
		}
		/// <summary>
		/// Every field starts as null and stays null until a setter or an attribute of the same
		/// name assigns it.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _id = null;
		private string _name = null;
		private string _nickName = null;
		private string _realName = null;
		private string _gender = null;
		private string _nationality = null;
		private string _province = null;
		private string _email = null;
		private string _passwordQuestion = null;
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
		private string _version = null;
		#endregion

		#region 未处理的Xml片段

		/// <summary>
		/// 在分析一个 Xml 节点之前发生
		/// </summary>
		/// <param name="context">分析上下文</param>
		protected virtual void OnBeforeParse(System.Collections.Hashtable context)
		{

		}
		/// <summary>
		/// 当无法解析一个节点属性时发生
		/// </summary>
		/// <param name="name">属性名称</param>
		/// <param name="value">属性值</param>
		/// <param name="context">分析上下文</param>
		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context)
		{

		}
		/// <summary>
		/// 当无法解析一个节点的子节点时发生
		/// </summary>
		/// <param name="node">Xml 节点</param>
		/// <param name="context">分析上下文</param>
		protected virtual void OnReadChildNode(XmlNode node, System.Collections.Hashtable context)
		{

		}
		/// <summary>
		/// 当无法解析一个节点的子节点时发生
		/// </summary>
		/// <param name="reader">Xml 读取器</param>
		/// <param name="context">分析上下文</param>
		protected virtual void OnReadChildNode(XmlReader reader, System.Collections.Hashtable context)
		{
			// Skip moves past the current element together with all of its descendants and stops
			// on the next node. ReadFrom's skipRead handling depends on exactly this position.
			reader.Skip();
		}
		/// <summary>
		/// 在分析一个 Xml 节点之后发生
		/// </summary>
		/// <param name="context">分析上下文</param>
		protected virtual void OnAfterParse(System.Collections.Hashtable context)
		{

		}
		/// <summary>
		/// 生成出站信息时属性的处理
		/// </summary>
		/// <param name="writer">Xml 编写器</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{

		}
		/// <summary>
		/// 生成出站信息时子级节点的处理
		/// </summary>
		/// <param name="writer">Xml 编写器</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{

		}

		#endregion
	}

	#endregion UserAccountBase

}
