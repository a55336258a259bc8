using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Request
{
	/// <summary>
	///   XML node object &lt;request&gt;
	/// </summary>
	[Serializable]
	public abstract class RequestBase : IXmlDocument, IXmlNode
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
		///   XML node object &lt;payment&gt;，購物付款資訊
		/// </summary>
		public Payment Payment
		{
			get
			{
				return _payment;
			}
			set
			{
				_payment = value;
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
		///   XML node object &lt;payment&gt;，購物付款資訊
		/// </summary>
		private Payment _payment;
		
		/// <summary>
		///   Constructor.
		/// </summary>
		public RequestBase()
		{
			// The parameterless constructor makes this request its own document, since it
			// implements IXmlDocument, and children parsed later receive it as their document. The
			// other constructors keep whatever is passed, which may be null.
			_document = this;
		}
		/// <summary>
		///   Constructor.  Assign document.
		/// </summary>
		/// <param name="document">The container node document.</param>
		public RequestBase(IXmlDocument document)
		{
			_document = document;
		}
		/// <summary>
		///   Constructor.  Assign document and parent.
		/// </summary>
		/// <param name="document">The container node document.</param>
		/// <param name="parent">The parent node.</param>
		public RequestBase(IXmlDocument document, IXmlNode parent)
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
			if (node == null) throw new ArgumentNullException("node");
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			
			OnBeforeParse(context);
			
			foreach (XmlAttribute attr in node.Attributes)
			{
				// request declares no attributes of its own, so every attribute goes to
				// OnReadAttribute.
				OnReadAttribute(attr.Name, attr.Value, context);
			}
			
			foreach (XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name)
				{
				// A repeated payment element replaces the earlier one, so only the last is kept.
				// Each new Payment gets this request as its parent.
				case "payment":
					_payment = new Payment(_document, this);
					_payment.FromXmlNode(childNode);
					break;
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
		///   be set to &quot;request&quot;.  Nevertheless, you may assign the value of the
		///   static constant XML_ROOT to this parameter.  In such context, the root-element name
		///   would be &quot;request&quot;, but the user is free to change to what they
		///   like without affecting the functionality of this library.
		/// </param>
		/// <returns>An XML node.</returns>
		public virtual System.Xml.XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// Initialize the name, if not specified.
			if ((name == null) || (name.Length < 1)) name = "request";
			
			// Create a new document, if document was not specified.
			XmlElement xmlNode;
			
			// With no document, the element becomes the root of a new one. With a supplied
			// document, it is created but left unattached.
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
			
			// Appending child nodes...
			if (_payment != null) xmlNode.AppendChild(_payment.ToXmlNode(doc, "payment"));
			
			// The OnAppend hooks are not called here, so subclass additions appear only in WriteTo
			// output.
			return xmlNode;
		}
		/// <summary>
		///   Create an XML document from this object.
		/// </summary>
		/// <returns>An XmlDocument object.</returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			
			// ToXmlNode does not attach the element when given a document, so it is appended here
			// as the document root.
			doc.AppendChild(ToXmlNode(doc, null));
			
			return doc;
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
			
			// Taken before the attribute loop, because on an attribute the reader's Name changes
			// and IsEmptyElement reports false.
			bool IS_EMPTY_NODE = reader.IsEmptyElement;
			string ROOT_NAME = reader.Name;
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = ROOT_NAME;
			
			OnBeforeParse(context);
			
			while (reader.MoveToNextAttribute())
			{
				OnReadAttribute(reader.Name, reader.Value, context);
			}
			
			// A self-closing request has no end tag, so the child loop would read past it into
			// whatever follows.
			if (IS_EMPTY_NODE)
			{
				OnAfterParse(context);
				return;
			}
			
			bool IS_ALREADY_READ = false;
			
			while (IS_ALREADY_READ || reader.Read())
			{
				IS_ALREADY_READ = false;
				
				// If the current node is not an element node, continue.
				if (reader.NodeType != XmlNodeType.Element)
				{
					if (reader.NodeType == XmlNodeType.EndElement)
					{
						// Children are consumed whole, so this end tag is the request's own. The
						// reader is left on it.
						break;
					}
					
					continue;
				}
				
				switch (reader.Name)
				{
				case "payment":
					_payment = new Payment(_document, this);
					// The flag stays false here, so the loop calls Read after ReadFrom returns.
					// Payment.ReadFrom must therefore stop on the payment's last node, not beyond
					// it, or the next sibling is skipped.
					_payment.ReadFrom(reader);
					break;
				default:
					// An override must leave the reader past the child, as Skip does, because the
					// loop does not call Read before examining the next node.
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
		///   be set to &quot;request&quot;.  Nevertheless, you may assign the value of the
		///   static constant XML_ROOT to this parameter.  In such context, the root-element name
		///   would be &quot;request&quot;, but the user is free to change to what they
		///   like without affecting the functionality of this library.
		/// </param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			// Attributes, including OnAppendAttributes output, must be written before any child
			// element, since an XmlWriter cannot add attributes afterwards.
			if (writer == null) throw new ArgumentNullException("writer");
			
			// Initialize the name, if not specified.
			if ((name == null) || (name.Length < 1)) name = "request";
			
			// Start writing node.
			writer.WriteStartElement(name);
			
			// Append optional attributes...
			OnAppendAttributes(writer);
			
			// Append child nodes...
			if (_payment != null) _payment.WriteTo(writer, "payment");
			// Custom children always follow payment.
			OnAppendChildNodes(writer);
			
			// End of writing node.
			writer.WriteEndElement();
		}
		/// <summary>
		///   Load serialized XML from a stream.
		///   NOTE: A simple form of technique is
		///	  to move XML cursor to the beginning-tag element of the object
		///	  to be loaded.
		/// </summary>
		/// <param name="stream">The Stream to load from.</param>
		public virtual void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// With no resolver, external entities and DTDs referenced by the input are not
			// fetched.
			reader.XmlResolver = null;
			
			// MoveToContent skips the declaration, comments and whitespace, so ReadFrom starts on
			// the root element with its attributes.
			reader.MoveToContent();
			ReadFrom(reader);
		}
		/// <summary>
		///   Load serialized XML content from the specified file name.
		///   NOTE: A simple form of technique is
		///	  to move XML cursor to the beginning-tag element of the object
		///	  to be loaded.
		/// </summary>
		/// <param name="fileName">The name of the file.</param>
		public virtual void Load(string fileName)
		{
			// The file is opened read-only with a 1048576-byte (1 MiB) buffer, and other readers
			// may open it at the same time.
			XmlTextReader reader = new XmlTextReader(new FileStream(
				fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576
			));
			try
			{
				reader.XmlResolver = null;
				
				reader.MoveToContent();
				ReadFrom(reader);
			}
			finally
			{
				reader.Close();
			}
		}
		/// <summary>
		///   Load serialized XML content from the specified TextReader.
		///   NOTE: A simple form of technique is
		///	  to move XML cursor to the beginning-tag element of the object
		///	  to be loaded.
		/// </summary>
		/// <param name="txtReader">A TextReader.</param>
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			
			reader.MoveToContent();
			ReadFrom(reader);
		}
		/// <summary>
		///   Load serialized XML content from a string.
		///   NOTE: A simple form of technique is
		///	  to move XML cursor to the beginning-tag element of the object
		///	  to be loaded.
		/// </summary>
		/// <param name="xml">XML string.</param>
		public virtual void LoadXml(string xml)
		{
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			
			reader.MoveToContent();
			ReadFrom(reader);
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
			// Produces a one-line fragment under the default name, with no XML declaration.
			settings.OmitXmlDeclaration = true;
			
			// Create string writer.
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			
			// Write this node.
			this.WriteTo(writer, null);
			
			// Close flushes the writer into sb. Read the builder only after this.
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
