#pragma warning disable 1591

namespace Brinovik.Platform.Share.GaldeVel.SendUserInfo.Request
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Xml.Serialization;
	using Kumaraji.Xml.Stxd;
	
	/// <summary>
	///request
	/// </summary>
	[Serializable()]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Request")]
	public abstract class RequestBase : IXmlDocument, IXmlNode
	{
		#region Instance fields
		/// <summary>
		/// Owning document for this tree; the parameterless constructor points it at this object,
		/// and child accounts are created with it.
		/// </summary>
		private IXmlDocument _document = null;

		private IXmlNode _parent = null;
		#endregion

		#region Constructors
		public RequestBase()
		{
			// A standalone request acts as its own document root, so accounts it creates share it.
			_document = this;
		}

		public RequestBase(IXmlDocument document)
		{
			_document = document;
		}

		public RequestBase(IXmlDocument document, IXmlNode parent)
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

		private UserAccount _userAccount;

		public UserAccount UserAccount
		{
			get { return _userAccount; }
			set { _userAccount = value; }
		}

		#endregion

		#region Instance methods
		/// <summary>
		/// Reads a RequestBase object from an XmlNode.
		/// </summary>
		/// <param name="node">XmlNode</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			// One context per parse is handed to every hook so overrides can share state;
			// "_NodeName" holds the element name being read.
			context["_NodeName"] = node.Name;

			XmlAttributeCollection attributes = null;
			XmlNodeList childNodes = null;

			OnBeforeParse(context);

			attributes = node.Attributes;
			childNodes = node.ChildNodes;

			// Expects an element node, because Attributes is null for other node kinds. No
			// attribute is known here, so each one goes to OnReadAttribute.
			foreach (XmlAttribute attr in attributes)
			{
				string attrName = attr.Name;
				switch (attrName)
				{
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}

			// Text, whitespace and comment children also reach OnReadChildNode, under names such
			// as "#text". A repeated user-account replaces the earlier one, so the last one wins.
			foreach (XmlNode childNode in childNodes)
			{
				string childNodeName = childNode.Name;
				switch (childNodeName)
				{
					case XmlNodeNameBase.UserAccount:
						_userAccount = new UserAccount(_document, this);
						_userAccount.FromXmlNode(childNode);
						break;
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// Converts a RequestBase object to an XmlNode.
		/// </summary>
		///     null: Creates a new XmlNode; Non-null: Creates a new XmlNode using XmlNode doc
		/// <param name="name">Name of the XmlNode. 
		///     null: uses the object's node name; Non-null: uses name</param>
		/// <returns>New XmlNote</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = XmlNodeNameBase.Request;

			XmlElement node;
			// With no document, the element becomes the root of a fresh one. With a document, it
			// is created but not attached, and the caller must append it.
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

			if (_userAccount != null)
				node.AppendChild(_userAccount.ToXmlNode(doc, XmlNodeNameBase.UserAccount));

			return node;
		}

		/// <summary>
		/// Converts a RequestBase object to an XmlDocument.
		/// </summary>
		/// <returns>New XmlDocument</returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(this.ToXmlNode(doc, null));
			return doc;
		}

		/// <summary>
		/// Reads a RequestBase object from an XmlReader.
		/// </summary>
		/// <param name="reader">XmlReader</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Taken before moving onto attributes, because afterwards Name and IsEmptyElement
			// describe the current attribute instead of the element.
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
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// An empty element has no end tag, so reading further would consume the parent's
			// content.
			if (isEmptyNode)
			{
				OnAfterParse(context);
				return;
			}

			bool wasRead = false;
			// Skip in OnReadChildNode already leaves the reader on the next node, and wasRead
			// stops Read from passing over it. An override must advance past the child, or this
			// loop never ends. UserAccount.ReadFrom leaves the reader on its last node, so Read is
			// still needed after it.
			while (wasRead || reader.Read())
			{
				wasRead = false;
				if (reader.NodeType == XmlNodeType.EndElement)
					break;

				if (reader.NodeType != XmlNodeType.Element)
					continue;

				string childNodeName = reader.Name;
				switch (childNodeName)
				{
					case XmlNodeNameBase.UserAccount:
						_userAccount = new UserAccount(_document, this);
						_userAccount.ReadFrom(reader);
						break;
					default:
						OnReadChildNode(reader, context);
						wasRead = true;
						break;
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// Writes a RequestBase object to an XmlWriter.
		/// </summary>
		///     null: Writes to default document; Non-null: Writes to parameter writer
		/// <param name="name">Name of the XmlNode. 
		///     null: uses the object's node name; Non-null: uses name</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1)
				name = XmlNodeNameBase.Request;

			writer.WriteStartElement(name);
			// The attribute hook runs before any child is written, because XmlWriter accepts
			// attributes only before element content.
			OnAppendAttributes(writer);

			if (_userAccount != null)
				_userAccount.WriteTo(writer, XmlNodeNameBase.UserAccount);

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads a RequestBase object from a stream containing an XML document.
		/// </summary>
		/// <param name="stream">Stream containing the XML document</param>
		public virtual void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// A null resolver keeps external DTDs and entities from being fetched.
			reader.XmlResolver = null;
			// Skips the declaration, comments and whitespace so that ReadFrom starts on the root
			// element.
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>
		/// Reads a RequestBase object from an XML file.
		/// </summary>
		/// <param name="fileName">The name of an XML file</param>
		public virtual void Load(string fileName)
		{
			// 1024 * 1024 gives a 1 MiB buffer. FileShare.Read lets other readers open the file at
			// the same time.
			using (FileStream stream = new FileStream(fileName,
					FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024))
			{
				XmlTextReader reader = new XmlTextReader(stream);
				reader.XmlResolver = null;
				reader.MoveToContent();
				ReadFrom(reader);
			}
		}

		/// <summary>
		/// Reads a RequestBase object from a TextReader object containing an XML document.
		/// </summary>
		/// <param name="txtReader">TextReader</param>
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>
		/// Reads a RequestBase object from an XML string.
		/// </summary>
		public virtual void LoadXml(string xml)
		{
			// A null xml throws ArgumentNullException from StringReader.
			StringReader stringReader = new StringReader(xml);
			XmlTextReader reader = new XmlTextReader(stringReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>
		/// Get the XML string representation of this object
		/// </summary>
		/// <returns>XML string</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			// Close flushes the writer into sb, which would otherwise be incomplete. With no
			// account set, the result is <request />.
			writer.Close();
			return sb.ToString();
		}
		#endregion

		#region Methods that can be overridden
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
		/// Skip moves past the whole unknown child, including its subtree, which the wasRead logic
		/// in ReadFrom relies on.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			//CODEGEN: RequestBase.OnReadChildNode ERROR. UnKnown Schema child element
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
