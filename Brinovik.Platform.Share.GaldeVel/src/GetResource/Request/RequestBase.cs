/*
 * Reads and writes a request element whose only recognised content is an optional "resources"
 * child. It works through an XmlNode tree, a forward-only XmlReader, DOM creation or an XmlWriter,
 * and the Load overloads wrap their source in an XmlTextReader. Both parse paths run
 * OnBeforeParse, then attributes, then children, then OnAfterParse, and share a Hashtable context
 * seeded with the element name under "_NodeName". Everything else goes to protected virtual hooks,
 * which do nothing except the reader child hook, which skips the child.
 */
using System;
using System.Xml;
using System.Collections;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetResource.Request
{
	[Serializable]	
	public abstract class RequestBase: IXmlDocument, IXmlNode
	{
		public virtual IXmlDocument Document
		{
			get
			{
				return this.document;
			}
			set
			{
				this.document = value;
			}
		}

		public virtual IXmlNode Parent
		{
			get
			{
				return this.parent;
			}
			set
			{
				this.parent = value;
			}
		}

		private IXmlDocument document = null;
		private IXmlNode parent = null;
		private Resources resources;

		public Resources Resources
		{
			get
			{
				return this.resources;
			}
			set
			{
				this.resources = value;
			}
		}

		/// <summary>
		/// With no document supplied, the object acts as its own root document, so a Resources
		/// child parsed later receives this instance as its Document.
		/// </summary>
		public RequestBase()
		{
			this.document = this;
		}

		public RequestBase(IXmlDocument document)
		{
			this.document = document;
		}

		public RequestBase(IXmlDocument document, IXmlNode parent)
		{
			this.document = document;
			this.parent = parent;
		}

		#region Xml Node

		/// <summary>
		/// Expects an element node, since its attribute collection is iterated. Every child node,
		/// including text and whitespace, goes through the child switch.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)
				throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			this.OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{				
					
					default:
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}

			foreach(XmlNode child in node.ChildNodes)
			{
				switch(child.Name)
				{					
					// A second "resources" child replaces the first, so the last one wins.
					case "resources":
						this.resources = new Resources(this.document, this);
						this.resources.FromXmlNode(child);
						break;					
			
					default:
						this.OnReadChildNode(child, context);
						break;
				}
			}
			
			this.OnAfterParse(context);
		}

		/// <summary>
		/// When doc is null, a new document is created with the element as its root; otherwise the
		/// caller must append the element, as ToXmlDocument does. No hook runs here, so content
		/// from OnAppendAttributes and OnAppendChildNodes appears only in WriteTo output.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)
				name = "request";
			
			XmlElement node = null;

			if(doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}

			if(this.resources != null)
				node.AppendChild(this.resources.ToXmlNode(doc, "resources"));

			return node;
		}

		
		#endregion

		#region Xml Document
		
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(this.ToXmlNode(doc, null));
			return doc;
		}
		#endregion

		#region Xml Reader
		
		/// <summary>
		/// The reader must be on the request start tag. IsEmptyElement and Name are captured before
		/// MoveToNextAttribute moves onto attributes, where Name would give the attribute's name
		/// and IsEmptyElement would read false.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");

			bool isEmpty = reader.IsEmptyElement;

			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;

			this.OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{					
					
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// A self-closing element such as <request/> has no end tag, so reading further here
			// would consume the nodes that follow it.
			if(isEmpty)
			{
				this.OnAfterParse(context);
			}
			else
			{
				bool forceReadNext = false;

				// The default Skip already leaves the reader on the node after the child, so
				// forceReadNext inspects that node instead of reading past it. Skipping x in
				// <request><x/><resources/></request> lands on resources, which a plain Read would
				// lose. Resources.ReadFrom gets no such flag, so it must stop on the last node of
				// its own element.
				while(forceReadNext || reader.Read())
				{
					forceReadNext = false;

					// Child elements are consumed whole, so the first end tag met here is the
					// request's own; text and other node types are passed over.
					if(reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					else if(reader.NodeType == XmlNodeType.Element)
					{						
						switch(reader.Name)
						{
							case "resources":
								this.resources = new Resources(this.document, this);
								this.resources.ReadFrom(reader);
								break;					
				
							default:
								this.OnReadChildNode(reader, context);
								forceReadNext = true;
								break;
						}
					}
				}

				this.OnAfterParse(context);
			}
		}
		#endregion

		#region Xml Writer

		/// <summary>
		/// Attributes must be written before any child content, which is why OnAppendAttributes
		/// runs before resources and OnAppendChildNodes.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1)
				name = "request";		

			writer.WriteStartElement(name);		

			this.OnAppendAttributes(writer);		
			
			if(this.resources != null)
				this.resources.WriteTo(writer, "resources");

			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		#endregion

		#region Xml Stream
		/// <summary>
		/// A null XmlResolver keeps the reader from resolving external resources, and MoveToContent
		/// skips to the root element. The stream is left open for the caller.
		/// </summary>
		public virtual void Load(System.IO.Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}
		#endregion

		#region Xml File
		public virtual void Load(string fileName)
		{
			// The file is opened read-only with shared read access and a 1 MiB buffer, and the
			// using block closes it.
			using(System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576))
			{
				XmlTextReader reader = new XmlTextReader(fs);
				reader.XmlResolver = null;

				reader.MoveToContent();
				this.ReadFrom(reader);
				reader.Close();
			}
		}
		#endregion

		#region Xml Text Reader
		public virtual void Load(System.IO.TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}
		#endregion

		#region Xml String
		public virtual void LoadXml(string xml)
		{
			XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}
		#endregion

		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);

			this.WriteTo(writer, null);
			writer.Close();

			return sb.ToString();
		}

		#region Extend Functions
		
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
		/// An override must advance past the whole child element, because the caller then inspects
		/// the current node without reading. Leaving the reader on the child would make the loop
		/// process it again and again.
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
