using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendInvalidPaymentInfo.Response
{
	/// <summary>
	///   Represents the &lt;payment&gt; XML node.
	/// </summary>
	[Serializable]
	public abstract class PaymentBase : IXmlNode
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
		///   Represented an XML-node-name property.
		/// </summary>
		public string SeqNo
		{
			get
			{
				return _seqNo;
			}
			set
			{
				_seqNo = value;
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
		///   Represented an XML-node-name property.
		/// </summary>
		private string _seqNo = null;
		
		/// <summary>
		///   Constructor.
		/// </summary>
		public PaymentBase()
		{
		}
		/// <summary>
		///   Constructor.  Assign document.
		/// </summary>
		/// <param name="document">The container node document.</param>
		public PaymentBase(IXmlDocument document)
		{
			_document = document;
		}
		/// <summary>
		///   Constructor.  Assign document and parent.
		/// </summary>
		/// <param name="document">The container node document.</param>
		/// <param name="parent">The parent node.</param>
		public PaymentBase(IXmlDocument document, IXmlNode parent)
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
			// seq-no is the only attribute handled here. Every other attribute and every child
			// node goes to the hooks, which ignore them unless overridden.
			if (node == null) throw new ArgumentNullException("node");
			
			Hashtable context = new Hashtable();
			// The hooks receive the element name actually found, which need not be payment.
			context["_NodeName"] = node.Name;
			
			OnBeforeParse(context);
			
			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
				case "seq-no":
					_seqNo = attr.Value;
					break;
				default:
					OnReadAttribute(attr.Name, attr.Value, context);
					break;
				}
			}
			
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
		///   be set to &quot;payment&quot;.  Nevertheless, you may assign the value of the
		///   static constant XML_ROOT to this parameter.  In such context, the root-element name
		///   would be &quot;payment&quot;, but the user is free to change to what they
		///   like without affecting the functionality of this library.
		/// </param>
		/// <returns>An XML node.</returns>
		public virtual System.Xml.XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// Initialize the name, if not specified.
			if ((name == null) || (name.Length < 1)) name = "payment";
			
			// Create a new document, if document was not specified.
			XmlElement xmlNode;
			
			// With no document, the element becomes the root of a new one. With a supplied
			// document, it is created but not attached, so the caller must append it.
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
			DomHelper.AddAttribute(xmlNode, "seq-no", TypeConvert.ToString(_seqNo), null);
			
			// OnAppendAttributes and OnAppendChildNodes are not called here, so subclass additions
			// appear only in WriteTo output.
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
			
			// Captured before moving to attributes, since on an attribute Name changes and
			// IsEmptyElement is false.
			bool IS_EMPTY_NODE = reader.IsEmptyElement;
			string ROOT_NAME = reader.Name;
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = ROOT_NAME;
			
			OnBeforeParse(context);
			
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
				case "seq-no":
					_seqNo = reader.Value;
					break;
				default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}
			
			// A self-closing payment has no end tag to stop the loop below, so return before
			// reading further.
			if (IS_EMPTY_NODE)
			{
				OnAfterParse(context);
				return;
			}
			
			bool IS_ALREADY_READ = false;
			
			// After a hook has skipped a child, the reader already sits on the next node. The flag
			// stops Read from passing over it.
			while (IS_ALREADY_READ || reader.Read())
			{
				IS_ALREADY_READ = false;
				
				// If the current node is not an element node, continue.
				if (reader.NodeType != XmlNodeType.Element)
				{
					if (reader.NodeType == XmlNodeType.EndElement)
					{
						// Children are consumed whole, so this end tag is the payment's own. The
						// reader stays on it for the caller to move past.
						break;
					}
					
					continue;
				}
				
				switch (reader.Name)
				{
				default:
					// Overrides must move the reader past the whole child, as Skip does, or the
					// loop will see the same element again.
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
		///   be set to &quot;payment&quot;.  Nevertheless, you may assign the value of the
		///   static constant XML_ROOT to this parameter.  In such context, the root-element name
		///   would be &quot;payment&quot;, but the user is free to change to what they
		///   like without affecting the functionality of this library.
		/// </param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			// Attributes go before child content, because an XmlWriter cannot add attributes after
			// element content has begun.
			if (writer == null) throw new ArgumentNullException("writer");
			
			// Initialize the name, if not specified.
			if ((name == null) || (name.Length < 1)) name = "payment";
			
			// Start writing node.
			writer.WriteStartElement(name);
			
			// Append node attributes...
			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo), null);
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
			// This yields a one-line fragment under the default name, without an XML declaration.
			settings.OmitXmlDeclaration = true;
			
			// Create string writer.
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			
			// Write this node.
			this.WriteTo(writer, null);
			
			// Close flushes pending output into sb. Without it the returned string may be cut
			// short.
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
