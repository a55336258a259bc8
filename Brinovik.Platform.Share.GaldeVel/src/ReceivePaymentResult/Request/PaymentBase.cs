/*
 * Holds one payment record as four string attributes and converts it to and from XML, either
 * through a DOM node or through a streaming reader and writer. Both read paths fill the known
 * attributes and pass every other attribute and child to overridable hooks, which share one
 * Hashtable per parse seeded with the element name under "_NodeName". Writing uses the element
 * name "payment" unless another name is given.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Kumaraji.Xml.Stxd;

using StxdDomHelper = Kumaraji.Xml.Stxd.DomHelper;
using StxdXmlReaderHelper = Kumaraji.Xml.Stxd.XmlReaderHelper;
using StxdXmlWriterHelper = Kumaraji.Xml.Stxd.XmlWriterHelper;
namespace Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Request
{
	[Serializable]
	public abstract class PaymentBase : IXmlNode
	{
#region private fields
		/// <summary>
		/// Document and parent are only stored; none of the read or write methods in this class use
		/// them.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// Values are kept as raw attribute text, so amount and time are never parsed or checked
		/// here.
		/// </summary>
		private String _seqNo = null;
		private String _amount = null;
		private String _state = null;
		private String _time = null;
#endregion
#region public properties
		public virtual IXmlDocument Document
		{
			get { return this._document; }
			set { this._document = value; }
		}
		
		public virtual IXmlNode Parent
		{
			get { return this._parent; }
			set { this._parent = value; }
		}
		
		public String SeqNo
		{
			get { return this._seqNo; }
			set { this._seqNo = value; }
		}
		
		public String Amount
		{
			get { return this._amount; }
			set { this._amount = value; }
		}
		
		public String State
		{
			get { return this._state; }
			set { this._state = value; }
		}
		
		public String Time
		{
			get { return this._time; }
			set { this._time = value; }
		}
#endregion

#region constructors
		public PaymentBase()
		{
		}
		
		public PaymentBase(IXmlDocument document)
		{
			this._document = document;
		}
		
		public PaymentBase(IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}
#endregion
#region protected virtual methods
		protected virtual void OnBeforeParse(Hashtable context) { }
		
		protected virtual void OnReadAttribute(String name, String value, Hashtable context) { }
		
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }
		
		/// <summary>
		/// The reader overload must leave the reader past the child element, because ReadFrom does
		/// not call Read again after a child is handled; the default Skip does this.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }
		
		protected virtual void OnAfterParse(Hashtable context) { }
		
		protected virtual void OnAppendAttributes(XmlWriter writer) { }
		
		protected virtual void OnAppendChildNodes(XmlWriter writer) { }
#endregion
#region public virtual methods
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}
			// Attributes absent from the node leave their fields unchanged, so parsing into a
			// reused instance keeps its earlier values.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);
			XmlAttribute attrib;
			String name;
			foreach (XmlAttribute tmp in node.Attributes)
			{
				attrib = tmp;
				name = attrib.Name;
				switch (name)
				{
					case "seq-no":
						this._seqNo = attrib.Value;
						break;
					case "amount":
						this._amount = attrib.Value;
						break;
					case "state":
						this._state = attrib.Value;
						break;
					case "time":
						this._time = attrib.Value;
						break;
					default:
						this.OnReadAttribute(attrib.Name, attrib.Value, context);
						break;
				}
			}
			// Every child node, including text and comments, reaches the hook; the reader path
			// passes only elements.
			foreach (XmlNode child in node.ChildNodes)
			{
				this.OnReadChildNode(child, context);
			}
			this.OnAfterParse(context);
		}
		
		public virtual XmlNode ToXmlNode(XmlDocument doc, String name)
		{
			if (name == null || name.Length < 1)
			{
				name = "payment";
			}
			XmlElement node;
			// With no document, a new one is made and the element becomes its root; with a
			// document, the element is created but not attached, so the caller must insert it.
			if (doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild((XmlNode)node);
			}
			else
			{
				node = doc.CreateElement(name);
			}
			// Unlike WriteTo, the subclass attribute and child hooks are not called, so this node
			// carries only the four fixed attributes.
			StxdDomHelper.AddAttribute((XmlNode)node, "seq-no", TypeConvert.ToString(this._seqNo));
			StxdDomHelper.AddAttribute((XmlNode)node, "amount", TypeConvert.ToString(this._amount));
			StxdDomHelper.AddAttribute((XmlNode)node, "state", TypeConvert.ToString(this._state));
			StxdDomHelper.AddAttribute((XmlNode)node, "time", TypeConvert.ToString(this._time));
			return node;
		}
		
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			// Captured before moving to the attributes, since IsEmptyElement and Name describe the
			// current attribute, not the element, once the reader sits on one.
			bool isEmptyElement = reader.IsEmptyElement;
			
			String nodeName = reader.Name;
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			this.OnBeforeParse(context);
			//read the attributes
			if (reader.MoveToFirstAttribute())
			{
				do
				{
					String name = reader.Name;
					switch (name)
					{
						case "seq-no":
							this._seqNo = reader.Value;
							break;
						case "amount":
							this._amount = reader.Value;
							break;
						case "state":
							this._state = reader.Value;
							break;
						case "time":
							this._time = reader.Value;
							break;
						default:
							this.OnReadAttribute(reader.Name, reader.Value, context);
							break;
					}
				}
				while (reader.MoveToNextAttribute());
			}
			if (isEmptyElement)
			{
				this.OnAfterParse(context);
				return;
			}
			bool readed = false;
			// readed skips the Read call when a child hook has already advanced the reader: for
			// <payment><a/><b/></payment>, Read reaches a, Skip lands on b, b is handled without a
			// Read, Skip lands on </payment>, and the loop breaks there, leaving the reader on
			// that end tag.
			while (readed || reader.Read())
			{
				readed = false;
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}
				if (reader.NodeType != XmlNodeType.Element)
				{
					continue;
				}
				this.OnReadChildNode(reader, context);
				//child should read to next position
				readed = true;
			}
			this.OnAfterParse(context);
		}
		
		public virtual void WriteTo(XmlWriter writer, String name)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			if (name == null || name.Length < 1)
			{
				name = "payment";
			}
			// Fixed attributes come first, then subclass attributes, then children, because
			// XmlWriter accepts attributes only before any element content.
			writer.WriteStartElement(name);
			StxdXmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(this._seqNo));
			StxdXmlWriterHelper.AddAttribute(writer, "amount", TypeConvert.ToString(this._amount));
			StxdXmlWriterHelper.AddAttribute(writer, "state", TypeConvert.ToString(this._state));
			StxdXmlWriterHelper.AddAttribute(writer, "time", TypeConvert.ToString(this._time));
			this.OnAppendAttributes(writer);
			this.OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		
		public override String ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			// Closing flushes the writer so the StringBuilder holds the whole element before it is
			// read.
			writer.Close();
			return sb.ToString();
		}
#endregion
	}
}
