/*
 * Root object for a request document: it acts both as the XML document and as its top node,
 * holding at most one roaming-infos child. The Load overloads and LoadXml open an XmlTextReader
 * without a resolver, move it to the root element and hand it to ReadFrom, while FromXmlNode does
 * the same job from a DOM node. Output goes through ToXmlNode, ToXmlDocument, WriteTo or ToString.
 * The RoamingInfos it creates receives this object's document and the request itself as parent,
 * and protected hooks handle attributes and unknown children with a Hashtable context shared per
 * parse.
 */
using System;
using System.Xml;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Request
{
	/// <summary>
	/// RequestBase 基类。
	/// </summary>
	[System.SerializableAttribute()]
	public abstract class RequestBase : Kumaraji.Xml.Stxd.IXmlDocument, Kumaraji.Xml.Stxd.IXmlNode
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
		/// May be null: it is unset until a roaming-infos element is parsed or a value is assigned,
		/// and both writers skip it when null.
		/// </summary>
		public RoamingInfos RoamingInfos
		{
			get { return _roamingInfos; }
			set { _roamingInfos = value; }
		}

		#endregion

		#region Private Variables
		
		private Kumaraji.Xml.Stxd.IXmlDocument _document = null;
		private Kumaraji.Xml.Stxd.IXmlNode _parent = null;
		private RoamingInfos _roamingInfos;      

		#endregion

		#region Constructors

		/// <summary>
		/// Without an outer document the request is its own document, so children created while
		/// parsing receive this object as their document.
		/// </summary>
		public RequestBase()
		{
			_document = this;
		}

		public RequestBase(Kumaraji.Xml.Stxd.IXmlDocument document)
		{
			_document = document;
		}

		public RequestBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// All attributes go to OnReadAttribute, since the request defines none itself. Each
		/// roaming-infos child replaces the previous one, so with two such elements only the last
		/// is kept; if none is present the existing value stays.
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
					case "roaming-infos":
						_roamingInfos = new RoamingInfos(_document, this);
						_roamingInfos.FromXmlNode(child);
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
		/// A null or empty name becomes request. With no doc, the element becomes the root of a new
		/// document; with a doc it is returned unattached for the caller to place.
		/// </summary>
		public virtual XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			if(name==null || name.Length<1)	name = "request";
			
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
			if(_roamingInfos != null) node.AppendChild(_roamingInfos.ToXmlNode(doc, "roaming-infos"));
			
			return node;
		}

		/// <summary>
		/// ToXmlNode only attaches the element when it creates the document itself, so here it is
		/// appended as the root, giving a document whose root is request.
		/// </summary>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(ToXmlNode(doc, null));
			return doc;
		}

		/// <summary>
		/// Expects the reader on the start tag; IsEmptyElement and Name are captured before
		/// attribute traversal moves the reader off the element.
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
			if(isEmpty)
			{
				OnAfterParse(context);
			}
			else
			{
				// notRead is set after the default hook because Skip already leaves the reader on
				// the next node, and another Read would skip the sibling after an unknown element.
				// The loop ends on this element's end tag without consuming it.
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
						case "roaming-infos":
							_roamingInfos = new RoamingInfos(_document, this);
							_roamingInfos.ReadFrom(reader);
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
		/// Writes hook attributes, then roaming-infos if present, then hook children; attributes
		/// must come first because XmlWriter allows them only before content.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw new ArgumentNullException("writer");
			if(name==null || name.Length<1)	name = "request";

			writer.WriteStartElement(name);
			
			OnAppendAttributes(writer);
			
			if(_roamingInfos != null) _roamingInfos.WriteTo(writer, "roaming-infos");
			
			OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// XmlResolver is set to null so no external DTD or entity is fetched. MoveToContent skips
		/// the declaration, whitespace and comments to land on the root element that ReadFrom
		/// expects. The stream is left open for the caller.
		/// </summary>
		public virtual void Load(System.IO.Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		public virtual void Load(System.String fileName)
		{
			// Opens the file read-only while still letting others read it, with a 1024*1024 =
			// 1,048,576-byte buffer; the using block closes the file after parsing or on error.
			using(System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1024*1024))
			{
				XmlTextReader reader = new XmlTextReader(stream);
				reader.XmlResolver = null;
				reader.MoveToContent();
				ReadFrom(reader);
			}
		}

		/// <summary>
		/// The text reader is not closed here; its owner disposes it.
		/// </summary>
		public virtual void Load(System.IO.TextReader txtReader)
		{
			XmlTextReader reader= new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>
		/// Parses an XML string through a StringReader with the same resolver and positioning steps
		/// as Load.
		/// </summary>
		public virtual void LoadXml(System.String xml)
		{
			XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>
		/// Compact output with no XML declaration and root name request; Close flushes the writer
		/// into the builder before it is read.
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
		/// Overrides must consume the child element, as the read loop does not advance after this
		/// call.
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
