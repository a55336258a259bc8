/*
 * Holds a client element's four string attributes (edition-type, version, region and endpoint-id)
 * and moves them between XML and fields over a DOM path and a reader/writer path. Unlike the root
 * types it implements IXmlNode only and has no Load methods, so it is parsed as a nested element
 * under a document supplied by the caller. It has no known child elements: every child is passed
 * to OnReadChildNode, and a Hashtable created per parse carries the element name and any hook
 * state from OnBeforeParse to OnAfterParse.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Request
{
	[Serializable()]
	public abstract class ClientBase : IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _editionType = null;
		private string _version = null;
		private string _region = null;
		private string _endpointId = null;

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

		public string EditionType
        {
			get { return _editionType; }
			set { _editionType = value; }
		}

		public string Version
        {
			get { return _version; }
			set { _version = value; }
		}

		public string Region
        {
			get { return _region; }
			set { _region = value; }
		}

		public string EndpointId
        {
			get { return _endpointId; }
			set { _endpointId = value; }
		}

		/// <summary>
		/// Leaves Document and Parent null; the other constructors set them for use inside a larger
		/// document.
		/// </summary>
		public ClientBase()
        {
		}

		public ClientBase(IXmlDocument document)
		{
			_document = document;
		}

		public ClientBase(IXmlDocument document, IXmlNode parent)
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
					// Names are matched case-sensitively, and unknown ones such as extra="y" go to
					// OnReadAttribute.
					case "edition-type": _editionType = attr.Value; break;
					case "version": _version = attr.Value; break;
					case "region": _region = attr.Value; break;
					case "endpoint-id": _endpointId = attr.Value; break;
					default: OnReadAttribute(attr.Name, attr.Value, ht); break;
				}
			}
			// Every child, including text and whitespace nodes, goes to OnReadChildNode, whose
			// default ignores it.
			foreach (XmlNode xn in node.ChildNodes)
            {
				switch (xn.Name)
                {
					default: OnReadChildNode(xn, ht); break;
				}
			}
			OnAfterParse(ht);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
			if (name == null || name.Length < 1) name = "client";
            XmlElement node;
            // A new document is created only when none is passed, making the element its root; a
            // passed document gets an unattached element.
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

			// This path does not run OnAppendAttributes or OnAppendChildNodes, so subclass output
			// from them shows only through WriteTo.
			DomHelper.AddAttribute(node, "edition-type", TypeConvert.ToString(_editionType));
			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version));
			DomHelper.AddAttribute(node, "region", TypeConvert.ToString(_region));
			DomHelper.AddAttribute(node, "endpoint-id", TypeConvert.ToString(_endpointId));
			return node;
		}

		public virtual void ReadFrom(XmlReader reader)
        {
			if (reader == null) throw new ArgumentNullException("reader");
			// Must be read before walking the attributes, as IsEmptyElement reports on the current
			// node, which then becomes an attribute.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable ht = new Hashtable();
			ht["_NodeName"] = nodeName;
			OnBeforeParse(ht);

			while (reader.MoveToNextAttribute())
            {
				switch (reader.Name)
                {
					case "edition-type": _editionType = reader.Value; break;
					case "version": _version = reader.Value; break;
					case "region": _region = reader.Value; break;
					case "endpoint-id": _endpointId = reader.Value; break;
					default:  OnReadAttribute(reader.Name, reader.Value, ht); break;
				}
			}
			// Example: <client version="2" region="eu"/> sets Version and Region, leaves
			// EditionType and EndpointId at their previous values, and returns here without
			// reading further.
			if (isEmpty)
            {
				OnAfterParse(ht);
				return;
			}

			bool reading = false;
			// Each element child goes to OnReadChildNode, and reading is then set so the loop does
			// not call Read past the node that Skip already moved to.
			while (reading || reader.Read())
            {
				reading = false;

				// The first end tag met is the client's own, since nested elements are consumed by
				// the hook, and the reader is left on it for the caller.
				if (reader.NodeType == XmlNodeType.EndElement)
                {
					break;
				}
				if (reader.NodeType != XmlNodeType.Element) continue;
				switch (reader.Name)
                {
					default: OnReadChildNode(reader, ht); reading = true; break;
				}
			}
			OnAfterParse(ht);
		}

		public virtual void WriteTo(XmlWriter writer, string name)
        {
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "client";
			writer.WriteStartElement(name);

			// All four attributes come before the hook attributes and the child content, as a
			// writer accepts attributes only before content.
			XmlWriterHelper.AddAttribute(writer, "edition-type", TypeConvert.ToString(_editionType));
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version));
			XmlWriterHelper.AddAttribute(writer, "region", TypeConvert.ToString(_region));
			XmlWriterHelper.AddAttribute(writer, "endpoint-id", TypeConvert.ToString(_endpointId));
			OnAppendAttributes(writer);

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public override string ToString()
        {
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Output is a single unindented element without an XML declaration; Close flushes it
			// into sb.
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
		/// Overrides must consume the child completely and stop on the node after it; leaving the
		/// reader on the child's start tag would make the loop handle that element again forever.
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
