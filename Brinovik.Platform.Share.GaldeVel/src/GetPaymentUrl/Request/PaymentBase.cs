/*
 * Maps a payment XML element with five attributes (type, seq-no, amount, excess-disburse, cpru) to
 * string fields and back. FromXmlNode and ReadFrom fill the fields from a DOM node or a positioned
 * XmlReader, and ToXmlNode and WriteTo produce the element again. Recognised attributes go
 * straight into fields. Everything else is handed to protected virtual hooks that share a
 * per-parse Hashtable carrying the element name under _NodeName. By default these hooks ignore the
 * data, and the streaming child hook skips the child. ToString writes the element without
 * declaration or indentation.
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
	/// PaymentBase
	/// </summary>
	[Serializable]
	public abstract class PaymentBase : IXmlNode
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
		public string Type
		{
			set { _type = value; }
			get { return _type; }
		}
		public string SeqNo
		{
			set { _seqNo = value; }
			get { return _seqNo; }
		}
		public string Amount
		{
			set { _amount = value; }
			get { return _amount; }
		}
		public string ExcessDisburse
		{
			set { _excessDisburse = value; }
			get { return _excessDisburse; }
		}
		/// <summary>
		/// 可提取比例
		/// </summary>
		public string Cpru
		{
			set { _cpru = value; }
			get { return _cpru; }
		}


		private IXmlDocument _document = null;

		private IXmlNode _parent = null;

		/// <summary>
		/// All five values keep their attribute text exactly as read, with no parsing or
		/// validation, so an amount such as 12.50 stays a string. A node that omits an attribute
		/// leaves the previous value of that field in place.
		/// </summary>
		private string _type = null;
		private string _seqNo = null;
		private string _amount = null;
		private string _excessDisburse = null;
		/// <summary>
		/// 记录应提取的比例
		/// </summary>
		private string _cpru = null;


		public PaymentBase()
		{
		}

		public PaymentBase(IXmlDocument document)
		{
			_document = document;
		}

		public PaymentBase(IXmlDocument document, IXmlNode parent)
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
			// Overrides of the hooks receive this table, so they can tell which element name the
			// attributes and children belong to.
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);
			// The switch matches names exactly, so Amount or AMOUNT falls to the default branch
			// and reaches OnReadAttribute instead. Calling this on a non-element node throws,
			// because Attributes is null there.
			foreach (XmlAttribute var in node.Attributes)
			{
				string name = var.Name;
				switch(name)
				{
					case "type":
					{
						this._type = var.Value;
						continue;
					}
					case "seq-no":
					{
						this._seqNo = var.Value;
						continue;
					}
					case "amount":
					{
						this._amount = var.Value;
						continue;
					}
					case "excess-disburse":
					{
						this._excessDisburse = var.Value;
						continue;
					}
					case "cpru":
					{
						this._cpru = var.Value;
						continue;
					}
					default:
					{
						OnReadAttribute(var.Name, var.Value, context);
						continue;
					}
				}
			}
			// Text, whitespace and comment children all go to the XmlNode hook, which does nothing
			// unless overridden.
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
			// payment is used when no name is given, for example by ToString.
			if (name == null || name.Length < 1)
				name = "payment";

			XmlElement var;
			// A null doc yields a new document with this element as its root. Otherwise the
			// element is created from the caller's document but not attached, and the caller
			// appends it wherever needed.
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

			DomHelper.AddAttribute(var, "type", TypeConvert.ToString(this._type));
			DomHelper.AddAttribute(var, "seq-no", TypeConvert.ToString(this._seqNo));
			DomHelper.AddAttribute(var, "amount", TypeConvert.ToString(this._amount));
			DomHelper.AddAttribute(var, "excess-disburse", TypeConvert.ToString(this._excessDisburse));
			DomHelper.AddAttribute(var, "cpru", TypeConvert.ToString(this._cpru));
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
			// Captured before the attribute loop, because once the reader moves onto an attribute,
			// Name and IsEmptyElement no longer describe the element.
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
					case "type":
					{
						this._type = reader.Value;
						continue;
					}
					case "seq-no":
					{
						this._seqNo = reader.Value;
						continue;
					}
					case "amount":
					{
						this._amount = reader.Value;
						continue;
					}
					case "excess-disburse":
					{
						this._excessDisburse = reader.Value;
						continue;
					}
					case "cpru":
					{
						this._cpru = reader.Value;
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
				// The loop consumes child nodes until this element's end tag. The flag stops the
				// next Read when OnReadChildNode has already advanced the reader. Example: in
				// <payment><x/><y/></payment>, Skip on x leaves the reader on y. Without the flag,
				// Read would jump to </payment> and y would never reach the hook.
				while (isSkipUseless || reader.Read())
				{
					//无论如何一定要赋值
					isSkipUseless = false;

					//结束Element
					if (reader.NodeType == XmlNodeType.EndElement)
					{
						// Ends on this element's end tag, so a parent parser's next Read moves to
						// this element's next sibling.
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
				name = "payment";

			writer.WriteStartElement(name);

			// These are written before the hooks so that OnAppendAttributes can still add
			// attributes. Child content must come only from OnAppendChildNodes, since XmlWriter
			// refuses attributes after content.
			XmlWriterHelper.AddAttribute(writer, "type", TypeConvert.ToString(this._type));
			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(this._seqNo));
			XmlWriterHelper.AddAttribute(writer, "amount", TypeConvert.ToString(this._amount));
			XmlWriterHelper.AddAttribute(writer, "excess-disburse", TypeConvert.ToString(this._excessDisburse));
			XmlWriterHelper.AddAttribute(writer, "cpru", TypeConvert.ToString(this._cpru));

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
			// Closing flushes everything into sb before it is read.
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
