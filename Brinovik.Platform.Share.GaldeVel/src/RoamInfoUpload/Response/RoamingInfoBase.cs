/*
 * Maps a roaming-info element with type and version attributes to an object and back. FromXmlNode
 * reads a DOM node and ReadFrom reads a forward-only XmlReader. Both store the two known
 * attributes and pass other attributes and every child to protected hooks. They share a per-parse
 * Hashtable whose "_NodeName" entry holds the element name. ToXmlNode builds a DOM element, and
 * WriteTo streams to an XmlWriter, which ToString uses for single-line output. Document and parent
 * are set only through the constructors or property setters.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response {

   #region RoamingInfoBase

   /// <summary>
   /// RoamingInfo 节点对象
   /// </summary>
   [Serializable]
   public abstract class RoamingInfoBase : IXmlNode {

      #region Private vars

      private IXmlDocument _document = null;
      private IXmlNode     _parent   = null;
      /// <summary>
      /// Raw text of the type attribute, stored without parsing. It is null until read or set.
      /// </summary>
      private string       _type     = null;
      /// <summary>
      /// Raw text of the version attribute, stored without parsing. It is null until read or set.
      /// </summary>
      private string       _version  = null;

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
      /// RoamingInfo 节点的 type 数据
      /// <para>节点属性</para>
      /// </summary>
      public string Type {
         get { return _type; }
         set { _type = value; }
      }

      /// <summary>
      /// RoamingInfo 节点的 version 数据
      /// <para>节点属性</para>
      /// </summary>
      public string Version {
         get { return _version; }
         set { _version = value; }
      }

      #endregion // Properties

      #region Constructors and Destructor

      /// <summary>
      /// Parameterless Constructor
      /// </summary>
      public RoamingInfoBase() { }

      /// <summary>
      /// 构建 RoamingInfoBase
      /// </summary>
      /// <param name="document">节点所属的 XmlDocument 实例</param>
      public RoamingInfoBase(IXmlDocument document) { _document = document; }

      /// <summary>
      /// 构建 RoamingInfoBase
      /// </summary>
      /// <param name="document">节点所属的 XmlDocument 实例</param>
      /// <param name="parent">节点的父节点</param>
      public RoamingInfoBase(IXmlDocument document, IXmlNode parent) {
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

         // type and version are stored as read, and every other attribute goes to OnReadAttribute.
         // An attribute missing from the element leaves the field's earlier value in place.
         foreach (XmlAttribute childNode in node.Attributes) {
            switch (childNode.Name) {
            case "type":
               _type = childNode.Value;
               break;
            case "version":
               _version = childNode.Value;
               break;
            default:
               OnReadAttribute(childNode.Name, childNode.Value, context);
               break;
            }
         }

         // roaming-info has no known children, so every child node goes to OnReadChildNode, which
         // ignores it by default. This includes text and whitespace.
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

         // A null or empty name falls back to "roaming-info".
         if (name == null || name.Length < 1) name = "roaming-info";

         XmlElement node;

         // Without a document, a new one is created with this element as its root. Otherwise the
         // element is returned unattached for the caller to append.
         if (doc == null) {
            doc = new XmlDocument();
            node = doc.CreateElement(name);
            doc.AppendChild(node);
         } else {
            node = doc.CreateElement(name);
         }

         // Only type and version are added on this DOM path, since the subclass hooks are called
         // by WriteTo alone.
         DomHelper.AddAttribute(node, "type",    TypeConvert.ToString(_type),    null);
         DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version), null);

         return node;
      }

      /// <summary>
      /// 从指定的 XmlReader 读取数据
      /// </summary>
      /// <param name="reader">已开启的 XmlReader 对象</param>
      public virtual void ReadFrom(XmlReader reader) {

         if (reader == null) throw new ArgumentNullException("reader");

         // These values are read while the reader is still on the element. The attribute loop
         // moves it onto attribute nodes, where IsEmptyElement is false.
         bool isEmptyElement = reader.IsEmptyElement;
         string rootNodeName = reader.Name;

         Hashtable context = new Hashtable();
         context["_NodeName"] = rootNodeName;

         OnBeforeParse(context);
         while (reader.MoveToNextAttribute()) {
            switch (reader.Name) {
            case "type":
               _type = reader.Value;
               break;
            case "version":
               _version = reader.Value;
               break;
            default:
               OnReadAttribute(reader.Name, reader.Value, context);
               break;
            }
         }

         // An empty element has no end tag, so the reader is left on its last attribute and the
         // caller's next Read moves on.
         if (isEmptyElement) {
            OnAfterParse(context);
         } else {
            bool dontRead = false;
            // The default child hook calls Skip, which already advances past the child, so
            // dontRead suppresses the next Read. Example with
            // <roaming-info><a/><b/></roaming-info>: Skip on a lands on b, which is handled
            // without another Read. Skip on b then lands on the end tag, which ends the loop.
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
            // The reader now sits on this element's end tag for the caller to Read past.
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
         if (name == null || name.Length < 1) name = "roaming-info";

         writer.WriteStartElement(name);

         // type and version come before subclass attributes, and all attributes come before any
         // child content, as XmlWriter requires.
         XmlWriterHelper.AddAttribute(writer, "type",    TypeConvert.ToString(_type),    null);
         XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);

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

         XmlWriterSettings settings = new XmlWriterSettings();
         settings.Indent = false;
         settings.OmitXmlDeclaration = true;

         StringBuilder builder = new StringBuilder();
         XmlWriter w = XmlWriter.Create(builder, settings);
         WriteTo(w, null);
         // Close flushes the writer so the builder holds the complete element.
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
      /// An override must advance past the child as Skip does. ReadFrom does not Read again after
      /// this call and would otherwise see the same child forever.
      /// </summary>
      protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }

      protected virtual void OnAfterParse(Hashtable context) { }

      protected virtual void OnAppendAttributes(XmlWriter writer) { }

      protected virtual void OnAppendChildNodes(XmlWriter writer) { }

      #endregion // Event Handlers

   }

   #endregion // RoamingInfoBase
}
