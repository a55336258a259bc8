/*
 * Maps one roaming-info element to an object holding two attribute values, a type and a data
 * string, and writes it back. FromXmlNode and ReadFrom copy the two attributes into fields. They
 * hand every other attribute and every child to the protected hooks along with a per-call
 * Hashtable context. ToXmlNode, WriteTo and ToString write the two attributes under the
 * RoamingInfo name constant or a given name. Unlike the result classes it is only a node, not a
 * document, and has no Load methods, so it is parsed from inside a parent's reader or node loop.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

#pragma warning disable 1591

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Request
{
	/// <summary>漫游数据项 --> 漫游数据的组成成分 </summary>
	[Serializable()]
	public abstract class RoamingInfoBase : IXmlNode
	{
		#region 变量

		/// <summary>
		/// Stays null with the parameterless constructor, because this type is not itself a
		/// document. A parent passes its own document in.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>此漫游项的类型</summary>
		private string _type = null;
		/// <summary>十六进制字符串 一个漫游项的数据</summary>
		private string _data = null;

		#endregion 变量

		#region 属性

		/// <summary> All 的文档</summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		/// <summary> 父节点</summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>此漫游项的类型</summary>
		public String Type
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>十六进制字符串 一个漫游项的数据</summary>
		public String Data
		{
			get { return _data; }
			set { _data = value; }
		}

		#endregion

		#region 构造

		/// <summary> 缺省构造。</summary>
		public RoamingInfoBase() {}

		/// <summary>文档对象构造</summary>
		public RoamingInfoBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>文档对象和父对象构造</summary>
		public RoamingInfoBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#endregion

		#region 主要方法

		/// <summary>从XmlNode(System.Xml.XmlNode)读取数据</summary>
		/// <param name="node">XmlNode(System.Xml.XmlNode)</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) throw new ArgumentNullException("node");
			Hashtable _context_ = new Hashtable();
			_context_["_NodeName"] = node.Name;
			OnBeforeParse(_context_);
			foreach (XmlAttribute attr in node.Attributes)
			{
				string _name_ = attr.Name;
				switch (_name_)
				{
					// Attribute names match case-sensitively. Values are stored as the raw
					// strings, with no conversion or validation.
					case XmlNodeAttr.Type: _type = attr.Value; continue;
					case XmlNodeAttr.Data: _data = attr.Value; continue;
					default: OnReadAttribute(attr.Name, attr.Value, _context_); continue;
				}
			}
			// No child element is defined for this type, so every child node, text included, goes
			// to OnReadChildNode.
			foreach (XmlNode _childNode_ in node.ChildNodes)
			{
				string _name_ = _childNode_.Name;
				{ OnReadChildNode(_childNode_, _context_); continue; }
			}
			OnAfterParse(_context_);
		}

		/// <summary>至XmlNode(System.Xml.XmlNode)</summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1) name = XmlNodeName.RoamingInfo;
			XmlElement e;
			// A null doc yields a new document with the element as its root. Otherwise the element
			// is returned unattached for the caller to append.
			if (doc == null)
			{
				doc = new XmlDocument();
				e = doc.CreateElement(name);
				doc.AppendChild(e);
			}
			else e = doc.CreateElement(name);
			// Both attributes are passed to the helper whether or not the fields are set. How a
			// null value is rendered depends on TypeConvert.ToString.
			DomHelper.AddAttribute(e, XmlNodeAttr.Type, TypeConvert.ToString(_type));
			DomHelper.AddAttribute(e, XmlNodeAttr.Data, TypeConvert.ToString(_data));
			return e;
		}

		/// <summary>从XmlReader读取数据</summary>
		/// <param name="reader">XmlReader</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			// Read before moving to the attributes, since an attribute node never reports itself
			// as empty.
			bool _isEmptyElement_ = reader.IsEmptyElement;
			string _name_ = reader.Name;
			Hashtable _context_ = new Hashtable();
			_context_["_NodeName"] = _name_;
			OnBeforeParse(_context_);
			while (reader.MoveToNextAttribute())
			{
				_name_ = reader.Name;
				switch (_name_)
				{
					case XmlNodeAttr.Type: _type = reader.Value; continue;
					case XmlNodeAttr.Data: _data = reader.Value; continue;
					default: OnReadAttribute(reader.Name, reader.Value, _context_); continue;
				}
			}
			// A self-closing roaming-info element ends parsing here, with only the attributes
			// read.
			if (_isEmptyElement_) OnAfterParse(_context_);
			else
			{
				bool _skipRead_ = false;
				// Every child element goes to the hook. The skip flag then suppresses one Read,
				// because the default Skip already stands on the next sibling.
				while (_skipRead_ || reader.Read())
				{
					_skipRead_ = false;
					// The loop ends at this element's closing tag and leaves the reader on it, so
					// the parent's loop can read past it.
					if (reader.NodeType == XmlNodeType.EndElement) break;
					if (reader.NodeType != XmlNodeType.Element) continue;
					_name_ = reader.Name;
					{ OnReadChildNode(reader, _context_); _skipRead_ = true; continue; }
				}
				OnAfterParse(_context_);
			}
		}

		/// <summary>写入XmlWriter</summary>
		/// <param name="writer">XmlWriter</param>
		/// <param name="name">此节点将被写入的名称</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = XmlNodeName.RoamingInfo;
			writer.WriteStartElement(name);
			// Order is fixed: own attributes, then hook attributes, then hook children, because
			// XmlWriter requires attributes before any content.
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttr.Type, TypeConvert.ToString(_type));
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttr.Data, TypeConvert.ToString(_data));
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		/// <summary>把此对象转换为字符串</summary>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			// Close flushes the writer into sb. The result is one roaming-info element carrying
			// both attributes, with no declaration.
			writer.Close();
			return sb.ToString();
		}

		#endregion

		#region 扩充

		/// <summary>在读取所有XML子节点之前触发，以便你执行一定的操作。一般情况下建议重写它，而不是FromXmlNode或Read。</summary>
		/// <param name="context">此方法执行周期内的上下文容器，一般用于在读取节点时传递自定义对象。</param>
		protected virtual void OnBeforeParse(Hashtable context) {}

		/// <summary>当读取属性时触发，以便你可以重写默认的处理过程，事实上已经被扩充属性替代。</summary>
		/// <param name="name">属性名</param>
		/// <param name="value">属性值</param>
		/// <param name="context">此方法执行周期内的上下文容器，一般用于在读取节点时传递自定义对象。</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context) {}

		/// <summary>当读取到一个XML子节点时触发。你可以做一些初始化操作。如果重写了此方法，则全权由你处理XML节点的读取，每次读取之后，你都需要移到下一个相邻的节点。</summary>
		/// <param name="node">XML子节点</param>
		/// <param name="context">此方法执行周期内的上下文容器，一般用于在读取节点时传递自定义对象。</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {}

		/// <summary>当读取到一个XML子节点时触发。你可以做一些初始化操作。如果重写了此方法，则读取操作全交由你去处理，每次读取之后，你都需要移到下一个相邻的节点。并且不能再次读取触发此事件的节点内容。</summary>
		/// <param name="reader">XmlReader</param>
		/// <param name="context">此方法执行周期内的上下文容器，一般用于在读取节点时传递自定义对象。</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// By default the element and its subtree are skipped, leaving the reader on the
			// following node.
			reader.Skip();
		}

		/// <summary>在读取所有XML子节点之后别触发，以便你能执行特定的操作。</summary>
		/// <param name="context">此方法执行周期内的上下文容器，一般用于在读取节点时传递自定义对象。</param>
		protected virtual void OnAfterParse(Hashtable context) {}

		/// <summary>追加XML属性节点时触发</summary>
		protected virtual void OnAppendAttributes(XmlWriter writer) { }

		/// <summary>追加XML子节点时触发</summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer) { }

		#endregion
	}
}
