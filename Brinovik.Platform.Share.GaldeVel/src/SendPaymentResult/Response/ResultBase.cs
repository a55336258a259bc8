/*
 * Reads and writes a result element whose only recognised content is an optional "payment" child.
 * It works through an XmlNode tree, a forward-only XmlReader, DOM creation or an XmlWriter, and
 * the Load overloads wrap their source in an XmlTextReader with a null XmlResolver. Both parse
 * paths run OnBeforeParse, attributes, children, then OnAfterParse, sharing a Hashtable context
 * seeded with the element name under "_NodeName". The nested Payment is built with this object's
 * Document and this object as its parent. Everything else goes to protected virtual hooks, which
 * do nothing except the reader child hook, which skips the child.
 */
using System;
using System.Xml;
using System.Collections;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Response
{
	[Serializable]	
	public abstract class ResultBase: IXmlDocument, IXmlNode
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
		private Payment _payment;

		public Payment Payment
		{
			get
			{
				return this._payment;
			}
			set
			{
				this._payment = value;
			}
		}

		/// <summary>
		/// With no document supplied, the object is its own root document, and a parsed Payment
		/// then receives it.
		/// </summary>
		public ResultBase()
		{
			this.document = this;
		}

		public ResultBase(IXmlDocument document)
		{
			this.document = document;
		}

		public ResultBase(IXmlDocument document, IXmlNode parent)
		{
			this.document = document;
			this.parent = parent;
		}

		#region Xml Node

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
					// A repeated "payment" child replaces the earlier one, so the last one wins.
					case "payment":
						this._payment = new Payment(this.document, this);
						this._payment.FromXmlNode(child);
						break;					
			
					default:
						this.OnReadChildNode(child, context);
						break;
				}
			}
			
			this.OnAfterParse(context);
		}

		/// <summary>
		/// With a null doc the element becomes the root of a new document; otherwise the caller
		/// must append it, as ToXmlDocument does. No hook runs here, so hook output appears only
		/// through WriteTo.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)
				name = "result";
			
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

			if(this._payment != null)
				node.AppendChild(this._payment.ToXmlNode(doc, "payment"));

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
		/// The reader must be on the result start tag. IsEmptyElement and Name are captured before
		/// moving onto attributes, where they would describe an attribute instead.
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

			// A self-closing <result/> has no end tag, so reading on would consume the siblings
			// that follow.
			if(isEmpty)
			{
				this.OnAfterParse(context);
			}
			else
			{
				bool forceReadNext = false;

				// The default Skip already leaves the reader on the next node, so forceReadNext
				// inspects that node rather than reading past it. Payment.ReadFrom gets no flag
				// and must stop on its own element's last node. The first end tag met is therefore
				// the result's own.
				while(forceReadNext || reader.Read())
				{
					forceReadNext = false;

					if(reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					else if(reader.NodeType == XmlNodeType.Element)
					{						
						switch(reader.Name)
						{
							case "payment":
								this._payment = new Payment(this.document, this);
								this._payment.ReadFrom(reader);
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

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1)
				name = "result";		

			// Attributes must come before child content, so OnAppendAttributes runs before payment
			// and OnAppendChildNodes.
			writer.WriteStartElement(name);		

			this.OnAppendAttributes(writer);		
			
			if(this._payment != null)
				this._payment.WriteTo(writer, "payment");

			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		#endregion

		#region Xml Stream
		/// <summary>
		/// The stream stays open for the caller. MoveToContent moves to the root element past any
		/// declaration, comments and whitespace.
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
			// The FileStream is opened read-only with shared read access and a 1 MiB buffer.
			// Closing the reader in the finally block also closes that stream, even when parsing
			// throws.
			XmlTextReader reader = new XmlTextReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576));
			try
			{
				reader.XmlResolver = null;

				reader.MoveToContent();
				this.ReadFrom(reader);
			}
			finally
			{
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
		/// An override must move past the whole child, since the caller inspects the current node
		/// without reading again.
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
