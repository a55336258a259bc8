/*
 * Maps a client element and its five string attributes (region, edition-type, version,
 * endpoint-id, channel) to and from XML, either through the DOM (FromXmlNode, ToXmlNode) or
 * through streaming readers and writers (ReadFrom, WriteTo). Both parse paths follow one sequence:
 * OnBeforeParse receives a fresh context table holding the element name, known attributes fill the
 * fields, everything else goes to protected hooks, and OnAfterParse runs last. Subclasses extend
 * the format only through those virtual hooks, which do nothing by default except that the
 * reader-based child hook skips the child.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request
{
	[Serializable()]
	public abstract class ClientBase : IXmlNode  
	{
		#region Members

		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// Each attribute field stays null until it is set or parsed; parsing a node that lacks an
		/// attribute leaves the earlier value in place rather than clearing it.
		/// </summary>
		private string _region = null;
		private string _editionType = null;
		private string _version = null;
		private string _endpointId = null;
		private string _channel = null;

		#endregion Members

		#region Properties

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


		#endregion Properties
	
		#region Construction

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

		#endregion Construction

		#region Operations

		public virtual void FromXmlNode(XmlNode node)
		{
			if ( node == null )
				throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			// The element name is stored in the context under "_NodeName" so hooks can tell which
			// tag is being parsed.
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			// Attribute names are matched exactly and case-sensitively; any other attribute,
			// including namespace declarations, goes to OnReadAttribute.
			foreach (XmlAttribute attr in node.Attributes)
			{
				string name = attr.Name;
				switch (name)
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

			// Every child node, including text and comment nodes, is handed to OnReadChildNode,
			// whereas ReadFrom forwards only child elements.
			foreach (XmlNode child in node.ChildNodes)
			{
				string name = child.Name;
				switch (name)
				{
					default:
						OnReadChildNode(child, context);
						break;
				}

			}

			OnAfterParse(context);

		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "client", the same default WriteTo uses.
			if ( name == null || name.Length < 1 )
				name = "client";

			XmlElement node;
			// Without a document, a new one is made with the element as its root; with a document,
			// the element is only created and the caller must append it.
			if ( doc == null )
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);  // These 2 lines wrapped in brace so no one can reference the root element using XmlDocument.LastChild
				doc.AppendChild(node);           // elsewhere and break the linkage of the parent document.
			}
			else
			{
				node = doc.CreateElement(name);
			}

			// Unlike WriteTo, this path never calls OnAppendAttributes or OnAppendChildNodes, so
			// subclass-added content appears only in streamed output.
			DomHelper.AddAttribute(node, "region", TypeConvert.ToString(_region));
			DomHelper.AddAttribute(node, "edition-type", TypeConvert.ToString(_editionType));
			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version));
			DomHelper.AddAttribute(node, "endpoint-id", TypeConvert.ToString(_endpointId));
			DomHelper.AddAttribute(node, "channel", TypeConvert.ToString(_channel));

			return node;

		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if ( reader == null )
				throw new ArgumentNullException("reader");

			// IsEmptyElement is read before moving onto attributes, because it reports false once
			// the reader sits on an attribute.
			bool isEmpty = reader.IsEmptyElement;
			string defName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = defName;
			OnBeforeParse(context);

			while ( reader.MoveToNextAttribute() )
			{
				string name = reader.Name;
				switch (name)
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

			// For <client/> there is no content to read, and the reader is left on the element or
			// on its last attribute.
			if (isEmpty)
			{
				OnAfterParse(context);
			}
			else
			{
				bool explicitRead = false;
				// Example: for <client><a/><b/></client>, Read reaches a, the hook skips it and
				// leaves the reader on b, so explicitRead suppresses the next Read and b is
				// handled; skipping b lands on </client> and the loop stops there without
				// consuming the end tag.
				while ( explicitRead || reader.Read() )
				{
					explicitRead = false;

					if (reader.NodeType == XmlNodeType.EndElement)
					{
						break;   // break out of the End Element
					}

					else if (reader.NodeType == XmlNodeType.Element)
					{
						string name = reader.Name;
						switch (name)
						{
							default:
								OnReadChildNode(reader, context);
								explicitRead = true;  // In case the reader was overread, in which case we don't want the next reader.Read() to be preformed.
								break;
						}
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
				name = "client";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "region", TypeConvert.ToString(_region));
			XmlWriterHelper.AddAttribute(writer, "edition-type", TypeConvert.ToString(_editionType));
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version));
			XmlWriterHelper.AddAttribute(writer, "endpoint-id", TypeConvert.ToString(_endpointId));
			XmlWriterHelper.AddAttribute(writer, "channel", TypeConvert.ToString(_channel));

			// The hooks run after the built-in attributes and in this order, because an XmlWriter
			// accepts attributes only before any child content.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			writer.WriteEndElement();

		}

		public override string ToString()
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder txt = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(txt, settings);
			this.WriteTo(writer, null);
			// Closing the writer flushes it, so the StringBuilder holds the complete single-line
			// element without an XML declaration.
			writer.Close();
			return txt.ToString();
		}

		#endregion Operations

		#region Abstracts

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
		/// Overrides must consume the whole child element and leave the reader on the following
		/// node, because ReadFrom does not call Read again after this hook.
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

		#endregion Abstracts
  
	}
}
