using System;
using System.Collections;
using System.Xml;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace VelleRa.CustomSetting
{
	/// <summary>
	/// 工具栏内容项目的基类。
	/// </summary>
	[Serializable]
	public abstract class ToolBarToolsBase : IXmlNode
	{
		#region Constructor & Destructor

		/// <summary>
		/// 构造函数。
		/// </summary>
		public ToolBarToolsBase()
		{
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="document">文档。</param>
		public ToolBarToolsBase( IXmlDocument document )
		{
			_document = document;
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="document">文档。</param>
		/// <param name="parent">父节点。</param>
		public ToolBarToolsBase( IXmlDocument document, IXmlNode parent )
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

		private ToolbarToolItemCollection _toolbarToolItems = new ToolbarToolItemCollection();
		private ToolBarHideToolItemCollection _toolBarHideToolItems = new ToolBarHideToolItemCollection();

		/// <summary>
		/// 获取工具栏显示项目列表。
		/// </summary>
		public ToolbarToolItemCollection ToolbarToolItems
		{
			get
			{
				return _toolbarToolItems;
			}
		}

		/// <summary>
		/// 获取工具栏隐藏项目列表（tool-bar-hide-tool-item）。
		/// </summary>
		public ToolBarHideToolItemCollection ToolBarHideToolItems
		{
			get
			{
				return _toolBarHideToolItems;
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
			foreach ( XmlAttribute attribute in node.Attributes )
			{
				// No attribute is required or stored here. Each one is passed to OnReadAttribute
				// whatever its name, and an exception from it is not wrapped.
				OnReadAttribute( attribute.Name, attribute.Value, context );
			}

			// 解析内容列表 CDATA、Child 节点等
			foreach ( XmlNode content in node.ChildNodes )
			{
				// Only toolbar-tool-item children are kept, appended in document order. Text and
				// comment nodes reach OnReadChildNode under names such as #text and are ignored by
				// default.
				string nodeName = content.Name;
				switch ( nodeName )
				{
					case "toolbar-tool-item":
						ToolbarToolItem toolbarToolItemX = new ToolbarToolItem( _document, this );
						toolbarToolItemX.FromXmlNode( content );
						// The collection is never cleared, so a second parse into the same
						// instance appends duplicates.
						_toolbarToolItems.Add( toolbarToolItemX );
						break;

					case "tool-bar-hide-tool-item":
						ToolBarHideToolItem toolBarHideToolItemX = new ToolBarHideToolItem( _document, this );
						toolBarHideToolItemX.FromXmlNode( content );
						_toolBarHideToolItems.Add( toolBarHideToolItemX );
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
		/// <param name="name">指定生成的 XmlNode 的名称，如果为 null 或长度小于 1，则默认为 tool-bar-tools。</param>
		/// <returns>一个 System.Xml.XmlNode 对象。</returns>
		public virtual XmlNode ToXmlNode( XmlDocument doc, string name )
		{
			if ( name == null || name.Length < 1 )
			{
				name = "tool-bar-tools";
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
			foreach ( ToolbarToolItem toolbarToolItemX in this._toolbarToolItems )
			{
				// This path never calls OnAppendAttributes or OnAppendChildNodes, so overrides of
				// those affect only WriteTo output.
				root.AppendChild( toolbarToolItemX.ToXmlNode( doc, "toolbar-tool-item" ) );
			}
			foreach ( ToolBarHideToolItem toolBarHideToolItemX in this._toolBarHideToolItems )
			{
				root.AppendChild( toolBarHideToolItemX.ToXmlNode( doc, "tool-bar-hide-tool-item" ) );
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
			while ( reader.MoveToNextAttribute() )
			{
				OnReadAttribute( reader.Name, reader.Value, context );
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
			// After OnReadChildNode the reader already stands on the following node, so needRead
			// suppresses the next Read. ToolbarToolItem.ReadFrom is followed by a Read, so it must
			// end on its own closing tag.
			while ( needRead || reader.Read() )
			{
				//初始化状态
				needRead = false;

				// 判断是否是结束节点
				if ( reader.NodeType == XmlNodeType.EndElement )
				{
					// At this depth the first end tag is this element's own. Text and comments
					// fall through.
					break;
				}

				// 只处理开始标签
				if ( reader.NodeType == XmlNodeType.Element )
				{
					string nodeXml = reader.Name;
					switch ( nodeXml )
					{
						case "toolbar-tool-item":
							ToolbarToolItem toolbarToolItemX = new ToolbarToolItem( _document, this );
							toolbarToolItemX.ReadFrom( reader );
							_toolbarToolItems.Add( toolbarToolItemX );
							break;

						case "tool-bar-hide-tool-item":
							ToolBarHideToolItem toolBarHideToolItemX = new ToolBarHideToolItem( _document, this );
							toolBarHideToolItemX.ReadFrom( reader );
							_toolBarHideToolItems.Add( toolBarHideToolItemX );
							break;

						default:
							// The default override calls Skip, which consumes the unknown element
							// with its subtree. An override must leave the reader in the same
							// place.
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
		/// <param name="name">指定后生成的元素名称，默认为 tool-bar-tools。</param>
		public virtual void WriteTo( XmlWriter writer, string name )
		{
			if ( writer == null )
			{
				throw new ArgumentNullException( "writer" );
			}

			if ( name == null || name.Length < 1 )
			{
				name = "tool-bar-tools";
			}
			writer.WriteStartElement( name );

			// 生成元素列表和其它前置工作
			OnAppendAttributes( writer );
			// Attributes from an OnAppendAttributes override must be written before the first
			// item, since XmlWriter cannot add them after a child element.
			foreach ( ToolbarToolItem toolbarToolItemX in this._toolbarToolItems )
			{
				toolbarToolItemX.WriteTo( writer, "toolbar-tool-item" );
			}
			foreach ( ToolBarHideToolItem toolBarHideToolItemX in this._toolBarHideToolItems )
			{
				toolBarHideToolItemX.WriteTo( writer, "tool-bar-hide-tool-item" );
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
			// With no items the result is <tool-bar-tools />, on one line without a declaration.
			// Closing the writer below flushes it into buff.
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
	/// 工具栏内容项目。
	/// </summary>
	[Serializable]
	public class ToolBarTools : ToolBarToolsBase
	{
		/// <summary>
		/// 构造函数。
		/// </summary>
		public ToolBarTools()
		{
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="document">文档。</param>
		public ToolBarTools( IXmlDocument document )
			: base( document )
		{
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="document">文档。</param>
		/// <param name="parent">父节点。</param>
		public ToolBarTools( IXmlDocument document, IXmlNode parent )
			: base( document, parent )
		{
		}
	}
}
