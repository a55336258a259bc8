/*
 * Maps a request element holding optional client and infomations children to and from XML, both
 * through the DOM (FromXmlNode, ToXmlNode, ToXmlDocument) and through streaming readers and
 * writers (ReadFrom, WriteTo, the Load overloads, ToString). Each parse passes a Hashtable
 * context, seeded with the element name under "_NodeName", through protected hooks that subclasses
 * override to handle attributes and unknown children. Children are built with the same document
 * reference and this object as parent, so the root's document flows down the tree. The Load
 * methods position a reader on the root element and then hand over to ReadFrom.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Request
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
			// With no document given, the request treats itself as the document, so children
			// parsed later receive this object as their Document.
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
			// Every attribute goes to OnReadAttribute; the class itself keeps none.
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
					// Names match exactly and case-sensitively; a repeated client or infomations
					// element replaces the one parsed before it, and any other child, including
					// text and whitespace nodes, goes to OnReadChildNode.
					case "client":
						_client = new Client(_document, this);
						_client.FromXmlNode(child);
						break;
					case "infomations":
						_infomations = new Infomations(_document, this);
						_infomations.FromXmlNode(child);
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
			// With no document, a new one is created and the element becomes its root; with a
			// given document the element is only created, and the caller must append it.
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
			if ( null != _infomations )
				node.AppendChild(_infomations.ToXmlNode(doc, "infomations"));
			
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
				// checkReader is set after the default hook because Skip already leaves the reader
				// on the next node, and calling Read again would step over a sibling. After a
				// client or infomations child the loop does call Read, moving on from wherever
				// that child's ReadFrom left the reader.
				while ( checkReader || reader.Read() )
				{
					checkReader = false;
					// The first end tag reached at this level is this element's own, which ends
					// the loop.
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
						case "infomations":
							_infomations = new Infomations(_document, this);
							_infomations.ReadFrom(reader);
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
			// Attributes are written before any child element, since an XmlWriter rejects
			// attributes once element content has started.
			OnAppendAttributes(writer);
			if ( null != _client )
				_client.WriteTo(writer, "client");
			if ( null != _infomations )
				_infomations.WriteTo(writer, "infomations");
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		
		public virtual void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// Clearing the resolver keeps the reader from fetching external resources such as DTDs
			// named in the document; MoveToContent then skips the declaration, comments and
			// whitespace so ReadFrom starts on the root element.
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}
		
		public virtual void Load(string fileName)
		{
			// Opens the file read-only with a 1,048,576-byte buffer and lets other readers share
			// it; the stream is closed when parsing ends or throws.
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
			// Writes unindented XML with no declaration into a StringBuilder; passing null as the
			// name makes the root element "request".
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
		/// The reader variant must move past the whole unknown element, since ReadFrom does not
		/// Read after calling it; Skip does exactly that.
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
		
		
		private Client _client;
		
		private Infomations _infomations;
		
		public Client Client
		{
			get { return _client; }
			set { _client = value; }
		}
		
		public Infomations Infomations
		{
			get { return _infomations; }
			set { _infomations = value; }
		}
	}
}
