using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Response
{

	/// <summary>
	/// This is the base class for <see cref="Result" />.
	/// Contains all node and attribute definitions in <see cref="Result" />.
	/// The behavior of <see cref="Result" /> will never be changed even if the definition of <see cref="ResultBase" /> is changed.
	/// Please note that the class <see cref="Result" /> defines its members for customization, too.
	/// Please assign each value to the node/attribute variable as same as XML schema for proper serialization.
	/// </summary>
	/// <example>
	/// The following codes will be generated from the describing model (#XML).
	/// 
	/// <code>
	/// #Namespace Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Response;
	/// 
	/// #XML: 
	/// &lt;result code="...">
	/// &lt;/result>
	/// #/
	/// 
	/// Local _document = this;
	/// Local _parent = null;
	/// 
	/// Node Result() {
	///   string code = null;
	/// }
	/// </code>
	/// </example>
	[Serializable]
	public abstract class ResultBase : IXmlDocument, IXmlNode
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
		/// The XML attribute value of 'code'.
		/// </summary>
		public string Code
		{
			get { return _code; }
			set { _code = value; }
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
		/// The XML attribute value of 'code'.
		/// </summary>
		private string _code = null;

		/// <summary>
		/// Default constructor.
		/// Instantiates with the document of itself.
		/// </summary>
		public ResultBase()
		{
			// This class is itself an IXmlDocument, so a Result built with no arguments is its own
			// document root. The other constructors take the document from the caller.
			_document = this;
		}

		/// <summary>
		/// Constructor.
		/// Instantiates without parent node.
		/// </summary>
		/// <param name="document">The IXmlDocument object.</param>
		public ResultBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// Constructor.
		/// Instantiates with both document and parent node.
		/// </summary>
		/// <param name="document">The IXmlDocument object.</param>
		/// <param name="parent">The 'parent' node of this node.</param>
		public ResultBase(IXmlDocument document, IXmlNode parent)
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
		/// Please note that the ResultBase class creates the member variables.
		/// </para>
		/// </remarks>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null) throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			// Stores the element name actually read. It can differ from "result" because ToXmlNode
			// and WriteTo accept other names, and hooks can read it from the context.
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			// The node must be an element, since Attributes is null for other node types. If there
			// is no 'code' attribute, _code keeps its earlier value and is not reset.
			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					// Matching is on the qualified name, so a prefixed attribute such as 'x:code'
					// goes to OnReadAttribute.
					case "code":
						_code = attr.Value;
						break;
				
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}

			}

			// Every child reaches OnReadChildNode, including text, comments and whitespace. Unlike
			// ReadFrom, no node types are filtered out here.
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
		/// <param name="name">The name of this XmlNode object. If not specified, 'result' will be used.</param>
		/// <returns>The created XmlNode object.</returns>
		/// <remarks>
		/// <para>Please note that the ResultBase class creates the member variables only.
		/// Inherited classes (child classes of ResultBase) will create descendant nodes and attributes associated with.</para>
		/// </remarks>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)	name = "result";

			XmlElement node;
			// With no document, a new one is made and the element becomes its root. With the
			// caller's document, the element is created but not appended, so the caller must
			// insert it.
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

			// Only the 'code' attribute is produced here. OnAppendAttributes and
			// OnAppendChildNodes are called only from WriteTo.
			DomHelper.AddAttribute(node, "code", TypeConvert.ToString(_code), null);

			return node;
		}

		/// <summary>
		/// Creates a new XmlDocument object which has this node as its root.
		/// </summary>
		/// <returns>The created XmlDocument object.</returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// The node is created from this same doc because XmlDocument.AppendChild rejects a
			// node owned by another document. Passing null would root it in a separate document.
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}
		#endregion

		#region Member Methods - XML I/O

		/// <summary>
		/// Reads attributes and child nodes from the XmlReader object.
		/// </summary>
		/// <param name="reader">The XmlReader object which needs to be positioned at the beginning of this node
		/// when this method called.</param>
		/// <remarks>
		/// <para>Please note that the ResultBase class creates the member variables only.
		/// Inherited classes (child classes of ResultBase) will create descendant nodes and attributes associated with.</para>
		/// </remarks>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");

			// Both values must be read before MoveToNextAttribute. Once the reader is on an
			// attribute, IsEmptyElement is false and Name is the attribute's name.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;

			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "code":
						_code = reader.Value;
						break;
				
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// A self-closing element has no end tag, so the loop below would read past it into the
			// content that follows.
			if(isEmpty)
			{
				OnAfterParse(context);
				return;
			}

			bool skipRead = false;

			// skipRead is set after OnReadChildNode because the default Skip already leaves the
			// reader on the node after the child. Calling Read again would step over that node,
			// which may be a sibling or this element's own end tag.
			while(skipRead || reader.Read())
			{
				skipRead = false;

				// Children are consumed whole, so the first EndElement seen here is this element's
				// own. The reader is left on it, not past it.
				if(reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}
			
				// Text, whitespace, comments and processing instructions between children are
				// ignored.
				if(reader.NodeType != XmlNodeType.Element) 
					continue;

				switch(reader.Name)
				{
					default:
						// An override must consume the whole child and leave the reader on the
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
		/// <param name="name">The XML node name. If not specified, 'result' will be used.</param>
		/// <remarks>
		/// <para>Please note that the ResultBase class creates the member variables only.
		/// Inherited classes (child classes of ResultBase) will create descendant nodes and attributes associated with.</para>
		/// </remarks>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1)	name = "result";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code), null);

			// Attributes must be written before any child content, because XmlWriter cannot add
			// attributes once content has closed the start tag.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			// This closes the element started above, so both hooks must leave the writer at the
			// depth they received it.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Loads XML data from the stream. The stream does not need to have UTF-8 encoding.
		/// XML will be loaded with encoding which the stream has.
		/// </summary>
		/// <param name="stream">The Stream object contains XML text.</param>
		public virtual void Load(Stream stream)
		{
			// The reader is never closed, so the caller's stream stays open after loading.
			XmlTextReader reader = new XmlTextReader(stream);
			// With no resolver, external DTDs and entities referenced by the input are not
			// fetched.
			reader.XmlResolver = null;
			// Skips the XML declaration, comments and whitespace to reach the root element, where
			// ReadFrom needs the reader to start.
			reader.MoveToContent();
			
			ReadFrom(reader);
		}
		#endregion

		#region Member Methods - Social conversion from/to XML

		/// <summary>
		/// Loads XML data from the file.
		/// </summary>
		/// <param name="fileName">The name of the file which contains XML text.</param>
		public virtual void Load(string fileName)
		{
			// The buffer is 1048576 bytes (1 MiB), and FileShare.Read lets others read the file
			// meanwhile. The using block closes the file even if parsing throws.
			using(FileStream stream = new FileStream(fileName,
				FileMode.Open, FileAccess.Read, FileShare.Read, 1048576))
			{
				XmlTextReader reader = new XmlTextReader(stream);
				reader.XmlResolver = null;
				reader.MoveToContent();

				ReadFrom(reader);
			}
		}

		/// <summary>
		/// Loads XML data from the TextReader object.
		/// </summary>
		/// <param name="txtReader">The TextReader object. It will remain at the same state when this method called.</param>
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();

			ReadFrom(reader);
		}

		/// <summary>
		/// Loads XML data from the string.
		/// </summary>
		/// <param name="xml">The string contains XML data. Please note that this method never drop prologue or declaration of XML.
		/// This method will strictly parse and load XML node only.</param>
		public virtual void LoadXml(string xml)
		{
			// A null xml makes StringReader throw ArgumentNullException.
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();

			ReadFrom(reader);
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
			// With no indenting and no declaration, the output is a single-line fragment with no
			// '<?xml ...?>' prefix.
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			XmlWriter w = XmlWriter.Create(sb, settings);
			WriteTo(w, null);
			// Close flushes the writer. Before that, the StringBuilder may not yet hold all the
			// output.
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
			// Skip moves past the child's whole subtree, end tag included. ReadFrom relies on this
			// by not calling Read again.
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


} // Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Response
