using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetAccountInfo.Request
{
	/// <summary>
	/// Provide custom base implementation for UserAccount Class.
	/// </summary>
	/// <remarks>Do not modify this class.</remarks>
	[Serializable()]
	public abstract class UserAccountBase : IXmlNode
	{
		#region Member
		/// <summary>
		/// Reference to IXmlDocument that own this node.
		/// </summary>
		private IXmlDocument _document = null;
		
		/// <summary>
		/// Reference to the node parent.
		/// </summary>
		private IXmlNode _parent = null;

		private string _version;
		#endregion
		
		#region Property
		
		/// <summary>
		/// Property that returns the document/IXmlDocument that contain this node.
		/// Normally this property is assigned when this node object is created or when
		/// a parent of this node is being assigned.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}
		
		/// <summary>
		/// Property that returns the parent of this node.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		
		/// <summary>
		/// The value is stored and written as read, with no check of its format.
		/// </summary>
		public string Version { get { return _version; } set { _version = value; } }
		

		#endregion
		#region Constructor
		/// <summary>
		/// Create new instance of this class with no reference to document or
		/// normal System.Xml.XmlDocument object.
		/// </summary>
		public UserAccountBase() { }

		/// <summary>
		/// Create new instance of this class associated to the specified document.
		/// </summary>
		/// <param name="document">Source document that own these members.</param>
		public UserAccountBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// Create new instance of this class associated to the specified document and parent node.
		/// </summary>
		/// <param name="document">Source document that own this members.</param>
		/// <param name="parent">Owner parent of this members.</param>
		public UserAccountBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion
		
		#region Parse Xml
		/// <summary>
		/// Parse this object and its child objects from the specified System.XmlNode node.
		/// </summary>
		/// <param name="node">Source System.XmlNode to parse from. The node must be an element node.</param>
		public virtual void FromXmlNode(System.Xml.XmlNode node)
		{
			if (null == node) throw new ArgumentNullException("node");
			// A new context is made for each parse and shared by every hook of that parse, so
			// hooks can leave data for OnAfterParse.
			System.Collections.Hashtable context = new System.Collections.Hashtable();			
			context["_NodeName"] = node.Name;
			
			OnBeforeParse(context);
			// Attributes is null for a non-element node, so this throws unless the node is an
			// element.
			foreach (System.Xml.XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
					case "version":
						{
							// "version" is taken here and is never passed to OnReadAttribute.
							// Subclasses only see the other attributes.
							_version = attr.Value;
							break;
						}
					default:
						{
							OnReadAttribute(attr.Name, attr.Value, context);
							break;
						}
				}
			}
			foreach (System.Xml.XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name)
				{
					default:
						{
							OnReadChildNode(childNode, context);
							break;
						}
				}
			}
			OnAfterParse(context);			
		}
		
		/// <summary>
		/// Create node from current object/members.
		/// </summary>
		/// <param name="doc">Bind the node wit this XmlDocument.</param>
		/// <param name="name">XML (Element) tag name.</param>
		/// <returns>Created XmlNode</returns>
		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			// A null or empty name falls back to "user-account", the same default as WriteTo.
			if (null == name || name.Length < 1) name = "user-account"; 

			System.Xml.XmlElement node;			
			// With no document, a new one is made with this element as its root. With a given
			// document, the element is created but not appended, so the caller must attach it.
			if (null == doc)
			{
				doc = new System.Xml.XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}
			// ToXmlNode writes only "version" and calls neither OnAppendAttributes nor
			// OnAppendChildNodes. Subclass content appears only in WriteTo output.
			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version), null);			

			
			return node;
		}
		#endregion
		
		#region Parse Xml Document
		/// <summary>
		/// Parse this object and its contents from the specified IXmlReader object.
		/// </summary>
		/// <param name="reader">Source IXmlReader that read Xml objects from.</param>
		/// <exception cref="Exception" />
		public virtual void ReadFrom(System.Xml.XmlReader reader)
		{
			if (null == reader) throw new ArgumentNullException("reader");
			// Taken before MoveToNextAttribute, because after it the reader sits on an attribute
			// and Name and IsEmptyElement describe that attribute.
			bool isempty = reader.IsEmptyElement;
			string nodename = reader.Name;
			System.Collections.Hashtable context = new System.Collections.Hashtable();			
			context["_NodeName"] = nodename;
			
			OnBeforeParse(context);
			while(reader.MoveToNextAttribute())
			{				
				switch (reader.Name)
				{
					case "version":
						{
							_version = reader.Value;
							break;
						}
					default:
						{
							OnReadAttribute(reader.Name, reader.Value, context);
							break;
						}
				}
			}
			// An empty element has no end tag, so reading on would pull in the parent's or a
			// sibling's content.
			if (isempty) 
			{
				OnAfterParse(context);
				return; // empty element, no other contents to read.
			}
			bool readed = false;
			// OnReadChildNode consumes the whole child, and the default Skip() leaves the reader
			// on the node after it. The flag stops Read() from being called again, which would
			// jump over a following sibling. An override must leave the reader the same way.
			while (readed || reader.Read())
			{
				readed = false;
				// Children are consumed by OnReadChildNode, so the first EndElement met here is
				// this element's own closing tag. The reader stays on it, and the caller moves
				// past it.
				if (reader.NodeType == System.Xml.XmlNodeType.EndElement) break; // End parsing
				if (reader.NodeType != System.Xml.XmlNodeType.Element) continue; // only element node that will be parsed
				switch (reader.Name)
				{
					default:
						{
							OnReadChildNode(reader, context);
							readed = true;
							break;
						}
				}
			}
			OnAfterParse(context);
		}
		
		/// <summary>
		/// Write current members/child members to Xml writer.
		/// </summary>
		/// <param name="writer">Stream writer to write Xml to.</param>
		/// <param name="name">Xml tag name. Use null or empty string for default name/tag.</param>
		/// <exception cref="Exception" />
		public virtual void WriteTo(System.Xml.XmlWriter writer, string name)
		{
			if (null == writer) throw new ArgumentNullException("writer");
			if (null == name || name.Length < 1) name = "user-account";
			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);
			// Attributes must be written before any child content, because XmlWriter cannot add
			// attributes after an element has content.
			OnAppendAttributes(writer);			
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		#endregion

		
		/// <summary>
		/// Get this object and child objects as XML Text.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			// The output has no XML declaration and no indentation, so the text can be embedded in
			// another document.
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(builder, settings);
			this.WriteTo(writer, null);
			// Closing flushes buffered output into the builder, so without it the returned text
			// could be incomplete.
			writer.Close();
			return builder.ToString();
		}
		
		#region Custom Implementations
		/// <summary>
		/// Event that dispatched when current XML object will be parsed.
		/// </summary>
		/// <param name="context">"_NodeName" key to get the parsed node name string. For nested node tag.</param>
		protected virtual void OnBeforeParse(System.Collections.Hashtable context)
		{
			// Override this method to implement your own processing for a before parsing event
		}
		/// <summary>
		/// Event that dispatched for each attribute available.
		/// </summary>
		/// <param name="name">attribute name</param>
		/// <param name="value">attribute text value</param>
		/// <param name="context"></param>
		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context)
		{
			// Override this method to implement your own processing for a read attribute event
		}
		/// <summary>
		/// Event that dispatched for each child node available and based on System.Xml model..
		/// </summary>
		/// <param name="node">Parsed System.Xml.XmlNode.</param>
		/// <param name="context"></param>
		protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context)
		{
			// Override this method to implement your own processing for a read child node event
		}
		/// <summary>
		/// Event that dispatched for each child node available and based on native XML reader model.
		/// </summary>
		/// <param name="reader">Parsed System.Xml.XmlReader.</param>
		/// <param name="context"></param>
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context)
		{
			// Override this method to implement your own processing for a read child node event
			reader.Skip();
		}
		/// <summary>
		/// Event that dispatched when current XML object has been parsed.
		/// </summary>
		/// <param name="context"></param>
		protected virtual void OnAfterParse(System.Collections.Hashtable context)
		{			
			// Override this method to implement your own processing for a after parse event
		}
		/// <summary>
		/// Event that dispatched for each member/property in this object
		/// that should be added as attribute when generating the Xml text.
		/// </summary>
		/// <param name="writer"></param>
		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer)
		{
			// Override this method to implement your own processing for a on append attributes event
		}
		/// <summary>
		/// Event that dispatched for each member/property in this object
		/// that should be added as child node when generating the Xml text.
		/// </summary>
		/// <param name="writer"></param>
		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer)
		{
			// Override this method to implement your own processing for a on append child nodes event
		}
		#endregion
	}
}
