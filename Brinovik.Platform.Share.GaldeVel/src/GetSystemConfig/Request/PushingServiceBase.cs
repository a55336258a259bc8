/*
 * Reads and writes one pushing-service element whose only known attribute is version. It can work
 * on a DOM node (FromXmlNode, ToXmlNode) or on a reader and writer (ReadFrom, WriteTo), and
 * ToString uses WriteTo. Both parsers call OnBeforeParse, then OnReadAttribute for each attribute
 * except version, then OnReadChildNode for children, then OnAfterParse. They pass all of these
 * hooks a per-call Hashtable keyed with _NodeName. Overriding the hooks is how subclasses add
 * attributes or children; the defaults discard them.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{

	[Serializable]
	public abstract class PushingServiceBase : IXmlNode
	{
		//
		// Member Variables
		//

		private IXmlDocument _document = null;
		private IXmlNode     _parent   = null;
		
		/// <summary>
		/// Null whenever the parsed element has no version attribute; neither parser rejects that
		/// case.
		/// </summary>
		private string _version = null;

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
		
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}
		
		//
		// Constructor
		//
		public PushingServiceBase()
		{
		}
		
		public PushingServiceBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public PushingServiceBase(IXmlDocument document, IXmlNode parent)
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

			// The context lives for one call only; hooks use it to pass state within a single
			// parse.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			this.OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					case "version":
						_version = attr.Value;
						break;
					default:
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}

			// The switch has only a default case, so every child node, text included, reaches
			// OnReadChildNode, which does nothing unless it is overridden.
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
				name = "pushing-service";

			XmlElement el;

			// A null doc yields a fresh document with the element as its root. Otherwise the
			// element belongs to doc but is not attached anywhere, and placing it is up to the
			// caller.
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

			// Unlike WriteTo, this method never calls the OnAppend hooks, so subclass additions
			// are missing from the DOM form.
			DomHelper.AddAttribute(el, "version" , TypeConvert.ToString(_version), null);

			return el;	
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			// Captured while the reader is still on the element itself; MoveToNextAttribute below
			// changes what IsEmptyElement and Name report.
			bool isEmpty = reader.IsEmptyElement;

			string omKey = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = omKey;

			this.OnBeforeParse(context);

			while ( reader.MoveToNextAttribute() )
			{
				switch(reader.Name)
				{
					case "version":
						_version = reader.Value;
						break;
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			if (isEmpty) 
			{
				this.OnAfterParse(context);
				return;
			}

			// The default OnReadChildNode calls Skip, which moves past the child onto the next
			// node. The flag makes the loop look at that node instead of calling Read and jumping
			// over a sibling. For example, in <pushing-service><x/><y/></pushing-service>, <y/> is
			// still seen.
			bool again = false;

			while(again || reader.Read())
			{
				again = false;

				// Because each child is skipped as a whole, the end tag reached here belongs to
				// this element, and the reader is left on it.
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
				name = "pushing-service";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer,"version" , TypeConvert.ToString(_version), null);
			this.OnAppendAttributes(writer);

			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		//
		// Serializable functions
		//
		public override string ToString()
		{
			// The output is a bare element with no declaration or indentation. Closing the writer
			// flushes it into the builder before the text is returned.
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
