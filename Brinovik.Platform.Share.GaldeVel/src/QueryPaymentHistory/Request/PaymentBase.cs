/*
 * Models a payment-history query element that carries a start-time and an end-time attribute, both
 * kept as plain strings. Both times can be read from a DOM node or a streaming reader, and written
 * to a DOM element or a streaming writer. Any other attribute or child is routed to overridable
 * hooks that receive a per-parse Hashtable context. The XmlNodeName classes supply the element
 * names as constants.
 */
using System;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Request
{
	/// <summary>
	/// Element names as constants. Payment matches the default name that PaymentBase writes, while
	/// Request is not used in this file.
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		public const string Request = "request";
		public const string Payment = "payment";
	}

	/// <summary>
	/// Adds nothing of its own, and the constants are reached through it by inheritance, as in
	/// XmlNodeName.Payment.
	/// </summary>
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
		public XmlNodeName()
		{
		}
	}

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
		/// Held as the raw attribute text. No time format is parsed or checked on read or write.
		/// </summary>
		private string _startTime = null;
		/// <summary>
		/// required.
		/// </summary>
		public string StartTime
		{
			get
			{
				return this._startTime;
			}
			set
			{
				this._startTime = value;
			}
		}
		private string _endTime = null;
		/// <summary>
		/// required.
		/// </summary>
		public string EndTime
		{
			get
			{
				return this._endTime;
			}
			set
			{
				this._endTime = value;
			}
		}

		/// <summary>
		/// Leaves Document and Parent null. The other constructors take them from the caller,
		/// usually the enclosing request.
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

			foreach (System.Xml.XmlAttribute attribute in node.Attributes)
			{
				switch (attribute.Name)
				{
				// Names match exactly and case-sensitively. Any other attribute, such as
				// "StartTime", goes to OnReadAttribute instead.
				case "start-time":
					this._startTime = attribute.Value;
					break;
				case "end-time":
					this._endTime = attribute.Value;
					break;
				default:
					this.OnReadAttribute(attribute.Name, attribute.Value, context);
					break;
				}
			}

			// Every child node, including text, goes to the hook, which by default ignores it.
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
			// AddAttribute is called for start-time and then end-time on every call. Hook output
			// is not added on this DOM path.
			Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "start-time", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._startTime));
			Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "end-time", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._endTime));
			return node;
		}

		public virtual void ReadFrom(System.Xml.XmlReader reader)
		{
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// Read before MoveToNextAttribute, which moves the reader off the element node.
			bool isEmptyElement = reader.IsEmptyElement;
			string name = reader.Name;
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = name;
			this.OnBeforeParse(context);

			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
				case "start-time":
					this._startTime = reader.Value;
					break;
				case "end-time":
					this._endTime = reader.Value;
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
				// A child element is skipped by the default hook, and the flag then reuses the
				// node the reader already stands on instead of reading past it.
				bool passReadNext = false;
				while (passReadNext || reader.Read())
				{
					passReadNext = false;
					if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
						break;
					
					if (reader.NodeType != System.Xml.XmlNodeType.Element)
						continue;
					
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
			// The two known attributes follow the start tag directly, so they precede any
			// attribute the hook adds.
			Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "start-time", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._startTime));
			Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "end-time", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._endTime));

			this.OnAppendAttributes(writer);
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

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
}
