/*
 * Holds one simple-information record of seven text fields (id, icon digest, big and small icon,
 * title, time, content digest) and converts it to and from XML. FromXmlNode and ReadFrom read each
 * field from a child element of the same name in any order, while ToXmlNode and WriteTo always
 * emit all seven children in one fixed order. Protected hooks receive a Hashtable context carrying
 * the element name under "_NodeName" and deal with attributes and unknown children; their defaults
 * ignore everything, except that the reader variant skips the element.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response
{
	using Kumaraji.Xml.Stxd;
	using System;
	using System.Collections;
	using System.Xml;
	using System.Text;
	
	/// <summary>
	/// SimpleInformation。SimpleInformation。
	/// </summary>
	[ Serializable ]
	public abstract class SimpleInformationBase : IXmlNode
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

				
		/// <summary>
		/// Unlike the request root, the parameterless constructor leaves Document and Parent null.
		/// </summary>
		public SimpleInformationBase()
		{
		}
		
		public SimpleInformationBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public SimpleInformationBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		
		/// <summary>
		/// 从XML节点读取并生成信息。
		/// </summary>
		/// <param name="node">XML节点。</param>
		/// <remarks>
		/// 该方法从XML节点生成信息的实例。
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
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			// InnerText joins all text below the child, so markup inside a field is flattened; a
			// repeated field keeps its last value, and a missing one keeps whatever the field held
			// before, null on a fresh object.
			foreach ( XmlNode child in node.ChildNodes )
			{
				switch ( child.Name )
				{
					case "id":
						_id = child.InnerText;
						break;
					case "icon-digest":
						_iconDigest = child.InnerText;
						break;
					case "icon-big":
						_iconBig = child.InnerText;
						break;
					case "icon-small":
						_iconSmall = child.InnerText;
						break;
					case "title":
						_title = child.InnerText;
						break;
					case "time":
						_time = child.InnerText;
						break;
					case "content-digest":
						_contentDigest = child.InnerText;
						break;
					default:
						OnReadChildNode(child, context);
						break;
				}
			}
			OnAfterParse(context);
		}
		
		/// <summary>
		/// 将信息生成XML节点。
		/// </summary>
		/// <param name="doc">XML节点所属的文档。</param>
		/// <param name="name">节点的名称。</param>
		/// <returns>XML节点。</returns>
		/// <remarks>
		/// 该方法将信息生成XML节点。
		/// </remarks>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "simple-information", the same default WriteTo
			// uses.
			if ( name == null || name.Length < 1 )
				name = "simple-information";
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
			// All seven children are written even when a field is null; the text comes from
			// TypeConvert.ToString, and the order here is the order in the output.
			node.AppendChild(doc.CreateElement("id")).InnerText = TypeConvert.ToString(_id);
			node.AppendChild(doc.CreateElement("icon-digest")).InnerText = TypeConvert.ToString(_iconDigest);
			node.AppendChild(doc.CreateElement("icon-big")).InnerText = TypeConvert.ToString(_iconBig);
			node.AppendChild(doc.CreateElement("icon-small")).InnerText = TypeConvert.ToString(_iconSmall);
			node.AppendChild(doc.CreateElement("title")).InnerText = TypeConvert.ToString(_title);
			node.AppendChild(doc.CreateElement("time")).InnerText = TypeConvert.ToString(_time);
			node.AppendChild(doc.CreateElement("content-digest")).InnerText = TypeConvert.ToString(_contentDigest);
			
			return node;
		}
		
		public virtual void ReadFrom(XmlReader reader)
		{
			if ( reader == null )
				throw new ArgumentNullException("reader");
			// IsEmptyElement and Name are read before the attribute loop, because once the reader
			// sits on an attribute both describe the attribute instead of the element.
			bool isEmpty = reader.IsEmptyElement;
			string name = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = name;
			OnBeforeParse(context);
			while ( reader.MoveToNextAttribute() )
			{
				switch ( reader.Name )
				{
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			if ( isEmpty )
			{
				OnAfterParse(context);
			}
			else
			{
				bool checkReader = false;
				while ( checkReader || reader.Read() )
				{
					checkReader = false;
					// Reaching an end tag here means this element's own closing tag, which ends
					// parsing of the record.
					if ( reader.NodeType == XmlNodeType.EndElement )
					{
						break;
					}
					if ( reader.NodeType != XmlNodeType.Element )
					{
						continue;
					}
					// checkReader is set for every element because each branch leaves the reader
					// on the node after the field: ReadElementString consumes the end tag, and for
					// an empty element such as <title/> the extra Read steps past it. The loop
					// then inspects that node without reading again, so adjacent fields like
					// <id>1</id><title>x</title> are both seen.
					checkReader = true;
					switch ( reader.Name )
					{
						case "id":
							// An empty element gives string.Empty, not null, so after ReadFrom a
							// present-but-empty field and an absent field can be told apart.
							if ( !reader.IsEmptyElement ) _id = reader.ReadElementString();
							else { _id = string.Empty; reader.Read(); }
							break;
						case "icon-digest":
							if ( !reader.IsEmptyElement ) _iconDigest = reader.ReadElementString();
							else { _iconDigest = string.Empty; reader.Read(); }
							break;
						case "icon-big":
							if ( !reader.IsEmptyElement ) _iconBig = reader.ReadElementString();
							else { _iconBig = string.Empty; reader.Read(); }
							break;
						case "icon-small":
							if ( !reader.IsEmptyElement ) _iconSmall = reader.ReadElementString();
							else { _iconSmall = string.Empty; reader.Read(); }
							break;
						case "title":
							if ( !reader.IsEmptyElement ) _title = reader.ReadElementString();
							else { _title = string.Empty; reader.Read(); }
							break;
						case "time":
							if ( !reader.IsEmptyElement ) _time = reader.ReadElementString();
							else { _time = string.Empty; reader.Read(); }
							break;
						case "content-digest":
							if ( !reader.IsEmptyElement ) _contentDigest = reader.ReadElementString();
							else { _contentDigest = string.Empty; reader.Read(); }
							break;
						default:
							// An override of the reader hook must leave the reader on the node
							// after the unknown element, because the loop does not Read before
							// inspecting it.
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
				name = "simple-information";
			
			writer.WriteStartElement(name);
			// Hook-written attributes come right after the start tag, before the field elements,
			// since XmlWriter refuses attributes once content exists.
			OnAppendAttributes(writer);
			writer.WriteElementString("id", TypeConvert.ToString(_id));
			writer.WriteElementString("icon-digest", TypeConvert.ToString(_iconDigest));
			writer.WriteElementString("icon-big", TypeConvert.ToString(_iconBig));
			writer.WriteElementString("icon-small", TypeConvert.ToString(_iconSmall));
			writer.WriteElementString("title", TypeConvert.ToString(_title));
			writer.WriteElementString("time", TypeConvert.ToString(_time));
			writer.WriteElementString("content-digest", TypeConvert.ToString(_contentDigest));
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			// Serializes without indentation or XML declaration; a null name yields a root named
			// "simple-information".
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
		/// All fields start as null and stay null until set or parsed; null ones are still written
		/// out through TypeConvert.ToString.
		/// </summary>
		private string _id = null;
		
		private string _iconDigest = null;
		
		private string _iconBig = null;
		
		private string _iconSmall = null;
		
		private string _title = null;
		
		private string _time = null;
		
		private string _contentDigest = null;
		
		public string ID
		{
			get { return _id; }
			set { _id = value; }
		}
		
		/// <summary> 图标摘要值。 </summary>
		public string IconDigest
		{
			get { return _iconDigest; }
			set { _iconDigest = value; }
		}
		
		/// <summary> 大图@url。 </summary>
		public string IconBig
		{
			get { return _iconBig; }
			set { _iconBig = value; }
		}
		
		/// <summary> 小图@url。 </summary>
		public string IconSmall
		{
			get { return _iconSmall; }
			set { _iconSmall = value; }
		}
		
		/// <summary> 标题。 </summary>
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
		
		/// <summary> 时间。 </summary>
		public string Time
		{
			get { return _time; }
			set { _time = value; }
		}
		
		/// <summary> 内容摘要。 </summary>
		public string ContentDigest
		{
			get { return _contentDigest; }
			set { _contentDigest = value; }
		}
	}
}
