/*
 * Maps a product element to two string properties taken from its "coop-pltf-domain" and
 * "prod-code" attributes, and writes them back. Product derives from this class and adds only
 * constructors, so the request classes read and write products entirely through this code. Other
 * attributes and every child go to overridable hooks inside an OnBeforeParse/OnAfterParse frame
 * with a per-parse context table. Writing names the element "product" unless given another name.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Request
{
	[Serializable]
	public abstract class ProductBase : IXmlNode
	{
		#region Constructors

		public ProductBase()
		{
		}

		public ProductBase(IXmlDocument document)	{
			_document = document;
		}

		public ProductBase(IXmlDocument document, IXmlNode parent)	{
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
		/// Both values keep the raw attribute text, and a missing attribute leaves the previous
		/// value in place.
		/// </summary>
		public string CoopPltfDomain { get { return _coopPltfDomain; } set { _coopPltfDomain = value; } }
		private string _coopPltfDomain = null;

		
		public string ProdCode { get { return _prodCode; } set { _prodCode = value; } }
		private string _prodCode = null;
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
					// Names are matched exactly and case-sensitively, and any other attribute goes
					// to OnReadAttribute.
					case "coop-pltf-domain":	{
						_coopPltfDomain = attribute.Value != null ? attribute.Value : attribute.Value;
						break;
					}
					case "prod-code":	{
						_prodCode = attribute.Value != null ? attribute.Value : attribute.Value;
						break;
					}
					default:	{
						OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
					}
				}
			}
			
			// No child is recognized, so every child node, including text and whitespace, goes to
			// OnReadChildNode.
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
			if (name == null || name.Length < 1) name = "product";
			
			XmlElement node;
			// Without a document, a new one is created with this element as its root. With one,
			// the element is only created there and must be attached by the caller.
			if (doc == null)	{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else	{
				node = doc.CreateElement(name);
			}
			
			// Only these two attributes are written, in this order. OnAppendAttributes and
			// OnAppendChildNodes are not called on the DOM path.
			DomHelper.AddAttribute(node, "coop-pltf-domain", TypeConvert.ToString(_coopPltfDomain), null);
			DomHelper.AddAttribute(node, "prod-code", TypeConvert.ToString(_prodCode), null);
			
			return node;
		}
		public virtual void ReadFrom(XmlReader reader)	{
			if (reader == null) throw new ArgumentNullException("reader");
			
			// 记录结束点
			bool isEmptyElement = reader.IsEmptyElement;
			// On entry the reader must be on the product start tag, and these values are taken
			// before attribute reading moves it.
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
					// For <product prod-code="A1"/>, _prodCode becomes "A1" and _coopPltfDomain
					// keeps its value. Because the element is empty, parsing ends right after this
					// loop, with the reader still on the attribute.
					case "coop-pltf-domain":	{
						_coopPltfDomain = reader.Value;
						break;
					}
					case "prod-code":	{
						_prodCode = reader.Value;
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
				// isWatch stops a second Read after a skip, so the node Skip landed on is checked
				// in the next pass.
				while (isWatch || reader.Read())	{
					isWatch = false;
					
					// With every child skipped whole, this is the product's own end tag. The
					// reader stays on it, and the request loop's next Read moves past it.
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
			
			if (name == null || name.Length < 1) name = "product";
			
			writer.WriteStartElement(name);
			
			// The standard attributes are written while the start tag is open, ahead of anything
			// the hooks add.
			XmlWriterHelper.AddAttribute(writer, "coop-pltf-domain", TypeConvert.ToString(_coopPltfDomain), null);
			XmlWriterHelper.AddAttribute(writer, "prod-code", TypeConvert.ToString(_prodCode), null);
			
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
			
			// Close flushes output into the StringBuilder before the string is built.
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
			// Skip leaves the reader on the node after the child, which is where ReadFrom expects
			// it when isWatch is set.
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
