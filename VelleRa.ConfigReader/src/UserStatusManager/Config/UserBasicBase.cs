/*
 * Holds a user's name, password, email and two boolean options, and converts them to and from XML
 * through a DOM XmlNode or through a streaming XmlReader and XmlWriter. Each parse runs
 * OnBeforeParse, then the attributes, then the child nodes, then OnAfterParse, sharing a per-call
 * Hashtable context seeded with the element name. All attributes are optional, and only the two
 * boolean ones can fail to parse. When writing, each attribute is passed to the helper together
 * with a default argument: null for the strings and "False" for the flags.
 */
using System;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

#pragma warning disable 1591

namespace	VelleRa.ConfigReader.UserStatusManager.Config
{
	[Serializable]
	public abstract class UserBasicBase : IXmlNode
	{
		#region Members

		private	IXmlDocument _document;
		private	IXmlNode _parent;

		/// <summary>
		/// The strings stay null and the flags false until they are set or read from XML.
		/// </summary>
		private	string _name;
		private	string _password;
		private	string _email;
		private	bool _savePsw;
		private	bool _autoLogon;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the document this node belongs to.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get
			{
				return _document;
			}
			set
			{
				_document	= value;
			}
		}

		/// <summary>
		/// Gets or sets the parent node this node belongs to.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent	= value;
			}
		}




		public	string	Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name	= value;
			}
		}


		public	string	Password
		{
			get
			{
				return _password;
			}
			set
			{
				_password	= value;
			}
		}


		public	string	Email
		{
			get
			{
				return _email;
			}
			set
			{
				_email	= value;
			}
		}


		public	bool	SavePsw
		{
			get
			{
				return _savePsw;
			}
			set
			{
				_savePsw	= value;
			}
		}


		public	bool	AutoLogon
		{
			get
			{
				return _autoLogon;
			}
			set
			{
				_autoLogon	= value;
			}
		}


		#endregion

		#region Constructors

		public UserBasicBase()
		{
		}

		public UserBasicBase(IXmlDocument document)
		{
			_document	= document;
		}

		public UserBasicBase(IXmlDocument document, IXmlNode parent)
		{
			_document	= document;
			_parent	 = parent;
		}

		#endregion

		#region Serialize/Deserialize Functions

		/// <summary>
		/// Initialize from the specified XmlNode.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)
			{
				throw (new ArgumentNullException("node"));
			}

			// Per-call context seeded with the element name, so hooks can tell which element they
			// are parsing.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			// Presence is not tracked, so an absent attribute leaves its field unchanged. Parsing
			// into an already filled object therefore merges values rather than resetting them.
			foreach(XmlAttribute attr in node.Attributes)
			{
				try
				{
					switch(attr.Name)
					{
						case "name":
							// String attributes are taken verbatim and cannot fail; only save-psw
							// and auto-logon can throw, from bool.Parse.
							_name	= attr.Value;

							break;

						case "password":
							_password	= attr.Value;

							break;

						case "email":
							_email	= attr.Value;

							break;

						case "save-psw":
							_savePsw	= bool.Parse(attr.Value);

							break;

						case "auto-logon":
							_autoLogon	= bool.Parse(attr.Value);

							break;

						default:
							OnReadAttribute(attr.Name, attr.Value, context);

							break;
					}
				}
				catch(Exception ex)
				{
					// Wraps a bool.Parse failure, or anything thrown by OnReadAttribute, into an
					// error naming the element, attribute and value.
					throw (StxdParsingException.CreateInvalidAttribute(node.Name, attr.Name, attr.Value, ex));
				}
			}

			// Every child node, including text, goes to the hook, which ignores it by default.
			foreach(XmlNode childNode in node.ChildNodes)
			{
				switch(childNode.Name)
				{
					default:
						OnReadChildNode(childNode, context);

						break;
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// Serialize to a XmlNode object.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)
			{
				// A null or empty name falls back to "user-basic".
				name = "user-basic";
			}

			XmlElement node;

			// A new document gets the element as its root; with a supplied document, the element
			// is returned unattached for the caller to insert.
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

			DomHelper.AddAttribute(node, "name", TypeConvert.ToString(_name), null);
			DomHelper.AddAttribute(node, "password", TypeConvert.ToString(_password), null);
			DomHelper.AddAttribute(node, "email", TypeConvert.ToString(_email), null);
			// The third argument is the value and the fourth is the default handed to the helper.
			DomHelper.AddAttribute(node, "save-psw", TypeConvert.ToString(_savePsw), "False");
			DomHelper.AddAttribute(node, "auto-logon", TypeConvert.ToString(_autoLogon), "False");

			return	node;
		}

		/// <summary>
		/// Serialize from a XmlReader object.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
			{
				throw (new ArgumentNullException("reader"));
			}

			// Captured before MoveToNextAttribute moves the reader onto an attribute and changes
			// what Name and IsEmptyElement report.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;

			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				try
				{
					switch(reader.Name)
					{
						case "name":
							_name	= reader.Value;

							break;

						case "password":
							_password	= reader.Value;

							break;

						case "email":
							_email	= reader.Value;

							break;

						case "save-psw":
							_savePsw	= bool.Parse(reader.Value);

							break;

						case "auto-logon":
							_autoLogon	= bool.Parse(reader.Value);

							break;

						default:
							OnReadAttribute(reader.Name, reader.Value, context);

							break;
					}
				}
				catch(Exception ex)
				{
					throw (StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, ex));
				}
			}

			// A self-closing element has no content or end tag to read, so parsing stops after the
			// attributes.
			if(isEmpty)
			{
				OnAfterParse(context);

				return;
			}

			// Set after the hook has already moved the reader past a child, so the next pass
			// inspects the current node instead of calling Read and skipping a sibling.
			bool readed = false;

			while(readed || reader.Read())
			{
				readed	= false;

				// Each child element is consumed whole, so this is the element's own closing tag;
				// the reader stays on it.
				if(reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}

				if(reader.NodeType == XmlNodeType.Element)
				{
					switch(reader.Name)
					{
						default:
							OnReadChildNode(reader, context);

							readed = true;
							break;
					}
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// Serialize to a XmlWriter object.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
			{
				throw (new ArgumentNullException("writer"));
			}

			if(name == null || name.Length < 1)
			{
				name = "user-basic";
			}

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name), null);
			XmlWriterHelper.AddAttribute(writer, "password", TypeConvert.ToString(_password), null);
			XmlWriterHelper.AddAttribute(writer, "email", TypeConvert.ToString(_email), null);
			XmlWriterHelper.AddAttribute(writer, "save-psw", TypeConvert.ToString(_savePsw), "False");
			XmlWriterHelper.AddAttribute(writer, "auto-logon", TypeConvert.ToString(_autoLogon), "False");

			// Attribute hooks run before child hooks, because XmlWriter cannot add attributes
			// after child content.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Returns a object in Xml format that represents the current object.
		/// </summary>
		public override string ToString()
		{
			// Builds compact XML with no declaration, containing every attribute WriteTo writes,
			// the password included.
			XmlWriterSettings settings	= new XmlWriterSettings();
			settings.Indent	= false;
			settings.OmitXmlDeclaration	= true;

			System.Text.StringBuilder strBuilder	= new System.Text.StringBuilder();
			XmlWriter writer	= XmlWriter.Create(strBuilder, settings);
			WriteTo(writer, null);
			// Closing flushes the writer so the StringBuilder holds the complete element.
			writer.Close();

			return	strBuilder.ToString();
		}

		#endregion

		#region Protected Virtual Functions

		/// <summary>
		/// Called before serialize/deserialize.
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// Called when reads a attribute.
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		/// <summary>
		/// Called when read a child node.
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// Called when read a child node.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Consumes the whole child and leaves the reader on the next node, which ReadFrom
			// relies on because it does not call Read after this hook.
			reader.Skip();
		}

		/// <summary>
		/// Called after serialize/deserialize.
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		/// <summary>
		/// Called when append attributes to the node.
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// Called when append child nodes to the node.
		/// </summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}

		#endregion
	}
}
