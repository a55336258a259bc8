/*
 * Holds the user-account part of a send-user-info request as ten string fields and converts it to
 * and from XML, one attribute per field, under the element name "user-account" by default. There
 * are two read paths, FromXmlNode for a DOM node and ReadFrom for a streaming XmlReader, and two
 * write paths, ToXmlNode for a DOM document and WriteTo for an XmlWriter; ToString goes through
 * WriteTo. Reading fills a field only from its matching attribute and hands everything else to
 * protected virtual hooks that a derived class can override. RequestBase creates an instance, with
 * its own document and itself as parent, whenever it meets a user-account child.
 */
#pragma warning disable 1591

namespace Brinovik.Platform.Share.GaldeVel.SendUserInfo.Request
{
	using System;
	using System.Collections;
	using System.Xml;
	using System.Xml.Serialization;
	using Kumaraji.Xml.Stxd;
	
	/// <summary>
	///user-account
	/// </summary>
	[Serializable()]
	public abstract class UserAccountBase : IXmlNode
	{
		#region Instance fields
		/// <summary>
		/// The document this node belongs to. It is null after the parameterless constructor,
		/// because this type implements only IXmlNode and cannot point at itself.
		/// </summary>
		private IXmlDocument _document = null;

		private IXmlNode _parent = null;
		/// <summary>
		/// Each field keeps its attribute value as raw text, with no parsing or validation, so
		/// Count, BeginTime and EndTime stay strings. A field stays null until a read finds its
		/// attribute or a setter assigns it.
		/// </summary>
		private string _userId = null;
		private string _userName = null;
		private string _editionType = null;
		private string _regionCode = null;
		private string _adslAccount = null;
		private string _version = null;
		private string _endpointId = null;
		private string _count = null;
		private string _beginTime = null;
		private string _endTime = null;
		#endregion

		#region Constructors
		public UserAccountBase()
		{
		}

		public UserAccountBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// RequestBase uses this constructor while parsing, passing its own document and itself as
		/// the parent.
		/// </summary>
		public UserAccountBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Instance properties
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
		///user-id
		/// </summary>
		///<remarks>
		///AttributeName: user-id
		///</remarks>
		public string UserId
		{
			get { return _userId; }
			set { _userId = value; }
		}

		/// <summary>
		///user-name
		/// </summary>
		///<remarks>
		///AttributeName: user-name
		///</remarks>
		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}

		/// <summary>
		///edition-type
		/// </summary>
		///<remarks>
		///AttributeName: edition-type
		///</remarks>
		public string EditionType
		{
			get { return _editionType; }
			set { _editionType = value; }
		}

		/// <summary>
		///region-code
		/// </summary>
		///<remarks>
		///AttributeName: region-code
		///</remarks>
		public string RegionCode
		{
			get { return _regionCode; }
			set { _regionCode = value; }
		}

		/// <summary>
		///adsl-account
		/// </summary>
		///<remarks>
		///AttributeName: adsl-account
		///</remarks>
		public string AdslAccount
		{
			get { return _adslAccount; }
			set { _adslAccount = value; }
		}

		/// <summary>
		///version
		/// </summary>
		///<remarks>
		///AttributeName: version
		///</remarks>
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}

		/// <summary>
		///endpoint-id
		/// </summary>
		///<remarks>
		///AttributeName: endpoint-id
		///</remarks>
		public string EndpointId
		{
			get { return _endpointId; }
			set { _endpointId = value; }
		}

		/// <summary>
		///count
		/// </summary>
		///<remarks>
		///AttributeName: count
		///</remarks>
		public string Count
		{
			get { return _count; }
			set { _count = value; }
		}

		/// <summary>
		///begin-time
		/// </summary>
		///<remarks>
		///AttributeName: begin-time
		///</remarks>
		public string BeginTime
		{
			get { return _beginTime; }
			set { _beginTime = value; }
		}

		/// <summary>
		///end-time
		/// </summary>
		///<remarks>
		///AttributeName: end-time
		///</remarks>
		public string EndTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}

		#endregion

		#region Instance methods
		/// <summary>
		/// Reads a UserAccountBase object from an XmlNode.
		/// </summary>
		/// <param name="node">XmlNode</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// A fresh table is built for each parse and holds the element name under "_NodeName".
			// The same table goes to every hook call of that parse, so overrides can share state
			// between calls.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			XmlAttributeCollection attributes = null;
			XmlNodeList childNodes = null;

			OnBeforeParse(context);

			attributes = node.Attributes;
			childNodes = node.ChildNodes;

			// Attribute names are matched exactly and case-sensitively against XmlNodeAttrBase.
			// Nothing is reset before reading, so a field whose attribute is absent keeps its
			// earlier value. Unknown attributes go to OnReadAttribute.
			foreach (XmlAttribute attr in attributes)
			{
				string attrName = attr.Name;
				switch (attrName)
				{
					case XmlNodeAttrBase.UserId:
						_userId = attr.Value;
						break;
					case XmlNodeAttrBase.UserName:
						_userName = attr.Value;
						break;
					case XmlNodeAttrBase.EditionType:
						_editionType = attr.Value;
						break;
					case XmlNodeAttrBase.RegionCode:
						_regionCode = attr.Value;
						break;
					case XmlNodeAttrBase.AdslAccount:
						_adslAccount = attr.Value;
						break;
					case XmlNodeAttrBase.Version:
						_version = attr.Value;
						break;
					case XmlNodeAttrBase.EndpointId:
						_endpointId = attr.Value;
						break;
					case XmlNodeAttrBase.Count:
						_count = attr.Value;
						break;
					case XmlNodeAttrBase.BeginTime:
						_beginTime = attr.Value;
						break;
					case XmlNodeAttrBase.EndTime:
						_endTime = attr.Value;
						break;
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}

			// The switch has no named cases, so each child goes to OnReadChildNode. That hook does
			// nothing by default, so child elements are ignored unless a derived class overrides
			// it.
			foreach (XmlNode childNode in childNodes)
			{
				string childNodeName = childNode.Name;
				switch (childNodeName)
				{
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// Converts a UserAccountBase object to an XmlNode.
		/// </summary>
		///     null: Creates a new XmlNode; Non-null: Creates a new XmlNode using XmlNode doc
		/// <param name="name">Name of the XmlNode. 
		///     null: uses the object's node name; Non-null: uses name</param>
		/// <returns>New XmlNote</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = XmlNodeNameBase.UserAccount;

			XmlElement node;
			// With no document, a new one is created and the element becomes its root. With a
			// given document the element is only created, and the caller must append it, as
			// RequestBase.ToXmlNode does.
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

			// Fields are written in the fixed order of XmlNodeAttrBase. Unlike WriteTo, this path
			// does not call OnAppendAttributes or OnAppendChildNodes.
			DomHelper.AddAttribute(node, XmlNodeAttrBase.UserId, TypeConvert.ToString(_userId), null);
			DomHelper.AddAttribute(node, XmlNodeAttrBase.UserName, TypeConvert.ToString(_userName), null);
			DomHelper.AddAttribute(node, XmlNodeAttrBase.EditionType, TypeConvert.ToString(_editionType), null);
			DomHelper.AddAttribute(node, XmlNodeAttrBase.RegionCode, TypeConvert.ToString(_regionCode), null);
			DomHelper.AddAttribute(node, XmlNodeAttrBase.AdslAccount, TypeConvert.ToString(_adslAccount), null);
			DomHelper.AddAttribute(node, XmlNodeAttrBase.Version, TypeConvert.ToString(_version), null);
			DomHelper.AddAttribute(node, XmlNodeAttrBase.EndpointId, TypeConvert.ToString(_endpointId), null);
			DomHelper.AddAttribute(node, XmlNodeAttrBase.Count, TypeConvert.ToString(_count), null);
			DomHelper.AddAttribute(node, XmlNodeAttrBase.BeginTime, TypeConvert.ToString(_beginTime), null);
			DomHelper.AddAttribute(node, XmlNodeAttrBase.EndTime, TypeConvert.ToString(_endTime), null);

			return node;
		}

		/// <summary>
		/// Reads a UserAccountBase object from an XmlReader.
		/// </summary>
		/// <param name="reader">XmlReader</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// These are read before MoveToNextAttribute, because once the reader sits on an
			// attribute, IsEmptyElement and Name describe that attribute and not the element.
			bool isEmptyNode = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;

			OnBeforeParse(context);

			while (reader.MoveToNextAttribute())
			{
				string attrName = reader.Name;
				switch (attrName)
				{
					case XmlNodeAttrBase.UserId:
						_userId = reader.Value;
						break;
					case XmlNodeAttrBase.UserName:
						_userName = reader.Value;
						break;
					case XmlNodeAttrBase.EditionType:
						_editionType = reader.Value;
						break;
					case XmlNodeAttrBase.RegionCode:
						_regionCode = reader.Value;
						break;
					case XmlNodeAttrBase.AdslAccount:
						_adslAccount = reader.Value;
						break;
					case XmlNodeAttrBase.Version:
						_version = reader.Value;
						break;
					case XmlNodeAttrBase.EndpointId:
						_endpointId = reader.Value;
						break;
					case XmlNodeAttrBase.Count:
						_count = reader.Value;
						break;
					case XmlNodeAttrBase.BeginTime:
						_beginTime = reader.Value;
						break;
					case XmlNodeAttrBase.EndTime:
						_endTime = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// A self-closing element such as <user-account user-id="u1"/> has no end tag to
			// consume, so parsing ends right after its attributes.
			if (isEmptyNode)
			{
				OnAfterParse(context);
				return;
			}

			// The default OnReadChildNode calls Skip, which already leaves the reader on the node
			// after the child. Setting wasRead stops the loop from calling Read again and stepping
			// over a sibling.
			bool wasRead = false;
			while (wasRead || reader.Read())
			{
				wasRead = false;
				// The loop stops on this element's end tag and leaves the reader there;
				// RequestBase.ReadFrom then calls Read to move past it.
				if (reader.NodeType == XmlNodeType.EndElement)
					break;

				// Text, whitespace and comment nodes inside the element are passed over.
				if (reader.NodeType != XmlNodeType.Element)
					continue;

				string childNodeName = reader.Name;
				switch (childNodeName)
				{
					default:
						OnReadChildNode(reader, context);
						wasRead = true;
						break;
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// Writes a UserAccountBase object to an XmlWriter.
		/// </summary>
		///     null: Writes to default document; Non-null: Writes to parameter writer
		/// <param name="name">Name of the XmlNode. 
		///     null: uses the object's node name; Non-null: uses name</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1)
				name = XmlNodeNameBase.UserAccount;

			writer.WriteStartElement(name);

			// Attributes must come right after WriteStartElement, before any content, because
			// XmlWriter rejects an attribute written after child content. That is why the ten
			// fields and then OnAppendAttributes come before OnAppendChildNodes.
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.UserId, TypeConvert.ToString(_userId), null);
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.UserName, TypeConvert.ToString(_userName), null);
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.EditionType, TypeConvert.ToString(_editionType), null);
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.RegionCode, TypeConvert.ToString(_regionCode), null);
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.AdslAccount, TypeConvert.ToString(_adslAccount), null);
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.Version, TypeConvert.ToString(_version), null);
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.EndpointId, TypeConvert.ToString(_endpointId), null);
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.Count, TypeConvert.ToString(_count), null);
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.BeginTime, TypeConvert.ToString(_beginTime), null);
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.EndTime, TypeConvert.ToString(_endTime), null);

			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Get the XML string representation of this object
		/// </summary>
		/// <returns>XML string</returns>
		public override string ToString()
		{
			// The output has no XML declaration and no indentation, so the string is a single
			// element fragment. It is named user-account because null is passed as the name.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			// Closing flushes the writer; before that, the StringBuilder may still lack the end of
			// the element.
			writer.Close();
			return sb.ToString();
		}
		#endregion

		#region Methods that can be overridden
		/// <summary>
		/// These hooks are empty by default, except the reader overload of OnReadChildNode. Each
		/// receives the per-parse context table.
		/// </summary>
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
		/// In the streaming path, an unknown child is skipped together with all its content, which
		/// keeps the reader aligned for the loop in ReadFrom.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			//CODEGEN: UserAccountBase.OnReadChildNode ERROR. UnKnown Schema child element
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
		#endregion
	}
	
}
