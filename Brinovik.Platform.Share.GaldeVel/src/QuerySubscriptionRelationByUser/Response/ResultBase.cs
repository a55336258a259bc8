/*
 * Reads and writes a result element that carries a code attribute and at most one subscription
 * child. It also acts as a root document that can load itself from a stream, a file, a text reader
 * or a string. Each Load variant builds an XmlTextReader, moves it to the root element with
 * MoveToContent and hands it to ReadFrom; FromXmlNode does the same work from a DOM node. Parsing
 * runs OnBeforeParse, passes unknown attributes and children to the hooks with a per-call
 * Hashtable, and ends with OnAfterParse. Output goes through ToXmlNode, ToXmlDocument, WriteTo or
 * ToString, with "result" as the default element name.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionRelationByUser.Response
{
	[Serializable]
	public abstract class ResultBase : IXmlDocument, IXmlNode
	{
		/// <summary>
		/// A result made this way is its own document, so the subscription it parses gets this
		/// object as both its document and its parent.
		/// </summary>
		public ResultBase()
		{
			this._document = this;
		}

		public ResultBase(IXmlDocument document)
		{
			this._document = document;
		}
		public ResultBase(IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}

		private IXmlDocument _document = null;
		public virtual IXmlDocument Document
		{
			get { return this._document; }
			set { this._document = value; }
		}

		private IXmlNode _parent = null;
		public virtual IXmlNode Parent
		{
			get { return this._parent; }
			set { this._parent = value; }
		}

		private System.String _code = null;
		public System.String Code
		{
			get { return this._code; }
			set { this._code = value; }
		}

		/// <summary>
		/// Null until a subscription child is read or the property is set; while it is null, no
		/// subscription element is written.
		/// </summary>
		private Subscription _subscription;
		public Subscription Subscription
		{
			get { return (this._subscription); }
			set { this._subscription = value; }
		}

		public virtual void FromXmlNode(System.Xml.XmlNode node)
		{
			if(node == null) throw new System.ArgumentNullException("node");
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;

			this.OnBeforeParse(context);

			foreach(System.Xml.XmlAttribute xmlAttribute in node.Attributes)
			{
				switch(xmlAttribute.Name)
				{
					case "code":
						this._code = xmlAttribute.Value;
						break;
					default:
						this.OnReadAttribute(xmlAttribute.Name, xmlAttribute.Value, context);
						break;
				}
			}
			
			foreach(System.Xml.XmlNode xmlChildNode in node.ChildNodes)
			{
				switch(xmlChildNode.Name)
				{
					// A later subscription child replaces an earlier one, so with two such
					// children only the second is kept.
					case "subscription":
						this._subscription = new Subscription(this._document, this);
						this._subscription.FromXmlNode(xmlChildNode);
						break;
					default:
						this.OnReadChildNode(xmlChildNode, context);
						break;
				}
			}

			this.OnAfterParse(context);
		}

		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1) name = "result";
			System.Xml.XmlElement node;
			// With no document, a new one is made and the element becomes its root; with a
			// document, the element is returned unattached.
			if(doc == null)
			{
				doc = new System.Xml.XmlDocument();
				node = doc.CreateElement( name );
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(node, "code", TypeConvert.ToString(this._code));
			// The code value goes to the attribute helper even when it is null, but the
			// subscription is written only when present.
			if(this._subscription != null) node.AppendChild(this._subscription.ToXmlNode(doc, "subscription"));
			return node;
		}

		/// <summary>
		/// ToXmlNode receives a document here, so it leaves the element unattached, and this method
		/// appends it as the root. Hook output is not included.
		/// </summary>
		public virtual System.Xml.XmlDocument ToXmlDocument()
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.AppendChild(this.ToXmlNode(doc, null));
			return doc;
		}

		public virtual void ReadFrom(System.Xml.XmlReader reader)
		{
			if(reader == null) throw new System.ArgumentNullException("reader");
			// Taken before moving onto attributes, since that changes Name and makes
			// IsEmptyElement false.
			bool emptyNode = reader.IsEmptyElement;
			string elementName = reader.Name;
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = elementName;

			this.OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "code":
						this._code = reader.Value;
						break;
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			if(emptyNode) // 元素没有子节点
			{
				this.OnAfterParse(context);
				return;
			}

			bool skipped = false;
			while(skipped || reader.Read())
			{
				skipped = false;
				if(reader.NodeType == System.Xml.XmlNodeType.EndElement)
				{
					break;
				}

				if(reader.NodeType != System.Xml.XmlNodeType.Element)
				{
					continue;
				}

				switch(reader.Name)
				{
					// The subscription's ReadFrom leaves the reader on that element's end tag, or
					// on the element itself when empty, so skipped stays false and the next Read
					// moves past it.
					case "subscription":
						this._subscription = new Subscription(this._document, this);
						this._subscription.ReadFrom(reader);
						break;
					default:
						this.OnReadChildNode(reader, context);
						skipped = true;
						break;
				}
			}

			this.OnAfterParse(context);
		}

		public virtual void WriteTo(System.Xml.XmlWriter writer, string name)
		{
			if(writer == null) throw new System.ArgumentNullException("writer");
			if(name == null || name.Length < 1) name = "result";

			writer.WriteStartElement(name);

			// The code attribute and hook attributes must be written before the subscription
			// child, since an XmlWriter accepts attributes only before content.
			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(this._code));

			this.OnAppendAttributes(writer);

			if(this._subscription != null) this._subscription.WriteTo(writer, "subscription");

			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// The reader is never closed here, so the stream stays open and the caller keeps ownership
		/// of it.
		/// </summary>
		public virtual void Load(System.IO.Stream stream)
		{
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stream);
			// A null resolver means external resources named in the input, such as an external
			// DTD, are not fetched.
			reader.XmlResolver = null;
			// MoveToContent passes over the declaration, comments and whitespace, so ReadFrom
			// starts on the root element and reads its name and attributes.
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		public virtual void Load(string fileName)
		{
			// Opens the file read-only with a 1024*1024 = 1,048,576-byte buffer and lets other
			// readers share it. The finally block closes the XML reader, and the using block
			// closes the file, even if parsing throws.
			using(System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1024*1024))
			{
				System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(fileStream);
				try
				{
					reader.XmlResolver = null;
					reader.MoveToContent();
					this.ReadFrom(reader);
				}
				finally
				{
					reader.Close();
				}
			}
		}

		public virtual void Load(System.IO.TextReader txtReader)
		{
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// The string is wrapped in a StringReader, so a null xml fails with ArgumentNullException
		/// before any parsing.
		/// </summary>
		public virtual void LoadXml(string xml)
		{
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// Writes through WriteTo as a single "result" element, with no indentation and no XML
		/// declaration.
		/// </summary>
		public override string ToString()
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(buffer, settings);
			this.WriteTo(writer, null);
			writer.Close();
			return buffer.ToString();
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
		/// Skips the whole unknown child, so ReadFrom's loop must not call Read again afterward.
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
