/*
 * Maps one payment element to four string properties taken from its "seq-no", "amount", "state"
 * and "time" attributes, and writes them back. Values keep the raw attribute text with no
 * conversion. An attribute missing from the input leaves its property as it was, which is null on
 * a new object. Both parse paths send any other attribute and every child to overridable hooks
 * inside an OnBeforeParse/OnAfterParse frame. Writing uses DomHelper or XmlWriterHelper for the
 * four attributes and names the element "payment" unless given another name.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Response
{
	[Serializable]
	public abstract class PaymentBase : IXmlNode
	{
		#region Constructors

		public PaymentBase()
		{
		}

		public PaymentBase(IXmlDocument document)	{
			_document = document;
		}

		public PaymentBase(IXmlDocument document, IXmlNode parent)	{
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
		
		/// <summary>
		/// Values are stored as text exactly as read: an amount of "12.50" stays the string
		/// "12.50", and nothing checks its format.
		/// </summary>
		public string SeqNo { get { return _seqNo; } set { _seqNo = value; } }
		private string _seqNo = null;

		
		public string Amount { get { return _amount; } set { _amount = value; } }
		private string _amount = null;

		
		public string State { get { return _state; } set { _state = value; } }
		private string _state = null;

		
		public string Time { get { return _time; } set { _time = value; } }
		private string _time = null;
		#endregion
		#region Xml methods
		public virtual void FromXmlNode(XmlNode node)	{
			if (node == null) throw new ArgumentNullException("node");
			
			Hashtable context = new Hashtable();
			// The context carries the element name under "_NodeName" for the hooks and is dropped
			// when parsing returns.
			context["_NodeName"] = node.Name;
			
			OnBeforeParse(context);
			
			XmlAttributeCollection attributes = node.Attributes;
			foreach (XmlAttribute attribute in attributes)	{
				string an = attribute.Name;
				switch (an)	{
					// Names are matched exactly and case-sensitively, so "Amount" or "seq_no" goes
					// to OnReadAttribute instead of setting a property.
					case "seq-no":	{
						_seqNo = attribute.Value != null ? attribute.Value : attribute.Value;
						break;
					}
					case "amount":	{
						_amount = attribute.Value != null ? attribute.Value : attribute.Value;
						break;
					}
					case "state":	{
						_state = attribute.Value != null ? attribute.Value : attribute.Value;
						break;
					}
					case "time":	{
						_time = attribute.Value != null ? attribute.Value : attribute.Value;
						break;
					}
					default:	{
						OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
					}
				}
			}
			
			// No child element is recognized here, so every child node, text included, is handed
			// to OnReadChildNode.
			XmlNodeList childNodes = node.ChildNodes;
			int len = childNodes.Count;
			for (int i = 0; i < len; i++)	{
				XmlNode childNode = childNodes[i];
				string cn = childNode.Name;
				switch(cn)	{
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
			if (name == null || name.Length < 1) name = "payment";
			
			XmlElement node;
			// A null document gives a new document with this element as its root. Otherwise the
			// element is created in the given document and left for the caller to attach.
			if (doc == null)	{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else	{
				node = doc.CreateElement(name);
			}
			
			// The four attributes are added in the fixed order seq-no, amount, state, time. The
			// serialize hooks are not called on this path.
			DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(_seqNo), null);
			DomHelper.AddAttribute(node, "amount", TypeConvert.ToString(_amount), null);
			DomHelper.AddAttribute(node, "state", TypeConvert.ToString(_state), null);
			DomHelper.AddAttribute(node, "time", TypeConvert.ToString(_time), null);
			
			return node;
		}
		public virtual void ReadFrom(XmlReader reader)	{
			if (reader == null) throw new ArgumentNullException("reader");
			
			// 记录结束点
			bool isEmptyElement = reader.IsEmptyElement;
			// These values are captured while the reader is still on the start tag, before the
			// attribute loop moves it.
			string nodeEndName = reader.Name;
			
			// 上下文
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeEndName;
			
			OnBeforeParse(context);
			
			// Attributes
			while (reader.MoveToNextAttribute())
			{
				// For <payment seq-no="7" state="ok"/>, this loop sets _seqNo to "7" and _state to
				// "ok" and leaves amount and time unchanged. Because the element is empty,
				// OnAfterParse then runs without reading any further.
				string rn = reader.Name;
				switch (rn)	{
					case "seq-no":	{
						_seqNo = reader.Value;
						break;
					}
					case "amount":	{
						_amount = reader.Value;
						break;
					}
					case "state":	{
						_state = reader.Value;
						break;
					}
					case "time":	{
						_time = reader.Value;
						break;
					}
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
				// After the default hook skips a child, isWatch keeps the loop on the node where
				// Skip landed rather than reading past it.
				while (isWatch || reader.Read())	{
					isWatch = false;
					
					// Each child element is skipped whole, so the first end tag reached is this
					// payment's own. The reader is left on it, and the caller's next Read moves
					// past it.
					if (reader.NodeType == XmlNodeType.EndElement)	{
						// 找到结束节点
						break;
					}
					else if (reader.NodeType != XmlNodeType.Element)	{
						continue;
					}
					
					string rn = reader.Name;
					switch(rn)	{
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
			
			if (name == null || name.Length < 1) name = "payment";
			
			writer.WriteStartElement(name);
			
			// The four standard attributes come first, then hook attributes, then hook children.
			// The writer rejects an attribute written after child content.
			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo), null);
			XmlWriterHelper.AddAttribute(writer, "amount", TypeConvert.ToString(_amount), null);
			XmlWriterHelper.AddAttribute(writer, "state", TypeConvert.ToString(_state), null);
			XmlWriterHelper.AddAttribute(writer, "time", TypeConvert.ToString(_time), null);
			
			OnAppendAttributes(writer);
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
			
			// Close flushes the writer into the StringBuilder, which must happen before its text
			// is taken.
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
			// Skip consumes the child with all its content, which is what the isWatch logic in
			// ReadFrom expects from any override.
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
