/*
 * Maps a result element, carrying a code attribute and an optional functions child, to and from
 * XML through a DOM path (FromXmlNode, ToXmlNode) and a streaming path (ReadFrom, WriteTo). Load
 * and LoadXml position an XmlTextReader on the root element and delegate to ReadFrom. A single
 * Hashtable per parse, keyed with "_NodeName", is handed to every protected hook so subclasses can
 * build up state between OnBeforeParse and OnAfterParse. The functions child is built with this
 * result as its parent and with the same root document.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Response
{
	[Serializable()]
	public abstract class ResultBase : IXmlDocument, IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private String _code = null;
		private Functions _functions;

		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

        public virtual IXmlNode Parent
        {
			get { return _parent; }
			set { _parent = value; }
		}

		public String Code
        {
			get { return _code; }
			set { _code = value; }
		}

		public Functions Functions
        {
			get { return _functions; }
			set { _functions = value; }
		}

		public ResultBase()
        {
			// With no document given, the result is its own root document.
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
			Hashtable ht = new Hashtable();
			ht["_NodeName"] = node.Name;

			OnBeforeParse(ht);
			foreach (XmlAttribute attr in node.Attributes)
            {
				switch (attr.Name)
                {
					// Only "code" is stored; every other attribute goes to OnReadAttribute with
					// the parse context.
					case "code": _code = attr.Value; break;
					default: OnReadAttribute(attr.Name, attr.Value, ht); break;
				}
			}
			foreach (XmlNode xn in node.ChildNodes)
            {
				switch (xn.Name)
                {
					// A later functions element replaces the one before, and text or whitespace
					// nodes fall through to OnReadChildNode.
					case "functions": _functions = new Functions(_document, this); _functions.FromXmlNode(xn); break;
					default: OnReadChildNode(xn, ht); break;
				}
			}
			OnAfterParse(ht);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
			if (name == null || name.Length < 1) name = "result";
            XmlElement node;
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

			// Only WriteTo calls OnAppendAttributes and OnAppendChildNodes, so anything a subclass
			// writes there is missing from this DOM output.
			DomHelper.AddAttribute(node, "code", TypeConvert.ToString(_code));
			if (_functions != null) node.AppendChild(_functions.ToXmlNode(doc, "functions"));
			return node;
		}

		public virtual XmlDocument ToXmlDocument()
        {
			XmlDocument doc = new XmlDocument();
			// ToXmlNode is given a document here, so the element comes back detached and is
			// appended as the root.
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}

		public virtual void ReadFrom(XmlReader reader)
        {
			if (reader == null) throw new ArgumentNullException("reader");
			// Read before MoveToNextAttribute moves the reader off the element.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable ht = new Hashtable();
			ht["_NodeName"] = nodeName;
			OnBeforeParse(ht);

			while (reader.MoveToNextAttribute())
            {
				switch (reader.Name)
                {
					case "code": _code = reader.Value; break;
					default:  OnReadAttribute(reader.Name, reader.Value, ht); break;
				}
			}
			// A self-closing <result code="0"/> ends here with Code set to "0" and no further Read
			// call.
			if (isEmpty)
            {
				OnAfterParse(ht);
				return;
			}

			bool reading = false;
			// The reading flag prevents a second Read after OnReadChildNode, whose default Skip
			// has already advanced to the following node.
			while (reading || reader.Read())
            {
				reading = false;

				if (reader.NodeType == XmlNodeType.EndElement)
                {
					break;
				}
				if (reader.NodeType != XmlNodeType.Element) continue;
				switch (reader.Name)
                {
					// Read is called after Functions.ReadFrom returns, so that call must leave the
					// reader on the last node of the functions element.
					case "functions": _functions = new Functions(_document, this); _functions.ReadFrom(reader); break;
					default: OnReadChildNode(reader, ht); reading = true; break;
				}
			}
			OnAfterParse(ht);
		}

		public virtual void WriteTo(XmlWriter writer, string name)
        {
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "result";
			writer.WriteStartElement(name);

			// Attributes go out before any child because a writer cannot add attributes once
			// content has started, so a subclass may write only attributes in OnAppendAttributes.
			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code));
			OnAppendAttributes(writer);
			if (_functions != null) _functions.WriteTo(writer, "functions");
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public virtual void Load(Stream stream)
        {
			XmlTextReader wxr = new XmlTextReader(stream);
			// A null XmlResolver stops external entities and DTDs from being resolved.
			wxr.XmlResolver = null;
			wxr.MoveToContent();
			ReadFrom(wxr);
		}

		public virtual void Load(string fileName)
        {
			// The file is opened read-only, shared for reading, with a 1 MB buffer and is closed
			// after parsing; the other overloads do not dispose what they are given.
			using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576))
			{
				XmlTextReader wxr = new XmlTextReader(fs);
				wxr.XmlResolver = null;
				wxr.MoveToContent();
				ReadFrom(wxr);
			}
		}

		public virtual void Load(TextReader txtReader)
        {
			XmlTextReader wxr = new XmlTextReader(txtReader);
			wxr.XmlResolver = null;
			wxr.MoveToContent();
			ReadFrom(wxr);
		}

		public virtual void LoadXml(string xml)
        {
			XmlTextReader wxr = new XmlTextReader(new StringReader(xml));
			wxr.XmlResolver = null;
			wxr.MoveToContent();
			ReadFrom(wxr);
		}

		public override string ToString()
        {
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Close flushes the writer into sb before it is read, and the null name falls back to
			// "result".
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
		/// An override must consume the whole child element, as ReadFrom resumes from wherever this
		/// leaves the reader without calling Read.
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
