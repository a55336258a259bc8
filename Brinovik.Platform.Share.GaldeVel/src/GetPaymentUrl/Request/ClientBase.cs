/*
 * Maps an XML element with a single region-code attribute to an object and back, either through
 * the DOM (FromXmlNode, ToXmlNode) or by streaming (ReadFrom, WriteTo). Both readers store
 * region-code directly and pass every other attribute and child to protected virtual hooks. These
 * hooks do nothing by default, except the streaming child hook, which skips the child. Each parse
 * creates a Hashtable context that holds the element name under _NodeName and passes it to every
 * hook, so overrides can share state within one element. ToString streams the object through
 * WriteTo into a compact string.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections;

using Kumaraji.Xml.Stxd;
using Kumaraji.Xml.Stxd.Builder;

namespace Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Request
{
	/// <summary>
	/// ClientBase
	/// </summary>
	[Serializable]
	public abstract class ClientBase : IXmlNode
	{
		public virtual IXmlDocument Document
		{
			set { _document = value; }
			get { return _document; }
		}

		public virtual IXmlNode Parent
		{
			set { _parent = value; }
			get { return _parent; }
		}
		public string RegionCode
		{
			set { _regionCode = value; }
			get { return _regionCode; }
		}


		private IXmlDocument _document = null;

		private IXmlNode _parent = null;

		/// <summary>
		/// Holds the raw region-code text. It stays null until the attribute is read or the
		/// property is set, and a later parse of a node without the attribute keeps the earlier
		/// value.
		/// </summary>
		private string _regionCode = null;


		public ClientBase()
		{
		}

		public ClientBase(IXmlDocument document)
		{
			_document = document;
		}

		public ClientBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		/// <summary>
		/// 以XmlNode格式载入
		/// </summary>
		/// <param name="node">XmlNode</param>
		/// <returns>void</returns>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			//当前节点上下文
			Hashtable context = new Hashtable();
			// The same hooks serve any element name, so this entry is how an override learns which
			// element it is parsing.
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);
			// node must be an element, because for other node kinds Attributes is null and this
			// loop throws. Unrecognised attributes reach OnReadAttribute in document order.
			foreach (XmlAttribute var in node.Attributes)
			{
				string name = var.Name;
				switch(name)
				{
					case "region-code":
					{
						this._regionCode = var.Value;
						continue;
					}
					default:
					{
						OnReadAttribute(var.Name, var.Value, context);
						continue;
					}
				}
			}
			// Every child node reaches OnReadChildNode, including text, whitespace and comments,
			// and the default override ignores all of them.
			foreach (XmlNode var in node.ChildNodes)
			{
				string name = var.Name;
				OnReadChildNode(var, context);
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// 导出XmlNode格式
		/// </summary>
		/// <param name="doc">XmlDocument</param>
		/// <param name="name">节点名称</param>
		/// <returns>void</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to client, which is also the name ToString produces
			// because it passes null.
			if (name == null || name.Length < 1)
				name = "client";

			XmlElement var;
			// With no document, a new one is created and the element becomes its root. With a
			// caller's document the element is returned unattached, so the caller must append it.
			// This path calls neither append hook.
			if (doc == null)
			{
				doc = new XmlDocument();
				var = doc.CreateElement(name);
				doc.AppendChild(var);
			}
			else
			{
				var = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(var, "region-code", TypeConvert.ToString(this._regionCode));
			return var;
		}

		/*XmlReader方式**************************************************************
		/// <summary>
		/// 以XmlReader格式载入
		/// </summary>
		/// <param name="reader">XmlReader</param>
		/// <supplement>
		/// 进入方式：
		/// 1：XmlReader位于开始节点抑或结束节点
		///   """中的XmlReader类似
		///   """原因应该是保证ReadFrom进入和外层的ReadFrom结束之后的读取逻辑一致性
		/// 2：就算结束节点和开始节点相同
		///   在开始节点下还会有非空白文本，导致While循环中的NodeType为EndElement的条件失效
		///   所以，需要先把其后的文本过滤掉
		/// 退出方式：
		/// 退出之后的XmlReader一定位于结束节点
		/// 保证了节点类XmlNode对属性类XmlAttr的递归解析确定性
		/// </supplement>
		/// <returns>void</returns>
		*///***********************************************************
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			//当前节点信息
			bool isEmpty = reader.IsEmptyElement;
			// Name and emptiness are captured before the attribute loop, because
			// MoveToNextAttribute repositions the reader and Name and IsEmptyElement would then
			// describe an attribute instead.
			string name = reader.Name;
			
			//当前节点上下文
			Hashtable context = new Hashtable();
			context["_NodeName"] = name;

			OnBeforeParse(context);

			//个人经验：XmlTextReader类的MoveToNextAttribute方法对Description的新解释
			//MSDN原文：Moves to the next attribute. 
			//个人体会：
			//1：当从根节点元素Descirption进入方法ReadFrom时，XmlReader位于Description根节点处
			//2：初始状态（没有属性）的根节点调用MoveToNextAttribute方法返回Description的元素（第一个Attribute属性）
			while (reader.MoveToNextAttribute())
			{
				string attrName = reader.Name;
				switch(attrName)
				{
					case "region-code":
					{
						this._regionCode = reader.Value;
						continue;
					}
					default:
					{
						OnReadAttribute(reader.Name, reader.Value, context);
						continue;
					}
				}
			}

			//NOTES：如果节点为空，没有必要向下执行子节点逻辑
			if (isEmpty)
			{
				OnAfterParse(context);
			}
			else
			{
				//是否跳过当前循环
				bool isSkipUseless = false;
				// Reads children up to this element's end tag. After OnReadChildNode the reader
				// already sits on the next node, so the flag suppresses one Read. Example: for
				// <client><a/><b/></client>, Read lands on a and the default Skip moves to b. With
				// the flag set, b is examined next; calling Read instead would land on </client>
				// and b would be missed.
				while (isSkipUseless || reader.Read())
				{
					//无论如何一定要赋值
					isSkipUseless = false;

					//结束Element
					if (reader.NodeType == XmlNodeType.EndElement)
					{
						// The reader is left on this element's end tag, and an enclosing parser's
						// next Read steps past it.
						break;
					}

					//其他只处理Element
					if (reader.NodeType != XmlNodeType.Element)
					{
						continue;
					}

					//系统节点类型
					string nodeName = reader.Name;
					OnReadChildNode(reader, context);
					//过滤之后数据需要跳过当前循环（即规避换行字符造成NodeType的改变）
					isSkipUseless = true;
					continue;
				}
				OnAfterParse(context);
			}
				
		}

		/// <summary>
		/// 以XmlWriter格式导出
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		/// <param name="name">节点名称</param>
		/// <supplement>
		/// WriteStartElement和WriteEndElement会根据相应的节点类型正确的赋于"/"标志
		/// 至于换行暂时不需要考虑
		/// </supplement>
		/// <returns>void</returns>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "client";

			writer.WriteStartElement(name);

			// The fixed attribute is written first. Hook output must keep attributes ahead of
			// child content, because XmlWriter rejects an attribute once a child has been written.
			XmlWriterHelper.AddAttribute(writer, "region-code", TypeConvert.ToString(this._regionCode));

			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		//导出XmlString格式
		//**************************************
		/// <summary>
		/// 导出XmlString格式
		/// </summary>
		/// <returns>字符串</returns>
		public override string ToString()
		{
			//以Fragment方式进行导出，Wirter的Indent设定为false，导出结果没有换行和空格
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			// Close flushes buffered output into the StringBuilder; reading sb before this could
			// return incomplete XML.
			writer.Close();
			return sb.ToString();
		}

		//接口方法
		//**************************************

		/// <summary>
		/// 开始解析事件
		/// </summary>
		/// <param name="context">当前节点解析过程上下文信息</param>
		/// <supplement>
		/// 在当前节点对象解析开始之前发生
		/// </supplement>
		/// <returns>void</returns>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// 属性解析事件
		/// </summary>
		/// <param name="name">属性名称</param>
		/// <param name="value">属性值</param>
		/// <param name="context">当前节点解析过程上下文信息</param>
		/// <returns>void</returns>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		/// <summary>
		/// 子节点解析事件
		/// </summary>
		/// <param name="node">子节点</param>
		/// <param name="context">当前节点解析过程上下文信息</param>
		/// <returns>void</returns>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// 子节点解析事件
		/// </summary>
		/// <param name="reader">XmlReader</param>
		/// <param name="context">当前节点解析过程上下文信息</param>
		/// <returns>void</returns>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			//默认跳过
			reader.Skip();
		}

		/// <summary>
		/// 结束解析事件
		/// </summary>
		/// <param name="context">当前节点解析过程上下文信息</param>
		/// <returns>void</returns>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		/// <summary>
		/// 导出属性事件
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		/// <returns>void</returns>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// 导出子节点事件
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		/// <returns>void</returns>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}

	};
}
