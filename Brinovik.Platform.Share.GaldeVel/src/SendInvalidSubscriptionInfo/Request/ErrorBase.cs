/*
 * Reads and writes an error element carrying seven string attributes: code, prod-code, prod-count,
 * seq-no, payment-type, time and cpru. It works through an XmlNode tree, a forward-only XmlReader,
 * DOM creation or an XmlWriter. Recognised attributes are stored as their raw text with no
 * conversion; unknown attributes and every child go to protected virtual hooks that do nothing,
 * except the reader child hook, which skips the child. Parsing runs OnBeforeParse, attributes,
 * children, then OnAfterParse, with a shared Hashtable context holding the element name under
 * "_NodeName". With no Load methods and only IXmlNode implemented, a caller supplies a parsed node
 * or a reader already on the element.
 */
using System;
using System.Xml;
using System.Collections;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendInvalidSubscriptionInfo.Request
{
	[Serializable]	
	public abstract class ErrorBase: IXmlNode
	{
		public virtual IXmlDocument Document
		{
			get
			{
				return this.document;
			}
			set
			{
				this.document = value;
			}
		}

		public virtual IXmlNode Parent
		{
			get
			{
				return this.parent;
			}
			set
			{
				this.parent = value;
			}
		}

		/// <summary>
		/// Each attribute field stays null until parsed or set. Parsing overwrites only the
		/// attributes present in the input, so earlier values survive for any that are missing.
		/// </summary>
		private IXmlDocument document = null;
		private IXmlNode parent = null;
		private string _code = null;
		private string _prodCode = null;
		private string _prodCount = null;
		private string _seqNo = null;
		private string _paymentType = null;
		private string _time = null;
		private string _cpru = null;

		public string Code
		{
			get
			{
				return this._code;
			}
			set
			{
				this._code = value;
			}
		}

		public string ProdCode
		{
			get
			{
				return this._prodCode;
			}
			set
			{
				this._prodCode = value;
			}
		}

		public string ProdCount
		{
			get
			{
				return this._prodCount;
			}
			set
			{
				this._prodCount = value;
			}
		}

		public string SeqNo
		{
			get
			{
				return this._seqNo;
			}
			set
			{
				this._seqNo = value;
			}
		}

		public string PaymentType
		{
			get
			{
				return this._paymentType;
			}
			set
			{
				this._paymentType = value;
			}
		}

		public string Time
		{
			get
			{
				return this._time;
			}
			set
			{
				this._time = value;
			}
		}

		public string Cpru
		{
			get
			{
				return this._cpru;
			}
			set
			{
				this._cpru = value;
			}
		}

		/// <summary>
		/// Unlike the document-level classes, this constructor leaves Document null.
		/// </summary>
		public ErrorBase()
		{
		}

		public ErrorBase(IXmlDocument document)
		{
			this.document = document;
		}

		public ErrorBase(IXmlDocument document, IXmlNode parent)
		{
			this.document = document;
			this.parent = parent;
		}

		#region Xml Node

		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)
				throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			this.OnBeforeParse(context);

			// Expects an element node, since its attributes are iterated.
			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					
					case "code":
						this._code = attr.Value as string;
						break;
					
					case "prod-code":
						this._prodCode = attr.Value as string;
						break;
					
					case "prod-count":
						this._prodCount = attr.Value as string;
						break;
					
					case "seq-no":
						this._seqNo = attr.Value as string;
						break;
					
					case "payment-type":
						this._paymentType = attr.Value as string;
						break;
					
					case "time":
						this._time = attr.Value as string;
						break;
					
					case "cpru":
						this._cpru = attr.Value as string;
						break;
					
					default:
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}

			// No child is recognised, so every child node, including text and whitespace, reaches
			// OnReadChildNode, which ignores it by default.
			foreach(XmlNode child in node.ChildNodes)
			{
				switch(child.Name)
				{
					
					default:
						this.OnReadChildNode(child, context);
						break;
				}
			}
			
			this.OnAfterParse(context);
		}

		/// <summary>
		/// Falls back to the name "error". With a null doc the element becomes the root of a new
		/// document; otherwise the caller must append it.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)
				name = "error";
			
			XmlElement node = null;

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

            // The seven attributes are emitted in the same order as in WriteTo. No hook runs here,
            // so OnAppendAttributes output appears only through WriteTo.
            DomHelper.AddAttribute(node, "code", TypeConvert.ToString(this._code),null);
            DomHelper.AddAttribute(node, "prod-code", TypeConvert.ToString(this._prodCode),null);
            DomHelper.AddAttribute(node, "prod-count", TypeConvert.ToString(this._prodCount),null);
            DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(this._seqNo),null);
            DomHelper.AddAttribute(node, "payment-type", TypeConvert.ToString(this._paymentType),null);
            DomHelper.AddAttribute(node, "time", TypeConvert.ToString(this._time),null);
            DomHelper.AddAttribute(node, "cpru", TypeConvert.ToString(this._cpru),null);

			return node;
		}

		
		#endregion

		#region Xml Reader
		
		/// <summary>
		/// The reader must be on the error start tag. IsEmptyElement and Name are read before
		/// moving onto attributes, where they would describe an attribute instead.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");

			bool isEmpty = reader.IsEmptyElement;

			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;

			this.OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					
					case "code":
						this._code = reader.Value as string;
						break;
					
					case "prod-code":
						this._prodCode = reader.Value as string;
						break;
					
					case "prod-count":
						this._prodCount = reader.Value as string;
						break;
					
					case "seq-no":
						this._seqNo = reader.Value as string;
						break;
					
					case "payment-type":
						this._paymentType = reader.Value as string;
						break;
					
					case "time":
						this._time = reader.Value as string;
						break;
					
					case "cpru":
						this._cpru = reader.Value as string;
						break;
					
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// A self-closing <error .../> has no end tag, so reading on would consume the siblings
			// that follow.
			if(isEmpty)
			{
				this.OnAfterParse(context);
			}
			else
			{
				bool forceReadNext = false;

				// After the default Skip the reader already sits on the next node, so
				// forceReadNext makes the loop inspect it instead of reading past it. The first
				// end tag met is therefore this element's own.
				while(forceReadNext || reader.Read())
				{
					forceReadNext = false;

					if(reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					else if(reader.NodeType == XmlNodeType.Element)
					{						
						switch(reader.Name)
						{
							
							default:
								this.OnReadChildNode(reader, context);
								forceReadNext = true;
								break;
						}
					}
				}

				this.OnAfterParse(context);
			}
		}
		#endregion

		#region Xml Writer

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1)
				name = "error";		

			writer.WriteStartElement(name);
			
            // Fixed attributes come first and must precede any child content, so subclass
            // attributes from OnAppendAttributes follow them.
            XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(this._code), null);
			XmlWriterHelper.AddAttribute(writer, "prod-code", TypeConvert.ToString(this._prodCode), null);
			XmlWriterHelper.AddAttribute(writer, "prod-count", TypeConvert.ToString(this._prodCount), null);
			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(this._seqNo), null);
			XmlWriterHelper.AddAttribute(writer, "payment-type", TypeConvert.ToString(this._paymentType), null);
			XmlWriterHelper.AddAttribute(writer, "time", TypeConvert.ToString(this._time), null);
			XmlWriterHelper.AddAttribute(writer, "cpru", TypeConvert.ToString(this._cpru), null);
			this.OnAppendAttributes(writer);		
			
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		#endregion

		/// <summary>
		/// Output is unindented, with no XML declaration, under the default name "error".
		/// </summary>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);

			this.WriteTo(writer, null);
			writer.Close();

			return sb.ToString();
		}

		#region Extend Functions
		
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
		/// An override must move past the whole child element, because the caller then inspects the
		/// current node without reading. Leaving the reader on the child would make the loop see it
		/// again.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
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
