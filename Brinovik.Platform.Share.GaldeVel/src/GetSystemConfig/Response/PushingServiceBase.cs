/*
 * Maps an element with a version attribute and up to three optional single children
 * (info-pushing-service, func-pushing-service and simple-info-pushing-service) to and from an
 * object, via a DOM node or a streaming reader and writer. Each recognized child is parsed into a
 * new object of the matching type, created with this object's document and this object as parent,
 * and stored in its own property. Writing emits version, then each non-null child in that fixed
 * order, so a missing child produces no element. Unrecognized attributes and children go to the
 * protected On* hooks.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Security.Cryptography;

using Kumaraji.Xml.Stxd;

using Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response  {
	#region PushingServiceBase
	[Serializable]
	public abstract class PushingServiceBase: IXmlNode {
		#region Constructor
		public PushingServiceBase() : base()
		{
		}

		public PushingServiceBase(IXmlDocument document) : base()
		{
			_document = document;
		}

		public PushingServiceBase(IXmlDocument document, IXmlNode parent) : base()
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

		/// <summary>
		/// The three child objects start null and are set only by parsing or by callers; a null one
		/// is left out when writing.
		/// </summary>
		private InfoPushingService _infoPushingService;
		public InfoPushingService InfoPushingService {
			get { return _infoPushingService; }
			set { _infoPushingService = value; }
		}

		private FuncPushingService _funcPushingService;
		public FuncPushingService FuncPushingService {
			get { return _funcPushingService; }
			set { _funcPushingService = value; }
		}

		private SimpleInfoPushingService _simpleInfoPushingService;
		public SimpleInfoPushingService SimpleInfoPushingService {
			get { return _simpleInfoPushingService; }
			set { _simpleInfoPushingService = value; }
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
				// A repeated child name replaces the previous object, so two info-pushing-service
				// elements leave only the second one's values. The object is always new, never
				// filled in place.
				case "info-pushing-service":
					_infoPushingService = new InfoPushingService(_document, this);
					_infoPushingService.FromXmlNode(item);
					break;
				case "func-pushing-service":
					_funcPushingService = new FuncPushingService(_document, this);
					_funcPushingService.FromXmlNode(item);
					break;
				case "simple-info-pushing-service":
					_simpleInfoPushingService = new SimpleInfoPushingService(_document, this);
					_simpleInfoPushingService.FromXmlNode(item);
					break;
				default:
					OnReadChildNode(item, context);
					break;
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// Children are created in the same doc as this element so they can be appended. With a
		/// null doc the new document's root is returned; otherwise the caller must attach it.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)name = "pushing-service";

			XmlElement node;
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			} else {
				node = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version));

			if (_infoPushingService != null)
				node.AppendChild(_infoPushingService.ToXmlNode(doc, "info-pushing-service"));

			if (_funcPushingService != null)
				node.AppendChild(_funcPushingService.ToXmlNode(doc, "func-pushing-service"));

			if (_simpleInfoPushingService != null)
				node.AppendChild(_simpleInfoPushingService.ToXmlNode(doc, "simple-info-pushing-service"));

			return node;
		}

		/// <summary>
		/// Reads from the reader's current start tag to this element's end tag, where it leaves the
		/// reader; an empty element returns right after the attributes.
		/// </summary>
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

			bool reuse = false;
			// Recognized children end on their own end tag, so reuse stays false and Read moves
			// past it. Only the skipping hook already stands on the next node, and it sets reuse
			// so that node is not lost.
			while (reuse == true || reader.Read()) {
				reuse = false;
				if (reader.NodeType == XmlNodeType.EndElement) {
					break;
				}

				if (reader.NodeType != XmlNodeType.Element)continue;

				switch (reader.Name) {
				case "info-pushing-service":
					_infoPushingService = new InfoPushingService(_document, this);
					_infoPushingService.ReadFrom(reader);
					break;
				case "func-pushing-service":
					_funcPushingService = new FuncPushingService(_document, this);
					_funcPushingService.ReadFrom(reader);
					break;
				case "simple-info-pushing-service":
					_simpleInfoPushingService = new SimpleInfoPushingService(_document, this);
					_simpleInfoPushingService.ReadFrom(reader);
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

			if (name == null || name.Length < 1)name = "pushing-service";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version));

			// Custom attributes go before the three child elements, as the writer requires; custom
			// child elements from OnAppendChildNodes follow them.
			OnAppendAttributes(writer);

			if (_infoPushingService != null)
				_infoPushingService.WriteTo(writer, "info-pushing-service");

			if (_funcPushingService != null)
				_funcPushingService.WriteTo(writer, "func-pushing-service");

			if (_simpleInfoPushingService != null)
				_simpleInfoPushingService.WriteTo(writer, "simple-info-pushing-service");

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Serializes this element and all non-null children into one unindented string without an
		/// XML declaration; Close flushes the writer so the builder holds the full text.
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

		/// <summary>
		/// The DOM overload receives text and comment nodes too, since FromXmlNode does not filter
		/// by node type.
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// Skip consumes the unknown element with all its descendants. For example, an unknown
		/// &lt;extra&gt;&lt;a/&gt;&lt;/extra&gt; is passed over in one call, leaving the reader on
		/// whatever follows it.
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
