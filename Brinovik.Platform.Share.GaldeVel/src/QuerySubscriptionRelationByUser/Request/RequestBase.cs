namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionRelationByUser.Request 
{
	using System;
	using System.Collections;
	using Kumaraji.Xml.Stxd;
	using System.Xml;

	/// <summary>
	/// Xml node class request.
	/// </summary>
	/// <remarks>
	/// This is a base class. Manually customized class code should be add in this class.
	/// This class of object API is automatically generated from xml schema ($<c>GaldeVel/querySubscriptionRelationByUser/request/request.xsd</c>).
	/// </remarks>
	#region Xml Schema
	/*
	<?xml version="1.0"?>
	<xs:schema version="1.0" xmlns:xs="http://www.w3.org/2001/XMLSchema">
		<xs:element name="request">
			<xs:complexType>
				<xs:sequence maxOccurs="unbounded">
					<xs:element name="subscription">
						<xs:complexType>
							<xs:attribute name="user-account" type="text-lt16" use="required"/>
							<xs:attribute name="sel-category" type="text-lt16" use="required"/>
						</xs:complexType>
					</xs:element>
				</xs:sequence>
			</xs:complexType>
		</xs:element>
	</xs:schema>
	*/
	#endregion
	#region Schema Document Properties
	/*
	Target Namespace: 
	Element Binding:  request
	Version: 1.0
	Item<xs:element name="request"> 
	*/
	#endregion
	[Serializable]
	public abstract class RequestBase : IXmlDocument, IXmlNode
	{
		#region Fields
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		
		private System.Collections.Generic.List<Subscription> _subscriptions = new System.Collections.Generic.List<Subscription>();
		#endregion

		#region Constructors
		/// <summary>
		/// Create a new instance for class Request.
		/// </summary>
		public RequestBase() 
		{
			// With no owner given, the request acts as its own document and passes itself to each
			// Subscription it creates.
			_document = this;
		}

		/// <summary>
		/// Create a new instance for class Request.
		/// </summary>
		/// <param name="document">Owner document this node belongs to.</param>
		public RequestBase(IXmlDocument document) 
		{
			_document = document;
		}

		/// <summary>
		/// Create a new instance for class Request.
		/// </summary>
		/// <param name="document">Owner document this node belongs to.</param>
		/// <param name="parent">Parent node of this node.</param>
		public RequestBase(IXmlDocument document, IXmlNode parent) 
		{
			_document =  document;
			_parent =  parent;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Get object value from XmlNode.
		/// </summary>
		/// <param name="node">Xml node that should contains value for this object.</param>
		/// <remarks>Value will be overrided if node already has a value.</remarks>
		public virtual void FromXmlNode(XmlNode node) {
			if (node == null) {
				throw new ArgumentNullException("node");
			}

			// The "_NodeName" entry lets hooks see which element name is being parsed, whatever
			// name the caller used.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			// The request declares no attributes of its own here, so each one reaches
			// OnReadAttribute unchanged.
			foreach (XmlAttribute attrNode in node.Attributes) {
				switch(attrNode.Name) {
					default:
						OnReadAttribute(attrNode.Name, attrNode.Value, context);
						break;
				}
			}

			foreach(XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name) {
					case "subscription":
						// Each subscription element is added after the ones before it.
						Subscription subscription = new Subscription(this._document, this);
						subscription.FromXmlNode(childNode);
						_subscriptions.Add(subscription);
						break;
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// Convert this xml object to xml node.
		/// </summary>
		/// <returns>Request xml node.</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, String name) {

			if (name == null || name.Length < 1) {
				name = "request";
			}

			XmlElement node = null;
			// A null doc produces a standalone document with this element as root. A given doc
			// only creates the element, and attaching it is left to the caller.
			if (doc == null) {
				doc = new XmlDocument();

				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else {
				node = doc.CreateElement(name);
			}


			// The child must be created in the same document, because AppendChild refuses nodes
			// from another document.
			foreach (Subscription subscription in _subscriptions) {
				node.AppendChild(subscription.ToXmlNode(doc, "subscription"));
			}

			return node;
		}

		/// <summary>
		/// Convert this object to xml document.
		/// </summary>
		/// <returns></returns>
		public virtual XmlDocument ToXmlDocument() {
			XmlDocument doc = new XmlDocument();

			// Passing this document, not null, keeps the element and its children in doc so the
			// append succeeds.
			doc.AppendChild(this.ToXmlNode(doc, null));

			return doc;
		}

		/// <summary>
		/// Read xml from xml read. The reader will read whole xmlelement then return.
		/// The &lt;request&gt; element will be readed by this method.
		/// </summary>
		/// <param name="reader">Xml reader object.</param>
		public virtual void ReadFrom(XmlReader reader) {
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}

			// Read before MoveToNextAttribute, because on an attribute node IsEmptyElement is
			// false and Name is the attribute name.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);

			while(reader.MoveToNextAttribute()) {
				switch(reader.Name) {
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// A self-closing request has no end tag to wait for, so parsing stops here.
			if (isEmpty) {
				OnAfterParse(context);
				return;
			}

			bool isRead = false;
			// The flag skips one Read after a hook has already advanced the reader, so no sibling
			// is passed over.
			while(isRead || reader.Read()) {
				isRead = false;
				switch(reader.NodeType) {
					case XmlNodeType.None:
						break;
					case XmlNodeType.Element:
						switch (reader.Name) {
							case "subscription":
								Subscription subscription = new Subscription(this._document, this);
								subscription.ReadFrom(reader);
								_subscriptions.Add(subscription);
								break;
							default:
								// The base hook's Skip moves past the whole unknown element,
								// including its descendants.
								OnReadChildNode(reader, context);
								isRead = true;
								continue;
						}
						break;
					// Nested elements are fully consumed, so this end tag belongs to request.
					// Stopping on it lets a caller's loop advance past it.
					case XmlNodeType.EndElement:
						goto ReadLoopEnd;
				}
			}

			ReadLoopEnd:
			OnAfterParse(context);
		}
		
		/// <summary>
		/// Write this xml object to xml writer.
		/// The &lt;request&gt; element will be written by this method.
		/// </summary>
		/// <param name="writer">Xml writer object.</param>
		public virtual void WriteTo(XmlWriter writer, String name) {
			if (writer == null) {
				throw new ArgumentNullException("writer");
			}

			if (name == null || name.Length < 1) {
				name = "request";
			}

			writer.WriteStartElement(name);
			// Custom attributes go here, while the writer is still inside the start tag.
			this.OnAppendAttributes(writer);

			foreach (Subscription subscription in _subscriptions) {
				subscription.WriteTo(writer, "subscription");
			}
			// Custom children are written after the subscription elements.
			this.OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Load this object from xml stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <remarks>Load object from stream, XML loaded from stream should contains <c>&lt;request&gt;...&lt;/request&gt;</c> element.</remarks>
		public virtual void Load(System.IO.Stream stream) {
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;

			// ReadFrom expects to start on the request element, so leading declaration and
			// comments are skipped first.
			reader.MoveToContent();
			this.ReadFrom(reader);
		}
		
		/// <summary>
		/// Load this object from xml file.
		/// </summary>
		/// <param name="fileName"></param>
		/// <remarks>Load object from file, the root element in source must be <c>&lt;request&gt;...&lt;/request&gt;</c>.</remarks>
		public virtual void Load(string fileName) {
			XmlTextReader reader = new XmlTextReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576));
			try {
				reader.XmlResolver = null;

				reader.MoveToContent();
				this.ReadFrom(reader);
			}
			finally {
				reader.Close();
			}
		}

		/// <summary>
		/// Load this object from xml text reader.
		/// </summary>
		/// <remarks>Load object from text reader, the root element in source must be <c>&lt;request&gt;...&lt;/request&gt;</c>.</remarks>
		/// <param name="txtReader">Text reader.</param>
		public virtual void Load(System.IO.TextReader txtReader) {
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;

			reader.MoveToContent();
			this.ReadFrom(reader);
		}
		
		/// <summary>
		/// Load this object from xml data.
		/// </summary>
		/// <remarks>Load object from xml data, the root element must be <c>&lt;request&gt;...&lt;/request&gt;</c>.</remarks>
		/// <param name="xml">Xml data.</param>
		public virtual void LoadXml(string xml) {
			XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xml));
			reader.XmlResolver = null;

			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// Convert this object to a xml string.
		/// </summary>
		/// <returns>Xml data.</returns>
		public override string ToString() {
			XmlWriterSettings settings = new XmlWriterSettings();
			// No indentation and no XML declaration, so the output is a bare single-line fragment.
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			
			XmlWriter writer = XmlWriter.Create(builder, settings);
			this.WriteTo(writer, null);

			writer.Close();

			return builder.ToString();
		}
		#endregion

		#region Overridable methods
		/// <summary>
		/// Call this method before parsing xml data to this object.
		/// </summary>
		/// <param name="context">Current xml parse context.</param>
		protected virtual void OnBeforeParse(Hashtable context) {
			// Clients overrides.
		}

		/// <summary>
		/// Call this method to read xml attribute declared in schema but not defined as 
		/// xs:anyattribute.
		/// </summary>
		/// <param name="name">Attribute name.</param>
		/// <param name="value">Attribute value.</param>
		/// <param name="context">Current context.</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context) {
			// Clients overrides.
		}

		/// <summary>
		/// Call this method to read an xml node declared in schema but not defined as
		/// xs:any.
		/// </summary>
		/// <param name="node">Xml node to read data from.</param>
		/// <param name="context">Current context.</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {
			// Clients overrides.
		}

		/// <summary>
		/// Call this method to read an xml node declared in schema but not defined as
		/// xs:any.
		/// </summary>
		/// <param name="reader">Xml reader.</param>
		/// <param name="context">Current context.</param>
		/// <remarks>When this method finished, the reader should stop at matched end element.</remarks>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) {
			// Clients overrides.
			reader.Skip();
		}

		/// <summary>
		/// Call this method after parsing xml data to this object.
		/// </summary>
		/// <param name="context">Parse context.</param>
		protected virtual void OnAfterParse(Hashtable context) {
			// Clients overrides.
		}

		/// <summary>
		/// Append attributes declared in schema but not defined as xs:anyAttribute.
		/// </summary>
		/// <param name="writer"></param>
		protected virtual void OnAppendAttributes(XmlWriter writer) {
			// Clients overrides.
		}

		/// <summary>
		/// Append child nodes declared in schema but not defined as xs:any.
		/// </summary>
		/// <param name="writer"></param>
		protected virtual void OnAppendChildNodes(XmlWriter writer) {
			// Clients overrides.
		}
		#endregion

		#region Properties
		/// <summary>
		/// Owner document this node belongs to.
		/// </summary>
		public virtual IXmlDocument Document {
			get {
				return _document;
			}
			set {
				_document = value;
			}
		}

		/// <summary>
		/// Parent node of this node.
		/// </summary>
		public virtual IXmlNode Parent {
			get {
				return _parent;
			}
			set {
				_parent = value;
			}
		}

		public System.Collections.Generic.List<Subscription> Subscriptions 
		{
			get {
				return _subscriptions;
			}
		}
		#endregion
	}
}
