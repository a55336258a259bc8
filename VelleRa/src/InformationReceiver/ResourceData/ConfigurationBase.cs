using System;
using System.Xml;
using System.Collections;

using System.IO;

using Kumaraji.Xml.Stxd;

namespace VelleRa.InformationReceiver.ResourceData
{
	/// <summary>
	/// Represents <![CDATA[<configuration>]]> node.
	/// </summary>
	[Serializable]
	public abstract class ConfigurationBase : IXmlDocument, IXmlNode
	{
		//------ override IXmlDocument, IXmlNode ------//
		private IXmlDocument _document;
		/// <summary>
		/// Gets or sets an owner document.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}
		private IXmlNode _parent;
		/// <summary>
		/// Gets or sets an owner node.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		//------ more nodes and attributes ------//
		/// <summary>
		/// Gets a TypeCollection of Resource.
		/// </summary>
		public ResourceCollection Resourcess
		{
			get { return _resourcess; }
		}
		private ResourceCollection _resourcess = new ResourceCollection();
		/// <summary>
		/// Initializes a new instance of the ConfigurationBase class.
		/// </summary>
			public ConfigurationBase()
		{
			// A root object is its own owner document, so every Resource parsed below receives
			// this instance as its Document.
			_document = this;
		}
		/// <summary>
		/// Initializes a new instance of the ConfigurationBase class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public ConfigurationBase(IXmlDocument document)
		{
			_document = document;
		}
		/// <summary>
		/// Initializes a new instance of the ConfigurationBase class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public ConfigurationBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		//------ XML operation ------//
		/// <summary>
		/// Initializes ConfigurationBase class from a XmlNode.
		/// </summary>
		/// <param name="node">XmlNode.</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if( node == null ) { throw new ArgumentNullException( "node" ); }
			// context
			Hashtable context = new Hashtable();
			// Each parse gets a fresh context holding the element name under "_NodeName". Hooks
			// may add their own keys, which last only for this call.
			context["_NodeName"] = node.Name;
			// process
			OnBeforeParse( context );
			// Every attribute goes to OnReadAttribute; the base class keeps none of them.
			foreach( XmlAttribute attr in node.Attributes )
			{
				switch( attr.Name )
				{
					default:
						OnReadAttribute( attr.Name, attr.Value, context );
						break;
				}
			}
			foreach( XmlNode child in node.ChildNodes )
			{
				switch( child.Name )
				{
					// Each <resources> child becomes one entry. The collection is not cleared
					// first, so parsing into the same instance twice appends the entries again.
					case "resources":
						Resource res_resources = new Resource( _document, this );
						res_resources.FromXmlNode( child );
						_resourcess.Add( res_resources );
						break;
					default:
						OnReadChildNode( child, context );
						break;
				}
			}
			OnAfterParse( context );
		}
		//------ addition [Start] ------//
		/// <summary>
		/// Converts this node to a XmlNode.
		/// </summary>
		/// <param name="doc">If creates a new XmlNode, pass a target XmlDocument. Or do not need, pass a null.</param>
		/// <param name="name">Tag name of creating node. (defaults to "configuration")</param>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if( name == null || name.Length < 1 ) { name = "configuration"; }
			// create node
			XmlElement node;
			// Without a target document, a new one is made and the element becomes its root. With
			// one, the element is returned detached and the caller must append it.
			if( doc == null )
			{
				doc = new XmlDocument();
				node = doc.CreateElement( name );
				doc.AppendChild( node );
			}
			else
			{
				node = doc.CreateElement( name );
			}
			// The OnAppend hooks run only in WriteTo, so anything a subclass adds through them is
			// absent from this output.
			foreach( Resource res in _resourcess )
			{
				node.AppendChild( res.ToXmlNode( doc, "resources" ) );
			}
			return node;
		}
		/// <summary>
		/// Converts this node to a XmlDocument.
		/// </summary>
		/// <returns><![CDATA[<?xml version="1.0" ?><configuration>...</configuration>]]></returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// Passing doc leaves the node detached until this AppendChild makes it the document
			// root.
			doc.AppendChild( ToXmlNode( doc, null ) );
			return doc;
		}
		//------ addition [End] ------//
		/// <summary>
		/// Initializes ConfigurationBase class by reading the node of the current position of an XmlTextReader.
		/// </summary>
		/// <param name="reader">XmlReader.</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if( reader == null ) { throw new ArgumentNullException( "reader" ); }
			// context
			bool isEmptyElement = reader.IsEmptyElement;
			// Name and IsEmptyElement must be read before MoveToNextAttribute moves the reader
			// onto the attributes, where both would describe the attribute instead.
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			// process
			OnBeforeParse( context );
			while( reader.MoveToNextAttribute() )
			{
				switch( reader.Name )
				{
					default:
						OnReadAttribute( reader.Name, reader.Value, context );
						break;
				}
			}
			// An empty element has no content and no end tag, so reading on would consume the
			// nodes that follow it in the parent.
			if( isEmptyElement ) { OnAfterParse( context ); return; }
			bool flag = false;
			// flag is set after OnReadChildNode because Skip has already moved past the unknown
			// subtree; another Read would lose the node after it. An override must leave the
			// reader positioned the same way.
			while( flag || reader.Read() )
			{
				flag = false;
				// Children are consumed whole, so the first EndElement seen is this element's own
				// closing tag.
				if( reader.NodeType == XmlNodeType.EndElement )
				{
					break;
				}
				else if( reader.NodeType == XmlNodeType.Element )
				{
					switch( reader.Name )
					{
						case "resources":
							Resource res_resources = new Resource( _document, this );
							res_resources.ReadFrom( reader );
							_resourcess.Add( res_resources );
							break;
						default:
							OnReadChildNode( reader, context );
							flag = true;
							break;
					}
				}
			}
			OnAfterParse( context );
		}
		/// <summary>
		/// Writes XML of this object.
		/// </summary>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="name">Tag name in writing XML node. (defaults to "configuration")</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if( writer == null ) { throw new ArgumentNullException( "writer" ); }
			if( name == null || name.Length < 1 ) { name = "configuration"; }
			// writing XML
			writer.WriteStartElement( name );
			// Hook attributes must come before any child element, since XmlWriter rejects
			// attributes once content has started.
			OnAppendAttributes( writer );
			foreach( Resource res in _resourcess )
			{
				res.WriteTo( writer, "resources" );
			}
			OnAppendChildNodes( writer );
			writer.WriteEndElement();
		}
		/// <summary>
		/// Initializes from a Stream.
		/// </summary>
		/// <param name="stream">XML Stream.</param>
		public virtual void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader( stream );
			// Turns off resolution of external DTDs and entities while loading.
			reader.XmlResolver = null;
			// Moves past the declaration, comments and whitespace onto the root element, so
			// ReadFrom sees its name and attributes.
			reader.MoveToContent();
			this.ReadFrom( reader );
		}
		/// <summary>
		/// Initializes from a XML file.
		/// </summary>
		/// <param name="fileName">File name</param>
		public virtual void Load(string fileName)
		{
			// 1 << 20 gives a 1,048,576-byte read buffer.
			XmlTextReader reader = new XmlTextReader( new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1 << 20 ) );
			try
			{
				reader.XmlResolver = null;
				reader.MoveToContent();
				this.ReadFrom( reader );
			}
			finally
			{
				reader.Close();
			}
		}
		/// <summary>
		/// Initializes from a TextReader.
		/// </summary>
		/// <param name="txtReader">TextReader.</param>
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader( txtReader );
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom( reader );
		}
		/// <summary>
		/// Initializes from a XML string.
		/// </summary>
		/// <param name="xml">XML string.</param>
		public virtual void LoadXml(string xml)
		{
			XmlTextReader reader = new XmlTextReader( new StringReader( xml ) );
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom( reader );
		}
		// ------/ for ToString() /------ /
		/// <summary>
		/// Returns XML of this object.
		/// </summary>
		/// <returns>String.</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create( sb, settings );
			this.WriteTo( writer, null );
			// Close flushes buffered output into sb; reading sb before that could return partial
			// XML.
			writer.Close();
			return sb.ToString();
		}
		/// <summary>
		/// This occurs before parsing.
		/// </summary>
		/// <param name="context">Context hash table.</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}
		/// <summary>
		/// This occurs when reading an attribute of a XmlNode.
		/// </summary>
		/// <param name="name">Attribute name.</param>
		/// <param name="value">Attribute value.</param>
		/// <param name="context">Context hash table.</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}
		/// <summary>
		/// This occurs when reading a child node of a XmlNode.
		/// </summary>
		/// <param name="node">A child node. This will be an unknown node.</param>
		/// <param name="context">Context hash table.</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}
		/// <summary>
		/// This occurs when reading a child node of a XmlReader.
		/// </summary>
		/// <param name="reader">A reader positioned on a child node. This will be an unknown node.</param>
		/// <param name="context">Context hash table.</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip consumes the whole unknown element with its descendants and stops on the next
			// node.
			reader.Skip();
		}
		/// <summary>
		/// This occurs after parsing.
		/// </summary>
		/// <param name="context">Context hash table.</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}
		/// <summary>
		/// This occurs while writeing node into XmlWriter.
		/// You can append attributes into the node.
		/// </summary>
		/// <param name="writer">XmlWriter.</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}
		/// <summary>
		/// This occurs while writeing node into XmlWriter.
		/// You can append child nodes into the node.
		/// </summary>
		/// <param name="writer">XmlWriter.</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}
	}
}
