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
	/// 暗証番号照合API情報
	/// </summary>
	/// <remarks>複数して使用される場合を考慮し，ParentやDocumentプロパティにより，親要素に対する参照情報を含めます．</remarks>
	[Serializable()]
	public abstract class AccountCheckServiceBase : IXmlDocument, IXmlNode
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
		/// Initializes a new instance of the <see cref="AccountCheckService"/> class.
		/// </summary>
		public AccountCheckServiceBase()
		{
			// A standalone instance serves as its own document, since this class implements
			// IXmlDocument.
			_document = this;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AccountCheckService"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		public AccountCheckServiceBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AccountCheckService"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parent">The parent.</param>
		public AccountCheckServiceBase(IXmlDocument document, IXmlNode parent)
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
			
			// Despite its name, the flag becomes true once url has been seen. url is required.
			bool absenceOfAttrUrl = false;
			foreach(XmlAttribute attr in node.Attributes)
			{
				string name = attr.Name;
				switch(name)
				{
					case "url":
					{
						_url = attr.Value;
						absenceOfAttrUrl = true;
						break;
					}
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			// A missing url fails only after every other attribute has reached OnReadAttribute and
			// before any child is read. OnBeforeParse has already run, so its effects remain.
			if(!absenceOfAttrUrl)	throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "url");

			// All child nodes, including text and comments, are passed to the hook.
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
			// A null or empty name falls back to the default element name.
			if(name == null || name.Length < 1)	name = "account-check-service";

			XmlElement ret;
			if(doc == null)
			{
				// Without a document, a new one is created with this element as its root.
				// Otherwise the caller must append the returned element.
				doc = new XmlDocument();
				ret = doc.CreateElement(name); 
				doc.AppendChild(ret);
			}
			else
			{
				ret = doc.CreateElement(name);
			}
			DomHelper.AddAttribute(ret, "url", TypeConvert.ToString(_url));

			return ret;
		}
	
		/// <summary>
		/// Xmlドキュメントオブジェクトを取得します．.
		/// </summary>
		/// <returns></returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument ret = new XmlDocument();
			// The append is needed because ToXmlNode leaves the element unattached when given a
			// document.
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

			// Captured before the attribute loop, which moves the reader off the element node.
			bool isSelfClosing = reader.IsEmptyElement;
			string name = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = name;

			OnBeforeParse(context);
			bool absenceOfAttrUrl = false;
			while(reader.MoveToNextAttribute())
			{
				string temp = reader.Name;
				switch(temp)
				{
					case "url":
					{
						_url = reader.Value;
						absenceOfAttrUrl = true;
						break;
					}
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			// Checked before the self-closing return, so an empty element without url is rejected
			// too. The name read at the start is used because the reader now stands on an
			// attribute.
			if(!absenceOfAttrUrl)	throw StxdParsingException.CreateAbsenceOfAttribute(name, "url");

			if(isSelfClosing)
			{
				OnAfterParse(context);
				return;
			}

			// isSkipRead stops the loop from reading past the node that OnReadChildNode has
			// already moved to.
			bool isSkipRead = false;
			while(isSkipRead || reader.Read())
			{
				isSkipRead = false;
				// The hook consumes each child whole, so this end tag is the element's own, and
				// the reader stays on it.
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

			if(name == null || name.Length < 1)	name = "account-check-service";

			writer.WriteStartElement(name);
			// url is written before the hook attributes; all attributes must precede child
			// content.
			XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(_url));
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
			// A null XmlResolver keeps external DTDs and entities from being resolved.
			// MoveToContent positions the reader on the root element so ReadFrom can read its
			// attributes.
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
			// Opened read-only with a 1 MiB buffer, allowing other readers at the same time.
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
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder builder = new StringBuilder();
			XmlWriter w = XmlWriter.Create(builder, settings);
			// A null name selects the default element name "account-check-service".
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
			// Skip passes over the child's whole subtree, leaving the reader on the next node as
			// ReadFrom's loop requires.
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
