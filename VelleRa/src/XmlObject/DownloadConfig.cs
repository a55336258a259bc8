using System;
using System.IO;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace VelleRa.XmlObject
{
	#region Base class for <XmlNode "DownloadConfig"/>

	/// <summary>
	/// 存放程序的命名常量: Xml节点的名称, 从XML模式文件中获得
	/// ClassName implements the <XmlNode "DownloadConfig"/> element defined in the .stx file.
	/// 
	/// Documentation of this schema element:
	///   任务配置文件
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>
		/// Element names used for both reading and writing. Comparisons are case-sensitive, so
		/// changing a value stops existing files from loading that element. Being const, the values
		/// are copied into calling assemblies at compile time, and those must be rebuilt after a
		/// change.
		/// </summary>
		public const string DownloadConfig = "DownloadConfig";
		public const string TaskList = "TaskList";
		public const string TaskItem = "TaskItem";
		public const string AtomicTaskList = "AtomicTaskList";
		public const string AtomicTaskItem = "AtomicTaskItem";
		public const string Settings = "Settings";
	}

	/// <summary>
	/// 存放程序的命名常量: Xml节点属性的名称, 从XML模式文件中获得
	/// ClassName implements the <XmlNode "DownloadConfig"/> element defined in the .stx file.
	/// 
	/// Documentation of this schema element:
	///   任务配置文件
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>
		/// Attribute names shared by every element type. The same case-sensitive rule applies, and
		/// Settings requires the last eight on every load.
		/// </summary>
		public const string Guid = "Guid";
		public const string LocalPath = "LocalPath";
		public const string Url = "Url";
		public const string Authenticate = "Authenticate";
		public const string UserName = "UserName";
		public const string Password = "Password";
		public const string RemoteName = "RemoteName";
		public const string Size = "Size";
		public const string MimeType = "MimeType";
		public const string AcceptRange = "AcceptRange";
		public const string CreateDate = "CreateDate";
		public const string FinishedSize = "FinishedSize";
		public const string State = "State";
		public const string AutoOpen = "AutoOpen";
		public const string AutoDel = "AutoDel";
		public const string Cookie = "Cookie";
		public const string Id = "Id";
		public const string StartIndex = "StartIndex";
		public const string CurrentIndex = "CurrentIndex";
		public const string EndIndex = "EndIndex";
		public const string IsFinished = "IsFinished";
		public const string DefaultFolder = "DefaultFolder";
		public const string PieceSize = "PieceSize";
		public const string BufferSize = "BufferSize";
		public const string MaxCoCurrentTaskNum = "MaxCoCurrentTaskNum";
		public const string MaxSpeed = "MaxSpeed";
		public const string RetryDelay = "RetryDelay";
		public const string MaxThreadEachTask = "MaxThreadEachTask";
		public const string MaxRetryNum = "MaxRetryNum";
	}

	/// <summary>
	/// DownloadConfigBase 是自动生成的, 不建议修改或继承这个类
	/// <para>
	/// ClassName implements the <XmlNode "DownloadConfig"/> element defined in the .stx file.
	/// </para>
	/// <para>
	/// Documentation of this schema element:
	///   任务配置文件
	/// </para>
	/// </summary>
	[Serializable]
	public abstract class DownloadConfigBase : IXmlDocument, IXmlNode
	{
		#region Members

		IXmlDocument _document;
		IXmlNode _parent;
		TaskList _taskList;
		Settings _settings;

		#endregion

		#region Properties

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
		/// Child Node: TaskList
		/// </summary>
		public TaskList TaskList
		{
			get { return _taskList; }
			set { _taskList = value; }
		}
		
		/// <summary>
		/// Child Node: Settings
		/// </summary>
		public Settings Settings
		{
			get { return _settings; }
			set { _settings = value; }
		}
		
		#endregion
		
		#region Constructors

		/// <summary>
		/// 构造一个新实例
		/// </summary>
		public DownloadConfigBase()
		{
			// The root object is its own document, so children created while parsing receive this
			// object as both document and parent.
			_document = this;
		}

		/// <summary>
		/// 构造一个新实例
		/// </summary>
		/// <param name="document">此对象所属的文档</param>
		public DownloadConfigBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// 构造一个新实例
		/// </summary>
		/// <param name="document">此对象所属的文档</param>
		/// <param name="parent">此对象的父亲节点</param>
		public DownloadConfigBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#endregion

		#region Methods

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

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			// The root element defines no attributes of its own; every attribute goes to
			// OnReadAttribute.
			foreach (XmlAttribute attr in node.Attributes)
			{
				string attrName = attr.Name;
				OnReadAttribute(attr.Name, attr.Value, context);
			}

			foreach (XmlNode child in node.ChildNodes)
			{
				string childNodeName = child.Name;
				// A repeated TaskList or Settings element replaces the earlier one. An absent one
				// leaves the existing property as it was, since nothing is cleared before parsing.
				switch(childNodeName)
				{
					case XmlNodeNameBase.TaskList:
						_taskList = new TaskList(_document, this);
						_taskList.FromXmlNode(child);
						break;

					case XmlNodeNameBase.Settings:
						_settings = new Settings(_document, this);
						_settings.FromXmlNode(child);
						break;

					default:
						OnReadChildNode(child, context);
						break;
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// 将本对象转为XmlNode节点
		/// </summary>
		/// <param name="doc">XmlDocument对象</param>
		/// <param name="name">XML节点的名称, 默认值: DownloadConfig</param>
		/// <returns>转换后的XmlNode节点</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
			{
				name = "DownloadConfig";
			}

			XmlElement xmlNode;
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

			// Null children are omitted, so a config with neither child produces an empty element.
			if (_taskList != null)
			{
				xmlNode.AppendChild( _taskList.ToXmlNode(doc, XmlNodeNameBase.TaskList) );
			}

			if (_settings != null)
			{
				xmlNode.AppendChild( _settings.ToXmlNode(doc, XmlNodeNameBase.Settings) );
			}

			return xmlNode;
		}

		/// <summary>
		/// 将本对象转为XmlDocument文档
		/// </summary>
		/// <returns>XmlDocument文档</returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
			// ToXmlNode leaves the element unattached when given a document, so it is appended
			// here as the root.
			doc.AppendChild(this.ToXmlNode(doc, null));
			return doc;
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

			// Captured before moving to the attributes; after that the reader reports the
			// attribute's name and gives IsEmptyElement as false.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context[("_NodeName")] = nodeName;

			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				string attrName = reader.Name;
				OnReadAttribute(reader.Name, reader.Value, context);
			}

			if (isEmptyElement)
			{
				OnAfterParse(context);
				return;
			}

			// Known children are consumed by their own ReadFrom, which leaves the reader inside or
			// at the end of that child, so a normal Read moves on. Only the Skip path sets the
			// flag, because Skip has already advanced to the next node.
			bool forceSkipRead = false;
			while (forceSkipRead || reader.Read())
			{
				forceSkipRead = false;
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}

				if (reader.NodeType == XmlNodeType.Element)
				{
					string childNodeName = reader.Name;
					switch(childNodeName)
					{
						case XmlNodeNameBase.TaskList:
							_taskList = new TaskList(_document, this);
							_taskList.ReadFrom(reader);
							break;

						case XmlNodeNameBase.Settings:
							_settings = new Settings(_document, this);
							_settings.ReadFrom(reader);
							break;

						default:
							OnReadChildNode(reader, context);
							forceSkipRead = true;
							break;
					}
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// 将本对象转为Xml, 写入到XmlWriter中
		/// </summary>
		/// <param name="writer">XmlWriter对象</param>
		/// <param name="name">XML节点的名称, 默认值: DownloadConfig</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			if (name == null || name.Length < 1)
			{
				name = "DownloadConfig";
			}

			writer.WriteStartElement(name);

			// Must come before any child is written, since attributes can be added only while the
			// start tag is open.
			OnAppendAttributes(writer);

			if (_taskList != null)
			{
				_taskList.WriteTo(writer, XmlNodeNameBase.TaskList);
			}

			if (_settings != null)
			{
				_settings.WriteTo(writer, XmlNodeNameBase.Settings);
			}

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// 从流中读取Xml, 装到本对象中
		/// </summary>
		/// <param name="stream">流对象</param>
		public virtual void Load(Stream stream)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// A null resolver stops the reader from fetching DTDs or external entities the
			// document refers to.
			reader.XmlResolver = null;
			// MoveToContent skips the declaration, whitespace and comments to reach the root
			// element. Its name is not checked, so any root is read as a DownloadConfig.
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// 从文件中读取Xml, 装到本对象中
		/// </summary>
		/// <param name="fileName">文件名</param>
		public virtual void Load(string fileName)
		{
			// Opens the file read-only with FileShare.Read and a 1 MB buffer (1024 * 1024 =
			// 1048576 bytes). A missing file throws FileNotFoundException.
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024))
			{
				XmlTextReader reader = new XmlTextReader( stream );
				try
				{
					reader.XmlResolver = null;
					reader.MoveToContent();
					this.ReadFrom(reader);
				}
				finally
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// 从文本中读取Xml, 装到本对象中
		/// </summary>
		/// <param name="txtReader">文本对象</param>
		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader = new XmlTextReader(txtReader);
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// 从字符串中读取Xml, 装到本对象中
		/// </summary>
		/// <param name="xml">字符串对象</param>
		public virtual void LoadXml(string xml)
		{
			// A null xml throws ArgumentNullException from the StringReader constructor.
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom(reader);
		}

		/// <summary>
		/// 将本对象转为Xml, 写入到字符串中
		/// </summary>
		/// <returns>转换后的字符串</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);

			WriteTo(writer, null);

			// Close flushes the writer into the StringBuilder, so sb is read only after it.
			writer.Close();

			return (sb.ToString());
		}

		#endregion

		#region Overridables

		/// <summary>
		/// 处理 DownloadConfigBase 这个XML节点之前
		/// </summary>
		/// <param name="context">哈希表上下文对象</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// 读取 DownloadConfigBase 的属性
		/// </summary>
		/// <param name="name">属性的名称</param>
		/// <param name="value">属性的值</param>
		/// <param name="context">哈希表上下文对象</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		/// <summary>
		/// 读取 DownloadConfigBase 的子节点
		/// </summary>
		/// <param name="node">子节点的对象</param>
		/// <param name="context">哈希表上下文对象</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// 读取 DownloadConfigBase 的子节点
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="context">哈希表上下文对象</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			reader.Skip();
		}

		/// <summary>
		/// 处理 DownloadConfigBase 这个XML节点之后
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
	/// DownloadConfig 是自动生成的, 如果想向XML的节点增加功能, 请修改此类
	/// <para>
	/// ClassName implements the <XmlNode "DownloadConfig"/> element defined in the .stx file.
	/// </para>
	/// <para>
	/// Documentation of this schema element:
	///   任务配置文件
	/// </para>
	/// </summary>
	[Serializable]
	public class DownloadConfig : DownloadConfigBase
	{
		/// <summary>
		/// 构造一个新实例
		/// </summary>
		public DownloadConfig()
		{
		}

		/// <summary>
		/// 构造一个新实例
		/// </summary>
		/// <param name="document">此对象所属的文档</param>
		public DownloadConfig(IXmlDocument document)
			: base(document)
		{
		}

		/// <summary>
		/// 构造一个新实例
		/// </summary>
		/// <param name="document">此对象所属的文档</param>
		/// <param name="parent">此对象的父亲节点</param>
		public DownloadConfig(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
	}

	#endregion
}
