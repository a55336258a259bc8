namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response {
	using System;
	using System.Collections;
	using System.Text;
	using System.Xml;
	using Kumaraji.Xml.Stxd;

	#region base-service model

	/// <summary>
	/// Model that represents xml type 'BaseService'.
	/// Xml schema path '/base-service'.
	/// </summary>
	[Serializable()]
	public abstract class BaseServiceBase : IXmlNode {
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
		/// Xml attribute name 'version' of type '' in node BaseService.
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

		public BaseServiceBase() {
		}

		public BaseServiceBase(IXmlDocument document) { 
			_document = document; 
		}

		public BaseServiceBase(IXmlDocument document, IXmlNode parent) { 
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
			// This table exists only for one parse and is shared by all hooks; "_NodeName" carries
			// the name of the element being read.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			foreach (XmlAttribute attr in node.Attributes) {
				string fieldName = attr.Name;
				switch (fieldName) {
					// If the attribute is missing, the old _version value stays, so a reused
					// instance keeps its previous version.
					case "version":
						_version = attr.Value;
						break;

					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;

				} // end switch
			} // end loop

			// Text, whitespace and comment children also reach OnReadChildNode here; ReadFrom
			// filters to elements before calling its hook.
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
			if (name == null || name.Length < 1) name = "base-service";

			XmlElement node;
			// Without a document a fresh one is created with this element as root; with a supplied
			// document the element is not attached and the caller must add it.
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

			// These are read before the attribute loop, since once the reader is on an attribute
			// they no longer refer to the element.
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

			// A self-closing element has no end tag, so continuing would read into the parent's
			// content.
			if (isEmptyElement) {
				OnAfterParse(context);
				return;
			}

			bool alreadyMovedToNext = false;
			// The hook leaves the reader on the node after the child, so Read is not called next
			// round or that sibling would be skipped.
			while (alreadyMovedToNext || reader.Read()) {
				alreadyMovedToNext = false;

				// Children are consumed whole by the hook, so the first end tag reached closes
				// this element; the reader is left on it.
				if (reader.NodeType == XmlNodeType.EndElement) {
					break;
				}
				if (reader.NodeType != XmlNodeType.Element) {
					continue;
				}
				string nodeName = reader.Name;

				switch (nodeName) {
					default:
						// An override must read the entire child and stop past it, as Skip does,
						// or the loop falls out of step.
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
			if (name == null || name.Length < 1) name = "base-service";

			writer.WriteStartElement(name);

			// Write attributes.
			// attribute version.
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);

			// Extra attributes must precede child nodes, since XmlWriter refuses attributes after
			// content is written.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		} // WriteTo()

		public override string ToString() {
			// Produces a single unindented element with no declaration, named "base-service"
			// because a null name is passed.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			XmlWriter w = XmlWriter.Create(sb, settings);
			WriteTo(w, null);
			// Close flushes pending output into the StringBuilder, which may be incomplete before
			// it.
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

	} // BaseServiceBase

	#endregion // base-service model

} // end of namespace
