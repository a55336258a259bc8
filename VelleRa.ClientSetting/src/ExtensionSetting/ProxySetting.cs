using System;
using System.Collections;
using System.Xml;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ExtensionSetting
{
	/// <summary>
	/// 代理设置的基类。
	/// </summary>
	[Serializable]
	public abstract class ProxySettingBase : IXmlNode
	{
		#region Constructor & Destructor

		/// <summary>
		/// 构造函数。
		/// </summary>
		public ProxySettingBase()
		{
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="document">文档。</param>
		public ProxySettingBase( IXmlDocument document )
		{
			_document = document;
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="document">文档。</param>
		/// <param name="parent">父节点。</param>
		public ProxySettingBase( IXmlDocument document, IXmlNode parent )
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Property [IXmlNode]

		private IXmlDocument _document;
		private IXmlNode _parent;

		/// <summary>
		/// 获取当前节点所属文档。
		/// </summary>
		public virtual IXmlDocument Document
		{
			set
			{
				_document = value;
			}
			get
			{
				return _document;
			}
		}

		/// <summary>
		/// 获取父节点。
		/// </summary>
		public virtual IXmlNode Parent
		{
			set
			{
				_parent = value;
			}
			get
			{
				return _parent;
			}
		}

		#endregion
		#region Properity [Self]

		private bool _isLocalhostWithoutProxy = true;
		private ProxyCollection _proxys = new ProxyCollection();
		private ExcludeSitesCollection _excludeSitess = new ExcludeSitesCollection();

		/// <summary>
		/// 获取或设置本地服务器是否不使用代理。
		/// </summary>
		public bool IsLocalhostWithoutProxy
		{
			set
			{
				_isLocalhostWithoutProxy = value;
			}
			get
			{
				return _isLocalhostWithoutProxy;
			}
		}

		/// <summary>
		/// 获取代理服务器列表。
		/// </summary>
		public ProxyCollection Proxys
		{
			get
			{
				return _proxys;
			}
		}

		/// <summary>
		/// 获取不使用代理的站点列表。
		/// </summary>
		public ExcludeSitesCollection ExcludeSitess
		{
			get
			{
				return _excludeSitess;
			}
		}

		#endregion

		#region Method [IXmlNode]

		/// <summary>
		/// 将指定的 System.Xml.XmlNode 解析到当前节点中。
		/// </summary>
		/// <param name="node">
		/// 指定的 System.Xml.XmlNode。
		/// </param>
		public virtual void FromXmlNode( XmlNode node )
		{
			if ( node == null )
			{
				throw new ArgumentNullException( "node" );
			}

			// 处理开始
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse( context );

			// 解析属性列表
			bool hasIsLocalhostWithoutProxy = false;
			foreach ( XmlAttribute attribute in node.Attributes )
			{
				try
				{
					string attributeName = attribute.Name;
					switch ( attributeName )
					{
						case "is-localhost-without-proxy":
							// bool.Parse accepts only true or false, in any case and with
							// surrounding whitespace. Anything else is rethrown as an
							// invalid-attribute error naming the node and attribute.
							_isLocalhostWithoutProxy = bool.Parse( attribute.Value );
							hasIsLocalhostWithoutProxy = true;
							break;
						default:
							OnReadAttribute( attribute.Name, attribute.Value, context );
							break;
					}
				}
				catch ( Exception ex )
				{
					throw StxdParsingException.CreateInvalidAttribute( node.Name, attribute.Name, attribute.Value, ex );
				}
			}

			// The attribute is mandatory even though the field defaults to true. A missing one
			// fails only after all attributes have been processed.
			if ( !hasIsLocalhostWithoutProxy )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( node.Name, "is-localhost-without-proxy" );
			}

			// 解析内容列表 CDATA、Child 节点等
			foreach ( XmlNode content in node.ChildNodes )
			{
				// Children are added in document order. ToXmlNode and WriteTo emit every proxy
				// before any exclude-sites, so interleaved input comes back regrouped.
				string nodeName = content.Name;
				switch ( nodeName )
				{
					case "proxy":
						Proxy proxyX = new Proxy( _document, this );
						proxyX.FromXmlNode( content );
						// The collections are never cleared, so parsing twice into one instance
						// appends both sets.
						_proxys.Add( proxyX );
						break;

					case "exclude-sites":
						ExcludeSites excludeSitesX = new ExcludeSites( _document, this );
						excludeSitesX.FromXmlNode( content );
						_excludeSitess.Add( excludeSitesX );
						break;

					default:
						OnReadChildNode( content, context );
						break;
				}
			}

			// 解析结束
			OnAfterParse( context );
		}

		/// <summary>
		/// 转换为 System.Xml.XmlNode 对象。
		/// </summary>
		/// <param name="doc">试图附加的 doc 对象，如果为 null，则创建新的 XmlDocument 对象。</param>
		/// <param name="name">指定生成的 XmlNode 的名称，如果为 null 或长度小于 1，则默认为 proxy-setting。</param>
		/// <returns>一个 System.Xml.XmlNode 对象。</returns>
		public virtual XmlNode ToXmlNode( XmlDocument doc, string name )
		{
			if ( name == null || name.Length < 1 )
			{
				name = "proxy-setting";
			}

			// With a null doc the new element becomes the root of a fresh document. Otherwise it
			// is created unattached and the caller must append it.
			XmlElement root = null;
			if ( doc == null )
			{
				doc = new XmlDocument();
				root = doc.CreateElement( name );
				doc.AppendChild( root );
			}
			else
			{
				root = doc.CreateElement( name );
			}

			// 生成元素列表
			DomHelper.AddAttribute( root, "is-localhost-without-proxy"
				, TypeConvert.ToString( this._isLocalhostWithoutProxy )
				);
			// This path never calls OnAppendAttributes or OnAppendChildNodes, so overrides of
			// those affect only WriteTo output.
			foreach ( Proxy proxyX in this._proxys )
			{
				root.AppendChild( proxyX.ToXmlNode( doc, "proxy" ) );
			}
			foreach ( ExcludeSites excludeSitesX in this._excludeSitess )
			{
				root.AppendChild( excludeSitesX.ToXmlNode( doc, "exclude-sites" ) );
			}

			return root;
		}

		/// <summary>
		/// 从 XmlReader 中读取内容并配置当前对象。XmlReader 的位置必须位于起始节点。
		/// </summary>
		/// <param name="reader">XmlReader 包含要读取的项。</param>
		public virtual void ReadFrom( XmlReader reader )
		{
			if ( reader == null )
			{
				throw new ArgumentNullException( "reader" );
			}

			// 0.初始化信息
			bool selfContained = reader.IsEmptyElement;
			// IsEmptyElement is taken above, before MoveToNextAttribute moves onto the attributes,
			// where it would report false.
			string nodeName = reader.Name;

			// 2.开始处理
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse( context );

			// 3.处理属性列表
			bool hasIsLocalhostWithoutProxy = false;
			while ( reader.MoveToNextAttribute() )
			{
				try
				{
					string attributeName = reader.Name;
					switch ( attributeName )
					{
						case "is-localhost-without-proxy":
							_isLocalhostWithoutProxy = bool.Parse( reader.Value );
							hasIsLocalhostWithoutProxy = true;
							break;
						default:
							OnReadAttribute( reader.Name, reader.Value, context );
							break;
					}
				}
				catch ( Exception ex )
				{
					throw StxdParsingException.CreateInvalidAttribute( nodeName, reader.Name, reader.Value, ex );
				}
			}

			if ( !hasIsLocalhostWithoutProxy )
			{
				throw StxdParsingException.CreateAbsenceOfAttribute( nodeName, "is-localhost-without-proxy" );
			}

			// 3.处理自封闭的节点
			if ( selfContained )
			{
				// 处理结束
				OnAfterParse( context );

				// 方法处理结束
				return;
			}

			// 4.处理子节点
			bool needRead = false;
			// After OnReadChildNode the reader already stands on the node that follows the skipped
			// element, so needRead suppresses the next Read. Without it that node would be passed
			// over. The proxy and exclude-sites branches do call Read next, so their ReadFrom must
			// end on their own closing tag.
			while ( needRead || reader.Read() )
			{
				//初始化状态
				needRead = false;

				// 判断是否是结束节点
				if ( reader.NodeType == XmlNodeType.EndElement )
				{
					// At this depth the first end tag is this element's own. Text, whitespace and
					// comments fall through untouched.
					break;
				}

				// 只处理开始标签
				if ( reader.NodeType == XmlNodeType.Element )
				{
					string nodeXml = reader.Name;
					switch ( nodeXml )
					{
						case "proxy":
							Proxy proxyX = new Proxy( _document, this );
							proxyX.ReadFrom( reader );
							_proxys.Add( proxyX );
							break;

						case "exclude-sites":
							ExcludeSites excludeSitesX = new ExcludeSites( _document, this );
							excludeSitesX.ReadFrom( reader );
							_excludeSitess.Add( excludeSitesX );
							break;

						default:
							// The default override calls Skip, which consumes the whole unknown
							// element with its subtree. An override must leave the reader in the
							// same place.
							OnReadChildNode( reader, context );
							needRead = true;
							break;
					}
				}
			}

			// 4.处理结束
			OnAfterParse( context );
		}

		/// <summary>
		/// 将该对象写入到指定的 XmlWriter 。
		/// </summary>
		/// <param name="writer">XmlWriter 对象。</param>
		/// <param name="name">指定后生成的元素名称，默认为 proxy-setting。</param>
		public virtual void WriteTo( XmlWriter writer, string name )
		{
			if ( writer == null )
			{
				throw new ArgumentNullException( "writer" );
			}

			if ( name == null || name.Length < 1 )
			{
				name = "proxy-setting";
			}
			writer.WriteStartElement( name );

			// 写入属性信息
			XmlWriterHelper.AddAttribute( writer, "is-localhost-without-proxy"
				, TypeConvert.ToString( this._isLocalhostWithoutProxy )
				);

			// 生成元素列表和其它前置工作
			OnAppendAttributes( writer );
			// Attributes from an OnAppendAttributes override must be written before this point.
			// XmlWriter cannot add attributes once a child element has started.
			foreach ( Proxy proxyX in this._proxys )
			{
				proxyX.WriteTo( writer, "proxy" );
			}
			foreach ( ExcludeSites excludeSitesX in this._excludeSitess )
			{
				excludeSitesX.WriteTo( writer, "exclude-sites" );
			}

			// 其它后续工作和写入内容
			OnAppendChildNodes( writer );

			writer.WriteEndElement();
		}

		/// <summary>
		/// 返回表示当前对象的字符串。
		/// </summary>
		/// <returns>表示当前对象的字符串。</returns>
		public override string ToString()
		{
			// 配置参数
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			// 生成配置信息
			StringBuilder buff = new StringBuilder();
			// Output is one line without a declaration, such as <proxy-setting
			// is-localhost-without-proxy="..." /> when both lists are empty. Closing the writer
			// below flushes it into buff, so reading buff earlier may give partial text.
			XmlWriter writer = XmlWriter.Create( buff, settings );

			// 将自己写入
			WriteTo( writer, null );

			// 清空数据
			writer.Close();

			// 返回结果
			return buff.ToString();
		}

		#endregion
		#region Method [Virtual]

		/// <summary>
		/// 在开始解析时。
		/// </summary>
		/// <param name="context">上下文对象。</param>
		protected virtual void OnBeforeParse( Hashtable context )
		{
			// you can override this method.
		}

		/// <summary>
		/// 当读取一个属性的值时。
		/// </summary>
		/// <param name="name">属性名称。</param>
		/// <param name="value">属性值。</param>
		/// <param name="context">上下文对象。</param>
		protected virtual void OnReadAttribute( string name, string value, Hashtable context )
		{
			// you can override this method.
		}

		/// <summary>
		/// 在一个子节点解析时。
		/// </summary>
		/// <param name="node">
		/// 当前子节点。
		/// </param>
		/// <param name="context">上下文对象。</param>
		protected virtual void OnReadChildNode( XmlNode node, Hashtable context )
		{
			// you can override this method.
		}

		/// <summary>
		/// 在子节点解析时。
		/// </summary>
		/// <param name="reader">XmlReader 对象。</param>
		/// <param name="context">上下文对象。</param>
		protected virtual void OnReadChildNode( XmlReader reader, Hashtable context )
		{
			// default is skip.
			reader.Skip();
		}

		/// <summary>
		/// 在解析完成时。
		/// </summary>
		/// <param name="context">上下文对象。</param>
		protected virtual void OnAfterParse( Hashtable context )
		{
			// you can override this method.
		}

		/// <summary>
		/// 在准备生成属性时。
		/// </summary>
		/// <param name="writer">XmlWriter 对象。</param>
		protected virtual void OnAppendAttributes( XmlWriter writer )
		{
			// you can override this method.
		}

		/// <summary>
		/// 在准备生成子节点时。
		/// </summary>
		/// <param name="writer">XmlWriter 对象。</param>
		protected virtual void OnAppendChildNodes( XmlWriter writer )
		{
			// you can override this method.
		}

		#endregion
	}

	/// <summary>
	/// 代理设置。
	/// </summary>
	[Serializable]
	public class ProxySetting : ProxySettingBase
	{
		/// <summary>
		/// 构造函数。
		/// </summary>
		public ProxySetting()
		{
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="document">文档。</param>
		public ProxySetting( IXmlDocument document )
			: base( document )
		{
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="document">文档。</param>
		/// <param name="parent">父节点。</param>
		public ProxySetting( IXmlDocument document, IXmlNode parent )
			: base( document, parent )
		{
		}
	}
}
