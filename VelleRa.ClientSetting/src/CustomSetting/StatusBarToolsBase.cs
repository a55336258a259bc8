namespace VelleRa.CustomSetting
{
	using System;
	using System.Xml;
	using System.Text;
	using System.Windows.Forms;
	using System.Collections;
	using Kumaraji.Xml.Stxd;

	/// <summary>
	/// StatusBarToolsBase
	/// </summary>
	[Serializable()]
	public abstract class StatusBarToolsBase : IXmlNode
	{
		#region Fields
		private IXmlDocument	_document;
		private IXmlNode		_parent;
		/// <summary>
		/// The collection is created once and has no setter. Each load appends to it, so a second
		/// FromXmlNode or ReadFrom call keeps the items from the first one.
		/// </summary>
		private StatusbarToolItemCollection _statusbarToolItems = new StatusbarToolItemCollection();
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

        public StatusbarToolItemCollection StatusbarToolItems
		{
			get{ return _statusbarToolItems; }
		} 
		#endregion	// Public Members

		#region Constructor
		public StatusBarToolsBase()
		{
		}

		public StatusBarToolsBase(IXmlDocument document)
		{
			_document = document;
		}

		public StatusBarToolsBase(IXmlDocument document, IXmlNode parent)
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

			// One context table is shared by every hook during a single parse. "_NodeName" holds
			// the element name, so an override can tell where it was called from.
			Hashtable	context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
                string name = attr.Name;
                // Attribute hooks are not wrapped in a try block here, so an exception from an
                // override reaches the caller as thrown.
                OnReadAttribute(attr.Name, attr.Value, context);
			}

			foreach(XmlNode child in node.ChildNodes)
			{
				string name = child.Name;
				switch(name)
				{
					case "statusbar-tool-item":
					{
						// Every item shares this node's document and gets this node as its parent.
						StatusbarToolItem item = new StatusbarToolItem(_document, this);
						item.FromXmlNode(child);
						_statusbarToolItems.Add(item);
						break;
					}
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
			// Neither FromXmlNode nor ReadFrom checks the element name, so a node written under
			// any name reads back.
			if(name == null || name.Length < 1)
				name = "status-bar-tools";

			XmlElement node = null;

			// When 'ToXmlNode' is root node, node don't have document.
			// In this case, we create by doc which we get.
			if(doc == null)
			{
				// With no document, the element becomes the root of a new XmlDocument. Otherwise
				// it is created detached and the caller has to append it.
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);	// Add node to document, for be root node.
			}
			else
			{
				node = doc.CreateElement(name);
			}
			
			foreach(StatusbarToolItem item in _statusbarToolItems)
				node.AppendChild(item.ToXmlNode(doc, "statusbar-tool-item"));
			
			return node;
		}

		/// <summary>
		/// Load object instance from an XML stream.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");

			// Read this before MoveToNextAttribute. Once the reader sits on an attribute,
			// IsEmptyElement returns false.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable	context = new Hashtable();
			context["_NodeName"] = nodeName;
			
			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
                string name = reader.Name;
                OnReadAttribute(reader.Name, reader.Value, context);
			}

			// A self-closing element has no end tag. Reading further would consume the parent's
			// content.
			if(isEmptyElement)
			{
				OnAfterParse(context);
				return;
			}

			bool skipRead = false;
			// Once OnReadChildNode returns, the reader is already on the following node. A further
			// Read would drop that sibling. Item ReadFrom calls stay on the item's end tag, so
			// there the normal Read runs.
			while(skipRead || reader.Read())
			{
				skipRead = false;

				// Children consume their own subtrees, so the first EndElement met here is this
				// element's own closing tag.
				if(reader.NodeType == XmlNodeType.EndElement)
					break;

				if(reader.NodeType != XmlNodeType.Element)
					continue;

				string name = reader.Name;
				switch(name)
				{
					case "statusbar-tool-item":
					{
						StatusbarToolItem item = new StatusbarToolItem(_document, this);
						item.ReadFrom(reader);
						_statusbarToolItems.Add(item);
						break;
					}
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
				name = "status-bar-tools";

			writer.WriteStartElement(name);
			OnAppendAttributes(writer);	// Allow inherited class to append attributes.

			foreach(StatusbarToolItem item in _statusbarToolItems)
				item.WriteTo(writer, "statusbar-tool-item");

			// Hook children are written after all items, and after any attributes from
			// OnAppendAttributes. XmlWriter rejects attributes once content has started.
			OnAppendChildNodes(writer);	// Allow inherited class to append child nodes.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Return xml text which serializes this node.
		/// </summary>
		public override string ToString()
		{
			// Produces a single line with no XML declaration, under the default element name.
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
			// Skip moves past the whole unknown subtree and leaves the reader on the next node,
			// which is what the skipRead loop expects. Overrides must leave the reader in the same
			// place.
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
