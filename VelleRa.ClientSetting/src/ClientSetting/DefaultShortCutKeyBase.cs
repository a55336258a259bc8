/*
 * Maps a list of default short-key entries to and from XML, either through a System.Xml DOM node
 * or through a streaming XmlReader and XmlWriter. Each "default-short-key" child becomes a
 * DefaultShortKey that receives this object's document and the object itself as parent, and is
 * appended to DefaultShortKeys. Attributes and any other children go to protected virtual hooks,
 * which do nothing here except skip unknown elements when streaming. Both parse paths create one
 * Hashtable context per call, seeded with the node name, and pass it from OnBeforeParse through
 * the read hooks to OnAfterParse. ToString renders the object through WriteTo as unindented XML
 * without a declaration.
 */
namespace VelleRa.ClientSetting
{
	using System;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Xml.Serialization;
	using System.Collections;
	using Kumaraji.Xml.Stxd;

	[Serializable]
	public abstract class DefaultShortCutKeyBase : IXmlNode
	{
		#region System.Xml.Serialization.IXmlSerializable Members


		/// <summary>
		/// Owning document handed to every DefaultShortKey created while parsing; null unless a
		/// constructor or the Document setter supplies it.
		/// </summary>
		private IXmlDocument _document;
		/// <summary>
		/// Only stored and exposed here; none of the parse or write methods read it.
		/// </summary>
		private IXmlNode _parent;

		/// <summary>
		/// 获取或者设置所属的IXmlDocument实例的引用。
		/// </summary>
		/// <value>默认为null。</value>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		/// <summary>
		/// 获取或者设置父亲Xml节点实例的引用。
		/// </summary>
		/// <value>默认为null。</value>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		#endregion

		public DefaultShortKeyCollection DefaultShortKeys
		{
			get { return _defaultShortKeys; }
		}
		/// <summary>
		/// Created with the object and never reassigned, so DefaultShortKeys is never null; parsing
		/// appends without clearing, so parsing twice into one instance keeps the entries from both
		/// passes.
		/// </summary>
		private DefaultShortKeyCollection _defaultShortKeys = new DefaultShortKeyCollection();

		public DefaultShortCutKeyBase()
		{
		}

		public DefaultShortCutKeyBase(IXmlDocument document)
		{
			_document = document;
		}

		public DefaultShortCutKeyBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		/// <summary>
		/// 从System.Xml.XmlNode构造对象状态。
		/// </summary>
		/// <param name="node">表示对象状态的System.Xml.XmlNode。</param>
		/// <exception cref="ArgumentNullException">node为null。</exception>
		public virtual void FromXmlNode(System.Xml.XmlNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			// A new context per parse, shared by every hook of that parse; "_NodeName" gives the
			// hooks the element's name.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);
			{
				foreach (XmlAttribute attr in node.Attributes)
				{
					string name = attr.Name;
					this.OnReadAttribute(attr.Name, attr.Value, context);

				}
				DefaultShortKey defaultShortKey;
				foreach (System.Xml.XmlNode childNode in node.ChildNodes)
				{
					string childNodeName = childNode.Name;

					// Any other child, including text or comment nodes, goes to OnReadChildNode,
					// which ignores it by default.
					switch (childNodeName)
					{
						case "default-short-key":
							// The entry gets this object's document and the object itself as
							// parent before it reads its own content.
							defaultShortKey = new DefaultShortKey(_document, this);
							defaultShortKey.FromXmlNode(childNode);
							_defaultShortKeys.Add(defaultShortKey);
							break;


						default:
							this.OnReadChildNode(childNode, context);
							break;

					}
				}
			}
			this.OnAfterParse(context);
		}

		/// <summary>
		/// 将对象状态输出到System.Xml.XmlNode。
		/// </summary>
		/// <param name="doc">创建System.Xml.XmlNode的输出容器文档。</param>
		/// <param name="name">System.Xml.XmlNode的名称。如果为null或者空字符串则取默认值。</param>
		/// <returns>输出的System.Xml.XmlNode。</returns>
		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			// A null or empty name falls back to the default, e.g. ToXmlNode(doc, "") yields a
			// <default-short-cut-key> element.
			if (name == null || name.Length < 1)
			{
				name = "default-short-cut-key";
			}

			System.Xml.XmlElement element;
			// Without a document a new one is made and the element becomes its root; with a
			// caller's document the element is only created, and the caller must append it where
			// it belongs.
			if (doc == null)
			{
				doc = new System.Xml.XmlDocument();
				element = doc.CreateElement(name);
				doc.AppendChild(element);
			}
			else
			{
				element = doc.CreateElement(name);
			}


			foreach (DefaultShortKey defaultShortKey in _defaultShortKeys)
			{
				// Passing doc, which by now is the new document if none was given, lets each entry
				// build its node in the same document that AppendChild requires.
				element.AppendChild(defaultShortKey.ToXmlNode(doc, "default-short-key"));
			}

			return element;
		}

		/// <summary>
		/// 从System.Xml.XmlReader读取对象状态。
		/// </summary>
		/// <param name="reader">读取对象状态的System.Xml.XmlReader。</param>
		/// <exception cref="ArgumentNullException">reader为null。</exception>
		public virtual void ReadFrom(System.Xml.XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Read before moving to the attributes, because once the reader sits on an attribute
			// IsEmptyElement reports false and Name returns the attribute's name.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;

			this.OnBeforeParse(context);
			while (reader.MoveToNextAttribute())
			{
				string name = reader.Name;


				this.OnReadAttribute(reader.Name,
								 reader.Value, context);

			}

			// An empty element such as <default-short-cut-key/> has no content and no end tag, so
			// the child loop must not run; OnAfterParse is still called.
			if (isEmpty)
			{
				this.OnAfterParse(context);
				return;
			}

			bool onReadChildNode = false;
			// After the default hook has skipped an unknown child, the reader already stands on
			// the next node, so the flag suppresses one Read to avoid passing over that node.
			while (onReadChildNode || reader.Read())
			{
				onReadChildNode = false;
				// Stops at the first end tag met at this point and leaves the reader on it;
				// whitespace, text and comments are passed over.
				if (reader.NodeType == XmlNodeType.EndElement)
					break;
				if (reader.NodeType == XmlNodeType.Element)
				{
					string childNodeName = reader.Name;
					DefaultShortKey defaultShortKey;
					switch (childNodeName)
					{
						case "default-short-key":
							defaultShortKey = new DefaultShortKey(_document, this);
							defaultShortKey.ReadFrom(reader);
							_defaultShortKeys.Add(defaultShortKey);
							break;


						default:
							this.OnReadChildNode(reader, context);
							onReadChildNode = true;
							break;

					}
				}
			}
			this.OnAfterParse(context);
		}

		/// <summary>
		/// 将对象状态写到System.Xml.XmlWriter。
		/// </summary>
		/// <param name="writer">输出的System.Xml.XmlWriter。</param>
		/// <param name="name">System.Xml.XmlWriter的根元素节点的名称。如果为字符串null/空则取默认值。</param>
		/// <exception cref="ArgumentNullException">writer为null。</exception>
		public virtual void WriteTo(System.Xml.XmlWriter writer, string name)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			if (name == null || name.Length < 1)
			{
				name = "default-short-cut-key";
			}
			writer.WriteStartElement(name);
			// XmlWriter accepts attributes only right after the start tag and before any content,
			// so subclass attributes must be written here, ahead of the entries.
			this.OnAppendAttributes(writer);


			foreach (DefaultShortKey defaultShortKey in _defaultShortKeys)
			{
				defaultShortKey.WriteTo(writer, "default-short-key");
			}

			// Extra children always follow the entries, e.g. two entries and one extra child are
			// written in that order.
			this.OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// 返回表示当前实例状态的字符串。
		/// </summary>
		/// <returns>当前实例的字符串状态，其格式为XML格式。</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;


			StringBuilder stringBuilder = new StringBuilder();
			System.Xml.XmlWriter writer = XmlWriter.Create(stringBuilder, settings);
			WriteTo(writer, null);
			// Close flushes the writer into the builder; reading the builder before it could
			// return incomplete text.
			writer.Close();

			return stringBuilder.ToString();
		}

		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// Called once per attribute with the shared context; the default does nothing, so
		/// attributes are dropped unless overridden.
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		protected virtual void OnReadChildNode(System.Xml.XmlNode node, Hashtable context)
		{
		}

		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, Hashtable context)
		{
			// Skips the whole unknown element and leaves the reader on the following node;
			// overrides must also move past the element, because ReadFrom does not call Read after
			// this hook.
			reader.Skip();
		}

		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer)
		{
		}

		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer)
		{
		}
	}
}
