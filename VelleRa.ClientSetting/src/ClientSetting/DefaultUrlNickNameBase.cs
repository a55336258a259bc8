using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.IO;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
	/// <summary>
	/// AUTO GENERATED CODE. DON'T EDIT BY HAND. 
	/// DEFAULT URL NICK NAMEのリスト
	/// </summary>
	[Serializable()]
	public abstract class DefaultUrlNickNameBase : IXmlNode
	{
		/// <summary>
		/// Base for a default-url-nick-name element. It has no attributes of its own, and each
		/// default-nick-name-item child becomes a DefaultNickNameItem.
		/// </summary>
		private IXmlDocument _document;
		/// <summary>Document of a node</summary>
		public virtual IXmlDocument Document { get { return this._document; } set { this._document = value; } }


		private IXmlNode _parent;
		/// <summary>Parent node. This can be null</summary>
		public virtual IXmlNode Parent { get { return this._parent; } set { this._parent = value; } }



		/// <summary>
		/// Created once and exposed read-only. Parsing only appends, so reading twice into one
		/// instance repeats the items.
		/// </summary>
		private DefaultNickNameItemCollection _defaultNickNameItems = new DefaultNickNameItemCollection();
		/// <summary>The list of the default-nick-name-items</summary>
		public DefaultNickNameItemCollection DefaultNickNameItems { get { return this._defaultNickNameItems; } }



		/// <summary>
		/// Empty constructor. This is used when parsing xml nodes.
		/// </summary>
		public DefaultUrlNickNameBase() { }

		/// <summary>
		/// xml nodeから読み込む
		/// </summary>
		public DefaultUrlNickNameBase(IXmlDocument document)
		{
			this._document = document;
		}

		/// <summary>
		/// xml nodeから読み込む
		/// </summary>
		public DefaultUrlNickNameBase(IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}




		/// <summary>
		/// Reads members from stxd xml node.
		/// </summary>
		/// <param name="node">xml node to read</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) { throw new ArgumentNullException("node"); }

			// Event
			Hashtable context = new Hashtable();
			// Stored before OnBeforeParse so that every hook can read the element name from
			// context under "_NodeName".
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);

			// Attributes
			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
					// No attribute is required; every one is handed to the hook.
					default:
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}


			// Child Nodes
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string nodeName = childNode.Name;
				switch (nodeName)
				{
					case "default-nick-name-item":
						{
							// Each item shares this document and takes this object as its parent.
							DefaultNickNameItem childObject = new DefaultNickNameItem(this._document, this);
							childObject.FromXmlNode(childNode);
							this._defaultNickNameItems.Add(childObject);
						}
						break;
					default:
						// Any other child, including text and comment nodes, goes to the hook,
						// which ignores it by default.
						this.OnReadChildNode(childNode, context);
						break;
				}
			}

			// Event
			this.OnAfterParse(context);
		}


		/// <summary>
		/// Create Xml node from this instance.
		/// </summary>
		/// <returns>Xml Node</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1) { name = "default-url-nick-name"; }

			XmlElement node;
			// Without a document, a new one is created and used for the items as well, so they can
			// be appended to this element. With a supplied document the element is returned
			// unattached.
			if (doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}

			foreach (DefaultNickNameItem item in this._defaultNickNameItems)
			{
				node.AppendChild(item.ToXmlNode(doc, "default-nick-name-item"));
			}

			return node;
		}


		/// <summary>
		/// Reads members from stxd xml reader.
		/// </summary>
		/// <param name="reader">xml reader to read</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) { throw new ArgumentNullException("reader"); }

			// Captured before MoveToNextAttribute, after which IsEmptyElement and Name describe
			// the current attribute instead.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;

			// Event
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			this.OnBeforeParse(context);

			// Attributes
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}


			// Skip when empty element
			if (isEmpty)
			{
				// An empty element has no end tag or children, so parsing ends here.
				this.OnAfterParse(context);
				return;
			}


			// Child nodes
			bool doesntRead = false;
			// Skip in the default hook already moves to the next node, so doesntRead prevents an
			// extra Read that would pass over a sibling.
			while (doesntRead || reader.Read())
			{
				doesntRead = false;

				// Children are consumed whole, so this end tag is the element's own and the reader
				// is left on it.
				if (reader.NodeType == XmlNodeType.EndElement) { break; }

				if (reader.NodeType == XmlNodeType.Element)
				{
					string childNodeName = reader.Name;
					switch (childNodeName)
					{
						case "default-nick-name-item":
							{
								// doesntRead stays false for items, so Read runs after the item's
								// ReadFrom returns.
								DefaultNickNameItem childObject = new DefaultNickNameItem(this._document, this);
								childObject.ReadFrom(reader);
								this._defaultNickNameItems.Add(childObject);
							}
							break;
						default:
							this.OnReadChildNode(reader, context);
							doesntRead = true;
							break;
					}
				}
			}

			// Event
			this.OnAfterParse(context);
		}

		/// <summary>
		/// Write members to stxd xml node.
		/// </summary>
		/// <param name="writer">xml node to write</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) { throw new ArgumentNullException("writer"); }
			if (name == null || name.Length < 1) { name = "default-url-nick-name"; }

			writer.WriteStartElement(name);
			// Hook attributes must be written before the first item.
			this.OnAppendAttributes(writer);

			// Items are written in list order, each as default-nick-name-item.
			foreach (DefaultNickNameItem item in this._defaultNickNameItems)
			{
				item.WriteTo(writer, "default-nick-name-item");
			}

			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}


		/// <summary>
		/// Returns Stxd string.
		/// </summary>
		/// <returns>Stxd string</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder buff = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(buff, settings);
			this.WriteTo(writer, null);
			writer.Close();
			return buff.ToString();
		}


		/// <summary>
		/// Sets default values.
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// Parses node.
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		/// <summary>
		/// Parses a child node.
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// Parses a child node.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			reader.Skip();
		}

		/// <summary>
		/// Check status.
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		/// <summary>
		/// Appends attributes.
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// Appends child nodes.
		/// </summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}
	}
}
