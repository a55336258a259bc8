/*
 * Represents a pay-types element whose only data is a version attribute, with conversion to and
 * from XML through the DOM and through streaming readers and writers. Child elements are not
 * modelled: FromXmlNode passes every child to a hook that ignores it by default, and ReadFrom
 * skips each child unless a subclass overrides the reader hook. Hooks share a per-parse Hashtable
 * context holding the element name under "_NodeName".
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
	using Kumaraji.Xml.Stxd;
	using System;
	using System.Collections;
	using System.Xml;
	using System.Text;
	
	[ Serializable ]
	public abstract class PayTypesBase : IXmlNode
	{
		/// <summary>
		/// 文档对象。
		/// </summary>
		/// <remarks>
		/// 文档对象表示节点所属的文档。
		/// </remarks>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}
		
		/// <summary>
		/// 父节点对象。
		/// </summary>
		/// <remarks>
		/// 父节点对象表示节点的父节点。
		/// </remarks>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		
		/// <summary>
		/// 文档对象。
		/// </summary>
		/// <remarks>
		/// 文档对象表示节点所属的文档。
		/// </remarks>
		private IXmlDocument _document = null;
		/// <summary>
		/// 父节点对象。
		/// </summary>
		/// <remarks>
		/// 父节点对象表示节点的父节点。
		/// </remarks>
		private IXmlNode _parent = null;

		
		public PayTypesBase()
		{
		}
		
		public PayTypesBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public PayTypesBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		
		/// <summary>
		/// 从XML节点读取并生成支付类型。
		/// </summary>
		/// <param name="node">XML节点。</param>
		/// <remarks>
		/// 该方法从XML节点生成支付类型的实例。
		/// </remarks>
		public virtual void FromXmlNode(XmlNode node)
		{
			if ( node == null )
				throw new ArgumentNullException("node");
			
			Hashtable context = new Hashtable();
			context[ "_NodeName" ] = node.Name;
			OnBeforeParse(context);
			foreach ( XmlAttribute attr in node.Attributes )
			{
				switch ( attr.Name )
				{
					// Only version is kept; any other attribute goes to OnReadAttribute, and a
					// missing version leaves the field as it was.
					case "version":
						_version = attr.Value;
						break;
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			foreach ( XmlNode child in node.ChildNodes )
			{
				switch ( child.Name )
				{
					default:
						OnReadChildNode(child, context);
						break;
				}
			}
			OnAfterParse(context);
		}
		
		/// <summary>
		/// 将支付类型生成XML节点。
		/// </summary>
		/// <param name="doc">XML节点所属的文档。</param>
		/// <param name="name">节点的名称。</param>
		/// <returns>XML节点。</returns>
		/// <remarks>
		/// 该方法将支付类型生成XML节点。
		/// </remarks>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if ( name == null || name.Length < 1 )
				name = "pay-types";
			XmlElement node;
			if ( doc == null )
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild( node );
			}
			else
			{
				node = doc.CreateElement(name);
			}
			// Adds the version attribute through DomHelper; this method appends no child elements.
			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version), null);
			
			return node;
		}
		
		public virtual void ReadFrom(XmlReader reader)
		{
			if ( reader == null )
				throw new ArgumentNullException("reader");
			// Element name and emptiness are read first, since MoveToNextAttribute moves the
			// reader onto attributes and changes what Name and IsEmptyElement report.
			bool isEmpty = reader.IsEmptyElement;
			string name = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = name;
			OnBeforeParse(context);
			while ( reader.MoveToNextAttribute() )
			{
				switch ( reader.Name )
				{
					case "version":
						_version = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			// For a self-closing element such as <pay-types version="2"/> there is no end tag to
			// look for, so parsing ends right after the attributes.
			if ( isEmpty )
			{
				OnAfterParse(context);
			}
			else
			{
				bool checkReader = false;
				// Every child element takes the default branch; checkReader stays true after it so
				// the loop examines the node Skip left the reader on instead of reading past it.
				while ( checkReader || reader.Read() )
				{
					checkReader = false;
					if ( reader.NodeType == XmlNodeType.EndElement )
					{
						break;
					}
					if ( reader.NodeType != XmlNodeType.Element )
					{
						continue;
					}
					switch ( reader.Name )
					{
						default:
							OnReadChildNode(reader, context);
							checkReader = true;
							break;
					}
				}
				OnAfterParse(context);
			}
		}
		
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if ( writer == null )
				throw new ArgumentNullException("writer");
			if ( name == null || name.Length < 1 )
				name = "pay-types";
			
			writer.WriteStartElement(name);
			// version is written immediately after the start tag, ahead of hook attributes and
			// child nodes, since attributes cannot follow content on an XmlWriter.
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);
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
			WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}
		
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
			// Skip moves past the whole element including its descendants, which is what ReadFrom
			// relies on when it does not Read afterwards.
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
		
		
		/// <summary>
		/// Stays null until set or parsed from a version attribute.
		/// </summary>
		private string _version = null;
		
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}
	}
}
