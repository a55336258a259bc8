/*
 * Binds a simple-informations XML element to an object with a version attribute and a list of
 * simple-information children, each child parsed and written by its own SimpleInformation object.
 * Parsing from a DOM node or an XmlReader fills the list and hands unknown attributes and children
 * to overridable hooks, together with a per-parse context table holding the element name.
 * ToXmlNode and WriteTo emit version first, then one element per list item in list order.
 */
using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response {
	[Serializable]
	public abstract class SimpleInformationsBase : IXmlNode {

		#region Properties

		public virtual IXmlDocument Document {
			get { return _document; }
			set { _document = value; }
		}

		public virtual IXmlNode Parent {
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// Stxd:Attribute
		/// </summary>
		public string Version {
			get { return _version; }
			set { _version = value; }
		}

		/// <summary>
		/// Stxd:Multiple, Stxd:Node:simple-information
		/// </summary>
		public SimpleInformationCollection SimpleInformations {
			get { return _simpleInformations; }
		}

		#endregion


		#region Members

		private IXmlDocument _document = null;

		private IXmlNode _parent = null;

		private string _version = null;

		/// <summary>
		/// Created with the object and exposed read-only, so the list is never null. Parsing
		/// appends to it without clearing, so a second parse keeps the earlier items and adds the
		/// new ones after them.
		/// </summary>
		private SimpleInformationCollection _simpleInformations = new SimpleInformationCollection();

		#endregion


		#region Constructors

		public SimpleInformationsBase() {
		}

		public SimpleInformationsBase(IXmlDocument document) {
			_document = document;
		}

		public SimpleInformationsBase(IXmlDocument document, IXmlNode parent) {
			_document = document;
			_parent = parent;
		}

		#endregion


		#region Methods

		public virtual void FromXmlNode(XmlNode node) {
			if (node == null)
				throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			foreach (XmlAttribute xmlAttr in node.Attributes) {
				switch (xmlAttr.Name) {

				case "version":
					_version = xmlAttr.Value;
					break;

				default:
					OnReadAttribute(xmlAttr.Name, xmlAttr.Value, context);
					break;
				}
			}

			foreach (XmlNode childNode in node.ChildNodes) {
				switch (childNode.Name) {

				case "simple-information":
				{
					// Each item shares this object's document and records this object as its
					// parent.
					SimpleInformation item = new SimpleInformation(_document, this);
					item.FromXmlNode(childNode);
					_simpleInformations.Add(item);
				} break;

				default:
					OnReadChildNode(childNode, context);
					break;
				}
			}

			OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
			if (name == null || name.Length < 1)
				name = "simple-informations";

			XmlElement node;
			// With no document, a new one is made and this element becomes its root; with a given
			// document the element is returned unattached and the caller must append it.
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else {
				node = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version));
			// Each child element is created in the same doc, which is the new document when none
			// was passed in.
			foreach (SimpleInformation item in _simpleInformations)
				node.AppendChild(item.ToXmlNode(doc, "simple-information"));

			return node;
		}

		public virtual void ReadFrom(XmlReader reader) {
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Read before moving onto the attributes, because on an attribute node Name is the
			// attribute's name and IsEmptyElement is false.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;

			OnBeforeParse(context);

			while (reader.MoveToNextAttribute()) {
				switch (reader.Name) {

				case "version":
					_version = reader.Value;
					break;

				default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}

			// A self-closing element has no children or end tag, so the list is left as it was and
			// reading stops here.
			if (isEmptyElement) {
				OnAfterParse(context);
				return;
			}

			// skipRead is set when a hook has already positioned the reader on the next node;
			// calling Read then would pass over that node. For <s><z/><simple-information/></s>,
			// Skip on z lands on simple-information, which is handled without another Read.
			bool skipRead = false;
			while (skipRead || reader.Read()) {
				skipRead = false;
				// Every child is consumed whole, so the first end tag met belongs to this element;
				// the reader is left on it.
				if (reader.NodeType == XmlNodeType.EndElement) {
					break;
				}

				if (reader.NodeType != XmlNodeType.Element) {
					continue;
				}

				switch (reader.Name) {

				case "simple-information":
				{
					SimpleInformation item = new SimpleInformation(_document, this);
					// skipRead stays false here, so the next Read moves on from wherever
					// SimpleInformation.ReadFrom leaves the reader.
					item.ReadFrom(reader);
					_simpleInformations.Add(item);
				} break;

				default:
					OnReadChildNode(reader, context);
					skipRead = true;
					break;
				}

			}

			OnAfterParse(context);
		}

		public virtual void WriteTo(XmlWriter writer, string name) {
			if (writer == null)
				throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "simple-informations";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version));

			// Attributes must follow the start tag before any child is written, so the attribute
			// hook runs before the items.
			OnAppendAttributes(writer);

			foreach (SimpleInformation item in _simpleInformations)
				item.WriteTo(writer, "simple-information");

			// Children added by this hook come after all collection items.
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		public override string ToString() {
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			XmlWriter xw = XmlWriter.Create(builder, settings);
			WriteTo(xw, null);
			// Close flushes the writer into the builder before the builder is read.
			xw.Close();
			return builder.ToString();
		}

		protected virtual void OnBeforeParse(Hashtable context) {
			// should be implemented in derived class if you need.
		}

		protected virtual void OnReadAttribute(string name, string value, Hashtable context) {
			// should be implemented in derived class if you need.
		}

		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {
			// should be implemented in derived class if you need.
		}

		/// <summary>
		/// Overrides must move the reader past the whole child, as Skip does; otherwise the loop in
		/// ReadFrom meets the same element again.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) {
			// should be implemented in derived class if you need.
			reader.Skip();
		}

		protected virtual void OnAfterParse(Hashtable context) {
			// should be implemented in derived class if you need.
		}

		protected virtual void OnAppendAttributes(XmlWriter writer) {
			// should be implemented in derived class if you need.
		}

		protected virtual void OnAppendChildNodes(XmlWriter writer) {
			// should be implemented in derived class if you need.
		}

		#endregion

	}
}
