/*
 * Turns a "result" element that may hold one payment child into an object and writes it back out.
 * DOM input goes through FromXmlNode; streamed input goes through ReadFrom, which the Load
 * overloads and LoadXml call once the reader is on the root. Output can be built as an XmlNode or
 * XmlDocument or streamed to an XmlWriter, and ToString takes the writer path. Attributes and
 * unrecognized children are handed to protected hooks that share one Hashtable per parse.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendInvalidPaymentInfo.Response
{
	///<summary>
	///Basic type for xml node 'result'.
	///</summary>
	[Serializable]
	public abstract class ResultBase : IXmlDocument, IXmlNode
	{
		#region Inline Type Fields
		#endregion

		#region Constructs
		///<summary>Basic constructor</summary>
		public ResultBase()
		{
			// Standing alone, the object acts as its own document and passes itself as document to
			// the payment child it creates.
			_document = this;
		}

		///<summary>Basic constructor</summary>
		public ResultBase(IXmlDocument document)
		{
			_document = document;
		}

		///<summary>Basic constructor</summary>
		public ResultBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Fields
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// Null until a payment element is parsed or assigned; while null, no payment element is
		/// written.
		/// </summary>
		private Payment _payment;
		#endregion

		#region Public Properties
		/// <summary>Document.</summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		/// <summary>Parent xml node.</summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		/// <summary>
		/// Node payment not optional
		/// </summary>
		public Payment Payment
		{
			get { return _payment; }
			set { _payment = value; }
		}
		#endregion

		#region Read from a xml node
		///<summary>Read from a xml node.</summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			// A new context per parse, holding the element name under "_NodeName" for the hooks.
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			
			XmlAttributeCollection xmlAttrColl = node.Attributes;
			// Every attribute falls through to OnReadAttribute, since no attribute name is matched
			// here.
			foreach (XmlAttribute xmlAttr in xmlAttrColl)
			{
				switch (xmlAttr.Name)
				{
				default:
					OnReadAttribute(xmlAttr.Name, xmlAttr.Value, context);
					break;
				}
			}

			XmlNodeList xmlChildNodes = node.ChildNodes;
			// Non-element nodes such as text and whitespace sit in ChildNodes too; with unknown
			// elements they go to OnReadChildNode.
			foreach (XmlNode child in xmlChildNodes)
			{
				switch (child.Name)
				{
				case "payment":
					// Each payment element creates a fresh object, so with duplicates the last one
					// parsed remains.
					_payment = new Payment(_document, this);
					_payment.FromXmlNode(child);
					break;
				default:
					OnReadChildNode(child, context);
					break;
				}
			}
			OnAfterParse(context);
		}
		#endregion

		#region Write to a xml node
		///<summary>Write to a xml node.</summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name becomes "result".
			if (name == null || name.Length < 1)
				name = "result";

			XmlElement _node;
			if (doc == null)
			{
				// With no document, a new one is made and the element is set as its root, so the
				// returned node has an owner.
				doc = new XmlDocument();
				_node = doc.CreateElement(name);
				doc.AppendChild(_node);
			}
			else
			{
				// With a document given, the element is left unattached and the caller must append
				// it.
				_node = doc.CreateElement(name);
			}

			if (_payment != null)
				_node.AppendChild(_payment.ToXmlNode(doc, "payment"));
			return _node;
		}
		#endregion

		#region To a xml file
		///<summary>Write to a xml document and return it.</summary>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// The element is only created inside ToXmlNode for this document; appending it here
			// makes it the root.
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}
		#endregion

		#region Read from a xml reader
		///<summary>Read from a xml reader.</summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Saved before the attribute loop, because on an attribute the reader reports the
			// attribute's Name and IsEmptyElement is false.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);
			
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
				default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}

			// A self-closing <result/> ends here; reading on would consume the parent's nodes.
			if (isEmptyElement)
			{
				OnAfterParse(context);
				return;
			}

			// After a default child, Skip already sits on the next node, so the flag makes the
			// loop reuse it instead of calling Read.
			bool reserveCurrentNode = false;
			while (reserveCurrentNode || reader.Read())
			{
				reserveCurrentNode = false;

				// Only this element's own end tag can show up here, because every child element is
				// consumed in full; the reader is left on that tag.
				if (reader.NodeType == XmlNodeType.EndElement)
					break;
				if (reader.NodeType != XmlNodeType.Element)
					continue;

				switch (reader.Name)
				{
				case "payment":
					_payment = new Payment(_document, this);
					// The next Read assumes the payment's ReadFrom finished on that element's last
					// node.
					_payment.ReadFrom(reader);
					break;
				default:
					OnReadChildNode(reader, context);
					reserveCurrentNode = true;
					break;
				}
			}
			OnAfterParse(context);
		}
		#endregion

		#region Write to a xml writer
		///<summary>Write to a xml writer.</summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "result";

			writer.WriteStartElement(name);
			OnAppendAttributes(writer);
			if (_payment != null)
				_payment.WriteTo(writer, "payment");
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		#endregion


		#region Load from a file

		/// <summary>Read from a file.</summary>
		public virtual void Load(Stream stream)
		{
			XmlTextReader xmlReader = new XmlTextReader(stream);
			// Disables resolving of external DTDs and entities in the input.
			xmlReader.XmlResolver = null;
			// Positions on the root element, the node ReadFrom reads name and attributes from.
			xmlReader.MoveToContent();
			ReadFrom(xmlReader);
		}

		/// <summary>Read from a file.</summary>
		public virtual void Load(string fileName)
		{
			// The using block disposes the read-only file stream on any exit, including an
			// exception from ReadFrom; the reader's own Close is reached only after a successful
			// read.
			using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024))
			{
				XmlTextReader xmlReader = new XmlTextReader(fileStream);
				xmlReader.XmlResolver = null;
				xmlReader.MoveToContent();
				ReadFrom(xmlReader);
				xmlReader.Close();
			}
		}

		/// <summary>Read from a file.</summary>
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader xmlReader = new XmlTextReader(txtReader);
			xmlReader.XmlResolver = null;
			xmlReader.MoveToContent();
			ReadFrom(xmlReader);
		}
		
		/// <summary>Read from Xml string.</summary>
		public virtual void LoadXml(string xml)
		{
			XmlTextReader xmlReader = new XmlTextReader(new StringReader(xml));
			xmlReader.XmlResolver = null;
			xmlReader.MoveToContent();
			ReadFrom(xmlReader);
		}

		/// <summary>Returns XML data contained in this node.</summary>
		public override string ToString() {
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			// A single line with no XML declaration; an empty object gives <result />.
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();

			XmlWriter xw = XmlWriter.Create(sb, settings);
			WriteTo(xw, null);
			// Closing flushes the writer so sb holds the whole output.
			xw.Close();

			return sb.ToString();
		}
		#endregion


		#region Overridable Methods
		///<summary>Called before parsing all the attributes and child nodes.</summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{}

		///<summary>Read attribute and value.</summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{}

		///<summary>Read child node using DOM mode.</summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{}

		///<summary>Read child node using XmlReader, reader.Read should be invoked here.</summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// The default skips the child and its subtree. Overrides must also advance past the
			// child, or the loop, which does not call Read again, hands the same element back.
			reader.Skip();
		}

		///<summary>Call after parsing the entire node.</summary>
		protected virtual void OnAfterParse(Hashtable context)
		{}

		///<summary>Write attributes.</summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{}

		///<summary>Write child nodes.</summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{}
		#endregion
	}
}
