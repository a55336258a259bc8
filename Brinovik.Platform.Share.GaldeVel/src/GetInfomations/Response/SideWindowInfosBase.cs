/*
 * Maps an element, "side-window-infos" by default, to an object and back; the element holds an
 * optional version attribute and any number of "side-window-info" children. FromXmlNode and
 * ReadFrom parse a DOM node or a positioned XmlReader. They keep the version, build one
 * SideWindowInfo per matching child with this object's document and itself as parent, append each
 * to the collection, and route anything else to the protected hooks. ToXmlNode and WriteTo rebuild
 * the element with the version and the items in collection order, and ToString serialises through
 * WriteTo.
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
	public abstract class SideWindowInfosBase : IXmlNode
	{
		private IXmlDocument _document = null;
		public virtual IXmlDocument Document { get { return (_document); } set { (_document) = (value); } }
		private IXmlNode _parent = null;
		public virtual IXmlNode Parent { get { return (_parent); } set { (_parent) = (value); } }
		private string _version = null;
		public string Version { get { return (_version); } set { (_version) = (value); } }
		/// <summary>
		/// Created together with the object and never replaced, since it has no setter. Parsing
		/// appends to it without clearing it first, so parsing twice into one instance keeps the
		/// items from both parses.
		/// </summary>
		private SideWindowInfoCollection _sideWindowInfos = new SideWindowInfoCollection();
		public SideWindowInfoCollection SideWindowInfos { get { return (_sideWindowInfos); } }

		public SideWindowInfosBase()
		{
		}

		public SideWindowInfosBase( IXmlDocument document)
		{
			_document = document;
		}

		public SideWindowInfosBase( IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		public virtual void FromXmlNode( XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException( "node");

			Hashtable context = new Hashtable();
			context[ "_NodeName"] = node.Name;
			OnBeforeParse( context);

			foreach (XmlAttribute attr in node.Attributes) {
				switch (attr.Name) {
					case "version":
						// If the version attribute is missing, any earlier value is left
						// untouched.
						_version = attr.Value;
						break;
					default:
						OnReadAttribute( attr.Name, attr.Value, context);
						break;
				}
			}

			foreach (XmlNode child in node.ChildNodes) {
				switch (child.Name) {
					case "side-window-info":
						// Each matching child yields a new item, so duplicates are all kept, in
						// document order.
						SideWindowInfo __item__side_window_info = new SideWindowInfo( _document, this);
						__item__side_window_info.FromXmlNode( child);
						_sideWindowInfos.Add( __item__side_window_info);
						break;
					default:
						OnReadChildNode( child, context);
						break;
				}
			}

			OnAfterParse( context);
		}

		public virtual XmlNode ToXmlNode( XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "side-window-infos";

			XmlElement node;
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement( name);
				doc.AppendChild( node);
			} else {
				node = doc.CreateElement( name);
			}

			// The version is passed through TypeConvert and DomHelper with a null last argument;
			// the hooks are not called on this DOM path.
			DomHelper.AddAttribute( node, "version", TypeConvert.ToString( _version), null);
			foreach (SideWindowInfo __item__side_window_info in _sideWindowInfos) node.AppendChild( __item__side_window_info.ToXmlNode( doc, "side-window-info"));

			return node;
		}

		public virtual void ReadFrom( XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException( "reader");

			// Captured before the attribute loop, because on an attribute node IsEmptyElement no
			// longer refers to the element.
			bool isEmptyElement = reader.IsEmptyElement;
			string elementName = reader.Name;

			Hashtable context = new Hashtable();
			context[ "_NodeName"] = elementName;
			OnBeforeParse( context);

			while (reader.MoveToNextAttribute()) {
				switch (reader.Name) {
					case "version":
						_version = reader.Value;
						break;
					default:
						OnReadAttribute( reader.Name, reader.Value, context);
						break;
				}
			}

			if (isEmptyElement) {
				OnAfterParse( context);
				return;
			}

			// Prevents a double Read after an unknown child is skipped, because Skip already
			// positions the reader on the following node.
			bool startTagRead = false;
			while (startTagRead || reader.Read()) {
				startTagRead = false;
				// Reached on this element's own end tag, because each SideWindowInfo.ReadFrom call
				// consumes its child up to that child's end tag.
				if (reader.NodeType == XmlNodeType.EndElement) {
					break;
				} else if (reader.NodeType != XmlNodeType.Element) {
					continue;
				}

				switch (reader.Name) {
					case "side-window-info":
						SideWindowInfo __item__side_window_info = new SideWindowInfo( _document, this);
						__item__side_window_info.ReadFrom( reader);
						_sideWindowInfos.Add( __item__side_window_info);
						break;
					default:
						// An override must end with the reader on the node after the child, as
						// Skip does.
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
				name = "side-window-infos";

			writer.WriteStartElement( name);

			// The version is written first, so attributes added by OnAppendAttributes follow it
			// and come before all child elements, as XmlWriter requires.
			XmlWriterHelper.AddAttribute( writer, "version", TypeConvert.ToString( _version), null);

			OnAppendAttributes( writer);

			// Items are written in collection order, each under the fixed element name
			// side-window-info.
			foreach (SideWindowInfo __item__side_window_info in _sideWindowInfos) __item__side_window_info.WriteTo( writer, "side-window-info");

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
			// The null name selects the default element name, and Close flushes the writer into sb
			// before sb is read.
			WriteTo( writer, null);
			writer.Close();
			return sb.ToString();
		}

		protected virtual void OnBeforeParse( Hashtable context) { }
		protected virtual void OnReadAttribute( string name, string value, Hashtable context) { }
		protected virtual void OnReadChildNode( XmlNode node, Hashtable context) { }
		protected virtual void OnReadChildNode( XmlReader reader, Hashtable context) { reader.Skip(); }
		protected virtual void OnAfterParse( Hashtable context) { }
		protected virtual void OnAppendAttributes( XmlWriter writer) { }
		protected virtual void OnAppendChildNodes( XmlWriter writer) { }
	} // End of SideWindowInfosBase class definition
} // End of namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
