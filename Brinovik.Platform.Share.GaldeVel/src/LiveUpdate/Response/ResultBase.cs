/*
 * Holds a result element with a code attribute and an optional update-list child. It is read from
 * a DOM node, an XmlReader, a stream, a file, a text reader or a string, and written back as a DOM
 * or through an XmlWriter. All Load overloads prepare an XmlTextReader and funnel into ReadFrom,
 * while ToXmlDocument builds on ToXmlNode. Parsing creates an UpdateList with this object as
 * parent and passes the document reference down. Software, a concrete subclass of SoftwareBase, is
 * declared here with pass-through constructors.
 */
namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response
{
	using System;
	using System.Text;
	using System.Collections;
	using Kumaraji.Xml.Stxd;
	using System.Xml;

	[Serializable]
	public class Software: SoftwareBase
	{
		public Software()
		{
		}
		
		public Software(IXmlDocument document): base(document)
		{
		}
		
		public Software(IXmlDocument document, IXmlNode parent): base(document, parent)
		{
		}
	}

	[Serializable]
	public abstract class ResultBase: IXmlDocument, IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _code = null;
		private UpdateList _updateList;
		
		/// <summary>
		/// With no document given, the result acts as its own document, so children created while
		/// parsing receive this object as their Document.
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

		#region IXmlObject 成員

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
		
		public string Code 
		{ 
			get { return _code; } 
			set { _code = value; } 
		}
		
		public UpdateList UpdateList 
		{ 
			get { return _updateList; } 
			set { _updateList = value; } 
		}
		

		/// <summary>
		/// Unknown attributes and children go to the protected hooks after the context records the
		/// element name.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null) throw(new ArgumentNullException("node"));
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					case "code": _code = attr.Value; break;
					default: OnReadAttribute(attr.Name, attr.Value, context); break;
				}
			}

			foreach(XmlNode subNode in node.ChildNodes)
			{
				switch(subNode.Name)
				{
					// Each update-list element creates a new UpdateList, so with duplicates the
					// last one read replaces the earlier ones.
					case "update-list":
						_updateList = new UpdateList(_document, this);
						_updateList.FromXmlNode(subNode);
						break;
					default: OnReadChildNode(subNode, context); break;
				}
			}

			OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1) name = "result";

			XmlElement el;
			
			if(doc == null)
			{
				doc = new XmlDocument();
				el = doc.CreateElement(name);
				doc.AppendChild(el);
			} 
			else 
			{
				el = doc.CreateElement(name);
			}

			// The update-list child is added only when one is set, always under the element name
			// update-list.
			DomHelper.AddAttribute(el, "code", TypeConvert.ToString(_code), null);
			
			if(_updateList != null) el.AppendChild(_updateList.ToXmlNode(doc, "update-list"));
			
			return el;
		}

		/// <summary>
		/// ToXmlNode receives a document, so it returns an unattached element, which is appended
		/// here as the root.
		/// </summary>
		public virtual System.Xml.XmlDocument ToXmlDocument()
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.AppendChild(this.ToXmlNode(doc, null));
			return doc;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null) throw(new ArgumentNullException("reader"));

			// Taken before attribute traversal, because on an attribute the reader reports the
			// attribute's name and IsEmptyElement is false.
			bool isLeaf = reader.IsEmptyElement;
			string rootName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = rootName;
			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "code": _code = reader.Value; break;
					default: OnReadAttribute(reader.Name, reader.Value, context); break;
				}
			}
			// A self-closing result has no content or end tag, so the method returns after its
			// attributes.
			if(isLeaf)
			{
				OnAfterParse(context);
				return;
			}
			// skipRead marks that a hook's Skip has already moved the reader onto the next node,
			// so Read must not run again.
			bool skipRead = false;
			while(skipRead || reader.Read())
			{
				skipRead = false;
				if(reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				};
				
				if(reader.NodeType != XmlNodeType.Element) continue;

				switch(reader.Name)
				{
					// skipRead stays false here, so the loop calls Read after UpdateList.ReadFrom
					// returns; the next node examined is the one after wherever that call leaves
					// the reader.
					case "update-list":
						_updateList = new UpdateList(_document, this);
						_updateList.ReadFrom(reader);
						break;
					default: OnReadChildNode(reader, context); skipRead = true; break;
				}
			}

			OnAfterParse(context);
		}

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw(new ArgumentNullException("writer"));

			if(name == null || name.Length < 1) name = "result";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code), null);

			// Subclass attributes are written before the update-list child because an XmlWriter
			// accepts attributes only before any child element.
			OnAppendAttributes(writer);

			if(_updateList != null) _updateList.WriteTo(writer, "update-list");

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// XmlResolver is null so external DTDs or entities are not fetched, and MoveToContent
		/// skips the declaration, comments and whitespace so ReadFrom starts on the root element.
		/// The reader is not closed here, so the stream stays with the caller.
		/// </summary>
		public virtual void Load(System.IO.Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		public virtual void Load(string fileName)
		{
			// Opens the file read-only, lets others read it at the same time, and uses a buffer of
			// 0x100000 bytes (1 MiB); the finally and using blocks close the reader and the file
			// even when parsing throws.
			using(System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 0x100000))
			{
				XmlTextReader reader = new XmlTextReader(fileStream);
				try
				{
					reader.XmlResolver = null;
					reader.MoveToContent();
					ReadFrom(reader);
				}
				finally
				{
					reader.Close();
				}
			}
		}

		public virtual void Load(System.IO.TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>
		/// Same preparation as the other overloads, reading from an in-memory string.
		/// </summary>
		public virtual void LoadXml(string xml)
		{
			XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xml));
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
			XmlWriter xmlWriter = XmlWriter.Create(sb, settings);
			WriteTo(xmlWriter, null);
			xmlWriter.Close();

			return sb.ToString();
		}


		#endregion
		
		#region 擴充點
		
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
		/// The default skips the child with its subtree; an override must also leave the reader
		/// just past the child.
		/// </summary>
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, Hashtable context)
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
		
		#endregion

	}
}
