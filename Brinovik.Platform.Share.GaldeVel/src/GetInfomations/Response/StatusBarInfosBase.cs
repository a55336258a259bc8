/*
 * Maps an element carrying a version attribute and a list of status-bar-info children to and from
 * an object, through a DOM node or a streaming reader and writer. Each child is parsed by a
 * StatusBarInfo created with this object as parent and appended to the collection in document
 * order. Writing emits the children back in collection order under the fixed name status-bar-info.
 * Other attributes and child elements go to the protected On* hooks, which ignore them by default,
 * with the reader path skipping unknown children.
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
	#region StatusBarInfosBase
	[Serializable]
	public abstract class StatusBarInfosBase: IXmlNode {
		#region Constructor
		public StatusBarInfosBase() : base()
		{
		}

		public StatusBarInfosBase(IXmlDocument document) : base()
		{
			_document = document;
		}

		public StatusBarInfosBase(IXmlDocument document, IXmlNode parent) : base()
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Public Properties
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _version = null;
		/// <summary>
		/// Created once per object and exposed read-only, so callers add or remove items in place.
		/// Parsing appends without clearing, so parsing twice into one object keeps the first run's
		/// items too.
		/// </summary>
		private StatusBarInfoCollection _statusBarInfos = new StatusBarInfoCollection();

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

		public StatusBarInfoCollection StatusBarInfos {
			get { return _statusBarInfos; }
		}

		#endregion

		#region Public Methods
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

			foreach (XmlNode item in node.ChildNodes) {
				switch (item.Name) {
				// Each status-bar-info child adds one item, so three such children yield three
				// entries in their XML order. Each item gets this object as parent and the
				// document given at construction.
				case "status-bar-info":
					StatusBarInfo statusBarInfoItem = new StatusBarInfo(_document, this);
					statusBarInfoItem.FromXmlNode(item);
					_statusBarInfos.Add(statusBarInfoItem);
					break;
				default:
					OnReadChildNode(item, context);
					break;
				}
			}

			OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)name = "status-bar-infos";

			XmlElement node;
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			} else {
				node = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version));

			// Children are built with the same doc as this element, since AppendChild needs nodes
			// from one document; with a null doc argument this is the newly created one.
			foreach (StatusBarInfo item in _statusBarInfos)
				node.AppendChild(item.ToXmlNode(doc, "status-bar-info"));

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

			if (isEmptyElement == true) {
				OnAfterParse(context);
				return;
			}

			// Reuse is set only after the skipping hook, which already leaves the reader on the
			// next node. After StatusBarInfo.ReadFrom the reader is still on that child's own tag,
			// so Read must advance past it.
			bool reuse = false;
			while (reuse == true || reader.Read()) {
				reuse = false;
				if (reader.NodeType == XmlNodeType.EndElement) {
					break;
				}

				if (reader.NodeType != XmlNodeType.Element)continue;

				switch (reader.Name) {
				case "status-bar-info":
					StatusBarInfo statusBarInfoItem = new StatusBarInfo(_document, this);
					statusBarInfoItem.ReadFrom(reader);
					_statusBarInfos.Add(statusBarInfoItem);
					break;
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

			if (name == null || name.Length < 1)name = "status-bar-infos";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version));

			// Hook attributes must be written before the first status-bar-info element, because an
			// XmlWriter cannot add attributes once child content has started.
			OnAppendAttributes(writer);

			foreach(StatusBarInfo item in _statusBarInfos)
				item.WriteTo(writer, "status-bar-info");
			
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Renders the whole subtree as one unindented string without a declaration; Close flushes
		/// the writer into the builder before it is read.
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
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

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
