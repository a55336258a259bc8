/*
 * Holds a request root element with at most one "payment" child and converts it between XML and
 * objects. When built with the parameterless constructor, it serves as its own document. The Load
 * and LoadXml overloads open a reader on their input, move it to the root element and hand it to
 * ReadFrom. Parsing is framed by OnBeforeParse and OnAfterParse with a per-parse context table,
 * and output defaults to an element named "request".
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Request	{
	[Serializable]
	public abstract class RequestBase : IXmlDocument, IXmlNode	{
		// Subnodes
		private Payment _payment;
		
		#region Constructors

		public RequestBase()
		{
			// The other constructors take the document from the caller. Here the request itself is
			// the document handed to each Payment it creates.
			_document = this;
		}

		public RequestBase(IXmlDocument document)	{
			_document = document;
		}

		public RequestBase(IXmlDocument document, IXmlNode parent)	{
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
		/// The payment is null until a "payment" child is parsed or the property is set. While it
		/// is null, both write paths emit the request element with nothing inside.
		/// </summary>
		public 		Payment		Payment { get { return _payment; } set { _payment = value; } }
		#endregion
		#region Xml methods
		public virtual void FromXmlNode(XmlNode node)	{
			if (node == null) throw new ArgumentNullException("node");
			
			Hashtable context = new Hashtable();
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
			
			XmlNodeList childNodes = node.ChildNodes;
			int len = childNodes.Count;
			for (int i = 0; i < len; i++)	{
				XmlNode childNode = childNodes[i];
				string cn = childNode.Name;
				switch(cn)	{
					case "payment":	{
						// Each "payment" child replaces the previous one, so with two payment
						// children only the second is kept.
						_payment = new Payment(_document, this);
						_payment.FromXmlNode(childNode);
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
			if (name == null || name.Length < 1) name = "request";
			
			XmlElement node;
			// A null document leads to a new one with this element as its root. A given document
			// only creates the element, which the caller then attaches.
			if (doc == null)	{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else	{
				node = doc.CreateElement(name);
			}
			
			if (_payment != null) node.AppendChild(_payment.ToXmlNode(doc, "payment"));
			return node;
		}
		
		public virtual XmlDocument ToXmlDocument()	{
			XmlDocument doc = new XmlDocument();
			// Because the document passed in is not null, ToXmlNode leaves the element unattached,
			// and it is appended here as the root.
			doc.AppendChild(this.ToXmlNode(doc, null));
			return doc;
		}
		
		public virtual void ReadFrom(XmlReader reader)	{
			if (reader == null) throw new ArgumentNullException("reader");
			
			// 记录结束点
			bool isEmptyElement = reader.IsEmptyElement;
			// These values are captured before the attribute loop moves the reader off the start
			// tag, which must be the current node on entry.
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
				// When isWatch is set after a skip, the loop stays on the node where Skip landed,
				// so that node is examined rather than passed over by another Read.
				while (isWatch || reader.Read())	{
					isWatch = false;
					
					// The loop stops at the first end tag it meets and leaves the reader on it.
					// Because skipped children are consumed whole, that end tag is the request's
					// own.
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
							_payment = new Payment(_document, this);
							_payment.ReadFrom(reader);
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
			
			if (name == null || name.Length < 1) name = "request";
			
			writer.WriteStartElement(name);
			
			// Hook attributes come before the payment element, since the writer takes attributes
			// only while the start tag is open.
			OnAppendAttributes(writer);
			
			if (_payment != null) _payment.WriteTo(writer, "payment");
			
			OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}
		#endregion
		#region File operation Methods
		/// <summary>
		/// 从指定流加载
		/// </summary>
		public virtual void Load(Stream stream)	{
			XmlTextReader reader = new XmlTextReader(stream);
			// With XmlResolver set to null, the reader does not fetch external resources the
			// document refers to. MoveToContent skips the declaration, comments and whitespace, so
			// ReadFrom starts on the root element, whatever its name. The stream is left open for
			// the caller.
			reader.XmlResolver = null;
			reader.MoveToContent();
			
			ReadFrom(reader);
		}
		
		/// <summary>
		/// 从指定物理文件加载
		/// </summary>
		public virtual void Load(string fileName)	{
			// The file is opened read-only and shared for reading, with a 1024 * 1024 =
			// 1,048,576-byte buffer. The using block closes it when ReadFrom returns or throws.
			using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024))	{
				XmlTextReader reader = new XmlTextReader(stream);
				reader.XmlResolver = null;
				reader.MoveToContent();
				
				ReadFrom(reader);
			}
		}
		
		/// <summary>
		/// 从指定文本读取器加载
		/// </summary>
		public virtual void Load(TextReader txtReader)	{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			
			ReadFrom(reader);
		}
		
		/// <summary>
		/// 从一个 XML 字符串加载
		/// </summary>
		public virtual void LoadXml(string xml)	{
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			
			ReadFrom(reader);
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
			
			// A null name selects "request", and the settings drop the XML declaration and
			// indentation, so the result is a single line of markup.
			this.WriteTo(writer, null);
			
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
			// Skip moves past the whole child, including its nested content, and ReadFrom relies
			// on this when it sets isWatch. An override must likewise leave the reader on the node
			// after the child.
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
