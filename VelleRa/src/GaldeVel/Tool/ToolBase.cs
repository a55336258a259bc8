/*
 * Maps a tool element and its ten string attributes, among them id, text, target-url,
 * registry-path and three image names, to and from XML. Values are stored exactly as read, with no
 * conversion or checking, and any other attribute is handed to OnReadAttribute. The type maps no
 * child elements: DOM children all go to OnReadChildNode, and reader children are skipped unless a
 * subclass overrides that hook. Output comes from ToXmlNode or WriteTo, which ToString uses, and
 * both emit the ten attributes in one fixed order.
 */
using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.GaldeVel.Tool
{
	/// <summary>
	/// Tool 的實作類別.
	/// </summary>
	[Serializable]
	public abstract class ToolBase : IXmlNode
	{
		/// <summary>
		/// Document shared with the enclosing result; null when the parameterless constructor is
		/// used.
		/// </summary>
		private IXmlDocument _document;
		/// <summary>
		/// Enclosing node, such as the result that created this tool during parsing.
		/// </summary>
		private IXmlNode _parent;
		/// <summary>
		/// Each attribute field stays null until its attribute is read or its property set;
		/// IfForceSeq and IfForceDisplay are kept as raw strings, not booleans.
		/// </summary>
		private string _id;
		private string _text;
		private string _tip;
		private string _targetUrl;
		private string _registryPath;
		private string _orImage;
		private string _moImage;
		private string _selectedImage;
		private string _ifForceSeq;
		private string _ifForceDisplay;

		#region Public Properties

		/// <summary>
		/// 取得或設定 IXmlNode 所屬的 IXmlDocment.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get
			{
				return _document;
			}
			set
			{
				_document = value;
			}
		}

		/// <summary>
		/// 取得或設定 IXmlNode 所屬的父 IXmlNode.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}

		/// <summary>
		/// 取得或設定ID
		/// </summary>
		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 取得或設定圖示名字
		/// </summary>
		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		/// <summary>
		/// 取得或設定圖示說明
		/// </summary>
		public string Tip
		{
			get { return _tip; }
			set { _tip = value; }
		}

		/// <summary>
		/// 取得或設定瀏覽器連結位址
		/// </summary>
		public string TargetUrl
		{
			get { return _targetUrl; }
			set { _targetUrl = value; }
		}

		/// <summary>
		/// 取得或設定登陸機碼
		/// </summary>
		public string RegistryPath
		{
			get { return _registryPath; }
			set { _registryPath = value; }
		}

		/// <summary>
		/// 取得或設定圖示平靜時的影像
		/// </summary>
		public string OrImage
		{
			get { return _orImage; }
			set { _orImage = value; }
		}

		/// <summary>
		/// 取得或設定圖示滑動時的影像
		/// </summary>
		public string MoImage
		{
			get { return _moImage; }
			set { _moImage = value; }
		}

		/// <summary>
		/// 取得或設定圖示被點選時的影像
		/// </summary>
		public string SelectedImage
		{
			get { return _selectedImage; }
			set { _selectedImage = value; }
		}

		/// <summary>
		/// 取得或設定是否強迫指定的順序
		/// </summary>
		public string IfForceSeq
		{
			get { return _ifForceSeq; }
			set { _ifForceSeq = value; }
		}

		/// <summary>
		/// 取得或設定是否強迫圖示一定顯示
		/// </summary>
		public string IfForceDisplay
		{
			get { return _ifForceDisplay; }
			set { _ifForceDisplay = value; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ToolBase()
		{}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ToolBase(IXmlDocument document)
		{
			// Unlike ResultBase, no constructor makes the tool its own document.
			_document = document;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ToolBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#endregion 

		#region Public Methods

		/// <summary>
		/// 從 XmlNode 中讀取 XML.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// A new context per parse; _NodeName carries the element name, for example tool, to
			// the hooks.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			// Requires an element node, since Attributes is null for other node kinds; names match
			// case-sensitively, so ID or Text fall to the default branch and reach
			// OnReadAttribute.
			foreach( XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
					case "id":
						_id = attr.Value;
						break;
					case "text":
						_text = attr.Value;
						break;
					case "tip":
						_tip = attr.Value;
						break;
					case "target-url":
						_targetUrl = attr.Value;
						break;
					case "registry-path":
						_registryPath = attr.Value;
						break;
					case "or-image":
						_orImage = attr.Value;
						break;
					case "mo-image":
						_moImage = attr.Value;
						break;
					case "selected-image":
						_selectedImage = attr.Value;
						break;
					case "if-force-seq":
						_ifForceSeq = attr.Value;
						break;
					case "if-force-display":
						_ifForceDisplay = attr.Value;
						break;
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}

			// Every child node, text and comments included, goes to OnReadChildNode, whose default
			// does nothing, so child content is dropped unless a subclass keeps it.
			foreach( XmlNode childNode in node.ChildNodes)
			{
				string name = childNode.Name;

				OnReadChildNode(childNode, context);
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// 轉換成 XmlNode.
		/// </summary>
		/// <param name="doc">傳入 XmlDocument. 供產生 XmlNode 使用. (若為 null 時傳回的 Node 不隸屬任何 doc).</param>
		/// <param name="name">XmlNode 名稱.</param>
		/// <returns>傳回 XmlNode.</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// Null or empty name defaults to tool.
			if (name == null || name.Length < 1)
				name = "tool";

			XmlElement node;

			// Without a document, a new one is made with this element as its root; otherwise the
			// element is returned unattached for the caller to append.
			if (doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}

			// The ten attributes go out in the same order WriteTo uses; any treatment of null or
			// empty values is left to TypeConvert and DomHelper.
			DomHelper.AddAttribute(node, "id", TypeConvert.ToString(this._id), null);
			DomHelper.AddAttribute(node, "text", TypeConvert.ToString(this._text), null);
			DomHelper.AddAttribute(node, "tip", TypeConvert.ToString(this._tip), null);
			DomHelper.AddAttribute(node, "target-url", TypeConvert.ToString(this._targetUrl), null);
			DomHelper.AddAttribute(node, "registry-path", TypeConvert.ToString(this._registryPath), null);
			DomHelper.AddAttribute(node, "or-image", TypeConvert.ToString(this._orImage), null);
			DomHelper.AddAttribute(node, "mo-image", TypeConvert.ToString(this._moImage), null);
			DomHelper.AddAttribute(node, "selected-image", TypeConvert.ToString(this._selectedImage), null);
			DomHelper.AddAttribute(node, "if-force-seq", TypeConvert.ToString(this._ifForceSeq), null);
			DomHelper.AddAttribute(node, "if-force-display", TypeConvert.ToString(this._ifForceDisplay), null);

			// No hooks are called here, so anything a subclass emits in OnAppendAttributes or
			// OnAppendChildNodes appears only in WriteTo and ToString output.
			return node;
		}

		/// <summary>
		/// 從 XmlReader 中讀取 XML.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Read before MoveToNextAttribute, after which the reader sits on attribute nodes and
			// these values no longer describe the element.
			bool isEmpty	= reader.IsEmptyElement;
			string name		= reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = name;

			OnBeforeParse(context);

			// 讀取屬性
			while (reader.MoveToNextAttribute())
			{
				// The same case-sensitive mapping as FromXmlNode, with unknown names going to
				// OnReadAttribute.
				switch (reader.Name)
				{
					case "id":
						_id = reader.Value;
						break;
					case "text":
						_text = reader.Value;
						break;
					case "tip":
						_tip = reader.Value;
						break;
					case "target-url":
						_targetUrl = reader.Value;
						break;
					case "registry-path":
						_registryPath = reader.Value;
						break;
					case "or-image":
						_orImage = reader.Value;
						break;
					case "mo-image":
						_moImage = reader.Value;
						break;
					case "selected-image":
						_selectedImage = reader.Value;
						break;
					case "if-force-seq":
						_ifForceSeq = reader.Value;
						break;
					case "if-force-display":
						_ifForceDisplay = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// For an empty element such as <tool/> the reader is left on the element or its last
			// attribute, and a caller's next Read moves past it.
			if (isEmpty)
			{
				OnAfterParse(context);
				return;
			}

			// 讀取節點
			bool needSkip = false;
			// Every child element goes to OnReadChildNode and needSkip is set each time, because
			// the default Skip already leaves the reader on the following node; the loop stops on
			// this element's own end tag, which is where ResultBase's loop expects the reader
			// before its next Read.
			while (needSkip || reader.Read())
			{
				needSkip = false;

				if (reader.NodeType == XmlNodeType.EndElement)
					break;

				if (reader.NodeType != XmlNodeType.Element)
					continue;
									
				string childName = reader.Name;

				OnReadChildNode(reader, context);

				needSkip = true;
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// 將 XML 寫入到傳入的 XmlWriter.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "tool";

			// The fixed attributes and then the hook attributes must precede OnAppendChildNodes,
			// as XmlWriter accepts no attributes once child content is written.
			writer.WriteStartElement(name);

			// 輸出屬性
			XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(this._id), null);
			XmlWriterHelper.AddAttribute(writer, "text", TypeConvert.ToString(this._text), null);
			XmlWriterHelper.AddAttribute(writer, "tip", TypeConvert.ToString(this._tip), null);
			XmlWriterHelper.AddAttribute(writer, "target-url", TypeConvert.ToString(this._targetUrl), null);
			XmlWriterHelper.AddAttribute(writer, "registry-path", TypeConvert.ToString(this._registryPath), null);
			XmlWriterHelper.AddAttribute(writer, "or-image", TypeConvert.ToString(this._orImage), null);
			XmlWriterHelper.AddAttribute(writer, "mo-image", TypeConvert.ToString(this._moImage), null);
			XmlWriterHelper.AddAttribute(writer, "selected-image", TypeConvert.ToString(this._selectedImage), null);
			XmlWriterHelper.AddAttribute(writer, "if-force-seq", TypeConvert.ToString(this._ifForceSeq), null);
			XmlWriterHelper.AddAttribute(writer, "if-force-display", TypeConvert.ToString(this._ifForceDisplay), null);

			// Subclass attributes follow the ten fixed ones, so they must not repeat any of those
			// names.
			OnAppendAttributes(writer);

			// 輸出子節點
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// 轉換成 XML 的字串
		/// </summary>
		public override string ToString()
		{
			// With a null name, WriteTo produces one unindented tool element, written without an
			// XML declaration.
			XmlWriterSettings setting = new XmlWriterSettings();
			setting.Indent = false;
			setting.OmitXmlDeclaration = true;

			System.Text.StringBuilder   _sb	  = new System.Text.StringBuilder();
			XmlWriter				 _writer  = XmlWriter.Create(_sb, setting);

			this.WriteTo(_writer, null);

			// Closing flushes the writer so the StringBuilder holds the full element before it is
			// returned.
			_writer.Close();

			return _sb.ToString();
		}

		#endregion

		#region Virtual Methods

		/// <summary>
		/// 當 Parse 開始之前呼叫
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{}

		/// <summary>
		/// 當讀取屬性時呼叫
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{}

		/// <summary>
		/// 當讀取子節點時呼叫(Using XmlNode)
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{}

		/// <summary>
		/// 當讀取子節點時呼叫(Using XmlReader)
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip consumes the whole child element and stops on the node after it, which is why
			// ReadFrom sets needSkip after every child.
			reader.Skip();
		}

		/// <summary>
		/// 當 Parse 完成之後呼叫
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)
		{}

		/// <summary>
		/// 當輸出屬性時呼叫
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{}

		/// <summary>
		/// 當輸出子節點時呼叫
		/// </summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{}

		#endregion
	}
}
