/*
 * Maps a result element to and from XML: a code attribute plus optional payment and ivr children.
 * There are two paths, a DOM one (FromXmlNode and ToXmlNode) and a streaming one (ReadFrom and
 * WriteTo). The Load overloads and LoadXml put an XmlTextReader on the root element and pass it to
 * ReadFrom, and ToString builds its text through WriteTo. Each parse creates a Hashtable context
 * holding the element name under "_NodeName" and passes it to virtual hooks that run before
 * parsing, for each unknown attribute or child, and after parsing. Children are built with the
 * same document and with this object as their parent.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Diagnostics;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Response {
  #region Types

	// ResultBase
	[Serializable]
  public abstract class ResultBase : IXmlDocument, IXmlNode {
		#region Attributes

		// Document
		private IXmlDocument _document = null;

		// Parent
		private IXmlNode _parent = null;

		// code
		private string _code = null;

		// payment
		private Payment _payment = null;

		// ivr
		private Ivr _ivr = null;

		#endregion

		#region Properties

		// Document
    public virtual IXmlDocument Document {
			get {
				return _document;
			}
			set {
				_document = value;
			}
		}

		// Parent
    public virtual IXmlNode Parent {
			get {
				return _parent;
			}
			set {
				_parent = value;
			}
		}

		// code
    public string Code {
			get {
				return _code;
			}
			set {
				_code = value;
			}
		}

		// payment
    public Payment Payment {
			get {
				return _payment;
			}
			set {
				_payment = value;
			}
		}

		// ivr
    public Ivr Ivr {
			get {
				return _ivr;
			}
			set {
				_ivr = value;
			}
		}

		#endregion

		#region Constructor

		// Constructor
		public ResultBase() {
			// A standalone result acts as its own document, and its children receive that
			// document.
			_document = this;
		}

		// Constructor
		public ResultBase(IXmlDocument document) {
			_document = document;
		}

		// Constructor
		public ResultBase(IXmlDocument document, IXmlNode parent) {
			_document = document;
			_parent = parent;
		}

		#endregion

		#region FromXmlNode

		// Parse from an XmlNode to an object
    public virtual void FromXmlNode(XmlNode node) {
      // Fields change only for the attributes and children that are present, so a value from an
      // earlier parse stays when this node lacks it.
      if (node == null)
        throw new ArgumentNullException("node");

      // Context collection
      Hashtable context = new Hashtable();
      // Hooks can read the element name here, e.g. "result" for <result code="0">.
      context["_NodeName"] = node.Name;
      OnBeforeParse(context);
      // Process all attributes
      foreach (XmlAttribute attr in node.Attributes) {
        switch (attr.Name) {
				case "code":
					_code = attr.Value;
					break;
				default:
  				OnReadAttribute(attr.Name, attr.Value, context);
          break;
        }
      }
      // Process all child nodes
      foreach (XmlNode childNode in node.ChildNodes) {
        switch (childNode.Name) {
				case "payment":
					// A repeated payment child replaces the earlier one, so only the last is kept.
					_payment = new Payment(_document, this);
          _payment.FromXmlNode(childNode);
					break;
				case "ivr":
					_ivr = new Ivr(_document, this);
          _ivr.FromXmlNode(childNode);
					break;
				default:
    			OnReadChildNode(childNode, context);
          break;
        }
      }
      OnAfterParse(context);
		}

		#endregion

		#region ToXmlNode

		// Convert to an XmlNode.
    public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {
      if (name == null || name.Length < 1)
        name = "result";
			XmlElement node;
			// With no document, one is created and the element becomes its root; with a given
			// document, the element is returned unattached for the caller to append.
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else {
				node = doc.CreateElement(name);
			}
      // Unlike WriteTo, this DOM path calls neither OnAppendAttributes nor OnAppendChildNodes, so
      // content added by those hooks appears only in streamed output.
      DomHelper.AddAttribute(node, "code", TypeConvert.ToString(_code), null);
			if (_payment != null)
        node.AppendChild(_payment.ToXmlNode(doc, "payment"));
			if (_ivr != null)
        node.AppendChild(_ivr.ToXmlNode(doc, "ivr"));
      return node;
		}

    // Convert to an XmlDocument.
    public virtual XmlDocument ToXmlDocument() {
      XmlDocument doc = new XmlDocument();
      // The document is non-null here, so ToXmlNode does not append the element itself and this
      // single append makes it the root.
      doc.AppendChild(ToXmlNode(doc, null));
      return doc;
    }

    #endregion

    #region ReadFrom

    // Read data from a reader.
    public virtual void ReadFrom(XmlReader reader) {
      if (reader == null)
        throw new ArgumentNullException("reader");

      // Both are read before MoveToNextAttribute, because after that the reader's Name and
      // IsEmptyElement describe an attribute.
      bool isEmptyElement = reader.IsEmptyElement;
      string nodeName = reader.Name;
      // Context collection
      Hashtable context = new Hashtable();
      context["_NodeName"] = nodeName;
      OnBeforeParse(context);
      // Read attributes
      while (reader.MoveToNextAttribute()) {
        switch (reader.Name) {
				case "code":
					_code = reader.Value;
					break;
				default:
          OnReadAttribute(reader.Name, reader.Value, context);
				  break;
        }
      }
      // Read all child nodes
      if (isEmptyElement)
        OnAfterParse(context);
      else {
        bool chkElem = false;
        // When chkElem is true, the reader already rests on the next node after Skip, and calling
        // Read again would pass over a sibling.
        while (chkElem || reader.Read()) {
          chkElem = false;
          // The first EndElement met at this level ends the loop, leaving the reader on it.
          if (reader.NodeType == XmlNodeType.EndElement) {
            break;
          }
          else if (reader.NodeType != XmlNodeType.Element) {
            continue;
          }
          switch (reader.Name) {
  				case "payment":
					  _payment = new Payment(_document, this);
            _payment.ReadFrom(reader);
            break;
  				case "ivr":
					  _ivr = new Ivr(_document, this);
            _ivr.ReadFrom(reader);
            break;
  				default:
            OnReadChildNode(reader, context);
            chkElem = true;
            break;
          }
        }
        OnAfterParse(context);
      }
    }

    #endregion

    #region WriteTo

    // Write data to a writer.
    public virtual void WriteTo(XmlWriter writer, string name) {
      if (writer == null)
        throw new ArgumentNullException("writer");

      if (name == null || name.Length < 1)
        name = "result";
      writer.WriteStartElement(name);
      XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code), null);
      OnAppendAttributes(writer);
			if (_payment != null)
        _payment.WriteTo(writer, "payment");
			if (_ivr != null)
        _ivr.WriteTo(writer, "ivr");
			OnAppendChildNodes(writer);
      writer.WriteEndElement();
    }

    #endregion

    #region Load

    // Load from a stream.
    public virtual void Load(Stream stream) {
      // Neither the reader nor the stream is closed here; the stream stays with the caller.
      XmlTextReader reader = new XmlTextReader(stream);
      // With no resolver, external DTDs and entities are not fetched.
      reader.XmlResolver = null;
      // MoveToContent skips the declaration, whitespace and comments, so ReadFrom starts on the
      // root element.
      reader.MoveToContent();
      ReadFrom(reader);
    }

    // Load from an xml file.
    public virtual void Load(string fileName) {
      // The file opens read-only with a 1048576-byte buffer, other readers are allowed, and the
      // using block closes it after parsing.
      using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576)) {
        XmlTextReader reader = new XmlTextReader(fileStream);
        reader.XmlResolver = null;
        reader.MoveToContent();
        this.ReadFrom(reader);
      }
    }

    // Load from a text reader.
    public virtual void Load(TextReader txtReader) {
      XmlTextReader reader = new XmlTextReader(txtReader);
      reader.XmlResolver = null;
      reader.MoveToContent();
      ReadFrom(reader);
    }

    // Load from an xml string.
    public virtual void LoadXml(string xml) {
      XmlTextReader reader = new XmlTextReader(new StringReader(xml));
      reader.XmlResolver = null;
      reader.MoveToContent();
      ReadFrom(reader);
    }

    #endregion

    #region ToString

    // Convert to a string.
    public override string ToString() {
			// Create XmlWriter
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			// Without indentation or a declaration, the output is a single-line fragment.
			settings.OmitXmlDeclaration = true;
      StringBuilder sb = new StringBuilder();
      XmlWriter writer = XmlWriter.Create(sb, settings);
      this.WriteTo(writer, null);
      // Close flushes the writer into sb; reading sb before this could miss buffered output.
      writer.Close();
      return sb.ToString();
		}

		#endregion

		#region OnBeforeParse

    // OnBeforeParse
    protected virtual void OnBeforeParse(Hashtable context) {
		}

		#endregion

		#region OnAfterParse

    // OnAfterParse
    protected virtual void OnAfterParse(Hashtable context) {
    }

    #endregion

    #region OnReadAttribute

    // OnReadAttribute
    protected virtual void OnReadAttribute(string name, string value, Hashtable context) {
		}

		#endregion

		#region OnReadChildNode

    // OnReadChildNode
    protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {
		}

    // OnReadChildNode
    protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) {
      // Skip moves past the whole unknown element, children included, and leaves the reader on the
      // next node, which is why ReadFrom sets chkElem after this hook.
      reader.Skip();
    }

		#endregion

		#region OnAppendAttributes

		// OnAppendAttributes
    protected virtual void OnAppendAttributes(XmlWriter writer) {
		}

		#endregion

		#region OnAppendChildNodes

		// OnAppendChildNodes
		protected virtual void OnAppendChildNodes(XmlWriter writer) {
		}

		#endregion
	}

	// Result
	[Serializable]
	public class Result : ResultBase {
		#region Constructor

		// Constructor
		public Result() {}
		// Constructor
    public Result(IXmlDocument document) : base(document) { }
		// Constructor
    public Result(IXmlDocument document, IXmlNode parent) : base(document, parent) { }

		#endregion
	}

  #endregion
}
