using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
	#region FlaThemeResourcesBase
//------------------------------------------------------------------
//	Stxd Code Generating Tool 
//
//	This code is generated with the tool Stxdgen.(version 1.1)
//	And it's the core part of generated code.
//		You could customize this code but don't modify it.
//		If you modify, this code will be replaced entirely 
//		when you generate code with the same option next time.
//	Please add your own feature by partial-class etc.
//
//	Schema  : FlaThemeRes
//	NodeName: fla-theme-resources
//------------------------------------------------------------------

	#region FlaThemeResourcesBase
	/// <summary>
	/// FlaThemeRes class.
	/// </summary>
	/// <remarks>
	/// Auto generated code.(Generated date : 2006/06/23 02:49:20)
	/// </remarks>	
	[Serializable]
	public abstract class FlaThemeResourcesBase : IXmlDocument, IXmlNode
	{
		#region Constructor
		/// <summary>
		/// 配置用コンストラクタ．(自動生成)
		/// </summary>
		/// <remarks>
		/// This code is generated automatically. You can improve
		/// behavior customizing this code.
		/// </remarks>
		public FlaThemeResourcesBase()
		{
			// ドキュメントには自身をセットする
			this._document = this;
		}
		
		/// <summary>
		/// Document を指定してインスタンスを初期化します．(自動生成)
		/// </summary>
		/// <param name="document">Document オブジェクトです．</param>
		/// <remarks>
		/// This code is generated automatically. You can improve
		/// behavior customizing this code.
		/// </remarks>
		public FlaThemeResourcesBase(IXmlDocument document)
		{
			// Only the parameterless constructor makes the object its own document. This overload
			// uses the document it is given.
			this._document = document;
		}
			
		/// <summary>
		/// Document, Parent を指定してインスタンスを初期化します．(自動生成)
		/// </summary>
		/// <param name="document">Document オブジェクトです．</param>
		/// <param name="parent">親 XmlNode オブジェクトです．</param>
		/// <remarks>
		/// This code is generated automatically. You can improve
		/// behavior customizing this code.
		/// </remarks>
		public FlaThemeResourcesBase(IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent   = parent;
		}
		#endregion

		#region IXmlNode Members
		IXmlDocument _document;
		/// <summary>
		/// XmlDocument オブジェクトを取得および設定します．
		/// </summary>
		/// <remarks>
		/// This code is generated automatically. You can improve
		/// behavior customizing this code.
		/// </remarks>
		public virtual IXmlDocument Document
		{
			get {return this._document;}
			set {this._document = value;}
		}

		IXmlNode _parent;
		/// <summary>
		/// 親 IXmlNode オブジェクトを取得および設定します．
		/// </summary>
		/// <remarks>
		/// This code is generated automatically. You can improve
		/// behavior customizing this code.
		/// </remarks>
		public virtual IXmlNode Parent
		{
			get {return this._parent;}
			set {this._parent = value;}
		}
		#endregion

		#region properties
		
		/// <summary>
		/// Holds a single group: a later group element replaces an earlier one. It stays null when
		/// the source has no group, and then nothing is written for it.
		/// </summary>
		ResourceGroup _group;
		/// <summary>
		/// group を取得および設定します．
		/// </summary>
		/// <remarks>
		/// This code is generated automatically. You can improve
		/// behavior customizing this code.
		/// </remarks>		
		/// <seealso cref="SolsaVio.Xml.ResourceGroup" />
		public ResourceGroup Group
		{
			get {return this._group;}
			set {this._group = value;}
		}
		#endregion

		#region methods
		/// <summary>
		/// XmlNode から XML 解析を行います．
		/// </summary>
		/// <param name="node">XmlNode オブジェクト．</param>
		/// <remarks>
		/// This code is generated automatically. You can improve
		/// behavior customizing this code.
		/// </remarks>
		public virtual void FromXmlNode(XmlNode node)
		{
			// ノードの確認
			if (node == null) { throw new ArgumentNullException("node"); }
					
			// 拡張用コンテキスト
			Hashtable stxd_context = new Hashtable();
			stxd_context["_NodeName"] = node.Name;	// 現在のノード名
		
			// 解析前処理
			this.OnBeforeParse(stxd_context);

			#region Read Attributes
			// This element defines no attributes of its own, so every attribute goes to
			// OnReadAttribute.
			foreach (XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					default:
						// Default
						this.OnReadAttribute(attr.Name, attr.Value, stxd_context);
						break;
				}
			}
			#endregion
			
			#region Read Child Nodes
			// 子ノードの解析
			foreach(XmlNode child_node in node.ChildNodes)
			{
				switch(child_node.Name)
				{
			// group
					case "group":
						// The group gets this object's document, which is this object itself
						// unless another document was given.
						this._group = new ResourceGroup(this._document,this);
						this._group.FromXmlNode(child_node);
						break;
				default:
					this.OnReadChildNode(child_node, stxd_context);
					break;
				}
			}
			#endregion

			// 解析後処理
			this.OnAfterParse(stxd_context);
		}

		/// <summary>
		/// XmlNode に変換します．
		/// </summary>
		/// <param name="doc">XmlDocument オブジェクト．</param>
		/// <param name="name">ノード名．</param>
		/// <remarks>
		/// This code is generated automatically. You can improve
		/// behavior customizing this code.
		/// </remarks>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// ノード名が確定していなければ fla-theme-resources で作成
			if (name == null || name.Length < 1) { name = "fla-theme-resources"; }
			
			// ドキュメントオブジェクトの確認
			XmlElement ownerNode;
			// With no document, a new one is made and the element becomes its root. Otherwise the
			// element is returned unattached.
			if (doc == null)
			{
				doc	 = new XmlDocument();
				ownerNode = doc.CreateElement(name);
				doc.AppendChild(ownerNode);
			}
			else
			{
				ownerNode = doc.CreateElement(name);
			}

			if(this._group != null)
			{
				ownerNode.AppendChild(this._group.ToXmlNode(doc, "group"));
			}
			return ownerNode;
		}

		/// <summary>
		/// XmlDocument に変換します．
		/// </summary>
		/// <remarks>
		/// This code is generated automatically. You can improve
		/// behavior customizing this code.
		/// </remarks>
		public virtual XmlDocument ToXmlDocument()
		{
			// Because a document is passed, ToXmlNode returns an unattached element, which is
			// appended here as the root. A null name means fla-theme-resources.
			XmlDocument ownerDocument = new XmlDocument();
			ownerDocument.AppendChild(this.ToXmlNode(ownerDocument, null));
			return ownerDocument;
		}

		/// <summary>
		/// XmlReader から XML 解析を行います．
		/// </summary>
		/// <param name="reader">XmlReader オブジェクトです．</param>
		/// <remarks>
		/// This code is generated automatically. You can improve
		/// behavior customizing this code.
		/// </remarks>
		public virtual void ReadFrom(XmlReader reader)
		{
			// ノードの確認
			if (reader == null) { throw new System.ArgumentNullException("reader"); }
					
			// リーダーに IsEmpty プロパティがあるか？
			// XmlReader にはこのプロパティがないので一時変数に滞避
					
			bool hasChild		= !reader.IsEmptyElement;
			// Read before the attribute loop moves the reader off the element.
			string space		= reader.Name;

			// 拡張用コンテキスト
			Hashtable stxd_context = new Hashtable();
			stxd_context["_NodeName"] = space;	// 現在のノード

			// 解析前処理
			this.OnBeforeParse(stxd_context);

			
			#region Read Attributes
			// 属性の読み込み
			while (reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					default:
						// Default
						this.OnReadAttribute(reader.Name, reader.Value, stxd_context);
						break;
				}
			}
			#endregion
	
			#region Read Child Nodes
			// 子ノードの解析
			if (!hasChild)
			{
				// 解析後処理
				this.OnAfterParse(stxd_context);
				// An empty element has no end tag, so reading further would consume the next
				// sibling.
				return;
			}
			
			bool retainOnReadChild = false;
			// After OnReadChildNode the reader already sits on the next node, so retainOnReadChild
			// skips one Read to keep it.
			while (retainOnReadChild || reader.Read())
			{
				retainOnReadChild = false;
				// The first end tag reached at this level is this element's own; the child
				// handlers consume child elements whole.
				if (reader.NodeType == XmlNodeType.EndElement) {break;}
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch(reader.Name)
					{
			// group
						case "group":
							this._group = new ResourceGroup(this._document, this);
							this._group.ReadFrom(reader);
							break;
					default:
						this.OnReadChildNode(reader, stxd_context);
						retainOnReadChild = true; // NextSibilings

						break;
					}
				}
			}
			#endregion

			// 解析後処理
			this.OnAfterParse(stxd_context);
		}

		/// <summary>
		/// XmlWriter への変換を行います．
		/// </summary>
		/// <param name="writer">XmlWriter オブジェクト．</param>
		/// <param name="name">ノード名．</param>
		/// <remarks>
		/// This code is generated automatically. You can improve
		/// behavior customizing this code.
		/// </remarks>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			// ノードの確認
			if (writer == null) { throw new ArgumentNullException("writer"); }

			// ノード名が確定していない場合の決定
			if (name == null || name.Length < 1) { name = "fla-theme-resources"; }
			
			// スキーマの名間
			writer.WriteStartElement(name);

			this.OnAppendAttributes(writer);




			// A null group is left out, so the written element may have no children.
			if (this._group != null)
			{
				this._group.WriteTo(writer,"group");
			}

			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// ファイルまたは Stream を読み込みます．
		/// </summary>
		/// <param name="stream">読み込み対象の Stream オブジェクト．</param>
		/// <remarks>
		/// This code is generated automatically. You can improve
		/// behavior customizing this code.
		/// </remarks>
		public virtual void Load(System.IO.Stream stream)
		{
			// A null XmlResolver stops the reader from fetching external DTDs or entities.
			// MoveToContent skips the declaration, comments and whitespace so that ReadFrom starts
			// on the root element.
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// ファイルを読み込みます．
		/// </summary>
		/// <param name="fileName">読み込み対象のファイル名．</param>
		public virtual void Load(string fileName)
		{
			// 1048576 bytes is a 1 MiB read buffer. FileShare.Read lets others read the file at
			// the same time but not write to it.
			XmlTextReader reader = new XmlTextReader(
				new System.IO.FileStream(
				fileName, 
				System.IO.FileMode.Open,
				System.IO.FileAccess.Read,
				System.IO.FileShare.Read,
				1048576
				));
			try
			{
				reader.XmlResolver = null;
				reader.MoveToContent();
				this.ReadFrom(reader);
			}
			finally
			{
				reader.Close();
			}
		}
		/// <summary>
		/// ファイルを読み込みます．
		/// </summary>
		/// <param name="txtReader">読み込み対象の TextReader オブジェクト</param>
		public virtual void Load(System.IO.TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// XML テキストを読み込みます．
		/// </summary>
		/// <param name="xml">XML テキスト．</param>
		public virtual void LoadXml(string xml)
		{
			// xml is the document text itself, not a file name. The reader settings match the
			// other Load overloads.
			System.IO.StringReader sr = new System.IO.StringReader(xml);
			XmlTextReader reader = new XmlTextReader(sr);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// オブジェクトを表す文字列を返します．
		/// </summary>
		/// <returns>オブジェクトを表す文字列．</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}
		#region Overridable members
		/// <summary>
		/// 解析前に呼び出されます．
		/// </summary>
		/// <param name="context">解析コンテキスト．</param>
		protected virtual void OnBeforeParse(Hashtable context) {}

		/// <summary>
		/// 属性が見つかったときに呼び出されます．
		/// </summary>
		/// <param name="name">属性名．</param>
		/// <param name="value">値．</param>
		/// <param name="context">解析コンテキスト．</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context) {}

		/// <summary>
		/// 未処理なノードが見つかったときに呼び出されます．
		/// </summary>
		/// <param name="node">現在見つかっているノード．</param>
		/// <param name="context">解析コンテキスト．</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {}

		/// <summary>
		/// 未処理なノードが見つかったときに呼び出されます．
		/// </summary>
		/// <param name="reader">現在見つかっているノード．</param>
		/// <param name="context">解析コンテキスト．</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip leaves the reader on the node after the unknown element, which ReadFrom relies
			// on.
			reader.Skip();	// for default
		}
		

		/// <summary>
		/// 解析後に呼び出されます．
		/// </summary>
		/// <param name="context">解析コンテキスト．</param>
		protected virtual void OnAfterParse(Hashtable context) {}

		/// <summary>
		/// 属性を追加するときに呼び出されます．
		/// </summary>
		/// <param name="writer">XmlWriter オブジェクト．</param>
		protected virtual void OnAppendAttributes(XmlWriter writer) {}

		/// <summary>
		/// 子ノードを追加するときに呼び出されます．
		/// </summary>
		/// <param name="writer">XmlWriter オブジェクト．</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer) {}
		#endregion
	#endregion
	#endregion
	#endregion
	//-----------------------------------------------
	//	End of generated class.
	//-----------------------------------------------
}}
