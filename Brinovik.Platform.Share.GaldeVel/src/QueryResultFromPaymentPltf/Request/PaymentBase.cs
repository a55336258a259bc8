/*
 * Reads and writes a payment element whose only known attribute is seq-no, kept as a string. It
 * can read from a DOM node (FromXmlNode) or a forward-only reader (ReadFrom). Both call
 * OnBeforeParse first, then send each attribute other than seq-no to OnReadAttribute and each
 * child to OnReadChildNode, and finish with OnAfterParse. The hooks share one Hashtable per call,
 * whose "_NodeName" entry holds the element name. ToXmlNode and WriteTo write the element back,
 * named "payment" unless another name is given. Subclasses extend both reading and writing through
 * the protected hooks.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Request
{
	[Serializable]
	public abstract class PaymentBase : IXmlNode
	{
		/// <summary>
		/// Stays null until parsed input carries seq-no or the property is set.
		/// </summary>
		private System.String _seqNo = null;
		public System.String SeqNo
		{
			get { return this._seqNo; }
			set { this._seqNo = value; }
		}

		public PaymentBase()
		{
		}

		/// <summary>
		/// The document and parent links are only stored; nothing in this class reads them back.
		/// </summary>
		public PaymentBase(IXmlDocument document)
		{
			this._document = document;
		}
		public PaymentBase(IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}

		private IXmlDocument _document = null;
		public virtual IXmlDocument Document
		{
			get { return this._document; }
			set { this._document = value; }
		}

		private IXmlNode _parent = null;
		public virtual IXmlNode Parent
		{
			get { return this._parent; }
			set { this._parent = value; }
		}

		public virtual void FromXmlNode(System.Xml.XmlNode node)
		{
			if(node == null) throw new System.ArgumentNullException("node");
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;

			this.OnBeforeParse(context);

			foreach(System.Xml.XmlAttribute xmlAttribute in node.Attributes)
			{
				switch(xmlAttribute.Name)
				{
					case "seq-no":
						this._seqNo = xmlAttribute.Value;
						break;
					default:
						this.OnReadAttribute(xmlAttribute.Name, xmlAttribute.Value, context);
						break;
				}
			}
			
			// Every child node, including text, whitespace and comments, reaches OnReadChildNode
			// here, whereas ReadFrom passes on only element children.
			foreach(System.Xml.XmlNode xmlChildNode in node.ChildNodes)
			{
				switch(xmlChildNode.Name)
				{
					default:
						this.OnReadChildNode(xmlChildNode, context);
						break;
				}
			}

			this.OnAfterParse(context);
		}

		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			// A null or empty name falls back to "payment", so passing "" and passing null give
			// the same element.
			if(name == null || name.Length < 1) name = "payment";
			System.Xml.XmlElement node;
			// With no document, a new one is made and the element becomes its root; with a
			// document, the element is created but left unattached, so the caller must append it.
			if(doc == null)
			{
				doc = new System.Xml.XmlDocument();
				node = doc.CreateElement( name );
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}

			// Only seq-no is written here; the append hooks are not called, so anything a subclass
			// adds through them appears only through WriteTo.
			DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(this._seqNo));
			
			return node;
		}

		public virtual void ReadFrom(System.Xml.XmlReader reader)
		{
			if(reader == null) throw new System.ArgumentNullException("reader");
			// Both values are taken before the attribute loop, because moving onto an attribute
			// changes Name and makes IsEmptyElement return false.
			bool emptyNode = reader.IsEmptyElement;
			string elementName = reader.Name;
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = elementName;

			this.OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "seq-no":
						this._seqNo = reader.Value;
						break;
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			if(emptyNode) // 元素没有子节点
			{
				this.OnAfterParse(context);
				return;
			}

			bool skipped = false;
			// skipped is set after OnReadChildNode, whose default Skip already leaves the reader
			// on the next node, so another Read would pass over a sibling. Overrides must likewise
			// leave the reader past the child.
			while(skipped || reader.Read())
			{
				skipped = false;
				// Each child is consumed whole, so the first end tag met is this element's own;
				// the reader stops on it and the caller's next Read moves past it.
				if(reader.NodeType == System.Xml.XmlNodeType.EndElement)
				{
					break;
				}

				if(reader.NodeType != System.Xml.XmlNodeType.Element)
				{
					continue;
				}

				switch(reader.Name)
				{
					default:
						this.OnReadChildNode(reader, context);
						skipped = true;
						break;
				}
			}

			this.OnAfterParse(context);
		}

		public virtual void WriteTo(System.Xml.XmlWriter writer, string name)
		{
			if(writer == null) throw new System.ArgumentNullException("writer");
			if(name == null || name.Length < 1) name = "payment";

			writer.WriteStartElement(name);

			// The seq-no and hook attributes come before OnAppendChildNodes because an XmlWriter
			// accepts attributes only before element content.
			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(this._seqNo));

			this.OnAppendAttributes(writer);

			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public override string ToString()
		{
			// Writes through WriteTo under the default element name, with no indentation and no
			// XML declaration.
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(buffer, settings);
			this.WriteTo(writer, null);
			writer.Close();
			return buffer.ToString();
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
		/// The reader overload must consume the whole child subtree, which Skip does; the DOM
		/// overload above can do nothing because the DOM loop advances on its own.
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
}
