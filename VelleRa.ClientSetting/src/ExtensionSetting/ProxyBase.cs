using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.IO;
using Kumaraji.Xml.Stxd;
namespace VelleRa.ExtensionSetting
{
	/// <summary>
	/// Base class that represents "proxy" element.
	/// </summary>
	[Serializable()]
	public abstract class ProxyBase : Kumaraji.Xml.Stxd.IXmlNode
	{
		#region Private Fields

		// Private fields for serialization.
		private IXmlDocument _document;
		/// <summary>
		/// The address, port, is-default and index attributes are all required when parsing.
		/// Unknown attributes and every child element go to the virtual hooks.
		/// </summary>
		private IXmlNode _parent;
		private string _address;
		private int _port;
		private bool _isDefault;
		private int _index;

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets XML Document which this node belongs.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		/// <summary>
		/// Gets or sets parent node of this node.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// Gets or sets the value of "address" attribute.
		/// </summary>
		public string Address
		{
			get { return _address; }
			set { _address = value; }
		}

		/// <summary>
		/// Gets or sets the value of "port" attribute.
		/// </summary>
		public int Port
		{
			get { return _port; }
			set { _port = value; }
		}

		/// <summary>
		/// Gets or sets the value of "is-default" attribute.
		/// </summary>
		public bool IsDefault
		{
			get { return _isDefault; }
			set { _isDefault = value; }
		}

		/// <summary>
		/// Gets or sets the value of "index" attribute.
		/// </summary>
		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}

	
		#endregion

		#region Constructors

		/// <summary>
		/// Constructor of <c>Proxy</c> class.
		/// </summary>
		public ProxyBase()
		{}
		
		/// <summary>
		/// Constructor of <c>Proxy</c> class.
		/// </summary>
		/// <param name="document">XML document which this node belongs.</param>
		public ProxyBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// Constructor of <c>Proxy</c> class.
		/// </summary>
		/// <param name="document">XML document which this node belongs.</param>
		/// <param name="parent">Parent node of this node.</param>
		public ProxyBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		
		#endregion

		#region Public Methods

		/// <summary>
		/// Reads settings of this node from XML node.
		/// </summary>
		/// <param name="node">XML node which represents "proxy" element.</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			// Reads XML node and update values of properties except for child elements.
			// The child elements are updated at lower class.
			//

			Hashtable context = new Hashtable();
			// Set before OnBeforeParse so every hook can read the element name from context.
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			#region Parse attributes
			// Parse attributes

			bool hasAttributeAddress = false;
			bool hasAttributePort = false;
			bool hasAttributeIsDefault = false;
			bool hasAttributeIndex = false;

			foreach (XmlAttribute attribute in node.Attributes)
			{
				try
				{
					// A format or range error from int.Parse or bool.Parse is rethrown with the
					// node and attribute names. The same applies to exceptions raised by
					// OnReadAttribute.
					switch (attribute.Name)
					{
						case "address":
							_address = attribute.Value;
							hasAttributeAddress = true;
							break;
						case "port":
							_port = int.Parse(attribute.Value);
							hasAttributePort = true;
							break;
						case "is-default":
							_isDefault = bool.Parse(attribute.Value);
							hasAttributeIsDefault = true;
							break;
						case "index":
							_index = int.Parse(attribute.Value);
							hasAttributeIndex = true;
							break;
						default:
							OnReadAttribute(attribute.Name, attribute.Value, context);
							break;
					}
				}
				catch (Exception ex)
				{
					throw StxdParsingException.CreateInvalidAttribute(node.Name, attribute.Name, attribute.Value, ex);
				}
			}

			// Presence is checked only after all attributes are read, so their order in the
			// element does not matter.
			if (!hasAttributeAddress)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "address");
			}

			if (!hasAttributePort)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "port");
			}

			if (!hasAttributeIsDefault)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "is-default");
			}

			if (!hasAttributeIndex)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "index");
			}

			#endregion

			#region Parse child nodes
			// Parse child nodes

			foreach (XmlNode childNode in node.ChildNodes)
			{
				// No child element is known here. Every child node, including text and comments,
				// goes to OnReadChildNode.
				switch (childNode.Name)
				{
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}

			#endregion

			OnAfterParse(context);
		}

		/// <summary>
		/// Converts this node to XML node.
		/// </summary>
		/// <param name="doc">XML document which XML node belongs.</param>
		/// <param name="name">Name of XML node.</param>
		/// <returns>XML node which represents this node.</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
			{
				name = "proxy";
			}

			// Converts this node to XML node and return it.
			//
			XmlElement node;
			// With no document, a new one is made and the element becomes its root. With a given
			// document the element is created but not appended, so the caller must insert it.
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

			// Adds attributes.
			DomHelper.AddAttribute(node, "address", TypeConvert.ToString(_address));
			DomHelper.AddAttribute(node, "port", TypeConvert.ToString(_port));
			DomHelper.AddAttribute(node, "is-default", TypeConvert.ToString(_isDefault));
			// Only the four fixed attributes are written here; OnAppendAttributes and
			// OnAppendChildNodes are called only from WriteTo.
			DomHelper.AddAttribute(node, "index", TypeConvert.ToString(_index));

			return node;
		}

		/// <summary>
		/// Reads settings of this node from XML reader.
		/// </summary>
		/// <param name="reader">XML reader which represents "proxy" element.</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Reads from XML reader and update values of properties except for child elements.
			// The child elements are updated at lower class.
			//

			bool isEmptyElement = reader.IsEmptyElement;
			// The name and IsEmptyElement must be captured before MoveToNextAttribute. Once the
			// reader moves onto an attribute, both describe the attribute instead of the element.
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);

			#region Parse attributes
			// Parse attributes

			bool hasAttributeAddress = false;
			bool hasAttributePort = false;
			bool hasAttributeIsDefault = false;
			bool hasAttributeIndex = false;

			while (reader.MoveToNextAttribute())
			{
				try
				{
					switch (reader.Name)
					{
						case "address":
							_address = reader.Value;
							hasAttributeAddress = true;
							break;
						case "port":
							_port = int.Parse(reader.Value);
							hasAttributePort = true;
							break;
						case "is-default":
							_isDefault = bool.Parse(reader.Value);
							hasAttributeIsDefault = true;
							break;
						case "index":
							_index = int.Parse(reader.Value);
							hasAttributeIndex = true;
							break;
						default:
							OnReadAttribute(reader.Name, reader.Value, context);
							break;
					}
				}
				catch (Exception ex)
				{
					throw StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, ex);
				}
			}

			if (!hasAttributeAddress)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "address");
			}

			if (!hasAttributePort)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "port");
			}

			if (!hasAttributeIsDefault)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "is-default");
			}

			if (!hasAttributeIndex)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "index");
			}

			#endregion

			// If node is empty, return immediately.
			if (isEmptyElement)
			{
				// An empty element has no end tag to consume, so the reader is left on its last
				// attribute.
				OnAfterParse(context);
				return;
			}

			#region Parse child nodes
			// Parse child nodes

			bool skip = false;
			// skip is set after OnReadChildNode because the hook leaves the reader on the node
			// after the child, as Skip does. Calling Read again would pass over a sibling or the
			// closing tag.
			while (skip || reader.Read())
			{
				skip = false;
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					// The element's own end tag ends the loop. Text, whitespace and comments are
					// passed over.
					break;
				}
				else if (reader.NodeType != XmlNodeType.Element)
				{
					continue;
				}

				switch (reader.Name)
				{
					default:
						// Overrides must consume the whole child element and leave the reader just
						// past it, as the default Skip does.
						OnReadChildNode(reader, context);
						skip = true;
						break;
				}
			}

			#endregion

			OnAfterParse(context);
		}

		/// <summary>
		/// Writes this class to XML.
		/// </summary>
		/// <param name="writer">XML writer.</param>
		/// <param name="name">Name of this element. If <paramref name="name"/> is empty, this node must be root node.</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			if (name == null || name.Length < 1)
			{
				name = "proxy";
			}

			writer.WriteStartElement(name);

			// Adds attributes.
			XmlWriterHelper.AddAttribute(writer, "address", TypeConvert.ToString(_address));
			XmlWriterHelper.AddAttribute(writer, "port", TypeConvert.ToString(_port));
			XmlWriterHelper.AddAttribute(writer, "is-default", TypeConvert.ToString(_isDefault));
			XmlWriterHelper.AddAttribute(writer, "index", TypeConvert.ToString(_index));

			// Attributes must be written before OnAppendChildNodes, since XmlWriter rejects
			// attributes after element content.
			OnAppendAttributes(writer);

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Returns a string that represents the current object. 
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder buf = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(buf, settings);
			WriteTo(writer, null);
			// Close flushes the writer into buf; reading buf before this may return partial text.
			writer.Close();

			return buf.ToString();
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Called before parse XML.
		/// </summary>
		/// <param name="context">Hashtable to communicate users.</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// Called when an attribute is parsed.
		/// </summary>
		/// <param name="name">Name of attribute.</param>
		/// <param name="value">Value of attribute.</param>
		/// <param name="context">Hashtable to communicate users.</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		/// <summary>
		/// Called when a child element is parse by XmlNode.
		/// </summary>
		/// <param name="node">XmlNode.</param>
		/// <param name="context">Hashtable to communicate users.</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// Called when a child element is parse by XmlReader.
		/// Descendant class must override this method to parse child elements.
		/// </summary>
		/// <param name="reader">XmlReader.</param>
		/// <param name="context">Hashtable to communicate users.</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			reader.Skip();
		}

		/// <summary>
		/// Called after parse XML document.
		/// </summary>
		/// <param name="context">Hashtable to communicate users.</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		/// <summary>
		/// Called when attributes are written.
		/// </summary>
		/// <param name="writer">XmlWriter.</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// Called when child elements are written.
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}

		#endregion
	

	} // End of class ProxyBase
} // End of namespace VelleRa.ExtensionSetting
