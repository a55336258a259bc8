/*
 * Maps an element's seq-no, amount and excess-disburse attributes to and from XML, as an abstract
 * base for payment entries. All three values are kept as raw strings, with no parsing or checking
 * of the amount. Parsing runs through FromXmlNode for DOM nodes or ReadFrom for an XmlReader. Both
 * call OnBeforeParse, then the known attributes or OnReadAttribute for the rest, then
 * OnReadChildNode per child, then OnAfterParse, with one Hashtable context for each call. WriteTo
 * writes the three attributes, then the subclass hooks for extra attributes and children. ToString
 * renders that output as a string.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Request
{
	[Serializable]
	public abstract class PaymentBase : IXmlNode
	{
		#region private members
		
		/// <summary>
		/// Exposed through Document and Parent only; the XML methods here never consult them.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _seqNo = null;
		private string _amount = null;
		private string _excessDisburse = null;
		#endregion
		
		#region ctor & dtor
		
		public PaymentBase()
		{
		}
		 
		public PaymentBase(IXmlDocument document)
		{
			_document = document;
		}
		 
		public PaymentBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		 
		#endregion

		#region public properties
		
		/// <summary>
		/// document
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
		/// parent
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
		/// seq-no
		/// </summary>
		public string SeqNo
		{
			get
			{ 
				return _seqNo;
			}

			set
			{ 
				_seqNo = value;
			}
		}


		/// <summary>
		/// amount
		/// </summary>
		public string Amount
		{
			get
			{ 
				return _amount;
			}

			set
			{ 
				_amount = value;
			}
		}


		/// <summary>
		/// excess-disburse
		/// </summary>
		public string ExcessDisburse
		{
			get
			{ 
				return _excessDisburse;
			}

			set
			{ 
				_excessDisburse = value;
			}
		}


		#endregion

		#region IXmlNode Members

		public virtual void FromXmlNode(XmlNode node)
		{
			
			if(node == null)
				throw new ArgumentNullException("node");

				
			// The context lives for this one parse only. It starts with the element name under
			// "_NodeName", and any hook may add keys that OnAfterParse can read.
			Hashtable context = new Hashtable();

			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			
			// Attribute names match exactly and are case-sensitive, so "Amount" would go to
			// OnReadAttribute. For seq-no="1" amount="9.50" other="x", only other reaches the
			// hook.
			foreach(XmlAttribute attr in node.Attributes)
			{
				
				switch (attr.Name)
				{
					case "seq-no":
						
						// _seqNo
						_seqNo = attr.Value;
						break;
						
					case "amount":
						
						// _amount
						_amount = attr.Value;
						break;
						
					case "excess-disburse":
						
						// _excessDisburse
						_excessDisburse = attr.Value;
						break;
						
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
				
			}
			
			// Passes all child node kinds, including whitespace, text and comments, to the DOM
			// overload of the hook.
			foreach(XmlNode child in node.ChildNodes)
			{  
			
				string nodeName = child.Name;

				
				OnReadChildNode(child, context);
			}
			
			OnAfterParse(context);
			
		}


		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			
			if(name == null || name.Length < 1)
				name = "payment";
				
			XmlElement node;
				
			// A null doc gets a fresh document whose root is the new element. Otherwise the
			// element is returned detached from the given document and must be appended by the
			// caller.
			if(doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
				
			}
			else
			{
				node = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(_seqNo), null);
			DomHelper.AddAttribute(node, "amount", TypeConvert.ToString(_amount), null);
			DomHelper.AddAttribute(node, "excess-disburse", TypeConvert.ToString(_excessDisburse), null);
			return node;
		}



		public virtual void ReadFrom(XmlReader reader)
		{
			
			if (reader == null)
				throw new ArgumentNullException("reader");
			
			// Both the emptiness flag and the name must be read while the reader is still on the
			// element, since moving onto attributes changes what they report.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			
			Hashtable context = new Hashtable();
			
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);
			
			while(reader.MoveToNextAttribute())
			{
			
				switch (reader.Name)
				{
					case "seq-no":
						
						// _seqNo
						_seqNo = reader.Value;
						break;
						
					case "amount":
						
						// _amount
						_amount = reader.Value;
						break;
						
					case "excess-disburse":
						
						// _excessDisburse
						_excessDisburse = reader.Value;
						break;
						
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
				
			}
			
			// An empty element has no children or end tag to read.
			if(!isEmpty)
			{
				bool bIsLoop = false;
				
				// The hook has already moved the reader past its child, so the next iteration
				// examines the current node without another Read. Stops at the first EndElement,
				// the closing tag of this element, and leaves the reader on it.
				while(bIsLoop || reader.Read())
				{
					bIsLoop = false;
					
					if(reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					// Text, whitespace and comments between children are not handed to the hook
					// here.
					if(reader.NodeType != XmlNodeType.Element)
					{
						continue;
					}
					
					string childNodeName = reader.Name;

					
					
					OnReadChildNode(reader, context);
					bIsLoop = true;

				}

			}
			OnAfterParse(context);
		}


		public virtual void WriteTo(XmlWriter writer, string name)
		{
			
			if(writer == null)
				throw new ArgumentNullException("writer");
				
			// An empty or null name falls back to "payment", the same default ToXmlNode uses.
			if(name == null || name.Length < 1)
				name = "payment";
				
			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo), null);
			XmlWriterHelper.AddAttribute(writer, "amount", TypeConvert.ToString(_amount), null);
			XmlWriterHelper.AddAttribute(writer, "excess-disburse", TypeConvert.ToString(_excessDisburse), null);

			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder   sb = new StringBuilder();
			XmlWriter       xtw = XmlWriter.Create(sb, settings);
			// Written without indentation or an XML declaration. Closing the writer before reading
			// sb makes sure all output has been flushed into it.
			WriteTo(xtw, null);
			xtw.Close();
			return sb.ToString();
		}

		#endregion

		#region Extensible methods

		/// <summary>
		/// 开始解析节点前的处理
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{ 
		}

		
		/// <summary>
		/// 处理未知属性
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{ 
		}
		 
		
		/// <summary>
		/// 处理未知节点(Dom)
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{ 
		}

		
		/// <summary>
		/// 处理未知节点(Xtr)
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{ 
			// Moves the reader past the whole child element so ReadFrom's loop can continue. An
			// override that leaves the reader on the child would make the loop handle it again.
			reader.Skip();
		}
		 
		/// <summary>
		/// 解析结束的处理
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}
		 

		
		/// <summary>
		/// 生成额外的属性
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{ 
		}

		
		/// <summary>
		/// 生成额外的子节点
		/// </summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{ 
		}
		#endregion		
}

}
