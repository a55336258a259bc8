/*
 * Maps an element with no attributes or children of its own to and from an object. It follows the
 * same parse order as the other setting nodes: OnBeforeParse with the element name in a context
 * table, every attribute to OnReadAttribute, every child to OnReadChildNode, then OnAfterParse.
 * With the default hooks, reading accepts any attributes and children but keeps nothing, and
 * writing emits an empty element named search-engine. Any real content therefore comes from a
 * subclass overriding the hooks; SearchEngines is the concrete type and adds only constructors.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;
using System.Collections;
using System.Text;

namespace VelleRa.CustomSetting
{
    /// <summary>
    /// Document and Parent are stored for callers; the serialization methods here do not use them.
    /// </summary>
    [Serializable]
    public abstract class SearchEnginesBase : IXmlNode
    {
        #region Instance vars

        private IXmlDocument _document;
        private IXmlNode _parent;   
 
        #endregion




        #region Properties

        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		} 

        #endregion




        #region Constructors

        public
		SearchEnginesBase()
		{
		}

		public
		SearchEnginesBase(IXmlDocument document)
		{
			_document = document;
		}

		public
		SearchEnginesBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

        #endregion

        #region Methods

        public virtual void
        FromXmlNode(XmlNode node)
        {
            if ( node == null )
            {
                throw new ArgumentNullException( "node" );
            }
            
			Hashtable context = new Hashtable();
			context[ "_NodeName" ] = node.Name;
			OnBeforeParse( context );


            // With no named cases, every attribute goes to the hook. An exception from the hook is
            // rethrown as an invalid-attribute error carrying the element name, attribute and
            // value.
            foreach( XmlAttribute attr in node.Attributes )
            {
                try
                {
                    switch( attr.Name )
                    {
                        default: OnReadAttribute( attr.Name, attr.Value, context ); break;
                    }
                }
                catch( Exception exp )
                {
					throw StxdParsingException.CreateInvalidAttribute( node.Name, attr.Name, attr.Value, exp );
                }
            }

            // All child nodes, text and whitespace included, go to the hook, which ignores them by
            // default.
            foreach( XmlNode child in node.ChildNodes )
            {
                switch( child.Name )
                {
                    default: OnReadChildNode( child, context ); break;
                }
            }

			OnAfterParse( context );
        }

        /// <summary>
        /// Only creates the element: no attributes or children are added, and the append hooks are
        /// not called. A null document yields a new document with the element as its root;
        /// otherwise the element is returned unattached for the caller to insert.
        /// </summary>
        public virtual XmlNode
        ToXmlNode( XmlDocument doc, string name )
        {
            if ( name == null  || name.Length < 1 )
            {
                name = "search-engine";
            }

            XmlElement elem;

            if ( doc == null )
            {
                doc = new XmlDocument();
                elem = doc.CreateElement( name );
                doc.AppendChild( elem );
            }
            else
            {
                elem = doc.CreateElement( name );
            }


            return elem;
        }

        public virtual void
        ReadFrom( XmlReader reader )
        {
            if ( reader == null )
            {
				throw new ArgumentNullException( "reader" );
            }

            // Captured before the attribute loop moves the reader onto attribute nodes, where
            // these properties would describe the attribute instead.
            bool isEmptyElement = reader.IsEmptyElement;

            string name = reader.Name;

			Hashtable context = new Hashtable();
			context[ "_NodeName" ] = name;
			OnBeforeParse( context );

            while( reader.MoveToNextAttribute() )
            {
                try
                {
                    switch( reader.Name )
                    {
                        default: OnReadAttribute( reader.Name, reader.Value, context ); break;
                    }
                }
                catch( Exception exp )
                {
					throw StxdParsingException.CreateInvalidAttribute( name, reader.Name, reader.Value, exp );
                }
            }


            // There is no required-attribute check here, so an empty element with no attributes
            // parses without error and leaves the reader where the attribute loop stopped.
            if ( isEmptyElement )
            {
				OnAfterParse( context );
                return;
            }

            // The child handler leaves the reader past the child, so the next Read is skipped
            // once; otherwise a sibling right after a child would be passed over unseen.
            bool skipReadOnce = false;

            while( skipReadOnce || reader.Read() )
            {
                skipReadOnce = false;

                // Each child is consumed whole by the handler, so the first end tag reached is the
                // element's own; the reader stops on it.
                if ( reader.NodeType == XmlNodeType.EndElement )
                {
                    break;
                }
                else if ( reader.NodeType == XmlNodeType.Element )
                {
                    switch( reader.Name )
                    {
                        default: OnReadChildNode( reader, context ); skipReadOnce = true; break;
                    }
                }
            }

			OnAfterParse( context );
        }

        public virtual void
        WriteTo( XmlWriter writer, string name )
        {
            if ( writer == null )
            {
				throw new ArgumentNullException( "writer" );
            }

            if ( name == null || name.Length < 1 )
            {
                name = "search-engine";
            }

            writer.WriteStartElement( name );

			// The attribute hook runs before the child hook because XmlWriter rejects attributes
			// once content has been written.
			OnAppendAttributes( writer );
			OnAppendChildNodes( writer );

            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns the element on one line without an XML declaration; with the default hooks that
        /// is an empty search-engine element.
        /// </summary>
        public override string
        ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            StringBuilder sb = new StringBuilder();			

            XmlWriter writer = XmlWriter.Create( sb, settings );

            WriteTo( writer, null );
            
            writer.Close();

            return sb.ToString();
        }

        protected virtual void OnBeforeParse(Hashtable context) { }
        protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }        
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }
        protected virtual void OnAfterParse(Hashtable context) { }
        protected virtual void OnAppendAttributes(XmlWriter writer) { }
        protected virtual void OnAppendChildNodes( XmlWriter writer) { }

        #endregion
    }

    [Serializable]
    public class SearchEngines : SearchEnginesBase
    {
        #region Constructors

        public
        SearchEngines()
        {
        }

        public
        SearchEngines(IXmlDocument document) : base(document)
        {
        }

        public
        SearchEngines(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }

        #endregion 
    }
}
