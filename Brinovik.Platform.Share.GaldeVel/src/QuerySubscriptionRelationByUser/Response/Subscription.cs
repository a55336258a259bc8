/*
 * Reads and writes a subscription element with a single expired-time attribute, kept as unparsed
 * text. FromXmlNode and ReadFrom store that attribute and send every other attribute and child to
 * the protected hooks, along with a per-call Hashtable holding "_NodeName". By default the hooks
 * discard the children. ToXmlNode and WriteTo write the element back under the name "subscription"
 * unless another name is given. ResultBase in the same namespace builds its Subscription through
 * these methods.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionRelationByUser.Response
{
	[Serializable]
	public abstract class SubscriptionBase : IXmlNode
	{
		/// <summary>
		/// Holds the raw attribute text with no date parsing, so any format passes through
		/// unchanged, and it stays null if the attribute is missing.
		/// </summary>
		private System.String _expiredTime = null;
		public System.String ExpiredTime
		{
			get { return this._expiredTime; }
			set { this._expiredTime = value; }
		}

		public SubscriptionBase()
		{
		}

		public SubscriptionBase(IXmlDocument document)
		{
			this._document = document;
		}
		/// <summary>
		/// ResultBase calls this overload with its own document and itself as parent.
		/// </summary>
		public SubscriptionBase(IXmlDocument document, IXmlNode parent)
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
					case "expired-time":
						this._expiredTime = xmlAttribute.Value;
						break;
					default:
						this.OnReadAttribute(xmlAttribute.Name, xmlAttribute.Value, context);
						break;
				}
			}
			
			// Every child node, text and whitespace included, goes to OnReadChildNode, which by
			// default ignores it.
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
			// A null or empty name falls back to "subscription".
			if(name == null || name.Length < 1) name = "subscription";
			System.Xml.XmlElement node;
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

			// Only expired-time is written; the append hooks are not called here, so WriteTo is
			// the only way their output appears.
			DomHelper.AddAttribute(node, "expired-time", TypeConvert.ToString(this._expiredTime));
			
			return node;
		}

		public virtual void ReadFrom(System.Xml.XmlReader reader)
		{
			if(reader == null) throw new System.ArgumentNullException("reader");
			// Taken before the attribute loop, because moving onto an attribute changes Name and
			// makes IsEmptyElement false.
			bool emptyNode = reader.IsEmptyElement;
			string elementName = reader.Name;
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = elementName;

			this.OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "expired-time":
						this._expiredTime = reader.Value;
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

			// After the hook's Skip, the reader already sits on the next node, so skipped prevents
			// a Read that would lose a sibling. The loop ends on this element's own end tag.
			bool skipped = false;
			while(skipped || reader.Read())
			{
				skipped = false;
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
						// Every child element is unknown here, so each passes through the hook,
						// whose default discards it.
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
			if(name == null || name.Length < 1) name = "subscription";

			writer.WriteStartElement(name);

			// expired-time and any hook attributes precede OnAppendChildNodes, since an XmlWriter
			// accepts attributes only before content.
			XmlWriterHelper.AddAttribute(writer, "expired-time", TypeConvert.ToString(this._expiredTime));

			this.OnAppendAttributes(writer);

			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes through WriteTo as a single "subscription" element, with no indentation and no
		/// declaration.
		/// </summary>
		public override string ToString()
		{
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

		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context)
		{
			// Consumes the child together with its whole subtree.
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
	/// Concrete form of SubscriptionBase with forwarding constructors only; ResultBase creates this
	/// type when it reads a subscription child.
	/// </summary>
	[Serializable]
	public class Subscription : SubscriptionBase
	{
		public Subscription()
		{
		}

		public Subscription(IXmlDocument document) : base(document)
		{
		}
		public Subscription(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
