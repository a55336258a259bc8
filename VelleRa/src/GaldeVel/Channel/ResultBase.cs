using System;
using System.Xml;
using System.Collections;

using Kumaraji.Xml.Stxd;

namespace VelleRa.GaldeVel.Channel
{
	/// <summary>
	/// Represents <![CDATA[<result>]]> node.
	/// </summary>
	[Serializable]
	public abstract class ResultBase : IXmlDocument, IXmlNode
	{
		//------ override IXmlDocument, IXmlNode ------//
		private IXmlDocument _document;
		/// <summary>
		/// Gets or sets an owner document.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}
		private IXmlNode _parent;
		/// <summary>
		/// Gets or sets an owner node.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		//------ more nodes and attributes ------//
		private Channel _channel;
		public Channel Channel
		{
			get { return _channel; }
			set { _channel = value; }
		}
		/// <summary>
		/// Initializes a new instance of the ResultBase class.
		/// </summary>
			public ResultBase()
		{
			// A root result is its own owner document, so the Channel parsed below receives this
			// instance as its Document.
			_document = this;
		}
		/// <summary>
		/// Initializes a new instance of the ResultBase class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public ResultBase(IXmlDocument document)
		{
			_document = document;
		}
		/// <summary>
		/// Initializes a new instance of the ResultBase class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public ResultBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		//------ XML operation ------//
		/// <summary>
		/// Initializes ResultBase class from a XmlNode.
		/// </summary>
		/// <param name="node">XmlNode.</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if( node == null ) { throw new ArgumentNullException( "node" ); }
			// context
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			// process
			OnBeforeParse( context );
			// Every attribute goes to OnReadAttribute; the base class keeps none of them.
			foreach( XmlAttribute attr in node.Attributes )
			{
				switch( attr.Name )
				{
					default:
						OnReadAttribute( attr.Name, attr.Value, context );
						break;
				}
			}
			foreach( XmlNode child in node.ChildNodes )
			{
				switch( child.Name )
				{
					// A result holds one channel, so a later <channel> child replaces an earlier
					// one. The channel gets this document, with this node as its parent.
					case "channel":
						_channel = new Channel( _document, this );
						_channel.FromXmlNode( child );
						break;
					default:
						OnReadChildNode( child, context );
						break;
				}
			}
			OnAfterParse( context );
		}
		//------ addition [Start] ------//
		/// <summary>
		/// Converts this node to a XmlNode.
		/// </summary>
		/// <param name="doc">If creates a new XmlNode, pass a target XmlDocument. Or do not need, pass a null.</param>
		/// <param name="name">Tag name of creating node. (defaults to "result")</param>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if( name == null || name.Length < 1 ) { name = "result"; }
			// create node
			XmlElement node;
			// Without a target document, a new one is made and the element becomes its root. With
			// one, the element is returned detached.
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
			// A null channel writes no <channel> element. The OnAppend hooks are not called here.
			if( _channel != null )
			{
				node.AppendChild( _channel.ToXmlNode( doc, "channel" ) );
			}
			return node;
		}
		/// <summary>
		/// Converts this node to a XmlDocument.
		/// </summary>
		/// <returns><![CDATA[<?xml version="1.0" ?><result>...</result>]]></returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// Passing doc leaves the node detached until this AppendChild makes it the document
			// root.
			doc.AppendChild( ToXmlNode( doc, null ) );
			return doc;
		}
		//------ addition [End] ------//
		/// <summary>
		/// Initializes ResultBase class by reading the node of the current position of an XmlTextReader.
		/// </summary>
		/// <param name="reader">XmlReader.</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if( reader == null ) { throw new ArgumentNullException( "reader" ); }
			// context
			bool isEmptyElement = reader.IsEmptyElement;
			// Name and IsEmptyElement must be captured before MoveToNextAttribute moves the reader
			// onto the attributes.
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			// process
			OnBeforeParse( context );
			while( reader.MoveToNextAttribute() )
			{
				switch( reader.Name )
				{
					default:
						OnReadAttribute( reader.Name, reader.Value, context );
						break;
				}
			}
			// An empty element has no content or end tag, so reading on would consume the parent's
			// following nodes.
			if( isEmptyElement ) { OnAfterParse( context ); return; }
			bool flag = false;
			// flag avoids an extra Read after Skip, which has already advanced past the unknown
			// subtree.
			while( flag || reader.Read() )
			{
				flag = false;
				if( reader.NodeType == XmlNodeType.EndElement )
				{
					break;
				}
				else if( reader.NodeType == XmlNodeType.Element )
				{
					switch( reader.Name )
					{
						case "channel":
							_channel = new Channel( _document, this );
							// ChannelBase.ReadFrom stops on the channel's end tag, or still within
							// an empty <channel/>, so the next Read moves to the following
							// sibling.
							_channel.ReadFrom( reader );
							break;
						default:
							OnReadChildNode( reader, context );
							flag = true;
							break;
					}
				}
			}
			OnAfterParse( context );
		}
		/// <summary>
		/// Writes XML of this object.
		/// </summary>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="name">Tag name in writing XML node. (defaults to "result")</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if( writer == null ) { throw new ArgumentNullException( "writer" ); }
			if( name == null || name.Length < 1 ) { name = "result"; }
			// writing XML
			writer.WriteStartElement( name );
			// Hook attributes must come before the channel element, since XmlWriter rejects
			// attributes after content.
			OnAppendAttributes( writer );
			if( _channel != null )
			{
				_channel.WriteTo( writer, "channel" );
			}
			OnAppendChildNodes( writer );
			writer.WriteEndElement();
		}
		/// <summary>
		/// Initializes from a Stream.
		/// </summary>
		/// <param name="stream">XML Stream.</param>
		public virtual void Load(System.IO.Stream stream)
		{
			XmlTextReader reader = new XmlTextReader( stream );
			// Turns off resolution of external DTDs and entities while loading.
			reader.XmlResolver = null;
			// Moves onto the root element, so ReadFrom sees its name and attributes.
			reader.MoveToContent();
			this.ReadFrom( reader );
		}
		/// <summary>
		/// Initializes from a XML file.
		/// </summary>
		/// <param name="fileName">File name</param>
		public virtual void Load(string fileName)
		{
			// 1 << 20 gives a 1,048,576-byte read buffer.
			XmlTextReader reader = new XmlTextReader( new System.IO.FileStream( fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1 << 20 ) );
			try
			{
				reader.XmlResolver = null;
				reader.MoveToContent();
				this.ReadFrom( reader );
			}
			finally
			{
				reader.Close();
			}
		}
		/// <summary>
		/// Initializes from a TextReader.
		/// </summary>
		/// <param name="txtReader">TextReader.</param>
		public virtual void Load(System.IO.TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader( txtReader );
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom( reader );
		}
		/// <summary>
		/// Initializes from a XML string.
		/// </summary>
		/// <param name="xml">XML string.</param>
		public virtual void LoadXml(string xml)
		{
			XmlTextReader reader = new XmlTextReader( new System.IO.StringReader( xml ) );
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom( reader );
		}
		// ------/ for ToString() /------ /
		/// <summary>
		/// Returns XML of this object.
		/// </summary>
		/// <returns>String.</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create( sb, settings );
			this.WriteTo( writer, null );
			// Close flushes buffered output into sb before it is read.
			writer.Close();
			return sb.ToString();
		}
		/// <summary>
		/// This occurs before parsing.
		/// </summary>
		/// <param name="context">Context hash table.</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}
		/// <summary>
		/// This occurs when reading an attribute of a XmlNode.
		/// </summary>
		/// <param name="name">Attribute name.</param>
		/// <param name="value">Attribute value.</param>
		/// <param name="context">Context hash table.</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}
		/// <summary>
		/// This occurs when reading a child node of a XmlNode.
		/// </summary>
		/// <param name="node">A child node. This will be an unknown node.</param>
		/// <param name="context">Context hash table.</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}
		/// <summary>
		/// This occurs when reading a child node of a XmlReader.
		/// </summary>
		/// <param name="reader">A reader positioned on a child node. This will be an unknown node.</param>
		/// <param name="context">Context hash table.</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip consumes the whole unknown element and stops on the next node.
			reader.Skip();
		}
		/// <summary>
		/// This occurs after parsing.
		/// </summary>
		/// <param name="context">Context hash table.</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}
		/// <summary>
		/// This occurs while writeing node into XmlWriter.
		/// You can append attributes into the node.
		/// </summary>
		/// <param name="writer">XmlWriter.</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}
		/// <summary>
		/// This occurs while writeing node into XmlWriter.
		/// You can append child nodes into the node.
		/// </summary>
		/// <param name="writer">XmlWriter.</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}
	}
}
