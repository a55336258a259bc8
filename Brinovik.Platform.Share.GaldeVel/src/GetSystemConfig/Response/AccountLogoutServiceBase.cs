/*
 * Represents an element with one required url attribute, and can stand as its own XML document.
 * The parameterless constructor makes the object its own Document, and the Load and LoadXml
 * overloads position a reader on the root element before passing it to ReadFrom. Parsing by DOM
 * (FromXmlNode) or by reader (ReadFrom) runs OnBeforeParse, the attributes, the children and then
 * OnAfterParse. After the attributes are read, it throws StxdParsingException if url was not among
 * them. Output goes through ToXmlNode, ToXmlDocument or WriteTo, and ToString is built on WriteTo.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Text;
using System.Xml.XPath;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{

	[Serializable]
	public abstract class AccountLogoutServiceBase : IXmlDocument, IXmlNode 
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
		public AccountLogoutServiceBase() 
		{
			// The class implements IXmlDocument, so a standalone instance serves as its own
			// document; the other constructors take the document from the caller.
			_document = this;
		}
		
		public AccountLogoutServiceBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public AccountLogoutServiceBase(IXmlDocument document, IXmlNode parent)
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

			// Checked only after all attributes are read, so attribute order does not matter, and
			// an empty url="" still counts as present. When this throws, OnBeforeParse has already
			// run but OnAfterParse never does.
			if ( !urlIsAssigned ) throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "url");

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
				name = "account-Logout-service";

			XmlElement el;

			// With no document, a new one is created and the element becomes its root. A passed-in
			// document receives the element unattached, which ToXmlDocument relies on.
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

			DomHelper.AddAttribute(el, "url", TypeConvert.ToString(_url));
			
			return el;	
		}

		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument xmlDoc = new XmlDocument();
			// Passing xmlDoc rather than null creates the element inside this document, so it can
			// be appended here as the root.
			xmlDoc.AppendChild(this.ToXmlNode(xmlDoc, null));

			return xmlDoc;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			// Taken before the attribute loop moves the reader off the element. An empty
			// <account-Logout-service url="a"/> passes the url check and then returns early,
			// without a child loop.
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

			// Uses omKey because reader.Name now holds the name of the last attribute visited.
			if ( !urlIsAssigned ) throw StxdParsingException.CreateAbsenceOfAttribute(omKey, "url");

			if (isEmpty) 
			{
				this.OnAfterParse(context);
				return;
			}

			// Skip in the default OnReadChildNode already moves to the following node. The flag
			// stops the loop from calling Read on top of that and losing a sibling.
			bool again = false;

			while(again || reader.Read())
			{
				again = false;

				// Children are skipped as whole subtrees, so this end tag is the element's own;
				// the reader is left on it.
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
				name = "account-Logout-service";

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
			// The caller keeps ownership of the stream; neither it nor the reader is closed here.
			XmlTextReader reader = new XmlTextReader(stream);
			// A null resolver stops the reader from fetching external resources. MoveToContent
			// then passes over any declaration, whitespace or comments to the root element, where
			// ReadFrom must start.
			reader.XmlResolver = null;
			reader.MoveToContent();

			this.ReadFrom(reader);
		}
		
		public virtual void Load(string fileName)
		{
			// Opens the file read-only with a 1 MB buffer while still allowing others to read it.
			// The using block closes the file once ReadFrom returns or throws.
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
			// The string must hold a complete document, whose root element is then parsed exactly
			// as a file would be.
			StringReader strReader = new StringReader(xml);
			XmlTextReader reader = new XmlTextReader(strReader);
			reader.XmlResolver = null;
			reader.MoveToContent();

			this.ReadFrom(reader);
		}

		public override string ToString()
		{
			// No declaration and no indentation, so the result is just the element; Close flushes
			// the writer before the builder is read.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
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
