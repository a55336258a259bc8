/*
 * Models the validate-code response root: a code attribute plus an optional validate-code child,
 * read and written through the DOM or through XmlReader and XmlWriter, and loadable from a stream,
 * file, TextReader or string. Each Load variant puts a reader on the root element and hands it to
 * ReadFrom, which creates a ValidateCode and lets it consume its own element. Built with the
 * parameterless constructor, the root acts as its own IXmlDocument, and every child it creates
 * receives that document and this object as parent. Unknown attributes and elements go to
 * overridable hooks.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetValidateCode.Response
{
	/// <summary>
	/// 验证码根节点，对应XML：response
	/// </summary>
	[Serializable]
	public abstract class ResultBase : IXmlDocument, IXmlNode
	{
		#region Variables
		#endregion
		#region Properties

		/// <summary>
		/// 响应代码
		/// </summary>
		public string Code
		{
			get { return _code;}
			set { _code = value;}
		}	

		/// <summary>
		/// 验证码一级节点 对应于：response/validate-code 数据
		/// </summary>
		public ValidateCode ValidateCode
		{
			// Null until a validate-code element is parsed or the property is set; both writers
			// omit the child while it is null.
			get { return _validateCode;}
			set { _validateCode = value;}
		}


		/// <summary>
		/// 验证码一级节点 对应于：response/validate-code 数据
		/// </summary>  
		private ValidateCode _validateCode; 



		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _code = null;
		#endregion //End of Variables
		#region Properties
		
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
		#endregion //End of Properties
		#region Constructors
		/// <summary>
		/// With no document given the root registers itself as the document, so children created
		/// during parsing share it.
		/// </summary>
		public ResultBase()
		{
			_document = this;
		}

		public ResultBase(IXmlDocument document)
		{
			_document = document;
		}

		public ResultBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion //End of Constructors

		public virtual void FromXmlNode(XmlNode node)
		{
			if (node==null) {throw new ArgumentNullException("node");}
			Hashtable context =  new Hashtable();
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);
			
			foreach (XmlAttribute attribute in node.Attributes)
			{
				switch (attribute.Name)
				{
					case "code": 
						_code = attribute.Value;
						break;
					default:
						this.OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
				}
            }
			foreach (XmlNode node1 in node.ChildNodes) 
			{
				switch (node1.Name) 
				{
					
					case "validate-code":
						// A new ValidateCode is made for each validate-code element, so with
						// several the last one wins; when none appears the field keeps whatever it
						// held before.
						_validateCode = new ValidateCode(_document, this);
						_validateCode.FromXmlNode(node1);
						break;
					default:
						this.OnReadChildNode(node1, context);
						break;
				}
			}
			this.OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1) name = "result";
			XmlElement element;
			if (doc == null)
			{ 
				doc = new XmlDocument();
				element = doc.CreateElement(name);
				doc.AppendChild(element); 
			}
			else
			{
				element = doc.CreateElement(name);
			}
            
			DomHelper.AddAttribute(element, "code", TypeConvert.ToString(this._code), null);
			// The child is created from the same doc, which AppendChild requires, and is left out
			// when absent.
			if (_validateCode != null) element.AppendChild(_validateCode.ToXmlNode(doc, "validate-code"));
			return element;
		}

		/// <summary>
		/// Unlike ToXmlNode with a null document, this makes the document itself and appends the
		/// root element, giving a complete document.
		/// </summary>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(this.ToXmlNode(doc, null));
			return doc;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader==null) {throw new ArgumentNullException("reader");}
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			this.OnBeforeParse(context);
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					case "code": 
						_code = reader.Value;
						break;
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			if (isEmpty) 
			{
				this.OnAfterParse(context);
			} 
			else 
			{
				bool hasReadNode = false; 
				while (hasReadNode || reader.Read())
				{
					hasReadNode = false; 
					if (reader.NodeType == XmlNodeType.EndElement) { break; }
					if (reader.NodeType != XmlNodeType.Element) { continue; }
					switch (reader.Name)
					{
						case "validate-code":
							_validateCode = new ValidateCode(_document, this);
							// ValidateCode.ReadFrom stops on its own end tag, or on the element or
							// its attribute when empty, so hasReadNode stays false and the next
							// Read moves past it.
							_validateCode.ReadFrom(reader);
							break;
						default:
							this.OnReadChildNode(reader, context);
							hasReadNode = true;
							break;
					}
				}
				this.OnAfterParse(context);
			}
		}


		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer==null) {throw new ArgumentNullException("writer");}
			if (name == null || name.Length < 1) name = "result";
			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(this._code), null);
			OnAppendAttributes(writer);
			// The child element follows OnAppendAttributes, because attributes cannot be added
			// once child content is written.
			if (_validateCode != null) _validateCode.WriteTo(writer, "validate-code");
			OnAppendChildNodes(writer);
			writer.WriteEndElement(); 
		}

		public virtual void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// A null resolver keeps the reader from fetching external DTDs or entities the XML
			// refers to.
			reader.XmlResolver = null;
			// MoveToContent passes over the declaration, comments and whitespace so ReadFrom
			// starts on the root element, as it requires.
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		public virtual void Load(string fileName)
		{
			// The file is opened read-only with read sharing and a 1,048,576-byte (1 MiB) buffer,
			// and the stream is closed when parsing ends or throws.
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576))
			{
				XmlTextReader reader = new XmlTextReader(stream);
				reader.XmlResolver = null;
				reader.MoveToContent();
				this.ReadFrom(reader);
			}
		}

		public virtual void Load(System.IO.TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		public virtual void LoadXml(string xml)
		{
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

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
		#region Events

		protected virtual void OnBeforeParse(Hashtable context) 
		{
		}

		protected virtual void OnReadAttribute(string name, string value, Hashtable context) 
		{
		}

		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) 
		{
		}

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
		#endregion //End of Events
	}
}
