/*
 * Keeps the ordered pages the browser last had open and maps them to and from a last-pages XML
 * element, through either an XmlNode tree or a streaming XmlReader/XmlWriter. Both read paths turn
 * each "page" child into a Page bound to this object's document and parent, and append it to
 * Pages. Everything else goes to protected hooks that do nothing here, except that the streaming
 * reader skips unknown elements. Each parse runs between OnBeforeParse and OnAfterParse, which
 * share one context table holding the element name under "_NodeName".
 */
#pragma warning disable 1591

namespace VelleRa.GeneralSetting {
	using System;
	using System.Collections;
	using System.Xml;
	using Kumaraji.Xml.Stxd;
	
	
	/// <summary>
	/// 上次浏览器打开的页面
	/// </summary>
	[System.SerializableAttribute()]
	public abstract class LastPagesBase : System.Object, IXmlNode {
		
		private IXmlDocument _document;
		
		private IXmlNode _parent;
		
		public virtual IXmlDocument Document {
			get {
				return this._document;
			}
			set {
				this._document = value;
			}
		}
		
		public virtual IXmlNode Parent {
			get {
				return this._parent;
			}
			set {
				this._parent = value;
			}
		}
		
		/// <summary>
		/// 
        ///子页面
        ///     
		/// </summary>
		public PageCollection Pages {
			get {
				return this._pages;
			}
		}
		
		/// <summary>
		/// This is the only assignment, so Pages is never null. Both parse methods append to it
		/// without clearing it, so parsing twice into one object keeps both sets of pages.
		/// </summary>
		private PageCollection _pages = new PageCollection();
		
		/// <summary>
		/// LastPagesBase Constructor
		/// </summary>
		public LastPagesBase() {
		}
		
		public LastPagesBase(IXmlDocument document) {
			this._document = document;
		}
		
		public LastPagesBase(IXmlDocument document, IXmlNode parent) {
			this._document = document;
			this._parent = parent;
		}
		
		public virtual void FromXmlNode(XmlNode node) {
			if ((node == null)) {
				throw new System.ArgumentNullException("node");
			}
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);
			foreach (XmlAttribute attr in node.Attributes) {
				string attrName = attr.Name;
				switch (attrName) {
					default:
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			foreach (XmlNode child in node.ChildNodes) {
				string nodeName = child.Name;
				switch (nodeName) {
					case "page":
						Page childItem = new Page(this._document, this);
						childItem.FromXmlNode(child);
						this._pages.Add(childItem);
						break;
					default:
						this.OnReadChildNode(child, context);
						break;
				}
			}
			this.OnAfterParse(context);
		}
		
		/// <summary>
		/// When a document is supplied, the element is created by it but not appended, so the
		/// caller must insert it. When doc is null, a fresh document is made with the element as
		/// its root. The On*Append hooks are not called on this path.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
			if (((name == null) 
						|| (name.Length < 1))) {
				name = "last-pages";
			}
			XmlElement node;
			if ((doc == null)) {
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else {
				node = doc.CreateElement(name);
			}
			foreach (Page child in this._pages) {
				node.AppendChild(child.ToXmlNode(doc, "page"));
			}
			return node;
		}
		
		public virtual void ReadFrom(XmlReader reader) {
			if ((reader == null)) {
				throw new System.ArgumentNullException("reader");
			}
			// Taken before the attributes are walked, because on an attribute IsEmptyElement reads
			// false; for <last-pages/> this skips the child loop.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			this.OnBeforeParse(context);
			while (reader.MoveToNextAttribute()) {
				string attrName = reader.Name;
				switch (attrName) {
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			if (isEmpty) {
				this.OnAfterParse(context);
				return;
			}
			// read is set when Skip has already left the reader on the next node, so Read must not
			// be called again. In <last-pages><x/><page/></last-pages>, skipping x lands on page,
			// which is then parsed directly.
			bool read = false;
			while ((read 
						|| (reader.Read() == true))) {
				read = false;
				if ((reader.NodeType == XmlNodeType.EndElement)) {
					break;
				}
				else {
					if ((reader.NodeType == XmlNodeType.Element)) {
						string childName = reader.Name;
						switch (childName) {
							case "page":
								Page childItem = new Page(this._document, this);
								childItem.ReadFrom(reader);
								this._pages.Add(childItem);
								break;
							default:
								// An override must move past the whole child, as Skip does;
								// otherwise the same node comes back on every pass and the loop
								// never ends.
								this.OnReadChildNode(reader, context);
								read = true;
								break;
						}
					}
				}
			}
			this.OnAfterParse(context);
		}
		
		public virtual void WriteTo(XmlWriter writer, string name) {
			if ((writer == null)) {
				throw new System.ArgumentNullException("writer");
			}
			if (((name == null) 
						|| (name.Length < 1))) {
				name = "last-pages";
			}
			writer.WriteStartElement(name);
			this.OnAppendAttributes(writer);
			foreach (Page child in this._pages) {
				child.WriteTo(writer, "page");
			}
			this.OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Writes with the default element name, no indentation and no XML declaration; Close
		/// flushes into the StringBuilder before it is read.
		/// </summary>
		public override string ToString() {
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(result, settings);
			this.WriteTo(writer, null);
			writer.Close();
			return result.ToString();
		}
		
		protected virtual void OnBeforeParse(Hashtable context) {
		}
		
		protected virtual void OnReadAttribute(string name, string value, Hashtable context) {
		}
		
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {
		}
		
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) {
			reader.Skip();
		}
		
		protected virtual void OnAfterParse(Hashtable context) {
		}
		
		protected virtual void OnAppendAttributes(XmlWriter writer) {
		}
		
		protected virtual void OnAppendChildNodes(XmlWriter writer) {
		}
	}
}

#pragma warning restore 1591
