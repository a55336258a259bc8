/*
 * Represents a cooperate-platforms element whose only known content is a version attribute, read
 * from an XmlNode or an XmlReader and written to a DOM element or an XmlWriter. It implements
 * IXmlNode but not IXmlDocument and offers no Load methods, so it is parsed as part of an
 * enclosing document. Any other attribute or child goes to the protected hooks, which share one
 * Hashtable per parse holding the element name under "_NodeName".
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	[Serializable()]
	public abstract class CooperatePlatformsBase : IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _version = null;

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

		public string Version
        {
			get { return _version; }
			set { _version = value; }
		}

		/// <summary>
		/// Document and Parent stay null unless set later or given through the other constructors.
		/// </summary>
		public CooperatePlatformsBase()
        {
		}

		public CooperatePlatformsBase(IXmlDocument document)
		{
			_document = document;
		}

		public CooperatePlatformsBase(IXmlDocument document, IXmlNode parent)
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
					// Only version is kept, and if a parse sees no version attribute the previous
					// value stays.
					case "version": _version = attr.Value; break;
					default: OnReadAttribute(attr.Name, attr.Value, ht); break;
				}
			}
			// No child is known, so each child node, text included, is passed to OnReadChildNode.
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
			if (name == null || name.Length < 1) name = "cooperate-platforms";
            XmlElement node;
            // When doc is null the new element becomes the root of a fresh document; otherwise it
            // is returned detached for the caller to append.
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

			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version));
			return node;
		}

		public virtual void ReadFrom(XmlReader reader)
        {
			if (reader == null) throw new ArgumentNullException("reader");
			// Taken before attributes are visited, since the reader then sits on an attribute and
			// IsEmptyElement no longer applies to the element.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable ht = new Hashtable();
			ht["_NodeName"] = nodeName;
			OnBeforeParse(ht);

			while (reader.MoveToNextAttribute())
            {
				switch (reader.Name)
                {
					case "version": _version = reader.Value; break;
					default:  OnReadAttribute(reader.Name, reader.Value, ht); break;
				}
			}
			if (isEmpty)
            {
				OnAfterParse(ht);
				return;
			}

			bool reading = false;
			// Example: for <cooperate-platforms version="1"><a/><b/></cooperate-platforms>, Read
			// lands on a and the default hook skips it to b. reading stays true, so b is handled
			// without another Read, and once b is skipped the reader is on the end tag and the
			// loop stops.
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
					default: OnReadChildNode(reader, ht); reading = true; break;
				}
			}
			OnAfterParse(ht);
		}

		public virtual void WriteTo(XmlWriter writer, string name)
        {
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "cooperate-platforms";
			writer.WriteStartElement(name);

			// version goes out before hook attributes and child content because the writer takes
			// attributes only before content.
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version));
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
		/// An override that does not advance past the child leaves ReadFrom on the same element
		/// forever, since the loop skips Read after this call.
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
