/*
 * Converts a list element between XML and objects: each "payment" child becomes a Payment, built
 * with this object's document and this object as parent, and is kept in one collection. Parsing
 * works from a DOM node or from a forward-only XmlReader. Both paths build a fresh context table,
 * call OnBeforeParse, pass every attribute and each other child to overridable hooks, and end with
 * OnAfterParse. Writing goes to a DOM element, an XmlWriter or a string, and the element name
 * defaults to "payments".
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Response
{
	[Serializable]
	public abstract class PaymentsBase : IXmlNode
	{
		#region Constructors

		public PaymentsBase()
		{
		}

		public PaymentsBase(IXmlDocument document)	{
			_document = document;
		}

		public PaymentsBase(IXmlDocument document, IXmlNode parent)	{
			_document = document;
			_parent = parent;
		}

		#endregion
		#region IXmlNode properties
		public virtual IXmlDocument Document { get { return _document; } set { _document = value; } }
		private IXmlDocument _document = null;
		
		public virtual IXmlNode Parent { get { return _parent; } set { _parent = value; } }
		private IXmlNode _parent = null;
		#endregion
		#region Xml properties
		
		public PaymentCollection Payments	{
			get { return _payments; }
		}
		/// <summary>
		/// The collection is created with the object and has no setter. Parsing only adds to it, so
		/// a second parse into the same object keeps the payments from the first.
		/// </summary>
		private PaymentCollection _payments = new PaymentCollection();
		#endregion
		#region Xml methods
		public virtual void FromXmlNode(XmlNode node)	{
			if (node == null) throw new ArgumentNullException("node");
			
			Hashtable context = new Hashtable();
			// The context lasts for one parse and carries the element name under "_NodeName".
			// Overrides can read that name and can share their own entries between hook calls of
			// the same parse.
			context["_NodeName"] = node.Name;
			
			OnBeforeParse(context);
			
			XmlAttributeCollection attributes = node.Attributes;
			foreach (XmlAttribute attribute in attributes)	{
				string an = attribute.Name;
				switch (an)	{
					default:	{
						OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
					}
				}
			}
			
			// ChildNodes also holds text, whitespace and comment nodes. Their names, such as
			// "#text", never equal "payment", so they reach OnReadChildNode, which ignores them
			// unless it is overridden.
			XmlNodeList childNodes = node.ChildNodes;
			int len = childNodes.Count;
			for (int i = 0; i < len; i++)	{
				XmlNode childNode = childNodes[i];
				string cn = childNode.Name;
				switch(cn)	{
					case "payment":	{
						Payment payment = new Payment(_document, this);
						payment.FromXmlNode(childNode);
						_payments.Add(payment);
						break;
					}
					default:	{
						OnReadChildNode(childNode, context);
						break;
					}
				}
			}
			
			// 解析结束
			OnAfterParse(context);
		}
		
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)	{
			if (name == null || name.Length < 1) name = "payments";
			
			XmlElement node;
			// With no document, a new one is created and the element becomes its root. With a
			// document, the element is created in it but not attached, and the caller must append
			// it.
			if (doc == null)	{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else	{
				node = doc.CreateElement(name);
			}
			
			// The DOM path does not call OnAppendAttributes or OnAppendChildNodes, so content
			// added by those hooks shows up only in WriteTo output.
			foreach (Payment item in _payments)	{
				node.AppendChild(item.ToXmlNode(doc, "payment"));
			}
			return node;
		}
		public virtual void ReadFrom(XmlReader reader)	{
			if (reader == null) throw new ArgumentNullException("reader");
			
			// 记录结束点
			bool isEmptyElement = reader.IsEmptyElement;
			// On entry the reader must sit on this element's start tag. Both values are captured
			// before MoveToNextAttribute moves the reader onto the attributes.
			string nodeEndName = reader.Name;
			
			// 上下文
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeEndName;
			
			OnBeforeParse(context);
			
			// Attributes
			while (reader.MoveToNextAttribute())
			{
				string rn = reader.Name;
				switch (rn)	{
					default:	{
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
					}
				}
			}
			// 如果正文为空
			if (isEmptyElement)	{
				// 解析结束
				OnAfterParse(context);
			}
			else	{
				bool isWatch = false;
				// After a skip the reader already rests on the node that follows, so isWatch makes
				// the loop examine that node instead of calling Read and passing over it. If the
				// skipped child was the last one, that node is this element's end tag and the loop
				// stops there.
				while (isWatch || reader.Read())	{
					isWatch = false;
					
					if (reader.NodeType == XmlNodeType.EndElement)	{
						// 找到结束节点
						break;
					}
					else if (reader.NodeType != XmlNodeType.Element)	{
						continue;
					}
					
					string rn = reader.Name;
					switch(rn)	{
						case "payment":	{
							Payment payment = new Payment(_document, this);
							payment.ReadFrom(reader);
							_payments.Add(payment);
							break;
						}
						default:	{
							OnReadChildNode(reader, context);
							isWatch = true;
							break;
						}
					}
				}
				
				// 解析结束
				OnAfterParse(context);
			}
		}
		
		public virtual void WriteTo(XmlWriter writer, string name)	{
			if (writer == null) throw new ArgumentNullException("writer");
			
			if (name == null || name.Length < 1) name = "payments";
			
			// Hook attributes are written before the payment elements because an XmlWriter accepts
			// attributes only while the start tag is still open.
			writer.WriteStartElement(name);
			
			OnAppendAttributes(writer);
			
			foreach (Payment item in _payments)	{
				item.WriteTo(writer, "payment");
			}
			
			OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}
		#endregion
		#region Object Methods
		/// <summary>
		/// 输出一个 XML 字符串（不含 XML 头部）
		/// </summary>
		public override string ToString()	{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			
			this.WriteTo(writer, null);
			
			// Close flushes pending output into the StringBuilder, so the text is read only after
			// it.
			writer.Close();
			return sb.ToString();
		}
		#endregion
		#region Parse Callback Methods
		/// <summary>
		/// 解析前，重写实现回调
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context)	{
			// Do nothing here.
		}
		
		/// <summary>
		/// 如果解析到 XML 节点属性，则回调
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)	{
			// Do nothing here.
		}
		
		/// <summary>
		/// 当解析一个 XML 节点（XmlNode）的时候，重写实现回调
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)	{
			// Do nothing here.
		}
		
		/// <summary>
		/// 当解析一个 XML 节点（XmlReader）的时候，重写实现回调
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)	{
			reader.Skip();
		}
		
		/// <summary>
		/// 解析完成，重写实现回调
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)	{
			// Do nothing here.
		}
		#endregion
		#region Serialize Callback Methods
		/// <summary>
		/// 重写实现以追加 XML 属性
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)	{
			// Do nothing here.
		}
		
		/// <summary>
		/// 重写实现以追加 XML 子节点
		/// </summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer)	{
			// Do nothing here.
		}
		#endregion
	}
}
