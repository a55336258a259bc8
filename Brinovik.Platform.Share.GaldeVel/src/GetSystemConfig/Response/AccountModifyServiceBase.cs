using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Text;
using System.Xml.XPath;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{

	/// <summary>
	/// Maps an element that must carry a "url" attribute. It parses from a DOM node or an XmlReader
	/// and writes to a DOM document or an XmlWriter. Subclasses add fields through the protected
	/// On* hooks.
	/// </summary>
	[Serializable]
	public abstract class AccountModifyServiceBase : IXmlDocument, IXmlNode 
	{
		
		//
		// Member Variables
		//

		private IXmlDocument _document = null;
		private IXmlNode     _parent   = null;
		
		private string _url    = null;

		//
		// Properties
		//
		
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
		
		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}
		
		//
		// Constructor
		//
		public AccountModifyServiceBase() 
		{
			// With no owner given, the instance is its own document.
			_document = this;
		}
		
		public AccountModifyServiceBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public AccountModifyServiceBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent   = parent;
		}

		//
		// XmlSerializer members
		//

		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			// The element name is stored under "_NodeName" for the hooks.
			context["_NodeName"] = node.Name;

			this.OnBeforeParse(context);

			bool urlIsAssigned = false;

			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					case "url":
						_url = attr.Value;
						urlIsAssigned = true;
						break;
					default:
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}

			// A missing url throws after the other attributes have reached OnReadAttribute. An
			// empty url is accepted.
			if ( !urlIsAssigned ) throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "url");

			// Text, comment and whitespace children reach the hook too. ReadFrom only passes
			// elements.
			foreach(XmlNode childNode in node.ChildNodes)
			{
				switch(childNode.Name)
				{
					default:
						this.OnReadChildNode(childNode, context);
						break;
				}
			}

			this.OnAfterParse(context);
		}
		
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "account-modify-service";

			XmlElement el;

			// A null document yields a fresh document with the element as its root. Otherwise the
			// element is returned detached for the caller to append.
			if (doc == null)
			{
				doc = new XmlDocument();
				el  = doc.CreateElement(name);
				doc.AppendChild(el);
			}
			else
			{
				el = doc.CreateElement(name);
			}

			// The append hooks are not called here, so subclass output appears only through
			// WriteTo.
			DomHelper.AddAttribute(el, "url", TypeConvert.ToString(_url));
			
			return el;	
		}

		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.AppendChild(this.ToXmlNode(xmlDoc, null));

			return xmlDoc;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			// This must be captured now, since the reader reports false for IsEmptyElement once it
			// moves onto an attribute.
			bool isEmpty = reader.IsEmptyElement;

			string omKey = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = omKey;

			this.OnBeforeParse(context);

			bool urlIsAssigned = false;

			while ( reader.MoveToNextAttribute() )
			{
				switch(reader.Name)
				{
					case "url":
						_url = reader.Value;
						urlIsAssigned = true;
						break;
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			if ( !urlIsAssigned ) throw StxdParsingException.CreateAbsenceOfAttribute(omKey, "url");

			// An element like <x url="..."/> has no end tag to wait for.
			if (isEmpty) 
			{
				this.OnAfterParse(context);
				return;
			}

			bool again = false;

			// After a child hook runs, the reader already rests on the following node, so again
			// suppresses the Read that would skip it.
			while(again || reader.Read())
			{
				again = false;

				// This is this element's end tag. The reader stays on it when the method returns.
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}

				if (reader.NodeType != XmlNodeType.Element)
				{
					continue;
				}

				switch(reader.Name)
				{
					default:
						this.OnReadChildNode(reader, context);
						
						again = true;

						break;
				}
			}

			this.OnAfterParse(context);
		}

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "account-modify-service";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer,"url" , TypeConvert.ToString(_url));
			this.OnAppendAttributes(writer);

			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		//
		// Serializable functions
		//
		
		public virtual void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// The reader resolves no DTDs or external entities.
			reader.XmlResolver = null;
			reader.MoveToContent();

			this.ReadFrom(reader);
		}
		
		public virtual void Load(string fileName)
		{
			// The file is opened read-only, shared for reading, with a 1 MB (1,048,576-byte)
			// buffer.
			using (FileStream fs = new FileStream(fileName, 
				System.IO.FileMode.Open, 
				System.IO.FileAccess.Read,
				System.IO.FileShare.Read,
				1024 * 1024))
			{
				XmlTextReader reader = new XmlTextReader(fs);
				reader.XmlResolver = null;
				reader.MoveToContent();

				this.ReadFrom(reader);
			}
		}

		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();

			this.ReadFrom(reader);
		}

		public virtual void LoadXml(string xml)
		{
			StringReader strReader = new StringReader(xml);
			XmlTextReader reader = new XmlTextReader(strReader);
			reader.XmlResolver = null;
			reader.MoveToContent();

			this.ReadFrom(reader);
		}

		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			// This gives just the element text, with no XML declaration and no line breaks.
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();

			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer,null);
			writer.Close();

			return sb.ToString();
		}

		//
		// Protected pattern methods
		//

		//FromXmlNode
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		//ReadFrom
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// The default moves past the entire child subtree, as the again flag in ReadFrom
			// requires.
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
	}
}
