/*
 * Maps a request element, whose only built-in child is an optional "error" element, to and from
 * XML, either through the DOM (XmlNode, XmlDocument) or through streaming XmlReader and XmlWriter.
 * Both parse paths run the same hook order: OnBeforeParse, OnReadAttribute for each attribute,
 * then each child either becomes an Error bound to this node's document with this as parent or
 * goes to OnReadChildNode, and finally OnAfterParse. One Hashtable, seeded with the element name
 * under "_NodeName", is shared by all hooks of a single parse. WriteTo emits the element, then
 * OnAppendAttributes, the error, and OnAppendChildNodes, while ToXmlNode emits only the element
 * and the error. The Load and LoadXml overloads place an XmlTextReader on the root element and
 * hand it to ReadFrom.
 */
#pragma warning disable 1591

namespace Brinovik.Platform.Share.GaldeVel.SendInvalidSubscriptionInfo.Request
{
	using System;
	using System.Xml;
	using System.Xml.Xsl;
	using System.Xml.XPath;
	using System.Xml.Serialization;
	using System.Collections;

	using Kumaraji.Xml.Stxd;

	[System.Serializable()]
	public abstract class RequestBase : Kumaraji.Xml.Stxd.IXmlDocument, Kumaraji.Xml.Stxd.IXmlNode
	{
        #region protected field
        #region _error
        /// <summary>
        /// Stays null until a parse meets an "error" child or the setter assigns it; while null,
        /// both writers leave the error element out, and if a parse meets several "error" children
        /// the last one wins.
        /// </summary>
        private Error _error;
        #endregion
        #region _document
        /// <summary>
        /// Passed as the owning document to every Error created during parsing, so children share
        /// this node's document.
        /// </summary>
        private Kumaraji.Xml.Stxd.IXmlDocument _document = null;
        #endregion
        #region _parent
        /// <summary>
        /// Remains null unless the two-argument constructor supplies a parent.
        /// </summary>
        private Kumaraji.Xml.Stxd.IXmlNode _parent = null;
        #endregion
        #endregion
        #region public property
		#region Document
		public virtual Kumaraji.Xml.Stxd.IXmlDocument Document
		{
			get { return _document; }
			set
			{
                _document = value;
			}
		}
		#endregion
        #region Parent
        public virtual Kumaraji.Xml.Stxd.IXmlNode Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
            }
        }
        #endregion
        #region Error
        public Error Error
        {
            get { return _error; }
            set
            {
                _error = value;
            }
        }
        #endregion
        #endregion
        #region public constructor
        #region RequestBase()
        /// <summary>
        /// RequestBase 構造子です。
        /// </summary>
        public RequestBase()
		{
			// With no document given, the request acts as its own document, so Errors parsed under
			// it point back to this instance.
			_document = this;
		}
		#endregion
		#region RequestBase(Kumaraji.Xml.Stxd.IXmlDocument document)
		/// <summary>
		/// RequestBase 構造子です。
		/// </summary>
		/// <param name="document">所属するSTXD文書</param>
		public RequestBase(Kumaraji.Xml.Stxd.IXmlDocument document)
		{
			_document = document;
		}
		#endregion
		#region RequestBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
		/// <summary>
		/// RequestBase 構造子です。
		/// </summary>
		/// <param name="document">所属するSTXD文書</param>
		/// <param name="parent">親のSTXDノード</param>
		public RequestBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion
        #endregion
        #region public method
        #region FromXmlNode(XmlNode node)
        /// <summary>
        /// RequestBaseをXmlNodeから復元します。
        /// </summary>
        /// <param name="node">復元するXmlNode</param>
        public virtual void FromXmlNode(XmlNode node)
        {
            // Fails fast on null; an XmlDocument passed here is its own node whose children are
            // the root, so callers normally pass the root element instead.
            if (node == null) throw new ArgumentNullException("node");
            // A fresh context per call, so state left by the hooks never leaks between two parses
            // of the same instance.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);
            foreach (XmlAttribute attr in node.Attributes)
            {
                string n = attr.Name;
                OnReadAttribute(attr.Name, attr.Value, context);
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                string name = child.Name;
                switch (name)
                {
					case "error":
						_error = new Error(_document, this);
						_error.FromXmlNode(child);
						break;
                    // Any other child, including text, whitespace and comment nodes (names such as
                    // "#text"), goes to the hook, which does nothing by default.
                    default:
                        OnReadChildNode(child, context);
                        break;
                }
            }
            OnAfterParse(context);
        }
        #endregion
        #region ToXmlNode(XmlDocument doc, string name)
        /// <summary>
        /// RequestBaseをXmlNodeにします。
        /// </summary>
        /// <param name="doc">変換後のXmlNodeが所属するXmlDocument</param>
        /// <param name="name">変換後のXmlNodeの名前</param>
        /// <returns>変換されたXmlNode</returns>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // Null or empty names fall back to "request", so ToXmlDocument and ToString get that
            // root name by passing null.
            if (name == null || name.Length < 1) name = "request";
            XmlElement node;
            // Without a document, a new one is made and the element becomes its root; with a
            // supplied document the element is created but left detached, and the caller must
            // append it, as ToXmlDocument does.
            if (doc == null)
            {
                doc = new XmlDocument();
                node = doc.CreateElement(name);
                XmlNode xmld = doc;
                if (xmld != null) xmld.AppendChild(node);
            }
            else node = doc.CreateElement(name);
			if (_error != null)
				node.AppendChild(_error.ToXmlNode(doc, "error"));
            return node;
        }
        #endregion
        #region ToXmlDocument()
        /// <summary>
        /// RequestBaseをXmlDocumentにします。
        /// </summary>
        /// <returns>変換されたXmlDocument</returns>
        public virtual XmlDocument ToXmlDocument()
        {
            XmlDocument doc = new XmlDocument();
            // Passing null yields a root element named "request".
            doc.AppendChild(this.ToXmlNode(doc, null));
            return doc;
        }
        #endregion
        #region ReadFrom(XmlReader reader)
        /// <summary>
        /// XmlReaderから情報を読み込みます。
        /// </summary>
        /// <param name="reader">XmlReader</param>
        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            // Read before the attribute loop because MoveToNextAttribute moves the reader onto
            // attributes, where IsEmptyElement reports false and Name changes to the attribute
            // name.
            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;
            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            OnBeforeParse(context);
            while (reader.MoveToNextAttribute())
            {
                string n = reader.Name;
                OnReadAttribute(reader.Name, reader.Value, context);
            }
            // A self-closing element like <request a="1"/> has no content, so the hooks finish and
            // the method returns without calling Read.
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }
            // Set when OnReadChildNode has already advanced the reader, so the next pass inspects
            // the current node instead of calling Read and stepping over it. Example with
            // <request><x/><y/></request>: Skip on <x/> leaves the reader on <y/>; sr being true,
            // the loop examines <y/> directly.
            bool sr = false;
            while ((sr == true) || (reader.Read() == true))
            {
                sr = false;
                // The loop stops at the first end tag it sees, which is this element's own only
                // while each child handler consumes its whole child element; text, whitespace and
                // comments fall through both branches and are ignored.
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
                else if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    string name = reader.Name;
                    switch (name)
                    {
						case "error":
							_error = new Error(_document, this);
							_error.ReadFrom(reader);
							break;
                        default:
                            // An override must leave the reader past the child element, as Skip
                            // does, because the flag below stops the loop from calling Read again.
                            OnReadChildNode(reader, context);
                            sr = true;
                            break;
                    }
                }
            }
            OnAfterParse(context);
        }
        #endregion
        #region WriteTo(XmlWriter writer, string name)
        /// <summary>
        /// XmlWriterに情報を書き込みます。
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        /// <param name="name">Xml文書上に書かれる要素名</param>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            // The name falls back to "request" like ToXmlNode.
            if (writer == null) throw new ArgumentNullException("writer");
            if (name == null || name.Length < 1) name = "request";
            writer.WriteStartElement(name);
            // Attributes must be written right after WriteStartElement and before any child
            // content, which is why this hook runs before the error and child nodes.
            OnAppendAttributes(writer);
			if (_error != null)
				_error.WriteTo(writer, "error");
            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }
        #endregion
        #region Load(Stream stream)
        #region Load(Stream stream)
        /// <summary>
        /// 指定されたStreamから情報を読み込みます。
        /// </summary>
        /// <param name="stream">情報を読み込むStream</param>
        public virtual void Load(System.IO.Stream stream)
        {
            // The stream is not disposed here and stays owned by the caller; a null XmlResolver
            // keeps external resources such as DTD entities from being fetched.
            System.Xml.XmlTextReader xtr = new XmlTextReader(stream);
            xtr.XmlResolver = null;
            // MoveToContent skips the declaration, whitespace and comments to reach the root
            // element, so ReadFrom sees the root's name, attributes and emptiness.
            xtr.MoveToContent();
            this.ReadFrom(xtr);
        }
        #endregion
        #endregion
        #region Load(string fileName)
        /// <summary>
        /// 指定されたファイル名から情報を読み込みます。
        /// </summary>
        /// <param name="fileName">情報を読み込むファイル名</param>
        public virtual void Load(string fileName)
        {
            // Opened read-only with shared read access and a 1 MiB buffer; the using block closes
            // the file once ReadFrom returns or throws.
            using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576))
            {
                System.Xml.XmlTextReader xtr = new XmlTextReader(fs);
                xtr.XmlResolver = null;
                xtr.MoveToContent();
                this.ReadFrom(xtr);
            }
        }
        #endregion
        #region Load(System.IO.TextReader txtReader)
        /// <summary>
        /// 指定されたTextReaderから情報を読み込みます。
        /// </summary>
        /// <param name="txtReader">情報を読み込むTextReader</param>
        public virtual void Load(System.IO.TextReader txtReader)
        {
            // As with the Stream overload, the TextReader stays open and belongs to the caller.
            System.Xml.XmlTextReader xtr = new XmlTextReader(txtReader);
            xtr.XmlResolver = null;
            xtr.MoveToContent();
            this.ReadFrom(xtr);
        }
        #endregion
        #region LoadXml(string xml)
        /// <summary>
        /// 指定された文字列から情報を読み込みます。
        /// </summary>
        /// <param name="xml">情報を読み込む文字列</param>
        public virtual void LoadXml(string xml)
        {
            // The string is read through a StringReader with the same resolver and positioning
            // rules as the other Load overloads.
            System.Xml.XmlTextReader xtr = new XmlTextReader(new System.IO.StringReader(xml));
            xtr.XmlResolver = null;
            xtr.MoveToContent();
            this.ReadFrom(xtr);
        }
        #endregion
        #region ToString()
        /// <summary>
        /// オブジェクトの輪郭を文字列で返します
        /// </summary>
        public override string ToString()
        {
            // Produces compact XML with no declaration and no indentation, rooted at "request"
            // since WriteTo gets a null name.
            System.Xml.XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            XmlWriter writer = XmlWriter.Create(sb, settings);
            this.WriteTo(writer, null);
            // Closing flushes the writer, without which the StringBuilder could still lack
            // buffered output.
            writer.Close();
            return sb.ToString();
        }
        #endregion
        #endregion
        #region protected method
        #region OnBeforeParse(Hashtable context)
        /// <summary>
        /// 解析が始まる前に呼ばれます
        /// </summary>
        /// <param name="context">解析時の一時領域</param>
        protected virtual void OnBeforeParse(Hashtable context)
		{
		}
		#endregion
		#region OnReadAttribute(string name, string value, Hashtable context)
		/// <summary>
		/// 属性が解析されたときに呼ばれます。
		/// </summary>
		/// <param name="name">属性名</param>
		/// <param name="value">属性の値</param>
		/// <param name="context">解析時の一時領域</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}
        #endregion
        #region OnReadChildNode(XmlNode node, Hashtable context)
        /// <summary>
		/// 不正な子要素XmlNodeが含まれるときに呼ばれます。
		/// </summary>
		/// <param name="node">子要素のXmlNode</param>
        /// <param name="context">解析時の一時領域</param>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}
		#endregion
		#region OnReadChildNode(System.Xml.XmlReader reader, Hashtable context)
		/// <summary>
		/// 不正な子要素XmlReaderが含まれるときに呼ばれます。
		/// </summary>
		/// <param name="reader">子要素のXmlReader</param>
        /// <param name="context">解析時の一時領域</param>
        protected virtual void OnReadChildNode(System.Xml.XmlReader reader, Hashtable context)
		{
			// The default consumes the whole unknown element, subtree included, and leaves the
			// reader on the following node, which ReadFrom relies on when it sets its flag.
			reader.Skip();
		}
		#endregion
		#region OnAfterParse(Hashtable context)
		/// <summary>
		/// 解析が完了したときに呼ばれます。
		/// </summary>
        /// <param name="context">解析時の一時領域</param>
        protected virtual void OnAfterParse(Hashtable context)
		{
		}
		#endregion
		#region OnAppendAttributes(XmlWriter writer)
		/// <summary>
		/// 属性の書き込みが可能なときに呼ばれます。
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}
		#endregion
		#region OnAppendChildNodes(System.Xml.XmlWriter writer)
		/// <summary>
		/// 子要素の書き込みが可能なときに呼ばれます。
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer)
		{
		}
		#endregion
		#endregion
    }
}
namespace Brinovik.Platform.Share.GaldeVel.SendInvalidSubscriptionInfo.Request
{
	using System.Xml.Serialization;

	/// <summary>
	/// Request 要素
	/// </summary>
	[System.SerializableAttribute()]		
	public class Request : RequestBase
	{
		#region public constructor
		#region Request() 構造子
		/// <summary>
		/// Request 構造子です。
		/// </summary>
		public Request()
		{
		}
		#endregion
		#region Request(Kumaraji.Xml.Stxd.IXmlDocument document) 構造子
		/// <summary>
		/// Request 構造子です。
		/// </summary>
		/// <param name="document">所属するSTXD文書</param>
		public Request(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document)
		{
		}
		#endregion
		#region Request(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) 構造子
		/// <summary>
		/// Request 構造子です。
		/// </summary>
		/// <param name="document">所属するSTXD文書</param>
		/// <param name="parent">親のSTXDノード</param>
		public Request(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent)
		{
		}
		#endregion
		#endregion
	}
}
