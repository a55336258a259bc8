/*
 * Binds a "pay-types" element to an object holding a PayTypeCollection. The element has an
 * optional "version" attribute and any number of "pay-type" children. Each parse path builds a
 * fresh Hashtable context, stores "version" and sends other attributes to OnReadAttribute. It then
 * creates one PayType per "pay-type" child, parses it with this object's document and itself as
 * parent, and appends it in document order; other children go to OnReadChildNode. Writing emits
 * the version, hook attributes, each item as "pay-type", then hook children.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{

	///------------------------------------------------
	/// <summary>
	///    Class <code>PayTypesBase</code>.
	/// </summary>
	///------------------------------------------------
	[Serializable()]
	public abstract class PayTypesBase : IXmlNode
	{

		#region Instance Members

			#region Private Fields

			private IXmlDocument _document = null;
			private IXmlNode _parent = null;
			private string _version = null;
			/// <summary>
			/// Created once with the object and exposed without a setter, so callers fill or clear
			/// it through the collection itself.
			/// </summary>
			private PayTypeCollection _payTypes = new PayTypeCollection();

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
		
        public PayTypeCollection PayTypes
        {
            get{ return this._payTypes; }
        }

		#endregion

		#region Constructors

		/// <summary>
		/// Leaves Document null, so PayType children parsed afterwards receive a null document.
		/// </summary>
		public PayTypesBase()
		{
		}

		public PayTypesBase( IXmlDocument document )
		{
			this._document = document;
		}

		public PayTypesBase( IXmlDocument document, IXmlNode parent )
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

                // Items are appended and the collection is never cleared first. Parsing twice into
                // the same instance keeps the first set, so three children read twice give six
                // items.
                foreach( XmlNode child in node.ChildNodes )
                {
                    string name = child.Name;
                    switch( name )
                    {
						case "pay-type":
	                        PayType fld_payTypes = new PayType( this._document, this );
							fld_payTypes.FromXmlNode( child );
							_payTypes.Add( fld_payTypes );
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
					name = "pay-types";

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

				DomHelper.AddAttribute( node, "version", TypeConvert.ToString( this._version ), null );

                // Items are written in collection order, each under the fixed name "pay-type"
                // regardless of how they were read.
                foreach( PayType item in _payTypes )
                    node.AppendChild( item.ToXmlNode( doc, "pay-type" ) );




				return node;
			}

			public virtual void ReadFrom( XmlReader reader )
			{
				if( reader == null )
					throw new ArgumentNullException( "reader" );
            
				// Taken before the attribute loop moves the reader onto the attributes.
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
						case XmlNodeType.EndElement: goto ENDOFWHILE;
						case XmlNodeType.Element:
						{
							string name = reader.Name;
							switch( name )
							{
								case "pay-type":
									PayType fld_payTypes = new PayType( this._document, this );
									// The child's ReadFrom returns on its end tag, or on the
									// self-closing element, so the loop's Read() is still needed
									// to advance and canReadNext stays false. Example: for
									// <pay-types><pay-type/><pay-type/></pay-types>, each child is
									// read in turn, and the outer end tag stops the loop with two
									// items added.
									fld_payTypes.ReadFrom( reader );
									_payTypes.Add( fld_payTypes );

									break;
								default :
									// Unknown children are skipped by the default hook, which
									// already moves the reader forward, so Read is bypassed on the
									// next pass.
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
					name = "pay-types";

				writer.WriteStartElement( name );

				// Attributes come first because both the version and any hook attributes must be
				// written before the first pay-type element starts.
				XmlWriterHelper.AddAttribute( writer, "version", TypeConvert.ToString( this._version ), null );

				this.OnAppendAttributes( writer );

				foreach( PayType n in _payTypes )
					n.WriteTo( writer, "pay-type" );
		
				this.OnAppendChildNodes( writer );

				writer.WriteEndElement();
			}
			#endregion


			/// <summary>
			/// Written under the default name "pay-types". Closing the writer flushes it into the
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
			/// Overrides must advance past the child, because the caller sets canReadNext and will
			/// not call Read itself.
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
