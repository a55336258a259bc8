/*
 * Serializable XML binding for a request element whose only known content is one optional
 * "user-account" child. That child is parsed into a UserAccount and written back under the same
 * name. Reading works from a DOM node or a forward-only XmlReader and calls OnBeforeParse,
 * OnReadAttribute for each attribute, OnReadChildNode for unknown children, then OnAfterParse,
 * sharing one Hashtable context that holds the element name under "_NodeName". Load and LoadXml
 * place a text reader on the root element and call ReadFrom; ToXmlDocument and ToString write back
 * out through ToXmlNode and WriteTo.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountName.Request
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for RequestBase.
	/// </summary>
	//------------------------------------------------------------------------------
	[Serializable]
	public abstract class RequestBase : IXmlDocument, IXmlNode
	{
		//--------------------------------------------------------------------------
		// Members
		//--------------------------------------------------------------------------
		#region Members
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private UserAccount _userAccount = null;
		#endregion

		//--------------------------------------------------------------------------
		// Properties
		//--------------------------------------------------------------------------
		#region Properties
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
		
		public UserAccount UserAccount
		{
			get { return _userAccount; }
			set { _userAccount = value; }
		}
		#endregion

		//--------------------------------------------------------------------------
		// Class-level methods
		//--------------------------------------------------------------------------
		#region Methods
		public RequestBase()
		{
			// Without an outer document, the request is its own IXmlDocument, and that reference
			// is passed on to the UserAccount it creates.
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
		
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) throw new ArgumentNullException("node");
			
			Hashtable hashContext = new Hashtable();
			hashContext["_NodeName"] = node.Name;
			
			OnBeforeParse(hashContext);
			
			foreach (XmlAttribute attribute in node.Attributes)
			{
				string attributeName = attribute.Name;
				
				OnReadAttribute(attribute.Name, attribute.Value, hashContext);
			}
			
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string childNodeName = childNode.Name;
				switch (childNodeName)
				{
					case "user-account":
						// Each "user-account" child builds a new UserAccount with this request as
						// parent; if several appear, the last one replaces the others.
						_userAccount = new UserAccount(_document, this);
						_userAccount.FromXmlNode(childNode);
						break;
					
					default:
						OnReadChildNode(childNode, hashContext);
						break;
				}
			}
			
			OnAfterParse(hashContext);
		}
		
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name defaults to "request", which is the name ToXmlDocument and
			// ToString end up with because they pass null.
			if (name == null || name.Length < 1) name = "request";
			
			XmlElement node;
			// A new element is appended only to a document created here; with a supplied document
			// it is returned unattached, which is why ToXmlDocument appends it.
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
			
			if (_userAccount != null) node.AppendChild(_userAccount.ToXmlNode(doc, "user-account"));
			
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
			if (reader == null) throw new ArgumentNullException("reader");
			
			// This is read before MoveToNextAttribute moves onto attribute nodes, where
			// IsEmptyElement no longer describes the element.
			bool isEmpty = reader.IsEmptyElement;
			
			string readerNodeName = reader.Name;
			Hashtable hashContext = new Hashtable();
			hashContext["_NodeName"] = readerNodeName;
			
			OnBeforeParse(hashContext);
			
			while (reader.MoveToNextAttribute())
			{
				string attributeName = reader.Name;
				
				OnReadAttribute(reader.Name, reader.Value, hashContext);
			}
			
			if (isEmpty)
			{
				OnAfterParse(hashContext);
				return;
			}
			// needNotRead marks that the reader already sits on an unread node. After the default
			// hook's Skip, calling Read again would step over a sibling: with <x/><y/>, skipping x
			// lands on y, and the next pass must examine y directly.
			bool needNotRead = false;
			while (needNotRead || reader.Read())
			{
				needNotRead = false;
				if (reader.NodeType == XmlNodeType.EndElement) break;
				if (reader.NodeType != XmlNodeType.Element) continue;
				string childNodeName = reader.Name;
				switch (childNodeName)
				{
					case "user-account":
						_userAccount = new UserAccount(_document, this);
						// needNotRead stays false, so the loop's next Read moves on from wherever
						// UserAccount.ReadFrom leaves the reader.
						_userAccount.ReadFrom(reader);
						break;
					
					default:
						OnReadChildNode(reader, hashContext);
						needNotRead = true;
						break;
				}
			}
			OnAfterParse(hashContext);
		}
		
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "request";
			
			writer.WriteStartElement(name);
			OnAppendAttributes(writer);
			
			if (_userAccount != null) _userAccount.WriteTo(writer, "user-account");
			
			OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}
		
		public virtual void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// A null XmlResolver stops external DTDs or entities from being fetched. MoveToContent
			// skips the declaration, comments and whitespace to reach the root element; the stream
			// stays open for the caller.
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}
		
		public virtual void Load(string fileName)
		{
			// The using block disposes the file stream once ReadFrom returns or throws; the stream
			// opens read-only with a 1 MiB buffer and shared read access.
			using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576))
			{
				XmlTextReader reader = new XmlTextReader(fileStream);
				reader.XmlResolver = null;
				reader.MoveToContent();
				this.ReadFrom(reader);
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
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}
		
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
		/// The default hook skips the whole child subtree; an override must likewise leave the
		/// reader past the child, because ReadFrom does not Read again afterwards.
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
		#endregion
	}
}
