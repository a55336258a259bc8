using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
	/// <summary>
	/// A base class for <see cref="ElementLayout"/>.
	/// </summary>
	[Serializable]
	public abstract class ElementLayoutBase : IXmlNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ElementLayoutBase"/> class.
		/// </summary>
		public ElementLayoutBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementLayoutBase"/> class.
		/// </summary>
		public ElementLayoutBase(
			IXmlDocument document )
		{
			_document = document;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementLayoutBase"/> class.
		/// </summary>
		public ElementLayoutBase(
			IXmlDocument document,
			IXmlNode parent )
		{
			// Nested layouts and properties created during parsing receive this document and this
			// layout as their parent, so the tree can be walked upward through Parent.
			_document = document;
			_parent = parent;
		}

		#region Public Properties

		/// <summary>
		/// Gets or sets the value of the document.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		/// <summary>
		/// Gets or sets the value of the parent.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// Gets or sets the value of the id.
		/// </summary>
		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// Gets or sets the value of the layout path.
		/// </summary>
		public string LayoutPath
		{
			get { return _layoutPath; }
			set { _layoutPath = value; }
		}

		/// <summary>
		/// Gets or sets the value of the type.
		/// </summary>
		public string Type
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// Gets or sets the value of sub-layouts.
		/// </summary>
		public ElementLayoutCollection Layouts
		{
			// Both collections are created with the object and have no setter, so they are never
			// null; callers change the contents, not the instance.
			get { return _layouts; }
		}
		
		/// <summary>
		/// Gets or sets the value of the properties.
		/// </summary>
		public ElementPropertyCollection Properties
		{
			get { return _properties; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Parse from a <see cref="XmlNode"/>.
		/// </summary>
		/// <param name="node">The specified <see cref="XmlNode"/>.</param>
		public virtual void FromXmlNode( XmlNode node )
		{
			// Check the xml node.
			if ( node == null)
				throw new ArgumentNullException( "node" );

			// Create the context of parsing.
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			// The node must be an element, since for other node kinds Attributes is null and the
			// loop would throw. Hooks read the tag name from the context under this key.
			context[ "_NodeName" ] = node.Name;

			// Before parsing notification.
			OnBeforeParse( context );

			// Need to check items.
			bool __checkId = false, __checkPath = false, __checkType = false;

			// Parse the attributes.
			foreach ( XmlAttribute attr in node.Attributes )
			{
				// All three attributes are required. Checks run in the order id, layout-path,
				// type, so only the first missing one is reported, and only after the loop has
				// already stored the others.
				switch ( attr.Name )
				{
					case "id":
						_id = attr.Value;
						__checkId = true;
						break;
					case "layout-path":
						_layoutPath = attr.Value;
						__checkPath = true;
						break;
					case "type":
						_type = attr.Value;
						__checkType = true;
						break;
					default:
						OnReadAttribute( attr.Name, attr.Value, context );
						break;
				}
			}
			// Check the attributes.
			if ( !__checkId )
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "id" );
			if ( !__checkPath )
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "layout-path" );
			if ( !__checkType )
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "type" );

			// Parse the child nodes.
			foreach ( XmlNode child in node.ChildNodes )
			{
				// A layout may contain further layouts, each parsed recursively with this layout
				// as parent. Text and comment nodes fall to OnReadChildNode under names starting
				// with '#'. Existing children are kept, so a second parse appends.
				switch ( child.Name )
				{
					case "layout":
						{
							ElementLayout child2 = new ElementLayout( _document, this );
							child2.FromXmlNode( child );
							_layouts.Add( child2 );
						}
						break;
					case "prop":
						{
							ElementProperty child2 = new ElementProperty( _document, this );
							child2.FromXmlNode( child );
							_properties.Add( child2 );
						}
						break;
					default:
						OnReadChildNode( child, context );
						break;
				}
			}

			// After parse notification.
			OnAfterParse( context );
		}

		/// <summary>
		/// Create a <see cref="XmlNode"/> instance.
		/// </summary>
		/// <param name="doc">The document used to create new nodes.</param>
		/// <param name="name">The name of the node.</param>
		/// <returns>The new node.</returns>
		public virtual XmlNode ToXmlNode( XmlDocument doc, string name )
		{
			// Check arguments.
			if ( name == null || name.Length < 1 )
				name = "element-layout";

			// Create node tree.
			XmlElement element;

			// Without a document, a new one is made with this element as its root. With a
			// document, the element is returned detached and the caller must append it.
			if ( doc == null )
			{
				// Create a new document first.
				doc = new XmlDocument();
				element = doc.CreateElement( name );
				doc.AppendChild( element );
			}
			else
				element = doc.CreateElement( name );

			// Append attribute.
			DomHelper.AddAttribute( element, "id", TypeConvert.ToString( _id ) );
			// All three attributes use the same overload here, as all three are required on read.
			DomHelper.AddAttribute( element, "layout-path", TypeConvert.ToString( _layoutPath ) );
			DomHelper.AddAttribute( element, "type", TypeConvert.ToString( _type ) );

			// Add child nodes.
			foreach ( ElementLayout child in _layouts )
			{
				// Layouts are written before properties, so interleaved input comes back
				// regrouped. The subclass hooks are not called here, only in WriteTo.
				element.AppendChild( child.ToXmlNode( doc, "layout" ) );
			}
			foreach ( ElementProperty child in _properties )
			{
				element.AppendChild( child.ToXmlNode( doc, "prop" ) );
			}

			return element;
		}

		// --

		/// <summary>
		/// Like <see cref="ReadFrom"/>, but we know the whold element structure of <see cref="ElementLayoutBase"/>.
		/// </summary>
		/// <param name="reader">The specified <see cref="XmlReader"/>.</param>
		public virtual void ReadFrom( XmlReader reader )
		{
			if ( reader == null )
				throw new ArgumentNullException( "reader" );

			// Both values are taken before MoveToNextAttribute moves the reader onto the
			// attributes, after which Name would return an attribute name. The reader must start
			// on the element's start tag.
			bool __is_empty_element = reader.IsEmptyElement;
			string __current_node_name = reader.Name;

			// Create the context of parsing.
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context[ "_NodeName" ] = __current_node_name;

			// Before parsing notification.
			OnBeforeParse( context );

			// Need to check items.
			bool __checkId = false, __checkPath = false, __checkType = false;

			// Parse the attributes.
			while ( reader.MoveToNextAttribute() )
			{
				switch ( reader.Name )
				{
					case "id":
						_id = reader.Value;
						__checkId = true;
						break;
					case "layout-path":
						_layoutPath = reader.Value;
						__checkPath = true;
						break;
					case "type":
						_type = reader.Value;
						__checkType = true;
						break;
					default:
						OnReadAttribute( reader.Name, reader.Value, context );
						break;
				}
			}
			// Check the attributes.
			if ( !__checkId )
				throw StxdParsingException.CreateAbsenceOfAttribute( __current_node_name, "id" );
			if ( !__checkPath )
				throw StxdParsingException.CreateAbsenceOfAttribute( __current_node_name, "layout-path" );
			if ( !__checkType )
				throw StxdParsingException.CreateAbsenceOfAttribute( __current_node_name, "type" );

			// Parse the child nodes when they exist.
			if ( !__is_empty_element )
			{
				// Loop and parse.
				bool __read_next = false;
				// Read() moves from the last attribute to the first child. The loop relies on each
				// child's ReadFrom stopping at that child's own end, so the first EndElement seen
				// here is this layout's. The reader is left on it for the caller's next Read.
				// Text, comments and whitespace are passed over without any hook.
				while ( __read_next || reader.Read() )
				{
					// Clear flag firstly.
					__read_next = false;

					// Break the any flow when the element is closing.
					if ( reader.NodeType == XmlNodeType.EndElement )
						break;

					// We get the start node.
					if ( reader.NodeType == XmlNodeType.Element )
					{
						switch ( reader.Name )
						{
							case "layout":
								{
									ElementLayout child2 = new ElementLayout( _document, this );
									child2.ReadFrom( reader );
									_layouts.Add( child2 );
								}
								break;
							case "prop":
								{
									ElementProperty child2 = new ElementProperty( _document, this );
									child2.ReadFrom( reader );
									_properties.Add( child2 );
								}
								break;
							default:
								// An override must consume the whole child, end tag included, and
								// leave the reader on the following node, as Skip does.
								OnReadChildNode( reader, context );
								// The reader already stands on the next node, so Read() must not be called.
								__read_next = true;
								break;
						}
					} // if ( reader.NodeType == XmlNodeType.Element )
				} // __read_next || reader.Read()
			} // !__is_empty_element

			// After parse notification.
			OnAfterParse( context );
		}

		/// <summary>
		/// Writes the content of this <see cref="ElementLayoutBase"/> to the specified xml writer.
		/// </summary>
		/// <param name="writer">The specified <see cref="XmlWriter"/>.</param>
		/// <param name="name">The specified name of this node.</param>
		public virtual void WriteTo( XmlWriter writer, string name )
		{
			// Check argument.
			if ( writer == null )
				throw new ArgumentNullException( "writer" );

			if ( name == null || name.Length < 1 )
				name = "element-layout";

			// Write start element.
			writer.WriteStartElement( name );

			// Write attribute.
			XmlWriterHelper.AddAttribute( writer, "id", TypeConvert.ToString( _id ) );
			XmlWriterHelper.AddAttribute( writer, "layout-path", TypeConvert.ToString( _layoutPath ) );
			XmlWriterHelper.AddAttribute( writer, "type", TypeConvert.ToString( _type ) );
			// Subclass attributes must be written here, before any child element, because the
			// writer accepts attributes only while the start tag is open.
			OnAppendAttributes( writer );

			// Write child element.
			foreach ( ElementLayout child in _layouts )
			{
				child.WriteTo( writer, "layout" );
			}
			foreach ( ElementProperty child in _properties )
			{
				child.WriteTo( writer, "prop" );
			}
			OnAppendChildNodes( writer );

			// Close.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Gets the content of the this element.
		/// </summary>
		/// <returns>The content of this element.</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create( sb, settings );
			// With a null name the output uses the default tag "element-layout". Close below
			// flushes the writer before the builder is read.
			WriteTo( writer, null );
			writer.Close();
			return sb.ToString();
		}

		#endregion

		#region Overridable Member

		/// <summary>
		/// Called when the method <see cref="FromXmlNode"/> been invoke and before any other operation in the method.
		/// </summary>
		/// <param name="context">The context of this operation.</param>
		protected virtual void OnBeforeParse( System.Collections.Hashtable context )
		{
		}

		/// <summary>
		/// Called when the method <see cref="FromXmlNode"/> been invoke and to parse the attribute nodes.
		/// </summary>
		/// <param name="name">The name of the attribute.</param>
		/// <param name="value">The value of the attribute.</param>
		/// <param name="context">The context of this operation.</param>
		protected virtual void OnReadAttribute( string name, string value, System.Collections.Hashtable context )
		{
		}

		/// <summary>
		/// Called when the method <see cref="FromXmlNode"/> been invoke and to parse the child nodes.
		/// </summary>
		/// <param name="node">The current node.</param>
		/// <param name="context">The context of this operation.</param>
		protected virtual void OnReadChildNode( XmlNode node, System.Collections.Hashtable context )
		{
		}

		/// <summary>
		/// Called when the method <see cref="ReadFrom"/> been invoke and to parse the child nodes.
		/// </summary>
		/// <param name="reader">The current <see cref="XmlReader"/>.</param>
		/// <param name="context">The context of this operation.</param>
		protected virtual void OnReadChildNode( XmlReader reader, System.Collections.Hashtable context )
		{
			// We must skip it, or it will causes problems.
			reader.Skip();
		}

		/// <summary>
		/// Called after the method <see cref="FromXmlNode"/> finished and before return the results.
		/// </summary>
		/// <param name="context">The context of this operation.</param>
		protected virtual void OnAfterParse( System.Collections.Hashtable context )
		{
		}

		/// <summary>
		/// Called when the method <see cref="WriteTo"/> been invoked and we are in the attributes place.
		/// </summary>
		/// <param name="writer">The specified <see cref="XmlWriter" />.</param>
		protected virtual void OnAppendAttributes( XmlWriter writer )
		{
		}

		/// <summary>
		/// Called when the method <see cref="WriteTo"/> been invoked and we are in the child node place.
		/// </summary>
		/// <param name="writer">The specified <see cref="XmlWriter" />.</param>
		protected virtual void OnAppendChildNodes( XmlWriter writer )
		{
		}

		#endregion

		#region Protected Members

		private IXmlDocument _document;
		private IXmlNode _parent;

		private string _id;
		private string _layoutPath;
		private string _type;

		private ElementLayoutCollection _layouts = new ElementLayoutCollection();
		private ElementPropertyCollection _properties = new ElementPropertyCollection();

		#endregion
	}
}
