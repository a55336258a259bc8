/*
 * Reads and writes a software element that defines no attributes or children of its own. Every
 * attribute and child is routed to an overridable hook, so subclasses decide what the element
 * carries. Parsing calls OnBeforeParse, the attribute hook, the child hook and OnAfterParse in
 * that order, and all of them share one Hashtable context. Writing wraps OnAppendAttributes and
 * OnAppendChildNodes between the start and end tags.
 */
using System;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request
{
	[Serializable]
	public abstract class SoftwareBase : Kumaraji.Xml.Stxd.IXmlNode
	{
		private Kumaraji.Xml.Stxd.IXmlDocument _document = null;
		/// <summary>
		/// Document to which this node belongs.
		/// </summary>
		public virtual Kumaraji.Xml.Stxd.IXmlDocument Document
		{
			get
			{
				return this._document;
			}
			set
			{
				this._document = value;
			}
		}
		private Kumaraji.Xml.Stxd.IXmlNode _parent = null;
		/// <summary>
		/// Parent node.
		/// </summary>
		public virtual Kumaraji.Xml.Stxd.IXmlNode Parent
		{
			get
			{
				return this._parent;
			}
			set
			{
				this._parent = value;
			}
		}
		
	
		/// <summary>
		/// Unlike RequestBase, this leaves Document and Parent null until they are set.
		/// </summary>
		public SoftwareBase()
		{
		}
		public SoftwareBase(Kumaraji.Xml.Stxd.IXmlDocument document)
		{
			this._document = document;
		}
		public SoftwareBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}

		public virtual void FromXmlNode(System.Xml.XmlNode node)
		{
			if (node == null)
				throw new System.ArgumentNullException("node");

			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);

			foreach (System.Xml.XmlAttribute attribute in node.Attributes)
			{
				switch (attribute.Name)
				{
				default:
					this.OnReadAttribute(attribute.Name, attribute.Value, context);
					break;
				}
			}

			// Each child node is passed on, text and comments included. The default hook ignores
			// them, so a parse without overrides keeps nothing.
			foreach (System.Xml.XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name)
				{
				default:
					this.OnReadChildNode(childNode, context);
					break;
				}
			}
			
			this.OnAfterParse(context);
		}

		/// <summary>
		/// Returns an empty element named "software" unless another name is given. The hooks are
		/// not called on this path, so output added by a subclass appears only through WriteTo.
		/// </summary>
		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "software";

			System.Xml.XmlElement node;
			if (doc == null)
			{
				doc = new System.Xml.XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}
			
			return node;
		}

		public virtual void ReadFrom(System.Xml.XmlReader reader)
		{
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			bool isEmptyElement = reader.IsEmptyElement;
			string name = reader.Name;
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = name;
			this.OnBeforeParse(context);

			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
				default:
					this.OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}

			if (isEmptyElement)
			{
				this.OnAfterParse(context);
			} else {
				// The flag is set after the reader-based child hook because that hook has already
				// moved the reader past the child. Calling Read again would drop the node that
				// follows.
				bool passReadNext = false;
				while (passReadNext || reader.Read())
				{
					passReadNext = false;
					if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
						break;
					
					if (reader.NodeType != System.Xml.XmlNodeType.Element)
						continue;
					
					switch (reader.Name)
					{
					default:
						this.OnReadChildNode(reader, context);
						passReadNext = true;
						break;
					}
				}
				this.OnAfterParse(context);
			}
		}

		public virtual void WriteTo(System.Xml.XmlWriter writer, string name)
		{
			if (writer == null)
				throw new System.ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "software";
			
			writer.WriteStartElement(name);

			// Attributes from the hook are written before child content, since the writer cannot
			// add attributes after content has begun.
			this.OnAppendAttributes(writer);
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public override string ToString()
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;; 
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}

		protected virtual void OnBeforeParse(System.Collections.Hashtable context)
		{
		}

		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context)
		{
		}

		protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context)
		{
		}

		/// <summary>
		/// Skip consumes the element together with its subtree and lands on the next sibling, which
		/// the passReadNext flag in ReadFrom depends on.
		/// </summary>
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context)
		{
			reader.Skip();
		}

		protected virtual void OnAfterParse(System.Collections.Hashtable context)
		{
		}

		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer)
		{
		}

		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer)
		{
		}
	}
}
