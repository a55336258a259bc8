/*
 * Maps a result XML element, with a code attribute and at most one tab child, onto an object and
 * back. It can do this through a DOM node (FromXmlNode and ToXmlNode) or through a streaming
 * reader and writer (ReadFrom and WriteTo). The Load overloads and LoadXml wrap their input in an
 * XmlTextReader, move it to the root element and hand it to ReadFrom, while ToString goes through
 * WriteTo. Each parse creates a Hashtable context seeded with the element name under "_NodeName"
 * and passes it to every protected hook of that parse, so subclasses can take extra attributes and
 * children and carry state between hooks.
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
	public abstract class ResultBase : IXmlDocument, IXmlNode
	{
		/// <summary>
		/// Document this node belongs to; it is handed on to the Tab created while parsing, so the
		/// whole tree shares one document.
		/// </summary>
		private IXmlDocument		_document;
		private IXmlNode			_parent;

		private string	_code;
		private Tab	_tab;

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

		/// <summary>
		/// 数据结果总标识
		/// </summary>
		public string	Code
		{
			set { _code = value; }
			get { return _code; }
		}

		/// <summary>
		/// 对应于 &lt;tab&gt; 子元素
		/// </summary>
		public Tab	Tab
		{
			set { _tab = value; }
			get { return _tab; }
		}

		/// <summary>
		/// Used when the result is the root: it acts as its own document and has no parent.
		/// </summary>
		public ResultBase()
		{
			_document = this;
		}

		public ResultBase(IXmlDocument document)
		{
			_document = document;
		}

		public ResultBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			// Runs before any attribute is read, so a subclass can prepare values in the context
			// first.
			OnBeforeParse(context);

			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
					// Only "code" is handled here; every other attribute, including namespace
					// declarations, goes to OnReadAttribute.
					case "code": _code = attr.Value; break;
					default: OnReadAttribute(attr.Name, attr.Value, context); break;
				}
			}

			foreach (XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{
					// A later tab element replaces an earlier one, so only the last tab is kept;
					// the new Tab shares this document and takes this result as parent.
					case "tab":
						_tab = new Tab(_document, this);
						_tab.FromXmlNode(child);
						break;
					// ChildNodes includes text and comment nodes as well as elements, so they
					// reach this hook too; the base hook ignores them.
					default: OnReadChildNode(child, context); break;
				}
			}

			OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1) name = "result";

			XmlElement node;

			// With no document given, a new one is created and the element becomes its root;
			// otherwise the element is created detached and the caller must attach it, as
			// ToXmlDocument does.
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
			
			DomHelper.AddAttribute(node, "code", TypeConvert.ToString(_code), null);

			if (_tab != null)
				node.AppendChild(_tab.ToXmlNode(doc, "tab"));

			// Unlike WriteTo, this DOM path calls neither OnAppendAttributes nor
			// OnAppendChildNodes, so subclass additions appear only in WriteTo output.
			return node;
		}

		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// Passing doc makes ToXmlNode return a detached element, which becomes the document's
			// root here.
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			// IsEmptyElement and Name must be read while the reader is still on the element; after
			// MoveToNextAttribute they describe an attribute instead.
			bool curNodeIsEmpty = reader.IsEmptyElement;
			string curNodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = curNodeName;

			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					case "code": _code = reader.Value; break;
					default: OnReadAttribute(reader.Name, reader.Value, context); break;
				}
			}

			// An empty result element has no content or end tag to read, so parsing ends after the
			// attributes.
			if (curNodeIsEmpty) { OnAfterParse(context); return; }

			// Set when a hook such as the default Skip has already advanced the reader to the next
			// node, so the loop must not call Read and lose that node. For example, with an empty
			// x element followed by an empty tab element, skipping x lands on tab, which is then
			// handled without a Read.
			bool hasMoved = false;

			while (hasMoved || reader.Read())
			{
				hasMoved = false;

				// Child elements are consumed whole by Tab.ReadFrom or OnReadChildNode, so the end
				// element met here is this element's own closing tag.
				if (reader.NodeType == XmlNodeType.EndElement) break; // exit while

				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "tab":
							_tab = new Tab(_document, this);
							// Tab.ReadFrom stops on the tab's end tag, or inside the element if it
							// is empty, so the Read in the loop condition moves past it.
							_tab.ReadFrom(reader);
							break;
						// Overrides of this hook must leave the reader on the node after the
						// child, as Skip does, because hasMoved suppresses the next Read.
						default: OnReadChildNode(reader, context); hasMoved = true; break;
					}
				}
			}

			OnAfterParse(context);
		}

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1) name = "result";
			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code), null);

			// Subclass attributes must be written here, before the first child element is started.
			OnAppendAttributes(writer);

			if (_tab != null)
				_tab.WriteTo(writer, "tab");

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public virtual void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// A null XmlResolver stops external DTDs and entities from being fetched.
			reader.XmlResolver = null;
			// Skips the declaration, comments and whitespace to reach the root element, whose
			// attributes ReadFrom reads first.
			reader.MoveToContent();
			ReadFrom(reader);
		}

		public virtual void Load(string fileName)
		{
			// Opens the file read-only, with shared read access and a 1 MiB buffer; the finally
			// block closes the reader even when parsing throws.
			XmlTextReader reader = new XmlTextReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576));
			try
			{
				reader.XmlResolver = null;
				reader.MoveToContent();
				ReadFrom(reader);
			}
			finally
			{
				reader.Close();
			}
		}

		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		public virtual void LoadXml(string xml)
		{
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		public override string ToString()
		{
			// The output has no XML declaration and no indentation, and the element name defaults
			// to "result"; closing the writer flushes it into the StringBuilder before it is read.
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
		/// Skip moves past the whole child element and its content to the following node, which is
		/// the position the hasMoved flag in ReadFrom expects.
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

}
