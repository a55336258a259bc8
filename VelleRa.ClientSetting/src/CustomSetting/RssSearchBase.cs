namespace VelleRa.CustomSetting
{
	using System;
	using System.Xml;
	using System.Text;
	using System.Windows.Forms;
	using System.Collections;
	using Kumaraji.Xml.Stxd;

	/// <summary>
	/// RssSearchBase
	/// </summary>
	[Serializable()]
	public abstract class RssSearchBase : IXmlNode
	{
		#region Fields
		private IXmlDocument	_document;
		private IXmlNode		_parent;

		/// <summary>
		/// A missing attribute on read leaves a field as initialised here. Keep these values in
		/// step with the default strings given to AddAttribute when writing ("0" and "True").
		/// </summary>
		private int _rssAutoSearchInterval;
		private bool _autoSearchRss = true;
		#endregion	// Fields

		#region Public Members
		#region Implementation of IXmlNode
		/// <summary>
		/// Xml document that owns this node.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get{ return _document; }
			set{ _document = value; }
		}

		/// <summary>
		/// Parent of this node.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get{ return _parent; }
			set{ _parent = value; }
		}
		#endregion	// Implementation of IXmlNode			

        public int RssAutoSearchInterval
		{
			get{ return _rssAutoSearchInterval; }
			set{ _rssAutoSearchInterval = value; }
		} 

        public bool AutoSearchRss
		{
			get{ return _autoSearchRss; }
			set{ _autoSearchRss = value; }
		} 
		#endregion	// Public Members

		#region Constructor
		public RssSearchBase()
		{
		}

		public RssSearchBase(IXmlDocument document)
		{
			_document = document;
		}

		public RssSearchBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion Constructor

		#region Methods for instance initialization

		/// <summary>
		/// Load XmlNode to initialize instance.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)
				throw new ArgumentNullException("node");

			Hashtable	context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
				// The try block also covers OnReadAttribute, so an override's exceptions are
				// reported as invalid-attribute errors for that attribute.
				try
				{
					string name = attr.Name;
					switch(name)
					{
						case "rss-auto-search-interval":
						{
							// int.Parse uses the current culture and throws on an empty,
							// non-numeric or out-of-range value. The catch below wraps it with the
							// element name, attribute name and raw value.
							this._rssAutoSearchInterval = int.Parse(attr.Value);
							break;
						}
						case "auto-search-rss":
						{
							// bool.Parse accepts only "true" or "false", ignoring case and
							// surrounding whitespace. Values such as "1" or "yes" fail.
							this._autoSearchRss = bool.Parse(attr.Value);
							break;
						}
						default:
						{
							OnReadAttribute(attr.Name, attr.Value, context);
							break;
						}
					}	// switch(name)
				}
                catch (Exception ex)
				{
					throw StxdParsingException.CreateInvalidAttribute(node.Name, attr.Name, 
						attr.Value, ex);
				}
			}

			// This element defines no child elements of its own, so every child goes to the hook.
			foreach(XmlNode child in node.ChildNodes)
			{
				string name = child.Name;
				switch(name)
				{
					default:
					{
						OnReadChildNode(child, context);
						break;
					}
				}
			}

			OnAfterParse(context);
		}
		
		/// <summary>
		/// Creates XmlNode.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)
				name = "rss-search";

			XmlElement node = null;

			// When 'ToXmlNode' is root node, node don't have document.
			// In this case, we create by doc which we get.
			if(doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);	// Add node to document, for be root node.
			}
			else
			{
				node = doc.CreateElement(name);
			}
			
			DomHelper.AddAttribute(node, "rss-auto-search-interval", TypeConvert.ToString(_rssAutoSearchInterval), "0");	
			DomHelper.AddAttribute(node, "auto-search-rss", TypeConvert.ToString(_autoSearchRss), "True");	
			
			return node;
		}

		/// <summary>
		/// Load object instance from an XML stream.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");

			// Captured before the attribute loop moves the reader, since IsEmptyElement is false
			// on an attribute node.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable	context = new Hashtable();
			context["_NodeName"] = nodeName;
			
			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				try
				{
					string name = reader.Name;
					switch(name)
					{
						case "rss-auto-search-interval":
						{
							this._rssAutoSearchInterval = int.Parse(reader.Value);
							break;
						}
						case "auto-search-rss":
						{
							this._autoSearchRss = bool.Parse(reader.Value);
							break;
						}
						default:
						{
							OnReadAttribute(reader.Name, reader.Value, context);
							break;
						}
					}
				}
                catch (Exception ex)
				{
					// The reader has not moved since the failure, so Name and Value still describe
					// the failing attribute.
					throw StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, 
						reader.Value, ex);
				}
			}

			if(isEmptyElement)
			{
				OnAfterParse(context);
				return;
			}

			bool skipRead = false;
			// Set after the hook because OnReadChildNode leaves the reader on the next node
			// already. Calling Read again would skip a sibling.
			while(skipRead || reader.Read())
			{
				skipRead = false;

				if(reader.NodeType == XmlNodeType.EndElement)
					break;

				if(reader.NodeType != XmlNodeType.Element)
					continue;

				string name = reader.Name;
				switch(name)
				{
					default:
					{
						OnReadChildNode(reader, context);
						// Skip to goto next node. 
						skipRead = true;
						break;
					}
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// Serializes and writes XML.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1)
				name = "rss-search";

			// Both built-in attributes and the attribute hook must come before OnAppendChildNodes.
			// XmlWriter throws if an attribute follows element content.
			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "rss-auto-search-interval", TypeConvert.ToString(_rssAutoSearchInterval), "0");
			XmlWriterHelper.AddAttribute(writer, "auto-search-rss", TypeConvert.ToString(_autoSearchRss), "True");
			OnAppendAttributes(writer);	// Allow inherited class to append attributes.

			OnAppendChildNodes(writer);	// Allow inherited class to append child nodes.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Return xml text which serializes this node.
		/// </summary>
		public override string ToString()
		{
			XmlWriterSettings xws = new XmlWriterSettings();
			xws.Indent = false;
			xws.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter xw = XmlWriter.Create(sb, xws);
			this.WriteTo(xw, null);
			xw.Close();

			return sb.ToString();
		}
		#endregion

		#region Methods for allow inherited class append/read custom data
		
		/// <summary>
		/// Inherited class can initialize to be parsed.
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{

		}

		/// <summary>
		/// Inherited class should overrides this method for custom attributes.
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		/// <summary>
		/// Inherited reads child node. (performs according to FromXmlNode)
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}
	
		/// <summary>
		/// Inherited reads child node. (performs according to ReadFrom)
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			reader.Skip();
		}
		
		/// <summary>
		/// IXmlSerializable can do somethings after parsed.
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)
		{
			 
		}

		/// <summary>
		/// Inherited class can append some custom attributes which did not parsed in ToXmlNode.
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{

		}

		/// <summary>
		/// Inherited class can write some custom child nodes which did not parsed in ToXmlNode.
		/// </summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{

		}
		#endregion Methods for allow inherited class append/read custom data
	}
}
