/*
 * Maps a roaming-infos element, a list of roaming-info children, to and from a
 * RoamingInfoCollection. FromXmlNode and ReadFrom build one RoamingInfo per roaming-info child and
 * append it, passing this object's document and itself as parent; ToXmlNode and WriteTo emit the
 * collection in order. The element has no attributes of its own, so all attributes reach
 * OnReadAttribute, and unknown children go to OnReadChildNode. The hooks share one Hashtable
 * context per parse.
 */
using System;
using System.Xml;


namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Response
{
	/// <summary>
	/// RoamingInfosBase 的摘要说明。
	/// </summary>
	[System.SerializableAttribute()]
	public abstract class RoamingInfosBase : Kumaraji.Xml.Stxd.IXmlNode
	{
		#region Public Properties
		public virtual Kumaraji.Xml.Stxd.IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		public virtual Kumaraji.Xml.Stxd.IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// Read-only: the collection is created with the object and never replaced, and parsing
		/// appends without clearing, so loading twice doubles the entries.
		/// </summary>
		public RoamingInfoCollection RoamingInfos
		{
			get { return _roamingInfos; }
		}

		#endregion

		#region Private Variables
		
		private Kumaraji.Xml.Stxd.IXmlDocument _document = null;
		private Kumaraji.Xml.Stxd.IXmlNode _parent = null;
		private RoamingInfoCollection _roamingInfos = new RoamingInfoCollection();

		#endregion

		#region Constructors

		public RoamingInfosBase()
		{}

		public RoamingInfosBase(Kumaraji.Xml.Stxd.IXmlDocument document)
		{
			_document = document;
		}

		public RoamingInfosBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Expects an element node. ChildNodes also yields text, whitespace and comment nodes,
		/// which fall to the default case and are ignored by the base hook.
		/// </summary>
		public virtual void FromXmlNode(System.Xml.XmlNode node)
		{
			if(node == null) throw new System.ArgumentNullException("node");

			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;

			//加载前的事件
			OnBeforeParse(context);

			//处理属性
			foreach(XmlAttribute attr in node.Attributes)
			{
				string name = attr.Name;
				
				//自定义属性加载
				OnReadAttribute(attr.Name, attr.Value, context);
			}
			
			//处理子节点
			foreach(XmlNode child in node.ChildNodes)
			{
				string name = child.Name;
				switch(name)
				{
					case "roaming-info":
						// Each roaming-info element becomes a separate entry, kept in document
						// order.
						RoamingInfo roamingInfo = new RoamingInfo(_document, this);
						roamingInfo.FromXmlNode(child);
						_roamingInfos.Add(roamingInfo);
						break;
					default:
						//自定义节点加载
						OnReadChildNode(child, context);
						break;
				} // switch
			} // foreach
			
			//加载完成
			OnAfterParse(context);
		}

		/// <summary>
		/// A null or empty name becomes roaming-infos. With no doc, the element becomes the root of
		/// a new document; otherwise it is returned unattached. An empty collection yields an
		/// element with no children, and the append hooks are used only by WriteTo.
		/// </summary>
		public virtual XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			if(name==null || name.Length<1)	name = "roaming-infos";
			
			// 设置 XML实例
			XmlElement node;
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

			// 输出节点
			foreach(RoamingInfo item in _roamingInfos)	node.AppendChild(item.ToXmlNode(doc, "roaming-info"));
			return node;
		}

		/// <summary>
		/// Expects the reader on the start tag; IsEmptyElement and Name are read before
		/// MoveToNextAttribute moves onto the attributes.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");

			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = nodeName;

			OnBeforeParse(context);
			
			#region Read Attributes
			while(reader.MoveToNextAttribute())
			{
				string attrName = reader.Name;
				
				OnReadAttribute(reader.Name, reader.Value, context);
			}
			#endregion
			
			#region Read Children Nodes
			// An empty element like <roaming-infos/> has no content or end tag, so parsing adds
			// nothing and the collection keeps only entries it already held.
			if(isEmpty)
			{
				OnAfterParse(context);
			}
			else
			{
				// notRead keeps the position left by Skip in the default hook, which is already on
				// the next node; reading again would drop, for example, a roaming-info directly
				// after an unknown element. The loop stops on this element's end tag without
				// consuming it.
				bool notRead = false;
				while(notRead || reader.Read())
				{
					notRead = false;
					
					if(reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					if(reader.NodeType != XmlNodeType.Element)
					{
						continue;
					}

					string childName = reader.Name;
					switch(childName)
					{
						case "roaming-info":
							RoamingInfo roamingInfo = new RoamingInfo(_document, this);
							roamingInfo.ReadFrom(reader);
							_roamingInfos.Add(roamingInfo);
							break;
						default:
							OnReadChildNode(reader, context);
							notRead = true;
							break;
					} // switch
				}

				OnAfterParse(context);
			}
			#endregion
		}

		/// <summary>
		/// Hook attributes are written before any roaming-info, since XmlWriter accepts attributes
		/// only before content; hook children follow the list.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw new ArgumentNullException("writer");
			if(name==null || name.Length<1)	name = "roaming-infos";

			writer.WriteStartElement(name);
			
			OnAppendAttributes(writer);
			
			foreach(RoamingInfo item in _roamingInfos)	item.WriteTo(writer, "roaming-info");
			
			OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Compact XML without a declaration, with the root named roaming-infos; Close flushes into
		/// the builder before it is read.
		/// </summary>
		public override string ToString()
		{
			XmlWriterSettings setting = new XmlWriterSettings();
			setting.Indent = false;
			setting.OmitXmlDeclaration = true;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, setting);
			
			WriteTo(writer, null);

			writer.Close();

			return builder.ToString();
		}
		#endregion

		#region Protected Methods

		protected virtual void OnBeforeParse(System.Collections.Hashtable context)
		{}

		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context)
		{}

		protected virtual void OnReadChildNode(XmlNode node, System.Collections.Hashtable context)
		{}

		/// <summary>
		/// Overrides must consume the whole child and leave the reader on the following node,
		/// because the loop does not read again after it.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, System.Collections.Hashtable context)
		{
			reader.Skip();
		}

		protected virtual void OnAfterParse(System.Collections.Hashtable context)
		{}

		protected virtual void OnAppendAttributes(XmlWriter writer)
		{}

		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{}
		#endregion
	}
}
