/*
 * Represents a result element with one code attribute that can also act as its own XML document.
 * The Load overloads and LoadXml each wrap their input in an XmlTextReader with no resolver, move
 * to the root element and call ReadFrom. FromXmlNode is the DOM counterpart, and ToXmlDocument,
 * ToXmlNode, WriteTo and ToString produce output. Unknown attributes and child content go to
 * overridable hooks that share a per-parse Hashtable, and only WriteTo calls the append hooks.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RetrieveAccountPassword.Response
{
	[Serializable]
	public abstract class ResultBase : IXmlDocument, IXmlNode
	{
		public virtual Kumaraji.Xml.Stxd.IXmlDocument Document
		{
			get {return _document;}
			set {_document = value;}
		}
		private IXmlDocument _document = null;
		public virtual Kumaraji.Xml.Stxd.IXmlNode Parent
		{
			get {return _parent;}
			set {_parent = value;}
		}
		private IXmlNode _parent = null;

		public string Code
		{
			get {return _code;}
			set {_code = value;}
		}
		private string _code = null;


		/// <summary>
		/// With no document given, the result serves as its own document; the other constructors
		/// take the document from the caller.
		/// </summary>
		public ResultBase()
		{
			_document = this;
		}

		public ResultBase(IXmlDocument document)
		{
			_document = document;
		}

		public ResultBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}


		/// <summary>
		/// Code changes only when a code attribute is present; every child node, text included,
		/// goes to OnReadChildNode.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)
			{
				throw new ArgumentNullException("node");
			}

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			foreach(XmlAttribute child in node.Attributes)
			{
				switch(child.Name)
				{
					case "code":
						_code = child.Value;
						break;

					default:
						OnReadAttribute(child.Name, child.Value, context);
						break;
				}
			}

			foreach(XmlNode child in node.ChildNodes)
			{
				switch(child.Name)
				{
					default:
						OnReadChildNode(child, context);
						break;
				}
			}

			OnAfterParse(context);
		}


		/// <summary>
		/// A supplied doc gets an unattached element, while a null doc gets a new document with the
		/// element as its root.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if((name == null) || (name.Length < 1)) name = "result";

			XmlElement output;
			if(doc == null)
			{
				doc = new XmlDocument();
				output = doc.CreateElement(name);
				doc.AppendChild(output);
			}
			else
			{
				output = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(output, "code", TypeConvert.ToString(_code));

			return output;
		}


		/// <summary>
		/// doc is non-null, so ToXmlNode returns an unattached element, which this line makes the
		/// document's root.
		/// </summary>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(this.ToXmlNode(doc, null));
			return doc;
		}


		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			bool empty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);

			for(bool next=false; next|reader.MoveToNextAttribute();)
			{
				next = false;
				switch(reader.Name)
				{
					case "code":
						_code = reader.Value;
						break;

					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			if(empty) {OnAfterParse(context); return;}

			// After a hook call, next skips Read because the hook has already moved past the
			// child; the loop ends on this element's end tag.
			for(bool next=false; (next)||reader.Read();)
			{
				next = false;

				if(reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}

				if(reader.NodeType != XmlNodeType.Element) continue;

				switch(reader.Name)
				{
					default:
						OnReadChildNode(reader, context);
						next = true;
						break;
				}
			}

			OnAfterParse(context);
		}


		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			if((name == null) || (name.Length < 1)) name = "result";

			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code));

			OnAppendAttributes(writer);

			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}


		public virtual void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// A null resolver stops external resources such as DTDs from being fetched, and
			// MoveToContent skips the declaration, comments and whitespace so ReadFrom starts on
			// the root element. The reader is not closed, so the stream stays open.
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}


		public virtual void Load(string fileName)
		{
			// The file is opened read-only with shared reading and a 1024 * 1024 byte buffer;
			// using closes it even when parsing throws.
			using(FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024))
			{
				XmlTextReader reader = new XmlTextReader(fs);
				reader.XmlResolver = null;
				reader.MoveToContent();
				ReadFrom(reader);
			}
		}


		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}


		/// <summary>
		/// A null xml makes the StringReader constructor throw ArgumentNullException before parsing
		/// starts.
		/// </summary>
		public virtual void LoadXml(string xml)
		{
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}


		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}



		protected virtual void OnBeforeParse(Hashtable context)
		{}

		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{}

		/// <summary>
		/// FromXmlNode
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{}

		/// <summary>
		/// ReadFrom
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip consumes the child and its descendants; an override must advance past the child
			// too, or ReadFrom meets it again without end.
			reader.Skip();
		}

		protected virtual void OnAfterParse(Hashtable context)
		{}


		protected virtual void OnAppendAttributes(XmlWriter writer)
		{}

		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{}
	}
}
