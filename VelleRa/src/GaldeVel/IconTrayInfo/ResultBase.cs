/*
 * Maps a result element to and from XML, holding at most one icon-tray-info child as an
 * IconTrayInfo object. Parsing enters through FromXmlNode on a DOM node or ReadFrom on a
 * positioned XmlReader, and the Load and LoadXml overloads only prepare a reader and hand it to
 * ReadFrom. Output goes to DOM nodes through ToXmlNode and ToXmlDocument, or to a writer through
 * WriteTo, which ToString uses. Both parse paths call the protected hooks in the same order:
 * OnBeforeParse, then OnReadAttribute for each attribute, then OnReadChildNode for each
 * unrecognised child, then OnAfterParse, with one Hashtable context shared by the hooks of a
 * single parse.
 */
using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.GaldeVel.IconTrayInfo
{
	/// <summary>
	/// Result 的實作類別.
	/// </summary>
	[Serializable]
	public abstract class ResultBase : IXmlDocument, IXmlNode
	{
		/// <summary>
		/// Owning document passed to each IconTrayInfo built during parsing; the parameterless
		/// constructor sets it to this object itself.
		/// </summary>
		private IXmlDocument _document;
		/// <summary>
		/// Enclosing node; stays null unless the three-argument constructor is used or Parent is
		/// set.
		/// </summary>
		private IXmlNode _parent;
		/// <summary>
		/// Parsed or assigned icon-tray-info child; while it is null, ToXmlNode and WriteTo write
		/// no icon-tray-info element.
		/// </summary>
		private IconTrayInfo _iconTrayInfo;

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
		/// 取得或設定圖示
		/// </summary>
		public IconTrayInfo IconTrayInfo
		{
			get { return _iconTrayInfo; }
			set { _iconTrayInfo = value; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ResultBase()
		{
			// With no outer document, the result serves as its own document, so children created
			// while parsing point back to it.
			_document = this;
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ResultBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ResultBase(IXmlDocument document, IXmlNode parent)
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

			// A fresh context for each parse; the _NodeName entry gives the hooks the element
			// name, for example result.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			// The node must be an element, since XmlNode.Attributes is null for other node kinds;
			// every attribute goes to the hook because this type maps none itself.
			foreach( XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}

			// Text, comment and whitespace children also pass through here and reach
			// OnReadChildNode; a repeated icon-tray-info child replaces the earlier object, so the
			// last one wins.
			foreach( XmlNode childNode in node.ChildNodes)
			{
				string name = childNode.Name;

				switch (name)
				{
					case "icon-tray-info":
						_iconTrayInfo = new IconTrayInfo(_document, this);
						_iconTrayInfo.FromXmlNode(childNode);
						break;
					default:
						OnReadChildNode(childNode, context);
						break;
				}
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
			// A null or empty name falls back to result.
			if (name == null || name.Length < 1)
				name = "result";

			XmlElement node;

			// With no document given, a new one is made and the element becomes its root, so the
			// returned node belongs to that new document.
			if (doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				// The element is created by doc but not attached; the caller must append it.
				node = doc.CreateElement(name);
			}

			// Unlike WriteTo, no hook is called here, so anything a subclass writes in
			// OnAppendAttributes or OnAppendChildNodes is absent from DOM output.
			if (_iconTrayInfo != null)
			{
				node.AppendChild(_iconTrayInfo.ToXmlNode(doc, "icon-tray-info"));
			}

			return node;
		}

		/// <summary>
		/// 轉換成 XmlDocument.
		/// </summary>
		/// <returns>傳回 XmlDocument.</returns>
		public virtual XmlDocument ToXmlDocument ()
		{
			XmlDocument doc = new XmlDocument ();
			// ToXmlNode with a non-null doc leaves the result element detached, so it is appended
			// here as the document root.
			doc.AppendChild (ToXmlNode (doc, null));
			return doc;
		}

		/// <summary>
		/// 從 XmlReader 中讀取 XML.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Both are read before MoveToNextAttribute moves the reader onto attribute nodes,
			// where IsEmptyElement and Name no longer describe the element.
			bool isEmpty	= reader.IsEmptyElement;
			string name		= reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = name;

			OnBeforeParse(context);

			// 讀取屬性
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// An empty element such as <result/> has no end tag to stop the loop below, so parsing
			// finishes here.
			if (isEmpty)
			{
				OnAfterParse(context);
				return;
			}

			// 讀取節點
			bool needSkip = false;
			// Children are consumed whole, so the first EndElement met is this element's own
			// closing tag and the reader is left on it; after the default Skip the reader already
			// sits on the next node, and needSkip makes the next pass use that node instead of
			// calling Read, which would step over a sibling.
			while (needSkip || reader.Read())
			{
				needSkip = false;

				if (reader.NodeType == XmlNodeType.EndElement)
					break;

				if (reader.NodeType != XmlNodeType.Element)
					continue;
									
				string childName = reader.Name;

				switch (childName)
				{
					// needSkip stays false here, so the next pass calls Read from wherever the
					// child's ReadFrom left the reader.
					case "icon-tray-info":
						_iconTrayInfo = new IconTrayInfo(_document, this);
						_iconTrayInfo.ReadFrom(reader);
						break;
					default:
						OnReadChildNode(reader, context);
						needSkip = true;
						break;
				}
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
				name = "result";

			// Hook attributes must come before any child element is written, as XmlWriter rejects
			// attributes after content.
			writer.WriteStartElement(name);

			// 輸出屬性

			OnAppendAttributes(writer);

			// 輸出子節點

			if (_iconTrayInfo != null)
			{
				_iconTrayInfo.WriteTo(writer, "icon-tray-info");
			}

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}
		
		/// <summary>
		/// 載入 Stream.
		/// </summary>
		public virtual void Load(System.IO.Stream stream)
		{
			XmlTextReader reader = new System.Xml.XmlTextReader(stream);
			// Null XmlResolver keeps external DTDs and entities from being fetched; MoveToContent
			// skips the declaration, comments and whitespace so ReadFrom starts on the root
			// element.
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// 載入 File.
		/// </summary>
		public virtual void Load(string fileName)
		{
			// The file is opened read-only, shared for reading, with a 1048576-byte buffer, and
			// the using block closes it after ReadFrom returns.
			using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576))
			{
				XmlTextReader reader = new System.Xml.XmlTextReader(fileStream);
				reader.XmlResolver = null;
				reader.MoveToContent();
				this.ReadFrom(reader);
			}
		}

		/// <summary>
		/// 載入 TextReader.
		/// </summary>
		public virtual void Load(System.IO.TextReader txtReader)
		{
			XmlTextReader reader = new System.Xml.XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// 載入 XML.
		/// </summary>
		public virtual void LoadXml(string xml)
		{
			XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// 轉換成 XML 的字串
		/// </summary>
		public override string ToString()
		{
			// The output is one unindented result element with no XML declaration.
			XmlWriterSettings setting = new XmlWriterSettings();
			setting.Indent = false;
			setting.OmitXmlDeclaration = true;

			System.Text.StringBuilder   _sb	  = new System.Text.StringBuilder();
			XmlWriter				 _writer  = XmlWriter.Create(_sb, setting);

			this.WriteTo(_writer, null);

			// Closing flushes the writer's buffered output into the StringBuilder before it is
			// read.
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
			// Skip passes over the whole unrecognised element and leaves the reader on the node
			// after it, which is why ReadFrom sets needSkip.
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
