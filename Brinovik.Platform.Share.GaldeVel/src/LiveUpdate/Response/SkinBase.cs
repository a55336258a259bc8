/*
 * Converts a "skin" XML element into an object that holds a collection of File children, and
 * converts it back. It can work through a DOM XmlNode or through a streaming XmlReader/XmlWriter.
 * Each read path builds a fresh Hashtable context holding the element name under "_NodeName", then
 * calls OnBeforeParse. Each attribute goes to OnReadAttribute. Each "file" child becomes a File
 * bound to the same document with this object as parent, and any other child goes to
 * OnReadChildNode. OnAfterParse runs last. Subclasses extend the format only through these
 * protected hooks.
 */
namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response {
	using System;
	using System.Collections;
	using System.Xml;
	using Kumaraji.Xml.Stxd;

	[Serializable]
	public abstract class SkinBase : IXmlNode
	{
		#region Private Variables
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// Parsing only appends to this collection and never clears it, so reading into the same
		/// instance twice keeps the earlier files.
		/// </summary>
		private FileCollection _files = new FileCollection();
		#endregion

		#region Public Properties
		public virtual IXmlDocument Document {
			get { return _document; } set { _document = value; }
		}
		
		public virtual IXmlNode Parent {
			get { return _parent; } set { _parent = value; }
		}
		
		public FileCollection Files {
			get {return _files;}
		}
		#endregion

		public SkinBase()
		{
		}
		
		public SkinBase(IXmlDocument document) {
			_document = document;
		}

		public SkinBase(IXmlDocument document, IXmlNode parent) {
			_document = document;
			_parent = parent;
		}

		public virtual void FromXmlNode(XmlNode node) {
			if (node == null)	throw new ArgumentNullException("node");
	      	            
	        Hashtable context = new Hashtable();
	        context["_NodeName"] = node.Name;
	        
	        OnBeforeParse(context);

	        foreach (XmlAttribute attr in node.Attributes)
	        {
	            string name = attr.Name;
	            switch (name)
	            {
	                default: OnReadAttribute(attr.Name, attr.Value, context); break;
	            }
	        }

	        foreach (XmlNode child in node.ChildNodes)
	        {
	            string cname = child.Name;
	            switch (cname)
	            {
	                case "file":
	                    File obj_file = new File(_document, this);
	                    obj_file.FromXmlNode(child);
	                    _files.Add(obj_file);
	                    break;
	                default: OnReadChildNode(child, context); break;
	            }
	        }
	        
	        OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
			// A null or empty name falls back to "skin".
			if (name == null || name.Length < 1)	name = "skin";
	        
	        XmlElement xml_node;

	        // With no document, a new one is created and the element becomes its root. Otherwise
	        // the element is created but not attached, so the caller must append the returned
	        // node.
	        if (doc == null)
	        {
	            doc = new XmlDocument();
	            xml_node = doc.CreateElement(name);
	            doc.AppendChild(xml_node);
	        }
	        else
	        {
	            xml_node = doc.CreateElement(name);
	        }
	        
	        foreach (File item in _files)		xml_node.AppendChild(item.ToXmlNode(doc, "file"));
	
			return xml_node;
		}

		public virtual void ReadFrom(XmlReader reader) {
			if (reader == null)	throw new ArgumentNullException("reader");

			// IsEmptyElement and Name are captured before MoveToNextAttribute, which repositions
			// the reader. An empty element such as <skin/> has no end tag, so it must return right
			// after the attributes.
			bool is_empty = reader.IsEmptyElement;
			string node_name = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = node_name;
			
			OnBeforeParse(context);

			while (reader.MoveToNextAttribute())
			{
				string name = reader.Name;
				switch (name)
				{
					default: OnReadAttribute(reader.Name, reader.Value, context); break;
				}
			}
			
			if (is_empty)
			{
				OnAfterParse(context);
				return;
			}
			
			// The default OnReadChildNode calls Skip, which already leaves the reader on the next
			// node. This flag stops the loop from calling Read again and passing over that node
			// unseen.
			bool not_read = false;
			
			while (not_read || reader.Read())
			{
				not_read = false;
				// The first EndElement reached at this level ends the loop. Text, comments and
				// other non-element nodes are ignored.
				if (reader.NodeType == XmlNodeType.EndElement)	break;
				if (reader.NodeType != XmlNodeType.Element)	continue;
			
				switch (reader.Name)
				{
					case "file":
						File obj_file = new File(_document, this);
						obj_file.ReadFrom(reader);
						_files.Add(obj_file);
						break;
					default: OnReadChildNode(reader, context); not_read = true; break;
				}
			}

			OnAfterParse(context);
		}

		public virtual void WriteTo(XmlWriter writer, string name) {
			if (writer == null)	throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1)	name = "skin";
			
			writer.WriteStartElement(name);

            // Hook attributes must be written before any child element, because XmlWriter accepts
            // attributes only while the start tag is still open.
            OnAppendAttributes(writer);

            foreach (File item in _files)		item.WriteTo(writer, "file");

            OnAppendChildNodes(writer);
            
			writer.WriteEndElement();
		}
		
		public override string ToString() {
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, settings);

			// Passing null makes the element name "skin". The output has no indentation and no XML
			// declaration.
			WriteTo(writer, null);

			writer.Close();
			
			return builder.ToString();
		}

		#region Abstract Parsing Methodology Methods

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
        /// Skip consumes the unknown element with its whole subtree, so ReadFrom treats the reader
        /// as already advanced.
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
