/*
 * Maps an XML result element, holding a code attribute and an optional roaming-infos child, to and
 * from an object. FromXmlNode parses a DOM node. ReadFrom streams from an XmlReader positioned on
 * the element, and the Load and LoadXml overloads open a reader, move it to content and call
 * ReadFrom. ToXmlNode and WriteTo emit the same shape, and ToXmlDocument and ToString are built on
 * them. Protected hooks let subclasses see a per-parse context and handle unknown attributes and
 * children, while any RoamingInfos child receives the owner document with this object as its
 * parent.
 */
using System;
using System.Text;
using System.Collections;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response
{
	/// <summary>
	/// XmlObject data Result
	/// </summary>
    [Serializable]
	public abstract class ResultBase : IXmlDocument, IXmlNode
    {
    	/// <summary>
		/// owner document
		/// </summary>
		private IXmlDocument _document = null;
		/// <summary>
		/// Xml Pointer Parent
		/// </summary>
		private IXmlNode _parent = null;
		/// <summary>
		/// code
		/// </summary>
		public string Code				// code
		{
			get{ return _code; }
			set{ _code = value; }
		}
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

		/// <summary>
		/// code
		/// </summary>
		private string _code = null;

		/// <summary>
		/// roaming-infos
		/// </summary>
		private RoamingInfos _roamingInfos;
		public RoamingInfos RoamingInfos
		{
			get{ return _roamingInfos; }
			set{ _roamingInfos = value; }
		}

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public ResultBase()
		{
		    // With no owner given, the object acts as its own document, so children created while
		    // parsing receive it as their Document.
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
		/// Xml Object from XmlNode(Xml Node Object).
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) throw new ArgumentNullException("node");

			// One context table is shared by every hook during a single parse; _NodeName holds the
			// element name before any attribute is read.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					case "code":
						_code = attr.Value;
						break;
					default :
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			
			foreach(XmlNode n in node.ChildNodes)
			{
				switch(n.Name)
				{
					case "roaming-infos":
                        // Each roaming-infos child builds a fresh RoamingInfos that replaces any
                        // earlier one, so with duplicates only the last one is kept.
                        _roamingInfos = new RoamingInfos(_document, this);
                        _roamingInfos.FromXmlNode(n);
						break;
					default:
						this.OnReadChildNode(n, context);
						break;
				}
			}
			
			this.OnAfterParse(context);
		}

		/// <summary>
		/// Xml Object to XmlNode(Xml Node Object).
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "result".
			if (name == null || name.Length < 1) name = "result";
			XmlElement node;
			// Without a document, one is created and the element becomes its root; with a
			// document, the element is only created and the caller must attach it.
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

			DomHelper.AddAttribute(node, "code", TypeConvert.ToString(_code), null);
			
			if (_roamingInfos != null) node.AppendChild(_roamingInfos.ToXmlNode(doc, "roaming-infos"));

			return node;
		}

		/// <summary>
		/// Xml Object to XmlDocument(Xml Document Object).
		/// </summary>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// ToXmlNode receives a document here, so it does not append the element itself; this
			// line makes it the root.
			doc.AppendChild(this.ToXmlNode(doc, null));
			return doc;
		}

		/// <summary>
		/// XmlReader(Xml Reader Object) to Object.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			// status
			bool isEmpty = reader.IsEmptyElement;
			// The emptiness flag and the name are taken before the attribute loop moves the reader
			// onto attributes, where both would describe an attribute instead.
			string _nodename = reader.Name;			// name of current object node

			Hashtable context = new Hashtable();
			context["_NodeName"] = _nodename;
			this.OnBeforeParse(context);

			// read xml
			while(reader.MoveToNextAttribute()) // attributes
			{
				switch(reader.Name)
				{
					case "code":
						_code = reader.Value;
						break;
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// is <abc />
			if(isEmpty) 
			{
				// For a self-closing element there are no children, so parsing ends with the
				// reader still on the element.
				this.OnAfterParse(context);
				return;
			}

			// childnodes
			bool skipped = false;
			// skipped is set when the unknown-child hook has already moved the reader past a
			// child. The next pass then examines the current node instead of calling Read again,
			// which would pass over a sibling.
			while(skipped || reader.Read())
			{
				skipped = false;

				// end tag </abc>
				if(reader.NodeType == XmlNodeType.EndElement) 
				{
					// An end tag at this level ends the loop, leaving the reader on the element's
					// closing tag.
					break;
				}

				// Text, whitespace and comments between child elements are ignored.
				if(reader.NodeType != XmlNodeType.Element) continue;

				switch(reader.Name)
				{
					case "roaming-infos":
                        _roamingInfos = new RoamingInfos(_document, this);
                        _roamingInfos.ReadFrom(reader);
						break;
					default:
						this.OnReadChildNode(reader, context);
						skipped = true;
						break;
				}
			}
			
			this.OnAfterParse(context);
		}

		/// <summary>
		/// Object to XmlWriter(Xml Writer Object).
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "result";
			
			writer.WriteStartElement(name);
			
			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code), null);
			// Hook output is written after the built-in attribute and child, so subclass content
			// follows it inside the same element.
			this.OnAppendAttributes(writer);
			
			if (_roamingInfos != null) _roamingInfos.WriteTo(writer, "roaming-infos");
			this.OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Load the specified Stream.
		/// </summary>
		public virtual void Load(System.IO.Stream stream)
		{
			// This overload does not close the reader, so the stream stays open for the caller.
			XmlTextReader reader = new XmlTextReader(stream);
			// A null resolver keeps the reader from fetching external DTDs or entities, and
			// MoveToContent skips the declaration and whitespace so ReadFrom starts on the root
			// element.
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		public virtual void Load(string fileName)
		{
			System.IO.FileMode fileMode = System.IO.FileMode.Open;
			System.IO.FileAccess fileAccess = System.IO.FileAccess.Read;
			System.IO.FileShare fileShare = System.IO.FileShare.Read;

			// The file is opened read-only, with read sharing and a 1048576-byte buffer; the
			// finally block closes the reader even if parsing throws.
			XmlTextReader reader = new XmlTextReader(new System.IO.FileStream(fileName, fileMode, fileAccess, fileShare, 1048576));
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

		public virtual void Load(System.IO.TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		public virtual void LoadXml(string xml)
		{
			XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>
		/// Object to Xml String.
		/// </summary>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			// Closing the writer flushes its buffered output into the builder before the string is
			// taken.
			writer.Close();
			return sb.ToString();
		}



		#region Method for subclass ...
		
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
		/// The reader variant must leave the reader past the unknown child; ReadFrom depends on
		/// this through its skipped flag, and the default Skip satisfies it.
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


		#endregion
	}
}
