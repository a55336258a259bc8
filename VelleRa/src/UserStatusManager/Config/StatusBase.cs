/*
 * Holds two user names, the last one that logged on and the one set to log on automatically, and
 * converts them to and from XML. It reads from either an XmlNode or an XmlReader, mapping the two
 * known attributes to fields. Every other attribute and child goes to virtual hooks, together with
 * a context table made for each call whose "_NodeName" entry holds the element's name. WriteTo
 * writes the two attributes and then calls the append hooks so subclasses can add to the format.
 * ToXmlNode writes only the two attributes, and ToString serializes through WriteTo.
 */
using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.UserStatusManager.Config
{
    /// <summary>
    /// 状态体配置类。
    /// 内容存储用户的登录昵称。
    /// </summary>
	[Serializable]
	public abstract class StatusBase : IXmlNode
	{
		#region 实例变量及其存取函数

		/// <summary>
		/// The document and parent are only stored and exposed for IXmlNode; parsing and writing
		/// here never read them.
		/// </summary>
		private IXmlDocument _document;
		private IXmlNode _parent;

		private string _lastLogonUser;
		/// <summary>
		/// 上次登陆用户
		/// </summary>
		public string LastLogonUser
		{
			get { return _lastLogonUser; }
			set { _lastLogonUser = value; }
		}
		private string _autoLogonUser;
		/// <summary>
		/// 自动登录用户
		/// </summary>
		public string AutoLogonUser
		{
			get { return _autoLogonUser; }
			set { _autoLogonUser = value; }
		}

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

		#endregion // 实例变量及其存取函数

		#region 构造函数、Dispose()
		/// <summary>
		/// 构造函数。
		/// </summary>
		public StatusBase()
		{
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		public StatusBase( IXmlDocument document )
		{
			_document = document;
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		public StatusBase( IXmlDocument document, IXmlNode parent )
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

			// A new context for each call lets hooks share state within one parse only.
			// OnBeforeParse runs first, so a subclass can add entries before any attribute is
			// read.
			Hashtable context = new Hashtable();

			context["_NodeName"] = node.Name;

			OnBeforeParse( context );

			// For example, with last-logon-user="a", auto-logon-user="b" and theme="x", the fields
			// become "a" and "b", and OnReadAttribute receives ("theme", "x", context). Attributes
			// missing from the node leave the fields as they were.
			foreach( XmlAttribute attribute in node.Attributes )
			{
				switch( attribute.Name )
				{
					case XmlNodeAttrBase.LastLogonUser:
						_lastLogonUser = attribute.Value;
						break;
					case XmlNodeAttrBase.AutoLogonUser:
						_autoLogonUser = attribute.Value;
						break;
					default:
						OnReadAttribute( attribute.Name, attribute.Value, context );
						break;
				}
			}

			// Every child node, text and comment nodes included, goes to OnReadChildNode, which
			// does nothing by default.
			foreach( XmlNode child in node.ChildNodes )
			{
                switch (child.Name)
                {
                    default:
                        OnReadChildNode(child, context);
                        break;
                }
			}

			OnAfterParse( context );
		}

		/// <summary>
		/// 转换为 XML 节点。
		/// </summary>
		/// <param name="doc">XML 文档。</param>
		/// <param name="name">节点名。</param>
		/// <returns>返回转换后的 XML 节点。</returns>
		public virtual XmlNode ToXmlNode( XmlDocument doc, string name )
		{
			// A null or empty name falls back to "status".
			if( (name == null) || (name.Length < 1) )
			{
				name = XmlNodeNameBase.Status;
			}

			XmlElement node;

			// Without a document, a new one is created and the element becomes its root. With a
			// given document, the element is created but not appended, so the caller must attach
			// it.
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

            // Only the two user attributes are written here; the append hooks are used by WriteTo
            // alone.
            DomHelper.AddAttribute(node, XmlNodeAttrBase.LastLogonUser, TypeConvert.ToString(_lastLogonUser), null);
            DomHelper.AddAttribute(node, XmlNodeAttrBase.AutoLogonUser, TypeConvert.ToString(_autoLogonUser), null);

			return node;
		}

		/// <summary>
		/// 从 XmlReader 读入。
		/// </summary>
		/// <remarks>XmlReader 的当前节点必须指向起始 status。</remarks>
		/// <param name="reader">XmlReader 对象。</param>
		public virtual void ReadFrom( XmlReader reader )
		{
			if( reader == null )
			{
				throw new ArgumentNullException( "reader" );
			}

			// These must be read before MoveToNextAttribute moves the reader onto an attribute,
			// where IsEmptyElement and Name would describe the attribute instead.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			
			context["_NodeName"] = nodeName;

			OnBeforeParse( context );

            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case XmlNodeAttrBase.LastLogonUser:
                        _lastLogonUser = reader.Value;
                        break;
                    case XmlNodeAttrBase.AutoLogonUser:
                        _autoLogonUser = reader.Value;
                        break;
                    default:
						OnReadAttribute( reader.Name, reader.Value, context );
						break;
				}
			}

			// A self-closing element has no children or end tag, so parsing ends after its
			// attributes.
			if( isEmpty == true )
			{
				OnAfterParse( context );
				return;
			}

			// flag means the reader already stands on the node after a child, so the loop must not
			// call Read again and pass over that node.
			bool flag = false;

			// 处理子节点。
			while( flag || ( reader.Read() == true ) )
			{
				flag = false;

				// Each child element is consumed whole by OnReadChildNode, so the first end tag
				// met is this element's own, and the reader is left on it.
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
					default:
						// The default hook calls Skip, which leaves the reader on the node after
						// the child. An override must do the same, because flag suppresses the
						// next Read.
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
		/// 写入起始节点 `status` 和必要的属性。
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
				name = XmlNodeNameBase.Status;
			}

			// The order is start tag, the two user attributes, subclass attributes, subclass
			// children, end tag. Attributes must come before any child that OnAppendChildNodes
			// writes.
			writer.WriteStartElement( name );

            XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.LastLogonUser, TypeConvert.ToString(_lastLogonUser), null);
            XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.AutoLogonUser, TypeConvert.ToString(_autoLogonUser), null);

			OnAppendAttributes( writer );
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
			// element "status". Closing the writer flushes its output into the builder before the
			// builder is read.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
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
			// Skips the whole child element, subtree included, so unknown children are ignored.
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
