using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Response
{
	/// <summary>
	///   Represents the &lt;roaming-info&gt; XML node.
	/// </summary>
	[Serializable]
	public abstract class RoamingInfoBase : IXmlNode
	{
		/// <summary>
		///   Container node document.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get
			{
				return _document;
			}
			set
			{
				_document = value;
			}
		}
		/// <summary>
		///   Parent node.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}
		
		/// <summary>
		///   03:查詢   04:註冊  07:登入  08:登出
		/// </summary>
		public string Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}
		
		/// <summary>
		///   개인정보 항목
		/// </summary>
		public string Data
		{
			get
			{
				return _data;
			}
			set
			{
				_data = value;
			}
		}
		
		/// <summary>
		///   항목 버전
		/// </summary>
		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}
		
		
		/// <summary>
		///   Represents the node document.
		/// </summary>
		private IXmlDocument _document = null;
		/// <summary>
		///   Represents the parent node.
		/// </summary>
		private IXmlNode _parent = null;
		
		/// <summary>
		///   03:查詢   04:註冊  07:登入  08:登出
		/// </summary>
		private string _type = null;
		/// <summary>
		///   개인정보 항목
		/// </summary>
		private string _data = null;
		/// <summary>
		///   항목 버전
		/// </summary>
		private string _version = null;
		
		/// <summary>
		///   Constructor.
		/// </summary>
		public RoamingInfoBase()
		{
		}
		/// <summary>
		///   Constructor.  Assign document.
		/// </summary>
		/// <param name="document">The container node document.</param>
		public RoamingInfoBase(IXmlDocument document)
		{
			_document = document;
		}
		/// <summary>
		///   Constructor.  Assign document and parent.
		/// </summary>
		/// <param name="document">The container node document.</param>
		/// <param name="parent">The parent node.</param>
		public RoamingInfoBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		/// <summary>
		///   Deserialize properties (attributes and child nodes).
		/// </summary>
		/// <param name="node">
		///   The node used to initialize the object.
		/// </param>
		public virtual void FromXmlNode(XmlNode node)
		{
			// Only type, data and version are read here. Any other attribute, and every child
			// node, goes to the hooks, which do nothing unless overridden, so that content is lost
			// on a round trip.
			if (node == null) throw new ArgumentNullException("node");
			
			Hashtable context = new Hashtable();
			// The hooks get the element name actually found, because callers may read or write
			// this node under a name other than roaming-info.
			context["_NodeName"] = node.Name;
			
			OnBeforeParse(context);
			
			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
				case "type":
					_type = attr.Value;
					break;
				case "data":
					_data = attr.Value;
					break;
				case "version":
					_version = attr.Value;
					break;
				default:
					OnReadAttribute(attr.Name, attr.Value, context);
					break;
				}
			}
			
			// No child element is known here, so every child, including text and comment nodes, is
			// handed to OnReadChildNode.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name)
				{
				default:
					OnReadChildNode(childNode, context);
					break;
				}
			}
			
			OnAfterParse(context);
		}
		/// <summary>
		///   Create an XML node from this object.
		/// </summary>
		/// <param name="doc">
		///   The document used to create a new node element.  It will create a new
		///   document element if the assigned value is NULL.
		/// </param>
		///	<param name="name">
		///   The root-element name of the returned node.  This should usually
		///   be set to &quot;roaming-info&quot;.  Nevertheless, you may assign the value of the
		///   static constant XML_ROOT to this parameter.  In such context, the root-element name
		///   would be &quot;roaming-info&quot;, but the user is free to change to what they
		///   like without affecting the functionality of this library.
		/// </param>
		/// <returns>An XML node.</returns>
		public virtual System.Xml.XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// Initialize the name, if not specified.
			if ((name == null) || (name.Length < 1)) name = "roaming-info";
			
			// Create a new document, if document was not specified.
			XmlElement xmlNode;
			
			// Without a document, a new one is made and the element becomes its root. With a
			// supplied document, the element is only created, and the caller must attach it.
			if (doc == null)
			{
				doc = new XmlDocument();
				xmlNode = doc.CreateElement(name);
				doc.AppendChild(xmlNode);
			}
			else
			{
				xmlNode = doc.CreateElement(name);
			}
			
			// Appending node attributes...
			DomHelper.AddAttribute(xmlNode, "type", TypeConvert.ToString(_type), null);
			DomHelper.AddAttribute(xmlNode, "data", TypeConvert.ToString(_data), null);
			DomHelper.AddAttribute(xmlNode, "version", TypeConvert.ToString(_version), null);
			
			// The OnAppend hooks are not called here, so anything a subclass adds shows up only in
			// WriteTo output.
			return xmlNode;
		}
		/// <summary>
		///   Deserialize a node using the .NET default XML Reader.
		/// </summary>
		/// <param name="reader">
		///   The .NET default XML reader used to read the current node element and
		///   its children.
		/// </param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			
			// Both values are taken before the attribute loop, because moving onto an attribute
			// changes Name and makes IsEmptyElement report false.
			bool IS_EMPTY_NODE = reader.IsEmptyElement;
			string ROOT_NAME = reader.Name;
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = ROOT_NAME;
			
			OnBeforeParse(context);
			
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
				case "type":
					_type = reader.Value;
					break;
				case "data":
					_data = reader.Value;
					break;
				case "version":
					_version = reader.Value;
					break;
				default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}
			
			// A self-closing element has no end tag, so the child loop would run on into following
			// siblings or the parent's end tag. Stop here instead.
			if (IS_EMPTY_NODE)
			{
				OnAfterParse(context);
				return;
			}
			
			bool IS_ALREADY_READ = false;
			
			// IS_ALREADY_READ is set after a hook has moved the reader past a child (Skip leaves
			// it on the next node). Read is then not called again, so that next node is not
			// skipped.
			while (IS_ALREADY_READ || reader.Read())
			{
				IS_ALREADY_READ = false;
				
				// If the current node is not an element node, continue.
				if (reader.NodeType != XmlNodeType.Element)
				{
					if (reader.NodeType == XmlNodeType.EndElement)
					{
						// Each child is consumed whole, so the first end tag met is this element's
						// own. The reader is left on it, and the caller's next Read moves past it.
						break;
					}
					
					// Text, whitespace, comments and other non-element content are ignored.
					continue;
				}
				
				switch (reader.Name)
				{
				default:
					// An override must leave the reader just past the child, as Skip does, because
					// the loop examines the current node without calling Read.
					OnReadChildNode(reader, context);
					IS_ALREADY_READ = true;
					break;
				}
			}
			
			OnAfterParse(context);
		}
		/// <summary>
		///   Serialize this object using the .NET default XML Writer.
		/// </summary>
		/// <param name="writer">.NET default XML writer.</param>
		///	<param name="name">
		///   The root-element name of the node to be written.  This should usually
		///   be set to &quot;roaming-info&quot;.  Nevertheless, you may assign the value of the
		///   static constant XML_ROOT to this parameter.  In such context, the root-element name
		///   would be &quot;roaming-info&quot;, but the user is free to change to what they
		///   like without affecting the functionality of this library.
		/// </param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			// Attributes, including those from OnAppendAttributes, must be written before
			// OnAppendChildNodes, because an XmlWriter cannot add attributes once element content
			// has started.
			if (writer == null) throw new ArgumentNullException("writer");
			
			// Initialize the name, if not specified.
			if ((name == null) || (name.Length < 1)) name = "roaming-info";
			
			// Start writing node.
			writer.WriteStartElement(name);
			
			// Append node attributes...
			XmlWriterHelper.AddAttribute(writer, "type", TypeConvert.ToString(_type), null);
			XmlWriterHelper.AddAttribute(writer, "data", TypeConvert.ToString(_data), null);
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);
			// Append optional attributes...
			OnAppendAttributes(writer);
			
			// Append child nodes...
			OnAppendChildNodes(writer);
			
			// End of writing node.
			writer.WriteEndElement();
		}
		
		/// <summary>
		///   Get the string representation of this node XML element.
		/// </summary>
		/// <returns>String representation of this node element.</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			
			// Assign settings.
			settings.Indent = false;
			// The result is a bare, single-line element under the default name, with no XML
			// declaration, so it can be embedded in other text.
			settings.OmitXmlDeclaration = true;
			
			// Create string writer.
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			
			// Write this node.
			this.WriteTo(writer, null);
			
			// Closing flushes the writer, and reading sb before this could return incomplete
			// output.
			writer.Close();
			
			return sb.ToString();
		}
		/// <summary>
		///   Called prior to deserialization.
		/// </summary>
		/// <param name="context">
		///   A context object, which is shared from OnBeforeParse to OnAfterParse.
		/// </param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
			;
		}
		/// <summary>
		///   Called when an attribute has deserialized.
		/// </summary>
		/// <param name="name">
		///   The deserialized attribute name.
		/// </param>
		/// <param name="value">
		///   The deserialized attribute value.
		/// </param>
		/// <param name="context">
		///   A context object, which is shared from OnBeforeParse to OnAfterParse.
		/// </param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
			;
		}
		/// <summary>
		///   Called when a child node (.NET XmlNode) needs to deserialize.
		/// </summary>
		/// <param name="node">
		///   The .NET XmlNode.
		/// </param>
		/// <param name="context">
		///   A context object, which is shared from OnBeforeParse to OnAfterParse.
		/// </param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
			;
		}
		/// <summary>
		///   Called when a child node needs to deserialize.  You are responsible for
		///   movingthe cursor before control return.
		/// </summary>
		/// <param name="reader">
		///   The XML reader.
		/// </param>
		/// <param name="context">
		///   A context object, which is shared from OnBeforeParse to OnAfterParse.
		/// </param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Move cursor.
			reader.Skip();
		}
		/// <summary>
		///   Called after deserialization is complete.
		/// </summary>
		/// <param name="context">
		///   A context object, which is shared from OnBeforeParse to OnAfterParse.
		/// </param>
		protected virtual void OnAfterParse(Hashtable context)
		{
			;
		}
		/// <summary>
		///   Called for optional XML-writing attributes.
		/// </summary>
		/// <param name="writer">
		///   .NET XML writer.
		/// </param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
			;
		}
		/// <summary>
		///   Called for optional XML-writing child nodes.  You are responsible for
		///   writing all child nodes using the assigned writer.
		/// </summary>
		/// <param name="writer">
		///   .NET XML writer.
		/// </param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
			;
		}
	}
}
