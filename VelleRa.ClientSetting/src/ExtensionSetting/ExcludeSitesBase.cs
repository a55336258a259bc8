namespace VelleRa.ExtensionSetting {
    using System;
    using System.Xml;
    using System.Text;
    using System.Collections;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// ExcludeSitesBase is the base class to support for reading/writing configuration .xml file
    /// </summary>
    [Serializable]
    public abstract class ExcludeSitesBase : IXmlNode {

        /// <summary>
        /// document
        /// </summary>
        private IXmlDocument _document = null;

        /// <summary>
        /// parent
        /// </summary>
        private IXmlNode _parent = null;

        /// <summary>
        /// _address
        /// </summary>
		private string _address = null;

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
        /// Gets or sets the address
        /// </summary>
		public string Address {
			get {
				return _address;
			}
			set {
				_address = value;
			}
		}

        #region .ctor

        /// <summary>
        /// constructor
        /// </summary>
		public ExcludeSitesBase() {}

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="document">document</param>
		public ExcludeSitesBase(IXmlDocument document) {
			this._document = document;
		}

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="document">document</param>
        /// <param name="parent">parent</param>
		public ExcludeSitesBase(IXmlDocument document, IXmlNode parent) {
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
			bool _read_address = false;
			// Only address is handled here; every other attribute goes to OnReadAttribute and is
			// ignored unless a subclass handles it.
			foreach(XmlAttribute _attr in node.Attributes) {
				switch (_attr.Name) {
					case "address":
						this._address = _attr.Value;
						_read_address = true;
						break;
					default:
						OnReadAttribute(_attr.Name, _attr.Value, context);
						break;
				}
			}
			// address is required. The check runs after the loop, so the hooks have already seen
			// the other attributes when this throws, and OnAfterParse is not called.
			if (!_read_address) {
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "address");
			}
			//child nodes
			foreach (XmlNode _xn in node.ChildNodes) {
				// No child element is defined for this type. ChildNodes also yields text, comments
				// and whitespace, and all of them go to OnReadChildNode.
				switch (_xn.Name) {
					default:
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
            // Null or empty falls back to the same element name WriteTo uses.
            if (name == null || name.Length < 1) {
				name = "exclude-sites";
			}
			XmlElement _xe = null;
			// Without a document a new one is made and the element becomes its root; with one, the
			// element is only created and the caller must append it.
			if (doc == null) {
				doc = new XmlDocument();
				_xe = doc.CreateElement(name);
				doc.AppendChild(_xe);
			} else {
				_xe = doc.CreateElement(name);
			}

			//add attributes
			DomHelper.AddAttribute(_xe, "address", TypeConvert.ToString(this._address));
			
			// Unlike WriteTo, the attribute and child hooks are not called here, so only address
			// appears in the node.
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
            bool _read_address = false;
			while (reader.MoveToNextAttribute()) {
				switch (reader.Name) {
					case "address":
						this._address = reader.Value;
						_read_address = true;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}	
			if (!_read_address) {
				throw StxdParsingException.CreateAbsenceOfAttribute(_node_name, "address");
			}
			//empty element - <a attr="" />
			if (_is_empty) {
				// A self-closing element has no content or end tag; reading on would consume the
				// parent's nodes. The reader is left on this element.
				OnAfterParse(context);
				return;
			}

            //child node
            bool _found = false;
            // _found skips one Read when a child handler has already moved the reader past its
            // child onto the next node; reading again would lose that sibling.
            while (_found || reader.Read()) {
                _found = false;
                // The loop ends on this element's own end tag, and the reader stays there for the
                // caller.
                if(reader.NodeType == XmlNodeType.EndElement) {
					break;
				}
				// Text, whitespace and comments between children are ignored.
				if (reader.NodeType != XmlNodeType.Element) {
                    continue;
                }
                string _name = reader.Name;

                switch (_name) {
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
				name = "exclude-sites";
			}

			// Attributes must precede child content, so OnAppendAttributes has to come after
			// address and before OnAppendChildNodes.
			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "address", TypeConvert.ToString(this._address));
			OnAppendAttributes(writer);
			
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
            // what ReadFrom expects when it sets _found. Overrides must leave the reader in the
            // same place.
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
