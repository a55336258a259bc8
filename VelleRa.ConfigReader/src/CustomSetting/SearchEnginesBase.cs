/*
 * Holds the name of the default search engine, stored in the required current-searchengine
 * attribute of a search-engines element, and converts it to and from XML through an XmlNode or a
 * streaming reader and writer. Both read paths throw when the attribute is absent. Every child
 * node goes to OnReadChildNode, which ignores it in the node path and skips it in the stream path.
 * Subclasses extend parsing and writing through the protected On* hooks, which run between
 * OnBeforeParse and OnAfterParse with one context table.
 */
#pragma warning disable 1591

namespace VelleRa.ConfigReader.CustomSetting {
	using System;
	using System.Collections;
	using System.Xml;
	using Kumaraji.Xml.Stxd;
	
	
	/// <summary>
	/// 搜索引擎配置
	/// </summary>
	[System.SerializableAttribute()]
	public abstract class SearchEnginesBase : System.Object, IXmlNode {
		
		private IXmlDocument _document;
		
		private IXmlNode _parent;
		
		private string _currentSearchengine;
		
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
		/// 默认搜索引擎
		/// </summary>
		public string CurrentSearchengine {
			get {
				return this._currentSearchengine;
			}
			set {
				this._currentSearchengine = value;
			}
		}
		
		/// <summary>
		/// SearchEnginesBase Constructor
		/// </summary>
		public SearchEnginesBase() {
		}
		
		public SearchEnginesBase(IXmlDocument document) {
			this._document = document;
		}
		
		public SearchEnginesBase(IXmlDocument document, IXmlNode parent) {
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
			// Any value sets this, an empty one included, so current-searchengine="" passes the
			// check and stores an empty string.
			bool hasCurrentSearchengine = false;
			foreach (XmlAttribute attr in node.Attributes) {
				string attrName = attr.Name;
				switch (attrName) {
					case "current-searchengine":
						this._currentSearchengine = attr.Value;
						hasCurrentSearchengine = true;
						break;
					default:
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			// Checked only after all attributes are read; OnBeforeParse has already run, but
			// OnAfterParse is not reached when this throws.
			if ((hasCurrentSearchengine 
						== false)) {
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "current-searchengine");
			}
			foreach (XmlNode child in node.ChildNodes) {
				string nodeName = child.Name;
				this.OnReadChildNode(child, context);
			}
			this.OnAfterParse(context);
		}
		
		/// <summary>
		/// The attribute is always written from _currentSearchengine. The element is returned
		/// detached unless doc was null, in which case it becomes the root of a new document.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
			if (((name == null) 
						|| (name.Length < 1))) {
				name = "search-engines";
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
			DomHelper.AddAttribute(node, "current-searchengine", TypeConvert.ToString(this._currentSearchengine));
			return node;
		}
		
		public virtual void ReadFrom(XmlReader reader) {
			if ((reader == null)) {
				throw new System.ArgumentNullException("reader");
			}
			// Captured before MoveToNextAttribute, after which IsEmptyElement would read false.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			this.OnBeforeParse(context);
			bool hasCurrentSearchengine = false;
			while (reader.MoveToNextAttribute()) {
				string attrName = reader.Name;
				switch (attrName) {
					case "current-searchengine":
						this._currentSearchengine = reader.Value;
						hasCurrentSearchengine = true;
						break;
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			if ((hasCurrentSearchengine 
						== false)) {
				// The missing-attribute check comes before the empty-element return, so
				// <search-engines/> throws as well.
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "current-searchengine");
			}
			if (isEmpty) {
				this.OnAfterParse(context);
				return;
			}
			// No child is recognised, so every element child goes through OnReadChildNode; read
			// then stops the loop from calling Read past the node that Skip already moved to.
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
						this.OnReadChildNode(reader, context);
						read = true;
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
				name = "search-engines";
			}
			writer.WriteStartElement(name);
			// The required attribute is written first, ahead of subclass attributes from
			// OnAppendAttributes and before any child content, as XmlWriter requires.
			XmlWriterHelper.AddAttribute(writer, "current-searchengine", TypeConvert.ToString(this._currentSearchengine));
			this.OnAppendAttributes(writer);
			this.OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Calls WriteTo with a null name, so the output is a single unindented search-engines
		/// element with no XML declaration.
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
		
		/// <summary>
		/// Skip consumes the whole unknown child. An override must also advance past it, or
		/// ReadFrom keeps receiving the same element.
		/// </summary>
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
