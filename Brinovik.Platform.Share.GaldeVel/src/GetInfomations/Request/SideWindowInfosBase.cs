/*
 * Binds a side-window-infos XML element to an object holding one version attribute. It reads from
 * a DOM node or a forward-only XmlReader, and writes to a DOM element or an XmlWriter. Each parse
 * builds a context table holding the element name and passes it through OnBeforeParse,
 * OnReadAttribute, OnReadChildNode and OnAfterParse in that order, so derived classes can handle
 * attributes and children this class does not know. WriteTo calls OnAppendAttributes before
 * OnAppendChildNodes.
 */
using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Request {
	[Serializable]
	public abstract class SideWindowInfosBase : IXmlNode {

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

		#endregion


		#region Members

		private IXmlDocument _document = null;

		private IXmlNode _parent = null;

		private string _version = null;

		#endregion


		#region Constructors

		public SideWindowInfosBase() {
		}

		public SideWindowInfosBase(IXmlDocument document) {
			_document = document;
		}

		public SideWindowInfosBase(IXmlDocument document, IXmlNode parent) {
			_document = document;
			_parent = parent;
		}

		#endregion


		#region Methods

		public virtual void FromXmlNode(XmlNode node) {
			if (node == null)
				throw new ArgumentNullException("node");

			// The table lives for one parse only; its _NodeName entry lets the hooks see which
			// element name they are handling.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			// Only version is stored here; every other attribute is passed to OnReadAttribute.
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

			// No child names are known at this level, so every child node, text and whitespace
			// nodes included, reaches OnReadChildNode.
			foreach (XmlNode childNode in node.ChildNodes) {
				switch (childNode.Name) {

				default:
					OnReadChildNode(childNode, context);
					break;
				}
			}

			OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
			if (name == null || name.Length < 1)
				name = "side-window-infos";

			XmlElement node;
			// With no document, a new one is made and the element becomes its root; with a given
			// document the element is created but not attached, so the caller must append the
			// returned node.
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else {
				node = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version));

			return node;
		}

		public virtual void ReadFrom(XmlReader reader) {
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Captured before moving onto the attributes, because on an attribute node Name gives
			// the attribute's name and IsEmptyElement is false.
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

			// A self-closing element has no content or end tag, so reading further would step into
			// whatever follows it.
			if (isEmptyElement) {
				OnAfterParse(context);
				return;
			}

			// skipRead records that a hook already moved the reader onto the next node, so Read
			// must not be called again or that node would be passed over. For <a><x/><y/></a>,
			// Skip on x lands on y, and the loop handles y without another Read.
			bool skipRead = false;
			while (skipRead || reader.Read()) {
				skipRead = false;
				// Children are consumed whole, so the first end tag met is this element's own; the
				// reader is left on it.
				if (reader.NodeType == XmlNodeType.EndElement) {
					break;
				}

				if (reader.NodeType != XmlNodeType.Element) {
					continue;
				}

				switch (reader.Name) {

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
				name = "side-window-infos";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version));

			// XmlWriter needs attributes right after the start tag and before any child content,
			// so the attribute hook runs before the child hook.
			OnAppendAttributes(writer);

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
		/// Overrides must move the reader past the whole child, as Skip does; leaving it in place
		/// makes the loop in ReadFrom meet the same element again.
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
