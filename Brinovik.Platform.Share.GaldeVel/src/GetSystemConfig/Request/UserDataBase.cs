/*
 * Maps an element whose only known content is a version attribute to and from an object, using
 * either a DOM node or a streaming reader and writer. Parsing stores version and routes every
 * other attribute and every child to the protected On* hooks. Those hooks keep nothing by default,
 * so such content is dropped unless a subclass overrides them. Writing emits version under the
 * given name, or "user-data" by default, then whatever the append hooks add.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Security.Cryptography;

using Kumaraji.Xml.Stxd;

using Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request  {
	#region UserDataBase
	[Serializable]
	public abstract class UserDataBase: IXmlNode {
		#region Constructor
		public UserDataBase() : base()
		{
		}

		public UserDataBase(IXmlDocument document) : base()
		{
			_document = document;
		}

		public UserDataBase(IXmlDocument document, IXmlNode parent) : base()
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Public Properties
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _version = null;

		public virtual IXmlDocument Document {
			get { return _document; }
			set { _document = value; }
		}

		public virtual IXmlNode Parent {
			get { return _parent; }
			set { _parent = value; }
		}

		public string Version {
			get { return _version; }
			set { _version = value; }
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// A version absent from the node leaves the earlier value in place instead of resetting it
		/// to null.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			foreach (XmlAttribute attr in node.Attributes) {
				switch (attr.Name) {
				case "version":
					_version = attr.Value;
					break;
				default:
					OnReadAttribute(attr.Name, attr.Value, context);
					break;
				}
			}

			// The switch has only a default branch, so all child nodes, text and comments
			// included, go to OnReadChildNode.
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
		/// An empty or null name falls back to "user-data". A supplied doc receives the new element
		/// unattached, while a null doc gets a new document with the element as root.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)name = "user-data";

			XmlElement node;
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			} else {
				node = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version));

			return node;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			bool isEmptyElement = reader.IsEmptyElement;
			string localName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = localName;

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

			// An empty element has no end tag to read toward, so parsing finishes here with the
			// reader still on the start tag or its last attribute.
			if (isEmptyElement == true) {
				OnAfterParse(context);
				return;
			}

			// Every child element goes through the skipping hook, which lands on the following
			// node, so reuse makes the next pass examine that node instead of reading past it. The
			// loop ends on this element's own end tag.
			bool reuse = false;
			while (reuse == true || reader.Read()) {
				reuse = false;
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

			if (name == null || name.Length < 1)name = "user-data";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version));

			// The attribute hook runs before the child hook because an XmlWriter cannot add
			// attributes after element content.
			OnAppendAttributes(writer);

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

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
		/// An override that consumes the child some other way must still finish on the node after
		/// it, since ReadFrom does not call Read again after this hook.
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
