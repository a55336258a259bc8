/*
 * Keeps the list of pake items for temporary page packing and maps it to and from a url-pakes XML
 * element. FromXmlNode and ReadFrom build a Pake for every "pake" child, bound to this object's
 * document with this object as parent, and append it to Pakes. ToXmlNode and WriteTo emit one
 * "pake" element per item, in list order. Other attributes and children go to the overridable On*
 * hooks, which run between OnBeforeParse and OnAfterParse with a shared context table.
 */
#pragma warning disable 1591

namespace VelleRa.ConfigReader.ExtensionSetting {
	using System;
	using System.Collections;
	using System.Xml;
	using Kumaraji.Xml.Stxd;
	
	
	/// <summary>
	/// 
///        临时页面打包
///      
	/// </summary>
	[System.SerializableAttribute()]
	public abstract class UrlPakesBase : System.Object, IXmlNode {
		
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
        ///打包的内容合集
        ///     
		/// </summary>
		public PakeCollection Pakes {
			get {
				return this._pakes;
			}
		}
		
		private PakeCollection _pakes = new PakeCollection();
		
		/// <summary>
		/// UrlPakesBase Constructor
		/// </summary>
		public UrlPakesBase() {
		}
		
		public UrlPakesBase(IXmlDocument document) {
			this._document = document;
		}
		
		public UrlPakesBase(IXmlDocument document, IXmlNode parent) {
			this._document = document;
			this._parent = parent;
		}
		
		/// <summary>
		/// No attribute is recognised here, so the switch sends every attribute to OnReadAttribute.
		/// </summary>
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
			// ChildNodes also yields text, whitespace and comment nodes; those, and any element
			// not named "pake", reach OnReadChildNode, which ignores them by default.
			foreach (XmlNode child in node.ChildNodes) {
				string nodeName = child.Name;
				switch (nodeName) {
					case "pake":
						Pake childItem = new Pake(this._document, this);
						childItem.FromXmlNode(child);
						this._pakes.Add(childItem);
						break;
					default:
						this.OnReadChildNode(child, context);
						break;
				}
			}
			this.OnAfterParse(context);
		}
		
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
			if (((name == null) 
						|| (name.Length < 1))) {
				name = "url-pakes";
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
			foreach (Pake child in this._pakes) {
				node.AppendChild(child.ToXmlNode(doc, "pake"));
			}
			return node;
		}
		
		/// <summary>
		/// The reader must start on this element's start tag. It ends on the matching end tag, or,
		/// for an empty element, on the element or its last attribute, so the caller's next Read
		/// moves beyond it.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader) {
			if ((reader == null)) {
				throw new System.ArgumentNullException("reader");
			}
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
			bool read = false;
			while ((read 
						|| (reader.Read() == true))) {
				read = false;
				// Children are consumed whole, so the first EndElement reached is this element's
				// own closing tag.
				if ((reader.NodeType == XmlNodeType.EndElement)) {
					break;
				}
				else {
					if ((reader.NodeType == XmlNodeType.Element)) {
						string childName = reader.Name;
						switch (childName) {
							case "pake":
								// read stays false, so the loop's Read steps past the node where
								// Pake.ReadFrom stopped.
								Pake childItem = new Pake(this._document, this);
								childItem.ReadFrom(reader);
								this._pakes.Add(childItem);
								break;
							default:
								this.OnReadChildNode(reader, context);
								read = true;
								break;
						}
					}
				}
			}
			this.OnAfterParse(context);
		}
		
		/// <summary>
		/// The name falls back to "url-pakes" when it is null or empty; ToString relies on this by
		/// passing null.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name) {
			if ((writer == null)) {
				throw new System.ArgumentNullException("writer");
			}
			if (((name == null) 
						|| (name.Length < 1))) {
				name = "url-pakes";
			}
			writer.WriteStartElement(name);
			// Attributes from OnAppendAttributes must be written before any pake element, because
			// XmlWriter allows attributes only before child content.
			this.OnAppendAttributes(writer);
			foreach (Pake child in this._pakes) {
				child.WriteTo(writer, "pake");
			}
			this.OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		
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
		/// Skip passes over the entire unknown element, children included, and leaves the reader on
		/// the next node, which is why ReadFrom sets read afterwards.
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
