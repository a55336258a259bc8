/*
 * Reads and writes an XML element's code and src attributes, as an abstract base for request
 * nodes. FromXmlNode parses a DOM node and ReadFrom parses a forward-only XmlReader. Both fill the
 * two fields and pass every other attribute and child to protected virtual hooks, in the order
 * OnBeforeParse, attributes, children, OnAfterParse, sharing one Hashtable context for each call.
 * WriteTo and ToString write the element back and let subclasses add attributes and children
 * through hooks. ToXmlNode builds a DOM element that carries the two attributes.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Request
{
	[Serializable]
	public abstract class IvrBase : IXmlNode
	{
		#region private members
		
		/// <summary>
		/// Reached only through Document and Parent; none of the parse or write methods here read
		/// these two fields.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _code = null;
		private string _src = null;
		#endregion
		
		#region ctor & dtor
		
		public IvrBase()
		{
		}
		 
		public IvrBase(IXmlDocument document)
		{
			_document = document;
		}
		 
		public IvrBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		 
		#endregion

		#region public properties
		
		/// <summary>
		/// document
		/// </summary>
		public virtual IXmlDocument Document
		{
			get
			{ 
				return _document;
			}

			set
			{ 
				_document = value;
			}
		}

		/// <summary>
		/// parent
		/// </summary>
		public virtual IXmlNode Parent
		{
			get
			{ 
				return _parent;
			}

			set
			{ 
				_parent = value;
			}
		}

		/// <summary>
		/// code
		/// </summary>
		public string Code
		{
			get
			{ 
				return _code;
			}

			set
			{ 
				_code = value;
			}
		}


		/// <summary>
		/// src
		/// </summary>
		public string Src
		{
			get
			{ 
				return _src;
			}

			set
			{ 
				_src = value;
			}
		}


		#endregion

		#region IXmlNode Members

		public virtual void FromXmlNode(XmlNode node)
		{
			
			if(node == null)
				throw new ArgumentNullException("node");

				
			// A new context for each parse call, seeded with the element name under "_NodeName",
			// so a subclass's hooks can pass state to each other and to OnAfterParse.
			Hashtable context = new Hashtable();

			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			
			// The node must be an element, since other node kinds have null Attributes. An absent
			// code or src leaves that field at its earlier value.
			foreach(XmlAttribute attr in node.Attributes)
			{
				
				switch (attr.Name)
				{
					case "code":
						
						// _code
						_code = attr.Value;
						break;
						
					case "src":
						
						// _src
						_src = attr.Value;
						break;
						
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
				
			}
			
			// Every child node goes to the hook, including text and comments, whereas ReadFrom
			// passes only elements.
			foreach(XmlNode child in node.ChildNodes)
			{  
			
				string nodeName = child.Name;

				
				OnReadChildNode(child, context);
			}
			
			OnAfterParse(context);
			
		}


		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			
			if(name == null || name.Length < 1)
				name = "ivr";
				
			XmlElement node;
				
			// With no document, a new one is made and the element becomes its root. With a given
			// document the element is created but not appended, so the caller must insert it.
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

			DomHelper.AddAttribute(node, "code", TypeConvert.ToString(_code), null);
			DomHelper.AddAttribute(node, "src", TypeConvert.ToString(_src), null);
			return node;
		}



		public virtual void ReadFrom(XmlReader reader)
		{
			
			if (reader == null)
				throw new ArgumentNullException("reader");
			
			// Captured before MoveToNextAttribute, because once the reader sits on an attribute,
			// IsEmptyElement and Name describe that attribute, not the element.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			
			Hashtable context = new Hashtable();
			
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);
			
			while(reader.MoveToNextAttribute())
			{
			
				switch (reader.Name)
				{
					case "code":
						
						// _code
						_code = reader.Value;
						break;
						
					case "src":
						
						// _src
						_src = reader.Value;
						break;
						
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
				
			}
			
			// For an empty element such as <ivr code="a"/> there is no content to consume, and the
			// reader stays on the element or its last attribute.
			if(!isEmpty)
			{
				bool bIsLoop = false;
				
				// The hook leaves the reader past the child it handled, so bIsLoop skips one Read
				// and the next sibling is not passed over. For <ivr><x/>t</ivr>, Read reaches x
				// and Skip moves to the text t. That text is not an element, so it is passed over.
				// Read then reaches </ivr> and the loop stops on it.
				while(bIsLoop || reader.Read())
				{
					bIsLoop = false;
					
					if(reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					if(reader.NodeType != XmlNodeType.Element)
					{
						continue;
					}
					
					string childNodeName = reader.Name;

					
					
					OnReadChildNode(reader, context);
					bIsLoop = true;

				}

			}
			OnAfterParse(context);
		}


		public virtual void WriteTo(XmlWriter writer, string name)
		{
			
			if(writer == null)
				throw new ArgumentNullException("writer");
				
			if(name == null || name.Length < 1)
				name = "ivr";
				
			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code), null);
			XmlWriterHelper.AddAttribute(writer, "src", TypeConvert.ToString(_src), null);

			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder   sb = new StringBuilder();
			XmlWriter       xtw = XmlWriter.Create(sb, settings);
			// A null name makes WriteTo use "ivr". Close flushes the writer so the StringBuilder
			// holds the whole element before it is read.
			WriteTo(xtw, null);
			xtw.Close();
			return sb.ToString();
		}

		#endregion

		#region Extensible methods

		/// <summary>
		/// 开始解析节点前的处理
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{ 
		}

		
		/// <summary>
		/// 处理未知属性
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{ 
		}
		 
		
		/// <summary>
		/// 处理未知节点(Dom)
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{ 
		}

		
		/// <summary>
		/// 处理未知节点(Xtr)
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{ 
			// Consumes the whole child subtree so ReadFrom resumes after it. An override must also
			// move the reader past the child, or the loop would see the same element again.
			reader.Skip();
		}
		 
		/// <summary>
		/// 解析结束的处理
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}
		 

		
		/// <summary>
		/// 生成额外的属性
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{ 
		}

		
		/// <summary>
		/// 生成额外的子节点
		/// </summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{ 
		}
		#endregion		
}

}
