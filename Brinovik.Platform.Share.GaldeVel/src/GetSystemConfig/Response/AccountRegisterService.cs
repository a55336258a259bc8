using System;
using System.Collections;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
	/// Represents the strong-typed schema element account-register-service.
	/// </summary>
	[Serializable]
	public abstract class AccountRegisterServiceBase : IXmlDocument, IXmlNode
	{
		private IXmlDocument	_document	= null;
		private IXmlNode		_parent		= null;
		private string			_url		= null;
	
		/// <summary>
		/// Initializes a new instance of the <see cref="AccountRegisterServiceBase"/> class.
		/// </summary>
		public AccountRegisterServiceBase()
		{
			// With no owner given, this instance serves as its own document, which works because
			// the class implements IXmlDocument.
			_document = this;
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="AccountRegisterServiceBase"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public AccountRegisterServiceBase(IXmlDocument document)
		{
			_document = document;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AccountRegisterServiceBase"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public AccountRegisterServiceBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
	
		/// <summary>
		/// Gets or sets document instance.
		/// </summary>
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
		
		/// <summary>
		/// Gets or sets parent node.
		/// </summary>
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
	
		/// <summary>
		/// Gets or sets the value of schema attribute url.
		///
		/// Type : string
		/// Use  : Required
		/// </summary>
		public string Url
		{
			get
			{
				return _url;
			}
			set
			{
				_url = value;
			}
		}
	
		/// <summary>
		/// Initializes the instance of the class with a xml node.
		/// </summary>
		/// <param name="node">The xml node.</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) {
				throw new ArgumentNullException("node");
			}
	
			// Each parse gets a fresh context. The "_NodeName" entry tells the hooks which element
			// name is being read, since the name passed to ToXmlNode or WriteTo can differ from
			// the default.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			
			// This tracks presence, not value: url="" counts as present. A missing url throws only
			// after every attribute has been seen, so OnReadAttribute has already run for the
			// others.
			bool _hasurl = false;
			
			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
					case "url":
						this._url = attr.Value;
						_hasurl = true;
						break;
					default:
						// Only attributes other than url reach this hook.
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
	
			}
			
			// verify enforced attributes.
			if(!(_hasurl))
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "url");
			
	
			// ChildNodes includes text, whitespace and comment nodes, so each of them reaches
			// OnReadChildNode here. ReadFrom passes on elements only.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name)
				{
					default:
						OnReadChildNode(childNode, context);
						break;
				}
	
			}
	
			OnAfterParse(context);
		}
		
		/// <summary>
		/// Saves the instance to the specified xml node.
		/// </summary>
		/// <param name="doc">The document instance.</param>
		/// <param name="name">The node name in document.</param>
		/// <returns>Added element.</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to the schema element name.
			if (name == null || name.Length < 1)
				name = "account-register-service";
	
			XmlElement node;
			
			// Without a document, a new one is made and the element becomes its root. With a
			// document, the element is returned unattached and the caller must append it.
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			} else {
				node = doc.CreateElement(name);
			}
			
			DomHelper.AddAttribute(node, "url", TypeConvert.ToString(this._url));
	
			// The hooks are not called here, so anything OnAppendAttributes or OnAppendChildNodes
			// adds appears only in WriteTo output.
			return node;
		}
		
		/// <summary>
		/// Saves the instance into a new <see cref="XmlDocument"/> instance.
		/// </summary>
		/// <returns>The newly created instance of <see cref="System.Xml.XmlDocument"/>.</returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(ToXmlNode(doc, null));
	
			return doc;
		}
		
		/// <summary>
		/// Initializes the instance of the class with a xml reader.
		/// </summary>
		/// <param name="reader">The xml reader.</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
	
			// Both are captured before the attributes are visited. Once positioned on an
			// attribute, Name returns the attribute's name and IsEmptyElement returns false.
			bool isEmptyNode = reader.IsEmptyElement;
			string nodeName = reader.Name;
	
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);
			
			bool _hasurl = false;
			
			while (reader.MoveToNextAttribute()) {
				switch (reader.Name)
				{
				case "url":
						this._url = reader.Value;
						_hasurl = true;
					break;
				
					default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}
			
			// verify enforced attributes.
			if(!(_hasurl))
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "url");
			
	
			// A self-closing element has no content or end tag, so reading further would consume
			// the next sibling.
			if (isEmptyNode)
			{
				OnAfterParse(context);
				return;
			}
	
			bool notRead = false;
			
			// The first EndElement met here is this element's own, because each child consumes its
			// own end tag. The reader is left on that end tag, so an enclosing loop reads past it.
			while (notRead || reader.Read()) {
				notRead = false;
	
				if (reader.NodeType == XmlNodeType.EndElement) {
					break;
				}
	
				if (reader.NodeType != XmlNodeType.Element) {
					continue;
				}
	
				switch (reader.Name)
				{
				default:
						// Skip leaves the reader on the node after the child. Setting notRead
						// keeps the loop from calling Read again, which would jump over a sibling.
						OnReadChildNode(reader, context);
	
					// After successfully reading, move to next node.
					notRead = true;
					break;
				}
	
			}
	
			OnAfterParse(context);
		}
		
		/// <summary>
		/// Saves the instance to the specified xml writer.
		/// </summary>
		/// <param name="writer">The xml writer instance.</param>
		/// <param name="name">The name of the generated node.</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) {
				throw new ArgumentNullException("writer");
			}
	
			if (name == null || name.Length < 1) {
				name = "account-register-service";
			}
	
			writer.WriteStartElement(name);
			
			XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(this._url));
	
			// Hook attributes must be written before any child, because XmlWriter cannot add
			// attributes once element content has started.
			OnAppendAttributes(writer);
			
			OnAppendChildNodes(writer);
	
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Loads the content xml from the specified stream.
		/// </summary>
		/// <param name="stream">The input xml content stream.</param>
		public virtual void Load(System.IO.Stream stream)
		{
			// MoveToContent passes over the declaration, comments and whitespace so ReadFrom
			// starts on the root element. A null XmlResolver stops external DTDs and entities from
			// being fetched.
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}
		
		/// <summary>
		/// Loads the content xml from the specified file.
		/// </summary>
		/// <param name="fileName">The input text file name.</param>
		public virtual void Load(string fileName)
		{
			// The buffer is 1048576 bytes, which is 1024 × 1024 (1 MiB). FileShare.Read lets
			// others read the file but not write it while it is open.
			using (System.IO.FileStream stream = new System.IO.FileStream(
				fileName,
				System.IO.FileMode.Open,
				System.IO.FileAccess.Read,
				System.IO.FileShare.Read,
				1048576))
			{
				XmlTextReader reader = new XmlTextReader(stream);
				reader.XmlResolver = null;
				reader.MoveToContent();
				ReadFrom(reader);
			}
		}
		
		/// <summary>
		/// Loads the content xml from the specified text.
		/// </summary>
		/// <param name="txtReader">The input text reader.</param>
		public virtual void Load(System.IO.TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}
		
		/// <summary>
		/// Loads the content xml from the specified text.
		/// </summary>
		/// <param name="xml">The input xml text.</param>
		public virtual void LoadXml(string xml)
		{
			XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}
	
		/// <summary>
		/// Returns a readable xml string.
		/// </summary>
		/// <returns>The xml text.</returns>
		public override string ToString()
		{
			// The result is the bare element, with no XML declaration and no indentation. Close
			// flushes the writer into the StringBuilder before the text is taken.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}
	
		/// <summary>
		/// Occurs when before the <see cref="FromXmlNode(XmlNode)"/> after the <see cref="FromXmlNode(XmlNode)"/> method is called.
		/// </summary>
		/// <param name="context">Parse context. You can save your own data into the <see cref="Hashset"/>.</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}
	
		/// <summary>
		/// Occurs when unknown attribute found when parsing xml fragment.
		/// </summary>
		/// <param name="name">The node name.</param>
		/// <param name="value">The node value.</param>
		/// <param name="context">Parse context. You can save your own data into the <see cref="Hashset"/>.</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}
	
		/// <summary>
		/// Occurs when unknown child node found when parsing xml fragment from a <see cref="XmlNode"/> instance.
		/// </summary>
		/// <param name="node">XmlNode instance.</param>
		/// <param name="context">Parse context. You can save your own data into the <see cref="Hashset"/>.</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}
	
		/// <summary>
		/// Occurs when unknown child node found when parsing xml fragment from a <see cref="XmlReader"/> instance.
		/// </summary>
		/// <param name="reader">XmlReader instance.</param>
		/// <param name="context">Parse context. You can save your own data into the <see cref="Hashset"/>.</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip moves past the whole unknown element, subtree included. An override must
			// likewise leave the reader on the node after the child, because ReadFrom will not
			// advance on its own afterwards.
			reader.Skip();
		}
		
		/// <summary>
		/// Occurs after class instance parsing an xml chunk.
		/// </summary>
		/// <param name="context">Parse context. You can save your own data into the <see cref="Hashset"/>.</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}
		
		/// <summary>
		/// Occurs when append attributes after set all schema mapping properties.
		/// </summary>
		/// <param name="writer">The writer.</param>
		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer)
		{
		}
	
		/// <summary>
		/// Occurs when append child nodes after append all schema mapping children.
		/// </summary>
		/// <param name="writer">The writer.</param>
		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer)
		{
		}
	}
	
	
	/// <summary>
	/// Represents the strong-typed schema element account-register-service.
	/// </summary>
	[Serializable]
	public class AccountRegisterService : AccountRegisterServiceBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AccountRegisterService"/> class.
		/// </summary>
		public AccountRegisterService()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="AccountRegisterService"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public AccountRegisterService(IXmlDocument document) : base(document)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AccountRegisterService"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public AccountRegisterService(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
