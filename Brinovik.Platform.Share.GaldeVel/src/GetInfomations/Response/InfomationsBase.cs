/*
 * Maps an XML element, named "infomations" by default, to an object holding up to three optional
 * child objects, and back again. Parsing runs either over a DOM node (FromXmlNode) or over a
 * forward-only XmlReader (ReadFrom). Both build each known child with this object's document and
 * itself as parent, hand the child element to that child's own parser, and pass anything
 * unrecognised to protected virtual hooks. Writing goes to a DOM node (ToXmlNode) or to an
 * XmlWriter (WriteTo), and ToString goes through WriteTo. The hooks share a per-parse Hashtable
 * seeded with the element name and are called in the order before-parse, attributes, children,
 * after-parse.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
	using System;
	using System.Xml;
	using System.Collections;
	using System.Text;
	using System.IO;
	using Kumaraji.Xml.Stxd;
	using Response = Brinovik.Platform.Share.GaldeVel.GetInfomations.Response;

	[Serializable]
	public abstract class InfomationsBase : IXmlNode
	{
		/// <summary>
		/// Passed down the tree, so every child created while parsing receives this same reference;
		/// the parameterless constructor leaves it null.
		/// </summary>
		private IXmlDocument _document = null;
		public virtual IXmlDocument Document { get { return (_document); } set { (_document) = (value); } }
		private IXmlNode _parent = null;
		public virtual IXmlNode Parent { get { return (_parent); } set { (_parent) = (value); } }
		/// <summary>
		/// Each child slot stays null until parsing meets its element, and a null slot is left out
		/// when writing.
		/// </summary>
		private SideWindowInfos _sideWindowInfos;
		public SideWindowInfos SideWindowInfos { get { return (_sideWindowInfos); } set { (_sideWindowInfos) = (value); } }
		private StatusBarInfos _statusBarInfos;
		public StatusBarInfos StatusBarInfos { get { return (_statusBarInfos); } set { (_statusBarInfos) = (value); } }
		private IconTrayInfos _iconTrayInfos;
		public IconTrayInfos IconTrayInfos { get { return (_iconTrayInfos); } set { (_iconTrayInfos) = (value); } }

		public InfomationsBase()
		{
		}

		public InfomationsBase( IXmlDocument document)
		{
			_document = document;
		}

		public InfomationsBase( IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		public virtual void FromXmlNode( XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException( "node");

			// A fresh table is made for every call, so anything the hooks store in it lasts for
			// one parse only.
			Hashtable context = new Hashtable();
			context[ "_NodeName"] = node.Name;
			OnBeforeParse( context);

			// No attribute is recognised at this level, so every attribute goes to
			// OnReadAttribute.
			foreach (XmlAttribute attr in node.Attributes) {
				switch (attr.Name) {
					default:
						OnReadAttribute( attr.Name, attr.Value, context);
						break;
				}
			}

			foreach (XmlNode child in node.ChildNodes) {
				switch (child.Name) {
					case "side-window-infos":
						// If the same child element appears twice, each occurrence builds a new
						// object and the last one replaces the earlier one.
						_sideWindowInfos = new SideWindowInfos( _document, this);
						_sideWindowInfos.FromXmlNode( child);
						break;
					case "status-bar-infos":
						_statusBarInfos = new StatusBarInfos( _document, this);
						_statusBarInfos.FromXmlNode( child);
						break;
					case "icon-tray-infos":
						_iconTrayInfos = new IconTrayInfos( _document, this);
						_iconTrayInfos.FromXmlNode( child);
						break;
					default:
						// Receives every other child node, including text, whitespace and comment
						// nodes, because ChildNodes holds them all; the default hook ignores them.
						OnReadChildNode( child, context);
						break;
				}
			}

			OnAfterParse( context);
		}

		public virtual XmlNode ToXmlNode( XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "infomations";

			XmlElement node;
			// With no document given, a new one is made and the element becomes its root. With a
			// document given, the element is only created in it, and the caller must append the
			// returned node.
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement( name);
				doc.AppendChild( node);
			} else {
				node = doc.CreateElement( name);
			}

			// Children are written in this fixed order whatever order they were read in; the
			// attribute and child hooks are not called on this DOM path, only in WriteTo.
			if (_sideWindowInfos != null) node.AppendChild( _sideWindowInfos.ToXmlNode( doc, "side-window-infos"));
			if (_statusBarInfos != null) node.AppendChild( _statusBarInfos.ToXmlNode( doc, "status-bar-infos"));
			if (_iconTrayInfos != null) node.AppendChild( _iconTrayInfos.ToXmlNode( doc, "icon-tray-infos"));

			return node;
		}

		public virtual void ReadFrom( XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException( "reader");

			// Read before moving to the attributes, because once the reader sits on an attribute
			// IsEmptyElement no longer describes the element.
			bool isEmptyElement = reader.IsEmptyElement;
			string elementName = reader.Name;

			Hashtable context = new Hashtable();
			context[ "_NodeName"] = elementName;
			OnBeforeParse( context);

			while (reader.MoveToNextAttribute()) {
				switch (reader.Name) {
					default:
						OnReadAttribute( reader.Name, reader.Value, context);
						break;
				}
			}

			// An element such as <infomations/> has no end tag, so reading any further would
			// consume nodes that belong to the parent.
			if (isEmptyElement) {
				OnAfterParse( context);
				return;
			}

			// Set after an unknown child is skipped, because Skip already leaves the reader on the
			// next node and one more Read would pass over it. Example: for
			// <infomations><x/><status-bar-infos/></infomations>, Skip on x lands on
			// status-bar-infos, which is then handled without a Read; the next Read reaches
			// </infomations> and the loop ends.
			bool startTagRead = false;
			while (startTagRead || reader.Read()) {
				startTagRead = false;
				// The first end tag met at this level is this element's own, because each known
				// child's ReadFrom consumes its subtree up to its own end tag; the reader is left
				// on it.
				if (reader.NodeType == XmlNodeType.EndElement) {
					break;
				} else if (reader.NodeType != XmlNodeType.Element) {
					// Text, whitespace and comments between children are passed over.
					continue;
				}

				switch (reader.Name) {
					case "side-window-infos":
						_sideWindowInfos = new SideWindowInfos( _document, this);
						_sideWindowInfos.ReadFrom( reader);
						break;
					case "status-bar-infos":
						_statusBarInfos = new StatusBarInfos( _document, this);
						_statusBarInfos.ReadFrom( reader);
						break;
					case "icon-tray-infos":
						_iconTrayInfos = new IconTrayInfos( _document, this);
						_iconTrayInfos.ReadFrom( reader);
						break;
					default:
						// Any override must leave the reader on the node after the child element,
						// as the default Skip does, because the loop tests that node without
						// reading again.
						OnReadChildNode( reader, context);
						startTagRead = true;
						break;
				}
			}
			OnAfterParse( context);
		}

		public virtual void WriteTo( XmlWriter writer, string name)
		{
			if (writer == null)
				throw new ArgumentNullException( "writer");

			if (name == null || name.Length < 1)
				name = "infomations";

			writer.WriteStartElement( name);

			// Called right after the start tag, because attributes can only be written before any
			// child content.
			OnAppendAttributes( writer);

			if (_sideWindowInfos != null) _sideWindowInfos.WriteTo( writer, "side-window-infos");
			if (_statusBarInfos != null) _statusBarInfos.WriteTo( writer, "status-bar-infos");
			if (_iconTrayInfos != null) _iconTrayInfos.WriteTo( writer, "icon-tray-infos");

			// Extra child content from the hook comes after the three known children.
			OnAppendChildNodes( writer);

			writer.WriteEndElement();
		}

		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			// The null name makes WriteTo use the default element name, so the result is one
			// unindented element with no XML declaration.
			WriteTo( writer, null);
			// Closing the writer flushes its output into sb before sb is read.
			writer.Close();
			return sb.ToString();
		}

		protected virtual void OnBeforeParse( Hashtable context) { }
		protected virtual void OnReadAttribute( string name, string value, Hashtable context) { }
		protected virtual void OnReadChildNode( XmlNode node, Hashtable context) { }
		/// <summary>
		/// The reader-based default skips the whole unknown element, while the node-based overload
		/// above does nothing.
		/// </summary>
		protected virtual void OnReadChildNode( XmlReader reader, Hashtable context) { reader.Skip(); }
		protected virtual void OnAfterParse( Hashtable context) { }
		protected virtual void OnAppendAttributes( XmlWriter writer) { }
		protected virtual void OnAppendChildNodes( XmlWriter writer) { }
	} // End of InfomationsBase class definition
} // End of namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
