namespace VelleRa.ExtensionSetting {
    using System;
    using System.Xml;
    using System.Text;
    using System.Collections;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// ToolsBase is the base class to support for reading/writing configuration .xml file
    /// </summary>
    [Serializable]
    public abstract class ToolsBase : IXmlNode {

        /// <summary>
        /// document
        /// </summary>
        private IXmlDocument _document = null;

        /// <summary>
        /// parent
        /// </summary>
        private IXmlNode _parent = null;

        /// <summary>
        /// Gets or sets document.
        /// </summary>
		public virtual IXmlDocument Document {
			get {
				return _document;
			}
			set {
				_document = value;
			}
		}

        /// <summary>
        /// Gets or sets parent.
        /// </summary>
		public virtual IXmlNode Parent {
			get {
				return _parent;
			}
			set {
				_parent = value;
			}
		}

        /// <summary>
        /// _ref_OutSideTools
        /// </summary>
		private OutSideToolCollection _ref_OutSideTools = new OutSideToolCollection();

        /// <summary>
        /// Gets the OutSideTools
        /// </summary>
		public OutSideToolCollection OutSideTools {
			get {
				return this._ref_OutSideTools;
			}
		}

        #region .ctor

        /// <summary>
        /// constructor
        /// </summary>
		public ToolsBase() {}

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="document">document</param>
		public ToolsBase(IXmlDocument document) {
			this._document = document;
		}

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="document">document</param>
        /// <param name="parent">parent</param>
		public ToolsBase(IXmlDocument document, IXmlNode parent) {
			this._document = document;
			this._parent = parent;
		}

        #endregion .ctor

        #region public methods

        /// <summary>
        /// load node
        /// </summary>
        /// <param name="node">node</param>
        /// <exception cref="StxdParsingException">failed to parse xml node</exception>
        public virtual void FromXmlNode(XmlNode node) {
            if (node == null) {
				throw new ArgumentNullException("node");				
			}

			// The context carries the element name to every hook, so one subclass can serve
			// elements written under different names.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			//attribute
			foreach(XmlAttribute _attr in node.Attributes) {
				// No attribute is defined for this element; every attribute goes to
				// OnReadAttribute.
				switch (_attr.Name) {
					default:
						OnReadAttribute(_attr.Name, _attr.Value, context);
						break;
				}
			}
			//child nodes
			foreach (XmlNode _xn in node.ChildNodes) {
				switch (_xn.Name) {
					case "out-side-tool":
						{
							// Each tool shares this document and gets this object as its parent.
							OutSideTool __sub = new OutSideTool(_document, this);
							__sub.FromXmlNode(_xn);
							// Tools are appended in document order and duplicates are kept.
							// Entries already in the list are not cleared first.
							this._ref_OutSideTools.Add(__sub);
							break;
						}
					default:
						// ChildNodes also yields text, comments and whitespace; everything but
						// out-side-tool goes to the hook.
						OnReadChildNode(_xn, context);
						break;
				}
			}

			OnAfterParse(context);
		}

        /// <summary>
        /// create node
        /// </summary>
        /// <param name="doc">document</param>
        /// <param name="name">name of node</param>
        /// <returns></returns>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
            if (name == null || name.Length < 1) {
				name = "tools";
			}
			XmlElement _xe = null;
			if (doc == null) {
				doc = new XmlDocument();
				_xe = doc.CreateElement(name);
				doc.AppendChild(_xe);
			} else {
				_xe = doc.CreateElement(name);
			}

			//add sub element
			foreach(OutSideTool __sub in this._ref_OutSideTools) {
				// Every tool is written as out-side-tool, the name both readers match. Unlike
				// WriteTo, no hook is called here.
				_xe.AppendChild(__sub.ToXmlNode(doc, "out-side-tool"));
			}
			
			return _xe;
		}

        /// <summary>
        /// load xml from xml reader
        /// </summary>
        /// <param name="reader">xml reader</param>
        /// <exception cref="StxdParsingException">failed to parse xml node</exception>
        public virtual void ReadFrom(XmlReader reader) {
            if (reader == null) {
				throw new ArgumentNullException("reader");			
			}
		
			// Both must be read before the attribute loop, because once the reader sits on an
			// attribute, Name and IsEmptyElement describe that attribute instead.
			bool _is_empty = reader.IsEmptyElement;
			string _node_name = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = _node_name;

			OnBeforeParse(context);
            //attribute
            while (reader.MoveToNextAttribute()) {
				switch (reader.Name) {
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}	
			//empty element - <a attr="" />
			if (_is_empty) {
				// A self-closing element has no content or end tag; reading on would consume the
				// parent's nodes.
				OnAfterParse(context);
				return;
			}

            //child node
            bool _found = false;
            // _found skips one Read when the hook has already moved the reader past a child onto
            // the next node; reading again would lose that sibling.
            while (_found || reader.Read()) {
                _found = false;
                // The loop ends on this element's own end tag, and the reader stays there for the
                // caller.
                if(reader.NodeType == XmlNodeType.EndElement) {
					break;
				}
				if (reader.NodeType != XmlNodeType.Element) {
                    continue;
                }
                string _name = reader.Name;
                
                switch (_name) {
					case "out-side-tool":
						{
							OutSideTool __sub = new OutSideTool(_document, this);
							// _found stays false: this relies on OutSideTool.ReadFrom leaving the
							// reader on the tool's last node, so the loop's next Read moves past
							// it.
							__sub.ReadFrom(reader);
							this._ref_OutSideTools.Add(__sub);
							break;
						}
                    default:
                        OnReadChildNode(reader, context);
                        _found = true;
                        break;
                }
            }

			OnAfterParse(context);
		}

        /// <summary>
        /// write xml to xml writer
        /// </summary>
        /// <param name="writer">xml writer</param>
        /// <param name="name">name of node</param>
		public virtual void WriteTo(XmlWriter writer, string name) {
			if (writer == null) {
				throw new ArgumentNullException("writer");				
			}

			if (name == null || name.Length < 1) {
				name = "tools";
			}

			writer.WriteStartElement(name);

			// Attributes from the hook must come before the first tool element, since no attribute
			// can be written after child content.
			OnAppendAttributes(writer);
			foreach (OutSideTool __out in this._ref_OutSideTools) {
				__out.WriteTo(writer, "out-side-tool");
			}
			
			// Subclass children follow the tools, so they are written last.
			OnAppendChildNodes(writer); 

			writer.WriteEndElement();
		}

        #endregion public methods

        #region System.Object override methods

        /// <summary>
        /// reverse to xml text
        /// </summary>
        /// <returns></returns>
		public override string ToString() {
			// Gives one element under the default name, with no declaration and no indentation.
			XmlWriterSettings _xws = new XmlWriterSettings();
			_xws.Indent = false;
			_xws.OmitXmlDeclaration = true;

			StringBuilder _sb = new StringBuilder();
			XmlWriter _xw = XmlWriter.Create(_sb, _xws);
			WriteTo(_xw, null);
			// Close flushes the writer into the StringBuilder; the text is complete only after it.
			_xw.Close();

			return _sb.ToString();
		}

        #endregion System.Object override methods

        #region on event methods for subclass-like virtual methods

        /// <summary>
        /// called before loading to initialize default values
        /// </summary>
        /// <param name="context">Hashtable{"_NodeName":string}</param>
		protected virtual void OnBeforeParse(Hashtable context) {

		}

        /// <summary>
        /// called after reading node's attribute
        /// </summary>
        /// <param name="name">name of attribute</param>
        /// <param name="value">value of attribute</param>
        /// <param name="context">Hashtable{"_NodeName":string}</param>
        /// <exception cref="StxdParsingException">failed to parse xml node</exception>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context) {

		}

        /// <summary>
        /// called after reading xml element's child node
        /// </summary>
        /// <param name="node">child node</param>
        /// <param name="context">Hashtable{"_NodeName":string}</param>
        /// <exception cref="StxdParsingException">failed to parse xml node</exception>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {

		}

        /// <summary>
        /// called after reading xml element's child node
        /// </summary>
        /// <param name="reader">xml reader</param>
        /// <param name="context">Hashtable{"_NodeName":string}</param>
        /// <exception cref="StxdParsingException">failed to parse xml node</exception>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) {
            // Skips the whole unknown child and leaves the reader on the following node, which is
            // what ReadFrom expects when it sets _found. Overrides must do the same.
            reader.Skip(); 
        }

        /// <summary>
        /// called after loading
        /// </summary>
        /// <param name="context">Hashtable{"_NodeName":string}</param>
		protected virtual void OnAfterParse(Hashtable context) {

		}

        /// <summary>
        /// called when writing to xml writer to append new attributes
        /// </summary>
        /// <param name="writer"></param>
		protected virtual void OnAppendAttributes(XmlWriter writer) {

		}
		
        /// <summary>
        /// called when writing to xml writer to append new child nodes
        /// </summary>
        /// <param name="writer"></param>
		protected virtual void OnAppendChildNodes(XmlWriter writer) {

		}
		
        #endregion on event methods for subclass-like virtual methods
    }
}
