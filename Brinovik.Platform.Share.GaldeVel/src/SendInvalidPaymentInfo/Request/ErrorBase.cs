using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Kumaraji.ObjectModel;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendInvalidPaymentInfo.Request
{
	/// <summary>
	/// Abstract base for one invalid-payment error element. All six values are kept as raw strings
	/// and map to attributes of that element. It has no child content of its own, but overrides can
	/// add some through the protected hooks.
	/// </summary>
	[Serializable]
	public abstract class ErrorBase : IXmlNode
	{
		#region Protected Members
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _code = null;
		private string _seqNo = null;
		private string _paymentType = null;
		private string _amount = null;
		private string _excessDisburse = null;
		private string _time = null;
		#endregion


		#region Public Properties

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
		public string SeqNo
		{
			get { return _seqNo; }
			set { _seqNo = value; }
		}
		public string PaymentType
		{
			get { return _paymentType; }
			set { _paymentType = value; }
		}
		public string Amount
		{
			get { return _amount; }
			set { _amount = value; }
		}
		public string ExcessDisburse
		{
			get { return _excessDisburse; }
			set { _excessDisburse = value; }
		}
		public string Time
		{
			get { return _time; }
			set { _time = value; }
		}
		
		#endregion

        #region Constructors

        /// <summary>
        /// Leaves Document and Parent null. Unlike ResultBase, an error never becomes its own
        /// document.
        /// </summary>
        public ErrorBase()
        {
        }
        public ErrorBase(IXmlDocument document)
        {
            _document = document;
        }
        public ErrorBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        #endregion

		#region ToXmlNode, FromXmlNode & ToString

		/// <summary>
		/// Read content from the XmlNode instance.
		/// </summary>
		/// <param name="node">The content source4 node.</param>
		/// <remarks>
		/// This method call following protected virtual methods to allow derived clases
		/// process extral content.
        /// Needs to be overrode if any new element content needs to be loaded
        /// from file
		/// </remarks>
		public virtual void FromXmlNode(XmlNode node)
		{
			// The check comes before any hook runs, so OnBeforeParse never sees a null node.
			if (node == null) throw new ArgumentNullException("node");
			
			// A fresh context table is made for each parse and shared by every hook of that call.
			// "_NodeName" holds the source element name so overrides can tell which element they
			// are reading.
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);

			foreach (XmlAttribute attr in node.Attributes)
			{
				// Names match exactly, case included. Any other attribute goes to OnReadAttribute,
				// and the base version ignores it.
				switch (attr.Name)
				{
					case "code":
						_code = attr.Value;
						break;
					case "seq-no":
						_seqNo = attr.Value;
						break;
					case "payment-type":
						_paymentType = attr.Value;
						break;
					case "amount":
						_amount = attr.Value;
						break;
					case "excess-disburse":
						_excessDisburse = attr.Value;
						break;
					case "time":
						_time = attr.Value;
						break;
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}


			// Every child node, including text and comments, is handed to OnReadChildNode, and the
			// base version ignores them all.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name)
				{
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}

			this.OnAfterParse(context);
		}

		/// <summary>
		/// Write content to a XmlNode instance.
		/// </summary>
		/// <param name="doc">The content target owner document.</param>
		/// <param name="name">The content target node name.</param>
		/// <remarks>
        /// Needs to be overrode if any new element content needs to be stored
        /// into a XML file
		/// </remarks>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "error".
			if (name == null || name.Length < 1) name = "error";
			XmlElement targetNode;
			// A new document is created, with the element as its root, only when none is passed.
			// With a supplied document the element is returned unattached, and the caller must
			// append it.
			if (doc == null) 
			{
				doc = new XmlDocument();
				targetNode = doc.CreateElement(name);
				doc.AppendChild(targetNode);
			}
			else 
			{
				targetNode = doc.CreateElement(name);
			}


			// This path never calls OnAppendAttributes or OnAppendChildNodes, so content added by
			// overrides appears only through WriteTo.
			DomHelper.AddAttribute(targetNode , "code", TypeConvert.ToString(_code));
			DomHelper.AddAttribute(targetNode , "seq-no", TypeConvert.ToString(_seqNo));
			DomHelper.AddAttribute(targetNode , "payment-type", TypeConvert.ToString(_paymentType));
			DomHelper.AddAttribute(targetNode , "amount", TypeConvert.ToString(_amount));
			DomHelper.AddAttribute(targetNode , "excess-disburse", TypeConvert.ToString(_excessDisburse));
			DomHelper.AddAttribute(targetNode , "time", TypeConvert.ToString(_time));

			return targetNode;
		}


		/// <summary>
		/// Read content from a XmlReader instance.
		/// </summary>
		/// <param name="reader">The content reader instance.</param>
		/// <remarks>
		/// This method call following protected virtual methods to allow derived clases
		/// process extral content.
        /// Needs to be overrode if any new element content needs to be loaded
        /// from file
		/// </remarks>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			
			// IsEmptyElement must be read while the reader is still on the element.
			// MoveToNextAttribute leaves it on an attribute, where the flag no longer describes
			// the element.
			bool isEmptyElement = reader.IsEmptyElement;
			string elementName = reader.Name;
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = elementName;
			this.OnBeforeParse(context);

			// read attributes first
			while (reader.MoveToNextAttribute()) 
			{
				switch (reader.Name)
				{
					case "code":
						_code = reader.Value;
						break;
					case "seq-no":
						_seqNo = reader.Value;
						break;
					case "payment-type":
						_paymentType = reader.Value;
						break;
					case "amount":
						_amount = reader.Value;
						break;
					case "excess-disburse":
						_excessDisburse = reader.Value;
						break;
					case "time":
						_time = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}


			if (!isEmptyElement) 
			{
				bool moveOn = false;
				// After a child hook, moveOn skips the next Read. The default hook's Skip already
				// leaves the reader on the node after the child, so reading again would pass over
				// a sibling or the closing tag.
				while (moveOn ||  reader.Read()) 
				{
					moveOn = false;

					if (reader.NodeType == XmlNodeType.EndElement) 
					{
						// The first EndElement at this level is this element's closing tag. The
						// reader is left on it for the caller to move past.
						break;
					} 
					else if (reader.NodeType == XmlNodeType.Element) 
					{
						switch (reader.Name)
						{
							default:
								// An override must leave the reader just past the child, as Skip
								// does, because the loop will not advance it.
								OnReadChildNode(reader, context);
								moveOn = true;
								break;
						}
					}
				}
			}

			this.OnAfterParse(context);
		}

		/// <summary>
		/// Write content to a XmlWriter instance.
		/// </summary>
		/// <param name="writer">The content writer.</param>
		/// <param name="name">The element name for content node.</param>
		/// <remarks>
		/// This method call following protected virtual methods to allow derived clases
		/// override with extral content.
        /// Needs to be overrode if any new element content needs to be stored
        /// into a XML file
		/// </remarks>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "error";
			writer.WriteStartElement(name);


			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code));
			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo));
			XmlWriterHelper.AddAttribute(writer, "payment-type", TypeConvert.ToString(_paymentType));
			XmlWriterHelper.AddAttribute(writer, "amount", TypeConvert.ToString(_amount));
			XmlWriterHelper.AddAttribute(writer, "excess-disburse", TypeConvert.ToString(_excessDisburse));
			XmlWriterHelper.AddAttribute(writer, "time", TypeConvert.ToString(_time));


			// This order fixes the output: built-in attributes, then extra attributes, then child
			// nodes. XmlWriter throws if an attribute is written after child content.
			this.OnAppendAttributes(writer);
			this.OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

        /// <summary>
        /// Produce the string of the xml content.
        /// </summary>
        /// <returns>The string of the xml content.</returns>
        public override string ToString()
        {
            // Settings give one unindented fragment without an XML declaration. Passing a null
            // name makes the root "error".
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, settings);
            this.WriteTo(writer, null);
            writer.Close();

            return builder.ToString();
        } 

		/// <summary>
		/// OnBeforeParse event handler. Processes the information the context provides 
		/// before parse the source data.
		/// </summary>
		/// <param name="context">The context information.</param>
		/// <remarks>Overrides to process more information before parse source.</remarks>
		protected virtual void OnBeforeParse(System.Collections.Hashtable context) {}

		/// <summary>
		/// OnReadAttribute event handler. Processes the information the context 
		/// provides while reading content attributes.
		/// </summary>
		/// <param name="name">The attribute name.</param>
		/// <param name="value">The attribute value.</param>
		/// <param name="context">The context information.</param>
		/// <remarks>Overrides to process more information while reading the source attributes.</remarks>
		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context) {}

		/// <summary>
		/// OnReadChildNode event handler. Processes the information the context 
		/// provides while reading content child nodes.
		/// </summary>
		/// <param name="node">The source child node to be processed.</param>
		/// <param name="context">The context information.</param>
		/// <remarks>Overrides to process more information while reading the source child nodes.</remarks>
		protected virtual void OnReadChildNode(XmlNode node, System.Collections.Hashtable context) {}

		/// <summary>
		/// OnReadChildNode event handler. Processes the information the context 
		/// provides while reading content child nodes.
		/// </summary>
		/// <param name="reader">The source reader.</param>
		/// <param name="context">The context information.</param>
		/// <remarks>Overrides to process more information while reading the source child nodes.</remarks>
		protected virtual void OnReadChildNode(XmlReader reader, System.Collections.Hashtable context) 
		{ reader.Skip(); }

		/// <summary>
		/// OnAfterParse event handler. Processes the information the context provides 
		/// after the target is created.
		/// </summary>
		/// <param name="context">The context information.</param>
		/// <remarks>Overrides to process more information after content created.</remarks>
		protected virtual void OnAfterParse(System.Collections.Hashtable context) {}


		/// <summary>
		/// OnAppendAttributes event handler. Append extral content to the child node before
		/// its the content written to output.
		/// </summary>
		/// <param name="writer">The writer whitch write the content.</param>
		/// <remarks>Overrides to append more attributes while writing the content.</remarks>
		protected virtual void OnAppendAttributes(XmlWriter writer) {}

		/// <summary>
		/// OnAppendChildNodes event handler. Append extral content to the child node before
		/// its the content written to output.
		/// </summary>
		/// <param name="writer">The writer whitch write the content.</param>
		/// <remarks>Overrides to append more child nodes while writing the content.</remarks>
		protected virtual void OnAppendChildNodes(XmlWriter writer) {}
		#endregion
	}
}
