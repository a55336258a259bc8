/*
 * Maps a Settings XML element to an object holding download settings: default folder, piece and
 * buffer sizes, task concurrency, speed and retry limits. Two read paths, FromXmlNode over a DOM
 * node and ReadFrom over a forward-only XmlReader, apply the same rules: each of the eight known
 * attributes is required, the integer ones go through int.Parse, and any other attribute or child
 * goes to the overridable On* hooks. Two write paths, ToXmlNode and WriteTo, pass all eight
 * attributes to the writer helpers, and ToString goes through WriteTo. DownloadConfigBase builds
 * this object with its own document and itself as parent, then calls the matching read method.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace VelleRa.XmlObject
{
	#region 类型声明

	/// <summary>
	/// SettingsBase 是自动生成的, 不建议修改或继承这个类
	/// </summary>
	[Serializable]
	public abstract class SettingsBase : IXmlNode
	{
		#region 成员声明

		/// <summary>
		/// The document this node belongs to, set by a constructor; neither read path changes it.
		/// </summary>
		IXmlDocument _document;
		/// <summary>
		/// The enclosing node, such as DownloadConfigBase when it builds this object while reading;
		/// null when constructed without one.
		/// </summary>
		IXmlNode _parent;
		string _defaultFolder;
		int _pieceSize;
		int _bufferSize;
		int _maxCoCurrentTaskNum;
		int _maxSpeed;
		int _retryDelay;
		int _maxThreadEachTask;
		/// <summary>
		/// The default of 5 only lasts for objects built in code: both read paths require
		/// MaxRetryNum, so a successful parse always overwrites it.
		/// </summary>
		int _maxRetryNum = 5;

		#endregion

		#region 公共属性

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
		/// Attribute: DefaultFolder
		/// </summary>
		public string DefaultFolder
		{
			get { return _defaultFolder; }
			set { _defaultFolder = value; }
		}
		
		/// <summary>
		/// Attribute: PieceSize
		/// </summary>
		public int PieceSize
		{
			get { return _pieceSize; }
			set { _pieceSize = value; }
		}
		
		/// <summary>
		/// Attribute: BufferSize
		/// </summary>
		public int BufferSize
		{
			get { return _bufferSize; }
			set { _bufferSize = value; }
		}
		
		/// <summary>
		/// Attribute: MaxCoCurrentTaskNum
		/// </summary>
		public int MaxCoCurrentTaskNum
		{
			get { return _maxCoCurrentTaskNum; }
			set { _maxCoCurrentTaskNum = value; }
		}
		
		/// <summary>
		/// Attribute: MaxSpeed
		/// </summary>
		public int MaxSpeed
		{
			get { return _maxSpeed; }
			set { _maxSpeed = value; }
		}
		
		/// <summary>
		/// Attribute: RetryDelay
		/// </summary>
		public int RetryDelay
		{
			get { return _retryDelay; }
			set { _retryDelay = value; }
		}
		
		/// <summary>
		/// Attribute: MaxThreadEachTask
		/// </summary>
		public int MaxThreadEachTask
		{
			get { return _maxThreadEachTask; }
			set { _maxThreadEachTask = value; }
		}
		
		/// <summary>
		/// Attribute: MaxRetryNum
		/// </summary>
		public int MaxRetryNum
		{
			get { return _maxRetryNum; }
			set { _maxRetryNum = value; }
		}
		
		#endregion
		
		#region 构造函数

		/// <summary>
		/// 构造一个新实例
		/// </summary>
		public SettingsBase()
		{
		}

		/// <summary>
		/// 构造一个新实例
		/// </summary>
		/// <param name="document">此对象所属的文档</param>
		public SettingsBase(IXmlDocument document)
		{
			// Parent stays null here; the parameterless constructor leaves both Document and
			// Parent null.
			_document = document;
		}

		/// <summary>
		/// 构造一个新实例
		/// </summary>
		/// <param name="document">此对象所属的文档</param>
		/// <param name="parent">此对象的父亲节点</param>
		public SettingsBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#endregion

		#region 公共方法

		/// <summary>
		/// 将输入的XmlNode节点转为对象
		/// </summary>
		/// <param name="node">XmlNode对象</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			// The context table carries the element name under "_NodeName" and is shared by every
			// hook of this one parse, so an override can pass state from OnBeforeParse through to
			// OnAfterParse.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			// Runs before any attribute is applied, so the hook sees the values the object held
			// before this parse.
			OnBeforeParse(context);


			// Presence flags are checked only after all attributes are read, so the first missing
			// attribute reported follows the fixed order below, not document order.
			bool Attribute_DefaultFolder_Exists = false;
			bool Attribute_PieceSize_Exists = false;
			bool Attribute_BufferSize_Exists = false;
			bool Attribute_MaxCoCurrentTaskNum_Exists = false;
			bool Attribute_MaxSpeed_Exists = false;
			bool Attribute_RetryDelay_Exists = false;
			bool Attribute_MaxThreadEachTask_Exists = false;
			bool Attribute_MaxRetryNum_Exists = false;

			foreach (XmlAttribute attr in node.Attributes)
			{
				// Any exception in this block, from int.Parse or from an OnReadAttribute override,
				// is rethrown as an invalid-attribute error naming the element, the attribute and
				// its value.
				try
				{
					switch(attr.Name)
					{
						case XmlNodeAttrBase.DefaultFolder:
							// Taken verbatim; an empty value still counts as present.
							_defaultFolder = attr.Value;
							Attribute_DefaultFolder_Exists = true;
							break;

						case XmlNodeAttrBase.PieceSize:
							// int.Parse accepts surrounding whitespace and a sign, so " 512 "
							// gives 512 and "-1" gives -1; "4k" or a value beyond Int32 such as
							// "3000000000" throws and is wrapped below. No range is checked.
							_pieceSize = int.Parse(attr.Value);
							Attribute_PieceSize_Exists = true;
							break;

						case XmlNodeAttrBase.BufferSize:
							_bufferSize = int.Parse(attr.Value);
							Attribute_BufferSize_Exists = true;
							break;

						case XmlNodeAttrBase.MaxCoCurrentTaskNum:
							_maxCoCurrentTaskNum = int.Parse(attr.Value);
							Attribute_MaxCoCurrentTaskNum_Exists = true;
							break;

						case XmlNodeAttrBase.MaxSpeed:
							_maxSpeed = int.Parse(attr.Value);
							Attribute_MaxSpeed_Exists = true;
							break;

						case XmlNodeAttrBase.RetryDelay:
							_retryDelay = int.Parse(attr.Value);
							Attribute_RetryDelay_Exists = true;
							break;

						case XmlNodeAttrBase.MaxThreadEachTask:
							_maxThreadEachTask = int.Parse(attr.Value);
							Attribute_MaxThreadEachTask_Exists = true;
							break;

						case XmlNodeAttrBase.MaxRetryNum:
							_maxRetryNum = int.Parse(attr.Value);
							Attribute_MaxRetryNum_Exists = true;
							break;

						default:
							// Attributes outside the known eight go to the hook, which ignores
							// them by default.
							OnReadAttribute(attr.Name, attr.Value, context);
							break;
					}
				}
				catch (Exception exp)
				{
					throw StxdParsingException.CreateInvalidAttribute(node.Name, attr.Name, attr.Value, exp);
				}
			}

			// Fields set from attributes already read are not restored when this throws, so the
			// object may hold a mix of old and new values.
			if ( ! Attribute_DefaultFolder_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, XmlNodeAttrBase.DefaultFolder);
			}

			if ( ! Attribute_PieceSize_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, XmlNodeAttrBase.PieceSize);
			}

			if ( ! Attribute_BufferSize_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, XmlNodeAttrBase.BufferSize);
			}

			if ( ! Attribute_MaxCoCurrentTaskNum_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, XmlNodeAttrBase.MaxCoCurrentTaskNum);
			}

			if ( ! Attribute_MaxSpeed_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, XmlNodeAttrBase.MaxSpeed);
			}

			if ( ! Attribute_RetryDelay_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, XmlNodeAttrBase.RetryDelay);
			}

			if ( ! Attribute_MaxThreadEachTask_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, XmlNodeAttrBase.MaxThreadEachTask);
			}

			if ( ! Attribute_MaxRetryNum_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, XmlNodeAttrBase.MaxRetryNum);
			}



			// ChildNodes includes text, whitespace and comment nodes as well as elements; all of
			// them are handed to the hook, which ignores them by default.
			foreach (XmlNode child in node.ChildNodes)
			{
				string childNodeName = child.Name;

				OnReadChildNode(child, context);
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// 将本对象转为XmlNode节点
		/// </summary>
		/// <param name="doc">XmlDocument对象</param>
		/// <param name="name">XML节点的名称, 默认值: Settings</param>
		/// <returns>转换后的XmlNode节点</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "Settings".
			if (name == null || name.Length < 1)
			{
				name = "Settings";
			}

			XmlElement xmlNode;
			// With no document given, a new one is created and the element becomes its root; with
			// a document, the element is only created in it and the caller must append it, as
			// DownloadConfigBase does.
			if (doc == null)
			{
				doc = new XmlDocument();
				xmlNode = doc.CreateElement(name);
				doc.AppendChild(xmlNode);
			}
			else
			{
				xmlNode = doc.CreateElement(name);
			}

			// Each of the eight attributes is passed to AddAttribute on every call, with no check
			// of its value. This path calls neither OnAppendAttributes nor OnAppendChildNodes.
			DomHelper.AddAttribute(xmlNode, XmlNodeAttrBase.DefaultFolder, TypeConvert.ToString(_defaultFolder));
			DomHelper.AddAttribute(xmlNode, XmlNodeAttrBase.PieceSize, TypeConvert.ToString(_pieceSize));
			DomHelper.AddAttribute(xmlNode, XmlNodeAttrBase.BufferSize, TypeConvert.ToString(_bufferSize));
			DomHelper.AddAttribute(xmlNode, XmlNodeAttrBase.MaxCoCurrentTaskNum, TypeConvert.ToString(_maxCoCurrentTaskNum));
			DomHelper.AddAttribute(xmlNode, XmlNodeAttrBase.MaxSpeed, TypeConvert.ToString(_maxSpeed));
			DomHelper.AddAttribute(xmlNode, XmlNodeAttrBase.RetryDelay, TypeConvert.ToString(_retryDelay));
			DomHelper.AddAttribute(xmlNode, XmlNodeAttrBase.MaxThreadEachTask, TypeConvert.ToString(_maxThreadEachTask));
			DomHelper.AddAttribute(xmlNode, XmlNodeAttrBase.MaxRetryNum, TypeConvert.ToString(_maxRetryNum));

			return xmlNode;
		}

		/// <summary>
		/// 从XmlReader中读取Xml, 装到本对象中
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Both values are read while the reader is still on the element; after
			// MoveToNextAttribute it sits on an attribute, where Name is the attribute name and
			// IsEmptyElement is false.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context[("_NodeName")] = nodeName;

			OnBeforeParse(context);


			bool Attribute_DefaultFolder_Exists = false;
			bool Attribute_PieceSize_Exists = false;
			bool Attribute_BufferSize_Exists = false;
			bool Attribute_MaxCoCurrentTaskNum_Exists = false;
			bool Attribute_MaxSpeed_Exists = false;
			bool Attribute_RetryDelay_Exists = false;
			bool Attribute_MaxThreadEachTask_Exists = false;
			bool Attribute_MaxRetryNum_Exists = false;

			while (reader.MoveToNextAttribute())
			{
				try
				{
					switch(reader.Name)
					{
						case XmlNodeAttrBase.DefaultFolder:
							_defaultFolder = reader.Value;
							Attribute_DefaultFolder_Exists = true;
							break;

						case XmlNodeAttrBase.PieceSize:
							_pieceSize = int.Parse(reader.Value);
							Attribute_PieceSize_Exists = true;
							break;

						case XmlNodeAttrBase.BufferSize:
							_bufferSize = int.Parse(reader.Value);
							Attribute_BufferSize_Exists = true;
							break;

						case XmlNodeAttrBase.MaxCoCurrentTaskNum:
							_maxCoCurrentTaskNum = int.Parse(reader.Value);
							Attribute_MaxCoCurrentTaskNum_Exists = true;
							break;

						case XmlNodeAttrBase.MaxSpeed:
							_maxSpeed = int.Parse(reader.Value);
							Attribute_MaxSpeed_Exists = true;
							break;

						case XmlNodeAttrBase.RetryDelay:
							_retryDelay = int.Parse(reader.Value);
							Attribute_RetryDelay_Exists = true;
							break;

						case XmlNodeAttrBase.MaxThreadEachTask:
							_maxThreadEachTask = int.Parse(reader.Value);
							Attribute_MaxThreadEachTask_Exists = true;
							break;

						case XmlNodeAttrBase.MaxRetryNum:
							_maxRetryNum = int.Parse(reader.Value);
							Attribute_MaxRetryNum_Exists = true;
							break;

						default:
							OnReadAttribute(reader.Name, reader.Value, context);
							break;
					}
				}
				catch (Exception exp)
				{
					// The reader is still on the failing attribute here, so reader.Name and
					// reader.Value name it, while nodeName supplies the element.
					throw StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, exp);
				}
			}

			// Same fixed-order checks as FromXmlNode; fields already assigned in the loop above
			// are kept when one of these throws.
			if ( ! Attribute_DefaultFolder_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, XmlNodeAttrBase.DefaultFolder);
			}

			if ( ! Attribute_PieceSize_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, XmlNodeAttrBase.PieceSize);
			}

			if ( ! Attribute_BufferSize_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, XmlNodeAttrBase.BufferSize);
			}

			if ( ! Attribute_MaxCoCurrentTaskNum_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, XmlNodeAttrBase.MaxCoCurrentTaskNum);
			}

			if ( ! Attribute_MaxSpeed_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, XmlNodeAttrBase.MaxSpeed);
			}

			if ( ! Attribute_RetryDelay_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, XmlNodeAttrBase.RetryDelay);
			}

			if ( ! Attribute_MaxThreadEachTask_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, XmlNodeAttrBase.MaxThreadEachTask);
			}

			if ( ! Attribute_MaxRetryNum_Exists)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, XmlNodeAttrBase.MaxRetryNum);
			}



			// An empty element such as <Settings .../> has no content and no end tag, so reading
			// on would consume the parent's following nodes.
			if (isEmptyElement)
			{
				OnAfterParse(context);
				return;
			}

			
			// forceSkipRead lets the loop examine the node a hook left the reader on without
			// another Read. Example: for <Settings ...><A/><B/></Settings>, Read reaches A, Skip
			// moves to B, and B is then checked directly; calling Read instead would jump past B.
			bool forceSkipRead = false;
			while (forceSkipRead || reader.Read())
			{
				forceSkipRead = false;
				// This is the element's own end tag, since child elements are consumed whole by
				// the hook; the reader is left on it for the caller to move past.
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}

				if (reader.NodeType == XmlNodeType.Element)
				{
					string childNodeName = reader.Name;

					// An override must leave the reader beyond the child element, as Skip does; if
					// it does not move the reader, the same element is handed to it again.
					OnReadChildNode(reader, context);
					forceSkipRead = true;
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// 将本对象转为Xml, 写入到XmlWriter中
		/// </summary>
		/// <param name="writer">XmlWriter对象</param>
		/// <param name="name">XML节点的名称, 默认值: Settings</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			if (name == null || name.Length < 1)
			{
				name = "Settings";
			}

			writer.WriteStartElement(name);

			// Written in the same fixed order as ToXmlNode, ahead of any hook output.
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.DefaultFolder, TypeConvert.ToString(_defaultFolder));
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.PieceSize, TypeConvert.ToString(_pieceSize));
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.BufferSize, TypeConvert.ToString(_bufferSize));
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.MaxCoCurrentTaskNum, TypeConvert.ToString(_maxCoCurrentTaskNum));
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.MaxSpeed, TypeConvert.ToString(_maxSpeed));
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.RetryDelay, TypeConvert.ToString(_retryDelay));
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.MaxThreadEachTask, TypeConvert.ToString(_maxThreadEachTask));
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.MaxRetryNum, TypeConvert.ToString(_maxRetryNum));

			// XmlWriter requires attributes before any child content, so this hook must run before
			// OnAppendChildNodes.
			OnAppendAttributes(writer);

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// 将本对象转为Xml, 写入到字符串中
		/// </summary>
		/// <returns>转换后的字符串</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			// No indentation and no XML declaration, so the result is the bare element text on one
			// line.
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);

			WriteTo(writer, null);

			// Close flushes buffered output into the StringBuilder; reading sb before this could
			// return incomplete XML.
			writer.Close();

			return (sb.ToString());
		}

		#endregion

		#region 可在子类中重载的方法

		/// <summary>
		/// 处理 SettingsBase 这个XML节点之前
		/// </summary>
		/// <param name="context">哈希表上下文对象</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// 读取 SettingsBase 的属性
		/// </summary>
		/// <param name="name">属性的名称</param>
		/// <param name="value">属性的值</param>
		/// <param name="context">哈希表上下文对象</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		/// <summary>
		/// 读取 SettingsBase 的子节点
		/// </summary>
		/// <param name="node">子节点的对象</param>
		/// <param name="context">哈希表上下文对象</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// 读取 SettingsBase 的子节点
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="context">哈希表上下文对象</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip moves past the whole child element, subtree included, landing on the following
			// node, which is why ReadFrom then examines that node without reading again.
			reader.Skip();
		}

		/// <summary>
		/// 处理 SettingsBase 这个XML节点之后
		/// </summary>
		/// <param name="context">哈希表上下文对象</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		/// <summary>
		/// 保存属性之前
		/// 在这个函数里面向XML文档添加属性
		/// </summary>
		/// <param name="writer">XmlWriter对象</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// 保存子节点之前
		/// 在这个函数里面向XML文档添加子节点
		/// </summary>
		/// <param name="writer">XmlWriter对象</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}

		#endregion

	}

	/// <summary>
	/// Settings 是自动生成的, 如果想向XML的节点增加功能, 请修改此类
	/// </summary>
	[Serializable]
	public class Settings : SettingsBase
	{
		/// <summary>
		/// 构造一个新实例
		/// </summary>
		public Settings()
		{
		}

		/// <summary>
		/// 构造一个新实例
		/// </summary>
		/// <param name="document">此对象所属的文档</param>
		public Settings(IXmlDocument document)
			: base(document)
		{

		}

		/// <summary>
		/// 构造一个新实例
		/// </summary>
		/// <param name="document">此对象所属的文档</param>
		/// <param name="parent">此对象的父亲节点</param>
		public Settings(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
	}

	#endregion
}
