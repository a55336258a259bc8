/*
 * Maps a request element to and from XML and holds an optional user-account child. FromXmlNode
 * parses a DOM node and ReadFrom parses a streaming reader, which the Load overloads and LoadXml
 * position on the root element first. ToXmlNode and WriteTo serialize the element. Parsing calls
 * OnBeforeParse, then OnReadAttribute per attribute, then the children, then OnAfterParse, passing
 * one Hashtable context that starts with the element name so subclasses can share state across
 * those hooks.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountPassword.Request
{
	/// <summary>
	/// Request の抽象基本クラスです。
	/// </summary>
	[Serializable]
	public abstract class RequestBase : IXmlDocument, IXmlNode
	{
		/// <summary>
		/// Stays null until it is assigned or parsed, and a null value keeps user-account out of
		/// the output.
		/// </summary>
		private UserAccount _userAccount;

		private IXmlDocument _document = null;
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

		private IXmlNode _parent = null;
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


		/// <summary>
		/// user-account の取得および設定を行います。
		/// </summary>
		public UserAccount UserAccount
		{
			get
			{
				return this._userAccount;
			}
			set
			{
				this._userAccount = value;
			}
		}
		public RequestBase()
		{
			// Without a given document the request acts as its own, and user-account children
			// built during parsing receive this instance.
			this._document = this;
		}

		public RequestBase(IXmlDocument document)
		{
			this._document = document;
		}

		public RequestBase(IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}

		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)
				throw new ArgumentNullException("node");

			Hashtable ctx = new Hashtable();
			ctx["_NodeName"] = node.Name;
			this.OnBeforeParse(ctx);

			foreach(XmlAttribute attr in node.Attributes)
			{
				this.OnReadAttribute(attr.Name, attr.Value, ctx);
			}

			foreach(XmlNode child in node.ChildNodes)
			{
				switch(child.Name)
				{
					// Only the last user-account child survives, because each one found replaces
					// the field.
					case "user-account":
						this._userAccount = new UserAccount(this._document, this);
						this._userAccount.FromXmlNode(child);
						break;
					// All other child nodes, text and whitespace included, reach the hook, which
					// does nothing in the base class.
					default:						
						this.OnReadChildNode(child, ctx);
						break;
				}
			}

			this.OnAfterParse(ctx);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)
				name = "request";
			XmlElement node;
			// A null document yields a fresh one with this element as its root; a given document
			// yields an unattached element that the caller appends, as ToXmlDocument does.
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

			if(this._userAccount != null)
				node.AppendChild(this._userAccount.ToXmlNode(doc, "user-account"));

			return node;
		}

		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(this.ToXmlNode(doc, null));
			return doc;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");

			// Taken first, because once MoveToNextAttribute runs, the reader sits on an attribute
			// rather than on the element.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable ctx = new Hashtable();
			ctx["_NodeName"] = nodeName;			
			this.OnBeforeParse(ctx);
			while(reader.MoveToNextAttribute())
			{
				this.OnReadAttribute(reader.Name, reader.Value, ctx);
			}

			if(isEmpty)
				this.OnAfterParse(ctx);			
			else
			{
				// True when a hook has already advanced past a child, so the loop inspects the
				// current node rather than reading on and losing a sibling.
				bool nextNode = false;
				while(nextNode ||  reader.Read())
				{					
					nextNode = false;
					// The first end tag at this depth closes the element and ends the loop;
					// non-element nodes are ignored.
					if(reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					else if(reader.NodeType == XmlNodeType.Element)
					{
							switch(reader.Name)
							{
								case "user-account":
									this._userAccount = new UserAccount(this._document, this);
									this._userAccount.ReadFrom(reader);
									break;
								default:
									this.OnReadChildNode(reader, ctx);
									nextNode = true;
									break;
							}
					}
				}
				this.OnAfterParse(ctx);
			}
		}

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1)
				name = "request";

			writer.WriteStartElement(name);

			// Attributes go first because an XmlWriter needs them before any child content;
			// user-account and extra children follow.
			this.OnAppendAttributes(writer);
			if(this._userAccount != null)
				this._userAccount.WriteTo(writer, "user-account");
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public virtual void Load(Stream stream)
		{
			// The caller keeps the stream, which stays open after parsing.
			XmlTextReader txtReader = new XmlTextReader(stream);
			// A null resolver keeps external DTDs and entities from being fetched, and
			// MoveToContent skips past the declaration and comments to the root element.
			txtReader.XmlResolver = null;
			txtReader.MoveToContent();
			this.ReadFrom(txtReader);
		}

		public virtual void Load(string fileName)
		{			
			// Opened read-only, shareable for reading, with a 1048576-byte buffer; the using block
			// releases the file after ReadFrom returns.
			using(FileStream fileStream = new FileStream(
                fileName, 
				FileMode.Open, 
				FileAccess.Read, 
				FileShare.Read, 
				1048576
                ))
			{
				XmlTextReader txtReader = new XmlTextReader(fileStream);
				txtReader.XmlResolver = null;
				txtReader.MoveToContent();
				this.ReadFrom(txtReader);
			}
		}

		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		public virtual void LoadXml(string xml)
		{
			XmlTextReader txtReader = new XmlTextReader(new StringReader(xml));
			txtReader.XmlResolver = null;
			txtReader.MoveToContent();
			this.ReadFrom(txtReader);
		}

		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder strBuilder = new StringBuilder();
			// Closing the writer flushes it into the builder; the output omits the declaration and
			// indentation.
			XmlWriter xmlWriter = XmlWriter.Create(strBuilder, settings);
			this.WriteTo(xmlWriter, null);
			xmlWriter.Close();

			return strBuilder.ToString();
		}

		protected virtual void OnBeforeParse(Hashtable context)
		{
		}
		protected virtual void OnReadAttribute(string name, 
			string value, Hashtable context)
		{
		}
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip leaves the reader just after the unknown element, which ReadFrom expects of any
			// override.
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
	/// request
	/// </summary>
	[Serializable]
	public class Request : RequestBase
	{
		/// <summary>
		/// Chains to the base constructor, so the new request is its own document.
		/// </summary>
		public Request() {}
		public Request(IXmlDocument document) : base(document){}
		public Request(IXmlDocument document, IXmlNode parent) : base(document, parent){}
	}
}
