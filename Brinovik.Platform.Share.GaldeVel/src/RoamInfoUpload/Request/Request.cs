using System;
using System.Collections;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Request
{
	/// <summary>
	/// Represents the strong-typed schema element request.
	/// </summary>
	[Serializable]
	public abstract class RequestBase : IXmlDocument, IXmlNode
	{
		private IXmlDocument	_document	= null;
		private IXmlNode		_parent		= null;
		private Client _client;
		private RoamingInfos _roamingInfos;
	
		/// <summary>
		/// Initializes a new instance of the <see cref="RequestBase"/> class.
		/// </summary>
		public RequestBase()
		{
			// With no owner given, this request is its own document, and the children created
			// while parsing receive it as theirs.
			_document = this;
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="RequestBase"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public RequestBase(IXmlDocument document)
		{
			_document = document;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="RequestBase"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public RequestBase(IXmlDocument document, IXmlNode parent)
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
		/// Gets or sets the value of schema element client.
		/// </summary>
		public Client Client
		{
			get {
				return _client;
			}
			set {
				_client = value;
			}
		}
	
		/// <summary>
		/// Gets or sets the value of schema element roaming-infos.
		/// </summary>
		public RoamingInfos RoamingInfos
		{
			get {
				return _roamingInfos;
			}
			set {
				_roamingInfos = value;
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
	
			// "_NodeName" carries the element name actually being parsed, since it may differ from
			// "request".
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			
			// No attribute is mapped, so every attribute goes to OnReadAttribute.
			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
	
			}
			
	
			// ChildNodes includes text, whitespace and comment nodes, and those fall through to
			// OnReadChildNode. ReadFrom skips non-elements itself.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name)
				{
					// A repeated client element replaces the earlier one. Each child is built with
					// this request's document and this request as its parent.
					case "client":
						this._client = new Client(this._document, this);
						this._client.FromXmlNode(childNode);
						break;
					case "roaming-infos":
						this._roamingInfos = new RoamingInfos(this._document, this);
						this._roamingInfos.FromXmlNode(childNode);
						break;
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
			// A null or empty name falls back to "request".
			if (name == null || name.Length < 1)
				name = "request";
	
			XmlElement node;
			
			// A new document takes the element as its root. With a supplied document, the element
			// is returned unattached.
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			} else {
				node = doc.CreateElement(name);
			}
			
				// Null children are left out rather than written empty. client always precedes
				// roaming-infos in the output, whatever the input order.
				if (this._client != null)
					node.AppendChild(this._client.ToXmlNode(doc, "client"));
				
	
			if (this._roamingInfos != null)
				node.AppendChild(this._roamingInfos.ToXmlNode(doc, "roaming-infos"));
			// No hooks run in this path, so hook-written attributes and children appear only in
			// WriteTo output.
			return node;
		}
		
		/// <summary>
		/// Saves the instance into a new <see cref="XmlDocument"/> instance.
		/// </summary>
		/// <returns>The newly created instance of <see cref="System.Xml.XmlDocument"/>.</returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// With a supplied document, ToXmlNode returns an unattached element, so it is appended
			// here as the root.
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
	
			// Captured before visiting attributes. On an attribute, Name is the attribute's name
			// and IsEmptyElement is false.
			bool isEmptyNode = reader.IsEmptyElement;
			string nodeName = reader.Name;
	
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);
			
			while (reader.MoveToNextAttribute()) {
				switch (reader.Name)
				{
				
					default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}
			
	
			// A self-closing request has no content or end tag, so reading on would consume what
			// follows it.
			if (isEmptyNode)
			{
				OnAfterParse(context);
				return;
			}
	
			bool notRead = false;
			
			// Children consume their own end tags, so the first EndElement seen is this element's.
			// The reader is left on it for the enclosing loop.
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
				// notRead stays false here, so the loop calls Read next. The child's ReadFrom must
				// therefore stop on its own last node, not after it.
				case "client":
						this._client = new Client(this._document, this);
						this._client.ReadFrom(reader);
					break;
				case "roaming-infos":
						this._roamingInfos = new RoamingInfos(this._document, this);
						this._roamingInfos.ReadFrom(reader);
					break;
				default:
						// Skip already leaves the reader past the unknown element. notRead
						// prevents a second Read that would jump a sibling.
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
				name = "request";
			}
	
			writer.WriteStartElement(name);
			
	
			// Hook attributes go out before the child elements, because XmlWriter cannot add
			// attributes once content has begun.
			OnAppendAttributes(writer);
			
			if(this._client != null)
				this._client.WriteTo(writer, "client");
	
			if(this._roamingInfos != null)
				this._roamingInfos.WriteTo(writer, "roaming-infos");
			OnAppendChildNodes(writer);
	
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Loads the content xml from the specified stream.
		/// </summary>
		/// <param name="stream">The input xml content stream.</param>
		public virtual void Load(System.IO.Stream stream)
		{
			// MoveToContent puts the reader on the root element that ReadFrom expects. A null
			// XmlResolver keeps external DTDs and entities from being fetched.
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
			// The buffer is 1048576 bytes, which is 1 MiB. FileShare.Read allows other readers but
			// no writers while the file is open.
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
			// Writes the bare element with no declaration and no indentation. Close flushes into
			// the StringBuilder.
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
			// Skip moves past the unknown element and its whole subtree. An override must also
			// finish on the node after the child.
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
	/// Represents the strong-typed schema element request
	/// inherits from Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Request.RequestBase.
	/// </summary>
	[Serializable]
	public class Request : RequestBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Request"/> class.
		/// </summary>
		public Request()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="Request"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public Request(IXmlDocument document) : base(document)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Request"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public Request(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
