/*
 * Binds a "roaming-info-upload-service" element with an optional "version" attribute to an object.
 * It parses from a DOM node or an XmlReader and writes through ToXmlNode, WriteTo or ToString.
 * Each parse creates a Hashtable context holding the element name. It runs OnBeforeParse, then
 * OnReadAttribute for each attribute other than "version", then OnReadChildNode for every child,
 * then OnAfterParse. No child elements are modelled here, so a subclass reads and writes them only
 * through the hooks.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{

	///------------------------------------------------
	/// <summary>
	///    Class <code>RoamingInfoUploadServiceBase</code>.
	/// </summary>
	///------------------------------------------------
	[Serializable()]
	public abstract class RoamingInfoUploadServiceBase : IXmlNode
	{

		#region Instance Members

			#region Private Fields

			private IXmlDocument _document = null;
			private IXmlNode _parent = null;
			/// <summary>
			/// Stays null when the attribute is absent; parsing never requires it.
			/// </summary>
			private string _version = null;

			#endregion

		#region Public Properties

		public virtual IXmlDocument Document
		{
			get{ return this._document; }
			set{ this._document = value; }
		}

		public virtual IXmlNode Parent
		{
			get{ return this._parent; }
			set{ this._parent = value; }
		}

		
		public string Version
		{
			get{ return this._version; }
			set{ this._version = value;}
		}
		
		#endregion

		#region Constructors

		/// <summary>
		/// Unlike the classes that act as their own document, this leaves Document null.
		/// </summary>
		public RoamingInfoUploadServiceBase()
		{
		}

		public RoamingInfoUploadServiceBase( IXmlDocument document )
		{
			this._document = document;
		}

		public RoamingInfoUploadServiceBase( IXmlDocument document, IXmlNode parent )
		{
			this._document = document;
			this._parent = parent;
		}

		#endregion

		#region Methods

			#region IXmlNode member

			public virtual void FromXmlNode( XmlNode node )
			{
				if( node == null )
					throw new ArgumentNullException( "node" );

				System.Collections.Hashtable context = new System.Collections.Hashtable();
				context["_NodeName"] = node.Name;

				this.OnBeforeParse( context );

				foreach( XmlAttribute attribute in node.Attributes )
				{
					string name = attribute.Name;
					switch( name )
					{
						case "version":
							this._version = attribute.Value;

							break;
						default :
							this.OnReadAttribute( attribute.Name, attribute.Value, context );
							break;
					}
				}


                foreach( XmlNode child in node.ChildNodes )
                {
                    string name = child.Name;

					// Receives every child node, including text and whitespace; the default
					// ignores them.
					this.OnReadChildNode( child, context );
                }


			
				this.OnAfterParse( context );
			}

			public virtual XmlNode ToXmlNode( XmlDocument doc, string name )
			{
				if( name == null || name.Length < 1 )
					name = "roaming-info-upload-service";

				XmlElement node;

				// A null document yields a new one with this element as its root. Otherwise the
				// element is returned unattached for the caller to append.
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

				// ToXmlNode applies no writer hooks, so the node carries only this attribute.
				DomHelper.AddAttribute( node, "version", TypeConvert.ToString( this._version ) );




				return node;
			}

			public virtual void ReadFrom( XmlReader reader )
			{
				if( reader == null )
					throw new ArgumentNullException( "reader" );
            
				// Taken before the attribute loop, which moves the reader onto the attributes and
				// changes both values.
				bool isEmptyElement = reader.IsEmptyElement;
				string nodeName = reader.Name;

				System.Collections.Hashtable context = new System.Collections.Hashtable();
				context["_NodeName"] = nodeName;

				this.OnBeforeParse( context );


				while( reader.MoveToNextAttribute() )
				{
					string name = reader.Name;
					switch( name )
					{
						case "version":
							this._version = reader.Value;

							break;
						default :
							this.OnReadAttribute( reader.Name, reader.Value, context );
							break;
					}
				}


				// A self-closing element has nothing more to read, and returning here keeps the
				// reader from running into siblings.
				if( isEmptyElement )
				{
					this.OnAfterParse( context );
					return;
				}

            
				bool canReadNext = false;
				while( canReadNext || reader.Read() )
				{
					canReadNext = false;

					switch( reader.NodeType )
					{
						// Only this element's own end tag reaches here, because child subtrees are
						// consumed by the hook.
						case XmlNodeType.EndElement: goto ENDOFWHILE;
						case XmlNodeType.Element:
						{
							string name = reader.Name;


							// The default hook skips the child and leaves the reader on the next
							// node, which canReadNext then reuses without another Read.
							this.OnReadChildNode( reader, context );


							canReadNext = true;
							continue;
						}
						default :
						{
							continue;
						}
					}

					ENDOFWHILE:
					break;
				}
			
				this.OnAfterParse( context );
			}

			public virtual void WriteTo( XmlWriter writer, string name )
			{
				if( writer == null )
					throw new ArgumentNullException( "writer" );
				
				if( name == null || name.Length < 1 )
					name = "roaming-info-upload-service";

				writer.WriteStartElement( name );

				// Written before hook attributes and child content, because XmlWriter needs
				// attributes before any content of the element.
				XmlWriterHelper.AddAttribute( writer, "version", TypeConvert.ToString( this._version ) );

				this.OnAppendAttributes( writer );

				this.OnAppendChildNodes( writer );

				writer.WriteEndElement();
			}


			/// <summary>
			/// Compact output with no declaration. Closing the writer flushes it into the
			/// StringBuilder.
			/// </summary>
			public override string ToString()
			{
				XmlWriterSettings set					= new XmlWriterSettings();
				set.Indent								= false;
				set.OmitXmlDeclaration					= true;


				System.Text.StringBuilder sb			= new System.Text.StringBuilder();
				XmlWriter writer						= XmlWriter.Create( sb, set );

				this.WriteTo( writer, null );

				writer.Close();

				return sb.ToString();
			}

			#endregion

			#region Parser Processor Methods

			protected virtual void OnBeforeParse( System.Collections.Hashtable context )
			{
			}

			protected virtual void OnReadAttribute( string name, string value, System.Collections.Hashtable context )
			{
			}

			protected virtual void OnReadChildNode( XmlNode node, System.Collections.Hashtable context )
			{
			}

			/// <summary>
			/// An override that does not move past the child would see the same element again on
			/// the next pass, looping endlessly.
			/// </summary>
			protected virtual void OnReadChildNode( XmlReader reader, System.Collections.Hashtable context )
			{
				reader.Skip();
			}

			protected virtual void OnAfterParse( System.Collections.Hashtable context )
			{
			}

			#endregion

			#region Writer Processor Methods

			protected virtual void OnAppendAttributes( XmlWriter writer )
			{
			}
		
			protected virtual void OnAppendChildNodes( XmlWriter writer )
			{
			}		

			#endregion

		#endregion

		#endregion
	}
}
