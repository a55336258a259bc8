/*
 * Maps an XML element onto eight string fields and back, either through the DOM (FromXmlNode,
 * ToXmlNode) or by streaming (ReadFrom, WriteTo). Both readers fill the same fields from the same
 * attribute names and hand anything else to protected hooks. They call OnBeforeParse first and
 * OnAfterParse last, passing one context table through the whole parse. Both writers emit the same
 * eight attributes under the given element name, or subscription when none is given. WriteTo then
 * lets subclasses append more, and ToString renders through WriteTo.
 */
namespace Brinovik.Platform.Share.GaldeVel.SendSubscriptionResult.Request
{
	#region using...

	using System;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Collections;
	using Kumaraji.Xml.Stxd;

	#endregion
	
	[Serializable()]
	public abstract class SubscriptionBase : IXmlNode
    {
		#region Variables...

		/// <summary>
		/// Set by the constructors and exposed through Document and Parent; none of the
		/// serialization methods below read either field.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;

            /// <summary>
            /// Each value is kept as the raw attribute string, so prices, counts and times are
            /// never parsed or checked here.
            /// </summary>
            private string _userAccount = null;
            private string _seqNo = null;
            private string _prodCode = null;
            private string _prodPrice = null;
            private string _prodCount = null;
            private string _paymentTime = null;
            private string _state = null;
                private string _paymentType = null;
		#endregion

		#region Properties...

        public virtual IXmlDocument Document { get { return _document; } set {_document = value; } }
        public virtual IXmlNode Parent { get { return _parent; } set { _parent = value; } }
        public string UserAccount { get { return _userAccount; } set { _userAccount = value; }}
        public string SeqNo { get { return _seqNo; } set { _seqNo = value; }}
        public string ProdCode { get { return _prodCode; } set { _prodCode = value; }}
        public string ProdPrice { get { return _prodPrice; } set { _prodPrice = value; }}
        public string ProdCount { get { return _prodCount; } set { _prodCount = value; }}
        public string PaymentTime { get { return _paymentTime; } set { _paymentTime = value; }}
        public string State { get { return _state; } set { _state = value; }}
            public string PaymentType { get { return _paymentType; } set { _paymentType = value; }}

		#endregion

		#region Constructors...

		/// <summary>
		/// Constructor
		/// </summary>
		public SubscriptionBase()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="document">The IXmlDocument instance</param>
		public SubscriptionBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="document">The IXmlDocument instance</param>
		/// <param name="parent">The parent node which is derived from IXmlNode</param>
		public SubscriptionBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#endregion

            #region Methods...

		/// <summary>
		/// A null node throws before any hook runs, so OnBeforeParse is only ever called with real
		/// input.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

            // A fresh table per call, seeded with the element name under _NodeName, is shared by
            // every hook of this parse so overrides can pass state between them without it leaking
            // into the next parse.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;

            this.OnBeforeParse(context);

            foreach(XmlAttribute attribute in node.Attributes)
            {
                switch (attribute.Name)
                {
                    case "user-account":
                            this._userAccount = attribute.Value;
                        break;
                    case "seq-no":
                            this._seqNo = attribute.Value;
                        break;
                    case "prod-code":
                            this._prodCode = attribute.Value;
                        break;
                    case "prod-price":
                            this._prodPrice = attribute.Value;
                        break;
                    case "prod-count":
                            this._prodCount = attribute.Value;
                        break;
                    case "payment-time":
                            this._paymentTime = attribute.Value;
                        break;
                    case "state":
                            this._state = attribute.Value;
                        break;
                    case "payment-type":
                            this._paymentType = attribute.Value;
                        break;
                    // Attributes outside the eight known names go to OnReadAttribute, which
                    // ignores them by default.
                    default:
                        this.OnReadAttribute(attribute.Name, attribute.Value, context);
                        break;
                }
            }

            // Every child node, including text and comments, falls to the default branch; since
            // the base hook does nothing, children are dropped unless a subclass handles them.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                switch (childNode.Name)
                {
                        default:
                            this.OnReadChildNode(childNode, context);
                            break;
                }
            }

            this.OnAfterParse(context);
		}
		
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "subscription";

			XmlElement node;
			// With no document a new one is made and the element becomes its root; with a supplied
			// document the element is created but returned unattached, so the caller must append
			// it.
			if (doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
				node = doc.CreateElement(name);

            DomHelper.AddAttribute(node, "user-account", TypeConvert.ToString(_userAccount), null);
            DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(_seqNo), null);
            DomHelper.AddAttribute(node, "prod-code", TypeConvert.ToString(_prodCode), null);
            DomHelper.AddAttribute(node, "prod-price", TypeConvert.ToString(_prodPrice), null);
            DomHelper.AddAttribute(node, "prod-count", TypeConvert.ToString(_prodCount), null);
            DomHelper.AddAttribute(node, "payment-time", TypeConvert.ToString(_paymentTime), null);
            DomHelper.AddAttribute(node, "state", TypeConvert.ToString(_state), null);
            DomHelper.AddAttribute(node, "payment-type", TypeConvert.ToString(_paymentType), null);

            return node;
		}

		/// <summary>
		/// Expects the reader on the start element whose attributes and children are to be read.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

            // Both are captured before MoveToNextAttribute, because once the reader sits on an
            // attribute, Name and IsEmptyElement describe the attribute rather than the element.
            bool isEmptyElement = reader.IsEmptyElement;
			string currentName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = currentName;

			this.OnBeforeParse(context);
            
			while (reader.MoveToNextAttribute())
			{
               switch (reader.Name)
                {
                    case "user-account":
                            this._userAccount = reader.Value;
                        break;
                    case "seq-no":
                            this._seqNo = reader.Value;
                        break;
                    case "prod-code":
                            this._prodCode = reader.Value;
                        break;
                    case "prod-price":
                            this._prodPrice = reader.Value;
                        break;
                    case "prod-count":
                            this._prodCount = reader.Value;
                        break;
                    case "payment-time":
                            this._paymentTime = reader.Value;
                        break;
                    case "state":
                            this._state = reader.Value;
                        break;
                    case "payment-type":
                            this._paymentType = reader.Value;
                        break;
                    default:
                        this.OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                }
			}
			
			// An empty element has no content, so the loop never runs. Otherwise skipRead prevents
			// a second Read after OnReadChildNode has already moved past a child: for
			// <subscription><x/><y/></subscription>, the hook skips <x/> and lands on <y/>, which
			// is then handled without reading; skipping <y/> lands on the end tag.
			bool skipRead = false;
			while(!isEmptyElement && (skipRead || reader.Read()))
			{
				skipRead = false;

				// As long as each child is consumed by OnReadChildNode, the first end tag met is
				// the element's own, and the reader is left on it; text, comments and whitespace
				// are passed over.
				if (reader.NodeType == XmlNodeType.EndElement)
					break;

				if (reader.NodeType != XmlNodeType.Element)
					continue;

				switch (reader.Name)
				{
					default:
						this.OnReadChildNode(reader, context);
						skipRead = true;
						break;
				}
			}

            this.OnAfterParse(context);
		}

		/// <summary>
		/// Known attributes come first, then subclass attributes, then child nodes; this order
		/// matters because XmlWriter rejects attributes once element content has been written.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "subscription";

			writer.WriteStartElement(name);

                XmlWriterHelper.AddAttribute(writer, "user-account", TypeConvert.ToString(_userAccount), null);
                XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo), null);
                XmlWriterHelper.AddAttribute(writer, "prod-code", TypeConvert.ToString(_prodCode), null);
                XmlWriterHelper.AddAttribute(writer, "prod-price", TypeConvert.ToString(_prodPrice), null);
                XmlWriterHelper.AddAttribute(writer, "prod-count", TypeConvert.ToString(_prodCount), null);
                XmlWriterHelper.AddAttribute(writer, "payment-time", TypeConvert.ToString(_paymentTime), null);
                XmlWriterHelper.AddAttribute(writer, "state", TypeConvert.ToString(_state), null);
                XmlWriterHelper.AddAttribute(writer, "payment-type", TypeConvert.ToString(_paymentType), null);
            this.OnAppendAttributes(writer);

            this.OnAppendChildNodes(writer);
            			writer.WriteEndElement();
        }

        /// <summary>
        /// Produces one unindented element with no XML declaration under the default name; Close
        /// flushes the writer into the StringBuilder before it is read.
        /// </summary>
        public override string ToString()
        {
             XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.Indent = false;
            writerSettings.OmitXmlDeclaration = true;

            StringBuilder szText = new StringBuilder();

            XmlWriter writer = XmlWriter.Create(szText, writerSettings);
            this.WriteTo(writer, null);
            writer.Close();

            return szText.ToString();
        }
            
		protected virtual void OnBeforeParse(Hashtable context)
		{ }
		
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{ }

		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{ }

        /// <summary>
        /// The default skips the whole child element. An override must likewise leave the reader
        /// just past the child, because ReadFrom does not call Read again after this hook.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            reader.Skip();
        }
		
		protected virtual void OnAfterParse(Hashtable context)
		{ }

		/// <summary>
		/// Runs while the start tag is still open and before OnAppendChildNodes, so attributes
		/// written here still land on the element.
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{ }

		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{ }

            #endregion
    }
}
