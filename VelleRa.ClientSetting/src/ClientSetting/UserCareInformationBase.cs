using System;
using System.Collections;
using Kumaraji.Xml.Stxd;
using System.Xml;
using System.IO;
using System.Text;


namespace VelleRa.ClientSetting {
	/// <summary>
	/// One support contact entry. Both id and name are required attributes. Other attributes and
	/// every child element go to the OnRead hooks.
	/// </summary>
	[Serializable]
	public abstract class UserCareInformationBase : IXmlNode
	{
		//	Properties
		private IXmlDocument _document;
		public virtual IXmlDocument Document
		{
			get	{	return _document;	}
			set	{	_document = value;	}
		}


		private IXmlNode _parent;
		public virtual IXmlNode Parent
		{
			get	{	return _parent;	}
			set	{	_parent = value;	}
		}


		private string _id;
		public string Id
		{
			get	{	return _id;	}
			set	{	_id = value;	}
		}


		private string _name;
		public string Name
		{
			get	{	return _name;	}
			set	{	_name = value;	}
		}


		//	Constructors
		public UserCareInformationBase() {
		}


		public UserCareInformationBase(IXmlDocument document)
		{
			this._document = document;
		}


		public UserCareInformationBase(IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}


		
		/// <summary>
		/// Initialize XmlNode from an XmlNode instance.
		/// </summary>
		/// <param name="node">The XmlNode instance which seriallized data is contained.</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if ( node == null )
				throw new ArgumentNullException("node");
			
			
			Hashtable context = new Hashtable();
			// The context is per parse and holds the element name under "_NodeName" for the hooks.
			context["_NodeName"] = node.Name;
			
			this.OnBeforeParse(context);
			
			//	1. Attributes
			
			bool flag_id = false;
			bool flag_name = false;
			// An empty value counts as present. Either attribute may appear in any position.
			foreach (XmlAttribute attribute in node.Attributes) {
				switch (attribute.Name)
				{
					case "id":
						this._id = attribute.Value;
						flag_id = true;
						break;

					case "name":
						this._name = attribute.Value;
						flag_name = true;
						break;

					default:
						this.OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
				}
			}
			// id is checked before name, so an element missing both reports only id. The checks
			// run after OnReadAttribute has seen the other attributes. When one throws,
			// OnAfterParse is skipped and the old field values stay.
			if ( !flag_id ) {
				throw StxdParsingException.CreateAbsenceOfAttribute(
						node.Name, "id");
			}
			if ( !flag_name ) {
				throw StxdParsingException.CreateAbsenceOfAttribute(
						node.Name, "name");
			}
			//	2. Child Nodes
			
			foreach (XmlNode child in node.ChildNodes) {
				switch (child.Name)
				{
					default:
						this.OnReadChildNode(child, context);
						break;
				}
			}
			
			this.OnAfterParse(context);
		}
		
		/// <summary>
		/// Serialize to an XmlNode instance.
		/// </summary>
		/// <param name="doc">Base XmlDocument instance.</param>
		/// <param name="name">Name of node to create</param>
		/// <returns>XmlNode instance which seriallized data is contained.</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "user-care-information".
			if ( name == null || name.Length < 1 ) {
				name = "user-care-information";
			}
			
			XmlElement self;
			// With a given document, the returned element is unattached, and the caller must
			// append it. Only WriteTo runs the append hooks, so their additions are missing from
			// this node.
			if ( doc == null ) {
				doc = new XmlDocument();
				self = doc.CreateElement(name);
				doc.AppendChild(self);
			} else {
				self = doc.CreateElement(name);
			}
			
			//	Attributes
			
			DomHelper.AddAttribute(self, "id", TypeConvert.ToString(
					this._id));
			DomHelper.AddAttribute(self, "name", TypeConvert.ToString(
					this._name));
			

			
			return self;
		}
		
		
		/// <summary>
		/// Reads data for serialization from XmlReader instance.
		/// </summary>
		/// <param name="reader">XmlReader instance of XmlTextReader, which has not been read yet.</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if ( reader == null )
				throw new ArgumentNullException("reader");
			
			// Read these before moving to the attributes, because IsEmptyElement is false while
			// the reader is on an attribute.
			bool isEmpty = reader.IsEmptyElement;
			string currentNodeName = reader.Name;
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = currentNodeName;
			
			this.OnBeforeParse(context);
			
			//	1. Attributes
			
			bool flag_id = false;
			bool flag_name = false;
			while (reader.MoveToNextAttribute()) {
				switch (reader.Name)
				{
					case "id":
						this._id = reader.Value;
						flag_id = true;
						break;

					case "name":
						this._name = reader.Value;
						flag_name = true;
						break;

					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			if ( !flag_id ) {
				throw StxdParsingException.CreateAbsenceOfAttribute(
						currentNodeName, "id");
			}
			if ( !flag_name ) {
				throw StxdParsingException.CreateAbsenceOfAttribute(
						currentNodeName, "name");
			}
			// A self-closing element has no end tag. Reading on would consume the next sibling.
			if ( isEmpty ) {
				//	End of node
				this.OnAfterParse(context);
				return;
			}
			
			//	2. Child Nodes
			
			bool nextNodeIsRead = false;
			// After OnReadChildNode the reader is already on the node after the child, so the next
			// pass must not call Read. Overrides must keep that position.
			while ( nextNodeIsRead || reader.Read() ) {
				nextNodeIsRead = false;
				
				// The children are consumed whole, so this is this element's own end tag. The
				// reader is left on it for the caller.
				if ( reader.NodeType == XmlNodeType.EndElement )
					break;
				
				if ( reader.NodeType != XmlNodeType.Element )
					continue;
				
				switch (reader.Name)
				{
					default:
						this.OnReadChildNode(reader, context);
						nextNodeIsRead = true;
						break;
				}
				
			}
			
			this.OnAfterParse(context);
		}
		
		/// <summary>
		/// Serializes data in an XmlWriter instance.
		/// </summary>
		/// <param name="writer">XmlWriter instance whick does not contain any value.</param>
		/// <param name="name">Name of node to create</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if ( writer == null )
				throw new ArgumentNullException("writer");
			
			if ( name == null || name.Length < 1 ) {
				name = "user-care-information";
			}
			
			// Required attributes come first, then the hook attributes, then child content.
			// Attributes cannot follow content in XmlWriter.
			writer.WriteStartElement(name);
			
			//	1. Attributes
			
			XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(
					this._id));
			XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(
					this._name));
			

			//	2. Event call of "Append Attributes"
			
			this.OnAppendAttributes(writer);
			
			//	3. Event call of "Append Child Nodes"
			
			this.OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}

		
		/// <summary>
		/// Overrides and returns a string with formatting of XML.
		/// </summary>
		/// <returns>A string of XML of self.</returns>
		public override string ToString()
		{
			// Compact output with no XML declaration, under the default element name.
			XmlWriterSettings writerSettings = new XmlWriterSettings();
			writerSettings.Indent = false;
			writerSettings.OmitXmlDeclaration = true;
			
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, writerSettings);
			
			this.WriteTo(writer, null);
			writer.Close();
			
			return sb.ToString();
		}

		//-------------------------------------------------------------
		//	Events/Handlers
		//-------------------------------------------------------------
		
		/// <summary>
		/// A method to call on process of deserialization, before any data were assigned to properties.
		/// </summary>
		/// <param name="context">Reserved context.</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// A method to call on process of deserialization to attribute of this node.
		/// </summary>
		/// <param name="name">Name of the attribute.</param>
		/// <param name="value">Value of the attribute.</param>
		/// <param name="context">Reserved context.</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}


		/// <summary>
		/// A method to call on process of deserialization to child node of XmlNode type.
		/// </summary>
		/// <param name="node">A child node of XmlNode type.</param>
		/// <param name="context">Reserved context.</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// A method to call on process of deserialization to child node of XmlReader type.
		/// </summary>
		/// <param name="reader">A child node of XmlReader type.</param>
		/// <param name="context">Reserved context.</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			//	Skip child nodes.
			reader.Skip();
		}
		
		/// <summary>
		/// A method to call after process of deserialization, after all data were assigned to properties.
		/// </summary>
		/// <param name="context">Reserved context.</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}



		/// <summary>
		/// A method to call on process of serialization to append XML attribute at the end of tag of self.
		/// </summary>
		/// <param name="writer">XmlWriter instance to write.</param>
		/// <example>
		/// <code>
		/// XmlWriterHelper.AddAttribute(writer, "attr_name", Text);
		/// </code>
		/// </example>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// A method to call on process of serialization to append child nodes at end of the node of self. This process is called after writing any child nodes.
		/// </summary>
		/// <param name="writer">XmlWriter instance to write.</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}



	}
}
