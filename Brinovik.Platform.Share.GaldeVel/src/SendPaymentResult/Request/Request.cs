/*
 * Maps a request element with an optional payment child to objects and back. Parsing enters
 * through FromXmlNode for a DOM node or ReadFrom for an XmlReader. The Load and LoadXml overloads
 * open a reader, turn off external resolution, move to the root element and call ReadFrom. Each
 * parse shares a Hashtable context, holding the element name under "_NodeName", across the
 * protected hooks that receive unknown attributes and children. Output goes to a DOM element via
 * ToXmlNode, to a new XmlDocument via ToXmlDocument, or to an XmlWriter via WriteTo, which
 * ToString wraps. A request built without a document uses itself as the document and passes it to
 * the payment it creates.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Request {

   #region RequestBase

   /// <summary>
   /// Request 节点对象
   /// </summary>
   [Serializable]
   public abstract class RequestBase : IXmlDocument, IXmlNode {

      #region Private vars

      /// <summary>
      /// Owning document. The parameterless constructor points it at the request itself, and
      /// parsing hands it to each Payment created.
      /// </summary>
      private IXmlDocument _document = null;

      /// <summary>
      /// Parent node. It is set only by the two-argument constructor or the setter.
      /// </summary>
      private IXmlNode     _parent  = null;

      /// <summary>
      /// Payment child, and null means no payment element is written. Parsing assigns it only when
      /// a payment element appears, so an absent element leaves the previous value.
      /// </summary>
      private Payment      _payment;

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
      /// Payment 子节点
      /// <para>Request 节点的子节点</para>
      /// </summary>
      public Payment Payment {
         get { return _payment; }
         set { _payment = value; }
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

         // A null node is rejected before the context is built or any hook runs.
         if (node == null) throw new ArgumentNullException("node");  

         Hashtable context = new Hashtable();
         context["_NodeName"] = node.Name;

         OnBeforeParse(context);

         // The request stores no attributes of its own, so all of them reach OnReadAttribute.
         foreach (XmlAttribute childNode in node.Attributes) {
            switch (childNode.Name) {
            default:
               OnReadAttribute(childNode.Name, childNode.Value, context);
               break;
            }
         }

         // If several payment elements appear, each replaces the previous object, so the last one
         // wins. Every other child node, including text and whitespace, goes to OnReadChildNode.
         foreach (XmlNode childNode in node.ChildNodes) {
            switch (childNode.Name) {
            case "payment":
               // The payment gets this request's document and this request as parent before
               // parsing its node.
               _payment = new Payment(_document, this);
               _payment.FromXmlNode(childNode);
               break;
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

         // A null or empty name falls back to "request".
         if (name == null || name.Length < 1) name = "request";

         XmlElement node;

         // A missing document gets a new one with this element as root. With a supplied document
         // the element is only created, and the caller attaches it, as ToXmlDocument does.
         if (doc == null) {
            doc = new XmlDocument();
            node = doc.CreateElement(name);
            doc.AppendChild(node);
         } else {
            node = doc.CreateElement(name);
         }

         // Only the payment is added here, because OnAppendAttributes and OnAppendChildNodes are
         // used by WriteTo alone.
         if (_payment != null) node.AppendChild(_payment.ToXmlNode(doc, "payment"));

         return node;
      }

      /// <summary>
      /// 生成 XML 文件
      /// </summary>
      public virtual XmlDocument ToXmlDocument() {
         XmlDocument doc = new XmlDocument();
         // ToXmlNode only creates the element for a supplied document, so appending it here makes
         // it the document element.
         doc.AppendChild(this.ToXmlNode(doc, null));
         return doc;
      }

      /// <summary>
      /// 从指定的 XmlReader 读取数据
      /// </summary>
      /// <param name="reader">已开启的 XmlReader 对象</param>
      public virtual void ReadFrom(XmlReader reader) {

         if (reader == null) throw new ArgumentNullException("reader");

         // These values are captured before MoveToNextAttribute, which moves onto attribute nodes
         // where IsEmptyElement is false and Name is the attribute's.
         bool isEmptyElement = reader.IsEmptyElement;
         string rootNodeName = reader.Name;

         Hashtable context = new Hashtable();
         context["_NodeName"] = rootNodeName;

         OnBeforeParse(context);
         while (reader.MoveToNextAttribute()) {
            switch (reader.Name) {
            default:
               OnReadAttribute(reader.Name, reader.Value, context);
               break;
            }
         }

         // An empty <request/> has no content or end tag, so only OnAfterParse remains.
         if (isEmptyElement) {
            OnAfterParse(context);
         } else {
            bool dontRead = false;
            // dontRead avoids a second advance after the default child hook, whose Skip already
            // lands on the next node. After the payment branch the flag stays false, so Read moves
            // on from wherever the payment's ReadFrom left the reader.
            while (dontRead || reader.Read()) {
               dontRead = false;
               // Children are fully consumed before this point, so the end tag met here is the
               // request's own.
               if (reader.NodeType == XmlNodeType.EndElement) { // 若已到结束节点，则退出
                  break;
               } else if (reader.NodeType != XmlNodeType.Element) { // 若非元素节点则继续
                  continue;
               }
               switch (reader.Name) {
               case "payment":
                  _payment = new Payment(_document, this);
                  _payment.ReadFrom(reader);
                  break;
               default:
                  OnReadChildNode(reader, context);
                  dontRead = true;
                  break;
               }
            }
            // OnAfterParse runs once per element in either branch, after all children.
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
         // Hook attributes must come right after the start tag and before the payment element, as
         // XmlWriter requires.
         OnAppendAttributes(writer);

         if (_payment != null) _payment.WriteTo(writer, "payment");

         // Child nodes written by a subclass follow the payment element.
         OnAppendChildNodes(writer);
         writer.WriteEndElement();
      }

      /// <summary>
      /// 将对象从指定的 Stream 载入
      /// </summary>
      /// <param name="stream">包含对象数据的 Stream 对象</param>
      public virtual void Load(Stream stream) {
         // The reader and the stream stay open, and the caller owns the stream.
         XmlTextReader reader = new XmlTextReader(stream);
         // With no XmlResolver, external DTDs and entities are not fetched.
         reader.XmlResolver = null;
         // MoveToContent skips the declaration, comments and whitespace so ReadFrom starts on the
         // root element.
         reader.MoveToContent();
         this.ReadFrom(reader);
      }

      /// <summary>
      /// 将对象从指定的 文件名 载入
      /// </summary>
      /// <param name="fileName">包含对象数据的 文件名 对象</param>
      public virtual void Load(string fileName) {
         // The FileStream is opened read-only with shared reads and a 1 MiB buffer and passed
         // straight to the reader. The reader is closed in the finally block even when parsing
         // throws.
         XmlTextReader reader = new XmlTextReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576));
         try {
            reader.XmlResolver = null;
            reader.MoveToContent();
            this.ReadFrom(reader);
         } finally {
            reader.Close();
         }
      }

      /// <summary>
      /// 将对象从指定的 TextReader 载入
      /// </summary>
      /// <param name="txtReader">包含对象数据的 TextReader 对象</param>
      public virtual void Load(TextReader txtReader) {
         // The TextReader stays owned by the caller and is not closed here.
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
         // The string is wrapped in a StringReader, so a null string throws from that constructor.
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
         // without a declaration.
         XmlWriterSettings settings = new XmlWriterSettings();
         settings.Indent = false;
         settings.OmitXmlDeclaration = true;

         StringBuilder builder = new StringBuilder();
         XmlWriter w = XmlWriter.Create(builder, settings);
         WriteTo(w, null);
         // Close flushes the writer so the builder holds the full element.
         w.Close();

         return builder.ToString();
      }

      #endregion // Object Methods

      #endregion // Methods

      #region Event Handlers

      /// <summary>
      /// These are hooks for subclasses, and their base versions do nothing except the XmlReader
      /// overload of OnReadChildNode.
      /// </summary>
      protected virtual void OnBeforeParse(Hashtable context) { }

      protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }

      protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }

      /// <summary>
      /// An override must move the reader past the whole child as Skip does. ReadFrom sets dontRead
      /// after this call and would otherwise hand the same child back without end.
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
}
