/*
 * Holds the ten string attributes of a tab element, such as id, text, target-url and the three
 * image names, and converts them from and to XML through a DOM node or a streaming reader and
 * writer. Values are kept as raw strings, including the two if-force flags, with no parsing or
 * validation. The element has no known children: every child node goes to OnReadChildNode, which
 * by default ignores DOM children and skips reader children. Subclasses extend parsing through the
 * protected hooks and the shared Hashtable context. Tab is the concrete type that ResultBase
 * creates for its tab child.
 */
using System;
using System.Xml;
using System.Collections;
using System.Text;
using System.IO;

using Kumaraji.Xml.Stxd;

namespace VelleRa.GaldeVel.Tab
{
	[Serializable]
	public abstract class TabBase : IXmlNode
	{
		/// <summary>
		/// Document and parent are only stored here; the parameterless constructor leaves both
		/// null, unlike ResultBase, which becomes its own document.
		/// </summary>
		private IXmlDocument		_document;
		private IXmlNode			_parent;

		/// <summary>
		/// Each field mirrors one attribute, for example _targetUrl to target-url and _orImage to
		/// or-image. This mapping is spelled out in both parse methods and both write methods,
		/// which must be kept in step.
		/// </summary>
		private string	_id;
		private string	_text;
		private string	_tip;
		private string	_targetUrl;
		private string	_backupUrl;
		private string	_orImage;
		private string	_moImage;
		private string	_selectedImage;
		private string	_ifForceSeq;
		private string	_ifForceDisplay;

		/// <summary>
		/// 所属文档（根元素）
		/// </summary>
		public virtual IXmlDocument	Document
		{
			get { return _document; }
			set { _document = value; }
		}

		/// <summary>
		/// 父元素，如果本身为 根元素，返回 null
		/// </summary>
		public virtual IXmlNode		Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		public string	Id
		{
			set { _id = value; }
			get { return _id; }
		}

		public string	Text
		{
			set { _text = value; }
			get { return _text; }
		}

		public string	Tip
		{
			set { _tip = value; }
			get { return _tip; }
		}

		public string	TargetUrl
		{
			set { _targetUrl = value; }
			get { return _targetUrl; }
		}

		public string	BackupUrl
		{
			set { _backupUrl = value; }
			get { return _backupUrl; }
		}

		public string	OrImage
		{
			set { _orImage = value; }
			get { return _orImage; }
		}

		public string	MoImage
		{
			set { _moImage = value; }
			get { return _moImage; }
		}

		public string	SelectedImage
		{
			set { _selectedImage = value; }
			get { return _selectedImage; }
		}

		/// <summary>
		/// 切换tab是否强制链接到默认
		/// </summary>
		public string	IfForceSeq
		{
			set { _ifForceSeq = value; }
			get { return _ifForceSeq; }
		}

		/// <summary>
		/// 切换tab至子tab时,是否强制选择子tab
		/// </summary>
		public string	IfForceDisplay
		{
			set { _ifForceDisplay = value; }
			get { return _ifForceDisplay; }
		}

		public TabBase()
		{

		}

		public TabBase(IXmlDocument document)
		{
			_document = document;
		}

		public TabBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
					case "id": _id = attr.Value; break;
					case "text": _text = attr.Value; break;
					case "tip": _tip = attr.Value; break;
					case "target-url": _targetUrl = attr.Value; break;
					case "backup-url": _backupUrl = attr.Value; break;
					case "or-image": _orImage = attr.Value; break;
					case "mo-image": _moImage = attr.Value; break;
					case "selected-image": _selectedImage = attr.Value; break;
					case "if-force-seq": _ifForceSeq = attr.Value; break;
					case "if-force-display": _ifForceDisplay = attr.Value; break;
					// Names are matched case-sensitively, so an attribute spelled Text or
					// TARGET-URL falls through to OnReadAttribute.
					default: OnReadAttribute(attr.Name, attr.Value, context); break;
				}
			}

			foreach (XmlNode child in node.ChildNodes)
			{
				// The switch has only a default branch, so each child node of any type is handed
				// to OnReadChildNode.
				switch (child.Name)
				{
					default: OnReadChildNode(child, context); break;
				}
			}

			OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "tab"; ResultBase passes "tab" explicitly.
			if (name == null || name.Length < 1) name = "tab";

			XmlElement node;

			// With no document, a new one is created with this element as its root; otherwise the
			// element is returned detached for the caller to append.
			if (doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}
			
			// Attributes are added in the same fixed order that WriteTo uses.
			DomHelper.AddAttribute(node, "id", TypeConvert.ToString(_id), null);
			DomHelper.AddAttribute(node, "text", TypeConvert.ToString(_text), null);
			DomHelper.AddAttribute(node, "tip", TypeConvert.ToString(_tip), null);
			DomHelper.AddAttribute(node, "target-url", TypeConvert.ToString(_targetUrl), null);
			DomHelper.AddAttribute(node, "backup-url", TypeConvert.ToString(_backupUrl), null);
			DomHelper.AddAttribute(node, "or-image", TypeConvert.ToString(_orImage), null);
			DomHelper.AddAttribute(node, "mo-image", TypeConvert.ToString(_moImage), null);
			DomHelper.AddAttribute(node, "selected-image", TypeConvert.ToString(_selectedImage), null);
			DomHelper.AddAttribute(node, "if-force-seq", TypeConvert.ToString(_ifForceSeq), null);
			DomHelper.AddAttribute(node, "if-force-display", TypeConvert.ToString(_ifForceDisplay), null);

			// No children are added and no hooks are called, so OnAppendAttributes and
			// OnAppendChildNodes affect only WriteTo output.
			return node;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			// Both values are read before MoveToNextAttribute moves the reader onto an attribute.
			bool curNodeIsEmpty = reader.IsEmptyElement;
			string curNodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = curNodeName;

			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					case "id": _id = reader.Value; break;
					case "text": _text = reader.Value; break;
					case "tip": _tip = reader.Value; break;
					case "target-url": _targetUrl = reader.Value; break;
					case "backup-url": _backupUrl = reader.Value; break;
					case "or-image": _orImage = reader.Value; break;
					case "mo-image": _moImage = reader.Value; break;
					case "selected-image": _selectedImage = reader.Value; break;
					case "if-force-seq": _ifForceSeq = reader.Value; break;
					case "if-force-display": _ifForceDisplay = reader.Value; break;
					default: OnReadAttribute(reader.Name, reader.Value, context); break;
				}
			}

			// For an empty tab element the method returns with the reader still on the element or
			// its last attribute, and the caller's next Read moves past it.
			if (curNodeIsEmpty) { OnAfterParse(context); return; }

			bool hasMoved = false;

			// Trace for a tab holding empty a and b elements: Read lands on a, Skip moves to b and
			// sets hasMoved, the next pass handles b without a Read, Skip then moves to the tab's
			// end tag, and the loop breaks.
			while (hasMoved || reader.Read())
			{
				hasMoved = false;

				// The reader is left on this element's end tag, and ResultBase.ReadFrom relies on
				// that and reads past it.
				if (reader.NodeType == XmlNodeType.EndElement) break; // exit while

				// Text, whitespace and comments inside the tab are passed over; only elements
				// reach the hook.
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						default: OnReadChildNode(reader, context); hasMoved = true; break;
					}
				}
			}

			OnAfterParse(context);
		}

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1) name = "tab";
			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(_id), null);
			XmlWriterHelper.AddAttribute(writer, "text", TypeConvert.ToString(_text), null);
			XmlWriterHelper.AddAttribute(writer, "tip", TypeConvert.ToString(_tip), null);
			XmlWriterHelper.AddAttribute(writer, "target-url", TypeConvert.ToString(_targetUrl), null);
			XmlWriterHelper.AddAttribute(writer, "backup-url", TypeConvert.ToString(_backupUrl), null);
			XmlWriterHelper.AddAttribute(writer, "or-image", TypeConvert.ToString(_orImage), null);
			XmlWriterHelper.AddAttribute(writer, "mo-image", TypeConvert.ToString(_moImage), null);
			XmlWriterHelper.AddAttribute(writer, "selected-image", TypeConvert.ToString(_selectedImage), null);
			XmlWriterHelper.AddAttribute(writer, "if-force-seq", TypeConvert.ToString(_ifForceSeq), null);
			XmlWriterHelper.AddAttribute(writer, "if-force-display", TypeConvert.ToString(_ifForceDisplay), null);

			// OnAppendAttributes must run before OnAppendChildNodes, because XmlWriter cannot add
			// attributes once element content has started.
			OnAppendAttributes(writer);

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}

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
		/// Skip consumes the child and stops on the following node, as hasMoved expects; overrides
		/// must also end on the node after the child.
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
	}

	/// <summary>
	/// Concrete tab type with no members beyond TabBase; ResultBase creates it with its own
	/// document and itself as parent.
	/// </summary>
	[Serializable]
	public class Tab : TabBase
	{
		public Tab()
		{
		}

		public Tab(IXmlDocument document) : base(document)
		{
		}

		public Tab(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
