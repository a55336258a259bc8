namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionInfoBySeqNo.Response 
{
	using System;
	using System.Collections;
	using Kumaraji.Xml.Stxd;
	using System.Xml;

	/// <summary>
	/// Xml node class subscription.
	/// </summary>
	/// <remarks>
	/// This is a base class. Manually customized class code should be add in this class.
	/// This class of object API is automatically generated from xml schema ($<c>GaldeVel/querySubscriptionInfoBySeqNo/response/subscription.xsd</c>).
	/// </remarks>
	#region Xml Schema
	/*
	<?xml version="1.0"?>
	<xs:schema version="1.0" xmlns:xs="http://www.w3.org/2001/XMLSchema">
		<xs:element name="subscription">
			<xs:complexType>
				<xs:attribute name="user-account" type="text-lt16" use="required"/>
				<xs:attribute name="prod-code" type="text-lt16" use="required"/>
				<xs:attribute name="prod-count" type="int-unbound" use="required"/>
				<xs:attribute name="seq-no" type="text-lte16" use="required"/>
				<xs:attribute name="prod-price" type="decimal-unbound" use="required"/>
				<xs:attribute name="state" type="text-lte4" use="required"/>
				<xs:attribute name="payment-time" type="text-lt32" use="required"/>
				<xs:attribute name="payment-type" type="text-lte4" use="required"/>
			</xs:complexType>
		</xs:element>
	</xs:schema>
	*/
	#endregion
	#region Schema Document Properties
	/*
	Target Namespace: 
	Element Binding:  subscription
	Version: 1.0
	Item<xs:element name="subscription"> 
	*/
	#endregion
	[Serializable]
	public abstract class SubscriptionBase : IXmlNode
	{
		#region Fields
		/// <summary>
		/// This node implements only IXmlNode. The parameterless constructor leaves both fields
		/// null, so such an instance has no owner document.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		
		// Attribute user-account.
		private String _userAccount = null;

		// Attribute prod-code.
		private String _prodCode = null;

		// Attribute prod-count.
		private String _prodCount = null;

		// Attribute seq-no.
		private String _seqNo = null;

		// Attribute prod-price.
		private String _prodPrice = null;

		// Attribute state.
		private String _state = null;

		// Attribute payment-time.
		private String _paymentTime = null;

		// Attribute payment-type.
		private String _paymentType = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Create a new instance for class Subscription.
		/// </summary>
		public SubscriptionBase() 
		{
		}

		/// <summary>
		/// Create a new instance for class Subscription.
		/// </summary>
		/// <param name="document">Owner document this node belongs to.</param>
		public SubscriptionBase(IXmlDocument document) 
		{
			_document = document;
		}

		/// <summary>
		/// Create a new instance for class Subscription.
		/// </summary>
		/// <param name="document">Owner document this node belongs to.</param>
		/// <param name="parent">Parent node of this node.</param>
		public SubscriptionBase(IXmlDocument document, IXmlNode parent) 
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

			// Fields are not cleared first. When an instance is reused, any attribute missing from
			// the new element keeps its earlier value.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			// Values are stored as raw attribute text. prod-count and prod-price are not parsed as
			// numbers, so any text passes through unchanged.
			foreach (XmlAttribute attrNode in node.Attributes) {
				switch(attrNode.Name) {
					case "user-account":
						_userAccount = attrNode.Value;
						break;
					case "prod-code":
						_prodCode = attrNode.Value;
						break;
					case "prod-count":
						_prodCount = attrNode.Value;
						break;
					case "seq-no":
						_seqNo = attrNode.Value;
						break;
					case "prod-price":
						_prodPrice = attrNode.Value;
						break;
					case "state":
						_state = attrNode.Value;
						break;
					case "payment-time":
						_paymentTime = attrNode.Value;
						break;
					case "payment-type":
						_paymentType = attrNode.Value;
						break;
					default:
						// Unlisted attributes are passed to the hook and not stored by this class.
						OnReadAttribute(attrNode.Name, attrNode.Value, context);
						break;
				}
			}

			// subscription declares no child elements, so every child node, text included, goes to
			// the hook.
			foreach(XmlNode childNode in node.ChildNodes)
			{
				OnReadChildNode(childNode, context);
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// Convert this xml object to xml node.
		/// </summary>
		/// <returns>Result xml node.</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, String name) {

			if (name == null || name.Length < 1) {
				name = "subscription";
			}

			XmlElement node = null;
			// A null doc makes this element the root of a new document. Otherwise it is created in
			// doc and returned unattached.
			if (doc == null) {
				doc = new XmlDocument();

				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else {
				node = doc.CreateElement(name);
			}

			// All eight attributes are written in schema order. The hooks are not called on this
			// path.
			DomHelper.AddAttribute(node, "user-account", TypeConvert.ToString(_userAccount), null);
			DomHelper.AddAttribute(node, "prod-code", TypeConvert.ToString(_prodCode), null);
			DomHelper.AddAttribute(node, "prod-count", TypeConvert.ToString(_prodCount), null);
			DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(_seqNo), null);
			DomHelper.AddAttribute(node, "prod-price", TypeConvert.ToString(_prodPrice), null);
			DomHelper.AddAttribute(node, "state", TypeConvert.ToString(_state), null);
			DomHelper.AddAttribute(node, "payment-time", TypeConvert.ToString(_paymentTime), null);
			DomHelper.AddAttribute(node, "payment-type", TypeConvert.ToString(_paymentType), null);

			return node;
		}

		/// <summary>
		/// Read xml from xml read.
		/// </summary>
		/// <param name="reader">Xml reader object.</param>
		/// <remarks>
		/// Child node should be read until the end of reader node is reached.
		/// The &lt;subscription&gt; element will be readed by this method.
		/// </remarks>
		public virtual void ReadFrom(XmlReader reader) {
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}

			// Captured before attributes are visited, while the reader is still on the element
			// itself.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);

			// These names must match the FromXmlNode switch and the names written by ToXmlNode and
			// WriteTo. Renaming one alone breaks round-tripping.
			while(reader.MoveToNextAttribute()) {
				switch(reader.Name) {
					case "user-account":
						_userAccount = reader.Value;
						break;
					case "prod-code":
						_prodCode = reader.Value;
						break;
					case "prod-count":
						_prodCount = reader.Value;
						break;
					case "seq-no":
						_seqNo = reader.Value;
						break;
					case "prod-price":
						_prodPrice = reader.Value;
						break;
					case "state":
						_state = reader.Value;
						break;
					case "payment-time":
						_paymentTime = reader.Value;
						break;
					case "payment-type":
						_paymentType = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// A self-closing subscription ends here, and the reader is left on it for the parent's
			// loop.
			if (isEmpty) {
				OnAfterParse(context);
				return;
			}

			bool isRead = false;
			while(isRead || reader.Read()) {
				isRead = false;
				switch(reader.NodeType) {
					case XmlNodeType.None:
						break;
					case XmlNodeType.Element:
						// Every child element goes to the hook. isRead is set because Skip has
						// already moved the reader forward.
						OnReadChildNode(reader, context);
						isRead = true;
						continue;
					// The reader stays on subscription's end tag, so the parent's next Read moves
					// past it.
					case XmlNodeType.EndElement:
						goto ReadLoopEnd;
				}
			}

			ReadLoopEnd:
			OnAfterParse(context);
		}
		
		/// <summary>
		/// Write this object to xml writer.
		/// </summary>
		/// <param name="writer">XmlWriter object.</param>
		/// <remarks>
		/// Child nodes will be written by this method.
		/// The &lt;subscription&gt; element will be written by this method.
		/// </remarks>
		public virtual void WriteTo(XmlWriter writer, String name) {
			if (writer == null) {
				throw new ArgumentNullException("writer");
			}

			if (name == null || name.Length < 1) {
				name = "subscription";
			}

			writer.WriteStartElement(name);

			// Declared attributes come first, in fixed schema order, directly after the start tag.
			XmlWriterHelper.AddAttribute(writer, "user-account", TypeConvert.ToString(_userAccount), null);
			XmlWriterHelper.AddAttribute(writer, "prod-code", TypeConvert.ToString(_prodCode), null);
			XmlWriterHelper.AddAttribute(writer, "prod-count", TypeConvert.ToString(_prodCount), null);
			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo), null);
			XmlWriterHelper.AddAttribute(writer, "prod-price", TypeConvert.ToString(_prodPrice), null);
			XmlWriterHelper.AddAttribute(writer, "state", TypeConvert.ToString(_state), null);
			XmlWriterHelper.AddAttribute(writer, "payment-time", TypeConvert.ToString(_paymentTime), null);
			XmlWriterHelper.AddAttribute(writer, "payment-type", TypeConvert.ToString(_paymentType), null);
			// Custom attributes follow the declared ones and must precede any child content.
			this.OnAppendAttributes(writer);

			// Child content comes last, since no attributes can be written after it.
			this.OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Convert this object to a xml string.
		/// </summary>
		/// <returns>Xml data.</returns>
		public override string ToString() {
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			// Omitting the declaration lets the string be embedded inside a larger document.
			settings.OmitXmlDeclaration = true;

			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			
			XmlWriter writer = XmlWriter.Create(builder, settings);
			this.WriteTo(writer, null);

			// Close flushes the writer. Reading the builder earlier may miss the closing tag.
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

		public String UserAccount 
		{
			get {
				return _userAccount;
			}
			set {
				_userAccount = value;
			}
		}

		public String ProdCode 
		{
			get {
				return _prodCode;
			}
			set {
				_prodCode = value;
			}
		}

		public String ProdCount 
		{
			get {
				return _prodCount;
			}
			set {
				_prodCount = value;
			}
		}

		public String SeqNo 
		{
			get {
				return _seqNo;
			}
			set {
				_seqNo = value;
			}
		}

		public String ProdPrice 
		{
			get {
				return _prodPrice;
			}
			set {
				_prodPrice = value;
			}
		}

		public String State 
		{
			get {
				return _state;
			}
			set {
				_state = value;
			}
		}

		public String PaymentTime 
		{
			get {
				return _paymentTime;
			}
			set {
				_paymentTime = value;
			}
		}

		public String PaymentType 
		{
			get {
				return _paymentType;
			}
			set {
				_paymentType = value;
			}
		}
		#endregion
	}
}
