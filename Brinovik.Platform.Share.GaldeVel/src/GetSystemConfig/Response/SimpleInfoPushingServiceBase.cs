using System;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
	///	简单消息通知服务节点类型
	/// </summary>
	[Serializable]
	public abstract class SimpleInfoPushingServiceBase : IXmlNode
	{
		#region Property

		/// <summary>
		///	获取当前节点所属的 XML 文件对象实例
		/// </summary>
		public virtual IXmlDocument Document
		{
			get{ return _document; }
			set{ _document = value; }
		}

		private IXmlDocument _document = null;

		/// <summary>
		///	获取当前节点的父节点对象实例
		/// </summary>
		public virtual IXmlNode Parent
		{
			get{ return _parent; }
			set{ _parent = value; }
		}

		private IXmlNode _parent = null;

		/// <summary>
		///	连接URL
		/// </summary>
		public string Url
		{
			get{ return _url; }
			set{ _url = value; }
		}

		private string _url = null;

		#endregion

		#region Construct

		/// <summary>
		/// 初始化 SimpleInfoPushingServiceBase 类的新实例
		/// </summary>
		public SimpleInfoPushingServiceBase()
		{
		}

		/// <summary>
		/// 初始化 SimpleInfoPushingServiceBase 类的新实例
		/// </summary>
		/// <param name="document">当前节点所属的 XML 文件对象实例</param>
		public SimpleInfoPushingServiceBase( IXmlDocument document )
		{
			// Only these constructors set Document. The parameterless one leaves it null, unlike
			// InfoPushingServiceBase.
			this._document = document;
		}

		/// <summary>
		/// 初始化 SimpleInfoPushingServiceBase 类的新实例
		/// </summary>
		/// <param name="document">当前节点所属的 XML 文件对象实例</param>
		/// <param name="parent">当前节点的父节点对象实例</param>
		public SimpleInfoPushingServiceBase( IXmlDocument document, IXmlNode parent )
		{
			this._document = document;
			this._parent = parent;
		}

		#endregion

		#region Serialize

		/// <summary>
		///	从指定的节点反序列化到当前 SimpleInfoPushingService 对象实例
		/// </summary>
		/// <param name="node">包含目标 SimpleInfoPushingService 对象数据的 XmlNode 节点对象实例</param>		
		public virtual void FromXmlNode( System.Xml.XmlNode node )
		{
			if( node == null )
				throw new ArgumentNullException( "node" );

			// Each parse gets a fresh table that passes the element name to every hook under
			// "_NodeName".
			Hashtable context = new Hashtable();
			context[ "_NodeName" ] = node.Name;

			this.OnBeforeParse( context );

			// Only an attribute named exactly "url" fills Url; other attributes go to
			// OnReadAttribute. Without "url", the previous value stays.
			foreach( System.Xml.XmlAttribute attribute in node.Attributes )
			{
				switch( attribute.Name )
				{
					case "url":
						_url = attribute.Value;
						break;
					default:
						this.OnReadAttribute( attribute.Name, attribute.Value, context );
						break;
				}
			}

			System.Xml.XmlNodeList listOfChildNode = node.ChildNodes;
			// All child nodes, including text and comments, go to OnReadChildNode.
			foreach( System.Xml.XmlNode nodeChild in listOfChildNode )
			{
				switch( nodeChild.Name )
				{
					default:
						this.OnReadChildNode( nodeChild, context );
						break;
				}
			}

			this.OnAfterParse( context );
		}

		/// <summary>
		///	序列化当前 SimpleInfoPushingService 对象实例到 XmlNode 节点
		/// </summary>
		/// <param name="doc">将当前目标对象数据序列化到指定的 XmlDocument 对象内存空间</param>
		/// <param name="name">序列化后的 XmlNode 节点名称，缺省为类型名称</param>
		public virtual System.Xml.XmlNode ToXmlNode( System.Xml.XmlDocument doc, string name )
		{
			// A null or empty name falls back to "simple-info-pushing-service".
			if( name == null || name.Length < 1 ) name = "simple-info-pushing-service";

			System.Xml.XmlElement nodeSelf;
			// The element becomes the root only of a document created here; otherwise the caller
			// must append it. Hook output is not produced on this path.
			if( doc == null )
			{
				doc = new System.Xml.XmlDocument();
				nodeSelf = doc.CreateElement( name );
				doc.AppendChild( nodeSelf );
			}
			else
				nodeSelf = doc.CreateElement( name );

			DomHelper.AddAttribute( nodeSelf, "url", TypeConvert.ToString( this._url ) );

			return nodeSelf;
		}

		/// <summary>
		/// 从抽象的 XmlReader 对象读取 SimpleInfoPushingService 对象实例数据
		/// </summary>
		/// <param name="reader">抽象的 XmlReader 对象实例</param>
		public virtual void ReadFrom( System.Xml.XmlReader reader )
		{
			if( reader == null )
				throw new ArgumentNullException( "reader" );

			// These are read before MoveToNextAttribute, which changes Name and IsEmptyElement.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context[ "_NodeName" ] = nodeName;

			this.OnBeforeParse( context );

			while( reader.MoveToNextAttribute() )
			{
				switch( reader.Name )
				{
					case "url":
						_url =reader.Value;
						break;
					default:
						this.OnReadAttribute( reader.Name, reader.Value, context );
						break;
				}
			}

			// A self-closing element has no content or end tag to read past.
			if( isEmptyElement )
			{
				this.OnAfterParse( context );
				return;
			}

			// The child hook leaves the reader on the following node, so Read is not called again.
			// An extra Read would pass over a sibling such as c in <a><b/><c/></a>.
			bool alreadyAdvanced = false;
			while( alreadyAdvanced || reader.Read() )
			{
				alreadyAdvanced = false;

				// Since children are consumed whole, this end tag is the element's own, and the
				// reader stays on it.
				if( reader.NodeType == System.Xml.XmlNodeType.EndElement )
					break;

				if( reader.NodeType != System.Xml.XmlNodeType.Element )
					continue;

				switch( reader.Name )
				{
					default:
						this.OnReadChildNode( reader, context );
						alreadyAdvanced = true;
						break;
				}
			}

			this.OnAfterParse( context );
		}

		/// <summary>
		/// 将当前 SimpleInfoPushingService 实例输出到抽象的 XmlWriter 对象
		/// </summary>
		/// <param name="writer">抽象的 XmlWriter 对象实例</param>
		/// <param name="name">输出时的节点名称</param>
		public virtual void WriteTo( System.Xml.XmlWriter writer, string name )
		{
			if( writer == null )
				throw new ArgumentNullException( "writer" );

			if( name == null || name.Length < 1 ) name = "simple-info-pushing-service";

			writer.WriteStartElement( name );

			XmlWriterHelper.AddAttribute( writer, "url", TypeConvert.ToString( this._url ) );

			// OnAppendAttributes must precede OnAppendChildNodes, because XmlWriter cannot add
			// attributes after child content.
			this.OnAppendAttributes( writer );
			this.OnAppendChildNodes( writer );

			writer.WriteEndElement();
		}

		/// <summary>
		///	输出当前 XML 节点的文本格式(即：XML 文本)
		/// </summary>
		/// <returns>返回表示当前 XML 节点的文本(XML文本)</returns>
		public override string ToString()
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			System.Text.StringBuilder strXml = new System.Text.StringBuilder();
			System.Xml.XmlWriter w = System.Xml.XmlWriter.Create( strXml, settings );

			this.WriteTo( w, null );
			// Close flushes output into the StringBuilder before it is read.
			w.Close();

			return strXml.ToString();
		}

		/// <summary>
		///	当从指定的 XML 节点反序列化对象的属性之前被调用的方法
		/// </summary>
		/// <param name="context">用于容纳反序列化时临时数据的对象实例</param>
		protected virtual void OnBeforeParse( Hashtable context )
		{
		}

		/// <summary>
		///	当读取当前 XML 节点的属性时被调用的方法
		/// </summary>
		/// <param name="name">当前 XMl 节点的属性名</param>
		/// <param name="value">当前 XML 节点的属性值</param>
		/// <param name="context">用于容纳反序列化时临时数据的对象实例</param>
		protected virtual void OnReadAttribute( string name, string value, Hashtable context )
		{
		}

		/// <summary>
		///	当读取当前 XML 节点的子节点时被调用的方法
		/// </summary>
		/// <param name="node">发现的 XML 子节点</param>
		/// <param name="context">用于容纳反序列化时临时数据的对象实例</param>
		protected virtual void OnReadChildNode( System.Xml.XmlNode node, Hashtable context )
		{
		}

		/// <summary>
		///	当读取当前 XML 节点的子节点时被调用的方法
		/// </summary>
		/// <param name="reader">用于读取 XML 节点的 XmlReader 对象实例</param>
		/// <param name="context">用于容纳反序列化时临时数据的对象实例</param>
		protected virtual void OnReadChildNode( System.Xml.XmlReader reader, Hashtable context )
		{
			// Skip leaves the reader after the child's subtree. Overrides must do the same,
			// because ReadFrom does not advance after this hook.
			reader.Skip();
		}

		/// <summary>
		///	当从指定的 XML 节点反序列化对象的属性完成后被调用的方法
		/// </summary>
		/// <param name="context">用于容纳反序列化时临时数据的对象实例</param>
		protected virtual void OnAfterParse( Hashtable context )
		{
		}

		/// <summary>
		///	当序列化当前对象实例时，输出属性时被调用的方法
		/// </summary>
		/// <param name="writer">抽象的 XmlWriter 对象实例</param>
		protected virtual void OnAppendAttributes( System.Xml.XmlWriter writer )
		{
		}

		/// <summary>
		///	当序列化当前对象实例时，输出子节点时被调用的方法
		/// </summary>
		/// <param name="writer">抽象的 XmlWriter 对象实例</param>
		protected virtual void OnAppendChildNodes( System.Xml.XmlWriter writer )
		{
		}

		#endregion
	}
}
