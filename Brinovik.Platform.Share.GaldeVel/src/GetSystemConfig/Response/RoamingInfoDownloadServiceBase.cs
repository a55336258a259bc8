using System;

using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

using Kumaraji;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
	/// ﾛｰﾐﾝｸﾞ操用Webｻｰﾋﾞｽ情報
	/// </summary>
	/// <remarks>複数して使用される場合を考慮し，ParentやDocumentプロパティにより，親要素に対する参照情報を含めます．</remarks>
	[Serializable()]
	public abstract class RoamingInfoDownloadServiceBase : IXmlDocument, IXmlNode
	{
		#region 変数宣言

		/// <summary>
		/// Links to the containing document and parent element, for instances nested in a larger
		/// message.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _url = null;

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

		/// <summary>
		/// url属性
		/// </summary>
		public string Url 
		{
			get { return _url; }
			set { _url = value; }
		}
		#endregion
		#region コンストラクタ

		/// <summary>
		/// Initializes a new instance of the <see cref="RoamingInfoDownloadService"/> class.
		/// </summary>
		public RoamingInfoDownloadServiceBase()
		{
			// A standalone instance acts as its own document, since this class implements
			// IXmlDocument. The other constructors take the document from the caller, who may pass
			// null.
			_document = this;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RoamingInfoDownloadService"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		public RoamingInfoDownloadServiceBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RoamingInfoDownloadService"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parent">The parent.</param>
		public RoamingInfoDownloadServiceBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion
		#region Public メソッド
		#region 各種入出力用メソッドの実装（基本パターン）

		/// <summary>
		/// Xmlノードオブジェクトからオブジェクトを初期化します．.
		/// </summary>
		/// <param name="node">ノードオブジェクト</param>
		/// <exception cref="ArgumentNullException">nodeがnullの場合</exception>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)	throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
				string name = attr.Name;
				switch(name)
				{
					// url is optional here. When it is absent, _url keeps its previous value,
					// which is null on a new instance.
					case "url":
					{
						_url = attr.Value;
						break;
					}
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			// url is the only attribute this class maps; element content is left entirely to the
			// hooks.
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
			if(name == null || name.Length < 1)	name = "roaming-info-download-service";

			XmlElement ret;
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
			DomHelper.AddAttribute(ret, "url", TypeConvert.ToString(_url), null);

			return ret;
		}
	
		/// <summary>
		/// Xmlドキュメントオブジェクトを取得します．.
		/// </summary>
		/// <returns></returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument ret = new XmlDocument();
			// ToXmlNode returns the element unattached when given a document, so it is appended
			// here as the root.
			ret.AppendChild(ToXmlNode(ret, null));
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

			// Must be captured before the attribute loop moves the reader off the element.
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
					case "url":
					{
						_url = reader.Value;
						break;
					}
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// No end tag follows a self-closing element, so the reader must not advance.
			if(isSelfClosing)
			{
				OnAfterParse(context);
				return;
			}

			// isSkipRead keeps another Read from skipping the node that OnReadChildNode already
			// advanced to.
			bool isSkipRead = false;
			while(isSkipRead || reader.Read())
			{
				isSkipRead = false;
				if(reader.NodeType == XmlNodeType.EndElement) break;
				else if(reader.NodeType != XmlNodeType.Element)	continue;
				string temp = reader.Name;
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

			if(name == null || name.Length < 1)	name = "roaming-info-download-service";

			writer.WriteStartElement(name);
			// url is always written first, before any attributes added by OnAppendAttributes.
			XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(_url), null);
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// データを解析します．.
		/// </summary>
		/// <param name="stream">ストリーム</param>
		/// <exception cref="FormatException">フォーマットが不正の場合．</exception>
		/// <exception cref="ArgumentNullException">streamがnullの場合</exception>
		public virtual void Load(Stream stream)
		{
			// A null resolver stops external DTDs and entities from being fetched. MoveToContent
			// skips the declaration, comments and whitespace so that ReadFrom starts on the root
			// element. The reader is not closed, so the stream stays with the caller.
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>
		/// ファイルからデータを解析します．.
		/// </summary>
		/// <param name="fileName">ファイル名</param>
		/// <exception cref="FormatException">フォーマットが不正の場合．</exception>
		/// <exception cref="FileNotFoundException">指定したファイルが見つからない場合</exception>
		/// <exception cref="NotSupportedException">指定したパスの形式が正しくない場合</exception>
		/// <exception cref="ArgumentNullException">fileNameがnullの場合</exception>
		public virtual void Load(string fileName)
		{
			// The file is opened read-only with a 1 MiB buffer and shared for reading, so other
			// readers may open it at the same time.
			XmlTextReader reader = new XmlTextReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576));
			try
			{
				reader.XmlResolver = null;
				reader.MoveToContent();
				ReadFrom(reader);
			}
			finally
			{
				reader.Close();
			}
		}
	
		/// <summary>
		/// データを解析します．.
		/// </summary>
		/// <param name="txtReader">TextReaderオブジェクト</param>
		/// <exception cref="FormatException">フォーマットが不正の場合．</exception>
		/// <exception cref="ArgumentNullException">streamがnullの場合</exception>
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}
	
		/// <summary>
		/// データを解析します．.
		/// </summary>
		/// <param name="xml">XMLデータ</param>
		/// <exception cref="FormatException">フォーマットが不正の場合．</exception>
		/// <exception cref="ArgumentNullException">streamがnullの場合</exception>
		public virtual void LoadXml(string xml)
		{
			// A null xml makes StringReader throw ArgumentNullException.
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			ReadFrom(reader);
		}
	
		/// <summary>
		/// 文字列に変換します．.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Produces a single line with no XML declaration, with the root named
			// "roaming-info-download-service" by default.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder builder = new StringBuilder();
			XmlWriter w = XmlWriter.Create(builder, settings);
			WriteTo(w, null);
			w.Close();
			return builder.ToString();
		}
		#endregion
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
