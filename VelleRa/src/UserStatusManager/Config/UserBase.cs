/*
 * Holds a version string plus optional UserBasic and UserDetail sections and converts them to and
 * from XML. It reads from either an XmlNode or an XmlReader and writes to either a DOM element or
 * an XmlWriter, with virtual hooks for anything not handled. Reading maps the version attribute
 * and, for each matching child element, builds a new UserBasic or UserDetail with this document
 * and this object as parent; that section then parses itself. Writing emits the version and then
 * each section that is not null; WriteTo also calls the subclass hooks. A section missing from the
 * input keeps its earlier value, because nothing clears it.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.UserStatusManager.Config
{
	/// <summary>
	/// 用户设置。
	/// </summary>
	[Serializable]
	public abstract class UserBase : IXmlNode
	{
		#region 实例变量及其存取函数
		private IXmlDocument _document;
		private IXmlNode _parent;
		private string _version;
		/// <summary>
		/// Either section may be null, and every writer skips a null section instead of writing an
		/// empty element.
		/// </summary>
		private UserBasic _userBasic;
		private UserDetail _userDetail;

		/// <summary>
		/// 获取或设置包含本节点的 XML 文档。
		/// </summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		/// <summary>
		/// 获取或设置本节点的上层节点。
		/// </summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// 获取或设置 XML 节点的版本。
		/// </summary>
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}

        /// <summary>
        /// 获取或设置用户基本资料。
        /// </summary>
		public UserBasic UserBasic
		{
			get { return _userBasic; }
			set { _userBasic = value; }
		}

        /// <summary>
        /// 获取或设置用户详细资料。
        /// </summary>
		public UserDetail UserDetail
		{
			get { return _userDetail; }
			set { _userDetail = value; }
		}
		#endregion // 实例变量及其存取函数
		#region 构造函数、Dispose()
		/// <summary>
		/// 构造函数。
		/// </summary>
		public UserBase()
		{
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		public UserBase( IXmlDocument document )
		{
			_document = document;
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		public UserBase( IXmlDocument document, IXmlNode parent )
		{
			_document = document;
			_parent = parent;
		}
		#endregion // 构造函数、Dispose()
		#region 公共方法
		/// <summary>
		/// 用 XML 节点设置本节点。
		/// </summary>
		/// <param name="node">XML 节点。</param>
		public virtual void FromXmlNode( XmlNode node )
		{
			if( node == null )
			{
				throw new ArgumentNullException( "node" );
			}

			// The context is made for this call only, and OnBeforeParse runs before any attribute,
			// so a subclass can add entries first.
			Hashtable context = new Hashtable();

			context["_NodeName"] = node.Name;

			OnBeforeParse( context );

			foreach( XmlAttribute attribute in node.Attributes )
			{
				switch( attribute.Name )
				{
					case XmlNodeAttrBase.Version:
						_version = attribute.Value;
						break;
					default:
						OnReadAttribute( attribute.Name, attribute.Value, context );
						break;
				}
			}

			// Each matching child replaces the section object, so with two user-basic children
			// only the last is kept. All other child nodes, text included, go to OnReadChildNode.
			foreach( XmlNode child in node.ChildNodes )
			{
				switch( child.Name )
				{
					case XmlNodeNameBase.UserBasic:
						// The new section gets this object's document and this object as its
						// parent before it parses the child.
						_userBasic = new UserBasic( _document, this );
                        _userBasic.FromXmlNode(child);
						break;
					case XmlNodeNameBase.UserDetail:
						_userDetail = new UserDetail( _document, this );
                        _userDetail.FromXmlNode(child);
						break;
					default:
						OnReadChildNode( child, context );
						break;
				}
			}

			OnAfterParse( context );
		}

        /// <summary>
        /// 转换成 XML 节点。
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="name"></param>
        /// <returns></returns>
		public virtual XmlNode ToXmlNode( XmlDocument doc, string name )
		{
			// A null or empty name falls back to "user".
			if( (name == null) || (name.Length < 1) )
			{
				name = XmlNodeNameBase.User;
			}

			XmlElement node;

			// Without a document, a new one is created with this element as root. With a given
			// document, the element is only created and the caller must attach it. Sections are
			// built in the same doc so they can be appended below.
			if( doc == null )
			{
				doc = new XmlDocument();
				node = doc.CreateElement( name );
				doc.AppendChild( node );
			}
			else
			{
				node = doc.CreateElement( name );
			}

			// The version is written first, then user-basic, then user-detail; no subclass hooks
			// are called here.
			DomHelper.AddAttribute( node, XmlNodeAttrBase.Version, TypeConvert.ToString( _version ), null );

			if( _userBasic != null )
			{
                node.AppendChild(_userBasic.ToXmlNode(doc, XmlNodeNameBase.UserBasic));
			}

			if( _userDetail != null )
			{
                node.AppendChild(_userDetail.ToXmlNode(doc, XmlNodeNameBase.UserDetail));
            }

			return node;
		}

		/// <summary>
		/// 从 XmlReader 读入。
		/// </summary>
		/// <remarks>XmlReader 的当前节点必须指向起始 user。</remarks>
		/// <param name="reader">XmlReader 对象。</param>
		public virtual void ReadFrom( XmlReader reader )
		{
			if( reader == null )
			{
				throw new ArgumentNullException( "reader" );
			}

			// These are captured before MoveToNextAttribute moves the reader onto attributes,
			// where IsEmptyElement and Name would describe the attribute.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();

			context["_NodeName"] = nodeName;

			OnBeforeParse( context );

			while( reader.MoveToNextAttribute() )
			{
				switch( reader.Name )
				{
					case XmlNodeAttrBase.Version:
						_version = reader.Value;
						break;
					default:
						OnReadAttribute( reader.Name, reader.Value, context );
						break;
				}
			}

			// An empty element has no content, so parsing ends after its attributes.
			if( isEmpty == true )
			{
				OnAfterParse( context );
				return;
			}

			// flag is set after OnReadChildNode, whose default Skip already leaves the reader on
			// the next node; without flag, Read would pass over that node. The section cases leave
			// flag false, because their ReadFrom stops on the section's own end tag and the next
			// Read moves past it.
			bool flag = false;

			
			// 处理子节点。
			while( flag || ( reader.Read() == true ) )
			{
				flag = false;

				// Children are consumed whole, so the first end tag met is this element's own, and
				// the reader stays on it for the caller.
				if( reader.NodeType == XmlNodeType.EndElement )
				{
					break;
				}

				if( reader.NodeType != XmlNodeType.Element )
				{
					continue;
				}

				switch( reader.Name )
				{
					case XmlNodeNameBase.UserBasic:
						_userBasic = new UserBasic(_document, this);
                        _userBasic.ReadFrom(reader);
						break;
					case XmlNodeNameBase.UserDetail:
						_userDetail = new UserDetail(_document, this);
						_userDetail.ReadFrom(reader);
						break;
					default:
						OnReadChildNode( reader, context );
						flag = true;
						break; // 捕获多移动的节点，防止少节点的变化。
				}
			}

			OnAfterParse( context );
		}

		/// <summary>
		/// 写入到 XmlWriter。
		/// </summary>
		/// <remarks>
		/// 写入起始节点 `user` 和必要的属性。
		/// 然后依次调用子类数据成员的 WriteTo()，客户代码或许能够修改其子类数据成员自己的 WriteTo()，
		/// 然后调用基类的 WriteTo() 方法写入到 XmlWriter。
		/// </remarks>
		/// <param name="writer">XmlWriter 对象。</param>
		public virtual void WriteTo( XmlWriter writer, string name )
		{
			if( writer == null )
			{
				throw new ArgumentNullException( "writer" );
			}

			if( (name == null) || (name.Length < 1) )
			{
				name = XmlNodeNameBase.User;
			}

			writer.WriteStartElement( name );

			XmlWriterHelper.AddAttribute( writer, XmlNodeAttrBase.Version, TypeConvert.ToString( _version ), null );

			// Subclass attributes go after version and before the sections, because XmlWriter
			// accepts attributes only before child content.
			OnAppendAttributes( writer );

			if( _userBasic != null )
			{
				_userBasic.WriteTo( writer, XmlNodeNameBase.UserBasic );
			}

			if( _userDetail != null )
			{
				_userDetail.WriteTo( writer, XmlNodeNameBase.UserDetail );
			}

			// Subclass children are written after both sections.
			OnAppendChildNodes( writer );

			writer.WriteEndElement();
		}
		#endregion // 公共方法
		#region 公共属性
		/// <summary>
		/// 转换为字符串格式。
		/// </summary>
		/// <returns>返回对象的字符串表示。</returns>
		public override string ToString()
		{
			// The output has no declaration and no indentation, and a null name makes the root
			// element "user". Close flushes the writer into the builder before it is read.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder builder = new StringBuilder();
			XmlWriter writer = XmlWriter.Create( builder, settings );
			WriteTo( writer, null );
			writer.Close();

			return builder.ToString();
		}
		#endregion // 公共属性
		#region 保护方法
		/// <summary>
		/// 父类 ReadFromNode() 解析属性或子节点之前调用。
		/// </summary>
		/// <param name="context">环境参数。子类可以添加自定义项目。</param>
		protected virtual void OnBeforeParse( Hashtable context )
		{
		}

		/// <summary>
		/// 父类 ReadFromNode() 解析到属性时调用。
		/// </summary>
		/// <param name="name">属性名。</param>
		/// <param name="value">属性值。</param>
		/// <param name="context">环境参数。</param>
		protected virtual void OnReadAttribute( string name, string value, Hashtable context )
		{
		}

		/// <summary>
		/// 父类 ReadFromNode() 解析到子节点时调用。
		/// </summary>
		/// <param name="node">子节点。</param>
		/// <param name="context">环境参数。</param>
		protected virtual void OnReadChildNode( XmlNode node, Hashtable context )
		{
		}

		/// <summary>
		/// 父类 ReadFrom() 解析到子节点时调用。
		/// </summary>
		/// <param name="reader">XmlReader 对象。</param>
		/// <param name="context">环境参数。</param>
		protected virtual void OnReadChildNode( XmlReader reader, Hashtable context )
		{
			// Skips the unknown child and its whole subtree, leaving the reader on the node after
			// it.
			reader.Skip();
		}

		/// <summary>
		/// 父类 ReadFromNode() 解析属性、子节点之后调用。
		/// </summary>
		/// <param name="context">环境参数。子类可以添加自定义项目。</param>
		protected virtual void OnAfterParse( Hashtable context )
		{
		}

		/// <summary>
		/// 写入自定义属性时覆盖。
		/// </summary>
		/// <param name="writer">XmlWriter 对象。</param>
		protected virtual void OnAppendAttributes( XmlWriter writer )
		{
		}

		/// <summary>
		/// 写入自定义子节点时覆盖。
		/// </summary>
		/// <param name="writer"></param>
		protected virtual void OnAppendChildNodes( XmlWriter writer )
		{
		}
		#endregion // 保护方法
	}
}
