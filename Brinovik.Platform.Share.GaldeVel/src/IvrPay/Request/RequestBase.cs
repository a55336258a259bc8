/*
 * Serves as both the root document and the request element for the IVR payment call, holding
 * optional payment, ivr and validate-code children. The Load and LoadXml methods build an
 * XmlTextReader, move it to the root element and call ReadFrom. ReadFrom creates and parses each
 * known child with this request as parent. Unknown attributes and children go to protected virtual
 * hooks together with a per-parse Hashtable that names the element. ToXmlNode, ToXmlDocument,
 * WriteTo and ToString write the object back, emitting non-null children in the fixed order
 * payment, ivr, validate-code.
 */
using System;
using System.Xml;
using System.Text;
using System.IO;
using System.Collections;

using Kumaraji.Xml.Stxd;
using Kumaraji.Xml.Stxd.Builder;

namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Request
{
	/// <summary>
	/// RequestBase
	/// </summary>
	[Serializable]
	public abstract class RequestBase : IXmlDocument, IXmlNode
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

		/// <summary>
		/// 子节点
		/// </summary>
		private Payment _payment;
		/// <summary>
		/// 子节点
		/// </summary>
		private Ivr _ivr;
		/// <summary>
		/// 子节点
		/// </summary>
		private ValidateCode _validateCode;


		/// <summary>
		/// Payment子节点
		/// </summary>
		public Payment Payment
		{
			set { _payment = value; }
			get { return _payment; }
		}

		/// <summary>
		/// Ivr子节点
		/// </summary>
		public Ivr Ivr
		{
			set { _ivr = value; }
			get { return _ivr; }
		}

		/// <summary>
		/// ValidateCode子节点
		/// </summary>
		public ValidateCode ValidateCode
		{
			set { _validateCode = value; }
			get { return _validateCode; }
		}


		private IXmlDocument _document = null;

		private IXmlNode _parent = null;

		public RequestBase()
		{
			// A request built without arguments is its own document, so the children it creates
			// while parsing receive this instance as their document.
			_document = this;
		}

		public RequestBase(IXmlDocument document)
		{
			_document = document;
		}

		public RequestBase(IXmlDocument document, IXmlNode parent)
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
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);
			// This element has no attributes of its own, so every attribute goes to
			// OnReadAttribute.
			foreach (XmlAttribute var in node.Attributes)
			{
				string name = var.Name;
				OnReadAttribute(var.Name, var.Value, context);
			}
			// Children are matched by exact name. If a child name appears twice, a new object
			// replaces the previous one, so the last occurrence wins. A name that never appears
			// leaves any earlier child in place.
			foreach (XmlNode var in node.ChildNodes)
			{
				string name = var.Name;
				switch(name)
				{
					case "payment":
					{
						// Each child is created with this request as its parent and shares the
						// request's document.
						_payment = new Payment(_document, this);
						_payment.FromXmlNode(var);
						continue;
					}
					case "ivr":
					{
						_ivr = new Ivr(_document, this);
						_ivr.FromXmlNode(var);
						continue;
					}
					case "validate-code":
					{
						_validateCode = new ValidateCode(_document, this);
						_validateCode.FromXmlNode(var);
						continue;
					}
					default:
					{
						OnReadChildNode(var, context);
						continue;
					}
				}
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
			if (name == null || name.Length < 1)
				name = "request";

			XmlElement var;
			// The new document created for a null doc is passed on to the children, so their
			// elements come from the same document and can be appended.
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

			// Null children are left out, and the order written is always payment, ivr,
			// validate-code, whatever order they were read in.
			if (_payment != null)
				var.AppendChild(_payment.ToXmlNode(doc, "payment"));

			if (_ivr != null)
				var.AppendChild(_ivr.ToXmlNode(doc, "ivr"));

			if (_validateCode != null)
				var.AppendChild(_validateCode.ToXmlNode(doc, "validate-code"));

			return var;
		}

		/// <summary>
		/// 导出XmlDocument格式
		/// </summary>
		/// <returns>XmlDocument</returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// A ready document is passed in, so ToXmlNode returns the element unattached and this
			// line makes it the root.
			doc.AppendChild(this.ToXmlNode(doc, null));
			return doc;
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
				OnReadAttribute(reader.Name, reader.Value, context);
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
				// Stops at the request's end tag. For unknown children the flag prevents one Read,
				// because Skip already advanced the reader.
				while (isSkipUseless || reader.Read())
				{
					//无论如何一定要赋值
					isSkipUseless = false;

					//结束Element
					if (reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}

					//其他只处理Element
					if (reader.NodeType != XmlNodeType.Element)
					{
						continue;
					}

					//系统节点类型
					string nodeName = reader.Name;
					switch(nodeName)
					{
						case "payment":
						{
							// Child ReadFrom leaves the reader on the child's end tag, or on the
							// child itself when the child is empty. The flag therefore stays
							// false, and the next Read moves to the following sibling.
							_payment = new Payment(_document, this);
							_payment.ReadFrom(reader);
							continue;
						}
						case "ivr":
						{
							_ivr = new Ivr(_document, this);
							_ivr.ReadFrom(reader);
							continue;
						}
						case "validate-code":
						{
							_validateCode = new ValidateCode(_document, this);
							_validateCode.ReadFrom(reader);
							continue;
						}
						default:
						{
							OnReadChildNode(reader, context);
							//过滤之后数据需要跳过当前循环（即规避换行字符造成NodeType的改变）
							isSkipUseless = true;
							continue;
						}
					}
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
				name = "request";

			writer.WriteStartElement(name);

			// OnAppendAttributes must run before any child is written, because XmlWriter accepts
			// no attributes after child content.
			OnAppendAttributes(writer);
			if (_payment != null)
				_payment.WriteTo(writer, "payment");

			if (_ivr != null)
				_ivr.WriteTo(writer, "ivr");

			if (_validateCode != null)
				_validateCode.WriteTo(writer, "validate-code");

			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		#region IXmlDocument成员

		/// <summary>
		/// 以Stream格式载入
		/// </summary>
		/// <param name="stream">Stream</param>
		/// <returns>void</returns>
		public virtual void Load(Stream stream)
		{
			// The stream is neither closed nor disposed here, so the caller still owns it.
			XmlTextReader reader = new XmlTextReader(stream);
			// With no resolver, external DTDs and entities referenced by the input are not
			// fetched.
			reader.XmlResolver = null;
			// Skips the declaration, whitespace and comments so the reader sits on the root start
			// tag. ReadFrom needs this because it treats the current node's name and attributes as
			// the request's own.
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// 以文件方式载入
		/// </summary>
		/// <param name="fileName">文件名（完整路径）</param>
		/// <returns>void</returns>
		public virtual void Load(string fileName)
		{
			// Opens the file read-only with a 1048576-byte buffer (1 MiB), and allows other
			// readers while the file is open.
			FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576);
			try
			{
				XmlTextReader reader = new XmlTextReader(fs);
				reader.XmlResolver = null;
				reader.MoveToContent();
				this.ReadFrom(reader);
				reader.Close();
			}
			finally
			{
				// The file is closed even when parsing throws.
				fs.Close();
			}
		}

		/// <summary>
		/// 以TextReader格式载入
		/// </summary>
		/// <param name="txtReader">TextReader</param>
		/// <returns>void</returns>
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// 以字符串格式载入
		/// </summary>
		/// <param name="xml">XML字符串</param>
		/// <returns>void</returns>
		public virtual void LoadXml(string xml)
		{
			// The string must hold a whole document; parse errors propagate from the reader.
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		#endregion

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
