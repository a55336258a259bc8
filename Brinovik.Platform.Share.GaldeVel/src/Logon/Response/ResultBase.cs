using System;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;
namespace Brinovik.Platform.Share.GaldeVel.Logon.Response
{
	/// <summary>Represents the &lt;result/&gt; XmlNode.</summary>
	[System.Serializable]
	public abstract class ResultBase : IXmlDocument, IXmlNode
	{
		#region Property Document
		/// <summary>
		/// ResultBase is itself an IXmlDocument, so the parameterless constructor makes the object
		/// its own owner document. The other constructors store whatever the caller passes, null
		/// included.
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
		
		#region Field code

		/// <summary>
		/// Kept as raw attribute text with no conversion. It stays null until set or read, and
		/// parsing does not reset it, so input without a code attribute keeps the previous value.
		/// </summary>
		private string _code = null;

		/// <summary>Get the node's attribute.</summary>
		/// <remarks>Code.</remarks>
		public string Code
		{
			get { return _code; }
			set { _code = value; }
		} // End Property Code

		#endregion

		#region Method ResultBase()

		/// <summary>Initialize a new instance of ResultBase.</summary>
		public ResultBase()
		{
			//DO: Initialize inner params
			_document = this;

		} // End Constructor ResultBase

		#endregion

		#region Method ResultBase(IXmlDocument)

		/// <summary>Initialize a new instance of ResultBase.</summary>
		public ResultBase(IXmlDocument document)
		{
			//DO: Initialize inner params
			_document = document;

		} // End Constructor ResultBase

		#endregion

		#region Method ResultBase(IXmlDocument, IXmlNode)

		/// <summary>Initialize a new instance of ResultBase.</summary>
		public ResultBase(IXmlDocument document, IXmlNode parent)
		{
			//DO: Initialize inner params
			_document = document;
			_parent = parent;

		} // End Constructor ResultBase

		#endregion

		#region Method FromXmlNode(XmlNode)

		/// <summary>Populate the object based on the specified XmlDocument.</summary>
		/// <param name="node">XmlNode object that contains the element to parse.</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			//DO: Check arguments' validity.
			if(node == null)
				throw new System.ArgumentNullException("node");

			// A fresh context is made for each parse and shared only by the hooks of this call.
			// "_NodeName" holds the element's qualified name so overrides can tell which element
			// they serve.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			// The node must be an XmlElement; any other node type makes the cast throw. Names
			// compare case-sensitively on the qualified name, so a prefixed code attribute goes to
			// OnReadAttribute.
			for(int i = 0; i < ((XmlElement)node).Attributes.Count; i++)
			{
				XmlAttribute attr = (XmlAttribute)((XmlElement)node).Attributes.Item(i);
				switch(attr.Name)
				{
				case "code":
					this._code = attr.Value;
					continue;
				default:
					OnReadAttribute(attr.Name, attr.Value, context);
					continue;
				}
			}

			// Every child node, including text, whitespace and comments, reaches OnReadChildNode.
			// The reader path below passes elements only.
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
				name = "result";

			//DO: Construct a new node
			XmlElement result;
			// Without a document, a new one is created and the element becomes its root. With a
			// document, the element is created but not attached, and the caller must append it.
			if(doc == null)
			{
				doc = new XmlDocument();
				result = doc.CreateElement(name);
				doc.AppendChild(result);
			}
			else
				result = doc.CreateElement(name);

			// Only the code attribute is written here. The OnAppend hooks run only in WriteTo, so
			// extension content is absent from this node.
			DomHelper.AddAttribute(result, "code", TypeConvert.ToString(this._code), null);
			#endregion
			
			return result;
		} // End Method ToXmlNode

		#endregion
		
		#region Method ToXmlDocument()

		/// <summary>Serializes this instance to a XmlDocument.</summary>
		/// <returns>a XmlDocument that contains the serialized.</returns>
		public virtual XmlDocument ToXmlDocument()
		{
			#region Body
			//DO: Construct a new document.
			XmlDocument doc = new XmlDocument();

			// Passing the document in keeps ToXmlNode from appending, so the root is appended
			// exactly once, here.
			doc.AppendChild(ToXmlNode(doc, null));
			#endregion
			
			return doc;
		} // End Method ToXmlDocument

		#endregion

		#region Method ReadFrom(XmlReader)

		/// <summary>Populate the object based on a XmlReader.</summary>
		/// <param name="reader">XmlReader object that contains the element to parse.</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			//DO: Check arguments' validity.
			if(reader == null)
				throw new System.ArgumentNullException("reader");
			// Captured before the attribute loop, because once the reader moves onto an attribute,
			// IsEmptyElement describes that attribute and is false. The reader must be on the
			// element's start tag.
			bool isEmptyElement = reader.IsEmptyElement;

			Hashtable context = new Hashtable();
			context["_NodeName"] = reader.Name;
			OnBeforeParse(context);

			for(int i = 0; i < reader.AttributeCount; i++)
			{
				// Starting on the element, the first call moves to the first attribute. The reader
				// ends on the last attribute, and the next Read goes to the element's first
				// content node.
				reader.MoveToNextAttribute();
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
			
			// For an empty element the reader stays on the element or its last attribute;
			// otherwise it stops on the matching end tag. Neither case moves past the element.
			if(isEmptyElement)
				OnAfterParse(context);
			else
			{
				bool fromDescendant = false;
				
				// OnReadChildNode must consume the whole child and leave the reader on the node
				// after it, as Skip does. fromDescendant then stops a further Read from jumping
				// over a sibling. For <result><a/><b/></result>: Skip on a lands on b, b is
				// handled without a Read, Skip on b lands on the end tag, and the loop ends.
				while(fromDescendant || reader.Read())
				{
					fromDescendant = false;
					if(reader.NodeType == XmlNodeType.EndElement)
						break;
					// Text, whitespace and comments between children are passed over.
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
				name = "result";
							
			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(this._code), null);

			//DO: Append child nodes and attributes.
			OnAppendAttributes(writer);
			// Attributes must all be written before children, because once a child element is
			// written the writer cannot add attributes to this element.
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
			#endregion
		} // End Method WriteTo

		#endregion

		#region Method Load(Stream)

		/// <summary>Load this instance from the specified stream.</summary>
		/// <param name="stream">The specified stream that contains a XmlDocument.</param>
		public virtual void Load(System.IO.Stream stream)
		{
			XmlTextReader xtr = new XmlTextReader(stream);
			// External DTDs and entities referenced by the input are not fetched.
			xtr.XmlResolver = null;

			// Skips the declaration, whitespace and comments so ReadFrom starts on the root
			// element, as it requires.
			xtr.MoveToContent();

			ReadFrom(xtr);

		} // End Method Load

		#endregion

		#region Method Load(string)

		/// <summary>Load this instance from the specified file.</summary>
		/// <param name="fileName">The specified file that contains a XmlDocument.</param>
		public virtual void Load(string fileName)
		{
			// Opens an existing file for reading with a 1 MiB buffer and lets others read it at
			// the same time. A missing file throws.
			XmlTextReader xtr = new XmlTextReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576));
			try
			{
				xtr.XmlResolver = null;
				xtr.MoveToContent();

				ReadFrom(xtr);
			}
			finally
			{
				// Closing the reader also closes the file stream it owns.
				xtr.Close();
			}

		} // End Method Load

		#endregion

		#region Method Load(TextReader)

		/// <summary>Load this instance from the specified TextReader.</summary>
		/// <param name="txtReader">The specified TextReader that contains a XmlDocument.</param>
		public virtual void Load(System.IO.TextReader txtReader)
		{
			XmlTextReader xtr = new XmlTextReader(txtReader);
			xtr.XmlResolver = null;
			xtr.MoveToContent();

			ReadFrom(xtr);

		} // End Method Load

		#endregion
		
		#region Method LoadXml(string)

		/// <summary>Load this instance from the specified xml string.</summary>
		/// <param name="xml">a XmlDocument serialized to string.</param>
		public virtual void LoadXml(string xml)
		{
			// A null string throws from the StringReader constructor before any parsing.
			XmlTextReader xtr = new XmlTextReader(new System.IO.StringReader(xml));
			xtr.XmlResolver = null;
			xtr.MoveToContent();

			ReadFrom(xtr);

		} // End Method LoadXml

		#endregion

		#region Method ToString()
		/// <summary>Serializes this instance to string</summary>
		/// <returns>the string that contains the serialized.</returns>
		public override string ToString()
		{
			//DO: Construct a XmlWriter without indentation and declaration to serialize the object.
			XmlWriterSettings settings = new XmlWriterSettings();
			// The text holds only the element, with no declaration and no line breaks.
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, settings);

			this.WriteTo(writer, null);

			//DO: Close the writer and returns the xml string to the caller.
			writer.Close();
			// Close flushes pending output into the builder, so the text is read only after it.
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
			// Reads past the whole child subtree and leaves the reader on the next node, the
			// position ReadFrom's loop expects from any override.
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

	} // End Class ResultBase

	/// <summary>Represents the &lt;result/&gt; XmlNode.</summary>
	[System.Serializable]
	public class Result : ResultBase
	{
		#region Method Result()

		/// <summary>Initialize a new instance of Result.</summary>
		public Result()
		{

		} // End Constructor Result

		#endregion

		#region Method Result(IXmlDocument)

		/// <summary>Initialize a new instance of Result.</summary>
		public Result(IXmlDocument document) : base(document)
		{

		} // End Constructor Result

		#endregion

		#region Method Result(IXmlDocument, IXmlNode)

		/// <summary>Initialize a new instance of Result.</summary>
		public Result(IXmlDocument document, IXmlNode parent)
			: base(document, parent)				
		{

		} // End Constructor Result

		#endregion

	} // End Class Result
}
