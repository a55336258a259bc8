namespace Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Response 
{
	using System;
	using System.Collections;
	using Kumaraji.Xml.Stxd;
	using System.Xml;

	/// <summary>
	/// Xml node class result.
	/// </summary>
	/// <remarks>
	/// This is a base class. Manually customized class code should be add in this class.
	/// This class of object API is automatically generated from xml schema ($<c>GaldeVel/receivePaymentResult/response/result.xsd</c>).
	/// </remarks>
	#region Xml Schema
	/*
	<?xml version="1.0"?>
	<xs:schema version="1.0" xmlns:xs="http://www.w3.org/2001/XMLSchema">
		<xs:element name="result">
			<xs:complexType>
				<xs:sequence maxOccurs="unbounded">
					<xs:element name="payment">
						<xs:complexType>
							<xs:attribute name="seq-no" type="text-lt16"/>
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
	Element Binding:  result
	Version: 1.0
	*/
	#endregion
	[Serializable]
	public abstract class ResultBase : IXmlDocument, IXmlNode
	{
		#region Fields
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		
		private System.Collections.Generic.List<Payment> _payments = new System.Collections.Generic.List<Payment>();
		#endregion

		#region Constructors
		/// <summary>
		/// Create a new instance for class Result.
		/// </summary>
		public ResultBase() 
		{
			// A root instance is its own owner document, so each Payment parsed into it receives this
			// object as its document.
			_document = this;
		}

		/// <summary>
		/// Create a new instance for class Result.
		/// </summary>
		/// <param name="document">Owner document this node belongs to.</param>
		public ResultBase(IXmlDocument document) 
		{
			_document = document;
		}

		/// <summary>
		/// Create a new instance for class Result.
		/// </summary>
		/// <param name="document">Owner document this node belongs to.</param>
		/// <param name="parent">Parent node of this node.</param>
		public ResultBase(IXmlDocument document, IXmlNode parent) 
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

			// A fresh context per call carries the element name to the hooks, so nothing stored by
			// one parse is seen by the next.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			// No attributes are declared for result, so all of them go to OnReadAttribute.
			// Attributes is null for non-element nodes, so node must be an element.
			foreach (XmlAttribute attrNode in node.Attributes) {
				switch(attrNode.Name) {
					default:
						OnReadAttribute(attrNode.Name, attrNode.Value, context);
						break;
				}
			}

			// Text, whitespace and comment children also reach the default branch, under names
			// such as "#text".
			foreach(XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name) {
					case "payment":
						// Each payment element is added after the ones before it.
						Payment payment = new Payment(this._document, this);
						payment.FromXmlNode(childNode);
						_payments.Add(payment);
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
		/// <returns>Result xml node.</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, String name) {

			if (name == null || name.Length < 1) {
				name = "result";
			}

			XmlElement node = null;
			// With no document, a new one is made and the element becomes its root. Otherwise the
			// element is returned unattached for the caller to append.
			if (doc == null) {
				doc = new XmlDocument();

				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else {
				node = doc.CreateElement(name);
			}

			// OnAppendAttributes and OnAppendChildNodes are not called on this path, so content
			// added by overrides appears only in WriteTo output.
			foreach (Payment payment in _payments) {
				node.AppendChild(payment.ToXmlNode(doc, "payment"));
			}

			return node;
		}

		/// <summary>
		/// Convert this object to xml document.
		/// </summary>
		/// <returns></returns>
		public virtual XmlDocument ToXmlDocument() {
			XmlDocument doc = new XmlDocument();

			doc.AppendChild(this.ToXmlNode(doc, null));

			return doc;
		}

		/// <summary>
		/// Read xml from xml read. The reader will read whole xmlelement then return.
		/// The &lt;result&gt; element will be readed by this method.
		/// </summary>
		/// <param name="reader">Xml reader object.</param>
		public virtual void ReadFrom(XmlReader reader) {
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}

			// IsEmptyElement and Name are taken before the attribute loop. Once the reader moves
			// onto an attribute, both describe the attribute instead of the element.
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

			// An empty element has no content and no end tag, so reading on would consume the
			// following sibling.
			if (isEmpty) {
				OnAfterParse(context);
				return;
			}

			bool isRead = false;
			// isRead means the reader already stands on an unread node after Skip. Calling Read
			// again would lose that node.
			while(isRead || reader.Read()) {
				isRead = false;
				switch(reader.NodeType) {
					case XmlNodeType.None:
						break;
					case XmlNodeType.Element:
						switch (reader.Name) {
							case "payment":
								Payment payment = new Payment(this._document, this);
								// Relies on Payment.ReadFrom leaving the reader on the payment's
								// last node, so the next Read moves past it.
								payment.ReadFrom(reader);
								_payments.Add(payment);
								break;
							default:
								// The default hook calls Skip, which leaves the reader on the node
								// after the skipped element.
								OnReadChildNode(reader, context);
								isRead = true;
								continue;
						}
						break;
					// Child elements are consumed whole, so the first end tag seen here closes
					// result, and the reader is left on it.
					case XmlNodeType.EndElement:
						goto ReadLoopEnd;
				}
			}

			// Reached from the end tag or from end of input. OnAfterParse runs in both cases.
			ReadLoopEnd:
			OnAfterParse(context);
		}
		
		/// <summary>
		/// Write this xml object to xml writer.
		/// The &lt;result&gt; element will be written by this method.
		/// </summary>
		/// <param name="writer">Xml writer object.</param>
		public virtual void WriteTo(XmlWriter writer, String name) {
			if (writer == null) {
				throw new ArgumentNullException("writer");
			}

			if (name == null || name.Length < 1) {
				name = "result";
			}

			writer.WriteStartElement(name);
			// Attributes must be written before any child element, so this hook comes right after
			// the start tag.
			this.OnAppendAttributes(writer);

			foreach (Payment payment in _payments) {
				payment.WriteTo(writer, "payment");
			}
			this.OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Load this object from xml stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <remarks>Load object from stream, XML loaded from stream should contains <c>&lt;result&gt;...&lt;/result&gt;</c> element.</remarks>
		public virtual void Load(System.IO.Stream stream) {
			XmlTextReader reader = new XmlTextReader(stream);
			// A null resolver keeps external DTDs and entities named by the input from being
			// fetched.
			reader.XmlResolver = null;

			// MoveToContent skips the declaration, whitespace and comments, so ReadFrom starts on
			// the root element.
			reader.MoveToContent();
			this.ReadFrom(reader);
		}
		
		/// <summary>
		/// Load this object from xml file.
		/// </summary>
		/// <param name="fileName"></param>
		/// <remarks>Load object from file, the root element in source must be <c>&lt;result&gt;...&lt;/result&gt;</c>.</remarks>
		public virtual void Load(string fileName) {
			// 1048576 bytes gives a 1 MiB read buffer.
			using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576)) {
				XmlTextReader reader = new XmlTextReader(fileStream);
				reader.XmlResolver = null;

				reader.MoveToContent();
				this.ReadFrom(reader);
				reader.Close();
			}
		}

		/// <summary>
		/// Load this object from xml text reader.
		/// </summary>
		/// <remarks>Load object from text reader, the root element in source must be <c>&lt;result&gt;...&lt;/result&gt;</c>.</remarks>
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
		/// <remarks>Load object from xml data, the root element must be <c>&lt;result&gt;...&lt;/result&gt;</c>.</remarks>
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
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			
			XmlWriter writer = XmlWriter.Create(builder, settings);
			this.WriteTo(writer, null);

			// Close flushes buffered output into the builder. Before it, the builder can hold
			// truncated XML.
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

		public System.Collections.Generic.List<Payment> Payments 
		{
			get {
				return _payments;
			}
		}
		#endregion
	}
}
