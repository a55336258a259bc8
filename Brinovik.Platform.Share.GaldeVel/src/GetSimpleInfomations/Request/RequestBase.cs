/*
 * Models a request element whose optional children are a client and a simple-infomations section,
 * converting it to and from XML through an XmlNode tree or through an XmlReader and XmlWriter. The
 * Load overloads and LoadXml wrap their input in an XmlTextReader, move it to the root element and
 * call ReadFrom; ToString and ToXmlDocument go the other way through WriteTo and ToXmlNode.
 * Parsing hands a Hashtable context, holding the element name under "_NodeName", to overridable
 * hooks for attributes and unknown children.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Request
{
	using Kumaraji.Xml.Stxd;
	using System;
	using System.Collections;
	using System.Xml;
	using System.IO;
	using System.Text;
	
	[ Serializable ]
	public abstract class RequestBase : IXmlDocument, IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		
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
		
		public RequestBase()
		{
			// A request built without a document serves as its own document, and that reference is
			// passed to every child it creates.
			_document = this;
		}
		
		public RequestBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public RequestBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		
		public virtual void FromXmlNode(XmlNode node)
		{
			if ( node == null )
				throw new ArgumentNullException("node");
			
			Hashtable context = new Hashtable();
			context[ "_NodeName" ] = node.Name;
			OnBeforeParse(context);
			foreach ( XmlAttribute attr in node.Attributes )
			{
				switch ( attr.Name )
				{
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			foreach ( XmlNode child in node.ChildNodes )
			{
				switch ( child.Name )
				{
					// A second client or simple-infomations element overwrites the first; other
					// children, text nodes among them, reach OnReadChildNode.
					case "client":
						_client = new Client(_document, this);
						_client.FromXmlNode(child);
						break;
					case "simple-infomations":
						_simpleInfomations = new SimpleInfomations(_document, this);
						_simpleInfomations.FromXmlNode(child);
						break;
					default:
						OnReadChildNode(child, context);
						break;
				}
			}
			OnAfterParse(context);
		}
		
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if ( name == null || name.Length < 1 )
				name = "request";
			XmlElement node;
			// Only when no document is supplied is the element attached, as root of a new
			// document; otherwise the caller appends the returned node.
			if ( doc == null )
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild( node );
			}
			else
			{
				node = doc.CreateElement(name);
			}
			if ( null != _client )
				node.AppendChild(_client.ToXmlNode(doc, "client"));
			if ( null != _simpleInfomations )
				node.AppendChild(_simpleInfomations.ToXmlNode(doc, "simple-infomations"));
			
			return node;
		}
		
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument document = new XmlDocument();
			document.AppendChild(ToXmlNode(document, null));
			return document;
		}
		
		public virtual void ReadFrom(XmlReader reader)
		{
			if ( reader == null )
				throw new ArgumentNullException("reader");
			// IsEmptyElement and Name must be read before MoveToNextAttribute, which moves the
			// reader onto attributes and changes what both report.
			bool isEmpty = reader.IsEmptyElement;
			string name = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = name;
			OnBeforeParse(context);
			while ( reader.MoveToNextAttribute() )
			{
				switch ( reader.Name )
				{
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			if ( isEmpty )
			{
				OnAfterParse(context);
			}
			else
			{
				bool checkReader = false;
				// When checkReader is true the current node is examined without another Read: the
				// default hook's Skip already advanced past the unknown element, and reading again
				// would lose the next sibling.
				while ( checkReader || reader.Read() )
				{
					checkReader = false;
					if ( reader.NodeType == XmlNodeType.EndElement )
					{
						break;
					}
					if ( reader.NodeType != XmlNodeType.Element )
					{
						continue;
					}
					switch ( reader.Name )
					{
						case "client":
							_client = new Client(_document, this);
							_client.ReadFrom(reader);
							break;
						case "simple-infomations":
							_simpleInfomations = new SimpleInfomations(_document, this);
							_simpleInfomations.ReadFrom(reader);
							break;
						default:
							OnReadChildNode(reader, context);
							checkReader = true;
							break;
					}
				}
				OnAfterParse(context);
			}
		}
		
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if ( writer == null )
				throw new ArgumentNullException("writer");
			if ( name == null || name.Length < 1 )
				name = "request";
			
			writer.WriteStartElement(name);
			// Attributes go out before the client and simple-infomations elements, because an
			// XmlWriter cannot add attributes after content.
			OnAppendAttributes(writer);
			if ( null != _client )
				_client.WriteTo(writer, "client");
			if ( null != _simpleInfomations )
				_simpleInfomations.WriteTo(writer, "simple-infomations");
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		
		public virtual void Load(Stream stream)
		{
			// The stream is not closed here; the caller keeps it. With no resolver, external
			// entities and DTDs referenced by the XML are not loaded.
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}
		
		public virtual void Load(string fileName)
		{
			// The file is opened for reading with a 1,048,576-byte buffer, other processes may
			// read it meanwhile, and the using block closes it even when parsing throws.
			using ( FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576) )
			{
				XmlTextReader reader = new XmlTextReader(stream);
				reader.XmlResolver = null;
				reader.MoveToContent();
				ReadFrom(reader);
			}
		}
		
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}
		
		public virtual void LoadXml(string xml)
		{
			// A null xml string fails when the StringReader is created, before any parsing starts.
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}
		
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}
		
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}
		
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}
		
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}
		
		/// <summary>
		/// The default drops an unknown element with all its content; overrides must also end
		/// positioned after the element.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			reader.Skip();
		}
		
		protected virtual void OnAfterParse(Hashtable context)
		{
		}
		
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}
		
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}
		
		
		/// <summary>
		/// Both children stay null until assigned or parsed, and null ones are left out of the
		/// output.
		/// </summary>
		private Client _client;
		
		private SimpleInfomations _simpleInfomations;
		
		public Client Client
		{
			get { return _client; }
			set { _client = value; }
		}
		
		public SimpleInfomations SimpleInfomations
		{
			get { return _simpleInfomations; }
			set { _simpleInfomations = value; }
		}
	}
}
