/*
 * Serializable XML binding for a result element that carries one "code" attribute, read from a DOM
 * node or a forward-only XmlReader and written to either. Both parse paths call the protected
 * hooks in a fixed order: OnBeforeParse, OnReadAttribute for every attribute other than "code",
 * OnReadChildNode for each child, then OnAfterParse. All of them share one Hashtable context
 * seeded with the element name under "_NodeName". Load and LoadXml place a text reader on the root
 * element and hand it to ReadFrom; ToXmlDocument and ToString go back out through ToXmlNode and
 * WriteTo.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.CheckAccount.Response
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for ResultBase.
	/// </summary>
	//------------------------------------------------------------------------------
	[Serializable]
	public abstract class ResultBase : IXmlDocument, IXmlNode
	{
		//--------------------------------------------------------------------------
		// Members
		//--------------------------------------------------------------------------
		#region Members
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _code = null;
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
		
		public string Code
		{
			get { return _code; }
			set { _code = value; }
		}
		#endregion

		//--------------------------------------------------------------------------
		// Class-level methods
		//--------------------------------------------------------------------------
		#region Methods
		public ResultBase()
		{
			// With no outer document given, the object serves as its own IXmlDocument and so is
			// the root.
			_document = this;
		}
		
		public ResultBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public ResultBase(IXmlDocument document, IXmlNode parent)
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
				switch (attributeName)
				{
					case "code":
						_code = attribute.Value;
						break;
					
					default:
						OnReadAttribute(attribute.Name, attribute.Value, hashContext);
						break;
				}
			}
			
			// Every child node, including text and whitespace nodes, reaches the hook, because no
			// child name is known here.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string childNodeName = childNode.Name;
				
				OnReadChildNode(childNode, hashContext);
			}
			
			OnAfterParse(hashContext);
		}
		
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "result", so ToXmlDocument and ToString, which
			// both pass null, always produce a "result" element.
			if (name == null || name.Length < 1) name = "result";
			
			XmlElement node;
			// Only a document created here gets the element appended as its root; with a supplied
			// document the element comes back unattached and the caller must append it.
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
			
			DomHelper.AddAttribute(node, "code", TypeConvert.ToString(_code));
			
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
			
			// IsEmptyElement is read before the attribute loop, because MoveToNextAttribute moves
			// onto attribute nodes, where this property no longer describes the element.
			bool isEmpty = reader.IsEmptyElement;
			
			string readerNodeName = reader.Name;
			Hashtable hashContext = new Hashtable();
			hashContext["_NodeName"] = readerNodeName;
			
			OnBeforeParse(hashContext);
			
			while (reader.MoveToNextAttribute())
			{
				string attributeName = reader.Name;
				switch (attributeName)
				{
					case "code":
						_code = reader.Value;
						break;
					
					default:
						OnReadAttribute(reader.Name, reader.Value, hashContext);
						break;
				}
			}
			
			// A self-closing element has no children and no end tag, so parsing stops here,
			// leaving the reader on its last attribute for the caller's next Read.
			if (isEmpty)
			{
				OnAfterParse(hashContext);
				return;
			}
			// needNotRead records that the reader already sits on an unread node. The default
			// child hook calls Skip, which moves past the child, so another Read would step over
			// the next sibling. For example, with <a/><b/>, skipping a lands on b, and the next
			// pass must examine b without reading.
			bool needNotRead = false;
			while (needNotRead || reader.Read())
			{
				needNotRead = false;
				if (reader.NodeType == XmlNodeType.EndElement) break;
				if (reader.NodeType != XmlNodeType.Element) continue;
				string childNodeName = reader.Name;
				
				OnReadChildNode(reader, hashContext);
				needNotRead = true;
			}
			OnAfterParse(hashContext);
		}
		
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "result";
			
			writer.WriteStartElement(name);
			
			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code));
			
			OnAppendAttributes(writer);
			
			OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}
		
		public virtual void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// With XmlResolver set to null, external DTDs and entities are not fetched.
			// MoveToContent skips the declaration, comments and whitespace so ReadFrom starts on
			// the root element. The stream is left open for the caller.
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}
		
		public virtual void Load(string fileName)
		{
			// The file opens read-only with a 1 MiB buffer and shared read access, and the reader
			// is closed in finally even when parsing throws.
			XmlTextReader reader = new XmlTextReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576));
			try
			{
				reader.XmlResolver = null;
				reader.MoveToContent();
				this.ReadFrom(reader);
			}
			finally
			{
				reader.Close();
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
		/// The default reader hook skips the whole child subtree. An override must also leave the
		/// reader past the child, because ReadFrom then sets needNotRead and does not Read again.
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
