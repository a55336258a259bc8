using System;
using System.Collections;
using System.IO;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
	/// PayStatusQueryServiceBase 的摘要说明。
	/// </summary>
	[Serializable]
	public abstract class PayStatusQueryServiceBase : Kumaraji.Xml.Stxd.IXmlDocument, Kumaraji.Xml.Stxd.IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _url = null;

		/// <summary>
		/// XML对象所属的文档实例
		/// </summary>
		public virtual IXmlDocument Document
		{
			get{return _document;}
			set{_document = value;}
		}

		/// <summary>
		/// XML对象的父结点
		/// </summary>
		public virtual IXmlNode Parent
		{
			get{return _parent;}
			set{_parent = value;}
		}

		public string Url
		{
			get { return _url;}
			set { _url = value;}
		}
		/// <summary>
		/// A standalone instance is its own document; the other constructors take the document and
		/// parent from an enclosing object.
		/// </summary>
		public PayStatusQueryServiceBase()
		{
			_document = this;
		}

		public PayStatusQueryServiceBase(IXmlDocument document)
		{
			_document = document;
		}

		public PayStatusQueryServiceBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			// Hooks can read the element name from the context under the _NodeName key.
			context["_NodeName"] = node.Name;
									
			OnBeforeParse(context);
			
			foreach(XmlAttribute attr in node.Attributes)
			{
				switch( attr.Name )
				{
					// Known attributes are stored and bypass the hook; any other attribute goes to
					// OnReadAttribute.
					case XmlNodeAttr.Url:
						_url = attr.Value;
						continue;
				}
				
				OnReadAttribute(attr.Name, attr.Value, context);
			}

			// ChildNodes includes text and comment nodes, so the hook sees those too, unlike
			// ReadFrom, which passes only elements.
			foreach(XmlNode node2 in node.ChildNodes)
			{
				switch( node2.Name )
				{
					default:
						break;
				}

				OnReadChildNode(node2, context);
			}

			OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1) name = "pay-status-query-service";
            
			XmlElement xmlNode;
			// With no document a new one is created with this element as its root; a supplied
			// document only creates the element, and the caller appends it.
			if (doc == null)
			{
				doc = new XmlDocument();
				xmlNode = doc.CreateElement(name);
				doc.AppendChild(xmlNode);
			}
			else
			{
				xmlNode = doc.CreateElement(name);
			}
			
			DomHelper.AddAttribute(xmlNode, XmlNodeAttr.Url, TypeConvert.ToString(_url));   
			

			return xmlNode;
		}
	
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			// Captured before the attribute loop, because once the reader sits on an attribute,
			// IsEmptyElement and Name describe the attribute, not the element.
			bool inEmpty = reader.IsEmptyElement;

			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;									

			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch( reader.Name )
				{
					case XmlNodeAttr.Url:
						_url = reader.Value;
						continue;
				}
				
				
				OnReadAttribute(reader.Name, reader.Value, context);
			}

			if (inEmpty)
			{
				OnAfterParse(context);
				return;
			}

			// After the hook the reader already sits on the node following the child, so that pass
			// must not call Read again or a sibling would be lost.
			bool consumed = false;
			while( consumed || reader.Read() )
			{
				consumed = false;

				// Nested elements are consumed whole, so the first end tag met here closes this
				// element.
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}

				if (reader.NodeType != XmlNodeType.Element) continue;

				switch( reader.Name )
				{
					default:
						break;
				}

				OnReadChildNode(reader, context);
				consumed = true;
			}

			OnAfterParse(context);
		}
	
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "pay-status-query-service";

			writer.WriteStartElement(name);						
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttr.Url, TypeConvert.ToString(_url));			

			// Extra attributes must be written before any child element; the writer cannot add
			// attributes once content has started.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		public virtual void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// Stops external DTDs and entities from being fetched while reading.
			reader.XmlResolver = null;
			// Skips the declaration, whitespace and comments so ReadFrom starts on the root
			// element.
			reader.MoveToContent();

			ReadFrom(reader);
		}
		
		public virtual void Load(string fileName)
		{
			XmlTextReader reader = new XmlTextReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576));
			try
			{
				reader.XmlResolver = null;
				reader.MoveToContent();

				ReadFrom(reader);
			}
			finally
			{
				reader.Close();
			}
		}
		
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();

			ReadFrom(reader);
		}

		public virtual void LoadXml(string xml)
		{
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			
			ReadFrom(reader);
		}
		
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);

			WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}
            
		#region 内部操作

		/// <summary>
		/// 解析之前操作
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{			
		}

		//当读到XML结点属性时的操作
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{			
		}

		/// <summary>
		/// 当读到子结点操作
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{			
		}

		/// <summary>
		/// 当读到子结点操作
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{			
			reader.Skip();
		}

		/// <summary>
		/// 解析之后操作
		/// </summary>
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
