/*
 * Maps a client element's region, edition-type, version, endpoint-id and channel attributes onto
 * string fields and back again. Reading works from a loaded XmlNode through FromXmlNode or from a
 * streaming XmlReader through ReadFrom. Writing works into a DOM through ToXmlNode or into an
 * XmlWriter through WriteTo, which ToString also uses. Each read builds a fresh Hashtable context
 * holding the element name under "_NodeName" and passes it to the protected hooks in order:
 * OnBeforeParse, then the attribute and child callbacks, then OnAfterParse. Client is the concrete
 * type and adds only constructors.
 */
namespace Brinovik.Platform.Share.GaldeVel.Logon.Request
{
	using System;
	using System.Xml;
	using System.Collections;
	using System.Text;
	using Kumaraji.Xml.Stxd;
	
	[Serializable]
	public abstract class ClientBase : IXmlNode
	{
		#region "Properties"
		
		/// <summary>
		/// Document and parent are only stored; none of the parsing or writing methods in this
		/// class read them.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		
		private string _region = null;
		private string _editionType = null;
		private string _version = null;
		private string _endpointId = null;
		private string _channel = null;
		
		public virtual IXmlDocument Document
		{
			get
			{
				return _document;
			}
			set
			{
				_document = value;
			}
		}
		
		public virtual IXmlNode Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}
		
		public string Region
		{
			get
			{
				return _region;
			}
			set
			{
				_region = value;
			}
		}
		
		public string EditionType
		{
			get
			{
				return _editionType;
			}
			set
			{
				_editionType = value;
			}
		}
		
		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}
		
		public string EndpointId
		{
			get
			{
				return _endpointId;
			}
			set
			{
				_endpointId = value;
			}
		}
		
		public string Channel
		{
			get
			{
				return _channel;
			}
			set
			{
				_channel = value;
			}
		}
		
		#endregion
		
		public ClientBase()
		{
		}
		
		public ClientBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public ClientBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		
		/// <summary>
		/// Fields are only overwritten for attributes present on the node, so reading into a reused
		/// instance keeps earlier values for any attribute the node lacks. Every child node,
		/// including text, comment and whitespace nodes, goes to OnReadChildNode.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null) throw new ArgumentNullException("node");
			
			Hashtable context = new Hashtable();
			
			context["_NodeName"] = node.Name;
			
			OnBeforeParse(context);
			
			foreach(XmlAttribute attr in node.Attributes)
			{
				// Matching is on the exact, case-sensitive qualified name, so "Region" or a
				// prefixed "x:region" falls through to OnReadAttribute, which does nothing unless
				// overridden.
				switch(attr.Name)
				{
					case "region":
						_region = attr.Value;
						break;
					case "edition-type":
						_editionType = attr.Value;
						break;
					case "version":
						_version = attr.Value;
						break;
					case "endpoint-id":
						_endpointId = attr.Value;
						break;
					case "channel":
						_channel = attr.Value;
						break;
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			
			foreach(XmlNode childNode in node.ChildNodes)
			{
				switch(childNode.Name)
				{
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}
			
			OnAfterParse(context);
		}
		
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1) name = "client";
			XmlElement node;
			// With no document, a new one is created and the element becomes its root; with a
			// supplied document the element is created but not inserted, so the caller must append
			// it.
			if(doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}
			
			// Unlike WriteTo, this path never calls OnAppendAttributes or OnAppendChildNodes, so
			// anything a subclass adds through those hooks appears only in writer output.
			DomHelper.AddAttribute(node, "region", TypeConvert.ToString(_region), null);
			DomHelper.AddAttribute(node, "edition-type", TypeConvert.ToString(_editionType), null);
			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version), null);
			DomHelper.AddAttribute(node, "endpoint-id", TypeConvert.ToString(_endpointId), null);
			DomHelper.AddAttribute(node, "channel", TypeConvert.ToString(_channel), null);
			
			return node;
		}
		
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");
			// Expects the reader on the client start tag, and IsEmptyElement must be read before
			// MoveToNextAttribute, because once the reader sits on an attribute it reports false.
			bool isEmpty = reader.IsEmptyElement;
			string name = reader.Name;
			
			Hashtable context = new Hashtable();
			
			context["_NodeName"] = name;
			
			OnBeforeParse(context);
			
			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "region":
						_region = reader.Value;
						break;
					case "edition-type":
						_editionType = reader.Value;
						break;
					case "version":
						_version = reader.Value;
						break;
					case "endpoint-id":
						_endpointId = reader.Value;
						break;
					case "channel":
						_channel = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			
			if(isEmpty)
			{
				OnAfterParse(context);
			}
			else
			{
				// After OnReadChildNode the reader already sits on the node after the child, so
				// skipRead suppresses the next Read; reading anyway would step over a sibling or
				// the closing tag. Overrides must leave the reader in that same place. Non-element
				// nodes are passed over, and the loop stops at the first end tag reached.
				bool skipRead = false;
				while(skipRead || reader.Read())
				{
					skipRead = false;
					if(reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					if(reader.NodeType != XmlNodeType.Element)
					{
						continue;
					}
					switch(reader.Name)
					{
						default:
							OnReadChildNode(reader, context);
							skipRead = true;
							break;
					}
				}
				
				OnAfterParse(context);
			}
		}
		
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw new ArgumentNullException("writer");
			if(name == null || name.Length < 1) name = "client";
			// Attributes, including those from OnAppendAttributes, must be written before
			// OnAppendChildNodes runs, since an XmlWriter cannot add attributes once element
			// content has started.
			writer.WriteStartElement(name);
			
			XmlWriterHelper.AddAttribute(writer, "region", TypeConvert.ToString(_region), null);
			XmlWriterHelper.AddAttribute(writer, "edition-type", TypeConvert.ToString(_editionType), null);
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);
			XmlWriterHelper.AddAttribute(writer, "endpoint-id", TypeConvert.ToString(_endpointId), null);
			XmlWriterHelper.AddAttribute(writer, "channel", TypeConvert.ToString(_channel), null);
			
			OnAppendAttributes(writer);
			
			OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}
		
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			
			StringBuilder builder = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, settings);
			WriteTo(writer, null);
			// Close flushes the writer into the builder; without it the returned string could be
			// incomplete. The root is named "client" because WriteTo receives a null name.
			writer.Close();
			
			return builder.ToString();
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
	}
	
	[Serializable]
	public class Client : ClientBase
	{
		public Client()
		{
		}
		
		public Client(IXmlDocument document) : base(document)
		{
		}
		
		public Client(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
