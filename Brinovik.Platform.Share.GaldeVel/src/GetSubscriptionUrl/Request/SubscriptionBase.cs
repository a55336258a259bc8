/*
 * Maps a subscription XML element to five string fields and back, by two parallel routes:
 * FromXmlNode and ToXmlNode work on a loaded DOM, while ReadFrom and WriteTo stream through
 * XmlReader and XmlWriter. Each read creates a fresh Hashtable context holding the element name
 * and calls OnBeforeParse. It then copies the known attributes into fields and hands every other
 * attribute and every child to the protected hooks, finishing with OnAfterParse. Subclasses extend
 * the format by overriding those hooks, and ToString serialises through WriteTo.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Request
{
	using System;
	using System.Text;
	using System.Collections;
	using Kumaraji.Xml.Stxd;
	using System.Xml;

	/// <summary>
	/// Fields keep the raw attribute text with no parsing or checks, so ProdCount stays a string
	/// such as "3", and an attribute missing from the input leaves its field as it was before the
	/// read.
	/// </summary>
	[Serializable]
	public abstract class SubscriptionBase: IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _paymentType = null;
		private string _seqNo = null;
		private string _prodCode = null;
		private string _prodCount = null;
		private string _cpru = null;
		
		/// <summary>
		/// The parameterless constructor leaves Document and Parent null; the other two let a
		/// creating object record the document and itself as parent.
		/// </summary>
		public SubscriptionBase()
		{
		}
		
		public SubscriptionBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public SubscriptionBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#region IXmlObject 成員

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
		
		public string PaymentType 
		{ 
			get { return _paymentType; } 
			set { _paymentType = value; } 
		}
		
		public string SeqNo 
		{ 
			get { return _seqNo; } 
			set { _seqNo = value; } 
		}
		
		public string ProdCode 
		{ 
			get { return _prodCode; } 
			set { _prodCode = value; } 
		}
		
		public string ProdCount 
		{ 
			get { return _prodCount; } 
			set { _prodCount = value; } 
		}
		
		public string Cpru 
		{ 
			get { return _cpru; } 
			set { _cpru = value; } 
		}
		

		/// <summary>
		/// Attributes are handled before children, so OnReadAttribute has seen every unknown
		/// attribute before OnReadChildNode sees the first child. Because the child switch has only
		/// a default branch, every child node, including text, whitespace and comments, goes to the
		/// hook.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null) throw(new ArgumentNullException("node"));
			
			// The context lives only for this call and is the same instance at every hook, so
			// subclasses can pass values between hooks; _NodeName tells them which element name is
			// being parsed, which may be a caller-chosen name rather than subscription.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					case "payment-type": _paymentType = attr.Value; break;
					case "seq-no": _seqNo = attr.Value; break;
					case "prod-code": _prodCode = attr.Value; break;
					case "prod-count": _prodCount = attr.Value; break;
					case "cpru": _cpru = attr.Value; break;
					default: OnReadAttribute(attr.Name, attr.Value, context); break;
				}
			}

			foreach(XmlNode subNode in node.ChildNodes)
			{
				switch(subNode.Name)
				{
					default: OnReadChildNode(subNode, context); break;
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// When doc is null, a new document is made and the element becomes its root; when doc is
		/// given, the element is created in it but left unattached, so the caller must append it.
		/// OnAppendAttributes and OnAppendChildNodes are not called here, so anything a subclass
		/// adds appears only in WriteTo output.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1) name = "subscription";

			XmlElement el;
			
			if(doc == null)
			{
				doc = new XmlDocument();
				el = doc.CreateElement(name);
				doc.AppendChild(el);
			} 
			else 
			{
				el = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(el, "payment-type", TypeConvert.ToString(_paymentType), null);
			
			DomHelper.AddAttribute(el, "seq-no", TypeConvert.ToString(_seqNo), null);
			
			DomHelper.AddAttribute(el, "prod-code", TypeConvert.ToString(_prodCode), null);
			
			DomHelper.AddAttribute(el, "prod-count", TypeConvert.ToString(_prodCount), null);
			
			DomHelper.AddAttribute(el, "cpru", TypeConvert.ToString(_cpru), null);
			
			return el;
		}

		/// <summary>
		/// Expects the reader to be positioned on the element's start tag.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null) throw(new ArgumentNullException("reader"));

			// Both values must be taken before moving onto attributes, because on an attribute the
			// reader's Name is the attribute's name and IsEmptyElement is false.
			bool isLeaf = reader.IsEmptyElement;
			string rootName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = rootName;
			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "payment-type": _paymentType = reader.Value; break;
					case "seq-no": _seqNo = reader.Value; break;
					case "prod-code": _prodCode = reader.Value; break;
					case "prod-count": _prodCount = reader.Value; break;
					case "cpru": _cpru = reader.Value; break;
					default: OnReadAttribute(reader.Name, reader.Value, context); break;
				}
			}
			// A self-closing element has no content and no end tag, so reading on would consume
			// the nodes that follow it in the parent.
			if(isLeaf)
			{
				OnAfterParse(context);
				return;
			}
			// skipRead is set after a hook consumes a child, because the default hook's Skip
			// already leaves the reader on the node after that child, and another Read would step
			// over that node.
			bool skipRead = false;
			while(skipRead || reader.Read())
			{
				skipRead = false;
				// Children are consumed whole, so the first EndElement reached is this element's
				// own end tag, and the loop stops with the reader on it.
				if(reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				};
				
				if(reader.NodeType != XmlNodeType.Element) continue;

				switch(reader.Name)
				{
					default: OnReadChildNode(reader, context); skipRead = true; break;
				}
			}

			OnAfterParse(context);
		}

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw(new ArgumentNullException("writer"));

			if(name == null || name.Length < 1) name = "subscription";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "payment-type", TypeConvert.ToString(_paymentType), null);

			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo), null);

			XmlWriterHelper.AddAttribute(writer, "prod-code", TypeConvert.ToString(_prodCode), null);

			XmlWriterHelper.AddAttribute(writer, "prod-count", TypeConvert.ToString(_prodCount), null);

			XmlWriterHelper.AddAttribute(writer, "cpru", TypeConvert.ToString(_cpru), null);

			OnAppendAttributes(writer);

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes with the default element name and no indentation or XML declaration; Close
		/// flushes the writer so the StringBuilder holds the full text.
		/// </summary>
		public override string ToString() 
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			
			StringBuilder sb = new StringBuilder();
			XmlWriter xmlWriter = XmlWriter.Create(sb, settings);
			WriteTo(xmlWriter, null);
			xmlWriter.Close();

			return sb.ToString();
		}


		#endregion
		
		#region 擴充點
		
		/// <summary>
		/// Empty hooks for subclasses; the parse hooks receive the per-call context described
		/// above.
		/// </summary>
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
		/// Skip moves past the child and its whole subtree; an override that reads the child must
		/// also leave the reader on the node after it, since ReadFrom will not call Read first.
		/// </summary>
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, Hashtable context)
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
