/*
 * Converts a list of user care information entries to and from XML, through either a System.Xml
 * DOM node or a streaming XmlReader and XmlWriter, and UserCareList is the concrete type at the
 * end. Every "user-care-information" child becomes a UserCareInformation created with this
 * object's document and the object itself as parent, and is appended to UserCareInformations.
 * Attributes and other children are routed to protected virtual hooks, which by default ignore
 * them or, when streaming, skip unknown elements. Each parse builds one Hashtable context holding
 * the node name under "_NodeName" and passes it through OnBeforeParse, the read hooks and
 * OnAfterParse. ToString produces compact XML without a declaration by calling WriteTo.
 */
using Kumaraji.Xml.Stxd;
using System;
using System.Collections;
using System.Text;
using System.Xml;

namespace VelleRa.ClientSetting
{
	[Serializable]
	public abstract class UserCareListBase : IXmlNode
	{
		#region System.Xml.Serialization.IXmlSerializable Members


		/// <summary>
		/// Document passed to every UserCareInformation built during parsing; stays null unless a
		/// constructor or the Document setter assigns it.
		/// </summary>
		private IXmlDocument _document;
		/// <summary>
		/// Stored and exposed only; the parse and write methods never read it.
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
		/// <summary>
		///UserCareInformations
		/// </summary>

		public UserCareInformationCollection UserCareInformations
		{
			get { return _userCareInformations; }
		}
		/// <summary>
		/// Initialized with the object and not reassigned, so the property never returns null;
		/// parsing only appends, so a second parse into the same instance adds to the entries from
		/// the first.
		/// </summary>
		private UserCareInformationCollection _userCareInformations = new UserCareInformationCollection();

		public UserCareListBase()
		{
		}

		public UserCareListBase(IXmlDocument document)
		{
			_document = document;
		}

		public UserCareListBase(IXmlDocument document, IXmlNode parent)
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

			// Fresh per parse and shared by all hooks of that parse, with the element's name under
			// "_NodeName".
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);
			{
				foreach (XmlAttribute attr in node.Attributes)
				{
					string name = attr.Name;
					this.OnReadAttribute(attr.Name, attr.Value, context);

				}
				UserCareInformation userCareInformation;
				foreach (System.Xml.XmlNode childNode in node.ChildNodes)
				{
					string childNodeName = childNode.Name;

					// Anything not named "user-care-information", including text and comment
					// nodes, goes to OnReadChildNode, which does nothing by default.
					switch (childNodeName)
					{
						case "user-care-information":
							// The new entry is linked to this object's document and to this object
							// as parent before reading its content.
							userCareInformation = new UserCareInformation(_document, this);
							userCareInformation.FromXmlNode(childNode);
							_userCareInformations.Add(userCareInformation);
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
			if (name == null || name.Length < 1)
			{
				// Used when name is null or empty, e.g. ToXmlNode(null, null) yields a new
				// document whose root is <user-care-list>.
				name = "user-care-list";
			}

			System.Xml.XmlElement element;
			// With no document, a new one is created and the element becomes its root; with a
			// caller's document the element is returned unattached and the caller must insert it.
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


			foreach (UserCareInformation userCareInformation in _userCareInformations)
			{
				// Entries build their nodes in the same document, which AppendChild requires for
				// any node it adds.
				element.AppendChild(userCareInformation.ToXmlNode(doc, "user-care-information"));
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

			// Captured before moving to the attributes, since on an attribute IsEmptyElement is
			// false and Name is the attribute's name.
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

			// A self-closing <user-care-list/> has no content or end tag, so parsing ends after
			// the attributes, still calling OnAfterParse.
			if (isEmpty)
			{
				this.OnAfterParse(context);
				return;
			}

			bool onReadChildNode = false;
			// The flag stands in for one Read after an unknown child was skipped, because Skip
			// already left the reader on the next node.
			while (onReadChildNode || reader.Read())
			{
				onReadChildNode = false;
				// The first end tag met here ends the loop and the reader stays on it; non-element
				// nodes are ignored.
				if (reader.NodeType == XmlNodeType.EndElement)
					break;
				if (reader.NodeType == XmlNodeType.Element)
				{
					string childNodeName = reader.Name;
					UserCareInformation userCareInformation;
					switch (childNodeName)
					{
						case "user-care-information":
							userCareInformation = new UserCareInformation(_document, this);
							userCareInformation.ReadFrom(reader);
							_userCareInformations.Add(userCareInformation);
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
				name = "user-care-list";
			}
			writer.WriteStartElement(name);
			// Attribute writing must come right after WriteStartElement, before any entry, as
			// XmlWriter refuses attributes once content has begun.
			this.OnAppendAttributes(writer);


			foreach (UserCareInformation userCareInformation in _userCareInformations)
			{
				userCareInformation.WriteTo(writer, "user-care-information");
			}

			// Extra children are written after all entries and before the end tag.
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
			// Closing flushes buffered output into the builder, so the string is read only
			// afterwards.
			writer.Close();

			return stringBuilder.ToString();
		}

		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// Invoked per attribute with the shared context; the default ignores it, so attributes are
		/// lost unless overridden.
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		protected virtual void OnReadChildNode(System.Xml.XmlNode node, Hashtable context)
		{
		}

		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, Hashtable context)
		{
			// Consumes the unknown element entirely and leaves the reader on the next node;
			// overrides must move past the element too, since ReadFrom does not call Read after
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

	/// <summary>
	/// Concrete type whose constructors only pass the optional document and parent to
	/// UserCareListBase.
	/// </summary>
	[Serializable]
	public class UserCareList : UserCareListBase
	{
		public UserCareList()
		{ }

		public UserCareList(IXmlDocument document) : base(document) { }

		public UserCareList(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
	}
}
