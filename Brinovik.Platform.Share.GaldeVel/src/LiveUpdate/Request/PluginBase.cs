using System;

using System.Collections;
using System.Text;
using System.Xml;

using Kumaraji;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request
{
	/// <summary>
	/// プラグイン情報
	/// </summary>
	/// <remarks>複数して使用される場合を考慮し，ParentやDocumentプロパティにより，親要素に対する参照情報を含めます．</remarks>
	[Serializable()]
	public abstract class PluginBase : IXmlNode
	{
		#region 変数宣言

		/// <summary>
		/// Both references stay null unless given to a constructor or set through the properties.
		/// This base is not an IXmlDocument, so it never points at itself.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;

		#endregion
		#region Public プロパティ
		/// <summary>
		/// 本オブジェクトを含むドキュメントオブジェクトを取得石／設定します．
		/// </summary>
		/// <value>親要素に対するドキュメントオブジェクト</value>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		/// <summary>
		/// 本オブジェクトを含む親要素オブジェクト．
		/// </summary>
		/// <value>親要素オブジェクト</value>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		#endregion
		#region コンストラクタ
		/// <summary>
		/// Initializes a new instance of the <see cref="PluginBase"/> class.
		/// </summary>
		public PluginBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PluginBase"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		public PluginBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PluginBase"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parent">The parent.</param>
		public PluginBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion
		#region Public メソッド

		/// <summary>
		/// Xmlノードオブジェクトからオブジェクトを初期化します．.
		/// </summary>
		/// <param name="node">ノードオブジェクト</param>
		/// <exception cref="ArgumentNullException">nodeがnullの場合</exception>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)	throw new ArgumentNullException("node");

			// The "_NodeName" entry lets the hooks see which element name is being parsed.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			// Every attribute goes to OnReadAttribute because this base maps none itself. node
			// must be an element: for other node kinds Attributes is null and the loop throws.
			foreach(XmlAttribute attr in node.Attributes)
			{
				string name = attr.Name;
				switch(name)
				{
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			// Unlike ReadFrom, text, whitespace and comment children also reach the hook here.
			foreach(XmlNode child in node.ChildNodes)
			{
				string name = child.Name;
				OnReadChildNode(child, context);
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// ノードオブジェクトに変換します．
		/// </summary>
		/// <param name="doc">ドキュメントオブジェクト</param>
		/// <param name="name">要素名</param>
		/// <returns></returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)	name = "plugin";

			XmlElement ret;
			// With no document, a new one is created and the element becomes its root. With a
			// given document, the element is returned unattached and the caller must append it.
			if(doc == null)
			{
				doc = new XmlDocument();
				ret = doc.CreateElement(name); 
				doc.AppendChild(ret);
			}
			else
			{
				ret = doc.CreateElement(name);
			}

			return ret;
		}

		/// <summary>
		/// XmlReaderからオブジェクトを初期化します．
		/// </summary>
		/// <param name="reader">Readerオブジェクト</param>
		/// <exception cref="ArgumentNullException">readerがnullの場合</exception>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)	throw new ArgumentNullException("reader");

			// Read this before MoveToNextAttribute, which leaves the reader on an attribute where
			// IsEmptyElement is false.
			bool isSelfClosing = reader.IsEmptyElement;
			string name = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = name;

			OnBeforeParse(context);
			while(reader.MoveToNextAttribute())
			{
				string temp = reader.Name;
				switch(temp)
				{
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// A self-closing element has no end tag, so reading on would consume the following
			// sibling's content.
			if(isSelfClosing)
			{
				OnAfterParse(context);
				return;
			}

			// After OnReadChildNode the reader already stands on the node after the child. Read is
			// skipped once so that node is not lost.
			bool isSkipRead = false;
			while(isSkipRead || reader.Read())
			{
				isSkipRead = false;
				// The hook consumes each child whole, so the first end tag seen here is this
				// element's own.
				if(reader.NodeType == XmlNodeType.EndElement) break;
				else if(reader.NodeType != XmlNodeType.Element)	continue;
				string temp = reader.Name;
				// Overrides must consume the entire child element, as the default Skip does.
				OnReadChildNode(reader, context);
				isSkipRead = true;
			}

			OnAfterParse(context);
		}
	
		/// <summary>
		/// XmlWriterにオブジェクトを出力します．
		/// </summary>
		/// <param name="writer">出力先オブジェクト</param>
		/// <param name="name">出力する要素名</param>
		/// <exception cref="ArgumentNullException">writerがnullの場合</exception>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)	throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1)	name = "plugin";

			// Attributes must be written before any child content, because XmlWriter rejects
			// attributes after it.
			writer.WriteStartElement(name);
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// 文字列に変換します．.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// No indentation and no declaration, so an empty plugin renders as "<plugin />".
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder builder = new StringBuilder();
			XmlWriter w = XmlWriter.Create(builder, settings);
			WriteTo(w, null);
			// Close flushes the writer; without it the builder may be incomplete.
			w.Close();
			return builder.ToString();
		}
		#endregion
		#region プロテクト メソッド
		/// <summary>
		/// 解析開始前に呼び出されます．
		/// 必要に応じてこのメソッドをオーバーライドしてください．
		/// </summary>
		/// <param name="context">コンテキスト（使い方は派生クラス依存です）</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}
		/// <summary>
		/// 属性情報を読み込む場合に呼び出されます．
		/// 必要に応じてこのメソッドをオーバーライドしてください．
		/// </summary>
		/// <param name="name">属性名</param>
		/// <param name="value">属性値</param>
		/// <param name="context">コンテキスト（使い方は派生クラス依存です）</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}
		/// <summary>
		/// 実現後の構成要素を読み込む場合に呼び出されます．
		/// 必要に応じてこのメソッドをオーバーライドしてください．
		/// </summary>
		/// <param name="node">子ノード</param>
		/// <param name="context">コンテキスト（使い方は派生クラス依存です）</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}
		/// <summary>
		/// 実現後の構成要素を読み込む場合に呼び出されます．
		/// 必要に応じてこのメソッドをオーバーライドしてください．
		/// </summary>
		/// <param name="reader">子ノード</param>
		/// <param name="context">コンテキスト（使い方は派生クラス依存です）</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip moves past the child and its whole subtree, leaving the reader on the next node
			// as ReadFrom's loop expects.
			reader.Skip();
		}
		/// <summary>
		/// 解析終了直前（XmlReader利用時は転記の直前）に呼び出されます．
		/// 必要に応じてこのメソッドをオーバーライドしてください．
		/// </summary>
		/// <param name="context">コンテキスト（使い方は派生クラス依存です）</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}
		/// <summary>
		/// 属性情報を出力する直前に呼び出されます．
		/// 必要に応じてこのメソッドをオーバーライドしてください．
		/// </summary>
		/// <param name="writer">出力先オブジェクト</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}
		/// <summary>
		/// 子ノード情報を出力する直前に呼び出されます．
		/// 必要に応じてこのメソッドをオーバーライドしてください．
		/// </summary>
		/// <param name="writer">出力先オブジェクト</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}
		#endregion
	}
}
