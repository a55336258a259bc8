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
	/// 共通設定の_nameとそのデフォルトの値
	/// </summary>
	[Serializable()]
	public abstract class PakeBase : IXmlNode
	{
		/// <summary>
		/// Base for one pake element. Its name, value and index attributes are all required when
		/// parsing, and any other attribute goes to OnReadAttribute.
		/// </summary>
		private IXmlDocument _document;
		/// <summary>Document of a node</summary>
		public virtual IXmlDocument Document { get { return this._document; } set { this._document = value; } }


		private IXmlNode _parent;
		/// <summary>Parent node. This can be null</summary>
		public virtual IXmlNode Parent { get { return this._parent; } set { this._parent = value; } }

		private string _name;
		/// <summary>_name</summary>
		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}

		private string _value;
		/// <summary>_nameのデフォルト値</summary>
		public string Value
		{
			get { return this._value; }
			set { this._value = value; }
		}

		private int _index;
		/// <summary>リストの並び順</summary>
		public int Index
		{
			get { return this._index; }
			set { this._index = value; }
		}





		/// <summary>
		/// Empty constructor. This is used when parsing xml nodes.
		/// </summary>
		public PakeBase() { }

		/// <summary>
		/// xml nodeから読み込む
		/// </summary>
		public PakeBase(IXmlDocument document)
		{
			this._document = document;
		}

		/// <summary>
		/// xml nodeから読み込む
		/// </summary>
		public PakeBase(IXmlDocument document, IXmlNode parent)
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
			// The element name is stored before OnBeforeParse so that every hook can read it from
			// context under "_NodeName".
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);

			// Attributes
			bool hasName = false;
			bool hasValue = false;
			bool hasIndex = false;
			foreach (XmlAttribute attr in node.Attributes)
			{
				// Any failure here is rethrown as an invalid-attribute error naming the element
				// and the attribute. That covers int.Parse on a non-numeric or out-of-range index
				// and exceptions from OnReadAttribute.
				try
				{
					switch (attr.Name)
					{
						case "name":
							this._name = attr.Value;
							hasName = true;
							break;
						case "value":
							this._value = attr.Value;
							hasValue = true;
							break;
						case "index":
							this._index = int.Parse(attr.Value);
							hasIndex = true;
							break;
						default:
							this.OnReadAttribute(attr.Name, attr.Value, context);
							break;
					}
				}
				catch (Exception ex)
				{
					throw StxdParsingException.CreateInvalidAttribute(node.Name, attr.Name, attr.Value, ex);
				}
			}

			// Check 
			if (!hasName)
			{
				// The checks run in the order name, value, index, so only the first missing
				// attribute is reported.
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "name");
			}
			if (!hasValue)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "value");
			}
			if (!hasIndex)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "index");
			}


			// Child Nodes
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string nodeName = childNode.Name;
				// ChildNodes holds text, comment and whitespace nodes as well as elements, and the
				// default hook ignores all of them.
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
			if (name == null || name.Length < 1) { name = "pake"; }

			XmlElement node;
			// Without a document, a new one is created and the element becomes its root. With one,
			// the element is returned unattached and the caller must append it.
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

			// Only the three attributes are written here; the OnAppend hooks run only in WriteTo.
			DomHelper.AddAttribute(node, "name", TypeConvert.ToString(this._name));
			DomHelper.AddAttribute(node, "value", TypeConvert.ToString(this._value));
			DomHelper.AddAttribute(node, "index", TypeConvert.ToString(this._index));

			return node;
		}


		/// <summary>
		/// Reads members from stxd xml reader.
		/// </summary>
		/// <param name="reader">xml reader to read</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) { throw new ArgumentNullException("reader"); }

			// IsEmptyElement and Name must be read before moving to the attributes, because both
			// then describe the current attribute instead of the element.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;

			// Event
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			this.OnBeforeParse(context);

			// Attributes
			bool hasName = false;
			bool hasValue = false;
			bool hasIndex = false;
			while (reader.MoveToNextAttribute())
			{
				try
				{
					switch (reader.Name)
					{
						case "name":
							this._name = reader.Value;
							hasName = true;
							break;
						case "value":
							this._value = reader.Value;
							hasValue = true;
							break;
						case "index":
							this._index = int.Parse(reader.Value);
							hasIndex = true;
							break;
						default:
							this.OnReadAttribute(reader.Name, reader.Value, context);
							break;
					}
				}
				catch (Exception ex)
				{
					throw StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, ex);
				}
			}

			// Check 
			if (!hasName)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "name");
			}
			if (!hasValue)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "value");
			}
			if (!hasIndex)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "index");
			}


			// Skip when empty element
			if (isEmpty)
			{
				// An empty element has no end tag, so OnAfterParse runs here and the reader stays
				// on the element's last attribute.
				this.OnAfterParse(context);
				return;
			}


			// Child nodes
			bool doesntRead = false;
			// The default child hook calls Skip, which already leaves the reader on the next node.
			// doesntRead stops the loop from calling Read again and passing over a sibling.
			while (doesntRead || reader.Read())
			{
				doesntRead = false;

				// Each child is consumed whole, so the first end tag seen is this element's own,
				// and the reader is left on it.
				if (reader.NodeType == XmlNodeType.EndElement) { break; }

				if (reader.NodeType == XmlNodeType.Element)
				{
					string childNodeName = reader.Name;
					switch (childNodeName)
					{
						default:
							// An override must consume the entire child element and leave the
							// reader on the node after it.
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
			if (name == null || name.Length < 1) { name = "pake"; }

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(this._name));
			XmlWriterHelper.AddAttribute(writer, "value", TypeConvert.ToString(this._value));
			XmlWriterHelper.AddAttribute(writer, "index", TypeConvert.ToString(this._index));

			// Hook attributes follow the three fixed ones and must come before any child content,
			// since an XmlWriter cannot add attributes once content has started.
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
			// Without the declaration the result is the bare element, named pake because no name
			// is passed.
			settings.OmitXmlDeclaration = true;
			StringBuilder buff = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(buff, settings);
			this.WriteTo(writer, null);
			// Close flushes the writer into buff; reading buff before this would miss pending
			// output.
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
