/*
 * Holds up to five optional children of an <update-list> element (client-update, patch, plugin,
 * skin and software) and converts them to and from XML. FromXmlNode and ReadFrom create each
 * recognised child with this object's document and with itself as parent, then let the child parse
 * its own subtree. ToXmlNode and WriteTo emit the non-null children in a fixed order. Attributes
 * and unrecognised children go to overridable hooks, which share a Hashtable context keyed by
 * _NodeName.
 */
using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request
{
	/// <summary>
	/// XmlNode object: <update-list>
	/// </summary>
	[Serializable]
	public abstract class UpdateListBase : IXmlNode
	{
		private IXmlDocument _document = null;
		/// <summary>
		/// Get/Se the document the node belongs to.
		/// </summary>
		public virtual IXmlDocument Document
		{
			set { _document = value; }
			get { return _document; }
		}
		
		#region members and their accessors
		private IXmlNode _parent = null;
		/// <summary>
		/// Get/Set the node's owner node
		/// </summary>
		public virtual IXmlNode Parent
		{
			set { _parent = value; }
			get { return _parent; }
		}
		/// <summary>
		/// Each of the five child fields stays null until a matching element is read or a value is
		/// assigned, and a null child is left out of the output.
		/// </summary>
		private ClientUpdate _clientUpdate = null;
		/// <summary>
		/// <client-update> {1}
		/// </summary>
		public ClientUpdate ClientUpdate
		{
			set { _clientUpdate = value; }
			get { return _clientUpdate; }
		}
		private Patch _patch = null;
		/// <summary>
		/// <patch> {1}
		/// </summary>
		public Patch Patch
		{
			set { _patch = value; }
			get { return _patch; }
		}
		private Plugin _plugin = null;
		/// <summary>
		/// <plugin> {1}
		/// </summary>
		public Plugin Plugin
		{
			set { _plugin = value; }
			get { return _plugin; }
		}
		private Skin _skin = null;
		/// <summary>
		/// <skin> {1}
		/// </summary>
		public Skin Skin
		{
			set { _skin = value; }
			get { return _skin; }
		}
		private Software _software = null;
		/// <summary>
		/// <software> {1}
		/// </summary>
		public Software Software
		{
			set { _software = value; }
			get { return _software; }
		}
		#endregion
		
		public UpdateListBase()
		{}
		
		public UpdateListBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public UpdateListBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		
		/// <summary>
		/// Construct this object from XmlNode
		/// </summary>
		/// <param name="node"></param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null) throw new ArgumentNullException("node");
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			
			OnBeforeParse(context);
			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
				default: OnReadAttribute(attr.Name, attr.Value, context);
					break;
				}
			}
			
			// If a child name repeats, for example two <patch> elements, the later one replaces
			// the earlier, because each case assigns a fresh object.
			foreach(XmlNode xn in node.ChildNodes)
			{
				switch(xn.Name)
				{
				case "client-update":
					// Passing this as parent links the child back to the list, and the child
					// shares whatever document this object holds, possibly null.
					_clientUpdate = new ClientUpdate(_document, this);
					_clientUpdate.FromXmlNode(xn);
					break;
				case "patch":
					_patch = new Patch(_document, this);
					_patch.FromXmlNode(xn);
					break;
				case "plugin":
					_plugin = new Plugin(_document, this);
					_plugin.FromXmlNode(xn);
					break;
				case "skin":
					_skin = new Skin(_document, this);
					_skin.FromXmlNode(xn);
					break;
				case "software":
					_software = new Software(_document, this);
					_software.FromXmlNode(xn);
					break;
				default: OnReadChildNode(xn, context);
					break;
				}
			}
			
			OnAfterParse(context);
		}
		
		/// <summary>
		/// Convert this object to XmlNode
		/// </summary>
		/// <returns></returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)
				name = "update-list";
			
			XmlElement node;
			// Without a document, the element becomes the root of a new one; with a document, it
			// is returned unattached for the caller to append. doc is set before the children are
			// built, so they are created in the same document, which AppendChild requires.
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
			
			if(_clientUpdate != null) node.AppendChild(_clientUpdate.ToXmlNode(doc, "client-update" ));
			if(_patch != null) node.AppendChild(_patch.ToXmlNode(doc, "patch" ));
			if(_plugin != null) node.AppendChild(_plugin.ToXmlNode(doc, "plugin" ));
			if(_skin != null) node.AppendChild(_skin.ToXmlNode(doc, "skin" ));
			if(_software != null) node.AppendChild(_software.ToXmlNode(doc, "software" ));
			
			return node;
		}
		
		/// <summary>
		/// Construct this object from XmlReader
		/// </summary>
		/// <param name="reader"></param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");
	    	// Read before MoveToNextAttribute, which moves the reader onto attributes and so
	    	// changes what IsEmptyElement and Name report.
	    	bool isEmpty = reader.IsEmptyElement;
	    	string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			
			OnBeforeParse(context);
			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
				default: OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}
			
			// An empty <update-list/> has no children and no end tag, so parsing stops here and
			// every child field keeps its previous value.
			if(isEmpty)
			{
				OnAfterParse(context);
				return;
			}
			
			bool bypassRead = false;
			// bypassRead is false on entry, so the first Read moves from the attributes to the
			// first content node; the loop ends on this element's EndElement.
			while(bypassRead || reader.Read())
			{
				bypassRead = false;
				if(reader.NodeType == XmlNodeType.EndElement)
				{break;}
				if(reader.NodeType == XmlNodeType.Element)
				{
					switch(reader.Name)
					{
					case "client-update":
						_clientUpdate = new ClientUpdate(_document, this);
						// After break, the loop calls Read again and moves on from wherever the
						// child's ReadFrom left the reader.
						_clientUpdate.ReadFrom(reader);
						break;
					case "patch":
						_patch = new Patch(_document, this);
						_patch.ReadFrom(reader);
						break;
					case "plugin":
						_plugin = new Plugin(_document, this);
						_plugin.ReadFrom(reader);
						break;
					case "skin":
						_skin = new Skin(_document, this);
						_skin.ReadFrom(reader);
						break;
					case "software":
						_software = new Software(_document, this);
						_software.ReadFrom(reader);
						break;
					// The default hook's Skip already moves past the unknown child, so bypassRead
					// keeps the next Read from skipping a sibling; an override must likewise leave
					// the reader just after the child.
					default: OnReadChildNode(reader, context); bypassRead = true; continue;
					}
				}
				continue;
			}
			
			OnAfterParse(context);
		}
		
		/// <summary>
		/// Write this object to a XML file
		/// </summary>
		/// <param name="writer"></param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw new ArgumentNullException("writer");
			if(name == null || name.Length < 1)
				name = "update-list";
			
			writer.WriteStartElement(name);
			
			// Attributes come first because XmlWriter accepts attributes only before element
			// content.
			OnAppendAttributes(writer);
			// Children follow in the fixed order client-update, patch, plugin, skin, software,
			// whatever order they had in the source.
			if(_clientUpdate != null) _clientUpdate.WriteTo(writer, "client-update" );
			if(_patch != null) _patch.WriteTo(writer, "patch" );
			if(_plugin != null) _plugin.WriteTo(writer, "plugin" );
			if(_skin != null) _skin.WriteTo(writer, "skin" );
			if(_software != null) _software.WriteTo(writer, "software" );
			OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}
		
		public override string ToString()
		{
			XmlWriterSettings ws = new XmlWriterSettings();
			ws.Indent = false;
			ws.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter xw = XmlWriter.Create(sb, ws);
			
			// A null name selects "update-list"; Close flushes the writer so the StringBuilder
			// holds the whole element, without a declaration or indentation.
			WriteTo(xw, null);
			xw.Close();
			
			return sb.ToString();
		}
		
		//Protected methods
		protected virtual void OnBeforeParse(Hashtable context)
		{}
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{}
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{}
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			reader.Skip();
		}
		protected virtual void OnAfterParse(Hashtable context)
		{}
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{}
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{}
	}
}
