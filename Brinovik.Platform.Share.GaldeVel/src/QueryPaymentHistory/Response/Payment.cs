/*
 * Models one payment record in a payment-history response. Each record has seven attributes
 * (seq-no, time, amount, type, state, coop-pltf-domain and coop-pltf-name), and all are held as
 * strings exactly as read. The record can be loaded from a DOM node or a streaming reader and
 * written to a DOM element or a streaming writer. Both read paths match these names and hand any
 * other attribute or child to overridable hooks, passing a Hashtable context created per parse.
 * Payment is the concrete type, and PaymentBase does all the work.
 */
using System;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Response
{
	/// <summary>
	/// Known attributes map one-to-one onto private string fields. Anything else reaches a subclass
	/// only through the On... hooks.
	/// </summary>
	[Serializable]
	public abstract class PaymentBase : Kumaraji.Xml.Stxd.IXmlNode
	{
		private Kumaraji.Xml.Stxd.IXmlDocument _document = null;
		/// <summary>
		/// Document to which this node belongs.
		/// </summary>
		public virtual Kumaraji.Xml.Stxd.IXmlDocument Document
		{
			get
			{
				return this._document;
			}
			set
			{
				this._document = value;
			}
		}
		private Kumaraji.Xml.Stxd.IXmlNode _parent = null;
		/// <summary>
		/// Parent node.
		/// </summary>
		public virtual Kumaraji.Xml.Stxd.IXmlNode Parent
		{
			get
			{
				return this._parent;
			}
			set
			{
				this._parent = value;
			}
		}
		
		/// <summary>
		/// Like every field here, it stays a string: amount and time are not converted, so
		/// formatting and validation are left to the caller.
		/// </summary>
		private string _seqNo = null;
		/// <summary>
		/// required.
		/// </summary>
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
		private string _time = null;
		/// <summary>
		/// required.
		/// </summary>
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
		private string _amount = null;
		/// <summary>
		/// required.
		/// </summary>
		public string Amount
		{
			get
			{
				return this._amount;
			}
			set
			{
				this._amount = value;
			}
		}
		private string _type = null;
		/// <summary>
		/// required.
		/// </summary>
		public string Type
		{
			get
			{
				return this._type;
			}
			set
			{
				this._type = value;
			}
		}
		private string _state = null;
		/// <summary>
		/// required.
		/// </summary>
		public string State
		{
			get
			{
				return this._state;
			}
			set
			{
				this._state = value;
			}
		}
		/// <summary>
		/// The two coop-pltf values are marked optional, while the other five are marked required.
		/// Neither read path enforces either mark.
		/// </summary>
		private string _coopPltfDomain = null;
		/// <summary>
		/// optional.
		/// </summary>
		public string CoopPltfDomain
		{
			get
			{
				return this._coopPltfDomain;
			}
			set
			{
				this._coopPltfDomain = value;
			}
		}
		private string _coopPltfName = null;
		/// <summary>
		/// optional.
		/// </summary>
		public string CoopPltfName
		{
			get
			{
				return this._coopPltfName;
			}
			set
			{
				this._coopPltfName = value;
			}
		}

		/// <summary>
		/// Document and Parent stay null until they are assigned.
		/// </summary>
		public PaymentBase()
		{
		}
		public PaymentBase(Kumaraji.Xml.Stxd.IXmlDocument document)
		{
			this._document = document;
		}
		public PaymentBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}

		public virtual void FromXmlNode(System.Xml.XmlNode node)
		{
			if (node == null)
				throw new System.ArgumentNullException("node");

			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);

			// Example: <payment seq-no="7" amount="12.50" extra="y"/> sets SeqNo to "7" and Amount
			// to "12.50" and passes ("extra", "y") to OnReadAttribute. Fields whose attributes are
			// absent keep their previous values.
			foreach (System.Xml.XmlAttribute attribute in node.Attributes)
			{
				switch (attribute.Name)
				{
				case "seq-no":
					this._seqNo = attribute.Value;
					break;
				case "time":
					this._time = attribute.Value;
					break;
				case "amount":
					this._amount = attribute.Value;
					break;
				case "type":
					this._type = attribute.Value;
					break;
				case "state":
					this._state = attribute.Value;
					break;
				case "coop-pltf-domain":
					this._coopPltfDomain = attribute.Value;
					break;
				case "coop-pltf-name":
					this._coopPltfName = attribute.Value;
					break;
				default:
					this.OnReadAttribute(attribute.Name, attribute.Value, context);
					break;
				}
			}

			// Children carry no known data, so each child node, text included, goes to the node
			// hook, which ignores it by default.
			foreach (System.Xml.XmlNode childNode in node.ChildNodes)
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

		/// <summary>
		/// Builds the element with all seven attributes but never calls the hooks, so hook output
		/// shows up only through WriteTo. A null or empty name becomes "payment".
		/// </summary>
		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "payment";

			System.Xml.XmlElement node;
			if (doc == null)
			{
				doc = new System.Xml.XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}
			// Attributes are added in a fixed order, from seq-no to coop-pltf-name, matching the
			// order used by WriteTo.
			Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "seq-no", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._seqNo));
			Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "time", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._time));
			Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "amount", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._amount));
			Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "type", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._type));
			Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "state", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._state));
			Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "coop-pltf-domain", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._coopPltfDomain));
			Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "coop-pltf-name", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._coopPltfName));
			return node;
		}

		public virtual void ReadFrom(System.Xml.XmlReader reader)
		{
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// Saved before the attribute loop, because on an attribute node the reader no longer
			// reports the element's emptiness.
			bool isEmptyElement = reader.IsEmptyElement;
			string name = reader.Name;
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = name;
			this.OnBeforeParse(context);

			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
				case "seq-no":
					this._seqNo = reader.Value;
					break;
				case "time":
					this._time = reader.Value;
					break;
				case "amount":
					this._amount = reader.Value;
					break;
				case "type":
					this._type = reader.Value;
					break;
				case "state":
					this._state = reader.Value;
					break;
				case "coop-pltf-domain":
					this._coopPltfDomain = reader.Value;
					break;
				case "coop-pltf-name":
					this._coopPltfName = reader.Value;
					break;
				default:
					this.OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}

			if (isEmptyElement)
			{
				this.OnAfterParse(context);
			} else {
				// The loop ends on the first end element, which is this record's closing tag
				// because each child is consumed whole by the hook. The flag spares a Read after a
				// Skip that has already advanced the reader.
				bool passReadNext = false;
				while (passReadNext || reader.Read())
				{
					passReadNext = false;
					if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
						break;
					
					if (reader.NodeType != System.Xml.XmlNodeType.Element)
						continue;
					
					// No child element names are known here, so every child element goes to the
					// reader-based hook.
					switch (reader.Name)
					{
					default:
						this.OnReadChildNode(reader, context);
						passReadNext = true;
						break;
					}
				}
				this.OnAfterParse(context);
			}
		}

		public virtual void WriteTo(System.Xml.XmlWriter writer, string name)
		{
			if (writer == null)
				throw new System.ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "payment";
			
			writer.WriteStartElement(name);
			// The seven known attributes are written right after the start tag, ahead of anything
			// OnAppendAttributes adds.
			Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "seq-no", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._seqNo));
			Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "time", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._time));
			Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "amount", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._amount));
			Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "type", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._type));
			Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "state", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._state));
			Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "coop-pltf-domain", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._coopPltfDomain));
			Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "coop-pltf-name", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._coopPltfName));

			// Hook attributes go before hook children, because attributes cannot follow content on
			// an XmlWriter.
			this.OnAppendAttributes(writer);
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Returns the bare element markup, unindented and without an XML declaration, with the
		/// name defaulting to "payment".
		/// </summary>
		public override string ToString()
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;; 
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}

		protected virtual void OnBeforeParse(System.Collections.Hashtable context)
		{
		}

		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context)
		{
		}

		protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context)
		{
		}

		/// <summary>
		/// By default an unknown child and its subtree are skipped. An override must leave the
		/// reader on the following node, because ReadFrom will not call Read after it.
		/// </summary>
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context)
		{
			reader.Skip();
		}

		protected virtual void OnAfterParse(System.Collections.Hashtable context)
		{
		}

		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer)
		{
		}

		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer)
		{
		}
	}
	
	/// <summary>
	/// Concrete payment record, whose constructors just forward to PaymentBase.
	/// </summary>
	[Serializable]
	public class Payment : PaymentBase
	{
		public Payment()
		{
		}
		public Payment(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document)
		{
		}
		public Payment(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent)
		{
		}
	}
}
