using System;
using System.Xml;
using System.Collections;

using Kumaraji.Xml.Stxd;

namespace VelleRa.GaldeVel.Channel
{
	/// <summary>
	/// Represents <![CDATA[<channel>]]> node.
	/// </summary>
	[Serializable]
	public abstract class ChannelBase : IXmlNode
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
		private string _id;
		/// <summary>
		/// Each property holds the raw string of one attribute. Parsing does no conversion or
		/// validation, and an absent attribute leaves the field unchanged.
		/// </summary>
		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}
		private string _text;
		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}
		private string _tip;
		public string Tip
		{
			get { return _tip; }
			set { _tip = value; }
		}
		private string _targetUrl;
		public string TargetUrl
		{
			get { return _targetUrl; }
			set { _targetUrl = value; }
		}
		private string _orImage;
		public string OrImage
		{
			get { return _orImage; }
			set { _orImage = value; }
		}
		private string _moImage;
		public string MoImage
		{
			get { return _moImage; }
			set { _moImage = value; }
		}
		private string _selectedImage;
		public string SelectedImage
		{
			get { return _selectedImage; }
			set { _selectedImage = value; }
		}
		private string _ifForceSeq;
		public string IfForceSeq
		{
			get { return _ifForceSeq; }
			set { _ifForceSeq = value; }
		}
		private string _ifForceDisplay;
		public string IfForceDisplay
		{
			get { return _ifForceDisplay; }
			set { _ifForceDisplay = value; }
		}
		/// <summary>
		/// Initializes a new instance of the ChannelBase class.
		/// </summary>
			public ChannelBase()
		{
		}
		/// <summary>
		/// Initializes a new instance of the ChannelBase class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public ChannelBase(IXmlDocument document)
		{
			// ChannelBase is not an IXmlDocument, so Document comes only from the caller. The
			// parameterless constructor leaves it null.
			_document = document;
		}
		/// <summary>
		/// Initializes a new instance of the ChannelBase class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public ChannelBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		//------ XML operation ------//
		/// <summary>
		/// Initializes ChannelBase class from a XmlNode.
		/// </summary>
		/// <param name="node">XmlNode.</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if( node == null ) { throw new ArgumentNullException( "node" ); }
			// context
			Hashtable context = new Hashtable();
			// Each parse gets a fresh context holding the element name under "_NodeName".
			context["_NodeName"] = node.Name;
			// process
			OnBeforeParse( context );
			// Known names set their field; any other name, such as registry-path, goes to
			// OnReadAttribute. XML forbids duplicate attribute names, so each field is assigned at
			// most once.
			foreach( XmlAttribute attr in node.Attributes )
			{
				switch( attr.Name )
				{
					case "id":
						this._id = attr.Value;
						break;
					case "text":
						this._text = attr.Value;
						break;
					case "tip":
						this._tip = attr.Value;
						break;
					case "target-url":
						this._targetUrl = attr.Value;
						break;
					case "or-image":
						this._orImage = attr.Value;
						break;
					case "mo-image":
						this._moImage = attr.Value;
						break;
					case "selected-image":
						this._selectedImage = attr.Value;
						break;
					case "if-force-seq":
						this._ifForceSeq = attr.Value;
						break;
					case "if-force-display":
						this._ifForceDisplay = attr.Value;
						break;
					default:
						OnReadAttribute( attr.Name, attr.Value, context );
						break;
				}
			}
			// No child elements are known here. All of them go to OnReadChildNode, whose base form
			// ignores them.
			foreach( XmlNode child in node.ChildNodes )
			{
				switch( child.Name )
				{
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
		/// <param name="name">Tag name of creating node. (defaults to "channel")</param>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if( name == null || name.Length < 1 ) { name = "channel"; }
			// create node
			XmlElement node;
			// Without a target document, a new one is made and the element becomes its root. With
			// one, the element is returned detached and the caller must append it.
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
			// ownAttrs.
			DomHelper.AddAttribute( node, "id", TypeConvert.ToString( _id ), null );
			DomHelper.AddAttribute( node, "text", TypeConvert.ToString( _text ), null );
			DomHelper.AddAttribute( node, "tip", TypeConvert.ToString( _tip ), null );
			DomHelper.AddAttribute( node, "target-url", TypeConvert.ToString( _targetUrl ), null );
			DomHelper.AddAttribute( node, "or-image", TypeConvert.ToString( _orImage ), null );
			DomHelper.AddAttribute( node, "mo-image", TypeConvert.ToString( _moImage ), null );
			DomHelper.AddAttribute( node, "selected-image", TypeConvert.ToString( _selectedImage ), null );
			DomHelper.AddAttribute( node, "if-force-seq", TypeConvert.ToString( _ifForceSeq ), null );
			DomHelper.AddAttribute( node, "if-force-display", TypeConvert.ToString( _ifForceDisplay ), null );
			// Only the fixed attributes are added here; the OnAppend hooks run only in WriteTo.
			return node;
		}
		//------ addition [End] ------//
		/// <summary>
		/// Initializes ChannelBase class by reading the node of the current position of an XmlTextReader.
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
			// This switch mirrors the one in FromXmlNode; when adding an attribute, keep both
			// switches and both writers in step.
			while( reader.MoveToNextAttribute() )
			{
				switch( reader.Name )
				{
					case "id":
						this._id = reader.Value;
						break;
					case "text":
						this._text = reader.Value;
						break;
					case "tip":
						this._tip = reader.Value;
						break;
					case "target-url":
						this._targetUrl = reader.Value;
						break;
					case "or-image":
						this._orImage = reader.Value;
						break;
					case "mo-image":
						this._moImage = reader.Value;
						break;
					case "selected-image":
						this._selectedImage = reader.Value;
						break;
					case "if-force-seq":
						this._ifForceSeq = reader.Value;
						break;
					case "if-force-display":
						this._ifForceDisplay = reader.Value;
						break;
					default:
						OnReadAttribute( reader.Name, reader.Value, context );
						break;
				}
			}
			// An empty element has no content or end tag, so reading on would consume the parent's
			// following nodes.
			if( isEmptyElement ) { OnAfterParse( context ); return; }
			bool flag = false;
			// flag is set after OnReadChildNode because Skip has already advanced past the unknown
			// subtree; another Read would skip the next node.
			while( flag || reader.Read() )
			{
				flag = false;
				// This is reached only on this element's own end tag. The method returns with the
				// reader left there, and callers rely on that before their next Read.
				if( reader.NodeType == XmlNodeType.EndElement )
				{
					break;
				}
				else if( reader.NodeType == XmlNodeType.Element )
				{
					switch( reader.Name )
					{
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
		/// <param name="name">Tag name in writing XML node. (defaults to "channel")</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if( writer == null ) { throw new ArgumentNullException( "writer" ); }
			if( name == null || name.Length < 1 ) { name = "channel"; }
			// writing XML
			writer.WriteStartElement( name );
			// Fixed attributes, then hook attributes, must all precede OnAppendChildNodes, since
			// XmlWriter rejects attributes after content.
			XmlWriterHelper.AddAttribute( writer, "id", TypeConvert.ToString( _id ), null );
			XmlWriterHelper.AddAttribute( writer, "text", TypeConvert.ToString( _text ), null );
			XmlWriterHelper.AddAttribute( writer, "tip", TypeConvert.ToString( _tip ), null );
			XmlWriterHelper.AddAttribute( writer, "target-url", TypeConvert.ToString( _targetUrl ), null );
			XmlWriterHelper.AddAttribute( writer, "or-image", TypeConvert.ToString( _orImage ), null );
			XmlWriterHelper.AddAttribute( writer, "mo-image", TypeConvert.ToString( _moImage ), null );
			XmlWriterHelper.AddAttribute( writer, "selected-image", TypeConvert.ToString( _selectedImage ), null );
			XmlWriterHelper.AddAttribute( writer, "if-force-seq", TypeConvert.ToString( _ifForceSeq ), null );
			XmlWriterHelper.AddAttribute( writer, "if-force-display", TypeConvert.ToString( _ifForceDisplay ), null );
			OnAppendAttributes( writer );
			OnAppendChildNodes( writer );
			writer.WriteEndElement();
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
