/*
 * Maps a payment element carrying a single seq-no attribute to and from an object, through DOM
 * (FromXmlNode, ToXmlNode) and streaming (ReadFrom, WriteTo, ToString) paths. It defines no child
 * elements of its own. Every child is passed to OnReadChildNode, whose defaults ignore DOM
 * children and skip reader children, and any further output comes only from the append hooks in
 * WriteTo. The hooks share one Hashtable context per parse, seeded with the element's name.
 */
using System;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Response
{
	/// <summary>
	/// PaymentBase 的摘要说明。
	/// </summary>
	[System.SerializableAttribute()]
	public abstract class PaymentBase : IXmlNode
	{
		#region Public Properties
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		
		/// <summary>
		/// Null until set or parsed; a parse that finds no seq-no attribute keeps the previous
		/// value.
		/// </summary>
		public string SeqNo
		{
			get { return _seqNo; }
			set { _seqNo = value; }
		}

		#endregion

		#region Private Variables
		
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _seqNo = null;

		#endregion

		#region Constructors

		public PaymentBase()
		{}

		public PaymentBase(IXmlDocument document)
		{
			_document = document;
		}

		public PaymentBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Expects an element node; every child node, including text and whitespace, reaches
		/// OnReadChildNode since no child names are recognised here.
		/// </summary>
		public virtual void FromXmlNode(System.Xml.XmlNode node)
		{
			if(node == null) throw new System.ArgumentNullException("node");

			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;

			//加载前的事件
			OnBeforeParse(context);

			//处理属性
			foreach(XmlAttribute attr in node.Attributes)
			{
				string name = attr.Name;
				switch(name)
				{
					case "seq-no":
						_seqNo = attr.Value;
						break;
					default:
						//自定义属性加载
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				} // switch
			} // foreach

			//处理子节点
			foreach(XmlNode child in node.ChildNodes)
			{
				string name = child.Name;
				//自定义节点加载
				OnReadChildNode(child, context);
			} // foreach
			
			//加载完成
			OnAfterParse(context);
		}

		/// <summary>
		/// A null or empty name becomes payment. With no doc, a new document is created with the
		/// element as root; otherwise the element is returned unattached. Only seq-no is emitted,
		/// because the append hooks run only in WriteTo.
		/// </summary>
		public virtual XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			if(name==null || name.Length<1)	name = "payment";
			
			// 设置 XML实例
			XmlElement node;
			if(doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}

			// 输出属性
			DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(_seqNo), null);

			return node;
		}

		/// <summary>
		/// Expects the reader on the payment start tag; IsEmptyElement and Name are read before
		/// MoveToNextAttribute moves the reader onto attributes.
		/// </summary>
		public virtual void ReadFrom(System.Xml.XmlReader reader)
		{
			if(reader == null) throw new System.ArgumentNullException("reader");

			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = nodeName;

			OnBeforeParse(context);
			
			#region Read Attributes
			while(reader.MoveToNextAttribute())
			{
				string attrName = reader.Name;
				switch(attrName)
				{
					case "seq-no":
						_seqNo = reader.Value;
						break;
					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				} // switch
			}
			#endregion			
			
			#region Read Children Nodes
			// An empty element such as <payment seq-no="7"/> has no end tag, so no further read
			// happens.
			if(isEmpty)
			{
				OnAfterParse(context);
			}
			else
			{
				// Every element child goes to the hook and sets notRead, because the default Skip
				// already moves to the following node and reading again would lose a sibling.
				// Non-element nodes are passed over, and the loop stops on this element's end tag
				// without consuming it.
				bool notRead = false;
				while(notRead || reader.Read())
				{
					notRead = false;
					
					if(reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					if(reader.NodeType != XmlNodeType.Element)
					{
						continue;
					}

					string childName = reader.Name;
					OnReadChildNode(reader, context);
					notRead = true;
				}

				OnAfterParse(context);
			}
			#endregion
		}

		/// <summary>
		/// Attributes from OnAppendAttributes must precede OnAppendChildNodes, as XmlWriter rejects
		/// attributes once content has started.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw new ArgumentNullException("writer");
			if(name==null || name.Length<1)	name = "payment";

			writer.WriteStartElement(name);
			
			// 输出属性
			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo), null);
			
			OnAppendAttributes(writer);
			
			OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			XmlWriterSettings setting = new XmlWriterSettings();
			setting.Indent = false;
			setting.OmitXmlDeclaration = true;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, setting);
			
			WriteTo(writer, null);

			// Close flushes the writer so the builder holds the complete string.
			writer.Close();

			return builder.ToString();
		}
		#endregion

		#region Protected Methods

		protected virtual void OnBeforeParse(System.Collections.Hashtable context)
		{}

		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context)
		{}

		protected virtual void OnReadChildNode(XmlNode node, System.Collections.Hashtable context)
		{}

		/// <summary>
		/// Overrides must consume the child element and leave the reader on the next node, since
		/// the read loop does not advance after this call.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, System.Collections.Hashtable context)
		{
			reader.Skip();
		}

		protected virtual void OnAfterParse(System.Collections.Hashtable context)
		{}

		protected virtual void OnAppendAttributes(XmlWriter writer)
		{}

		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{}
		#endregion
	}
}
