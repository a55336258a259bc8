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
	/// クライアント設定に使用
	/// </summary>
	[Serializable()]
	public abstract class PasswordQuestionBase : IXmlNode
	{
		/// <summary>
		/// Base for a password-question element. It has no attributes of its own, and each
		/// question-item child becomes a QuestionItem.
		/// </summary>
		private IXmlDocument _document;
		/// <summary>Document of a node</summary>
		public virtual IXmlDocument Document { get { return this._document; } set { this._document = value; } }


		private IXmlNode _parent;
		/// <summary>Parent node. This can be null</summary>
		public virtual IXmlNode Parent { get { return this._parent; } set { this._parent = value; } }



		/// <summary>
		/// Created once and exposed read-only. Parsing appends without clearing, so reading twice
		/// into one instance adds the items again.
		/// </summary>
		private QuestionItemCollection _questionItems = new QuestionItemCollection();
		/// <summary>The list of the questionitems</summary>
		public QuestionItemCollection QuestionItems { get { return this._questionItems; } }



		/// <summary>
		/// Empty constructor. This is used when parsing xml nodes.
		/// </summary>
		public PasswordQuestionBase() { }

		/// <summary>
		/// xml nodeから読み込む
		/// </summary>
		public PasswordQuestionBase(IXmlDocument document)
		{
			this._document = document;
		}

		/// <summary>
		/// xml nodeから読み込む
		/// </summary>
		public PasswordQuestionBase(IXmlDocument document, IXmlNode parent)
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
			// context.
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);

			// Attributes
			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
					// Every attribute is left to the hook; none is required.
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
					case "question-item":
						{
							// Each item shares this document and takes this object as its parent.
							QuestionItem childObject = new QuestionItem(this._document, this);
							childObject.FromXmlNode(childNode);
							this._questionItems.Add(childObject);
						}
						break;
					default:
						// Other children, including text and comments, go to the hook, which
						// ignores them by default.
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
			if (name == null || name.Length < 1) { name = "password-question"; }

			XmlElement node;
			// Without a document, a new one is created and passed on to the items, so they are
			// built in the same document they are appended to. A supplied document gets an
			// unattached element back.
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

			foreach (QuestionItem item in this._questionItems)
			{
				node.AppendChild(item.ToXmlNode(doc, "question-item"));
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

			// Read before the attributes, since afterwards these describe the current attribute.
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
				this.OnAfterParse(context);
				return;
			}


			// Child nodes
			bool doesntRead = false;
			while (doesntRead || reader.Read())
			{
				doesntRead = false;

				// Children are consumed whole, so this end tag closes this element and the reader
				// is left on it.
				if (reader.NodeType == XmlNodeType.EndElement) { break; }

				if (reader.NodeType == XmlNodeType.Element)
				{
					string childNodeName = reader.Name;
					switch (childNodeName)
					{
						case "question-item":
							{
								// Unlike the default branch, doesntRead stays false here, so Read
								// runs after the item's ReadFrom returns.
								QuestionItem childObject = new QuestionItem(this._document, this);
								childObject.ReadFrom(reader);
								this._questionItems.Add(childObject);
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
			if (name == null || name.Length < 1) { name = "password-question"; }

			writer.WriteStartElement(name);
			// Hook attributes must come before the first item is written.
			this.OnAppendAttributes(writer);

			// Items are written in list order, each as question-item.
			foreach (QuestionItem item in this._questionItems)
			{
				item.WriteTo(writer, "question-item");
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
