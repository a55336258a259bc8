/*
 * Maps a "pay-subscribe" element to an optional Version string and up to fourteen child service
 * and address objects, each read from and written to a child element with a fixed name. Parsing
 * works through a DOM node (FromXmlNode) or a streaming reader (ReadFrom). Either way, each
 * recognised child element gets a new typed object built with this object's document and with this
 * object as parent, and that object parses its own subtree. Unknown attributes and children go to
 * overridable hooks that share a per-parse Hashtable. Output through ToXmlNode or WriteTo emits
 * the version and then only the non-null children, always in declaration order. WriteTo and
 * ToString also call the output hooks.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

using Brinovik.Platform.Share.GaldeVel;
using Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
	/// <summary>
	/// PaySubscribe 的基类，该类由自动化工具生成，不可修改。
	/// </summary>
	[Serializable()]
	public abstract class PaySubscribeBase : IXmlNode {
		/// <summary>
		/// Document and parent of this node; the default constructor leaves both null, and parsing
		/// passes _document on to every child it creates.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode     _parent   = null;
		public virtual IXmlDocument Document {
			get { return _document; }
			set { _document = value; }
		}
		public virtual IXmlNode Parent {
			get { return _parent; }
			set { _parent = value; }
		}
		/// <summary>
		/// Optional: no presence check is made, so a missing attribute leaves the value unchanged
		/// rather than failing.
		/// </summary>
		private string _version = null;
		/// <summary>
		/// 版本
		/// </summary>
		public string Version {
			get { return _version; }
			set { _version = value; }
		}
		/// <summary>
		/// Each child property stays null until a matching element is parsed or a value is
		/// assigned; null children produce no element on output.
		/// </summary>
		private PayUrlAcquireService _payUrlAcquireService = null;
		/// <summary>
		/// 支付url获取
		/// </summary>
		public PayUrlAcquireService PayUrlAcquireService {
			get { return _payUrlAcquireService; }
			set { _payUrlAcquireService = value; }
		}
		private PayStatusQueryService _payStatusQueryService = null;
		/// <summary>
		/// 支付状态查询
		/// </summary>
		public PayStatusQueryService PayStatusQueryService {
			get { return _payStatusQueryService; }
			set { _payStatusQueryService = value; }
		}
		private PayHistoryQueryService _payHistoryQueryService = null;
		/// <summary>
		/// 支付历史查询
		/// </summary>
		public PayHistoryQueryService PayHistoryQueryService {
			get { return _payHistoryQueryService; }
			set { _payHistoryQueryService = value; }
		}
		private SubscribeService _subscribeService = null;
		/// <summary>
		/// 订购
		/// </summary>
		public SubscribeService SubscribeService {
			get { return _subscribeService; }
			set { _subscribeService = value; }
		}
		private SubscribeSeqNoQueryService _subscribeSeqNoQueryService = null;
		/// <summary>
		/// 订购流水号查询服务
		/// </summary>
		public SubscribeSeqNoQueryService SubscribeSeqNoQueryService {
			get { return _subscribeSeqNoQueryService; }
			set { _subscribeSeqNoQueryService = value; }
		}
		private SubscribeHistoryService _subscribeHistoryService = null;
		/// <summary>
		/// 订购历史服务
		/// </summary>
		public SubscribeHistoryService SubscribeHistoryService {
			get { return _subscribeHistoryService; }
			set { _subscribeHistoryService = value; }
		}
		private ProdDescQueryService _prodDescQueryService = null;
		/// <summary>
		/// 产品描述查询服务
		/// </summary>
		public ProdDescQueryService ProdDescQueryService {
			get { return _prodDescQueryService; }
			set { _prodDescQueryService = value; }
		}
		private IvrPayService _ivrPayService = null;
		/// <summary>
		/// IVR语音支付服务
		/// </summary>
		public IvrPayService IvrPayService {
			get { return _ivrPayService; }
			set { _ivrPayService = value; }
		}
		private SubscribeRelationQueryService _subscribeRelationQueryService = null;
		/// <summary>
		/// 订购关系查询服务
		/// </summary>
		public SubscribeRelationQueryService SubscribeRelationQueryService {
			get { return _subscribeRelationQueryService; }
			set { _subscribeRelationQueryService = value; }
		}
		private PayBlockAddress _payBlockAddress = null;
		/// <summary>
		/// 支付阻塞地址
		/// </summary>
		public PayBlockAddress PayBlockAddress {
			get { return _payBlockAddress; }
			set { _payBlockAddress = value; }
		}
		private SubscribeBlockAddress _subscribeBlockAddress = null;
		/// <summary>
		/// 订购阻塞地址
		/// </summary>
		public SubscribeBlockAddress SubscribeBlockAddress {
			get { return _subscribeBlockAddress; }
			set { _subscribeBlockAddress = value; }
		}
		private IvrPayBlockAddress _ivrPayBlockAddress = null;
		/// <summary>
		/// IVR支付阻塞地址
		/// </summary>
		public IvrPayBlockAddress IvrPayBlockAddress {
			get { return _ivrPayBlockAddress; }
			set { _ivrPayBlockAddress = value; }
		}
		private PayCardBlockAddress _payCardBlockAddress = null;
		/// <summary>
		/// 充值卡支付地址
		/// </summary>
		public PayCardBlockAddress PayCardBlockAddress {
			get { return _payCardBlockAddress; }
			set { _payCardBlockAddress = value; }
		}
		private PayCardUrlAcquireService _payCardUrlAcquireService = null;
		/// <summary>
		/// 充值卡支付地址获取
		/// </summary>
		public PayCardUrlAcquireService PayCardUrlAcquireService {
			get { return _payCardUrlAcquireService; }
			set { _payCardUrlAcquireService = value; }
		}
		
		/// <summary>
		/// 默认构造
		/// </summary>
		public PaySubscribeBase() {
			// Unlike AccountLogonServiceBase, this does not make the object its own document, so
			// children parsed afterwards receive a null document.
			return;
		}
		
		/// <summary>
		/// 指定所属文档的构造
		/// </summary>
		/// <param name="document">所属文档</param>
		public PaySubscribeBase(IXmlDocument document) {
			_document = document;
			return;
		}
		
		/// <summary>
		/// 指定所属文档和父节点的构造
		/// </summary>
		/// <param name="document">所属文档</param>
		/// <param name="parent">父节点</param>
		public PaySubscribeBase(IXmlDocument document, IXmlNode parent) {
			_document = document;
			_parent = parent;
			return;
		}
		
		/// <summary>
		/// DOM parse. Nothing is cleared first, so parsing into a used object keeps earlier
		/// children that the new node does not contain.
		/// </summary>
		public virtual void FromXmlNode(System.Xml.XmlNode node) {
			if ( null == node ) {
				throw new System.ArgumentNullException("node");
			}
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			
			// Only "version" is known; every other attribute goes to OnReadAttribute in document
			// order.
			foreach (System.Xml.XmlAttribute attribute in node.Attributes) {
				switch (attribute.Name) {
					case "version" :
						_version = attribute.Value;
						break;
					default :
						OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
				}
			}
			
			// Children are dispatched by element name. A repeated name builds a new object each
			// time, so the last one wins. Text, comments and unknown elements go to
			// OnReadChildNode.
			foreach (System.Xml.XmlNode childNode in node.ChildNodes) {
				switch (childNode.Name) {
					case "pay-url-acquire-service" :
						// The child object is linked to the shared document and to this parent
						// before it parses, so its hooks can reach both.
						_payUrlAcquireService = new PayUrlAcquireService(
									_document,
									this);
						_payUrlAcquireService.FromXmlNode(childNode);
						break;
					case "pay-status-query-service" :
						_payStatusQueryService = new PayStatusQueryService(
									_document,
									this);
						_payStatusQueryService.FromXmlNode(childNode);
						break;
					case "pay-history-query-service" :
						_payHistoryQueryService = new PayHistoryQueryService(
									_document,
									this);
						_payHistoryQueryService.FromXmlNode(childNode);
						break;
					case "subscribe-service" :
						_subscribeService = new SubscribeService(
									_document,
									this);
						_subscribeService.FromXmlNode(childNode);
						break;
					case "subscribe-seq-no-query-service" :
						_subscribeSeqNoQueryService = new SubscribeSeqNoQueryService(
									_document,
									this);
						_subscribeSeqNoQueryService.FromXmlNode(childNode);
						break;
					case "subscribe-history-service" :
						_subscribeHistoryService = new SubscribeHistoryService(
									_document,
									this);
						_subscribeHistoryService.FromXmlNode(childNode);
						break;
					case "prod-desc-query-service" :
						_prodDescQueryService = new ProdDescQueryService(
									_document,
									this);
						_prodDescQueryService.FromXmlNode(childNode);
						break;
					case "ivr-pay-service" :
						_ivrPayService = new IvrPayService(
									_document,
									this);
						_ivrPayService.FromXmlNode(childNode);
						break;
					case "subscribe-relation-query-service" :
						_subscribeRelationQueryService = new SubscribeRelationQueryService(
									_document,
									this);
						_subscribeRelationQueryService.FromXmlNode(childNode);
						break;
					case "pay-block-address" :
						_payBlockAddress = new PayBlockAddress(
									_document,
									this);
						_payBlockAddress.FromXmlNode(childNode);
						break;
					case "subscribe-block-address" :
						_subscribeBlockAddress = new SubscribeBlockAddress(
									_document,
									this);
						_subscribeBlockAddress.FromXmlNode(childNode);
						break;
					case "ivr-pay-block-address" :
						_ivrPayBlockAddress = new IvrPayBlockAddress(
									_document,
									this);
						_ivrPayBlockAddress.FromXmlNode(childNode);
						break;
					case "pay-card-block-address" :
						_payCardBlockAddress = new PayCardBlockAddress(
									_document,
									this);
						_payCardBlockAddress.FromXmlNode(childNode);
						break;
					case "pay-card-url-acquire-service" :
						_payCardUrlAcquireService = new PayCardUrlAcquireService(
									_document,
									this);
						_payCardUrlAcquireService.FromXmlNode(childNode);
						break;
					default :
						OnReadChildNode(childNode, context);
						break;
				}
			}
			
			OnAfterParse(context);
			return;
		}
		
		/// <summary>
		/// A null doc yields a new document with this element as its root; otherwise the element is
		/// returned unattached for the caller to append. Output hooks are not called on this path.
		/// </summary>
		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name) {
			if ( null == name || name.Length < 1 ) {
				name = "pay-subscribe";
			}
			System.Xml.XmlElement node;
			if ( null == doc ) {
				doc = new System.Xml.XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else {
				node = doc.CreateElement(name);
			}
			// The version attribute is written from _version, including when it is null, and what
			// is emitted in that case is decided by DomHelper.AddAttribute with the trailing null
			// argument.
			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version), null);
			// Output order is fixed by this sequence, not by input order: a source listing
			// pay-card-url-acquire-service before pay-url-acquire-service comes back with
			// pay-url-acquire-service first.
			if ( null != _payUrlAcquireService ) {
				node.AppendChild(_payUrlAcquireService.ToXmlNode(doc, "pay-url-acquire-service"));
			}
			if ( null != _payStatusQueryService ) {
				node.AppendChild(_payStatusQueryService.ToXmlNode(doc, "pay-status-query-service"));
			}
			if ( null != _payHistoryQueryService ) {
				node.AppendChild(_payHistoryQueryService.ToXmlNode(doc, "pay-history-query-service"));
			}
			if ( null != _subscribeService ) {
				node.AppendChild(_subscribeService.ToXmlNode(doc, "subscribe-service"));
			}
			if ( null != _subscribeSeqNoQueryService ) {
				node.AppendChild(_subscribeSeqNoQueryService.ToXmlNode(doc, "subscribe-seq-no-query-service"));
			}
			if ( null != _subscribeHistoryService ) {
				node.AppendChild(_subscribeHistoryService.ToXmlNode(doc, "subscribe-history-service"));
			}
			if ( null != _prodDescQueryService ) {
				node.AppendChild(_prodDescQueryService.ToXmlNode(doc, "prod-desc-query-service"));
			}
			if ( null != _ivrPayService ) {
				node.AppendChild(_ivrPayService.ToXmlNode(doc, "ivr-pay-service"));
			}
			if ( null != _subscribeRelationQueryService ) {
				node.AppendChild(_subscribeRelationQueryService.ToXmlNode(doc, "subscribe-relation-query-service"));
			}
			if ( null != _payBlockAddress ) {
				node.AppendChild(_payBlockAddress.ToXmlNode(doc, "pay-block-address"));
			}
			if ( null != _subscribeBlockAddress ) {
				node.AppendChild(_subscribeBlockAddress.ToXmlNode(doc, "subscribe-block-address"));
			}
			if ( null != _ivrPayBlockAddress ) {
				node.AppendChild(_ivrPayBlockAddress.ToXmlNode(doc, "ivr-pay-block-address"));
			}
			if ( null != _payCardBlockAddress ) {
				node.AppendChild(_payCardBlockAddress.ToXmlNode(doc, "pay-card-block-address"));
			}
			if ( null != _payCardUrlAcquireService ) {
				node.AppendChild(_payCardUrlAcquireService.ToXmlNode(doc, "pay-card-url-acquire-service"));
			}
			return node;
		}
		/// <summary>
		/// The reader must sit on this element's start tag. The name and empty flag are captured
		/// before the attribute walk moves the reader.
		/// </summary>
		public virtual void ReadFrom(System.Xml.XmlReader reader) {
			if ( null == reader ) {
				throw new System.ArgumentNullException("reader");
			}
			
			bool isEmpty = reader.IsEmptyElement;
			string localName = reader.Name;
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = localName;
			OnBeforeParse(context);
			
			// After this loop the reader sits on the last attribute, or stays on the element if
			// there were none.
			while ( reader.MoveToNextAttribute() ) {
				switch ( reader.Name ) {
					case "version" :
						_version = reader.Value;
						break;
					default :
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			
			// An empty element has no children and no end tag, so the read loop is skipped
			// entirely.
			if ( isEmpty ) {
				OnAfterParse(context);
			}
			else {
				// leaving is set only after OnReadChildNode, whose default Skip already positions
				// the reader on the next node. A known child's ReadFrom instead stops on that
				// child's end tag, or on its start tag or last attribute when empty, so Read must
				// run to move past it. For <pay-subscribe><ivr-pay-service
				// .../><q/></pay-subscribe>, Read moves from the ivr-pay-service element onto q,
				// and after q is skipped, leaving makes the loop examine the parent's end tag
				// without reading past it.
				bool leaving = false;
				while ( leaving || reader.Read() ) {
					leaving = false;
					// This element's own end tag ends the loop; children's end tags never reach
					// here because each child's ReadFrom stops on its own.
					if ( XmlNodeType.EndElement == reader.NodeType ) {
						break;
					}
					if ( XmlNodeType.Element != reader.NodeType ) {
						continue;
					}
					
					switch ( reader.Name ) {
						// The child parses from the current start tag; its ReadFrom throws if its
						// own required data is absent, and the exception passes through this
						// method unhandled.
						case "pay-url-acquire-service" :
							_payUrlAcquireService = new PayUrlAcquireService(
									_document,
									this);
							_payUrlAcquireService.ReadFrom(reader);
							break;
						case "pay-status-query-service" :
							_payStatusQueryService = new PayStatusQueryService(
									_document,
									this);
							_payStatusQueryService.ReadFrom(reader);
							break;
						case "pay-history-query-service" :
							_payHistoryQueryService = new PayHistoryQueryService(
									_document,
									this);
							_payHistoryQueryService.ReadFrom(reader);
							break;
						case "subscribe-service" :
							_subscribeService = new SubscribeService(
									_document,
									this);
							_subscribeService.ReadFrom(reader);
							break;
						case "subscribe-seq-no-query-service" :
							_subscribeSeqNoQueryService = new SubscribeSeqNoQueryService(
									_document,
									this);
							_subscribeSeqNoQueryService.ReadFrom(reader);
							break;
						case "subscribe-history-service" :
							_subscribeHistoryService = new SubscribeHistoryService(
									_document,
									this);
							_subscribeHistoryService.ReadFrom(reader);
							break;
						case "prod-desc-query-service" :
							_prodDescQueryService = new ProdDescQueryService(
									_document,
									this);
							_prodDescQueryService.ReadFrom(reader);
							break;
						case "ivr-pay-service" :
							_ivrPayService = new IvrPayService(
									_document,
									this);
							_ivrPayService.ReadFrom(reader);
							break;
						case "subscribe-relation-query-service" :
							_subscribeRelationQueryService = new SubscribeRelationQueryService(
									_document,
									this);
							_subscribeRelationQueryService.ReadFrom(reader);
							break;
						case "pay-block-address" :
							_payBlockAddress = new PayBlockAddress(
									_document,
									this);
							_payBlockAddress.ReadFrom(reader);
							break;
						case "subscribe-block-address" :
							_subscribeBlockAddress = new SubscribeBlockAddress(
									_document,
									this);
							_subscribeBlockAddress.ReadFrom(reader);
							break;
						case "ivr-pay-block-address" :
							_ivrPayBlockAddress = new IvrPayBlockAddress(
									_document,
									this);
							_ivrPayBlockAddress.ReadFrom(reader);
							break;
						case "pay-card-block-address" :
							_payCardBlockAddress = new PayCardBlockAddress(
									_document,
									this);
							_payCardBlockAddress.ReadFrom(reader);
							break;
						case "pay-card-url-acquire-service" :
							_payCardUrlAcquireService = new PayCardUrlAcquireService(
									_document,
									this);
							_payCardUrlAcquireService.ReadFrom(reader);
							break;
						// A subclass overriding this hook must leave the reader on the node after
						// the child, as Skip does, because the loop does not call Read again.
						default :
							OnReadChildNode(reader, context);
							leaving = true;
							break;
					}
				}
				OnAfterParse(context);
			}
			return;
		}
		/// <summary>
		/// Writes start tag, version, hook attributes, known children in fixed order, hook
		/// children, then the end tag; this order keeps all attributes ahead of any content.
		/// </summary>
		public virtual void WriteTo(System.Xml.XmlWriter writer, string name) {
			if ( null == writer ) {
				throw new System.ArgumentNullException("writer");
			}
			if ( null == name || name.Length < 1 ) {
				name = "pay-subscribe";
			}
			writer.WriteStartElement(name);
			
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);
			
			// Must come before the first child is written, since XmlWriter cannot add attributes
			// once content has begun.
			OnAppendAttributes(writer);
			if ( null != _payUrlAcquireService ) {
				_payUrlAcquireService.WriteTo(writer, "pay-url-acquire-service");
			}
			if ( null != _payStatusQueryService ) {
				_payStatusQueryService.WriteTo(writer, "pay-status-query-service");
			}
			if ( null != _payHistoryQueryService ) {
				_payHistoryQueryService.WriteTo(writer, "pay-history-query-service");
			}
			if ( null != _subscribeService ) {
				_subscribeService.WriteTo(writer, "subscribe-service");
			}
			if ( null != _subscribeSeqNoQueryService ) {
				_subscribeSeqNoQueryService.WriteTo(writer, "subscribe-seq-no-query-service");
			}
			if ( null != _subscribeHistoryService ) {
				_subscribeHistoryService.WriteTo(writer, "subscribe-history-service");
			}
			if ( null != _prodDescQueryService ) {
				_prodDescQueryService.WriteTo(writer, "prod-desc-query-service");
			}
			if ( null != _ivrPayService ) {
				_ivrPayService.WriteTo(writer, "ivr-pay-service");
			}
			if ( null != _subscribeRelationQueryService ) {
				_subscribeRelationQueryService.WriteTo(writer, "subscribe-relation-query-service");
			}
			if ( null != _payBlockAddress ) {
				_payBlockAddress.WriteTo(writer, "pay-block-address");
			}
			if ( null != _subscribeBlockAddress ) {
				_subscribeBlockAddress.WriteTo(writer, "subscribe-block-address");
			}
			if ( null != _ivrPayBlockAddress ) {
				_ivrPayBlockAddress.WriteTo(writer, "ivr-pay-block-address");
			}
			if ( null != _payCardBlockAddress ) {
				_payCardBlockAddress.WriteTo(writer, "pay-card-block-address");
			}
			if ( null != _payCardUrlAcquireService ) {
				_payCardUrlAcquireService.WriteTo(writer, "pay-card-url-acquire-service");
			}
			// Subclass children always come after every known child, whatever order they had on
			// input.
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
			return;
		}
		/// <summary>
		/// Produces one unindented line of XML with no declaration, under the default element name
		/// "pay-subscribe".
		/// </summary>
		public override string ToString() {
			System.Xml.XmlWriterSettings setting = new System.Xml.XmlWriterSettings();
			setting.Indent = false;
			setting.OmitXmlDeclaration = true;
			
			StringBuilder builder = new StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(builder, setting);
			
			WriteTo(writer, null);
			// Close flushes buffered output into the builder, so the builder must not be read
			// before this call.
			writer.Close();
			
			return builder.ToString();
		}
		
		#region 扩展点
		
		/// <summary>
		/// 解析之前调用。
		/// 可以在子类中重写该方法。
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context) {
			return;
		}
		
		/// <summary>
		/// 解析到未知属性之时调用。
		/// 可以在子类中重写该方法。
		/// </summary>
		protected virtual void OnReadAttribute(
				string name,
				string value,
				Hashtable context) {
			return;
		}
		
		/// <summary>
		/// 解析到未知子节点之时调用。
		/// 可以在子类中重写该方法。
		/// </summary>
		protected virtual void OnReadChildNode(
				System.Xml.XmlNode node,
				Hashtable context) {
			return;
		}
		
		/// <summary>
		/// 解析到未知子节点之时调用。
		/// 可以在子类中重写该方法。
		/// </summary>
		protected virtual void OnReadChildNode(
				System.Xml.XmlReader reader,
				Hashtable context) {
			// Skip consumes the unknown element with its whole subtree and leaves the reader on
			// the following sibling or the parent's end tag.
			reader.Skip();
		}

		/// <summary>
		/// 解析之后调用。
		/// 可以在子类中重写该方法。
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context) {
			return;
		}
		
		/// <summary>
		/// 输出属性之时调用。
		/// 可以在子类中重写该方法。
		/// </summary>
		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer) {
		}
		
		/// <summary>
		/// 输出节点之时调用。
		/// 可以在子类中重写该方法。
		/// </summary>
		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer) {
		}
		
		#endregion
	}
}
