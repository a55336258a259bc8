/*
 * Binds a request element to two optional children, "client" and "system-config", held as Client
 * and SystemConfig objects. The object also acts as its own document, so it can be loaded from a
 * stream, file, text reader or string and written back out. Loading places an XmlTextReader on the
 * root element and hands it to ReadFrom. ReadFrom gives each known child to a new child object
 * created with this object's document and itself as parent; everything else goes to overridable
 * hooks that share one Hashtable context per parse. Writing emits hook attributes, then client,
 * then system-config, then hook children.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{

	///------------------------------------------------
	/// <summary>
	///    Class <code>RequestBase</code>.
	/// </summary>
	///------------------------------------------------
	[Serializable()]
	public abstract class RequestBase : IXmlDocument, IXmlNode
	{

		#region Instance Members

            #region Private Fields

			private IXmlDocument _document = null;
			private IXmlNode _parent = null;
            /// <summary>
            /// Both stay null until set or parsed, and a null child is left out when writing.
            /// </summary>
            private Client _client;
            private SystemConfig _systemConfig;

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
		
        public Client Client
        {
            get { return _client; }
            set { _client = value; }
        }

        public SystemConfig SystemConfig
        {
            get { return _systemConfig; }
            set { _systemConfig = value; }
        }

		#endregion

		#region Constructors

		/// <summary>
		/// With no document supplied, the object is its own document, so children built during
		/// parsing receive this instance as their document.
		/// </summary>
		public RequestBase()
		{
			this._document = this;
		}

		public RequestBase( IXmlDocument document )
		{
			this._document = document;
		}

		public RequestBase( IXmlDocument document, IXmlNode parent )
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

					// Every attribute goes to the hook, because the request element defines none
					// itself.
					this.OnReadAttribute( attribute.Name, attribute.Value, context );
				}


                foreach( XmlNode child in node.ChildNodes )
                {
                    string name = child.Name;
                    switch( name )
                    {
                        case "client":
							// A repeated "client" or "system-config" element replaces the earlier
							// object, so the last occurrence wins.
							_client = new Client( this._document, this );
							_client.FromXmlNode( child );
							break;
                        case "system-config":
							_systemConfig = new SystemConfig( this._document, this );
							_systemConfig.FromXmlNode( child );
							break;
                        default :
							this.OnReadChildNode( child, context );
							break;
                    }
                }


			
				this.OnAfterParse( context );
			}

			public virtual XmlNode ToXmlNode( XmlDocument doc, string name )
			{
				if( name == null || name.Length < 1 )
					name = "request";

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


                // Children are appended in a fixed order, client before system-config, whatever
                // order they were read in.
                if( _client != null )
                    node.AppendChild( _client.ToXmlNode( doc, "client" ) );
                if( _systemConfig != null )
                    node.AppendChild( _systemConfig.ToXmlNode( doc, "system-config" ) );




				return node;
			}

			/// <summary>
			/// Unlike ToXmlNode with a supplied document, this attaches the element as the root,
			/// under the default name "request".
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
            
				// These are read before MoveToNextAttribute moves the reader off the element.
				bool isEmptyElement = reader.IsEmptyElement;
				string nodeName = reader.Name;

				System.Collections.Hashtable context = new System.Collections.Hashtable();
				context["_NodeName"] = nodeName;

				this.OnBeforeParse( context );


                while( reader.MoveToNextAttribute() )
                {
					string name = reader.Name;

                    this.OnReadAttribute( reader.Name, reader.Value, context );
                }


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
						// Stops on this element's end tag. Child end tags never reach here,
						// because each child consumes its own.
						case XmlNodeType.EndElement: goto ENDOFWHILE;
						case XmlNodeType.Element:
						{
							string name = reader.Name;
							switch( name )
							{
								case "client":
									_client = new Client( this._document, this );
									// The child's ReadFrom stops on its own end tag, or on the
									// element itself when it is empty. The loop must therefore
									// call Read() to move past it, which is why canReadNext stays
									// false here.
									_client.ReadFrom( reader );
									break;
								case "system-config":
									_systemConfig = new SystemConfig( this._document, this );
									_systemConfig.ReadFrom( reader );
									break;
								default :
									// Unknown children are skipped by the default hook, which
									// already advances the reader, so the next Read is suppressed.
									this.OnReadChildNode( reader, context );
									canReadNext = true;
									continue;
							}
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
					name = "request";

				writer.WriteStartElement( name );

				this.OnAppendAttributes( writer );
                if( _client != null )
                    _client.WriteTo( writer, "client" );
                if( _systemConfig != null )
                    _systemConfig.WriteTo( writer, "system-config" );

				this.OnAppendChildNodes( writer );

				writer.WriteEndElement();
			}

			#endregion

			#region IStxdDocument member
			
			/// <summary>
			/// XmlResolver is set to null so DTDs and external entities are not fetched.
			/// MoveToContent skips the declaration, comments and whitespace so ReadFrom starts on
			/// the root element. This overload does not close the stream or the reader.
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
				// 1048576 is the FileStream buffer size in bytes (1 MiB). FileShare.Read lets
				// other readers open the file at the same time.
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
					// Closing in finally releases the file even when parsing throws, for example
					// on malformed XML.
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


			/// <summary>
			/// ReadFrom does not check the element's name, so whatever element comes first in the
			/// string is parsed as the request.
			/// </summary>
			public virtual void LoadXml( string xml )
			{
				XmlTextReader rdr = new XmlTextReader( new System.IO.StringReader( xml ) );
				rdr.XmlResolver = null;
				rdr.MoveToContent();
				this.ReadFrom( rdr );            
			}

			#endregion


			/// <summary>
			/// WriteTo uses the default "request" name here. Closing the writer flushes it into the
			/// StringBuilder before the StringBuilder is read.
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
			/// Overrides must leave the reader past the child, because the caller sets canReadNext
			/// and does not call Read again; the default Skip does this.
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
