using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{

	/// <summary>Represents the &lt;user-identity/&gt; XmlNode.</summary>
	[System.Serializable]
	public abstract class UserIdentityBase : IXmlNode
	{
		#region Property Document
		/// <summary>
		/// The parameterless constructor leaves Document null; only the other constructors set it.
		/// </summary>
		private IXmlDocument _document = null;
		
		/// <summary>Get or set the owner document.</summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		} // End Property Document
		

		#endregion
		
		#region Property Parent
		private IXmlNode _parent = null;
		
		/// <summary>Get or set the owner node.</summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		} // End Property Parent
		

		#endregion
		
		#region Field version

		/// <summary>
		/// Raw attribute text, not parsed as a number. It stays null until set or read, and a parse
		/// without a version attribute keeps the old value.
		/// </summary>
		private string _version = null;

		/// <summary>Get the node's attribute.</summary>
		/// <remarks>Version.</remarks>
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		} // End Property Version

		#endregion

		#region Method UserIdentityBase()

		/// <summary>Initialize a new instance of UserIdentityBase.</summary>
		public UserIdentityBase()
		{

		} // End Constructor UserIdentityBase

		#endregion

		#region Method UserIdentityBase(IXmlDocument)

		/// <summary>Initialize a new instance of UserIdentityBase.</summary>
		public UserIdentityBase(IXmlDocument document)
		{
			//DO: Initialize inner params
			_document = document;

		} // End Constructor UserIdentityBase

		#endregion

		#region Method UserIdentityBase(IXmlDocument, IXmlNode)

		/// <summary>Initialize a new instance of UserIdentityBase.</summary>
		public UserIdentityBase(IXmlDocument document, IXmlNode parent)
		{
			//DO: Initialize inner params
			_document = document;
			_parent = parent;

		} // End Constructor UserIdentityBase

		#endregion

		#region Method FromXmlNode(XmlNode)

		/// <summary>Populate the object based on the specified XmlDocument.</summary>
		/// <param name="node">XmlNode object that contains the element to parse.</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			//DO: Check arguments' validity.
			if(node == null)
				throw new System.ArgumentNullException("node");

			// The context lives for this call only, and "_NodeName" gives the hooks the element's
			// qualified name.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			// Requires an XmlElement, and other node types fail the cast. Only version is matched,
			// case-sensitively; everything else is handed to OnReadAttribute.
			for(int i = 0; i < ((XmlElement)node).Attributes.Count; i++)
			{
				XmlAttribute attr = (XmlAttribute)((XmlElement)node).Attributes.Item(i);
				switch(attr.Name)
				{
				case "version":
					this._version = attr.Value;
					continue;
				default:
					OnReadAttribute(attr.Name, attr.Value, context);
					continue;
				}
			}

			// Unlike ReadFrom, this passes every child node, text and comments as well as
			// elements.
			for(int i = 0; i < node.ChildNodes.Count; i++)
			{
				XmlNode child = node.ChildNodes.Item(i);
				switch(child.Name)
				{
				default:
					OnReadChildNode(child, context);
					break;
				}

			}

			OnAfterParse(context);

		} // End Method FromXmlNode

		#endregion

		#region Method ToXmlNode(XmlDocument, string)

		/// <summary>Serializes this instance to a XmlNode.</summary>
		/// <returns>a XmlNode that contains the serialized.</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			#region Body
			//DO: Check arguments
			if(name == null || name.Length < 1)
				name = "user-identity";

			//DO: Construct a new node
			XmlElement result;
			// A null document yields a new document with this element as its root. Otherwise the
			// element is left unattached.
			if(doc == null)
			{
				doc = new XmlDocument();
				result = doc.CreateElement(name);
				doc.AppendChild(result);
			}
			else
				result = doc.CreateElement(name);

			// The extension hooks are not called here, so only the version attribute is produced.
			DomHelper.AddAttribute(result, "version", TypeConvert.ToString(this._version), null);
			#endregion
			
			return result;
		} // End Method ToXmlNode

		#endregion

		#region Method ReadFrom(XmlReader)

		/// <summary>Populate the object based on a XmlReader.</summary>
		/// <param name="reader">XmlReader object that contains the element to parse.</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			//DO: Check arguments' validity.
			if(reader == null)
				throw new System.ArgumentNullException("reader");
			// Must come before the attribute loop, which moves the reader off the element. Callers
			// must position the reader on the start tag.
			bool isEmptyElement = reader.IsEmptyElement;

			Hashtable context = new Hashtable();
			context["_NodeName"] = reader.Name;
			OnBeforeParse(context);

			for(int i = 0; i < reader.AttributeCount; i++)
			{
				reader.MoveToNextAttribute();
				switch(reader.Name)
				{
				case "version":
					_version = reader.Value;
					break;
				default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}
			
			// Neither branch moves the reader past this element: it stays on the element or its
			// last attribute when empty, and on the end tag otherwise.
			if(isEmptyElement)
				OnAfterParse(context);
			else
			{
				bool fromDescendant = false;
				
				// fromDescendant is set after each child because OnReadChildNode has already moved
				// the reader to the next node, and reading again would skip a sibling. An override
				// must keep that contract.
				while(fromDescendant || reader.Read())
				{
					fromDescendant = false;
					if(reader.NodeType == XmlNodeType.EndElement)
						break;
					if(reader.NodeType != XmlNodeType.Element)
						continue;
				
					switch (reader.Name)
					{
					default:
						OnReadChildNode(reader, context);
						fromDescendant = true;						
						break;
					} // End switch
				
				} // End while
			
				OnAfterParse(context);
			}
				

		} // End Method ReadFrom

		#endregion

		#region Method WriteTo(XmlWriter, string)

		/// <summary>Serializes this instance to the specifial XmlWriter.</summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			#region Body
			//DO: Check arguments
			if(writer == null)
				throw new System.ArgumentNullException("writer");

			if(name == null || name.Length < 1)
				name = "user-identity";
							
			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(this._version), null);

			//DO: Append child nodes and attributes.
			OnAppendAttributes(writer);
			// Attributes, including any from OnAppendAttributes, must come before children, since
			// the writer rejects attributes after element content.
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
			#endregion
		} // End Method WriteTo

		#endregion

		#region Method ToString()
		/// <summary>Serializes this instance to string</summary>
		/// <returns>the string that contains the serialized.</returns>
		public override string ToString()
		{
			//DO: Construct a XmlWriter without indentation and declaration to serialize the object.
			XmlWriterSettings settings = new XmlWriterSettings();
			// Produces only the element, with no XML declaration and no added whitespace.
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, settings);

			this.WriteTo(writer, null);

			//DO: Close the writer and returns the xml string to the caller.
			writer.Close();
			// Close flushes to the builder first.
			return builder.ToString();
		} // End Method ToString

		#endregion

		#region Event Handler OnBeforeParse

		/// <summary>This virtual method is called before the parsing.</summary>
		/// <remarks>You can override it on the subclass or overload to handle this event.</remarks>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		
		} // End Event Handler OnBeforeParse

		#endregion

		#region Event Handler OnReadAttribute

		/// <summary>This virtual method is called for an unknow attribute.</summary>
		/// <remarks>
		/// You can override it on the subclass or overload to process an unknow attribute.
		/// You can check the unknow attribute is an extension attribute.
		/// </remarks>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		
		} // End Event Handler OnReadAttribute

		#endregion

		#region Event Handler OnReadChildNode

		/// <summary>This virtual method is called for an unknow child node element.</summary>
		/// <remarks>
		/// You can override it on the subclass or overload to process an unknow child node element.
		/// You can check the unknow child node element is an extension element.
		/// </remarks>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		
		} // End Event Handler OnReadChildNode

		#endregion

		#region Event Handler OnReadChildNode

		/// <summary>This virtual method is called for an unknow child node element.</summary>
		/// <remarks>
		/// You can override it on the subclass or overload to process an unknow child node element.
		/// You can check the unknow child node element is an extension element.
		/// </remarks>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Leaves the reader on the node after the child's end, the position the ReadFrom loop
			// relies on.
			reader.Skip();
		} // End Event Handler OnReadChildNode

		#endregion

		#region Event Handler OnAfterParse

		/// <summary>This virtual method is called after the parsing.</summary>
		/// <remarks>You can override it on the subclass or overload to handle this event.</remarks>
		protected virtual void OnAfterParse(Hashtable context)
		{
		
		} // End Event Handler OnAfterParse

		#endregion

		#region Event Handler OnAppendAttributes

		/// <summary>This virtual method is called before serialization.</summary>
		/// <remarks>
		/// You can override it on the subclass or overload to append some attributes.
		/// The method calls XmlWriter.WriteAttributeString.
		/// </remarks>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		
		} // End Event Handler OnAppendAttributes

		#endregion

		#region Event Handler OnAppendChildNodes

		/// <summary>This virtual method is called before serialization.</summary>
		/// <remarks>
		/// You can override it on the subclass or overload to append some child nodes.
		/// 
		/// Remember to close the XmlTextWriter element if you have written start tag by calling writeStartElement.
		///	For example:
		///		writer.WriteStartElement("object");
		///		writer.WriteAttributeString("parent-version", TypeConvert.ToString(this.version));
		///		writer.WriteEndElement();
		/// </remarks>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		
		} // End Event Handler OnAppendChildNodes

		#endregion

	} // End Class UserIdentityBase

	/// <summary>Represents the &lt;user-identity/&gt; XmlNode.</summary>
	[System.Serializable]
	public class UserIdentity : UserIdentityBase
	{
		#region Method UserIdentity()

		/// <summary>Initialize a new instance of UserIdentity.</summary>
		public UserIdentity()
		{

		} // End Constructor UserIdentity

		#endregion

		#region Method UserIdentity(IXmlDocument)

		/// <summary>Initialize a new instance of UserIdentity.</summary>
		public UserIdentity(IXmlDocument document) : base(document)
		{

		} // End Constructor UserIdentity

		#endregion

		#region Method UserIdentity(IXmlDocument, IXmlNode)

		/// <summary>Initialize a new instance of UserIdentity.</summary>
		public UserIdentity(IXmlDocument document, IXmlNode parent)
			: base(document, parent)				
		{

		} // End Constructor UserIdentity

		#endregion

	} // End Class UserIdentity
}
