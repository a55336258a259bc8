/*
 * Maps a request element with optional client and user-account children to and from objects, and
 * can also serve as the root document itself. The parameterless constructor makes the instance its
 * own Document, and that Document is handed to each Client and UserAccount created during parsing.
 * The Load overloads and LoadXml wrap their input in an XmlTextReader with external resolution
 * turned off, move to the root element and pass it to ReadFrom. ToXmlDocument and ToString go the
 * other way through ToXmlNode and WriteTo. Unknown attributes and children flow to the virtual
 * hooks.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.IO;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.Logon.Request
{
	/// <summary>
	/// 抽象类 RequestBase。
	/// 此类由 StxdWizard 生成的代码自动生成。
	/// </summary>
	[Serializable]
	public abstract class RequestBase : IXmlDocument,IXmlNode
	{
		private Client _client;
		private UserAccount _userAccount;

		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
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
		
		public Client Client
		{
			get { return _client; }
			set { _client = value; }
		}
		
		public UserAccount UserAccount
		{
			get { return _userAccount; }
			set { _userAccount = value; }
		}
			
		public RequestBase()
		{
			// The request acts as its own document root, so nodes parsed beneath it get this
			// instance as their Document.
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
			if (node == null)
				throw new ArgumentNullException("node");
			Hashtable ctx = new Hashtable();
			ctx["_NodeName"] = node.Name;
			this.OnBeforeParse(ctx);
			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
#region Attributes
					default:
						this.OnReadAttribute(attr.Name, attr.Value, ctx);
						break;
#endregion
				}// end of switch
			}//end of for each
			// Each client or user-account child replaces any earlier one of the same name; any
			// other child node, text included, goes to OnReadChildNode.
			foreach (XmlNode nodechild in node.ChildNodes)
			{
				switch (nodechild.Name)
				{
#region Child Nodes
					case "client":
						_client = new Client(_document, this);
						_client.FromXmlNode(nodechild);
						break;
					case "user-account":
						_userAccount = new UserAccount(_document, this);
						_userAccount.FromXmlNode(nodechild);
						break;
					default:
						this.OnReadChildNode(nodechild, ctx);
						break;
#endregion
				}// end of switch
			}//end of for each
			this.OnAfterParse(ctx);
		}// end of func FromXmlNode
		
		/// <summary>
		/// With a null doc the element becomes the root of a new document; with a given doc it is
		/// returned unattached and the caller appends it. OnAppendAttributes and OnAppendChildNodes
		/// are not called here.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
			if (name == null || name.Length < 1)
				name = "request";
			XmlElement node;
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
		    if (_client != null) node.AppendChild(_client.ToXmlNode(doc, "client"));
		    if (_userAccount != null) node.AppendChild(_userAccount.ToXmlNode(doc, "user-account"));
			return node;
		}//end of func ToXmlNode

		/// <summary>
		/// Because a non-null document is passed to ToXmlNode, the element comes back unattached
		/// and is then appended as the root under the default name request.
		/// </summary>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}//end of func ToXmlDocument
		
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Captured before moving onto attributes, where IsEmptyElement would report false.
			bool bSelfClosed = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable ctx = new Hashtable();
			ctx["_NodeName"] = nodeName;
			this.OnBeforeParse(ctx);
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
#region Attributes
					default:
						this.OnReadAttribute(reader.Name, reader.Value, ctx);
						break;
#endregion
				}// end of switch
			}//end of while
			if (bSelfClosed)
			{
				OnAfterParse(ctx);
				return;
			}
			bool blnReadEnd = false;
			// When blnReadEnd is set, the skip hook has already advanced the reader onto the next
			// node, so Read is not repeated. The client and user-account cases leave blnReadEnd
			// false, so the loop calls Read to move past whatever node their ReadFrom stops on.
			while (blnReadEnd || reader.Read())
			{
				blnReadEnd = false;
				if (reader.NodeType == XmlNodeType.EndElement)
					break;
				if (reader.NodeType != XmlNodeType.Element)
					continue;
				switch (reader.Name)
				{
#region Child Nodes
					case "client":
						_client = new Client(_document, this);
						_client.ReadFrom(reader);
						break;
					case "user-account":
						_userAccount = new UserAccount(_document, this);
						_userAccount.ReadFrom(reader);
						break;
					default:
						OnReadChildNode(reader, ctx);
						blnReadEnd = true;
						break;
#endregion
				}// end of switch
			}//end of while
			OnAfterParse(ctx);
		}// end of func ReadFrom
		
		public virtual void WriteTo(XmlWriter writer, string name)
        {
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1)
				name = "request";
			writer.WriteStartElement(name);

			// The attribute hook runs before any child is written, since XmlWriter accepts
			// attributes only before element content.
			OnAppendAttributes(writer);

			if (_client != null) _client.WriteTo(writer, "client");
			if (_userAccount != null) _userAccount.WriteTo(writer, "user-account");

			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}//end of func WriteTo

		/// <summary>
		/// The reader is not closed, so the stream stays open and remains the caller's to dispose.
		/// Setting XmlResolver to null stops external DTDs and entities from being fetched, and
		/// MoveToContent skips the declaration, comments and whitespace so ReadFrom starts on the
		/// root element.
		/// </summary>
		public virtual void Load(System.IO.Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}//end of func Load(System.IO.Stream)
		
		public virtual void Load(string fileName)
        {
			// Opens the file read-only while letting other readers share it, with a buffer of
			// 1048576 bytes (1024 × 1024); the finally block closes the reader even when parsing
			// throws.
			XmlTextReader reader = new XmlTextReader(new System.IO.FileStream(fileName,
			System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576));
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
		}//end of func Load
		
		/// <summary>
		/// As with the stream overload, the text reader is left open for the caller.
		/// </summary>
		public virtual void Load(System.IO.TextReader txtReader)
        {
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}//end of func Load
		
		/// <summary>
		/// A null xml makes the StringReader constructor throw ArgumentNullException before any
		/// parsing starts.
		/// </summary>
		public virtual void LoadXml(string xml)
        {
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}//end of func LoadXml

		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder buf = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(buf, settings);
			WriteTo(writer, null);
			writer.Close();
			return buf.ToString();
		}//end of func ToString

#region Callback Functions
		protected virtual void OnBeforeParse(Hashtable context)
		{
			
		}//end of func OnBeforeParse
		
		protected virtual void OnReadAttribute(string name, string value,
			Hashtable context)
		{
			
		}//end of func OnReadAttribute
		
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
			
		}//end of func OnReadChildNode
		
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
			// Skips the whole unknown child. An override must also leave the reader past that
			// child, because ReadFrom will not call Read before examining the next node.
			reader.Skip();
		}//end of func OnReadChildNode

		protected virtual void OnAfterParse(Hashtable context)
		{
			
		}//end of func OnAfterParse
		
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
			
		}//end of func OnAppendAttributes
		
		protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
			
		}//end of func OnAppendChildNodes
#endregion
	}//end of class RequestBase
	
#region Derived Class
	/// <summary>
	/// 类 Request。
	/// </summary>
	[Serializable]
	public class Request : RequestBase
	{
		public Request()
			: base()
        {
		}
		
		public Request(IXmlDocument document)
			:base(document)
        {
		}
		
		public Request(IXmlDocument document, IXmlNode parent)
			:base(document, parent)
		{
		}
	}//end of class Request
#endregion
}//end of namespace
