/*
 * Maps the validate-code element, whose only known data is its value attribute, to and from XML
 * through the DOM or through XmlReader and XmlWriter. ResultBase creates an instance for each
 * validate-code child and lets it read or write its own element, so ReadFrom must leave the reader
 * on this element's end tag, or on the element or its last attribute when empty. Unknown
 * attributes and children reach overridable hooks, sharing one context Hashtable per parse that
 * holds the element name under "_NodeName".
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
	/// 验证码一级节点 对应于：response/validate-code 数据
	/// </summary>
	[Serializable]
	public abstract class ValidateCodeBase : IXmlNode
	{
		#region Variables
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string  _value = null;
		#endregion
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

		/// <summary>
		/// 验证码具体数据
		/// </summary>
		public string Value
		{
			get { return _value;}
			set { _value = value;}
		}
		#endregion //End of Properties
		#region Constructors
		public ValidateCodeBase()
		{
		}

		public ValidateCodeBase(IXmlDocument document)
		{
			_document = document;
		}

		public ValidateCodeBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion //End of Constructors

		/// <summary>
		/// The value attribute is kept as raw text with no trimming or checking; if it is missing,
		/// _value keeps its prior value.
		/// </summary>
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
					case "value": 
						_value = attribute.Value;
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
					default:
						this.OnReadChildNode(node1, context);
						break;
				}
			}
			this.OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// Defaults to validate-code, the same name ResultBase passes; with a null doc the
			// element becomes the root of a new document.
			if (name == null || name.Length < 1) name = "validate-code";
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
            
			DomHelper.AddAttribute(element, "value", TypeConvert.ToString(this._value), null);
			return element;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader==null) {throw new ArgumentNullException("reader");}
			// Captured before MoveToNextAttribute moves off the element, where IsEmptyElement
			// would no longer describe it; for <validate-code value="x"/> the child loop is
			// skipped and the reader stays on the value attribute.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			this.OnBeforeParse(context);
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					case "value": 
						_value = reader.Value;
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
				// Each Read advances one node; text, comments and whitespace are passed over, and
				// the first end element reached is this element's closing tag because by default
				// OnReadChildNode skips each child subtree whole.
				while (hasReadNode || reader.Read())
				{
					hasReadNode = false; 
					if (reader.NodeType == XmlNodeType.EndElement) { break; }
					if (reader.NodeType != XmlNodeType.Element) { continue; }
					switch (reader.Name)
					{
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
			if (name == null || name.Length < 1) name = "validate-code";
			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "value", TypeConvert.ToString(this._value), null);
			// Hook attributes are written before any child content, which XmlWriter requires.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement(); 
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
