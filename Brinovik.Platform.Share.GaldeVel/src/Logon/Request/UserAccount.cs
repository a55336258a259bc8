using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.Logon.Request
{

	/// <summary>Represents the &lt;user-account/&gt; XmlNode.</summary>
	[System.Serializable]
	public abstract class UserAccountBase : IXmlNode
	{
		#region Property Document
		/// <summary>
		/// Unlike ResultBase, this class is not an IXmlDocument, so the parameterless constructor
		/// leaves Document null until it is set.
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
		
		#region Field id

		/// <summary>
		/// The four account fields hold raw attribute text. Parsing assigns only the attributes
		/// present and resets nothing, so a reused instance keeps values missing from the new
		/// input.
		/// </summary>
		private string _id = null;

		/// <summary>Get the node's attribute.</summary>
		/// <remarks>Id.</remarks>
		public string Id
		{
			get { return _id; }
			set { _id = value; }
		} // End Property Id

		#endregion
		
		#region Field name

		private string _name = null;

		/// <summary>Get the node's attribute.</summary>
		/// <remarks>Name.</remarks>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		} // End Property Name

		#endregion
		
		#region Field password

		/// <summary>
		/// Written as a plain attribute by ToXmlNode, WriteTo and ToString, so every serialized
		/// form of this object carries the password text as held.
		/// </summary>
		private string _password = null;

		/// <summary>Get the node's attribute.</summary>
		/// <remarks>Password.</remarks>
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		} // End Property Password

		#endregion
		
		#region Field adslAccount

		private string _adslAccount = null;

		/// <summary>Get the node's attribute.</summary>
		/// <remarks>Adsl-Account.</remarks>
		public string AdslAccount
		{
			get { return _adslAccount; }
			set { _adslAccount = value; }
		} // End Property AdslAccount

		#endregion

		#region Method UserAccountBase()

		/// <summary>Initialize a new instance of UserAccountBase.</summary>
		public UserAccountBase()
		{

		} // End Constructor UserAccountBase

		#endregion

		#region Method UserAccountBase(IXmlDocument)

		/// <summary>Initialize a new instance of UserAccountBase.</summary>
		public UserAccountBase(IXmlDocument document)
		{
			//DO: Initialize inner params
			_document = document;

		} // End Constructor UserAccountBase

		#endregion

		#region Method UserAccountBase(IXmlDocument, IXmlNode)

		/// <summary>Initialize a new instance of UserAccountBase.</summary>
		public UserAccountBase(IXmlDocument document, IXmlNode parent)
		{
			//DO: Initialize inner params
			_document = document;
			_parent = parent;

		} // End Constructor UserAccountBase

		#endregion

		#region Method FromXmlNode(XmlNode)

		/// <summary>Populate the object based on the specified XmlDocument.</summary>
		/// <param name="node">XmlNode object that contains the element to parse.</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			//DO: Check arguments' validity.
			if(node == null)
				throw new System.ArgumentNullException("node");

			// A new context is made per call, and "_NodeName" carries the element name to every
			// hook of this parse.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			// The node must be an XmlElement or the cast throws. Only id, name, password and
			// adsl-account are matched, case-sensitively on the qualified name; all others go to
			// OnReadAttribute.
			for(int i = 0; i < ((XmlElement)node).Attributes.Count; i++)
			{
				XmlAttribute attr = (XmlAttribute)((XmlElement)node).Attributes.Item(i);
				switch(attr.Name)
				{
				case "id":
					this._id = attr.Value;
					continue;
				case "name":
					this._name = attr.Value;
					continue;
				case "password":
					this._password = attr.Value;
					continue;
				case "adsl-account":
					this._adslAccount = attr.Value;
					continue;
				default:
					OnReadAttribute(attr.Name, attr.Value, context);
					continue;
				}
			}

			// All child nodes, including text and whitespace, go to OnReadChildNode, which ignores
			// them unless overridden.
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
				name = "user-account";

			//DO: Construct a new node
			XmlElement result;
			// With no document, the element becomes the root of a new one. With a document, it is
			// returned unattached for the caller to place.
			if(doc == null)
			{
				doc = new XmlDocument();
				result = doc.CreateElement(name);
				doc.AppendChild(result);
			}
			else
				result = doc.CreateElement(name);

			// ToXmlNode skips the OnAppend hooks, so extension attributes and children appear only
			// through WriteTo and ToString.
			DomHelper.AddAttribute(result, "id", TypeConvert.ToString(this._id), null);
			DomHelper.AddAttribute(result, "name", TypeConvert.ToString(this._name), null);
			DomHelper.AddAttribute(result, "password", TypeConvert.ToString(this._password), null);
			DomHelper.AddAttribute(result, "adsl-account", TypeConvert.ToString(this._adslAccount), null);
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
			// Read while the reader is still on the start tag, because after moving to an
			// attribute this would be false.
			bool isEmptyElement = reader.IsEmptyElement;

			Hashtable context = new Hashtable();
			context["_NodeName"] = reader.Name;
			OnBeforeParse(context);

			for(int i = 0; i < reader.AttributeCount; i++)
			{
				// Moves through every attribute. Afterwards the reader sits on the last one, and
				// the next Read reaches the first content node.
				reader.MoveToNextAttribute();
				switch(reader.Name)
				{
				case "id":
					_id = reader.Value;
					break;
				case "name":
					_name = reader.Value;
					break;
				case "password":
					_password = reader.Value;
					break;
				case "adsl-account":
					_adslAccount = reader.Value;
					break;
				default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}
			
			if(isEmptyElement)
				OnAfterParse(context);
			else
			{
				bool fromDescendant = false;
				
				// Any override of OnReadChildNode must leave the reader just past the child, as
				// Skip does, and fromDescendant then prevents a second Read from dropping the
				// following sibling. The loop ends at this element's end tag or at end of input.
				while(fromDescendant || reader.Read())
				{
					fromDescendant = false;
					if(reader.NodeType == XmlNodeType.EndElement)
						break;
					// Non-element content is ignored.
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
				name = "user-account";
							
			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(this._id), null);
			XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(this._name), null);
			XmlWriterHelper.AddAttribute(writer, "password", TypeConvert.ToString(this._password), null);
			XmlWriterHelper.AddAttribute(writer, "adsl-account", TypeConvert.ToString(this._adslAccount), null);

			//DO: Append child nodes and attributes.
			OnAppendAttributes(writer);
			// Hook order matters, because attributes must be complete before the first child
			// element is written.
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
			// Output is the bare element, without a declaration or indentation.
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, settings);

			this.WriteTo(writer, null);

			//DO: Close the writer and returns the xml string to the caller.
			writer.Close();
			// Taken after Close, which flushes the writer into the builder.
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
			// Consumes the child with all its descendants and stops on the next node.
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

	} // End Class UserAccountBase

	/// <summary>Represents the &lt;user-account/&gt; XmlNode.</summary>
	[System.Serializable]
	public class UserAccount : UserAccountBase
	{
		#region Method UserAccount()

		/// <summary>Initialize a new instance of UserAccount.</summary>
		public UserAccount()
		{

		} // End Constructor UserAccount

		#endregion

		#region Method UserAccount(IXmlDocument)

		/// <summary>Initialize a new instance of UserAccount.</summary>
		public UserAccount(IXmlDocument document) : base(document)
		{

		} // End Constructor UserAccount

		#endregion

		#region Method UserAccount(IXmlDocument, IXmlNode)

		/// <summary>Initialize a new instance of UserAccount.</summary>
		public UserAccount(IXmlDocument document, IXmlNode parent)
			: base(document, parent)				
		{

		} // End Constructor UserAccount

		#endregion

	} // End Class UserAccount
}
