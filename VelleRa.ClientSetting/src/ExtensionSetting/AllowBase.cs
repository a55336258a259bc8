using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.IO;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ExtensionSetting
{
	/// <summary>
	/// AUTO GENERATED CODE. DON'T EDIT BY HAND. 
	/// A条件の定義
	/// </summary>
	[Serializable()]
	public abstract class AllowBase : IXmlNode
	{
		/// <summary>
		/// Base for one allow element. Its value attribute is required, and any other attribute
		/// goes to OnReadAttribute.
		/// </summary>
		private IXmlDocument _document;
		/// <summary>Document of a node</summary>
		public virtual IXmlDocument Document { get { return this._document; } set { this._document = value; } }


		private IXmlNode _parent;
		/// <summary>Parent node. This can be null</summary>
		public virtual IXmlNode Parent { get { return this._parent; } set { this._parent = value; } }

		private string _value;
		/// <summary>allowの値</summary>
		public string Value
		{
			get { return this._value; }
			set { this._value = value; }
		}





		/// <summary>
		/// Empty constructor. This is used when parsing xml nodes.
		/// </summary>
		public AllowBase() { }

		/// <summary>
		/// xml nodeから読み込む
		/// </summary>
		public AllowBase(IXmlDocument document)
		{
			this._document = document;
		}

		/// <summary>
		/// xml nodeから読み込む
		/// </summary>
		public AllowBase(IXmlDocument document, IXmlNode parent)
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
			bool hasValue = false;
			foreach (XmlAttribute attr in node.Attributes)
			{
				// There is no try block here, so an exception from OnReadAttribute reaches the
				// caller as thrown, not as an invalid-attribute error.
				switch (attr.Name)
				{
					case "value":
						this._value = attr.Value;
						hasValue = true;
						break;
					default:
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}

			// Check 
			if (!hasValue)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "value");
			}


			// Child Nodes
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string nodeName = childNode.Name;
				// Text, comment and whitespace children reach this hook too, and the default
				// ignores them.
				this.OnReadChildNode(childNode, context);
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
			if (name == null || name.Length < 1) { name = "allow"; }

			XmlElement node;
			// Without a document, the element becomes the root of a new one. Otherwise it is
			// returned unattached for the caller to append.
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

			DomHelper.AddAttribute(node, "value", TypeConvert.ToString(this._value));

			return node;
		}


		/// <summary>
		/// Reads members from stxd xml reader.
		/// </summary>
		/// <param name="reader">xml reader to read</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) { throw new ArgumentNullException("reader"); }

			// Read before MoveToNextAttribute, after which IsEmptyElement and Name describe the
			// current attribute.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;

			// Event
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			this.OnBeforeParse(context);

			// Attributes
			bool hasValue = false;
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					case "value":
						this._value = reader.Value;
						hasValue = true;
						break;
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// Check 
			if (!hasValue)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "value");
			}


			// Skip when empty element
			if (isEmpty)
			{
				// An empty element has no end tag, so parsing ends here.
				this.OnAfterParse(context);
				return;
			}


			// Child nodes
			bool doesntRead = false;
			// Skip in the default child hook already advances to the next node, so doesntRead
			// prevents a second Read that would pass over a sibling.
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
			if (name == null || name.Length < 1) { name = "allow"; }

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "value", TypeConvert.ToString(this._value));

			// Hook attributes must be written before any child content.
			this.OnAppendAttributes(writer);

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
			// The result is just the allow element, with no XML declaration.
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
