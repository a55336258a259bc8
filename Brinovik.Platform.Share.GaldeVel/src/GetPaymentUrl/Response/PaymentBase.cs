/*
 * Maps the response's payment element, whose only known attribute is url, to an object and back,
 * by DOM or by streaming. Readers set url directly and send all other attributes and children to
 * protected virtual hooks, along with a per-parse Hashtable naming the element. Writers emit url
 * first, then run the attribute and child hooks, for which WriteTo's order matters. ToString
 * produces a compact fragment through WriteTo.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections;

using Kumaraji.Xml.Stxd;
using Kumaraji.Xml.Stxd.Builder;

namespace Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Response
{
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
		public string Url
		{
			set { _url = value; }
			get { return _url; }
		}

		private IXmlDocument _document = null;
		private IXmlNode _parent = null;

		/// <summary>
		/// Holds the url text as read. A parse that finds no url attribute leaves the earlier value
		/// unchanged.
		/// </summary>
		private string _url = null;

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

		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			//当前节点上下文
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);
			// Only url is stored. Other attribute names go to OnReadAttribute, and the node must
			// be an element, because Attributes is null otherwise.
			foreach (XmlAttribute var in node.Attributes)
			{
				string name = var.Name;
				switch(name)
				{
					case "url":
					{
						this._url = var.Value;
						continue;
					}
					default:
					{
						OnReadAttribute(var.Name, var.Value, context);
						continue;
					}
				}
			}
			foreach (XmlNode var in node.ChildNodes)
			{
				string name = var.Name;
				OnReadChildNode(var, context);
			}
			OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "payment";

			XmlElement var;
			// With no doc, the element is made the root of a new document; with a doc, it is
			// returned unattached for the caller to insert.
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

			DomHelper.AddAttribute(var, "url", TypeConvert.ToString(this._url));
			return var;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			//当前节点信息
			bool isEmpty = reader.IsEmptyElement;
			// Read before MoveToNextAttribute moves the reader onto attributes, which would change
			// both Name and IsEmptyElement.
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
					case "url":
					{
						this._url = reader.Value;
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
				// Stops at this element's end tag. After OnReadChildNode the flag skips one Read,
				// because the default Skip already lands on the next sibling.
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
					OnReadChildNode(reader, context);
					//过滤之后数据需要跳过当前循环（即规避换行字符造成NodeType的改变）
					isSkipUseless = true;
					continue;
				}
				OnAfterParse(context);
			}
				
		}

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "payment";

			writer.WriteStartElement(name);

			// Attributes must precede any child output, so hooks that add attributes run before
			// the child hook.
			XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(this._url));

			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		//导出XmlString格式
		//**************************************
		public override string ToString()
		{
			//以Fragment方式进行导出，Wirter的Indent设定为false，导出结果没有换行和空格
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			// Close flushes the writer so sb holds the full fragment.
			writer.Close();
			return sb.ToString();
		}

		//接口方法
		//**************************************

		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			//默认跳过
			reader.Skip();
		}

		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}

	};
}
