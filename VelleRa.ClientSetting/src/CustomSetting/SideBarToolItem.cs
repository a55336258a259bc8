/*
 * Maps a side bar tool item element to and from an object with six required attributes: an integer
 * index and type, a string id and name, and two boolean flags. Reading works from either a DOM
 * node or a forward XmlReader. It runs OnBeforeParse, the attribute switch, the presence check for
 * all six, the child nodes, then OnAfterParse, passing one context table with the element name to
 * every hook. Unknown attributes and all children go to protected hooks, and writing calls
 * matching append hooks, so a subclass can extend the format. SideBarToolItem is the concrete type
 * and adds only constructors.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;
using System.Text;
using System.Windows.Forms;
using System.Collections;

namespace VelleRa.CustomSetting
{
    /// <summary>
    /// Document and Parent are only held for callers; none of the parse or write methods read them.
    /// </summary>
    [Serializable]
    public abstract class SideBarToolItemBase : IXmlNode
    {
        #region Instance vars

        private IXmlDocument	_document;
        private IXmlNode		_parent;
        private int				_index;
        private string			_id;
        private string			_name;		
        private int				_type;
		private bool			_forceDisplay;
		private bool			_forceSeq;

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

		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}

		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public int Type
		{
			get { return _type; }
			set { _type = value; }
		}

        public bool ForceDisplay
        {
            get { return _forceDisplay; }
            set { _forceDisplay = value; }
        }

        public bool ForceSeq
        {
            get { return _forceSeq; }
            set { _forceSeq = value; }
        }      

        #endregion




        #region Constructors

        public 
        SideBarToolItemBase()
        {
        }
        
        public
        SideBarToolItemBase( IXmlDocument document )
        {
            _document = document;
        }
        
        public
        SideBarToolItemBase( IXmlDocument document, IXmlNode parent )
        {
            _document = document;
            _parent = parent;
        }

        #endregion



        #region Methods

        public virtual void
        FromXmlNode( XmlNode node )
        {
            if ( node == null )
            {
                throw new ArgumentNullException( "node" );
            }

            // A fresh context for each call; hooks can add keys beside _NodeName to carry state
            // from attributes and children to OnAfterParse.
            Hashtable context = new Hashtable();
            context[ "_NodeName" ] = node.Name;
            OnBeforeParse( context );

            // The flags are tested only after the loop. So when an attribute is missing, the
            // fields for those present have already been overwritten before the exception.
            bool indexReaded = false;
            bool idReaded = false;
            bool nameReaded = false;
            bool typeReaded = false;
            bool forceDisplayReaded = false;
            bool forceSeqReaded = false;

            foreach( XmlAttribute attr in node.Attributes )
            {
                try
                {
                    switch( attr.Name )
                    {
                        // int.Parse uses the current culture and allows surrounding whitespace and
                        // a leading sign. For example, 12 and -3 parse, while 1.5 or 3000000000
                        // throws, and the catch below turns that into an invalid-attribute error.
                        case "index": _index = int.Parse( attr.Value ); indexReaded = true; break;
                        case "id": _id = attr.Value; idReaded = true; break;
                        case "name": _name = attr.Value; nameReaded = true; break;
                        case "type": _type = int.Parse( attr.Value ); typeReaded = true; break;
                        // bool.Parse accepts true or false in any letter case with surrounding
                        // whitespace; 1 or yes throws and is wrapped below.
                        case "force-display": _forceDisplay = bool.Parse(attr.Value); forceDisplayReaded = true; break;
                        case "force-seq": _forceSeq = bool.Parse(attr.Value); forceSeqReaded = true; break;
                        default: OnReadAttribute( attr.Name, attr.Value, context ); break;
                    }
                }
                catch( Exception exp )
                {
                    throw StxdParsingException.CreateInvalidAttribute( node.Name, attr.Name, attr.Value, exp );
                }
            }

            if ( !indexReaded ) { throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "index" ); }
            if ( !idReaded ) { throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "id" ); }
            if ( !nameReaded ) { throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "name" ); }
            if ( !typeReaded ) { throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "type" ); }
            if ( !forceDisplayReaded ) { throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "force-display" ); }
            if ( !forceSeqReaded ) { throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "force-seq" ); }

            // Every child node, text and whitespace included, goes to the hook, which ignores it
            // by default.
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
        /// Writes the six fields as attributes but does not call the append hooks, so output from
        /// those hooks appears only through WriteTo. A null document yields a new one with the
        /// element as root; a given document gets an unattached element the caller must insert.
        /// </summary>
        public virtual XmlNode
        ToXmlNode( XmlDocument doc, string name )
        {
            if ( name == null  || name.Length < 1 )
            {
                name = "side-bar-tool-item";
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

            DomHelper.AddAttribute( elem, "index", TypeConvert.ToString(_index) );
            DomHelper.AddAttribute( elem, "id", TypeConvert.ToString(_id) );
            DomHelper.AddAttribute( elem, "name", TypeConvert.ToString(_name) );
            DomHelper.AddAttribute( elem, "type", TypeConvert.ToString(_type) );
            DomHelper.AddAttribute(elem, "force-display", TypeConvert.ToString(_forceDisplay) );
            DomHelper.AddAttribute(elem, "force-seq", TypeConvert.ToString(_forceSeq) );
            
            return elem;
        }

        public virtual void
        ReadFrom( XmlReader reader )
        {
            if ( reader == null )
            {
                throw new ArgumentNullException( "reader" );
            }

            // Captured before MoveToNextAttribute, which moves the reader onto attribute nodes
            // where these properties describe the attribute instead.
            bool isEmptyElement = reader.IsEmptyElement;

            string name = reader.Name;

            Hashtable context = new Hashtable();
            context[ "_NodeName" ] = name;
            OnBeforeParse( context );

            bool indexReaded = false;
            bool idReaded = false;
            bool nameReaded = false;
            bool typeReaded = false;
            bool forceDisplayReaded = false;
            bool forceSeqReaded = false;

            while( reader.MoveToNextAttribute() )
            {
                try
                {
                    switch( reader.Name )
                    {
                        case "index": _index = int.Parse( reader.Value ); indexReaded = true; break;
                        case "id": _id = reader.Value; idReaded = true; break;
                        case "name": _name = reader.Value; nameReaded = true; break;
                        case "type": _type = int.Parse( reader.Value ); typeReaded = true; break;
                        case "force-display": _forceDisplay = bool.Parse(reader.Value); forceDisplayReaded = true; break;
                        case "force-seq": _forceSeq = bool.Parse(reader.Value); forceSeqReaded = true; break;
                        default: OnReadAttribute( reader.Name, reader.Value, context ); break;
                    }
                }
                catch( Exception exp )
                {
                    // The element name captured earlier is used, because reader.Name here is the
                    // attribute's name.
                    throw StxdParsingException.CreateInvalidAttribute( name, reader.Name, reader.Value, exp );
                }
            }

            if ( !indexReaded ) { throw StxdParsingException.CreateAbsenceOfAttribute( name, "index" ); }
            if ( !idReaded ) { throw StxdParsingException.CreateAbsenceOfAttribute( name, "id" ); }
            if ( !nameReaded ) { throw StxdParsingException.CreateAbsenceOfAttribute( name, "name" ); }
            if ( !typeReaded ) { throw StxdParsingException.CreateAbsenceOfAttribute( name, "type" ); }
            if ( !forceDisplayReaded ) { throw StxdParsingException.CreateAbsenceOfAttribute(name, "force-display"); }
            if ( !forceSeqReaded ) { throw StxdParsingException.CreateAbsenceOfAttribute(name, "force-seq"); }

            // An empty element has no end tag to reach. The reader stays on its last attribute, or
            // on the element when it has none.
            if ( isEmptyElement )
            {
                OnAfterParse( context );
                return;
            }

            // The child handler leaves the reader on the node after the child, so that node must
            // not be skipped by another Read. For <side-bar-tool-item
            // ...><a/><b/></side-bar-tool-item>, Read reaches a and the skip moves to b. The loop
            // then handles b without reading, the next skip reaches the end tag, and the loop
            // stops there.
            bool skipReadOnce = false;

            while( skipReadOnce || reader.Read() )
            {
                skipReadOnce = false;

                // Children are consumed whole by the handler, so the first end tag is this
                // element's own; the reader is left on it rather than past it.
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
                name = "side-bar-tool-item";
            }

            writer.WriteStartElement( name );

            XmlWriterHelper.AddAttribute( writer, "index", TypeConvert.ToString(_index) );
            XmlWriterHelper.AddAttribute( writer, "id", TypeConvert.ToString(_id) );
            XmlWriterHelper.AddAttribute( writer, "name", TypeConvert.ToString(_name) );
            XmlWriterHelper.AddAttribute( writer, "type", TypeConvert.ToString(_type) );
            XmlWriterHelper.AddAttribute(writer, "force-display", TypeConvert.ToString(_forceDisplay) );
            XmlWriterHelper.AddAttribute(writer, "force-seq", TypeConvert.ToString(_forceSeq) );

            // The hooks run after the six fields, attributes before children, because an XmlWriter
            // cannot add attributes once child content has begun.
            OnAppendAttributes( writer );
            OnAppendChildNodes( writer );

            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns the element, named side-bar-tool-item, on one line with no XML declaration;
        /// Close flushes the writer into the StringBuilder first.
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
        /// <summary>
        /// Skips the whole child by default. An override must likewise leave the reader past the
        /// child, or ReadFrom sees the same element again or loses its place.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }
        protected virtual void OnAfterParse(Hashtable context) { }
        protected virtual void OnAppendAttributes(XmlWriter writer) { }
        protected virtual void OnAppendChildNodes( XmlWriter writer) { }

        #endregion
    }
    
    /// <summary>
    /// Concrete type with constructors that only forward to the base.
    /// </summary>
    [Serializable]
    public class SideBarToolItem : SideBarToolItemBase
    {

        public 
        SideBarToolItem()
        {
        }

        public
        SideBarToolItem( IXmlDocument document )
			: base( document )
		{
		}

		public
		SideBarToolItem( IXmlDocument document, IXmlNode parent )
			: base( document, parent )
		{
		}
    }
}
