/*
 * Holds the old-password and new-password attributes of a <user-account> request element and
 * converts them to and from XML. It works either through a DOM node (FromXmlNode, ToXmlNode) or
 * through a streaming reader and writer (ReadFrom, WriteTo). Both values travel as attributes
 * rather than child elements. Any other attribute or child goes to overridable hooks, which share
 * a Hashtable context keyed by _NodeName.
 */
using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountPassword.Request
{
	/// <summary>
	/// XmlNode object: <user-account>
	/// </summary>
	[Serializable]
	public abstract class UserAccountBase : IXmlNode
	{
		private IXmlDocument _document = null;
		/// <summary>
		/// Get/Se the document the node belongs to.
		/// </summary>
		public virtual IXmlDocument Document
		{
			set { _document = value; }
			get { return _document; }
		}
		
		#region members and their accessors
		private IXmlNode _parent = null;
		/// <summary>
		/// Get/Set the node's owner node
		/// </summary>
		public virtual IXmlNode Parent
		{
			set { _parent = value; }
			get { return _parent; }
		}
		/// <summary>
		/// Both password fields stay null when their attribute is absent, because neither reader
		/// clears them before parsing.
		/// </summary>
		private string _oldPassword = null;
		/// <summary>
		/// <old-password> {1}
		/// </summary>
		public string OldPassword
		{
			set { _oldPassword = value; }
			get { return _oldPassword; }
		}
		private string _newPassword = null;
		/// <summary>
		/// <new-password> {1}
		/// </summary>
		public string NewPassword
		{
			set { _newPassword = value; }
			get { return _newPassword; }
		}
		#endregion
		
		public UserAccountBase()
		{}
		
		public UserAccountBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public UserAccountBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		
		/// <summary>
		/// Construct this object from XmlNode
		/// </summary>
		/// <param name="node"></param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null) throw new ArgumentNullException("node");
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			
			OnBeforeParse(context);
			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
				// Attribute names are matched exactly and case-sensitively, so an attribute named
				// Old-Password falls to OnReadAttribute, whose default drops it.
				case "old-password":
					_oldPassword = attr.Value;
					break;
				case "new-password":
					_newPassword = attr.Value;
					break;
				default: OnReadAttribute(attr.Name, attr.Value, context);
					break;
				}
			}
			
			foreach(XmlNode xn in node.ChildNodes)
			{
				switch(xn.Name)
				{
				default: OnReadChildNode(xn, context);
					break;
				}
			}
			
			OnAfterParse(context);
		}
		
		/// <summary>
		/// Convert this object to XmlNode
		/// </summary>
		/// <returns></returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)
				name = "user-account";
			
			XmlElement node;
			// Without a document, the element becomes the root of a new one; with a document, it
			// is created unattached and the caller must append it.
			if(doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}
			
			// Both attributes are added from the fields in this order; ToXmlNode calls none of the
			// On hooks.
			DomHelper.AddAttribute(node, "old-password", TypeConvert.ToString(_oldPassword));
			DomHelper.AddAttribute(node, "new-password", TypeConvert.ToString(_newPassword));
			
			return node;
		}
		
		/// <summary>
		/// Construct this object from XmlReader
		/// </summary>
		/// <param name="reader"></param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");
	    	// Captured before MoveToNextAttribute, because the reader then sits on an attribute,
	    	// and IsEmptyElement and Name describe that attribute.
	    	bool isEmpty = reader.IsEmptyElement;
	    	string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			
			OnBeforeParse(context);
			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
				case "old-password":
					_oldPassword = reader.Value;
					break;
				case "new-password":
					_newPassword = reader.Value;
					break;
				default: OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}
			
			// For <user-account old-password="a" new-password="b"/>, both fields are set above and
			// the method returns with the reader still on the last attribute.
			if(isEmpty)
			{
				OnAfterParse(context);
				return;
			}
			
			bool bypassRead = false;
			// Reads until this element's EndElement; text, whitespace and comments fall through to
			// continue.
			while(bypassRead || reader.Read())
			{
				bypassRead = false;
				if(reader.NodeType == XmlNodeType.EndElement)
				{break;}
				if(reader.NodeType == XmlNodeType.Element)
				{
					switch(reader.Name)
					{
					// The default hook's Skip already advances past the child, so bypassRead stops
					// the next Read from passing over a sibling; an override must leave the reader
					// on the node after the child.
					default: OnReadChildNode(reader, context); bypassRead = true; continue;
					}
				}
				continue;
			}
			
			OnAfterParse(context);
		}
		
		/// <summary>
		/// Write this object to a XML file
		/// </summary>
		/// <param name="writer"></param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw new ArgumentNullException("writer");
			if(name == null || name.Length < 1)
				name = "user-account";
			
			writer.WriteStartElement(name);
			
			// Attributes go out before OnAppendChildNodes, because XmlWriter takes attributes only
			// before element content.
			XmlWriterHelper.AddAttribute(writer, "old-password", TypeConvert.ToString(_oldPassword));
			XmlWriterHelper.AddAttribute(writer, "new-password", TypeConvert.ToString(_newPassword));
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}
		
		public override string ToString()
		{
			XmlWriterSettings ws = new XmlWriterSettings();
			ws.Indent = false;
			ws.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter xw = XmlWriter.Create(sb, ws);
			
			// A null name makes WriteTo use "user-account"; Close flushes the writer so the
			// StringBuilder holds the complete element, with no XML declaration.
			WriteTo(xw, null);
			xw.Close();
			
			return sb.ToString();
		}
		
		//Protected methods
		protected virtual void OnBeforeParse(Hashtable context)
		{}
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{}
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{}
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip moves the reader past the whole child subtree and leaves it on the following
			// node.
			reader.Skip();
		}
		protected virtual void OnAfterParse(Hashtable context)
		{}
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{}
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{}
	}
}
