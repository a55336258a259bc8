using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Kumaraji.ObjectModel;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Response
{
	/// <summary>
	/// Root of a payment query answer: a "code" attribute and at most one "payment" child. It
	/// implements IXmlDocument so a standalone result can act as the document for its own children.
	/// </summary>
	[Serializable]
	public abstract class ResultBase : IXmlDocument, IXmlNode
	{
		#region Protected Members
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;


		#endregion

		#region Private Members
		private string _code = null;
		private Payment _payment;


		#endregion

		#region Public Properties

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
		public string Code
		{
			get { return _code; }
			set { _code = value; }
		}
		public Payment Payment 
		{
			get { return _payment; }
			set { _payment = value; }
		} 
		#endregion 

		#region Constructors

		public ResultBase() 
		{
			// With no document given, the result is its own document. Children created while
			// parsing receive it.
			_document = this;
		}
		
		public ResultBase(IXmlDocument document)
		{
			// A null document is kept as is and passed on to any payment child.
			_document = document;
		}
		public ResultBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#endregion

		#region ToXmlNode, FromXmlNode & ToString

		/// <summary>
		/// Read content from the XmlNode instance.
		/// </summary>
		/// <param name="node">The content source4 node.</param>
		/// <remarks>
		/// This method call following protected virtual methods to allow derived clases
		/// process extral content.
        /// Needs to be overrode if any new element content needs to be loaded
        /// from file
		/// </remarks>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) throw new ArgumentNullException("node");
			
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);

			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
					case "code":
						_code = attr.Value;
						break;
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}


			foreach (XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name)
				{
					// Each "payment" child replaces the previous one, so only the last is kept.
					case "payment":
						// The child gets this result as parent and shares its document.
						_payment = new Payment(this._document, this);
						_payment.FromXmlNode(childNode);
						break;
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}

			this.OnAfterParse(context);
		}

		/// <summary>
		/// Write content to a XmlNode instance.
		/// </summary>
		/// <param name="doc">The content target owner document.</param>
		/// <param name="name">The content target node name.</param>
		/// <remarks>
        /// Needs to be overrode if any new element content needs to be stored
        /// into a XML file
		/// </remarks>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "result".
			if (name == null || name.Length < 1) name = "result";
			XmlElement targetNode;
			if (doc == null) 
			{
				doc = new XmlDocument();
				targetNode = doc.CreateElement(name);
				doc.AppendChild(targetNode);
			}
			else 
			{
				targetNode = doc.CreateElement(name);
			}


			DomHelper.AddAttribute(targetNode , "code", TypeConvert.ToString(_code));
			// The payment is built in the same document so it can be appended here. Without a
			// payment, no element is written.
			if (_payment != null) targetNode.AppendChild(_payment.ToXmlNode(doc, "payment"));

			return targetNode;
		}


		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// Passing the new document makes ToXmlNode return an unattached element, which is then
			// appended as the root.
			doc.AppendChild(this.ToXmlNode(doc, null));

			return doc;
		} 

		/// <summary>
		/// Read content from a XmlReader instance.
		/// </summary>
		/// <param name="reader">The content reader instance.</param>
		/// <remarks>
		/// This method call following protected virtual methods to allow derived clases
		/// process extral content.
        /// Needs to be overrode if any new element content needs to be loaded
        /// from file
		/// </remarks>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			
			// IsEmptyElement and Name are captured before the attribute loop moves the reader off
			// the element.
			bool isEmptyElement = reader.IsEmptyElement;
			string elementName = reader.Name;
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = elementName;
			this.OnBeforeParse(context);

			// read attributes first
			while (reader.MoveToNextAttribute()) 
			{
				switch (reader.Name)
				{
					case "code":
						_code = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}


			if (!isEmptyElement) 
			{
				bool moveOn = false;
				// moveOn skips one Read after the default hook, whose Skip has already advanced
				// past the child.
				while (moveOn ||  reader.Read()) 
				{
					moveOn = false;

					if (reader.NodeType == XmlNodeType.EndElement) 
					{
						break;
					} 
					else if (reader.NodeType == XmlNodeType.Element) 
					{
						switch (reader.Name)
						{
							// moveOn stays false here, so Read is called after Payment.ReadFrom
							// returns. The reader must then be on the payment's last node, or the
							// next sibling would be passed over.
							case "payment":
								_payment = new Payment(this._document, this);
								_payment.ReadFrom(reader);
								break;
							default:
								OnReadChildNode(reader, context);
								moveOn = true;
								break;
						}
					}
				}
			}

			this.OnAfterParse(context);
		}

		/// <summary>
		/// Write content to a XmlWriter instance.
		/// </summary>
		/// <param name="writer">The content writer.</param>
		/// <param name="name">The element name for content node.</param>
		/// <remarks>
		/// This method call following protected virtual methods to allow derived clases
		/// override with extral content.
        /// Needs to be overrode if any new element content needs to be stored
        /// into a XML file
		/// </remarks>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "result";
			writer.WriteStartElement(name);


			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code));
			// Extra attributes go before the payment element because XmlWriter rejects attributes
			// after child content.
			this.OnAppendAttributes(writer);
			if (_payment != null) _payment.WriteTo(writer, "payment");
			this.OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
 
		/// <summary>
		/// Load the content from a stream.
		/// </summary>
		/// <param name="stream">The input stream.</param>
		public virtual void Load(Stream stream)
		{
			// The stream remains the caller's to close.
			XmlTextReader reader = new XmlTextReader(stream);
			// A null XmlResolver stops the reader from fetching external DTDs or entities.
			reader.XmlResolver = null;
			// MoveToContent skips the declaration, whitespace and comments so that ReadFrom starts
			// on the root element.
			reader.MoveToContent();
			this.ReadFrom(reader);
		} 

		/// <summary>
		/// Load from a file path.
		/// </summary>
		/// <param name="fileName">The input file full path.</param>
		public virtual void Load(string fileName)
		{
			// The file is opened read-only with a 1 MiB buffer (1024*1024 bytes). FileShare.Read
			// lets others read but not write meanwhile, and the using block closes the file even
			// if parsing throws.
			using (FileStream stream = new FileStream(fileName, FileMode.Open,  FileAccess.Read, FileShare.Read, 1024*1024))
			{
				XmlTextReader reader = new XmlTextReader(stream);
				reader.XmlResolver = null;
				reader.MoveToContent();
				this.ReadFrom(reader);
			}
		} 

		/// <summary>
		/// Load from a text reader.
		/// </summary>
		/// <param name="txtReader">The input text reader.</param>
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		} 

		/// <summary>
		/// Load content from a xml string.
		/// </summary>
		/// <param name="xml">The xml content input.</param>
		public virtual void LoadXml(string xml)
		{
			// A null string makes StringReader throw ArgumentNullException before any parsing.
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		 
		} 
 
 
        /// <summary> 
        /// Produce the string of the xml content. 
        /// </summary> 
        /// <returns>The string of the xml content.</returns> 
        public override string ToString() 
        { 
            // Gives one unindented fragment without a declaration, rooted at "result".
            XmlWriterSettings settings = new XmlWriterSettings(); 
            settings.Indent = false; 
            settings.OmitXmlDeclaration = true; 
            System.Text.StringBuilder builder = new System.Text.StringBuilder(); 
            XmlWriter writer = XmlWriter.Create(builder, settings); 
            this.WriteTo(writer, null); 
            writer.Close(); 
 
            return builder.ToString(); 
        } 
 
		/// <summary>
		/// OnBeforeParse event handler. Processes the information the context provides 
		/// before parse the source data.
		/// </summary>
		/// <param name="context">The context information.</param>
		/// <remarks>Overrides to process more information before parse source.</remarks>
		protected virtual void OnBeforeParse(System.Collections.Hashtable context) {}

		/// <summary>
		/// OnReadAttribute event handler. Processes the information the context 
		/// provides while reading content attributes.
		/// </summary>
		/// <param name="name">The attribute name.</param>
		/// <param name="value">The attribute value.</param>
		/// <param name="context">The context information.</param>
		/// <remarks>Overrides to process more information while reading the source attributes.</remarks>
		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context) {}

		/// <summary>
		/// OnReadChildNode event handler. Processes the information the context 
		/// provides while reading content child nodes.
		/// </summary>
		/// <param name="node">The source child node to be processed.</param>
		/// <param name="context">The context information.</param>
		/// <remarks>Overrides to process more information while reading the source child nodes.</remarks>
		protected virtual void OnReadChildNode(XmlNode node, System.Collections.Hashtable context) {}

		/// <summary>
		/// OnReadChildNode event handler. Processes the information the context 
		/// provides while reading content child nodes.
		/// </summary>
		/// <param name="reader">The source reader.</param>
		/// <param name="context">The context information.</param>
		/// <remarks>Overrides to process more information while reading the source child nodes.</remarks>
		protected virtual void OnReadChildNode(XmlReader reader, System.Collections.Hashtable context) 
		{ reader.Skip(); }

		/// <summary>
		/// OnAfterParse event handler. Processes the information the context provides 
		/// after the target is created.
		/// </summary>
		/// <param name="context">The context information.</param>
		/// <remarks>Overrides to process more information after content created.</remarks>
		protected virtual void OnAfterParse(System.Collections.Hashtable context) {}


		/// <summary>
		/// OnAppendAttributes event handler. Append extral content to the child node before
		/// its the content written to output.
		/// </summary>
		/// <param name="writer">The writer whitch write the content.</param>
		/// <remarks>Overrides to append more attributes while writing the content.</remarks>
		protected virtual void OnAppendAttributes(XmlWriter writer) {}

		/// <summary>
		/// OnAppendChildNodes event handler. Append extral content to the child node before
		/// its the content written to output.
		/// </summary>
		/// <param name="writer">The writer whitch write the content.</param>
		/// <remarks>Overrides to append more child nodes while writing the content.</remarks>
		protected virtual void OnAppendChildNodes(XmlWriter writer) {}
		#endregion
	}
}
