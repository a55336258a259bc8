using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Response
{

	/// <summary>
	/// This is the base class for <see cref="UserAccount" />.
	/// Contains all node and attribute definitions in <see cref="UserAccount" />.
	/// The behavior of <see cref="UserAccount" /> will never be changed even if the definition of <see cref="UserAccountBase" /> is changed.
	/// Please note that the class <see cref="UserAccount" /> defines its members for customization, too.
	/// Please assign each value to the node/attribute variable as same as XML schema for proper serialization.
	/// </summary>
	/// <example>
	/// The following codes will be generated from the describing model (#XML).
	/// 
	/// <code>
	/// #Namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Response;
	/// 
	/// #XML: 
	/// &lt;user-account id="...">
	/// &lt;/user-account>
	/// #/
	/// 
	/// Local _document = this;
	/// Local _parent = null;
	/// 
	/// Node UserAccount() {
	///   string id = null;
	/// }
	/// </code>
	/// </example>
	[Serializable]
	public abstract class UserAccountBase : IXmlNode
	{

		/// <summary>
		/// The 'document' which this node belongs to.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		/// <summary>
		/// The parent node which this node belongs to.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// The XML attribute value of 'id'.
		/// </summary>
		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}
        #region Node Member Variables

		/// <summary>
		/// The 'document' which this node belongs to.
		/// </summary>
		private IXmlDocument _document = null;

		/// <summary>
		/// The parent node which this node belongs to.
		/// </summary>
		private IXmlNode _parent = null;

		/// <summary>
		/// The XML attribute value of 'id'.
		/// </summary>
		private string _id = null;

		/// <summary>
		/// Default constructor.
		/// Instantiates without document and parent node.
		/// </summary>
		public UserAccountBase()
		{
		}

		/// <summary>
		/// Constructor.
		/// Instantiates without parent node.
		/// </summary>
		/// <param name="document">The IXmlDocument object.</param>
		public UserAccountBase(IXmlDocument document)
		{
			// This class is not an IXmlDocument, so the parameterless constructor leaves Document
			// null. A document is only set through here or through the property.
			_document = document;
		}

		/// <summary>
		/// Constructor.
		/// Instantiates with both document and parent node.
		/// </summary>
		/// <param name="document">The IXmlDocument object.</param>
		/// <param name="parent">The 'parent' node of this node.</param>
		public UserAccountBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Member Methods - Conversion from/to XML

		/// <summary>
		/// Parses attributes and child nodes from the XmlNode object.
		/// </summary>
		/// <param name="node">XML node which has attributes and child nodes.</param>
		/// <remarks>
		/// <para>
		/// Please note that the UserAccountBase class creates the member variables.
		/// </para>
		/// </remarks>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null) throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			// Stores the element name actually read. It can differ from "user-account" because
			// ToXmlNode and WriteTo accept other names.
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			// The node must be an element, since Attributes is null for other node types. If there
			// is no 'id' attribute, _id keeps its earlier value.
			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					// Matched on the qualified name, so a prefixed 'x:id' is passed to
					// OnReadAttribute.
					case "id":
						_id = attr.Value;
						break;
				
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}

			}

			// All child node types reach the hook here, including text and whitespace. ReadFrom
			// passes only elements.
			foreach(XmlNode node1 in node.ChildNodes)
			{
				switch(node1.Name)
				{
					default:
						OnReadChildNode(node1, context);
						break;
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// Creates XmlNode object with attributes and child nodes.
		/// </summary>
		/// <param name="doc">XmlDocument object which this XmlNode object belongs to.
		/// If not specified, XmlNode will be created with a new XmlDocument.</param>
		/// <param name="name">The name of this XmlNode object. If not specified, 'user-account' will be used.</param>
		/// <returns>The created XmlNode object.</returns>
		/// <remarks>
		/// <para>Please note that the UserAccountBase class creates the member variables only.
		/// Inherited classes (child classes of UserAccountBase) will create descendant nodes and attributes associated with.</para>
		/// </remarks>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)	name = "user-account";

			XmlElement node;
			// Only a new document gets the element as its root. With the caller's document, the
			// element is returned unattached for the caller to insert.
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

			// Only 'id' is written here, and the OnAppend hooks run only from WriteTo.
			DomHelper.AddAttribute(node, "id", TypeConvert.ToString(_id), null);

			return node;
		}
		#endregion

		#region Member Methods - XML I/O

		/// <summary>
		/// Reads attributes and child nodes from the XmlReader object.
		/// </summary>
		/// <param name="reader">The XmlReader object which needs to be positioned at the beginning of this node
		/// when this method called.</param>
		/// <remarks>
		/// <para>Please note that the UserAccountBase class creates the member variables only.
		/// Inherited classes (child classes of UserAccountBase) will create descendant nodes and attributes associated with.</para>
		/// </remarks>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");

			// Both values must be read before moving to the attributes, which changes
			// IsEmptyElement to false and Name to the attribute's name.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;

			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "id":
						_id = reader.Value;
						break;
				
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// A self-closing element has no end tag, so the loop below would read past it into the
			// following content.
			if(isEmpty)
			{
				OnAfterParse(context);
				return;
			}

			bool skipRead = false;

			// skipRead stops a second Read after OnReadChildNode, which already leaves the reader
			// on the node after the child. Reading again would step over a sibling or this
			// element's end tag.
			while(skipRead || reader.Read())
			{
				skipRead = false;

				// Children are consumed whole, so the first EndElement here is this element's own.
				// The reader stays on it.
				if(reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}
			
				// Non-element nodes between children, such as text or comments, are ignored.
				if(reader.NodeType != XmlNodeType.Element) 
					continue;

				switch(reader.Name)
				{
					default:
						// An override must consume the entire child and leave the reader on the
						// following node, as Skip does.
						OnReadChildNode(reader, context);
						skipRead = true;
						break;
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// Writes attributes and child nodes to the XmlWriter object.
		/// </summary>
		/// <param name="writer">The XmlWriter object. It will remain at the same state when this method called.</param>
		/// <param name="name">The XML node name. If not specified, 'user-account' will be used.</param>
		/// <remarks>
		/// <para>Please note that the UserAccountBase class creates the member variables only.
		/// Inherited classes (child classes of UserAccountBase) will create descendant nodes and attributes associated with.</para>
		/// </remarks>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1)	name = "user-account";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(_id), null);

			// Attributes must precede child content, because XmlWriter cannot add attributes after
			// the start tag is closed.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			// Hooks must leave the writer at the depth they received it, or this closes the wrong
			// element.
			writer.WriteEndElement();
		}
		#endregion

		#region System.Object Implement / Override

		/// <summary>
		/// Overrides System.Object.ToString().
		/// </summary>
		/// <returns>Created XML data as a string (UTF-8 without BOM).</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			// Produces a single-line fragment with no '<?xml ...?>' prefix.
			settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			XmlWriter w = XmlWriter.Create(sb, settings);
			WriteTo(w, null);
			// Close flushes the writer into the StringBuilder before it is read.
			w.Close();

			return sb.ToString();
		}
		#endregion

		#region Implement

		/// <summary>
		/// Overrides this method when an inherited class needs to set additional parser values when this node has been parsed
		/// and before reading any of attribute and members are performed. To set an additional member, please use the argument
		/// <c>context</c>. For example...
		/// <example>
		/// <code>context["HasChild"] = true;</code>
		/// </example>
		/// </summary>
		/// <param name="context">The parser context. Never instantiated with 'null'.</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// Overrides this method when an inherited class needs to set additional parser values when an attribute of this node
		/// has been detected. To set an additional member, please use the argument <c>context</c>. For example...
		/// <example>
		/// <code>context["HasChild"] = true;</code>
		/// </example>
		/// </summary>
		/// <param name="name">The name of the attribute detected.</param>
		/// <param name="value">The value of the attribute detected.</param>
		/// <param name="context">The parser context. Never instantiated with 'null'.</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		/// <summary>
		/// Overrides this method when an inherited class needs to detect a child node of this node and parse from it.
		/// To set an additional member, please use the argument <c>context</c>. For example...
		/// <example>
		/// <code>context["HasChild"] = true;</code>
		/// </example>
		/// </summary>
		/// <param name="node">The child node detected.</param>
		/// <param name="context">The parser context. Never instantiated with 'null'.</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// Overrides this method when an inherited class needs to detect a child node of this node and parse from it without
		/// using DOM (XMLNode). To set an additional member, please use the argument <c>context</c>. For example...
		/// <example>
		/// <code>context["HasChild"] = true;</code>
		/// </example>
		/// </summary>
		/// <param name="reader">The reader object to read this node. Just had the child node was skipped if not overridden.
		/// It will not be instantiated with 'null'.</param>
		/// <param name="context">The parser context. Never instantiated with 'null'.</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip consumes the child's whole subtree, so ReadFrom must not call Read again
			// afterwards.
			reader.Skip();
		}

		/// <summary>
		/// Overrides this method when an inherited class needs to set additional parser values when this node has been parsed.
		/// To set an additional member, please use the argument <c>context</c>. For example...
		/// <example>
		/// <code>context["HasChild"] = true;</code>
		/// </example>
		/// </summary>
		/// <param name="context">The parser context. Never instantiated with 'null'.</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		/// <summary>
		/// Overrides this method when an inherited class needs to add an additional attribute to the node.
		/// DO NOT completes this method.
		/// Just close the start tag by calling writer.WriteEndElement().
		/// Or child nodes will not be written even if OnAppendChildNodes was overridden and performed.
		/// </summary>
		/// <param name="writer">XmlWriter object which now at the position between two attributes.</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// Overrides this method when an inherited class needs to add an additional node as a child.
		/// DO NOT completes this method.
		/// Just close the start tag by calling writer.WriteEndElement() in the base method.
		/// </summary>
		/// <param name="writer">XmlWriter object which now at the position between the start tag and the end tag.</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}
		#endregion

	}


} // Brinovik.Platform.Share.GaldeVel.RegisterAccount.Response
