using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace VelleRa.GeneralSetting
{
	/// <summary>
	/// Provides an abstract base class for <see cref="OverTimeAlert"/> that implements common 
	/// behaviors of the element.
	/// </summary>
	[Serializable]
	public abstract class OverTimeAlertBase :
		IXmlNode
	{
		#region Fields

		private IXmlDocument _document;
		private IXmlNode _parent;

		private bool _isAlert = true;
		/// <summary>
		/// Default used only until a read: FromXmlNode and ReadFrom both require all four
		/// attributes, so after a successful read every field comes from the XML.
		/// </summary>
		private TimeSpan _overTime = TimeSpan.Parse( "23:00:00" );
		private string _promptText = "时间到了！";
		private bool _replaceAlert = true;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the <see cref="IXmlDocument"/> that this element nodes to.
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
		/// Gets or sets the parent node in XML.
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
		/// Gets or sets the alert state.
		/// </summary>
		public bool IsAlert
		{
			get { return _isAlert; }
			set { _isAlert = value; }
		}

		/// <summary>
		/// Gets or sets the over time, the default value is 23:00:00.
		/// </summary>
		public TimeSpan OverTime
		{
			get { return _overTime; }
			set { _overTime = value; }
		}

		public string PromptText
		{
			get { return _promptText; }
			set { _promptText = value; }
		}

		/// <summary>
		/// Gets or sets the Replace alert state.
		/// </summary>
		public bool ReplaceAlert
		{
			get { return _replaceAlert; }
			set { _replaceAlert = value; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="OverTimeAlertBase"/>.
		/// </summary>
		public OverTimeAlertBase()
		{ }

		/// <summary>
		/// Initializes a new instance of <see cref="OverTimeAlertBase"/>.
		/// </summary>
		/// <param name="document">The <see cref="IXmlDocument"/> that this element nodes to.</param>
		public OverTimeAlertBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// Initializes a new instance of <see cref="OverTimeAlertBase"/>.
		/// </summary>
		/// <param name="document">The <see cref="IXmlDocument"/> that this element nodes to.</param>
		/// <param name="parent">The parent <see cref="IXmlNode"/> that this element nodes to.</param>
		public OverTimeAlertBase(IXmlDocument document, 
			IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Reads from an XML node.
		/// </summary>
		/// <param name="node"></param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if ( node == null )
			{
				throw new ArgumentNullException( "node" );
			}
			
			// A fresh context is made for each parse. It carries the element name under
			// "_NodeName" to every hook, so subclasses can keep state between OnBeforeParse and
			// OnAfterParse.
			Hashtable context = new Hashtable();
			context[@"_NodeName"] = node.Name;

			OnBeforeParse( context );

			bool attributeIsAlert = false;
			bool attributeOverTime = false;
			bool attributePromptText = false;
			bool attributeReplaceAlert = false;

			// Known attributes are parsed here and unknown ones go to OnReadAttribute. Any
			// exception, including one thrown by the hook, is rethrown as an invalid-attribute
			// error naming the node and the attribute.
			foreach ( XmlAttribute attribute in node.Attributes )
			{
				try
				{
	
					switch ( attribute.Name )
					{
						case @"is-alert":
							// Boolean.Parse accepts "true"/"false" in any letter case, with
							// surrounding whitespace. "1", "0" or an empty value throw.
							_isAlert = Boolean.Parse( attribute.Value );
							attributeIsAlert = true;
							break;
	
						case @"over-time":
							// "23:00:00" parses to 23 hours and "1.02:00:00" to 1 day 2 hours.
							// Text that does not parse, or a value out of range, throws and is
							// wrapped like any other attribute error.
							_overTime = TimeSpan.Parse( attribute.Value );
							attributeOverTime = true;
							break;
	
						case @"prompt-text":
							_promptText = attribute.Value;
							attributePromptText = true;
							break;
	
						case @"replace-alert":
							_replaceAlert = Boolean.Parse( attribute.Value );
							attributeReplaceAlert = true;
							break;
	
						default:
							OnReadAttribute( attribute.Name, attribute.Value, context );
							break;
					}
				}
				catch ( Exception ex )
				{
					throw StxdParsingException.CreateInvalidAttribute( node.Name, attribute.Name, attribute.Value, ex );
				}
			}

			// Required attributes are checked only after the loop. When this throws, fields set
			// from attributes that were present keep their new values.
			if ( !attributeIsAlert )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, @"is-alert" );
			}
			if ( !attributeOverTime )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, @"over-time" );
			}
			if ( !attributePromptText )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, @"prompt-text" );
			}
			if ( !attributeReplaceAlert )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, @"replace-alert" );
			}

			// Every child node, including text and comments, goes to the hook. The base class
			// keeps nothing from them.
			foreach ( XmlNode childNode in node.ChildNodes )
			{
				OnReadChildNode( childNode, context );
			}

			OnAfterParse( context );
		}

		/// <summary>
		/// Writes the node into an XML node in a <see cref="XmlDocument"/>.
		/// </summary>
		/// <param name="doc">The <see cref="XmlDocument"/> to create XML nodes.</param>
		/// <param name="name">The node name.</param>
		/// <returns>An <see cref="XmlNode"/>.</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, 
			string name)
		{
			// A null or empty name falls back to the element's own name.
			if ( ( name == null ) || ( name.Length < 1 ) )
			{
				name = "over-time-alert";
			}
			XmlElement element;
			// With no document, a new one is made with this element as its root. Otherwise the
			// element is created but not appended, and the caller must insert it.
			if ( doc == null )
			{
				doc = new XmlDocument();
				element = doc.CreateElement( name );
				doc.AppendChild( element );
			}
			else
			{
				element = doc.CreateElement( name );
			}

			// Only the four known attributes are written here. The OnAppendAttributes and
			// OnAppendChildNodes hooks run only from WriteTo.
			DomHelper.AddAttribute( element, "is-alert", TypeConvert.ToString( _isAlert ) );
			DomHelper.AddAttribute( element, "over-time", TypeConvert.ToString( _overTime ) );
			DomHelper.AddAttribute( element, "prompt-text", TypeConvert.ToString( _promptText ) );
			DomHelper.AddAttribute( element, "replace-alert", TypeConvert.ToString( _replaceAlert ) );

			return element;
		}

		/// <summary>
		/// Reads from an XML reader.
		/// </summary>
		/// <param name="reader">A <see cref="XmlReader"/> positioned at node being parsed.</param>
		public virtual void ReadFrom(XmlReader reader)
		{ 
			if ( reader == null )
			{
				throw new ArgumentNullException( "reader" );
			}

			// Must be read before MoveToNextAttribute. Once the reader sits on an attribute,
			// IsEmptyElement reports false.
			bool isEmptyElement = reader.IsEmptyElement;

			// Captured for the same reason: on an attribute, reader.Name returns the attribute's
			// name.
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context[@"_NodeName"] = nodeName;

			OnBeforeParse( context );

			bool attributeIsAlert = false;
			bool attributeOverTime = false;
			bool attributePromptText = false;
			bool attributeReplaceAlert = false;

			while ( reader.MoveToNextAttribute() )
			{
				try
				{
	
					switch ( reader.Name )
					{
						case @"is-alert":
							_isAlert = Boolean.Parse( reader.Value );
							attributeIsAlert = true;
							break;
	
						case @"over-time":
							_overTime = TimeSpan.Parse( reader.Value );
							attributeOverTime = true;
							break;
	
						case @"prompt-text":
							_promptText = reader.Value;
							attributePromptText = true;
							break;
	
						case @"replace-alert":
							_replaceAlert = Boolean.Parse( reader.Value );
							attributeReplaceAlert = true;
							break;
	
						default:
							OnReadAttribute( reader.Name, reader.Value, context );
							break;
					}
				}
				catch ( Exception ex )
				{
					throw StxdParsingException.CreateInvalidAttribute( nodeName, reader.Name, reader.Value, ex );
				}
			}
			
			if ( !attributeIsAlert )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( nodeName, @"is-alert" );
			}
			if ( !attributeOverTime )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( nodeName, @"over-time" );
			}
			if ( !attributePromptText )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( nodeName, @"prompt-text" );
			}
			if ( !attributeReplaceAlert )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( nodeName, @"replace-alert" );
			}

			// A self-closing element has no content and no end tag. Reading on would consume the
			// following sibling nodes.
			if ( isEmptyElement )
			{
				OnAfterParse( context );
				return;
			}
			
			// OnReadChildNode must leave the reader on the node after the child, as Skip does. The
			// next pass then examines that node without calling Read, so a sibling element right
			// after a child is not skipped.
			bool dontRead = false;
			while ( dontRead || reader.Read() )
			{
				dontRead = false;
				// Children are consumed whole by the hook, so the first end tag met here is this
				// element's own. The reader is left on it.
				if ( reader.NodeType == XmlNodeType.EndElement )
				{
					break;
				}

				if ( reader.NodeType == XmlNodeType.Element )
				{
					OnReadChildNode( reader, context );
					dontRead = true;
				}
			}

			OnAfterParse( context );
		}

		/// <summary>
		/// Writes the node into an XML in a <see cref="XmlWriter"/>.
		/// </summary>
		/// <param name="writer">The <see cref="XmlWriter"/> to write to.</param>
		/// <param name="name">The node name.</param>
		[SuppressMessage( "Microsoft.Naming", "CA1715" )]
		public virtual void WriteTo(XmlWriter writer, 
			string name)
		{
			if ( writer == null )
			{
				throw new ArgumentNullException( "writer" );
			}
			if ( ( name == null ) || ( name.Length < 1 ) )
			{
				name = "over-time-alert";
			}
			
			// Attributes must all be written before any child content. OnAppendAttributes
			// therefore has to run before OnAppendChildNodes.
			writer.WriteStartElement( name );

			XmlWriterHelper.AddAttribute( writer, "is-alert", TypeConvert.ToString( _isAlert ) );
			XmlWriterHelper.AddAttribute( writer, "over-time", TypeConvert.ToString( _overTime ) );
			XmlWriterHelper.AddAttribute( writer, "prompt-text", TypeConvert.ToString( _promptText ) );
			XmlWriterHelper.AddAttribute( writer, "replace-alert", TypeConvert.ToString( _replaceAlert ) );

			OnAppendAttributes( writer );

			OnAppendChildNodes( writer );

			writer.WriteEndElement();
		}

		/// <summary>
		/// Returns the XML text of the node.
		/// </summary>
		/// <returns>The XML text of the current <see cref="Object"/>.</returns>
		public override string ToString()
		{
			// The result is a single element named "over-time-alert", with no XML declaration and
			// no indentation.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			System.Text.StringBuilder builder = new System.Text.StringBuilder();

			XmlWriter writer = XmlWriter.Create( builder, settings );
			WriteTo( writer, null );

			// Close flushes the writer into the builder. Without it the returned text can be empty
			// or cut short.
			writer.Close();

			return builder.ToString();
		}

		/// <summary>
		/// Invokes before parsing the node or reading from XML. Overrides this method to 
		/// do initializing, etc.
		/// </summary>
		/// <param name="context">A hash table as context data.</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{ }

		/// <summary>
		/// Invokes after reads an attribute not defined in this library when parsing 
		/// or reading. Overrides this method to parse it.
		/// </summary>
		/// <param name="name">The name of the attribute.</param>
		/// <param name="value">The value of the attribute in string.</param>
		/// <param name="context">A hash table as context data.</param>
		protected virtual void OnReadAttribute(string name, 
			string value, 
			Hashtable context)
		{ }

		/// <summary>
		/// Invokes when parsing to get XML node for single child node instance that is not 
		/// defined in this library. Overrides this method to read child node from XML.
		/// </summary>
		/// <param name="node">The child node being parsed in XML.</param>
		/// <param name="context">A hash table as context data.</param>
		protected virtual void OnReadChildNode(XmlNode node, 
			Hashtable context)
		{ }

		/// <summary>
		/// Invokes when reading from XML to get XML reader for single child node instance that is not 
		/// defined in this library. Overrides this method to read child node from XML.
		/// </summary>
		/// <param name="reader">A <see cref="XmlReader"/> positioned at child node being parsed.</param>
		/// <param name="context">A hash table as context data.</param>
		protected virtual void OnReadChildNode(XmlReader reader, 
			Hashtable context)
		{
			// Skip moves past the whole child subtree, including its end tag. This leaves the
			// reader where ReadFrom expects it.
			reader.Skip();
		}

		/// <summary>
		/// Invokes after parsing the node or reading from XML. Overrides this method to 
		/// do memory release, etc.
		/// </summary>
		/// <param name="context">A hash table as context data.</param>
		protected virtual void OnAfterParse(Hashtable context)
		{ }

		/// <summary>
		/// Writes extra attributes to the node in a <see cref="XmlWriter"/>. 
		/// Overrides this method to write your extra attributes to <see cref="XmlWriter"/>.
		/// </summary>
		/// <param name="writer">The <see cref="XmlWriter"/> to write to.</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{ }

		/// <summary>
		/// Writes some child node to the node in a <see cref="XmlWriter"/>. 
		/// Overrides this method to write tail child nodes to <see cref="XmlWriter"/>.
		/// </summary>
		/// <param name="writer">The <see cref="XmlWriter"/> to write to.</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{ }

		#endregion
	}
}
