/*
 * Maps a request element with an optional user-account child to and from XML, either through an
 * XmlNode tree (FromXmlNode, ToXmlNode) or through a streaming XmlReader and XmlWriter (ReadFrom,
 * WriteTo). The Load and LoadXml overloads wrap their input in an XmlTextReader, move it to the
 * root element and hand off to ReadFrom. Each parse creates one Hashtable seeded with the element
 * name and passes it to every protected hook of that parse, so subclasses can keep state from
 * OnBeforeParse through OnAfterParse. Attributes, unknown children and extra output are all left
 * to those hooks.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.CheckAccount.Request
{
	[Serializable()]
	public abstract class RequestBase : IXmlDocument, IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private UserAccount _userAccount;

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

		public UserAccount UserAccount
        {
			get { return _userAccount; }
			set { _userAccount = value; }
		}

		public RequestBase()
        {
			// A request built without a document acts as the root document, and that document is
			// passed on to any UserAccount parsed below it.
			_document = this;
		}

		public RequestBase(IXmlDocument document)
		{
			_document = document;
		}

		public RequestBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		public virtual void FromXmlNode(XmlNode node)
        {
			if (node == null) throw new ArgumentNullException("node");
			Hashtable ht = new Hashtable();
			// Hooks can read the element name from the context under the key "_NodeName".
			ht["_NodeName"] = node.Name;

			OnBeforeParse(ht);
			// No attribute is known here, so every attribute goes to OnReadAttribute.
			foreach (XmlAttribute attr in node.Attributes)
            {
				switch (attr.Name)
                {
					default: OnReadAttribute(attr.Name, attr.Value, ht); break;
				}
			}
			// ChildNodes includes text, whitespace and comment nodes, and anything not named
			// user-account, those included, goes to OnReadChildNode; a repeated user-account
			// replaces the earlier one.
			foreach (XmlNode xn in node.ChildNodes)
            {
				switch (xn.Name)
                {
					case "user-account": _userAccount = new UserAccount(_document, this); _userAccount.FromXmlNode(xn); break;
					default: OnReadChildNode(xn, ht); break;
				}
			}
			OnAfterParse(ht);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
			if (name == null || name.Length < 1) name = "request";
            XmlElement node;
            // Without a document, a fresh one is made and the element becomes its root; with one,
            // the element is created but left unattached for the caller to append. This path never
            // calls OnAppendAttributes or OnAppendChildNodes, so their output appears only through
            // WriteTo.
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

			if (_userAccount != null) node.AppendChild(_userAccount.ToXmlNode(doc, "user-account"));
			return node;
		}

		public virtual XmlDocument ToXmlDocument()
        {
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}

		public virtual void ReadFrom(XmlReader reader)
        {
			if (reader == null) throw new ArgumentNullException("reader");
			// Captured before moving onto attributes, because once the reader sits on an attribute
			// IsEmptyElement no longer describes the element.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable ht = new Hashtable();
			ht["_NodeName"] = nodeName;
			OnBeforeParse(ht);

			while (reader.MoveToNextAttribute())
            {
				switch (reader.Name)
                {
					default:  OnReadAttribute(reader.Name, reader.Value, ht); break;
				}
			}
			// For <request/> there is no content and no end tag, so a Read here would move past
			// the element.
			if (isEmpty)
            {
				OnAfterParse(ht);
				return;
			}

			// reading is true when OnReadChildNode has already moved the reader to the next node,
			// so Read is not called again and that node is not lost. After user-account it stays
			// false, so the child's ReadFrom must stop on the child's last node.
			bool reading = false;
			while (reading || reader.Read())
            {
				reading = false;

				// Children are consumed whole, so the first end tag seen is this element's own,
				// and the loop leaves the reader on it.
				if (reader.NodeType == XmlNodeType.EndElement)
                {
					break;
				}
				if (reader.NodeType != XmlNodeType.Element) continue;
				switch (reader.Name)
                {
					case "user-account": _userAccount = new UserAccount(_document, this); _userAccount.ReadFrom(reader); break;
					default: OnReadChildNode(reader, ht); reading = true; break;
				}
			}
			OnAfterParse(ht);
		}

		public virtual void WriteTo(XmlWriter writer, string name)
        {
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "request";
			writer.WriteStartElement(name);

			OnAppendAttributes(writer);
			if (_userAccount != null) _userAccount.WriteTo(writer, "user-account");
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public virtual void Load(Stream stream)
        {
			XmlTextReader wxr = new XmlTextReader(stream);
			// With no XmlResolver, external DTDs and entities are not fetched; MoveToContent skips
			// the declaration, comments and whitespace so ReadFrom starts on the root element.
			wxr.XmlResolver = null;
			wxr.MoveToContent();
			ReadFrom(wxr);
		}

		public virtual void Load(string fileName)
        {
			// The file is opened read-only with a 1 MB buffer and closed when parsing ends; the
			// Stream and TextReader overloads leave closing to the caller.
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
			// writer.Close flushes into the StringBuilder, so it must run before sb is read;
			// output has no declaration or indentation, for example "<request />" when UserAccount
			// is null and no hook writes anything.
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
		/// The default skips the whole child. An override must also consume the child and leave the
		/// reader on the node after it, since ReadFrom does not call Read after this hook.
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
