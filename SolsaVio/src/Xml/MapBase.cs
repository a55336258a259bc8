/*
 * Base for a map XML node that requires vid and rid attributes, readable from an XmlNode or
 * XmlReader and writable to an XmlNode or XmlWriter. Both readers run the same sequence. A
 * Hashtable context seeded with _NodeName goes to OnBeforeParse. Then vid and rid are stored while
 * other attributes go to OnReadAttribute, and a missing vid or rid throws StxdParsingException.
 * Child nodes then go to OnReadChildNode, and OnAfterParse ends the parse. Derived classes extend
 * the parse only through the protected hooks, sharing state through the context.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
	[Serializable]
	public abstract class MapBase : IXmlNode
	{
		private IXmlDocument _document;
		private IXmlNode _parent;
		private string _vid;
		private string _rid;

		#region Properties
		#region Document
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}
		#endregion

		#region Parent
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		#endregion

		#region Vid
		public string Vid
		{
			get { return _vid; }
			set { _vid = value; }
		}
		#endregion

		#region Rid
		public string Rid
		{
			get { return _rid; }
			set { _rid = value; }
		}
		#endregion
		#endregion

		#region Constructor
		public MapBase()
			: base()
		{ }

		public MapBase(IXmlDocument document)
			: base()
		{
			_document = document;
		}

		public MapBase(IXmlDocument document, IXmlNode parent)
			: base()
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Xml document managing
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			// Prepare the context for customization of derived class.
			Hashtable context = new Hashtable();
			// The context is created anew for each call, so hook state from one parse does not
			// carry into the next.
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);

			bool attrVid = false;
			bool attrRid = false;

			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
					case "vid": _vid = attr.Value; attrVid = true; break;
					case "rid": _rid = attr.Value; attrRid = true; break;

					default: this.OnReadAttribute(attr.Name, attr.Value, context); break;
				}
			}

			// These checks run only after every attribute is visited, so OnReadAttribute has
			// already run for the other attributes before a missing vid or rid throws.
			if (!attrVid) { throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "vid"); }
			if (!attrRid) { throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "rid"); }

			// Every child node, including text and comment nodes, is passed on; any filtering by
			// node type is up to the override.
			foreach (XmlNode child in node.ChildNodes)
			{
				string name = child.Name;
				this.OnReadChildNode(child, context);
			}
			this.OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
			{
				name = "map";
			}

			XmlElement node;
			// With no document, a new one is created and the node becomes its root. With a given
			// document, the node is created but not appended, so the caller must attach it.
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

			// Only vid and rid are written here; the OnAppend hooks are called by WriteTo alone.
			DomHelper.AddAttribute(node, "vid", TypeConvert.ToString(_vid));
			DomHelper.AddAttribute(node, "rid", TypeConvert.ToString(_rid));

			return node;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Both values are captured before MoveToNextAttribute moves the reader onto attribute
			// nodes, where Name and IsEmptyElement no longer describe the element.
			bool isEmpty = reader.IsEmptyElement;
			string tagName = reader.Name;

			// Prepare the context for customization of derived class.
			Hashtable context = new Hashtable();
			context["_NodeName"] = tagName;
			this.OnBeforeParse(context);

			bool attrVid = false;
			bool attrRid = false;

			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					case "vid": _vid = reader.Value; attrVid = true; break;
					case "rid": _rid = reader.Value; attrRid = true; break;

					default: this.OnReadAttribute(reader.Name, reader.Value, context); break;
				}
			}

			if (!attrVid) { throw StxdParsingException.CreateAbsenceOfAttribute(tagName, "vid"); }
			if (!attrRid) { throw StxdParsingException.CreateAbsenceOfAttribute(tagName, "rid"); }

			if (isEmpty)
			{
				this.OnAfterParse(context);
				return;
			}

			bool skip = false;
			// When skip is true, Read is not called, because the default OnReadChildNode calls
			// Skip, which has already moved past the child. For <map vid="1"
			// rid="2"><a/><b/></map>, Read lands on a, Skip moves to b, b is handled without a
			// Read, Skip moves to the end tag, and the loop breaks there. An override that leaves
			// the reader in place sees the same element again.
			while (skip == true || reader.Read())
			{
				skip = false;
				if (reader.NodeType == XmlNodeType.EndElement) { break; }

				if (reader.NodeType == XmlNodeType.Element)
				{
					string name = reader.Name;
					this.OnReadChildNode(reader, context);
					skip = true;
				}
			}
			this.OnAfterParse(context);
		}

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) { throw new ArgumentNullException("writer"); }
			if (name == null || name.Length < 1) { name = "map"; }
			// OnAppendAttributes must run before OnAppendChildNodes, since XmlWriter cannot add
			// attributes to an element once its content has been written.
			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "vid", TypeConvert.ToString(_vid));
			XmlWriterHelper.AddAttribute(writer, "rid", TypeConvert.ToString(_rid));
			this.OnAppendAttributes(writer);
			this.OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		#endregion
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder builder = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, settings);
			this.WriteTo(writer, null);
			// Closing the writer flushes its buffered output into the StringBuilder before the
			// builder is read.
			writer.Close();
			return builder.ToString();
		}

		#region IParseStxdRender Members
		protected virtual void OnBeforeParse(Hashtable context) { }
		protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }
		protected virtual void OnAfterParse(Hashtable context) { }
		protected virtual void OnAppendAttributes(XmlWriter writer) { }
		protected virtual void OnAppendChildNodes(XmlWriter writer) { }
		#endregion
	}
}
