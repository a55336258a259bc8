/*
 * Maps one XML element with eight plain string attributes to and from an object, using either a
 * DOM node or a streaming reader and writer. FromXmlNode and ReadFrom store the eight known
 * attributes in private fields. They hand all other attributes and children to the protected On*
 * hooks, which share one fresh Hashtable per parse. ToXmlNode and WriteTo emit the same attributes
 * under a given or default name. Subclasses change the format only by overriding these hooks,
 * which do nothing by default except that the reader overload of OnReadChildNode skips the child.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Security.Cryptography;

using Kumaraji.Xml.Stxd;

using Brinovik.Platform.Share.GaldeVel.GetInfomations.Response;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response  {
	#region IconTrayInfoBase
	[Serializable]
	public abstract class IconTrayInfoBase: IXmlNode {
		#region Constructor
		public IconTrayInfoBase() : base()
		{
		}

		public IconTrayInfoBase(IXmlDocument document) : base()
		{
			_document = document;
		}

		public IconTrayInfoBase(IXmlDocument document, IXmlNode parent) : base()
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Public Properties
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _id = null;
		private string _uri = null;
		private string _seqNo = null;
		private string _targetUrl = null;
		private string _text = null;
		private string _lastTime = null;
		private string _itemKind = null;
		private string _title = null;

		public virtual IXmlDocument Document {
			get { return _document; }
			set { _document = value; }
		}

		public virtual IXmlNode Parent {
			get { return _parent; }
			set { _parent = value; }
		}

		public string Id {
			get { return _id; }
			set { _id = value; }
		}

		public string Uri {
			get { return _uri; }
			set { _uri = value; }
		}

		public string SeqNo {
			get { return _seqNo; }
			set { _seqNo = value; }
		}

		public string TargetUrl {
			get { return _targetUrl; }
			set { _targetUrl = value; }
		}

		public string Text {
			get { return _text; }
			set { _text = value; }
		}

		public string LastTime {
			get { return _lastTime; }
			set { _lastTime = value; }
		}

		public string ItemKind {
			get { return _itemKind; }
			set { _itemKind = value; }
		}

		public string Title {
			get { return _title; }
			set { _title = value; }
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Fields whose attribute is absent keep their current values, so parsing into a used
		/// object mixes old and new data. A null node throws ArgumentNullException before any hook
		/// runs.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			// Matching is on the qualified name and is case-sensitive, so "ID" or "x:id" goes to
			// OnReadAttribute, which ignores it unless a subclass overrides it.
			foreach (XmlAttribute attr in node.Attributes) {
				switch (attr.Name) {
				case "id":
					_id = attr.Value;
					break;
				case "uri":
					_uri = attr.Value;
					break;
				case "seq-no":
					_seqNo = attr.Value;
					break;
				case "target-url":
					_targetUrl = attr.Value;
					break;
				case "text":
					_text = attr.Value;
					break;
				case "last-time":
					_lastTime = attr.Value;
					break;
				case "item-kind":
					_itemKind = attr.Value;
					break;
				case "title":
					_title = attr.Value;
					break;
				default:
					OnReadAttribute(attr.Name, attr.Value, context);
					break;
				}
			}

			// Unlike ReadFrom, every child node reaches OnReadChildNode, text and comment nodes
			// included, since this class names no child elements of its own.
			foreach (XmlNode item in node.ChildNodes) {
				switch (item.Name) {
				default:
					OnReadChildNode(item, context);
					break;
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// With a null doc a new document is created and the element becomes its root; otherwise
		/// the element is created in doc but left unattached for the caller to append. Neither
		/// OnAppend hook is called here, so subclass additions appear only through WriteTo.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)name = "icon-tray-info";

			XmlElement node;
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			} else {
				node = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(node, "id", TypeConvert.ToString(_id));

			DomHelper.AddAttribute(node, "uri", TypeConvert.ToString(_uri));

			DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(_seqNo));

			DomHelper.AddAttribute(node, "target-url", TypeConvert.ToString(_targetUrl));

			DomHelper.AddAttribute(node, "text", TypeConvert.ToString(_text));

			DomHelper.AddAttribute(node, "last-time", TypeConvert.ToString(_lastTime));

			DomHelper.AddAttribute(node, "item-kind", TypeConvert.ToString(_itemKind));

			DomHelper.AddAttribute(node, "title", TypeConvert.ToString(_title));

			return node;
		}

		/// <summary>
		/// Expects the reader on this element's start tag and returns with it on this element's end
		/// tag. For an empty element it stays on the start tag or its last attribute, so the caller
		/// must Read to move on.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			// Captured before the attribute loop, because once the reader sits on an attribute,
			// IsEmptyElement is false and Name is the attribute's name.
			bool isEmptyElement = reader.IsEmptyElement;
			string localName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = localName;

			OnBeforeParse(context);

			while (reader.MoveToNextAttribute()) {
				switch (reader.Name) {
				case "id":
					_id = reader.Value;
					break;
				case "uri":
					_uri = reader.Value;
					break;
				case "seq-no":
					_seqNo = reader.Value;
					break;
				case "target-url":
					_targetUrl = reader.Value;
					break;
				case "text":
					_text = reader.Value;
					break;
				case "last-time":
					_lastTime = reader.Value;
					break;
				case "item-kind":
					_itemKind = reader.Value;
					break;
				case "title":
					_title = reader.Value;
					break;
				default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}

			if (isEmptyElement == true) {
				OnAfterParse(context);
				return;
			}

			// After OnReadChildNode the reader already sits on the node following the skipped
			// child. Reuse stops the loop from calling Read again and passing over that node, such
			// as an adjacent sibling element.
			bool reuse = false;
			while (reuse == true || reader.Read()) {
				reuse = false;
				// Child elements are consumed whole by the hook, so the first end tag seen here is
				// this element's own.
				if (reader.NodeType == XmlNodeType.EndElement) {
					break;
				}

				if (reader.NodeType != XmlNodeType.Element)continue;

				switch (reader.Name) {
				default:
					OnReadChildNode(reader, context);
					reuse = true;
					break;
				}
			}

			OnAfterParse(context);
		}

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1)name = "icon-tray-info";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(_id));

			XmlWriterHelper.AddAttribute(writer, "uri", TypeConvert.ToString(_uri));

			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo));

			XmlWriterHelper.AddAttribute(writer, "target-url", TypeConvert.ToString(_targetUrl));

			XmlWriterHelper.AddAttribute(writer, "text", TypeConvert.ToString(_text));

			XmlWriterHelper.AddAttribute(writer, "last-time", TypeConvert.ToString(_lastTime));

			XmlWriterHelper.AddAttribute(writer, "item-kind", TypeConvert.ToString(_itemKind));

			XmlWriterHelper.AddAttribute(writer, "title", TypeConvert.ToString(_title));

			OnAppendAttributes(writer);

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes with no indentation and no XML declaration under the default element name. Close
		/// is needed to flush the writer into the StringBuilder before it is read.
		/// </summary>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder textBuilder = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(textBuilder, settings);

			WriteTo(writer, null);

			writer.Close();
			return textBuilder.ToString();
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// The context table is new for each FromXmlNode or ReadFrom call and holds the element
		/// name under "_NodeName"; hooks of one parse can keep state in it for OnAfterParse.
		/// </summary>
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
		/// Skip moves past the whole child onto the node after its end tag, which ReadFrom's reuse
		/// flag relies on; an override must leave the reader there too.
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
		#endregion
	}
	#endregion
}
