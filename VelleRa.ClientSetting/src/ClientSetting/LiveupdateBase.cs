using System;
using System.Collections;
using Kumaraji.Xml.Stxd;
using System.Xml;
using System.IO;
using System.Text;


namespace VelleRa.ClientSetting {
	/// <summary>
	/// The liveupdate section. The only attribute it requires is liveupdate-web-address. Other
	/// attributes and every child element go to the OnRead hooks, so derived classes can accept
	/// extra content without changing the parsing loops.
	/// </summary>
	[Serializable]
	public abstract class LiveupdateBase : IXmlNode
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


		private string _liveupdateWebAddress;
		public string LiveupdateWebAddress
		{
			get	{	return _liveupdateWebAddress;	}
			set	{	_liveupdateWebAddress = value;	}
		}


		//	Constructors
		public LiveupdateBase() {
		}


		public LiveupdateBase(IXmlDocument document)
		{
			this._document = document;
		}


		public LiveupdateBase(IXmlDocument document, IXmlNode parent)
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
			
			
			// A new context is made for each parse and passed to every hook. It holds the element
			// name under "_NodeName", so a hook can tell which element it is handling.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			
			this.OnBeforeParse(context);
			
			//	1. Attributes
			
			bool flag_liveupdateWebAddress = false;
			// An empty attribute value still counts as present. Only a missing attribute makes the
			// parse fail.
			foreach (XmlAttribute attribute in node.Attributes) {
				switch (attribute.Name)
				{
					case "liveupdate-web-address":
						this._liveupdateWebAddress = attribute.Value;
						flag_liveupdateWebAddress = true;
						break;

					default:
						this.OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
				}
			}
			// This check runs only after the whole attribute loop. By then OnBeforeParse and
			// OnReadAttribute may have run. When it throws, OnAfterParse is never called, and the
			// old _liveupdateWebAddress value is left in place.
			if ( !flag_liveupdateWebAddress ) {
				throw StxdParsingException.CreateAbsenceOfAttribute(
						node.Name, "liveupdate-web-address");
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
			// A null or empty name falls back to "liveupdate", the element name the configuration
			// reader expects.
			if ( name == null || name.Length < 1 ) {
				name = "liveupdate";
			}
			
			XmlElement self;
			// Without a document, a new one is made and the element becomes its root. With a given
			// document, the element is created but not attached, so the caller must append it.
			// This path never calls OnAppendAttributes or OnAppendChildNodes, so anything those
			// hooks add appears only in WriteTo output.
			if ( doc == null ) {
				doc = new XmlDocument();
				self = doc.CreateElement(name);
				doc.AppendChild(self);
			} else {
				self = doc.CreateElement(name);
			}
			
			//	Attributes
			
			DomHelper.AddAttribute(self, "liveupdate-web-address", TypeConvert.ToString(
					this._liveupdateWebAddress));
			

			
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
			
			// IsEmptyElement and Name must be read while the reader is still on the element. After
			// MoveToNextAttribute the reader sits on an attribute, and IsEmptyElement would then
			// report false.
			bool isEmpty = reader.IsEmptyElement;
			string currentNodeName = reader.Name;
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = currentNodeName;
			
			this.OnBeforeParse(context);
			
			//	1. Attributes
			
			bool flag_liveupdateWebAddress = false;
			while (reader.MoveToNextAttribute()) {
				switch (reader.Name)
				{
					case "liveupdate-web-address":
						this._liveupdateWebAddress = reader.Value;
						flag_liveupdateWebAddress = true;
						break;

					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			if ( !flag_liveupdateWebAddress ) {
				throw StxdParsingException.CreateAbsenceOfAttribute(
						currentNodeName, "liveupdate-web-address");
			}
			// A self-closing element has no end tag. Returning here stops the child loop from
			// reading into the next sibling.
			if ( isEmpty ) {
				//	End of node
				this.OnAfterParse(context);
				return;
			}
			
			//	2. Child Nodes
			
			bool nextNodeIsRead = false;
			// OnReadChildNode skips the whole child and leaves the reader on the node after it.
			// nextNodeIsRead makes the loop handle that node as it is instead of calling Read,
			// which would lose it. An override of that hook must leave the reader in the same
			// position.
			while ( nextNodeIsRead || reader.Read() ) {
				nextNodeIsRead = false;
				
				// Every child is consumed whole, so the first EndElement seen here is this
				// element's own closing tag. The reader stays on it, and the caller's Read moves
				// past it.
				if ( reader.NodeType == XmlNodeType.EndElement )
					break;
				
				// Text, whitespace and comments directly inside the element are ignored.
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
				name = "liveupdate";
			}
			
			// Attributes must be written before OnAppendChildNodes. XmlWriter cannot add an
			// attribute once content has started.
			writer.WriteStartElement(name);
			
			//	1. Attributes
			
			XmlWriterHelper.AddAttribute(writer, "liveupdate-web-address", TypeConvert.ToString(
					this._liveupdateWebAddress));
			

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
			// The output is compact XML with no declaration, and the element is named
			// "liveupdate". Close flushes the writer into sb before sb is read.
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
