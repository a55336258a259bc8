/*
 * Serves as both document root and node for a request element with an optional user-account child,
 * read and written through the DOM, through streaming readers and writers, or through Load
 * overloads that wrap a stream, file, text reader or string and then call ReadFrom. A parsed
 * user-account becomes a UserAccount linked to this object's document and to this object as its
 * parent. As in the sibling classes, parsing runs OnBeforeParse, attribute and child handling,
 * then OnAfterParse, and subclasses extend the format through virtual hooks.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Request
{
	[Serializable()]
	public abstract class RequestBase : IXmlDocument, IXmlNode
	{
		#region Members

		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// Null means the element has no user-account child, and the output methods then omit it.
		/// </summary>
		private UserAccount _userAccount = null;

		#endregion Members

		#region Properties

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

		public UserAccount UserAccount
		{
			get
			{
				return _userAccount;
			}
			set
			{
				_userAccount = value;
			}
		}


		#endregion Properties
	
		#region Construction

		public RequestBase()
		{
			// Created without arguments, the request is its own document, so children built during
			// parsing receive this instance as their document.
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

		#endregion Construction

		#region Operations

		public virtual void FromXmlNode(XmlNode node)
		{
			if ( node == null )
				throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			// The element has no attributes of its own, so every attribute goes to
			// OnReadAttribute.
			foreach (XmlAttribute attr in node.Attributes)
			{
				string name = attr.Name;
				switch (name)
				{
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}

			}

			foreach (XmlNode child in node.ChildNodes)
			{
				string name = child.Name;
				switch (name)
				{
					// A later user-account element replaces an earlier one, so only the last is
					// kept.
					case "user-account": 
						_userAccount = new UserAccount(_document, this);
						_userAccount.FromXmlNode(child);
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
				name = "request";

			XmlElement node;
			if ( doc == null )
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);  // These 2 lines wrapped in brace so no one can reference the root element using XmlDocument.LastChild
				doc.AppendChild(node);           // elsewhere and break the linkage of the parent document.
			}
			else
			{
				node = doc.CreateElement(name);
			}

			// The child element is created in the same doc so it can be appended to node.
			if ( _userAccount != null )
				node.AppendChild(_userAccount.ToXmlNode(doc, "user-account"));

			return node;

		}

		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// ToXmlNode receives a non-null doc here, so it returns a detached element that
			// becomes the only root instead of a second document being created.
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if ( reader == null )
				throw new ArgumentNullException("reader");

			bool isEmpty = reader.IsEmptyElement;
			string defName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = defName;
			OnBeforeParse(context);

			while ( reader.MoveToNextAttribute() )
			{
				string name = reader.Name;
				switch (name)
				{
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			if (isEmpty)
			{
				OnAfterParse(context);
			}
			else
			{
				bool explicitRead = false;
				while ( explicitRead || reader.Read() )
				{
					explicitRead = false;

					if (reader.NodeType == XmlNodeType.EndElement)
					{
						break;   // break out of the End Element
					}

					else if (reader.NodeType == XmlNodeType.Element)
					{
						string name = reader.Name;
						switch (name)
						{
							// explicitRead stays false, so the loop's next Read advances from
							// wherever UserAccount.ReadFrom leaves the reader.
							case "user-account": 
								_userAccount = new UserAccount(_document, this);
								_userAccount.ReadFrom(reader);
								break;

							default:
								OnReadChildNode(reader, context);
								explicitRead = true;  // In case the reader was overread, in which case we don't want the next reader.Read() to be preformed.
								break;
						}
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
				name = "request";

			writer.WriteStartElement(name);

			// Subclass attributes are written before the user-account child because XmlWriter
			// accepts attributes only before content; subclass children follow that child.
			OnAppendAttributes(writer);

			if ( _userAccount != null )
				_userAccount.WriteTo(writer, "user-account");

			OnAppendChildNodes(writer);

			writer.WriteEndElement();

		}

		public virtual void Load(System.IO.Stream stream)
		{
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stream);
			// A null resolver stops the reader from fetching external resources such as DTDs, and
			// MoveToContent skips the declaration, comments and whitespace so ReadFrom starts on
			// the root element.
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		public virtual void Load(string fileName)
		{
			// The file is opened read-only with a one-mebibyte buffer and shared reads; the
			// finally block and the using statement close the reader and the file even if parsing
			// throws.
			using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576))
			{
				System.Xml.XmlTextReader reader = 
					new System.Xml.XmlTextReader(fileStream);
				try
				{
					reader.XmlResolver = null;
					reader.MoveToContent();
					ReadFrom(reader);
				}
				finally
				{
					reader.Close();
				}
			}
		}


		public virtual void Load(System.IO.TextReader txtReader)
		{
			// The XmlTextReader is not closed, so the TextReader stays with the caller.
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		public virtual void LoadXml(string xml)
		{
			System.Xml.XmlTextReader reader = 
				new System.Xml.XmlTextReader(new System.IO.StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		public override string ToString()
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder txt = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(txt, settings);
			this.WriteTo(writer, null);
			writer.Close();
			return txt.ToString();
		}

		#endregion Operations

		#region Abstracts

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

		#endregion Abstracts
  
	}
}
