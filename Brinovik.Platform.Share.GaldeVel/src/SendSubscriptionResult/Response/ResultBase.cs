/*
 * Maps a result XML element, whose only recognised child is a subscription element, to and from an
 * object, either through DOM nodes or through a streaming XmlReader and XmlWriter. Both read paths
 * build a fresh Hashtable context holding the element name under "_NodeName" and pass it to
 * OnBeforeParse, OnReadAttribute, OnReadChildNode and OnAfterParse in that order, so subclasses
 * can take extra attributes and children. The Load overloads and LoadXml each set up an
 * XmlTextReader and hand off to ReadFrom. The writing paths emit the element and fall back to the
 * name "result" when none is given.
 */
namespace Brinovik.Platform.Share.GaldeVel.SendSubscriptionResult.Response
{
	using System;
	using System.IO;
	using System.Text;
	using System.Xml;

	[Serializable]
	public abstract class ResultBase : Kumaraji.Xml.Stxd.IXmlDocument, Kumaraji.Xml.Stxd.IXmlNode
	{

		private Kumaraji.Xml.Stxd.IXmlDocument _document = null;

		public virtual Kumaraji.Xml.Stxd.IXmlDocument Document
		{
			get
			{
				return _document;
			}
			set
			{
				_document = value;
			}
		}

		private Kumaraji.Xml.Stxd.IXmlNode _parent = null;
		public virtual Kumaraji.Xml.Stxd.IXmlNode Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}

		private Subscription _subscription;
		public Subscription Subscription
		{
			get
			{
				return _subscription;
			}
			set
			{
				_subscription = value;
			}
		}

		public ResultBase()
		{
			// With no document supplied, the object acts as its own document, and this same
			// reference is handed to any Subscription it creates.
			_document = this;
		}

		public ResultBase(Kumaraji.Xml.Stxd.IXmlDocument document)
		{
			_document = document;
		}

		public ResultBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}


		public virtual void FromXmlNode(System.Xml.XmlNode node)
		{
			if (node == null) throw new System.ArgumentNullException("node");
            System.Collections.Hashtable htContext = new System.Collections.Hashtable();
            htContext["_NodeName"] = node.Name;
			this.OnBeforeParse(htContext);

			foreach (System.Xml.XmlAttribute nodeAttribute in node.Attributes)
			{
				switch (nodeAttribute.Name)
				{
					default:
						this.OnReadAttribute(nodeAttribute.Name, nodeAttribute.Value, htContext); break;
				}
			}

			foreach (System.Xml.XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name)
				{
						// A repeated subscription child replaces the earlier one, so the last one
						// wins.
						case "subscription":
							_subscription = new Subscription(_document, (Kumaraji.Xml.Stxd.IXmlNode)this);
							_subscription.FromXmlNode(childNode);
							break;
						default:
							this.OnReadChildNode(childNode, htContext); break;
				}
			}
			this.OnAfterParse(htContext);
		}

		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1) name = "result";

			System.Xml.XmlElement node;
			// With no document, a new one is created and the element becomes its root; otherwise
			// the caller must append the returned node itself.
			if (doc == null)
			{ // this element should be a root xml element.
				doc = new System.Xml.XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}
			if ( _subscription != null ) node.AppendChild(_subscription.ToXmlNode(doc, "subscription"));
			return node;
		}

		public virtual System.Xml.XmlDocument ToXmlDocument()
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			// A document is passed in, so ToXmlNode does not append the node, and it is appended
			// here as the root.
			doc.AppendChild(this.ToXmlNode(doc, null));
			return doc;
		}

		public virtual void ReadFrom(System.Xml.XmlReader reader)
		{
			if (reader == null) throw new System.ArgumentNullException("reader");
			// This is read before moving to the attributes, because once the reader sits on an
			// attribute IsEmptyElement no longer describes the element.
			bool isEmpty = reader.IsEmptyElement;
			string name = reader.Name;
            System.Collections.Hashtable htContext = new System.Collections.Hashtable();
            htContext["_NodeName"] = name;
			this.OnBeforeParse(htContext);

			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					default:
						this.OnReadAttribute(reader.Name, reader.Value, htContext); break;
				}
			}

			// An empty element such as <result/> has no children, so the child loop is skipped
			// while the after-parse hook still runs.
			if (isEmpty)
			{
				this.OnAfterParse(htContext);
				return;
			}

            // Set after the default hook has consumed a child, which leaves the reader already on
            // the next node; calling Read again there would skip a sibling.
            bool videAhead = false;
			while (videAhead || reader.Read())
			{
				videAhead = false;
				// Nested elements are consumed by their own readers, so the first end element
				// reached here closes this element.
				if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
				{
					break;
				}
				else if (reader.NodeType != System.Xml.XmlNodeType.Element)
				{
					// Text, whitespace and comments between children are ignored.
					continue;
				}

				switch (reader.Name)
				{
						case "subscription":
							_subscription = new Subscription(_document, (Kumaraji.Xml.Stxd.IXmlNode)this);
							_subscription.ReadFrom(reader);
							break;
						default: 
						    this.OnReadChildNode(reader, htContext);
                            videAhead = true;
                            break;
				}
			}
			this.OnAfterParse(htContext);
		}

		public virtual void WriteTo(System.Xml.XmlWriter writer, string name)
		{
			if (writer == null) throw new System.ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "result";

			writer.WriteStartElement(name);
			// Attributes must come right after WriteStartElement, before any child content is
			// written.
			this.OnAppendAttributes(writer);
			if ( _subscription != null ) _subscription.WriteTo(writer, "subscription");
			this.OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		public virtual void Load(Stream stream)
		{
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stream);
			// Clearing the resolver stops external resources named in the document from being
			// fetched.
			reader.XmlResolver = null;
			// Skips the declaration, comments and whitespace so ReadFrom starts on the root
			// element.
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		public virtual void Load(string fileName)
		{
			// Opens the file read-only with a 1,048,576-byte (1024 × 1024) buffer, letting other
			// readers share it, and the finally block closes it even if parsing throws.
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open
				, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1024 * 1024));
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

		public virtual void Load(TextReader txtReader)
		{
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		public virtual void LoadXml(string xml)
		{
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// Writes compact XML with no declaration under the default name, so an instance with no
		/// subscription and no hook output gives "&lt;result /&gt;".
		/// </summary>
		public override string ToString()
		{
			System.Xml.XmlWriterSettings xmlWriterSettings = new System.Xml.XmlWriterSettings();
			xmlWriterSettings.Indent = false;
			xmlWriterSettings.OmitXmlDeclaration = true;
			StringBuilder sbxml = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sbxml, xmlWriterSettings);
			WriteTo(writer, null);
			writer.Close();
			return sbxml.ToString();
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
		/// The default skips the whole child subtree; an override must likewise leave the reader
		/// past the child, because ReadFrom will not call Read again before looking at the next
		/// node.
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
