using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
	/// <summary>
	/// A base class for <see cref="Res"/>.
	/// </summary>
	[Serializable]
	public abstract class ResBase : IXmlNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ResBase"/> class.
		/// </summary>
		public ResBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ResBase"/> class.
		/// </summary>
		public ResBase( IXmlDocument document )
		{
			_document = document;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ResBase"/> class.
		/// </summary>
		public ResBase( IXmlDocument document, IXmlNode parent )
		{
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
		/// Gets or sets the value of the resource id.
		/// </summary>
		public string Rid
		{
			get { return _rid; }
			set { _rid = value; }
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
		/// Gets or sets the value of the value.
		/// </summary>
		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Parse from a <see cref="XmlNode"/>.
		/// </summary>
		/// <param name="node">The specified <see cref="XmlNode"/>.</param>
		public virtual void FromXmlNode( XmlNode node )
		{
			if ( node == null )
				throw new ArgumentNullException( "node" );

			// Create the context of parsing.
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			// The node must be an element, since for other node kinds Attributes is null and the
			// loop would throw. Hooks read the tag name from the context under this key.
			context[ "_NodeName" ] = node.Name;

			// Before parsing notification.
			OnBeforeParse( context );

			// Need to check items.
			bool __checkRid = false, __checkValue = false;

			// Parse the attributes.
			foreach ( XmlAttribute attr in node.Attributes )
			{
				// "rid" and "value" are required and "type" is optional. The checks after the loop
				// report "rid" before "value", and run only after the found attributes have been
				// stored.
				switch ( attr.Name )
				{
					case "rid":
						_rid = attr.Value;
						__checkRid = true;
						break;
					case "type":
						_type = attr.Value;
						break;
					case "value":
						_value = attr.Value;
						__checkValue = true;
						break;
					default:
						OnReadAttribute( attr.Name, attr.Value, context );
						break;
				}
			}
			// Check the attributes.
			if ( !__checkRid )
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "rid" );
			if ( !__checkValue )
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "value" );

			// Parse the child nodes.
			foreach ( XmlNode child in node.ChildNodes )
			{
				// A resource entry defines no child elements of its own; every child, text and
				// comment nodes included, goes to OnReadChildNode.
				switch ( child.Name )
				{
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
				name = "res";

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
			DomHelper.AddAttribute( element, "rid", TypeConvert.ToString( _rid ) );
			// The optional "type" uses the overload with a trailing null argument; the required
			// attributes use the other one.
			DomHelper.AddAttribute( element, "type", TypeConvert.ToString( _type ), null );
			DomHelper.AddAttribute( element, "value", TypeConvert.ToString( _value ) );

			// No child nodes are added and the subclass hooks are not called, so subclass extras
			// appear only through WriteTo.
			return element;
		}

		// --

		/// <summary>
		/// Like <see cref="ReadFrom"/>, but we know the whold element structure of <see cref="ResBase"/>.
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
			bool __checkRid = false, __checkValue = false;

			// Parse the attributes.
			while ( reader.MoveToNextAttribute() )
			{
				switch ( reader.Name )
				{
					case "rid":
						_rid = reader.Value;
						__checkRid = true;
						break;
					case "type":
						_type = reader.Value;
						break;
					case "value":
						_value = reader.Value;
						__checkValue = true;
						break;
					default:
						OnReadAttribute( reader.Name, reader.Value, context );
						break;
				}
			}
			// Check the attributes.
			if ( !__checkRid )
				throw StxdParsingException.CreateAbsenceOfAttribute( __current_node_name, "rid" );
			if ( !__checkValue )
				throw StxdParsingException.CreateAbsenceOfAttribute( __current_node_name, "value" );

			// Parse the child nodes when they exist.
			if ( !__is_empty_element )
			{
				// Loop and parse.
				bool __read_next = false;
				// Read() moves from the last attribute to the first child. Every child element
				// goes to the hook, which must leave the reader past it, so the first EndElement
				// seen here is this element's own. The reader stays on it for the caller. Text and
				// comments are passed over.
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
		/// Writes the content of this <see cref="ResBase"/> to the specified xml writer.
		/// </summary>
		/// <param name="writer">The specified <see cref="XmlWriter"/>.</param>
		/// <param name="name">The specified name of this node.</param>
		public virtual void WriteTo( XmlWriter writer, string name )
		{
			// Check argument.
			if ( writer == null )
				throw new ArgumentNullException( "writer" );

			if ( name == null || name.Length < 1 )
				name = "res";

			// Write start element.
			writer.WriteStartElement( name );

			// Write attribute.
			XmlWriterHelper.AddAttribute( writer, "rid", TypeConvert.ToString( _rid ) );
			XmlWriterHelper.AddAttribute( writer, "type", TypeConvert.ToString( _type ), null );
			XmlWriterHelper.AddAttribute( writer, "value", TypeConvert.ToString( _value ) );
			// Subclass attributes must be written here, before any child element, because the
			// writer accepts attributes only while the start tag is open.
			OnAppendAttributes( writer );

			// Write child element.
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
			// With a null name the output uses the default tag "res". Close below flushes the
			// writer before the builder is read.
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
		private string _rid;
		private string _type;
		private string _value;

		#endregion
	}
}
