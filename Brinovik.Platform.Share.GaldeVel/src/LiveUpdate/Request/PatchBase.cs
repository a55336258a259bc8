/*
 * Binds a "patch" element, which has no attributes or children of its own, to an object, so all of
 * its content passes through overridable hooks. FromXmlNode and ReadFrom both build a fresh
 * Hashtable context holding the element name. They hand every attribute to OnReadAttribute and
 * every child to OnReadChildNode, and end with OnAfterParse. WriteTo opens the element and relies
 * on OnAppendAttributes and OnAppendChildNodes for its content, while ToXmlNode produces a bare
 * element.
 */
#region Using Directives

using System.Xml;
using System;
using Kumaraji.Xml.Stxd;

#endregion

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request
{	
	///-----------------------------------------------------
	/// <summary>
	///    Class <code>PatchBase</code>
	/// </summary>
	///-----------------------------------------------------
	[Serializable()]
	public abstract class PatchBase : IXmlNode
	{

		#region Instance Members

		#region Private Fields

		/// <summary>
		/// Not read anywhere in this class; they are set by the constructors and exposed through
		/// the properties.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;

		#endregion

        #region Public Properties

        public virtual IXmlDocument Document
        {
	        get { return this._document; }
	        set { this._document = value; }
        }

        public virtual IXmlNode Parent
        {
	        get { return this._parent; }
	        set { this._parent = value; }
        }

		#endregion

		#region Constructors

		public PatchBase()
		{
		}

		public PatchBase( IXmlDocument document )
		{
			this._document = document;
		}

		public PatchBase( IXmlDocument document, IXmlNode parent )
		{
			this._document = document;
			this._parent = parent;
		}

		#endregion

        #region Methods

        #region FromXmlNode

        public virtual void FromXmlNode( XmlNode node )
        {
			if( node == null )
				throw new ArgumentNullException( "node" );

			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;

			this.OnBeforeParse( context );

			// Every attribute goes to the hook, because the element defines none.
			foreach( XmlAttribute attribute in node.Attributes )
			{
				string name = attribute.Name;

                this.OnReadAttribute( attribute.Name, attribute.Value, context );
			}


            foreach( XmlNode child in node.ChildNodes )
            {
                string name = child.Name;

				this.OnReadChildNode( child, context );
            }


		
			this.OnAfterParse( context );
		}

		#endregion

        #region ToXmlNode

        public virtual XmlNode ToXmlNode( XmlDocument doc, string name )
        {
			if( name == null || name.Length < 1 )
				name = "patch";

			XmlElement node;

			// A null document gets a new one with the element as root; otherwise the element is
			// left unattached.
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




			// The node returned here has no attributes or children, so hook content appears only
			// in WriteTo output.
			return node;
		}

		#endregion

        #region ReadFrom

        public virtual void ReadFrom( XmlReader reader )
        {
			if( reader == null )
				throw new ArgumentNullException( "reader" );
            
			// Saved before attribute traversal moves the reader off the element.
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


			// A self-closing <patch/> ends here without reading on.
			if( isEmptyElement )
			{
				this.OnAfterParse( context );
				return;
			}

			
            bool canReadNext = false;
            // After the hook skips a child, the reader already sits on the next node, and
            // canReadNext short-circuits the Read so that node is not lost. Example: in
            // <patch><a/><b/></patch>, skipping a lands on b, which the next pass handles
            // directly.
            while( canReadNext || reader.Read() )
            {
				canReadNext = false;

                switch( reader.NodeType )
                {
                    // Stops on the patch element's own end tag.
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

		#endregion

        #region WriteTo

        public virtual void WriteTo( XmlWriter writer, string name )
        {
			if( writer == null )
				throw new ArgumentNullException( "writer" );
				
			if( name == null || name.Length < 1 )
				name = "patch";

            writer.WriteStartElement( name );

            // The attribute hook runs before the child hook, because XmlWriter accepts attributes
            // only before the element's content.
            this.OnAppendAttributes( writer );

            this.OnAppendChildNodes( writer );

            writer.WriteEndElement();
		}


		/// <summary>
		/// Builds compact, declaration-free text from WriteTo. Closing the writer flushes it into
		/// the StringBuilder.
		/// </summary>
		public override string ToString()
		{
			XmlWriterSettings set = new XmlWriterSettings();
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
		/// Overrides must leave the reader past the child, or the same element would be handed back
		/// on every pass.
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
