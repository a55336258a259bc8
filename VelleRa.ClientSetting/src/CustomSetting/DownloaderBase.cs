namespace VelleRa.CustomSetting
{
	using System;
	using System.Xml;
	using System.Text;
	using System.Windows.Forms;
	using System.Collections;
	using Kumaraji.Xml.Stxd;

	/// <summary>
	/// DownloaderBase
	/// </summary>
	[Serializable()]
	public abstract class DownloaderBase : IXmlNode
	{
		#region Fields
		private IXmlDocument	_document;
		private IXmlNode		_parent;
		/// <summary>
		/// Defaults to false, but "in-use" is required when reading. This value only matters for
		/// instances built in code.
		/// </summary>
		private bool _inUse; 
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

        public bool InUse
		{
			get{ return _inUse; }
			set{ _inUse = value; }
		} 
		#endregion	// Public Members

		#region Constructor
		public DownloaderBase()
		{
		}

		public DownloaderBase(IXmlDocument document)
		{
			_document = document;
		}

		public DownloaderBase(IXmlDocument document, IXmlNode parent)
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

			// Records whether "in-use" was seen. The check runs after the loop, so attribute order
			// does not matter.
			bool _ia = false;
			foreach(XmlAttribute attr in node.Attributes)
			{
				try
				{
					string name = attr.Name;
					switch(name)
					{
						case "in-use":
						{
							// bool.Parse takes only "true" or "false", ignoring case and
							// whitespace. Anything else is wrapped as an invalid-attribute error.
							this._inUse = bool.Parse(attr.Value);
							_ia = true;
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
			// Thrown only after every other attribute has gone through OnReadAttribute, so the
			// instance may already be partly updated.
			if(!_ia)
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "in-use");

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
				name = "downloader";

			// Null or empty names fall back to "downloader"; the element name is not checked when
			// reading.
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
			
			// REQUIRED In schema, it's same as default value.
			DomHelper.AddAttribute(node, "in-use", TypeConvert.ToString(_inUse));
			
			return node;
		}

		/// <summary>
		/// Load object instance from an XML stream.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");

			// Must be read before MoveToNextAttribute, since IsEmptyElement is false on an
			// attribute node.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable	context = new Hashtable();
			context["_NodeName"] = nodeName;
			
			OnBeforeParse(context);

			bool _ia = false;
			while(reader.MoveToNextAttribute())
			{
				try
				{
					string name = reader.Name;
					switch(name)
					{
						case "in-use":
						{
							this._inUse = bool.Parse(reader.Value);
							_ia = true;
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
					// The reader is still positioned on the attribute that failed, so its name and
					// value go into the error.
					throw StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, 
						reader.Value, ex);
				}
			}
			// Checked before the empty-element return, so a self-closing element without "in-use"
			// still fails.
			if(!_ia)
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "in-use");

			if(isEmptyElement)
			{
				OnAfterParse(context);
				return;
			}

			bool skipRead = false;
			// OnReadChildNode leaves the reader on the next node. skipRead stops Read from passing
			// over it.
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
				name = "downloader";

			writer.WriteStartElement(name);
			// No default value is given here, unlike the optional RSS attributes, because readers
			// require "in-use".
			XmlWriterHelper.AddAttribute(writer, "in-use", TypeConvert.ToString(_inUse));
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
