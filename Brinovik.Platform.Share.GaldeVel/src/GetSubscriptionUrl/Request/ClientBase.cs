/*
 * Maps a client element carrying one region-code attribute to and from XML, either through a DOM
 * node (FromXmlNode and ToXmlNode) or through a streaming reader and writer (ReadFrom and
 * WriteTo). Both parse paths run the same hook sequence. OnBeforeParse comes first, then
 * OnReadAttribute for each attribute other than region-code, then OnReadChildNode for each child,
 * then OnAfterParse. All of these share one Hashtable context seeded with the element name under
 * "_NodeName". Subclasses extend the format by overriding these protected hooks and the two append
 * hooks. The base versions do nothing, except the reader form of OnReadChildNode, which skips the
 * child.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

using Kumaraji.Xml.Stxd;

using Brinovik.Platform.Share.GaldeVel;

namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Request {

	[Serializable]
	public abstract class ClientBase : IXmlNode {
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// Stays null until parsed or assigned; it is passed through TypeConvert.ToString on
		/// output.
		/// </summary>
		private string _regionCode = null;
		public virtual IXmlDocument Document {
			get { return _document; }
			set { _document = value; }
		}

		public virtual IXmlNode Parent {
			get { return _parent; }
			set { _parent = value; }
		}

		public string RegionCode {
			get { return _regionCode; }
			set { _regionCode = value; }
		}
		public ClientBase() {
		} // End Constructor

		public ClientBase(IXmlDocument document) {
			_document = document;
		} // End Constructor

		public ClientBase(IXmlDocument document, IXmlNode parent) {
			_document = document;
			_parent = parent;
		} // End Constructor
		public virtual void FromXmlNode(XmlNode node) {
			if(node == null) throw new ArgumentNullException("node");
			// A new context is built per call, so anything a subclass stores in it lasts for this
			// one parse only.
			Hashtable htContext = new Hashtable();
			htContext["_NodeName"] = node.Name;
			OnBeforeParse(htContext);

			foreach(XmlAttribute attr in node.Attributes) {
				switch(attr.Name) {
					// Matching is an exact, case-sensitive name compare; any other spelling falls
					// through to OnReadAttribute.
					case "region-code":
						_regionCode = attr.Value;
						break;
					default:
						OnReadAttribute(attr.Name, attr.Value, htContext);
						break;
			} // End switch
			} // End foreach

			// The switch has no named cases, so every child node, including text and comments,
			// reaches OnReadChildNode.
			foreach(XmlNode E_node in node.ChildNodes) {
				switch(E_node.Name) {
					default:
						OnReadChildNode(E_node, htContext);
						break;
			} // End switch
			} // End foreach

			OnAfterParse(htContext);
		} // End Function FromXmlNode

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
			if(name == null || name.Length < 1) name = "client";
			XmlElement element;
			// Without a document, a new one is made and the element becomes its root. With a
			// caller's document, the element is only created, and the caller must attach it.
			if(doc == null) {
				doc = new XmlDocument();
				element = doc.CreateElement(name);
				doc.AppendChild(element);
			} else {
				element = doc.CreateElement(name);
			} // End if

			// Only region-code is written here; the append hooks are called from WriteTo alone.
			DomHelper.AddAttribute(element, "region-code", TypeConvert.ToString(_regionCode), null);
			return element;
		} // End Function ToXmlNode

		public virtual void ReadFrom(XmlReader reader) {
			if(reader == null) throw new ArgumentNullException("reader");
			// This is read before MoveToNextAttribute, because once the reader sits on an
			// attribute, IsEmptyElement no longer describes the element.
			bool empty = reader.IsEmptyElement;

			string nodeName = reader.Name;
			Hashtable htContext = new Hashtable();
			htContext["_NodeName"] = nodeName;

			OnBeforeParse(htContext);

			while(reader.MoveToNextAttribute()) {
				switch(reader.Name) {
					case "region-code":
						_regionCode = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, htContext);
						break;
				} // End switch
			} // End while

			// A self-closing element has no content or end tag, so reading on would consume the
			// parent's following nodes.
			if(empty) {
				OnAfterParse(htContext);
				return;
			}

			// After OnReadChildNode the reader already stands on the node after the child. The
			// loop must examine that node without another Read, or it would drop a sibling.
			bool isMoved = false;
			while(isMoved || reader.Read()) {
				isMoved = false;
				// Nested end tags are consumed by child handlers, so the first one seen here
				// closes this element, and the reader is left on it.
				if(reader.NodeType == XmlNodeType.EndElement) {
					break;
				} else if(reader.NodeType != XmlNodeType.Element) {
					continue;
				} // End if

				switch(reader.Name) {
					default:
						OnReadChildNode(reader, htContext);
						isMoved = true;
						break;
				} // End switch
			} // End while

			OnAfterParse(htContext);
		} // End Function ReadFrom

		public virtual void WriteTo(XmlWriter writer, string name) {
			if(writer == null) throw new ArgumentNullException("writer");
			if(name == null || name.Length < 1) name = "client";

			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "region-code", TypeConvert.ToString(_regionCode), null);
			// XmlWriter needs attributes before any child content, hence region-code, then
			// subclass attributes, then children.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		} // End Function WriteTo

		public override string ToString() {
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		} // End Function ToString

		protected virtual void OnBeforeParse(Hashtable context) {
		} // End Function OnBeforeParse

		protected virtual void OnReadAttribute(string name, string value, Hashtable context) {
		} // End Function OnReadAttribute

		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {
		} // End Function OnReadChildNode

		/// <summary>
		/// Skip moves past the whole child subtree to the following node, which is what ReadFrom's
		/// isMoved flag relies on.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) {
			reader.Skip();
		} // End Function OnReadChildNode

		protected virtual void OnAfterParse(Hashtable context) {
		} // End Function OnAfterParse

		protected virtual void OnAppendAttributes(XmlWriter writer) {
		} // End Function OnAppendAttributes

		protected virtual void OnAppendChildNodes(XmlWriter writer) {
		} // End Function OnAppendChildNodes
	} // End Class ClientBase
} // End Namespace
