using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
	/// <summary>
	/// FixedName の基底クラスです。
	/// </summary>
	[Serializable]
	public abstract class FixedNameBase :
		IXmlNode
	{
		/// <summary>
		/// Every attribute below is required on read and always written on output. Any other
		/// attribute or child element is passed to the On... hooks, so subclasses extend the format
		/// there rather than in these methods.
		/// </summary>
		private IXmlDocument _document;
		/// <summary>
		/// Gets and sets a property value by which holds the owner <see cref="IXmlDocument" />.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get{ return _document; }
			set{ _document = value; }
		}

		private IXmlNode _parent;
		/// <summary>
		/// Gets and sets a property value by which holds the parent <see cref="IXmlNode" />.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get{ return _parent; }
			set{ _parent = value; }
		}

		private string _helpFileName;
		/// <summary>
		/// Gets and sets a property value by which holds the value of
		/// help-file-name attribute.
		/// </summary>
		public string HelpFileName
		{
			get{ return _helpFileName; }
			set{ _helpFileName = value; }
		}

		private string _defaultSideAd;
		/// <summary>
		/// Gets and sets a property value by which holds the value of
		/// default-side-ad attribute.
		/// </summary>
		public string DefaultSideAd
		{
			get{ return _defaultSideAd; }
			set{ _defaultSideAd = value; }
		}

		private string _sendReport;
		/// <summary>
		/// Gets and sets a property value by which holds the value of
		/// send-report attribute.
		/// </summary>
		public string SendReport
		{
			get{ return _sendReport; }
			set{ _sendReport = value; }
		}

		private string _netBusiness;
		/// <summary>
		/// Gets and sets a property value by which holds the value of
		/// net-business attribute.
		/// </summary>
		public string NetBusiness
		{
			get{ return _netBusiness; }
			set{ _netBusiness = value; }
		}

		private string _onlineHelp;
		/// <summary>
		/// Gets and sets a property value by which holds the value of
		/// online-help attribute.
		/// </summary>
		public string OnlineHelp
		{
			get{ return _onlineHelp; }
			set{ _onlineHelp = value; }
		}

		private string _telNumber;
		/// <summary>
		/// Gets and sets a property value by which holds the value of
		/// tel-number attribute.
		/// </summary>
		public string TelNumber
		{
			get{ return _telNumber; }
			set{ _telNumber = value; }
		}


		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public FixedNameBase()
		{
		}


		/// <summary>
		/// Creates a new instance with default parent.
		/// </summary>
		/// <param name="document"><see cref="IXmlDocument" /> holds this node.</param>
		public FixedNameBase( IXmlDocument document )
		{
			_document = document;
		}


		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="document"><see cref="IXmlDocument" /> holds this node.</param>
		/// <param name="parent"><see cref="IXmlNode" /> holds this node.</param>
		public FixedNameBase( IXmlDocument document, IXmlNode parent )
		{
			_document = document;
			_parent   = parent;
		}


		/// <summary>
		/// This method parses XML node and creates a new instance.
		/// </summary>
		/// <param name="node">An XML node to deserialize.</param>
		public virtual void FromXmlNode( XmlNode node )
		{
			if( node == null )
			{
				throw new ArgumentNullException( "node" );
			}

			// A fresh context is made for each parse and handed to every hook, so subclasses can
			// carry state from OnBeforeParse through OnAfterParse. The "_NodeName" key holds the
			// element name being read.
			Hashtable context = new Hashtable();
			context[ "_NodeName" ] = node.Name;

			OnBeforeParse( context );

			bool flgParsedHelpFileName = false;
			bool flgParsedDefaultSideAd = false;
			bool flgParsedSendReport = false;
			bool flgParsedNetBusiness = false;
			bool flgParsedOnlineHelp = false;
			bool flgParsedTelNumber = false;
			foreach( XmlAttribute attr in node.Attributes )
			{
				switch( attr.Name )
				{
					case "help-file-name":
						_helpFileName = attr.Value;
						flgParsedHelpFileName = true;
						break;

					case "default-side-ad":
						_defaultSideAd = attr.Value;
						flgParsedDefaultSideAd = true;
						break;

					case "send-report":
						_sendReport = attr.Value;
						flgParsedSendReport = true;
						break;

					case "net-business":
						_netBusiness = attr.Value;
						flgParsedNetBusiness = true;
						break;

					case "online-help":
						_onlineHelp = attr.Value;
						flgParsedOnlineHelp = true;
						break;

					case "tel-number":
						_telNumber = attr.Value;
						flgParsedTelNumber = true;
						break;

					default:
						OnReadAttribute( attr.Name, attr.Value, context );
						break;
				}
			}

			// These checks run only after the loop, so when one throws, the attributes that were
			// present have already overwritten their fields. The instance is left partly updated,
			// and the first missing name in this order is the one reported.
			if( !flgParsedHelpFileName )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "help-file-name" );
			}
			if( !flgParsedDefaultSideAd )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "default-side-ad" );
			}
			if( !flgParsedSendReport )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "send-report" );
			}
			if( !flgParsedNetBusiness )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "net-business" );
			}
			if( !flgParsedOnlineHelp )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "online-help" );
			}
			if( !flgParsedTelNumber )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "tel-number" );
			}

			// No node-type filter here: text, comment and whitespace children reach
			// OnReadChildNode too, unlike the XmlReader path, which passes only elements.
			foreach( XmlNode childNode in node.ChildNodes )
			{
				switch( childNode.Name )
				{
					default:
						OnReadChildNode( childNode, context );
						break;
				}
			}

			OnAfterParse( context );
			return;
		}


		/// <summary>
		/// This method serializes this class to XML node.
		/// </summary>
		/// <param name="doc">An XML document if you have it.</param>
		/// <param name="name">An XML element name to serialize.</param>
		/// <returns>An XML element.</returns>
		public virtual XmlNode ToXmlNode( XmlDocument doc, string name )
		{
			// A null or empty name falls back to "fixed-name".
			if( name == null || name.Length < 1 )
			{
				name = "fixed-name";
			}

			XmlElement node;
			// Without a document, a new one is created and the element becomes its root. With a
			// document, the element is created but not attached, so the caller must append it.
			if( doc == null )
			{
				doc  = new XmlDocument();
				node = doc.CreateElement( name );
				doc.AppendChild( node );
			}
			else
			{
				node = doc.CreateElement( name );
			}

			// OnAppendAttributes and OnAppendChildNodes are not called here, so anything a
			// subclass adds through them appears only in WriteTo output.
			DomHelper.AddAttribute( node, "help-file-name", TypeConvert.ToString(_helpFileName) );
			DomHelper.AddAttribute( node, "default-side-ad", TypeConvert.ToString(_defaultSideAd) );
			DomHelper.AddAttribute( node, "send-report", TypeConvert.ToString(_sendReport) );
			DomHelper.AddAttribute( node, "net-business", TypeConvert.ToString(_netBusiness) );
			DomHelper.AddAttribute( node, "online-help", TypeConvert.ToString(_onlineHelp) );
			DomHelper.AddAttribute( node, "tel-number", TypeConvert.ToString(_telNumber) );

			return node;
		}


		/// <summary>
		/// This method parses XML node and creates a new instance.
		/// </summary>
		/// <param name="reader">An XML reader to deserialize.</param>
		public virtual void ReadFrom( XmlReader reader )
		{
			if( reader == null )
			{
				throw new ArgumentNullException( "reader" );
			}

			// The reader must be on the element's start tag. IsEmptyElement and Name are captured
			// before MoveToNextAttribute, because afterwards they would describe an attribute
			// instead of the element.
			bool   isEmpty = reader.IsEmptyElement;
			string xmlName = reader.Name;

			Hashtable context = new Hashtable();
			context[ "_NodeName" ] = xmlName;

			OnBeforeParse( context );

			bool flgParsedHelpFileName = false;
			bool flgParsedDefaultSideAd = false;
			bool flgParsedSendReport = false;
			bool flgParsedNetBusiness = false;
			bool flgParsedOnlineHelp = false;
			bool flgParsedTelNumber = false;
			while( reader.MoveToNextAttribute() )
			{
				switch( reader.Name )
				{
					case "help-file-name":
						_helpFileName = reader.Value;
						flgParsedHelpFileName = true;
						break;

					case "default-side-ad":
						_defaultSideAd = reader.Value;
						flgParsedDefaultSideAd = true;
						break;

					case "send-report":
						_sendReport = reader.Value;
						flgParsedSendReport = true;
						break;

					case "net-business":
						_netBusiness = reader.Value;
						flgParsedNetBusiness = true;
						break;

					case "online-help":
						_onlineHelp = reader.Value;
						flgParsedOnlineHelp = true;
						break;

					case "tel-number":
						_telNumber = reader.Value;
						flgParsedTelNumber = true;
						break;

					default:
						OnReadAttribute( reader.Name, reader.Value, context );
						break;
				}
			}

			if( !flgParsedHelpFileName )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( xmlName, "help-file-name" );
			}
			if( !flgParsedDefaultSideAd )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( xmlName, "default-side-ad" );
			}
			if( !flgParsedSendReport )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( xmlName, "send-report" );
			}
			if( !flgParsedNetBusiness )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( xmlName, "net-business" );
			}
			if( !flgParsedOnlineHelp )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( xmlName, "online-help" );
			}
			if( !flgParsedTelNumber )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( xmlName, "tel-number" );
			}

			// An empty element has no end tag, so reading further would consume the parent's
			// following content.
			if( isEmpty )
			{
				OnAfterParse( context );
				return;
			}

			// After OnReadChildNode the reader already sits on the node that follows the child, so
			// the next pass must not call Read again or that node would be skipped. Overrides of
			// the hook must leave the reader the same way.
			bool flgNextLoop = false;
			while( flgNextLoop || reader.Read() )
			{
				flgNextLoop = false;

				// Child elements are consumed whole by OnReadChildNode, so the first EndElement
				// met here is this element's own end tag. The reader is left on it.
				if( reader.NodeType == XmlNodeType.EndElement )
				{
					break;
				}

				if( reader.NodeType != XmlNodeType.Element )
				{
					continue;
				}

				switch( reader.Name )
				{
					default:
						OnReadChildNode( reader, context );
						flgNextLoop = true;
						break;
				}
			}

			OnAfterParse( context );
			return;
		}


		/// <summary>
		/// This method serializes this class to XML writer.
		/// </summary>
		/// <param name="writer">An XML writer.</param>
		/// <param name="name">An XML element name to serialize.</param>
		public virtual void WriteTo( XmlWriter writer, string name )
		{
			if( writer == null )
			{
				throw new ArgumentNullException( "writer" );
			}
			if( name == null || name.Length < 1 )
			{
				name = "fixed-name";
			}

			writer.WriteStartElement( name );

			XmlWriterHelper.AddAttribute( writer, "help-file-name", TypeConvert.ToString(_helpFileName) );
			XmlWriterHelper.AddAttribute( writer, "default-side-ad", TypeConvert.ToString(_defaultSideAd) );
			XmlWriterHelper.AddAttribute( writer, "send-report", TypeConvert.ToString(_sendReport) );
			XmlWriterHelper.AddAttribute( writer, "net-business", TypeConvert.ToString(_netBusiness) );
			XmlWriterHelper.AddAttribute( writer, "online-help", TypeConvert.ToString(_onlineHelp) );
			XmlWriterHelper.AddAttribute( writer, "tel-number", TypeConvert.ToString(_telNumber) );

			// Attributes must be written before any child content, since XmlWriter rejects
			// attributes after content. That is why OnAppendAttributes comes before
			// OnAppendChildNodes.
			OnAppendAttributes( writer );
			OnAppendChildNodes( writer );

			writer.WriteEndElement();
			return;
		}


		/// <summary>
		/// This method serializes this class to XML string.
		/// </summary>
		/// <returns>An XML string.</returns>
		public override string ToString()
		{
			// With no declaration and no indenting, the result is a single element string with the
			// default name, e.g. <fixed-name help-file-name="a" ... />.
			System.Xml.XmlWriterSettings setting = new System.Xml.XmlWriterSettings();
			setting.Indent = false;
			setting.OmitXmlDeclaration = true;

			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create( buf, setting );
			WriteTo( writer, null );
			writer.Close();

			return buf.ToString();
		}


		/// <summary>
		/// This method is called before parsing XML attributes and child nodes.
		/// </summary>
		/// <param name="context">A parsing context.</param>
		protected virtual void OnBeforeParse( Hashtable context )
		{
		}


		/// <summary>
		/// This method is called when reads an XML attribute.
		/// </summary>
		/// <param name="name">An XML attribute name.</param>
		/// <param name="value">An XML attribute value.</param>
		/// <param name="context">A parsing context.</param>
		protected virtual void OnReadAttribute( string name, string value, Hashtable context )
		{
		}


		/// <summary>
		/// This method is called when reads an XML child node.
		/// </summary>
		/// <param name="node">An XML child node.</param>
		/// <param name="context">A parsing context.</param>
		protected virtual void OnReadChildNode( XmlNode node, Hashtable context )
		{
		}


		/// <summary>
		/// This method is called when reads an XML child node.
		/// </summary>
		/// <param name="reader">An XML child node.</param>
		/// <param name="context">A parsing context.</param>
		protected virtual void OnReadChildNode( XmlReader reader, Hashtable context )
		{
			// Skip consumes the whole child subtree, leaving the reader on the following node, as
			// the ReadFrom loop expects.
			reader.Skip();
		}


		/// <summary>
		/// This method is called after parsing XML attributes and child nodes.
		/// </summary>
		/// <param name="context">A parsing context.</param>
		protected virtual void OnAfterParse( Hashtable context )
		{
		}


		/// <summary>
		/// This method is called before append XML attributes.
		/// </summary>
		/// <param name="writer">An XML writer.</param>
		protected virtual void OnAppendAttributes( XmlWriter writer )
		{
		}


		/// <summary>
		/// This method is called after append XML attributes.
		/// </summary>
		/// <param name="writer">An XML writer.</param>
		protected virtual void OnAppendChildNodes( XmlWriter writer )
		{
		}
	}
}
