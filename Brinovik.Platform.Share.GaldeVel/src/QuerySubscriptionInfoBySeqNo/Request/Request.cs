/*
 * Maps a request element with an optional subscription child to objects and back. FromXmlNode
 * reads a DOM node and ReadFrom reads a forward-only XmlReader. The Load and LoadXml overloads
 * open a reader, move it to the root element and hand off to ReadFrom. Each parse builds a
 * Hashtable context holding the element name under "_NodeName" and passes it to the protected
 * hooks. By default these hooks ignore unknown attributes and children, and the reader variant
 * skips them. Writing goes to a DOM element through ToXmlNode or to an XmlWriter through WriteTo,
 * which ToString uses. A request built without a document serves as its own document and passes it
 * to the subscription it creates.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionInfoBySeqNo.Request {

   #region RequestBase

   /// <summary>
   /// Request 节点对象
   /// </summary>
   [Serializable]
   public abstract class RequestBase : IXmlDocument, IXmlNode {

      #region Private vars

      /// <summary>
      /// Document this node belongs to. The parameterless constructor sets it to the request
      /// itself, and both parse paths hand it to the Subscription they create.
      /// </summary>
      private IXmlDocument _document = null;

      /// <summary>
      /// Parent node. It stays null unless the two-argument constructor or the setter supplies one.
      /// </summary>
      private IXmlNode     _parent  = null;

      /// <summary>
      /// Subscription child. When it is null, ToXmlNode and WriteTo emit no subscription element.
      /// </summary>
      private Subscription _subscription;

      #endregion // Private vars

      #region IXmlNode Members

      /// <summary>
      /// 节点所属于的 XmlDocument 实例
      /// </summary>
      public virtual IXmlDocument Document {
         get { return _document; }
         set { _document = value; }
      }

      /// <summary>
      /// 节点的父节点
      /// </summary>
      public virtual IXmlNode Parent {
          get { return _parent; }
          set { _parent = value; }
      }

      #endregion // IXmlNode Members

      #region Properties

      /// <summary>
      /// Subscription 子节点
      /// <para>Request 节点的子节点</para>
      /// </summary>
      public Subscription Subscription {
         get { return _subscription; }
         set { _subscription = value; }
      }

      #endregion // Properties

      #region Constructors and Destructor

      /// <summary>
      /// 构建 RequestBase
      /// </summary>
      public RequestBase() { _document = this; }

      /// <summary>
      /// 构建 RequestBase
      /// </summary>
      public RequestBase(IXmlDocument document) { _document = document; }

      /// <summary>
      /// 构建 RequestBase
      /// </summary>
      /// <param name="document">节点所属的 XmlDocument 实例</param>
      /// <param name="parent">节点的父节点</param>
      public RequestBase(IXmlDocument document, IXmlNode parent) {
         _document = document;
         _parent   = parent;
      }

      #endregion // Constructors and Destructor

      #region Methods

      /// <summary>
      /// 以 XML 节点数据载入
      /// </summary>
      /// <param name="node">XML 节点数据</param>
      public virtual void FromXmlNode(XmlNode node) {

         // A null node is rejected before the context is built or any hook is called.
         if (node == null) throw new ArgumentNullException("node");  

         // The context lives for this one parse and is shared by every hook call in it, so a
         // subclass can carry state from OnBeforeParse to OnAfterParse.
         Hashtable context = new Hashtable();
         context["_NodeName"] = node.Name;

         OnBeforeParse(context);

         // The request stores no attributes of its own, so every attribute goes to
         // OnReadAttribute, which does nothing unless overridden.
         foreach (XmlAttribute childNode in node.Attributes) {
            switch (childNode.Name) {
            default:
               OnReadAttribute(childNode.Name, childNode.Value, context);
               break;
            }
         }

         // ChildNodes includes text, whitespace and comment nodes as well as elements, and
         // everything but a subscription element goes to OnReadChildNode. If several subscription
         // elements appear, each replaces the previous one, so the last wins. If none appears, the
         // field keeps whatever it held before.
         foreach (XmlNode childNode in node.ChildNodes) {
            switch (childNode.Name) {
            case "subscription":
               // The new subscription receives this request's document and this request as parent
               // before it parses its own node.
               _subscription = new Subscription(_document, this);
               _subscription.FromXmlNode(childNode);
               break;
            default:
               OnReadChildNode(childNode, context);
               break;
            }
         }

         // OnAfterParse runs only after every attribute and child has been handled.
         OnAfterParse(context);
      }

      /// <summary>
      /// 生成 XML 节点数据
      /// </summary>
      /// <param name="doc">节点所属的 XmlDocument 实例</param>
      /// <param name="name">指定的节点名称</param>
      /// <returns></returns>
      public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {

         // A null or empty name falls back to "request".
         if (name == null || name.Length < 1) name = "request";

         XmlElement node;

         // Without a document, a new XmlDocument is created and the element becomes its root. With
         // a document, the element is only created, not attached, and the caller must append it,
         // as ToXmlDocument does.
         if (doc == null) {
            doc = new XmlDocument();
            node = doc.CreateElement(name);
            doc.AppendChild(node);
         } else {
            node = doc.CreateElement(name);
         }

         // Only the subscription is emitted here. This DOM path calls neither OnAppendAttributes
         // nor OnAppendChildNodes, so subclass additions appear only through WriteTo.
         if (_subscription != null) node.AppendChild(_subscription.ToXmlNode(doc, "subscription"));

         return node;
      }

      /// <summary>
      /// 生成 XML 文件
      /// </summary>
      public virtual XmlDocument ToXmlDocument() {
         // ToXmlNode receives this document, so it only creates the element, and appending it here
         // makes it the document element.
         XmlDocument doc = new XmlDocument();
         doc.AppendChild(this.ToXmlNode(doc, null));
         return doc;
      }

      /// <summary>
      /// 从指定的 XmlReader 读取数据
      /// </summary>
      /// <param name="reader">已开启的 XmlReader 对象</param>
      public virtual void ReadFrom(XmlReader reader) {

         if (reader == null) throw new ArgumentNullException("reader");

         // Both values must be read while the reader is still on the element. MoveToNextAttribute
         // moves onto attribute nodes, where IsEmptyElement is false and Name is the attribute's
         // name.
         bool isEmptyElement = reader.IsEmptyElement;
         string rootNodeName = reader.Name;

         Hashtable context = new Hashtable();
         context["_NodeName"] = rootNodeName;

         OnBeforeParse(context);
         // After this loop the reader sits on the last attribute, or on the element if it has
         // none, and the next Read moves into the content.
         while (reader.MoveToNextAttribute()) {
            switch (reader.Name) {
            default:
               OnReadAttribute(reader.Name, reader.Value, context);
               break;
            }
         }

         // An element like <request/> has no content and no end tag, so nothing more is read and
         // the caller's next Read advances past it.
         if (isEmptyElement) {
            OnAfterParse(context);
         } else {
            // dontRead is set after OnReadChildNode because the default handler calls Skip, which
            // already leaves the reader on the node after the skipped element. Calling Read again
            // would jump over that node.
            bool dontRead = false;
            // Example with <request><x/><subscription seq-no="7"/></request>: x goes to the hook,
            // and Skip lands on subscription. dontRead keeps that position, the subscription is
            // parsed, and Read then reaches </request>, which ends the loop.
            while (dontRead || reader.Read()) {
               dontRead = false;
               // Nested elements are consumed by Skip or by the child's ReadFrom, so the first end
               // tag met here is this element's own, and the reader is left on it.
               if (reader.NodeType == XmlNodeType.EndElement) { // 若已到结束节点，则退出
                  break;
               } else if (reader.NodeType != XmlNodeType.Element) { // 若非元素节点则继续
                  continue;
               }
               switch (reader.Name) {
               // dontRead stays false here, so the next Read starts from where the subscription
               // left the reader. SubscriptionBase.ReadFrom leaves it on its end tag or, for an
               // empty element, on the element or its last attribute.
               case "subscription":
                  _subscription = new Subscription(_document, this);
                  _subscription.ReadFrom(reader);
                  break;
               default:
                  OnReadChildNode(reader, context);
                  dontRead = true;
                  break;
               }
            }
            // OnAfterParse runs exactly once per element, in either branch.
            OnAfterParse(context);
         }
      }

      /// <summary>
      /// 将数据写至指定的 XmlWriter 对象中
      /// </summary>
      /// <param name="writer">已开启的 XmlWriter 对象</param>
      /// <param name="name">指定的节点名称</param>
      public virtual void WriteTo(XmlWriter writer, string name) {

         // The writer must already be open, and a null or empty name falls back to "request".
         if (writer == null) throw new ArgumentNullException("writer");
         if (name == null || name.Length < 1) name = "request";

         writer.WriteStartElement(name);
         // OnAppendAttributes must run right after WriteStartElement, because XmlWriter accepts
         // attributes only before any child content is written.
         OnAppendAttributes(writer);

         if (_subscription != null) _subscription.WriteTo(writer, "subscription");

         // Child nodes written by a subclass come after the subscription element.
         OnAppendChildNodes(writer);
         writer.WriteEndElement();
      }

      /// <summary>
      /// 将对象从指定的 Stream 载入
      /// </summary>
      /// <param name="stream">包含对象数据的 Stream 对象</param>
      public virtual void Load(Stream stream) {
         // The reader and the caller's stream are left open, so the caller keeps ownership of the
         // stream.
         XmlTextReader reader = new XmlTextReader(stream);
         // A null XmlResolver stops the reader from fetching external DTDs or entities that the
         // XML references.
         reader.XmlResolver = null;
         // MoveToContent skips the declaration, comments, whitespace and similar nodes, so
         // ReadFrom starts on the root element.
         reader.MoveToContent();
         this.ReadFrom(reader);
      }

      /// <summary>
      /// 将对象从指定的 文件名 载入
      /// </summary>
      /// <param name="fileName">包含对象数据的 文件名 对象</param>
      public virtual void Load(string fileName) {
         // The file is opened read-only with shared reads and a 1 MiB buffer, and the using block
         // closes it whether ReadFrom returns or throws.
         using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576)) {
            XmlTextReader reader = new XmlTextReader(stream);
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
         }
      }

      /// <summary>
      /// 将对象从指定的 TextReader 载入
      /// </summary>
      /// <param name="txtReader">包含对象数据的 TextReader 对象</param>
      public virtual void Load(TextReader txtReader) {
         // As with the Stream overload, the TextReader stays owned by the caller.
         XmlTextReader reader = new XmlTextReader(txtReader);
         reader.XmlResolver = null;
         reader.MoveToContent();
         this.ReadFrom(reader);
      }

      /// <summary>
      /// 将对象从指定的字符串内容载入
      /// </summary>
      /// <param name="xml">包含对象数据的字符串对象</param>
      public virtual void LoadXml(string xml) {
         // The string is wrapped in a StringReader, so a null string fails in that constructor
         // before any parsing.
         XmlTextReader reader = new XmlTextReader(new StringReader(xml));
         reader.XmlResolver = null;
         reader.MoveToContent();
         this.ReadFrom(reader);
      }

      #region Object Methods

      /// <summary>
      /// 返回 XmlNode 的 OutherXml 数据
      /// </summary>
      /// <returns></returns>
      public override string ToString() {

         // The result matches WriteTo output under the default "request" name, on one line and
         // without an XML declaration.
         XmlWriterSettings settings = new XmlWriterSettings();
         settings.Indent = false;
         settings.OmitXmlDeclaration = true;

         StringBuilder builder = new StringBuilder();
         XmlWriter w = XmlWriter.Create(builder, settings);
         WriteTo(w, null);
         // Close flushes the writer into the builder, and reading the builder earlier could return
         // incomplete XML.
         w.Close();

         return builder.ToString();
      }

      #endregion // Object Methods

      #endregion // Methods

      #region Event Handlers

      /// <summary>
      /// These are hooks for subclasses. The base versions do nothing, except the XmlReader
      /// overload of OnReadChildNode.
      /// </summary>
      protected virtual void OnBeforeParse(Hashtable context) { }

      protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }

      protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }

      /// <summary>
      /// An override must leave the reader past the whole child, as Skip does. ReadFrom does not
      /// Read again after this call, so a reader left on the child element would be handed back to
      /// this hook without end.
      /// </summary>
      protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }

      protected virtual void OnAfterParse(Hashtable context) { }

      protected virtual void OnAppendAttributes(XmlWriter writer) { }

      protected virtual void OnAppendChildNodes(XmlWriter writer) { }

      #endregion // Event Handlers

   }

   #endregion // RequestBase

   #region Request

   /// <summary>
   /// Request 节点对象
   /// </summary>
   [Serializable]
   public class Request : RequestBase {

      #region Constructors and Destructor

      /// <summary>
      /// Parameterless Constructor
      /// </summary>
      public Request() { }

      /// <summary>
      /// 构建 Request
      /// </summary>
      /// <param name="document">节点所属的 XmlDocument 实例</param>
      public Request(IXmlDocument document) : base(document) { }

      /// <summary>
      /// 构建 Request
      /// </summary>
      /// <param name="document">节点所属的 XmlDocument 实例</param>
      /// <param name="parent">节点的父节点</param>
      public Request(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
      #endregion // Constructors and Destructor
   }
   #endregion // Request

   #region SubscriptionBase

   /// <summary>
   /// Subscription 节点对象
   /// </summary>
   [Serializable]
   public abstract class SubscriptionBase : IXmlNode {

      #region Private vars

      private IXmlDocument _document = null;
      private IXmlNode     _parent   = null;
      /// <summary>
      /// Text of the seq-no attribute, kept as a string. It is null until read or set.
      /// </summary>
      private string       _seqNo    = null;

      #endregion // Private vars

      #region IXmlNode Members

      /// <summary>
      /// 节点所属于的 XmlDocument 实例
      /// </summary>
      public virtual IXmlDocument Document {
         get { return _document; }
         set { _document = value; }
      }

      /// <summary>
      /// 节点的父节点
      /// </summary>
      public virtual IXmlNode Parent {
          get { return _parent; }
          set { _parent = value; }
      }

      #endregion // IXmlNode Members

      #region Properties

      /// <summary>
      /// Subscription 节点的 seq-no 数据
      /// <para>节点属性</para>
      /// </summary>
      public string SeqNo {
         get { return _seqNo; }
         set { _seqNo = value; }
      }

      #endregion // Properties

      #region Constructors and Destructor

      /// <summary>
      /// Parameterless Constructor
      /// </summary>
      public SubscriptionBase() { }

      /// <summary>
      /// 构建 SubscriptionBase
      /// </summary>
      /// <param name="document">节点所属的 XmlDocument 实例</param>
      public SubscriptionBase(IXmlDocument document) { _document = document; }

      /// <summary>
      /// 构建 SubscriptionBase
      /// </summary>
      /// <param name="document">节点所属的 XmlDocument 实例</param>
      /// <param name="parent">节点的父节点</param>
      public SubscriptionBase(IXmlDocument document, IXmlNode parent) {
         _document = document;
         _parent   = parent;
      }

      #endregion // Constructors and Destructor

      #region Methods

      /// <summary>
      /// 以 XML 节点数据载入
      /// </summary>
      /// <param name="node">XML 节点数据</param>
      public virtual void FromXmlNode(XmlNode node) {

         if (node == null) throw new ArgumentNullException("node");  

         Hashtable context = new Hashtable();
         context["_NodeName"] = node.Name;

         OnBeforeParse(context);

         foreach (XmlAttribute childNode in node.Attributes) {
            switch (childNode.Name) {
            // seq-no is the only attribute stored, and all others go to OnReadAttribute.
            case "seq-no":
               _seqNo = childNode.Value;
               break;
            default:
               OnReadAttribute(childNode.Name, childNode.Value, context);
               break;
            }
         }

         // A subscription has no known child elements, so every child node, including text and
         // whitespace, is passed to OnReadChildNode.
         foreach (XmlNode childNode in node.ChildNodes) {
            switch (childNode.Name) {
            default:
               OnReadChildNode(childNode, context);
               break;
            }
         }

         OnAfterParse(context);
      }

      /// <summary>
      /// 生成 XML 节点数据
      /// </summary>
      /// <param name="doc">节点所属的 XmlDocument 实例</param>
      /// <param name="name">指定的节点名称</param>
      /// <returns></returns>
      public virtual XmlNode ToXmlNode(XmlDocument doc, string name) {

         // A null or empty name falls back to "subscription".
         if (name == null || name.Length < 1) name = "subscription";

         XmlElement node;

         // Without a document, the element becomes the root of a new one. Otherwise it is returned
         // unattached for the caller to append.
         if (doc == null) {
            doc = new XmlDocument();
            node = doc.CreateElement(name);
            doc.AppendChild(node);
         } else {
            node = doc.CreateElement(name);
         }

         // seq-no is the only attribute emitted here, and subclass hooks are not called on this
         // DOM path.
         DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(_seqNo), null);

         return node;
      }

      /// <summary>
      /// 从指定的 XmlReader 读取数据
      /// </summary>
      /// <param name="reader">已开启的 XmlReader 对象</param>
      public virtual void ReadFrom(XmlReader reader) {

         if (reader == null) throw new ArgumentNullException("reader");

         // These values are captured before the attribute loop moves off the element, for the same
         // reason as in RequestBase.ReadFrom.
         bool isEmptyElement = reader.IsEmptyElement;
         string rootNodeName = reader.Name;

         Hashtable context = new Hashtable();
         context["_NodeName"] = rootNodeName;

         OnBeforeParse(context);
         while (reader.MoveToNextAttribute()) {
            switch (reader.Name) {
            case "seq-no":
               _seqNo = reader.Value;
               break;
            default:
               OnReadAttribute(reader.Name, reader.Value, context);
               break;
            }
         }

         // For <subscription seq-no="7"/>, the method returns with the reader on the seq-no
         // attribute, and the parent's next Read moves to the following node.
         if (isEmptyElement) {
            OnAfterParse(context);
         } else {
            bool dontRead = false;
            // Every child element goes to the hook, whose default Skip already advances the
            // reader, so dontRead is set after each one.
            while (dontRead || reader.Read()) {
               dontRead = false;
               if (reader.NodeType == XmlNodeType.EndElement) { // 若已到结束节点，则退出
                  break;
               } else if (reader.NodeType != XmlNodeType.Element) { // 若非元素节点则继续
                  continue;
               }
               switch (reader.Name) {
               default:
                  OnReadChildNode(reader, context);
                  dontRead = true;
                  break;
               }
            }
            OnAfterParse(context);
         }
      }

      /// <summary>
      /// 将数据写至指定的 XmlWriter 对象中
      /// </summary>
      /// <param name="writer">已开启的 XmlWriter 对象</param>
      /// <param name="name">指定的节点名称</param>
      public virtual void WriteTo(XmlWriter writer, string name) {

         if (writer == null) throw new ArgumentNullException("writer");
         if (name == null || name.Length < 1) name = "subscription";

         writer.WriteStartElement(name);

         // seq-no is written before OnAppendAttributes so subclass attributes follow it, and all
         // attributes come before OnAppendChildNodes.
         XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo), null);

         OnAppendAttributes(writer);
         OnAppendChildNodes(writer);
         writer.WriteEndElement();
      }

      #region Object Methods

      /// <summary>
      /// 返回 XmlNode 的 OutherXml 数据
      /// </summary>
      /// <returns></returns>
      public override string ToString() {

         // The result is single-line XML under the default "subscription" name, with no
         // declaration.
         XmlWriterSettings settings = new XmlWriterSettings();
         settings.Indent = false;
         settings.OmitXmlDeclaration = true;

         StringBuilder builder = new StringBuilder();
         XmlWriter w = XmlWriter.Create(builder, settings);
         WriteTo(w, null);
         w.Close();

         return builder.ToString();
      }

      #endregion // Object Methods

      #endregion // Methods

      #region Event Handlers

      protected virtual void OnBeforeParse(Hashtable context) { }

      protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }

      protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }

      /// <summary>
      /// As in RequestBase, an override must move the reader past the child element, because
      /// ReadFrom does not Read again after this call.
      /// </summary>
      protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }

      protected virtual void OnAfterParse(Hashtable context) { }

      protected virtual void OnAppendAttributes(XmlWriter writer) { }

      protected virtual void OnAppendChildNodes(XmlWriter writer) { }

      #endregion // Event Handlers

   }

   #endregion // SubscriptionBase
}
