/*
 * Root response object for an element, by default named result, which carries a code attribute and
 * an optional simple-informations child. Besides the per-node read and write paths shared with the
 * other element classes, it can act as its own document. The parameterless constructor makes it
 * its own Document. The Load and LoadXml overloads each place an XmlTextReader on the root element
 * and hand it to ReadFrom. ToXmlDocument builds a new XmlDocument around the output of ToXmlNode.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response
{
	#region using

	using System;
	using System.Collections;
	using System.IO;
	using System.Xml;
	using Kumaraji.Xml.Stxd;

	#endregion
	
	/// <summary>
	/// ResultBase 的摘要说明。
	/// </summary>
	[Serializable]
	public abstract class ResultBase : Kumaraji.Xml.Stxd.IXmlDocument, Kumaraji.Xml.Stxd.IXmlNode
	{
		#region 构造函数及属性

		public ResultBase()
		{
			// A standalone result is the document of its own tree, so the child created during
			// parsing receives this object as its Document.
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

		private IXmlDocument _document = null;
		private IXmlNode _parent = null;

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

		/// <summary>
		/// Starts null and is overwritten only when a parsed element has a code attribute.
		/// </summary>
		private string _code = null;

		public string Code
		{
			get{return _code;}
			set{_code = value;}
		}

		private SimpleInformations _simpleInformations;

		public SimpleInformations SimpleInformations
		{
			get
			{
				return _simpleInformations;
			}
			set
			{
				_simpleInformations = value;
			}
		}

		#endregion

		#region 操作方法
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
									
			OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
				switch( attr.Name )
				{
					// A matched code attribute bypasses OnReadAttribute through continue.
					case "code":
						_code = attr.Value;
						continue;
				}
				
				OnReadAttribute(attr.Name, attr.Value, context);
			}

			foreach(XmlNode node2 in node.ChildNodes)
			{
				switch( node2.Name )
				{
					// A repeated simple-informations element replaces the earlier one, because a
					// new instance is assigned each time.
					case "simple-informations":
						_simpleInformations = new global::Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response.SimpleInformations(_document, this);
						_simpleInformations.FromXmlNode(node2);									
						continue;
					default:
						break;
				}

				OnReadChildNode(node2, context);
			}

			OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1) name = "result";
            
			XmlElement xmlNode;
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
			
			// The code attribute is added before the child element is appended.
			DomHelper.AddAttribute(xmlNode, "code", TypeConvert.ToString(_code));   
			

			if (_simpleInformations != null) xmlNode.AppendChild(_simpleInformations.ToXmlNode(doc, "simple-informations"));

			return xmlNode;
		}
	
		/// <summary>
		/// Because a real document is passed, ToXmlNode only creates the element, so it is appended
		/// here as the document's root.
		/// </summary>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			// Read before MoveToNextAttribute, because on an attribute both values describe that
			// attribute instead of the element.
			bool inEmpty = reader.IsEmptyElement;

			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;									

			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch( reader.Name )
				{
					case "code":
						_code = reader.Value;
						continue;
				}
				
				
				OnReadAttribute(reader.Name, reader.Value, context);
			}

			if (inEmpty)
			{
				OnAfterParse(context);
				return;
			}

			// consumed is true only after OnReadChildNode has skipped an unknown child, so the
			// loop tests the node that Skip landed on instead of reading past it.
			bool consumed = false;
			while( consumed || reader.Read() )
			{
				consumed = false;

				if (reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}

				if (reader.NodeType != XmlNodeType.Element) continue;

				switch( reader.Name )
				{
					// The child's ReadFrom stops on its own end tag or on the empty element
					// itself; consumed stays false, so the next Read moves past it.
					case "simple-informations":
						_simpleInformations = new global::Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response.SimpleInformations(_document, this);
						_simpleInformations.ReadFrom(reader);									
						continue;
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
			if (name == null || name.Length < 1) name = "result";

			writer.WriteStartElement(name);						
			XmlWriterHelper.AddAttribute(writer, "code", TypeConvert.ToString(_code));			

			// Subclass attributes are written after code and before the child, while attributes
			// are still allowed.
			OnAppendAttributes(writer);
			if (_simpleInformations != null) _simpleInformations.WriteTo(writer, "simple-informations"); 
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// MoveToContent skips the declaration, whitespace and comments, so ReadFrom starts on the
		/// root element and records its name. This overload does not close the stream.
		/// </summary>
		public virtual void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// With a null XmlResolver, the reader does not fetch external DTDs or entities.
			reader.XmlResolver = null;
			reader.MoveToContent();

			ReadFrom(reader);
		}
		
		public virtual void Load(string fileName)
		{
			// FileShare.Read lets other readers open the file at the same time, and 1048576 is the
			// FileStream buffer size in bytes.
			using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576))
			{
				XmlTextReader reader = new XmlTextReader(fs);
				try
				{
					reader.XmlResolver = null;
					reader.MoveToContent();

					ReadFrom(reader);
				}
				finally
				{
					// The finally closes the reader even when parsing throws, and the using block
					// then disposes the stream.
					reader.Close();
				}
			}
		}
		
		/// <summary>
		/// The TextReader is neither closed nor disposed here.
		/// </summary>
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();

			ReadFrom(reader);
		}

		public virtual void LoadXml(string xml)
		{
			// A null xml makes the StringReader constructor throw ArgumentNullException before any
			// parsing begins.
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

		#endregion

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
			// The default drops unknown elements with their subtree; an override must still move
			// the reader past the element, or ReadFrom loops on it.
			reader.Skip();
		}

		/// <summary>
		/// 解析之后操作
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)
		{			
		}
		
		/// <summary>
		/// 输出结点属性
		/// </summary>
		/// <param name="writer"></param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// 输出子结点
		/// </summary>
		/// <param name="writer"></param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}

		#endregion
	}
}
