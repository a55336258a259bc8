using System;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
	///	支付卡 URL 获取服务节点
	/// </summary>
	[Serializable]
	public abstract class PayCardUrlAcquireServiceBase : IXmlNode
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

		/// <summary>
		/// Parsing and serializing never set Document or Parent; only the constructors and the
		/// property setters do.
		/// </summary>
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
		///	支付卡地址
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
		/// 初始化 PayCardUrlAcquireServiceBase 类的新实例
		/// </summary>
		public PayCardUrlAcquireServiceBase()
		{
		}

		/// <summary>
		/// 初始化 PayCardUrlAcquireServiceBase 类的新实例
		/// </summary>
		/// <param name="document">当前节点所属的 XML 文件对象实例</param>
		public PayCardUrlAcquireServiceBase( IXmlDocument document )
		{
			this._document = document;
		}

		/// <summary>
		/// 初始化 PayCardUrlAcquireServiceBase 类的新实例
		/// </summary>
		/// <param name="document">当前节点所属的 XML 文件对象实例</param>
		/// <param name="parent">当前节点的父节点对象实例</param>
		public PayCardUrlAcquireServiceBase( IXmlDocument document, IXmlNode parent )
		{
			this._document = document;
			this._parent = parent;
		}

		#endregion

		#region Serialize

		/// <summary>
		///	从指定的节点反序列化到当前 PayCardUrlAcquireService 对象实例
		/// </summary>
		/// <param name="node">包含目标 PayCardUrlAcquireService 对象数据的 XmlNode 节点对象实例</param>		
		public virtual void FromXmlNode( System.Xml.XmlNode node )
		{
			if( node == null )
				throw new ArgumentNullException( "node" );

			// Each parse gets a fresh table. It carries the element name under "_NodeName" to
			// every hook, so overrides can tell which element they are reading.
			Hashtable context = new Hashtable();
			context[ "_NodeName" ] = node.Name;

			this.OnBeforeParse( context );

			// Only an attribute named exactly "url" fills Url; every other attribute goes to
			// OnReadAttribute. If "url" is absent, Url keeps whatever value it held before.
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
			// With no named case, every child node reaches OnReadChildNode, including text,
			// whitespace and comments; the default hook ignores them all.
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
		///	序列化当前 PayCardUrlAcquireService 对象实例到 XmlNode 节点
		/// </summary>
		/// <param name="doc">将当前目标对象数据序列化到指定的 XmlDocument 对象内存空间</param>
		/// <param name="name">序列化后的 XmlNode 节点名称，缺省为类型名称</param>
		public virtual System.Xml.XmlNode ToXmlNode( System.Xml.XmlDocument doc, string name )
		{
			// A null or empty name falls back to "pay-card-url-acquire-service".
			if( name == null || name.Length < 1 ) name = "pay-card-url-acquire-service";

			System.Xml.XmlElement nodeSelf;
			// Only a document created here gets the element as its root. An element made in a
			// caller's document is returned unattached, and the caller must append it.
			// OnAppendAttributes and OnAppendChildNodes are not called on this path.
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
		/// 从抽象的 XmlReader 对象读取 PayCardUrlAcquireService 对象实例数据
		/// </summary>
		/// <param name="reader">抽象的 XmlReader 对象实例</param>
		public virtual void ReadFrom( System.Xml.XmlReader reader )
		{
			if( reader == null )
				throw new ArgumentNullException( "reader" );

			// Both values are read before MoveToNextAttribute, because moving onto the attributes
			// changes Name and IsEmptyElement.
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

			// An element written as <x/> has no content or end tag, so reading on would consume
			// the parent's following nodes.
			if( isEmptyElement )
			{
				this.OnAfterParse( context );
				return;
			}

			// OnReadChildNode leaves the reader on the node after the child, so the next pass must
			// not call Read again. For <a><b/><c/></a>, skipping b lands on c, and an extra Read
			// would pass over c.
			bool alreadyAdvanced = false;
			while( alreadyAdvanced || reader.Read() )
			{
				alreadyAdvanced = false;

				// The hook consumes each child whole, so the first end tag seen here is this
				// element's own. The reader stays on it.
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
		/// 将当前 PayCardUrlAcquireService 实例输出到抽象的 XmlWriter 对象
		/// </summary>
		/// <param name="writer">抽象的 XmlWriter 对象实例</param>
		/// <param name="name">输出时的节点名称</param>
		public virtual void WriteTo( System.Xml.XmlWriter writer, string name )
		{
			if( writer == null )
				throw new ArgumentNullException( "writer" );

			if( name == null || name.Length < 1 ) name = "pay-card-url-acquire-service";

			writer.WriteStartElement( name );

			// Hook attributes follow url. OnAppendAttributes must run before OnAppendChildNodes,
			// because XmlWriter cannot add attributes once child content is written.
			XmlWriterHelper.AddAttribute( writer, "url", TypeConvert.ToString( this._url ) );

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
			// Without indentation or an XML declaration, the text is a bare element fragment.
			settings.OmitXmlDeclaration = true;

			System.Text.StringBuilder strXml = new System.Text.StringBuilder();
			System.Xml.XmlWriter w = System.Xml.XmlWriter.Create( strXml, settings );

			this.WriteTo( w, null );
			// Close flushes buffered output into the StringBuilder; reading it before then can
			// give incomplete text.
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
			// Skip consumes the child's whole subtree and leaves the reader on the next node.
			// Overrides must end in the same place, since ReadFrom does not advance after this
			// hook.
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

	/// <summary>
	///	支付卡 URL 获取服务节点
	/// </summary>
	[Serializable]
	public class PayCardUrlAcquireService : PayCardUrlAcquireServiceBase
	{
		/// <summary>
		/// 初始化 PayCardUrlAcquireService 类的新实例
		/// </summary>
		public PayCardUrlAcquireService()
		{
		}

		/// <summary>
		/// 初始化 PayCardUrlAcquireService 类的新实例
		/// </summary>
		/// <param name="document">当前节点所属的 XML 文件对象实例</param>
		public PayCardUrlAcquireService( IXmlDocument document ): base( document )
		{
		}

		/// <summary>
		/// 初始化 PayCardUrlAcquireService 类的新实例
		/// </summary>
		/// <param name="document">当前节点所属的 XML 文件对象实例</param>
		/// <param name="parent">当前节点的父节点对象实例</param>
		public PayCardUrlAcquireService( IXmlDocument document, IXmlNode parent ): base( document, parent )
		{
		}
	}
}
