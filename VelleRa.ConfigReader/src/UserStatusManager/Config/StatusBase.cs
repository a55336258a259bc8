/*
 * Holds the last logged-on user and the user marked for automatic logon as two optional attributes
 * of a status element, converting them to and from XML through an XmlNode or a streaming reader
 * and writer. A missing attribute leaves its field as it was. Child nodes go to OnReadChildNode,
 * which ignores them in the node path and skips them in the stream path. Protected On* hooks let
 * subclasses add attributes and children, with OnBeforeParse and OnAfterParse bracketing each
 * parse.
 */
#pragma warning disable 1591

namespace VelleRa.ConfigReader.UserStatusManager.Config {
	using System;
	using System.Collections;
	using System.Xml;
	using Kumaraji.Xml.Stxd;
	
	
	[System.SerializableAttribute()]
	public abstract class StatusBase : System.Object, IXmlNode {
		
		private IXmlDocument _document;
		
		private IXmlNode _parent;
		
		/// <summary>
		/// Both fields stay null until they are set or parsed; parsing overwrites only those whose
		/// attribute is present.
		/// </summary>
		private string _lastLogonUser;
		
		private string _autoLogonUser;
		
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
		
		public string LastLogonUser {
			get {
				return this._lastLogonUser;
			}
			set {
				this._lastLogonUser = value;
			}
		}
		
		public string AutoLogonUser {
			get {
				return this._autoLogonUser;
			}
			set {
				this._autoLogonUser = value;
			}
		}
		
		/// <summary>
		/// StatusBase Constructor
		/// </summary>
		public StatusBase() {
		}
		
		public StatusBase(IXmlDocument document) {
			this._document = document;
		}
		
		public StatusBase(IXmlDocument document, IXmlNode parent) {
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
					// Example: <status last-logon-user="u1"/> sets LastLogonUser to "u1" and
					// leaves AutoLogonUser unchanged; unknown attributes fall through to
					// OnReadAttribute.
					case "last-logon-user":
						this._lastLogonUser = attr.Value;
						break;
					case "auto-logon-user":
						this._autoLogonUser = attr.Value;
						break;
					default:
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			// Every child, text and whitespace nodes included, goes to OnReadChildNode, which does
			// nothing here.
			foreach (XmlNode child in node.ChildNodes) {
				string nodeName = child.Name;
				this.OnReadChildNode(child, context);
			}
			this.OnAfterParse(context);
		}
		
		/// <summary>
		/// Both attributes are passed to DomHelper on every call, whatever their values. When doc
		/// is null the element becomes the root of a new document; otherwise the caller must append
		/// it.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
			if (((name == null) 
						|| (name.Length < 1))) {
				name = "status";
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
			DomHelper.AddAttribute(node, "last-logon-user", TypeConvert.ToString(this._lastLogonUser), null);
			DomHelper.AddAttribute(node, "auto-logon-user", TypeConvert.ToString(this._autoLogonUser), null);
			return node;
		}
		
		public virtual void ReadFrom(XmlReader reader) {
			if ((reader == null)) {
				throw new System.ArgumentNullException("reader");
			}
			// Read before the attribute loop, because a reader positioned on an attribute reports
			// IsEmptyElement as false.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			this.OnBeforeParse(context);
			while (reader.MoveToNextAttribute()) {
				string attrName = reader.Name;
				switch (attrName) {
					case "last-logon-user":
						this._lastLogonUser = reader.Value;
						break;
					case "auto-logon-user":
						this._autoLogonUser = reader.Value;
						break;
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			// An empty <status/> ends here, with the reader still on the element or on its last
			// attribute.
			if (isEmpty) {
				this.OnAfterParse(context);
				return;
			}
			bool read = false;
			while ((read 
						|| (reader.Read() == true))) {
				read = false;
				if ((reader.NodeType == XmlNodeType.EndElement)) {
					break;
				}
				else {
					if ((reader.NodeType == XmlNodeType.Element)) {
						// Each element child is handed over, and read is set because Skip leaves
						// the reader on the following node; an extra Read there would skip a
						// sibling.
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
				name = "status";
			}
			writer.WriteStartElement(name);
			// The two known attributes are written before the hook's attributes, and all of them
			// must precede any content from OnAppendChildNodes.
			XmlWriterHelper.AddAttribute(writer, "last-logon-user", TypeConvert.ToString(this._lastLogonUser), null);
			XmlWriterHelper.AddAttribute(writer, "auto-logon-user", TypeConvert.ToString(this._autoLogonUser), null);
			this.OnAppendAttributes(writer);
			this.OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Calls WriteTo with a null name, giving an unindented status element with no declaration;
		/// Close flushes the writer before the builder is read.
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
