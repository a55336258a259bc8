namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response {
	using System;
	using System.Collections;
	using System.Text;
	using System.Xml;
	using Kumaraji.Xml.Stxd;

	#region pay-types model

	/// <summary>
	/// Model that represents xml type 'PayTypes'.
	/// Xml schema path '/pay-types'.
	/// </summary>
	[Serializable()]
	public abstract class PayTypesBase : IXmlNode {
		#region Properties

		/// <summary>
		/// Get/set document associated with this node.
		/// </summary>
		public virtual IXmlDocument Document {
			get { return _document; }
			set { _document = value; }
		} 

		/// <summary>
		/// Get/set parent of this node.
		/// </summary>
		public virtual IXmlNode Parent {
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// Get/set property 'Version'.
		/// <para>
		/// Xml attribute name 'version' of type '' in node PayTypes.
		/// </para>
		/// </summary>
		public string Version {
			get { return _version; }
			set { _version = value; }
		}

		#endregion // Properties

		#region Member Variables

		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _version = null;

		#endregion // Member Variables

		#region Constructors

		public PayTypesBase() {
		}

		public PayTypesBase(IXmlDocument document) { 
			_document = document; 
		}

		public PayTypesBase(IXmlDocument document, IXmlNode parent) { 
			_document = document; 
			_parent = parent;
		}

		#endregion // Constructors

		#region Serialization Methods

		/// <summary>
		/// Initialize this object from xml node.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node) {
			if (node == null) throw new ArgumentNullException("node");
			// The context table lives for this one call and is handed to every hook; "_NodeName"
			// lets hooks see which element name is being read.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			foreach (XmlAttribute attr in node.Attributes) {
				string fieldName = attr.Name;
				switch (fieldName) {
					// When the attribute is absent, _version keeps whatever it already held, so
					// reading into a reused instance does not clear it.
					case "version":
						_version = attr.Value;
						break;

					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;

				} // end switch
			} // end loop

			// Every child node, including text, whitespace and comments, reaches OnReadChildNode
			// here, whereas ReadFrom passes elements only.
			foreach (XmlNode child in node.ChildNodes) {
				string childNodeName = child.Name;
				switch (childNodeName) {
					default:
						OnReadChildNode(child, context);
						break;

				} // end switch
			} // end loop

			OnAfterParse(context);
		} // FromXmlNode()

		/// <summary>
		/// Convert this object into xml node.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
			if (name == null || name.Length < 1) name = "pay-types";

			XmlElement node;
			// With no document, a new one is made and the element becomes its root; with a given
			// document the element is returned unattached and the caller must append it.
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			} else {
				node = doc.CreateElement(name);
			}

			// attribute version.
			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version), null);

			return node;
		} // ToXmlNode()

		/// <summary>
		/// Read xml data from XmlReader.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader) {
			if (reader == null) throw new ArgumentNullException("reader");

			// Both are captured before moving to the attributes, because once the reader sits on
			// an attribute they describe that attribute instead of the element.
			bool isEmptyElement = reader.IsEmptyElement;
			string elemName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = elemName;

			OnBeforeParse(context);

			// Attributes
			while (reader.MoveToNextAttribute()) {
				string fieldName = reader.Name;
				switch (fieldName) {
					case "version":
						_version = reader.Value;
						break;

					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;

				} // end switch
			} // end loop

			// A self-closing element has no end tag, so reading further would consume nodes that
			// belong to the parent.
			if (isEmptyElement) {
				OnAfterParse(context);
				return;
			}

			bool alreadyMovedToNext = false;
			// After the hook the reader already sits on the node following the child, so Read is
			// skipped next round or that sibling would be lost.
			while (alreadyMovedToNext || reader.Read()) {
				alreadyMovedToNext = false;

				// Each child is consumed whole by the hook, so the first end tag met is this
				// element's own, and the reader is left on it.
				if (reader.NodeType == XmlNodeType.EndElement) {
					break;
				}
				if (reader.NodeType != XmlNodeType.Element) {
					continue;
				}
				string nodeName = reader.Name;

				switch (nodeName) {
					default:
						// Overrides must consume the whole child and leave the reader past it, as
						// Skip does, or the loop will misread.
						OnReadChildNode(reader, context);
						alreadyMovedToNext = true;
						break;

				} // end switch
			} // end loop

			OnAfterParse(context);
		} // ReadFrom()

		/// <summary>
		/// Write xml data into XmlWriter.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name) {
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "pay-types";

			writer.WriteStartElement(name);

			// Write attributes.
			// attribute version.
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);

			// Subclass attributes go before child nodes because XmlWriter rejects attributes once
			// element content has started.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		} // WriteTo()

		public override string ToString() {
			// Yields one unindented element without a declaration, named "pay-types" because no
			// name is passed.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			XmlWriter w = XmlWriter.Create(sb, settings);
			WriteTo(w, null);
			// Close flushes buffered output into the StringBuilder; reading it earlier could give
			// partial text.
			w.Close();
			return sb.ToString();
		}

		#endregion // Serialization Methods

		#region Event Methods

		/// <summary>
		/// Called before reading external content by FromXmlNode() or ReadFrom();
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context) {}

		/// <summary>
		/// Called when find undefined attribute.
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context) {}

		/// <summary>
		/// Called when find undefined child node. This overload works on FromXmlNode().
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {}

		/// <summary>
		/// Called when find undefined child node. This overload works on ReadFrom().
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) {
			reader.Skip();
		}

		/// <summary>
		/// Called after reading external content by ReadFrom() or FromXmlNode().
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context) {}

		/// <summary>
		/// Called when generating attributes by WriteTo().
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer) {}

		/// <summary>
		/// Called when generating child nodes by WriteTo().
		/// </summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer) {}

		#endregion // Event Methods

	} // PayTypesBase

	#endregion // pay-types model

} // end of namespace
