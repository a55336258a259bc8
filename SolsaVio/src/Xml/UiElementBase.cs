using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
	/// <summary>
	/// A base class for a UI element.
	/// </summary>
	[Serializable]
	public abstract class UiElementBase : IXmlNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UiElementBase"/> class.
		/// </summary>
		public UiElementBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UiElementBase"/> class.
		/// </summary>
		public UiElementBase( IXmlDocument document )
		{
			_document = document;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UiElementBase"/> class.
		/// </summary>
		public UiElementBase( IXmlDocument document, IXmlNode parent )
		{
			// Children created during parsing receive this document and this element as their
			// parent.
			_document = document;
			_parent = parent;
		}

		#region Pubic Properties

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
		/// Gets or sets the value of the type.
		/// </summary>
		public string Type
		{
			get { return _type; }
			set { _type = value; }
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
		/// Gets or sets the value of the collection of Properties.
		/// </summary>
		public ElementPropertyCollection Props
		{
			// The collection is created with the object and has no setter, so it is never null;
			// callers change its contents, not the instance.
			get { return _props; }
		}

		/// <summary>
		/// Gets or sets the value of the collection of Layouts.
		/// </summary>
		public ElementLayoutCollection Layouts
		{
			get { return _layouts; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Parse from a <see cref="XmlNode"/>.
		/// </summary>
		/// <param name="node">The specified <see cref="XmlNode"/>.</param>
		public virtual void FromXmlNode( XmlNode node )
		{
			// The node must be an element: for other node kinds Attributes is null and the loop
			// below would throw.
			if ( node == null )
				throw new ArgumentNullException( "node" );

			// Create the context of parsing.
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			// Hooks receive no node, so they read the tag name from the context under this key.
			context[ "_NodeName" ] = node.Name;

			// Before parsing notification.
			OnBeforeParse( context );

			// Need to check items.
			bool __checkType = false;

			// Parse the attributes.
			foreach ( XmlAttribute attr in node.Attributes )
			{
				// Unknown attributes go to OnReadAttribute, and "layout-path" is optional. "type"
				// is checked only after the loop, so if it is missing, earlier attributes and
				// hooks have already changed this object.
				switch ( attr.Name )
				{
					case "type":
						_type = attr.Value;
						__checkType = true;
						break;
					case "layout-path":
						_layoutPath = attr.Value;
						break;
					default:
						OnReadAttribute( attr.Name, attr.Value, context );
						break;
				}
			}
			// Check the attributes.
			if ( !__checkType )
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "type" );

			// Parse the child nodes.
			foreach ( XmlNode child in node.ChildNodes )
			{
				// ChildNodes also yields text and comment nodes, whose names start with '#', so
				// they reach OnReadChildNode. Collections are not cleared first, so parsing twice
				// appends a second set of children.
				switch ( child.Name )
				{
					case "prop":
						{
							ElementProperty child2 = new ElementProperty( _document, this );
							child2.FromXmlNode( child );
							_props.Add( child2 );
						}
						break;
					case "layout":
						{
							ElementLayout child2 = new ElementLayout( _document, this );
							child2.FromXmlNode( child );
							_layouts.Add( child2 );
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
				name = "ui-element";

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
			DomHelper.AddAttribute( element, "type", TypeConvert.ToString( _type ) );
			// Unlike "type", this uses the overload with a trailing null argument, the same one
			// ResBase uses for its optional attribute.
			DomHelper.AddAttribute( element, "layout-path", TypeConvert.ToString( _layoutPath ), null );

			// Add child nodes.
			foreach ( ElementProperty child in _props )
			{
				// All props are written before all layouts, so an input that interleaved them
				// comes back regrouped after a round trip.
				element.AppendChild( child.ToXmlNode( doc, "prop" ) );
			}
			foreach ( ElementLayout child in _layouts )
			{
				element.AppendChild( child.ToXmlNode( doc, "layout" ) );
			}

			// OnAppendAttributes and OnAppendChildNodes are not called here, so subclass extras
			// appear only in WriteTo output.
			return element;
		}

		// --

		/// <summary>
		/// Like <see cref="ReadFrom"/>, but we know the whold element structure of <see cref="UiElementBase"/>.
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
			bool __checkType = false;

			// Parse the attributes.
			while ( reader.MoveToNextAttribute() )
			{
				switch ( reader.Name )
				{
					case "type":
						_type = reader.Value;
						__checkType = true;
						break;
					case "layout-path":
						_layoutPath = reader.Value;
						break;
					default:
						OnReadAttribute( reader.Name, reader.Value, context );
						break;
				}
			}
			// Check the attributes.
			if ( !__checkType )
				throw StxdParsingException.CreateAbsenceOfAttribute( __current_node_name, "type" );

			// Parse the child nodes when they exist.
			if ( !__is_empty_element )
			{
				// Loop and parse.
				bool __read_next = false;
				// Read() moves from the last attribute to the first child. The loop relies on each
				// child's ReadFrom stopping at that child's own end, so the first EndElement seen
				// here is this element's. The reader is left on it for the caller's next Read.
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
							case "prop":
								{
									ElementProperty child2 = new ElementProperty( _document, this );
									child2.ReadFrom( reader );
									_props.Add( child2 );
								}
								break;
							case "layout":
								{
									ElementLayout child2 = new ElementLayout( _document, this );
									child2.ReadFrom( reader );
									_layouts.Add( child2 );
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
		/// Writes the content of this <see cref="UiElementBase"/> to the specified xml writer.
		/// </summary>
		/// <param name="writer">The specified <see cref="XmlWriter"/>.</param>
		/// <param name="name">The specified name of this node.</param>
		public virtual void WriteTo( XmlWriter writer, string name )
		{
			// Check argument.
			if ( writer == null )
				throw new ArgumentNullException( "writer" );

			if ( name == null || name.Length < 1 )
				name = "ui-element";

			// Write start element.
			writer.WriteStartElement( name );

			// Write attribute.
			XmlWriterHelper.AddAttribute( writer, "type", TypeConvert.ToString( _type ) );
			XmlWriterHelper.AddAttribute( writer, "layout-path", TypeConvert.ToString( _layoutPath ), null );
			// Subclass attributes must be written here, before any child element, because the
			// writer accepts attributes only while the start tag is open.
			OnAppendAttributes( writer );

			// Write child element.
			foreach ( ElementProperty child in _props )
			{
				child.WriteTo( writer, "prop" );
			}
			foreach ( ElementLayout child in _layouts )
			{
				child.WriteTo( writer, "layout" );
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
			// A null name makes the output use the default tag "ui-element", not the tag the
			// element was read from.
			WriteTo( writer, null );
			// Close flushes the writer into the builder; the text is read only afterwards.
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

		private string _type;
		private string _layoutPath;

		private ElementPropertyCollection _props = new ElementPropertyCollection();
		private ElementLayoutCollection _layouts = new ElementLayoutCollection();

		#endregion
	}
}
