/*
 * Binds an element with a mandatory "url" attribute to an object. It can be parsed from a DOM node
 * or an XmlReader, written back, or loaded as a standalone document from a stream, file, text
 * reader or string. Parsing scans all attributes first, storing "url" and passing the rest to
 * OnReadAttribute. It then throws StxdParsingException if "url" never appeared, before any child
 * is looked at. Children are not modelled and go entirely to the hooks, which share one Hashtable
 * context per parse that starts with the element name.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{

	///------------------------------------------------
	/// <summary>
	///    Class <code>ErrorReportServiceBase</code>.
	/// </summary>
	///------------------------------------------------
	[Serializable()]
	public abstract class ErrorReportServiceBase : IXmlDocument, IXmlNode
	{

		#region Instance Members

			#region Private Fields

			private IXmlDocument _document = null;
			private IXmlNode _parent = null;
			/// <summary>
			/// Null until parsed or set. A successful parse always assigns it, to an empty string
			/// when the attribute is present but blank.
			/// </summary>
			private string _url = null;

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

		
		public string Url
		{
			get{ return this._url; }
			set{ this._url = value;}
		}
		
		#endregion

		#region Constructors

		public ErrorReportServiceBase()
		{
			// Without a document argument, the object serves as its own document.
			this._document = this;
		}

		public ErrorReportServiceBase( IXmlDocument document )
		{
			this._document = document;
		}

		public ErrorReportServiceBase( IXmlDocument document, IXmlNode parent )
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

				// Tracks presence rather than value, so url="" passes the check while a missing
				// attribute fails.
				bool is_url = false;

				foreach( XmlAttribute attribute in node.Attributes )
				{
					string name = attribute.Name;
					switch( name )
					{
						case "url":
							this._url = attribute.Value;
							is_url = true;
							break;
						default :
							this.OnReadAttribute( attribute.Name, attribute.Value, context );
							break;
					}
				}

				// The check runs after every attribute has been seen. By the time it throws,
				// OnReadAttribute has already been called for the other attributes, and
				// OnAfterParse is never reached.
				if( ! is_url )
					throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "url" );

                foreach( XmlNode child in node.ChildNodes )
                {
                    string name = child.Name;

					this.OnReadChildNode( child, context );
                }


			
				this.OnAfterParse( context );
			}

			public virtual XmlNode ToXmlNode( XmlDocument doc, string name )
			{
				if( name == null || name.Length < 1 )
					name = "error-report-service";

				XmlElement node;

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

				// This is the only attribute ToXmlNode emits; hook attributes are applied only by
				// WriteTo.
				DomHelper.AddAttribute( node, "url", TypeConvert.ToString( this._url ) );




				return node;
			}

			/// <summary>
			/// Attaches the element as the document root, using the default "error-report-service"
			/// name.
			/// </summary>
			public virtual XmlDocument ToXmlDocument()
			{
				XmlDocument doc = new XmlDocument();
				doc.AppendChild( this.ToXmlNode( doc, null ) );
				return doc;
			}

			public virtual void ReadFrom( XmlReader reader )
			{
				if( reader == null )
					throw new ArgumentNullException( "reader" );
            
				// Captured while the reader is still on the element, because the attribute loop
				// below moves it.
				bool isEmptyElement = reader.IsEmptyElement;
				string nodeName = reader.Name;

				System.Collections.Hashtable context = new System.Collections.Hashtable();
				context["_NodeName"] = nodeName;

				this.OnBeforeParse( context );

				bool is_url = false;


				while( reader.MoveToNextAttribute() )
				{
					string name = reader.Name;
					switch( name )
					{
						case "url":
							this._url = reader.Value;
							is_url = true;
							break;
						default :
							this.OnReadAttribute( reader.Name, reader.Value, context );
							break;
					}
				}


				// This is thrown before the empty-element test, so a self-closing element without
				// url also fails, with the reader left on its attributes.
				if( ! is_url )
					throw StxdParsingException.CreateAbsenceOfAttribute( nodeName, "url" );

				if( isEmptyElement )
				{
					this.OnAfterParse( context );
					return;
				}

            
				bool canReadNext = false;
				// Every child is unknown here and goes to the hook. The default Skip leaves the
				// reader on the next node, so the following pass reuses that position instead of
				// calling Read.
				while( canReadNext || reader.Read() )
				{
					canReadNext = false;

					switch( reader.NodeType )
					{
						case XmlNodeType.EndElement: goto ENDOFWHILE;
						case XmlNodeType.Element:
						{
							string name = reader.Name;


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
					name = "error-report-service";

				writer.WriteStartElement( name );

				// The url goes out right after the start tag and before OnAppendChildNodes,
				// because XmlWriter cannot add attributes once the element's content has started.
				XmlWriterHelper.AddAttribute( writer, "url", TypeConvert.ToString( this._url ) );

				this.OnAppendAttributes( writer );

				this.OnAppendChildNodes( writer );

				writer.WriteEndElement();
			}

			#endregion

			#region IStxdDocument member

			/// <summary>
			/// The resolver is disabled and the reader moved to the root element before parsing.
			/// This overload leaves the stream open.
			/// </summary>
			public virtual void Load( System.IO.Stream stream )
			{
				XmlTextReader rdr = new XmlTextReader( stream );
				rdr.XmlResolver = null;
				rdr.MoveToContent();
				this.ReadFrom( rdr );
			}

			public virtual void Load( string fileName )
			{
				// Opens the file with a 1 MiB buffer and shared read access. The finally block
				// closes the reader even if the url check throws.
				XmlTextReader rdr = new XmlTextReader( 
					new System.IO.FileStream( fileName, 
									System.IO.FileMode.Open, 
									System.IO.FileAccess.Read, 
									System.IO.FileShare.Read,
									1048576 ) );
				try
				{
					rdr.XmlResolver = null;
					rdr.MoveToContent();
					this.ReadFrom( rdr );
				}
				finally
				{
					rdr.Close();
				}
			}

			public virtual void Load( System.IO.TextReader txtReader )
			{
				XmlTextReader rdr = new XmlTextReader( txtReader );
				rdr.XmlResolver = null;
				rdr.MoveToContent();
				this.ReadFrom( rdr );            
			}


			public virtual void LoadXml( string xml )
			{
				XmlTextReader rdr = new XmlTextReader( new System.IO.StringReader( xml ) );
				rdr.XmlResolver = null;
				rdr.MoveToContent();
				this.ReadFrom( rdr );            
			}

			#endregion


			/// <summary>
			/// Produces single-line, declaration-free markup from WriteTo. The writer must be
			/// closed before the StringBuilder holds the full output.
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
			/// The default discards the whole child subtree. An override must also move past the
			/// child, or the loop would hand it the same element again.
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
