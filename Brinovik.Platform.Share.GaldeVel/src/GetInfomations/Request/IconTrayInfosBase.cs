/*
 * Maps an element, by default named icon-tray-infos, that has one mapped attribute, version, and
 * no mapped children. It reads from a DOM node through FromXmlNode or from a forward-only
 * XmlReader through ReadFrom. It writes a DOM element through ToXmlNode or writes to an XmlWriter
 * through WriteTo, and ToString wraps WriteTo. Both readers call the protected hooks in this
 * order: OnBeforeParse, then OnReadAttribute for each unmapped attribute, then OnReadChildNode for
 * each child, then OnAfterParse. One new Hashtable is passed through all the hooks of a single
 * parse, so a subclass can carry state from one hook to the next.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Request
{
	/// <summary>
	/// IconTrayInfosBase 的摘要说明。
	/// </summary>
	[Serializable]
	public abstract class IconTrayInfosBase : Kumaraji.Xml.Stxd.IXmlNode
	{
		#region 构造函数及属性

		public IconTrayInfosBase()
		{
		}

		public IconTrayInfosBase(IXmlDocument document)
		{
			_document = document;
		}

		public IconTrayInfosBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		/// <summary>
		/// Both are only stored and exposed; parsing in this class never reads them.
		/// </summary>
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
		/// Starts null and is only overwritten when a parsed element has a version attribute, so
		/// parsing into a reused object keeps the old value if the attribute is absent.
		/// </summary>
		private string _version = null;

		public string Version
		{
			get{return _version;}
			set{_version = value;}
		}

		#endregion

		#region 操作方法
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) throw new ArgumentNullException("node");

			// A new context is made for each call; _NodeName holds the element's name so hooks can
			// tell which element is being parsed.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
									
			OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
				switch( attr.Name )
				{
					// The continue skips OnReadAttribute, so that hook only ever sees attributes
					// this class does not map.
					case "version":
						_version = attr.Value;
						continue;
				}
				
				OnReadAttribute(attr.Name, attr.Value, context);
			}

			foreach(XmlNode node2 in node.ChildNodes)
			{
				// No child name is mapped, so every child node, including text and comment nodes,
				// reaches OnReadChildNode.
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
			// A null or empty name falls back to icon-tray-infos.
			if (name == null || name.Length < 1) name = "icon-tray-infos";
            
			XmlElement xmlNode;
			// With no document, a new one is created and the element becomes its root; with the
			// caller's document the element is only created, not appended, so the caller must
			// attach it.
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
			
			// ToXmlNode does not call OnAppendAttributes or OnAppendChildNodes, so output added in
			// those hooks appears only through WriteTo.
			DomHelper.AddAttribute(xmlNode, "version", TypeConvert.ToString(_version));   
			

			return xmlNode;
		}
	
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			// IsEmptyElement and Name must be read before MoveToNextAttribute, because once the
			// reader sits on an attribute both report on that attribute rather than the element.
			bool inEmpty = reader.IsEmptyElement;

			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;									

			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch( reader.Name )
				{
					case "version":
						_version = reader.Value;
						continue;
				}
				
				
				OnReadAttribute(reader.Name, reader.Value, context);
			}

			// For a self-closing element there is no content or end tag, so the after-parse hook
			// runs and the reader stays where the attribute loop left it.
			if (inEmpty)
			{
				OnAfterParse(context);
				return;
			}

			// After OnReadChildNode, its Skip has already moved the reader to the node following
			// the child; consumed makes the loop test that node without calling Read, which would
			// otherwise step over a sibling or the closing tag.
			bool consumed = false;
			while( consumed || reader.Read() )
			{
				consumed = false;

				// Stops on this element's own end tag and leaves the reader there, so an enclosing
				// ReadFrom can Read past it.
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}

				// Whitespace, text and comments between children are ignored.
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
			if (name == null || name.Length < 1) name = "icon-tray-infos";

			// Built-in attributes go first, then OnAppendAttributes, then OnAppendChildNodes,
			// since an XmlWriter accepts attributes only before any child content.
			writer.WriteStartElement(name);						
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version));			

			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			// Produces a single-line fragment with no XML declaration, using the default element
			// name because WriteTo gets null.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);

			WriteTo(writer, null);
			// Close flushes the writer into sb; reading sb earlier could return incomplete output.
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
			// Skip moves past the whole unknown child and its subtree; ReadFrom relies on this
			// when it marks the child consumed.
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
