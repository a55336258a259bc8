/*
 * Maps one element, whose only known attribute is version, to and from XML, either through the DOM
 * (FromXmlNode, ToXmlNode) or by streaming (ReadFrom, WriteTo); ToString is built on WriteTo. Each
 * parse runs OnBeforeParse first. It then sends every attribute other than version to
 * OnReadAttribute and each child to OnReadChildNode, and finishes with OnAfterParse. All of these
 * hooks share one Hashtable whose _NodeName entry holds the element name. Subclasses extend the
 * format only by overriding the hooks; by default, unknown attributes are dropped and streamed
 * children are skipped.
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
	public abstract class PaySubscribeBase : IXmlNode
	{
		//
		// Member Variables
		//

		private IXmlDocument _document = null;
		private IXmlNode     _parent   = null;
		
		/// <summary>
		/// Stays null until it is set or parsed, because neither parser requires a version
		/// attribute.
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
		public PaySubscribeBase()
		{

		}
		
		/// <summary>
		/// The document is stored as given, without a null check, and Parent stays null.
		/// </summary>
		public PaySubscribeBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public PaySubscribeBase(IXmlDocument document, IXmlNode parent)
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

			// A new table is created for each call, so nothing one parse stores in it reaches the
			// next parse.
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

			// Every child node, including text and comments, goes to OnReadChildNode, which
			// ignores it by default.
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
				name = "pay-subscribe";

			XmlElement el;

			// Only a newly created document gets the element appended as its root. With a caller's
			// document, the element is created but left unattached, so the caller must insert it.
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

			// OnAppendAttributes and OnAppendChildNodes are not called here, so anything a
			// subclass writes through them appears in WriteTo output but not in this element.
			DomHelper.AddAttribute(el, "version" , TypeConvert.ToString(_version), null);

			return el;	
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			// Both values are read before the attribute loop, because once the reader sits on an
			// attribute, IsEmptyElement and Name describe the attribute instead of the element.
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

			// Set after each child because the default OnReadChildNode calls Skip, which already
			// leaves the reader on the next node. For <pay-subscribe><a/><b/></pay-subscribe>,
			// Skip on <a/> lands on <b/>, and the next pass examines <b/> without calling Read
			// again.
			bool again = false;

			while(again || reader.Read())
			{
				again = false;

				// Children are consumed whole, so the first end tag seen here is this element's
				// own, and the reader stays on it.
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
				name = "pay-subscribe";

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
			// No indentation and no XML declaration, so the string holds only the element. Close
			// flushes the writer before the builder is read.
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
