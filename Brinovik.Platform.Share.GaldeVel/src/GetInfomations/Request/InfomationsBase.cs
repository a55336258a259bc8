/*
 * Maps an element, by default named infomations, that has no attributes of its own and up to three
 * child objects: side-window-infos, status-bar-infos and icon-tray-infos. When a known child is
 * found, it is built with this object's document and with this object as parent. That child then
 * parses its own subtree using the same method, FromXmlNode or ReadFrom, that the parent is using.
 * Writing emits only the children that are non-null, always in that fixed order, whatever order
 * they were read in. Unmapped attributes and children go to the same overridable hooks used by the
 * other element classes.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Request
{
	/// <summary>
	/// InfomationsBase 的摘要说明。
	/// </summary>
	[Serializable]
	public abstract class InfomationsBase : Kumaraji.Xml.Stxd.IXmlNode
	{
		#region 构造函数及属性

		public InfomationsBase()
		{
		}

		public InfomationsBase(IXmlDocument document)
		{
			_document = document;
		}

		public InfomationsBase(IXmlDocument document, IXmlNode parent)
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
        /// Each child field is null until a matching element is parsed or the property is set; null
        /// children are left out of both ToXmlNode and WriteTo output.
        /// </summary>
        private SideWindowInfos _sideWindowInfos;

		public SideWindowInfos SideWindowInfos
		{
			get
			{
				return _sideWindowInfos;
			}
			set
			{
				_sideWindowInfos = value;
			}
		}
        private StatusBarInfos _statusBarInfos;

		public StatusBarInfos StatusBarInfos
		{
			get
			{
				return _statusBarInfos;
			}
			set
			{
				_statusBarInfos = value;
			}
		}
        private IconTrayInfos _iconTrayInfos;

		public IconTrayInfos IconTrayInfos
		{
			get
			{
				return _iconTrayInfos;
			}
			set
			{
				_iconTrayInfos = value;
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
				// No attribute is mapped, so every attribute reaches OnReadAttribute.
				switch( attr.Name )
				{
					default:
						break;
				}
				
				OnReadAttribute(attr.Name, attr.Value, context);
			}

			foreach(XmlNode node2 in node.ChildNodes)
			{
				switch( node2.Name )
				{
					// A repeated child element replaces the earlier one, because a new instance is
					// created and assigned each time; only the last side-window-infos,
					// status-bar-infos or icon-tray-infos survives.
					case "side-window-infos":
						// Children share this object's document and receive this object as their
						// parent.
						_sideWindowInfos = new global::Brinovik.Platform.Share.GaldeVel.GetInfomations.Request.SideWindowInfos(_document, this);
						_sideWindowInfos.FromXmlNode(node2);									
						continue;
					case "status-bar-infos":
						_statusBarInfos = new global::Brinovik.Platform.Share.GaldeVel.GetInfomations.Request.StatusBarInfos(_document, this);
						_statusBarInfos.FromXmlNode(node2);									
						continue;
					case "icon-tray-infos":
						_iconTrayInfos = new global::Brinovik.Platform.Share.GaldeVel.GetInfomations.Request.IconTrayInfos(_document, this);
						_iconTrayInfos.FromXmlNode(node2);									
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
			if (name == null || name.Length < 1) name = "infomations";
            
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
			
			

			// doc is used here after the null case has replaced it, so each child element is
			// created in the same document and can be appended; the order is fixed at side-window,
			// status-bar, icon-tray.
			if (_sideWindowInfos != null) xmlNode.AppendChild(_sideWindowInfos.ToXmlNode(doc, "side-window-infos"));
			if (_statusBarInfos != null) xmlNode.AppendChild(_statusBarInfos.ToXmlNode(doc, "status-bar-infos"));
			if (_iconTrayInfos != null) xmlNode.AppendChild(_iconTrayInfos.ToXmlNode(doc, "icon-tray-infos"));

			return xmlNode;
		}
	
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			// Captured before the attribute loop moves the reader onto attributes, where both
			// properties would describe the attribute instead.
			bool inEmpty = reader.IsEmptyElement;

			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;									

			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch( reader.Name )
				{
					default:
						break;
				}
				
				
				OnReadAttribute(reader.Name, reader.Value, context);
			}

			if (inEmpty)
			{
				OnAfterParse(context);
				return;
			}

			// consumed is set only for unknown children, whose Skip already moved the reader
			// forward; a known child's ReadFrom leaves the reader inside that child, so the next
			// Read is still needed.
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
					// Here the child's ReadFrom returns with the reader on the child's end tag, or
					// on the empty child element itself. The continue leaves consumed false, so
					// the loop's Read steps past it.
					case "side-window-infos":
						_sideWindowInfos = new global::Brinovik.Platform.Share.GaldeVel.GetInfomations.Request.SideWindowInfos(_document, this);
						_sideWindowInfos.ReadFrom(reader);									
						continue;
					case "status-bar-infos":
						_statusBarInfos = new global::Brinovik.Platform.Share.GaldeVel.GetInfomations.Request.StatusBarInfos(_document, this);
						_statusBarInfos.ReadFrom(reader);									
						continue;
					case "icon-tray-infos":
						_iconTrayInfos = new global::Brinovik.Platform.Share.GaldeVel.GetInfomations.Request.IconTrayInfos(_document, this);
						_iconTrayInfos.ReadFrom(reader);									
						continue;
					default:
						break;
				}

				// Unknown elements go to the hook, whose default Skip drops them along with their
				// subtree.
				OnReadChildNode(reader, context);
				consumed = true;
			}

			OnAfterParse(context);
		}
	
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "infomations";

			writer.WriteStartElement(name);						
			

			// OnAppendAttributes runs before any child element is written, which is the last point
			// where attributes can still be added.
			OnAppendAttributes(writer);
			if (_sideWindowInfos != null) _sideWindowInfos.WriteTo(writer, "side-window-infos"); 
			if (_statusBarInfos != null) _statusBarInfos.WriteTo(writer, "status-bar-infos"); 
			if (_iconTrayInfos != null) _iconTrayInfos.WriteTo(writer, "icon-tray-infos"); 
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Yields the element and its non-null children as one unindented fragment, without an XML
		/// declaration.
		/// </summary>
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
			// The default skips the unknown element entirely; an override must also move the
			// reader past the element, or ReadFrom will re-read the same node.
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
