/*
 * Maps a cooperate-platforms XML element, with a version attribute and repeated platform children,
 * to and from an object. There are two read paths. FromXmlNode walks a loaded DOM node and
 * ReadFrom streams from an XmlReader; both fill _version and append Platform objects built with
 * this object's document and with itself as parent. Two write paths mirror them: ToXmlNode builds
 * DOM elements and WriteTo streams, and ToString uses WriteTo. Protected virtual hooks let
 * subclasses see unknown attributes and children and add their own output, sharing one Hashtable
 * context per parse.
 */
using System;using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
	/// CooperatePlatformsBase 的摘要说明。
	/// </summary>
	[System.SerializableAttribute()]
	public abstract class CooperatePlatformsBase : IXmlNode
	{
		#region Public Properties
		/// <summary>
		/// Document and Parent are only stored; every Platform created while parsing receives this
		/// Document and this object as its parent.
		/// </summary>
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
		
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}

		/// <summary>
		/// Read-only: the collection is created with the object and never replaced, so callers
		/// change platforms through it, and parsing appends to it without clearing.
		/// </summary>
		public PlatformCollection Platforms
		{
			get { return _platforms; }
		}

		#endregion

		#region Private Variables
		
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _version = null;
		private PlatformCollection _platforms = new PlatformCollection();

		#endregion

		#region Constructors

		public CooperatePlatformsBase()
		{}

		public CooperatePlatformsBase(IXmlDocument document)
		{
			_document = document;
		}

		public CooperatePlatformsBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Expects an element node. The _NodeName entry lets hooks see the element's actual name,
		/// which may differ from the default tag. A missing version attribute leaves _version
		/// unchanged.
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
				switch(name)
				{
					case "version":
						_version = attr.Value;
						break;
					default:
						//自定义属性加载
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				} // switch
			} // foreach

			//处理子节点
			foreach(XmlNode child in node.ChildNodes)
			{
				// ChildNodes also yields text, whitespace and comment nodes; they fall to the
				// default case, and the base OnReadChildNode ignores them.
				string name = child.Name;
				switch(name)
				{
					case "platform":
						// Each platform element yields a new Platform, so repeated elements become
						// separate entries in document order.
						Platform platform = new Platform(_document, this);
						platform.FromXmlNode(child);
						_platforms.Add(platform);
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
		/// A null or empty name falls back to cooperate-platforms. With a null doc, a fresh
		/// XmlDocument is created and the element becomes its root; with a given doc the element is
		/// returned unattached and the caller must append it. The append hooks are not called here,
		/// so subclass additions appear only in WriteTo output.
		/// </summary>
		public virtual XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			if(name==null || name.Length<1)	name = "cooperate-platforms";
			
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

			// 输出属性
			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version), null);


			// 输出节点
			foreach(Platform item in _platforms)	node.AppendChild(item.ToXmlNode(doc, "platform"));
			return node;
		}

		/// <summary>
		/// Expects the reader on the element's start tag. IsEmptyElement and Name are captured
		/// first because MoveToNextAttribute moves the reader onto attributes, after which those
		/// properties describe the attribute instead.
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
				switch(attrName)
				{
					case "version":
						_version = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				} // switch
			}
			#endregion			
			
			#region Read Children Nodes
			// For <cooperate-platforms version="2"/> there is no content and no end tag, so the
			// reader stays on the last attribute, or on the start tag if there are none, and
			// nothing more is read.
			if(isEmpty)
			{
				OnAfterParse(context);
			}
			else
			{
				// notRead marks that the reader already sits on the next unprocessed node. Skip in
				// the default hook moves past the whole unknown child, and a further Read would
				// drop the sibling after it; with <x/><platform/>, the skip lands on platform,
				// which is then handled without another Read.
				bool notRead = false;
				while(notRead || reader.Read())
				{
					notRead = false;
					
					// Leaves the reader on this end tag without consuming it, so a caller's next
					// Read moves past it; non-element nodes between children are passed over by
					// the continue below.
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
						case "platform":
							Platform platform = new Platform(_document, this);
							platform.ReadFrom(reader);
							_platforms.Add(platform);
							break;
						default:
							// An override must leave the reader on the node just after the child
							// element, as Skip does, because notRead stops the loop from reading
							// again.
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
		/// Output order is fixed: version, then hook attributes, then platforms, then hook
		/// children. OnAppendAttributes has to run before any child is written, since XmlWriter
		/// accepts attributes only before element content.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw new ArgumentNullException("writer");
			if(name==null || name.Length<1)	name = "cooperate-platforms";

			writer.WriteStartElement(name);
			
			// 输出属性
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);
			
			OnAppendAttributes(writer);
			
			foreach(Platform item in _platforms)	item.WriteTo(writer, "platform");
			
			OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Produces compact XML with no declaration and the default root name cooperate-platforms.
		/// </summary>
		public override string ToString()
		{
			XmlWriterSettings setting = new XmlWriterSettings();
			setting.Indent = false;
			setting.OmitXmlDeclaration = true;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, setting);
			
			WriteTo(writer, null);

			// Close flushes buffered output into the builder; reading the builder before this
			// could return partial XML.
			writer.Close();

			return builder.ToString();
		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Per parse the hooks run in this order: OnBeforeParse, OnReadAttribute for each
		/// unrecognised attribute, OnReadChildNode for each unrecognised child, then OnAfterParse,
		/// and all of them receive the same context table.
		/// </summary>
		protected virtual void OnBeforeParse(System.Collections.Hashtable context)
		{}

		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context)
		{}

		protected virtual void OnReadChildNode(XmlNode node, System.Collections.Hashtable context)
		{}

		/// <summary>
		/// The reader-based default must consume the whole child, because the caller's loop does
		/// not advance after it.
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
