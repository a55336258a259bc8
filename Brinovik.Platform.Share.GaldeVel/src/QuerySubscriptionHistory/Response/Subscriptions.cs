/*
 * Reads and writes a subscriptions element that holds a list of subscription children. For each
 * matching child, FromXmlNode and ReadFrom build one Subscription, give it this object's document
 * and this object as parent, and append it to the collection in input order. Other attributes and
 * children go to the protected hooks, which share a per-call Hashtable keyed "_NodeName".
 * ToXmlNode and WriteTo write the items back as subscription children under an element named
 * "subscriptions" unless another name is given. The concrete Subscriptions class only forwards its
 * constructors to the base.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Response
{
	[Serializable]
	public abstract class SubscriptionsBase : IXmlNode
	{
		public SubscriptionsBase()
		{
		}

		public SubscriptionsBase(IXmlDocument document)
		{
			this._document = document;
		}
		public SubscriptionsBase(IXmlDocument document, IXmlNode parent)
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

		/// <summary>
		/// The list is created with the object and the property is read-only, so callers can change
		/// its contents but not replace it. Parsing appends to whatever the list already holds: two
		/// reads of input with two items leave four.
		/// </summary>
		private SubscriptionCollection _subscriptions = new SubscriptionCollection();
		public SubscriptionCollection Subscriptions
		{
			get { return this._subscriptions; }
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
					default:
						this.OnReadAttribute(xmlAttribute.Name, xmlAttribute.Value, context);
						break;
				}
			}
			
			foreach(System.Xml.XmlNode xmlChildNode in node.ChildNodes)
			{
				switch(xmlChildNode.Name)
				{
					// Repeated subscription children are all kept, so three such elements give
					// three items in the same order.
					case "subscription":
						Subscription item = new Subscription(this._document, this);
						item.FromXmlNode(xmlChildNode);
						this._subscriptions.Add(item);
						break;
					default:
						this.OnReadChildNode(xmlChildNode, context);
						break;
				}
			}

			this.OnAfterParse(context);
		}

		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1) name = "subscriptions";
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

			// Items are written in collection order, each as a subscription element; the hook
			// methods are not called here, so only this list is written.
			foreach(Subscription item in this._subscriptions)
				node.AppendChild(item.ToXmlNode(doc, "subscription"));
			
			return node;
		}

		public virtual void ReadFrom(System.Xml.XmlReader reader)
		{
			if(reader == null) throw new System.ArgumentNullException("reader");
			// Taken before the attribute loop, since moving onto an attribute changes Name and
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
					// skipped stays false here: the item's ReadFrom stops on its own end tag, or
					// on the element itself when it is empty, so the loop's Read must step past
					// it.
					case "subscription":
						Subscription item = new Subscription(this._document, this);
						item.ReadFrom(reader);
						this._subscriptions.Add(item);
						break;
					default:
						// The default hook calls Skip, which already lands on the next node, so
						// skipped stops the loop from calling Read again.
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
			if(name == null || name.Length < 1) name = "subscriptions";

			writer.WriteStartElement(name);

			// Hook attributes must precede the first item, since an XmlWriter accepts attributes
			// only before child content.
			this.OnAppendAttributes(writer);

			foreach(Subscription item in this._subscriptions)
				item.WriteTo(writer, "subscription");

			// Hook children are written after all subscription items.
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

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

		/// <summary>
		/// Consumes the unknown child and everything inside it.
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
	/// Concrete form of SubscriptionsBase; it adds nothing but constructors that forward to the
	/// base.
	/// </summary>
	[Serializable]
	public class Subscriptions : SubscriptionsBase
	{
		public Subscriptions()
		{
		}

		public Subscriptions(IXmlDocument document) : base(document)
		{
		}
		public Subscriptions(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
