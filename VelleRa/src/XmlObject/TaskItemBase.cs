/*
 * Maps one download task to and from an XML element, either through a DOM node (FromXmlNode and
 * ToXmlNode) or through a streaming reader and writer (ReadFrom and WriteTo). Both read paths
 * apply the same attribute rules: twelve attributes are required and four are optional. Unknown
 * attributes and child elements go to protected virtual hooks, which share a per-parse Hashtable
 * whose "_NodeName" entry holds the element name. A nested AtomicTaskList is built with this
 * object's document and with this object as its parent. ToString renders the streaming form
 * without indentation or an XML declaration.
 */
using System;
using System.Runtime;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace VelleRa.XmlObject
{
	/// <summary>
	/// Abstract base for TaskItem; subclasses extend parsing and writing only through the On* hooks
	/// at the end, because the four XML methods handle the fixed attributes themselves.
	/// </summary>
	[Serializable()]
	public abstract class TaskItemBase : Kumaraji.Xml.Stxd.IXmlNode
	{
		#region 模型的字段

		/// <summary>
		/// Starts at DateTime.MinValue, so an object that was never parsed or assigned writes that
		/// value as its CreateDate attribute.
		/// </summary>
		private DateTime _createDate = DateTime.MinValue;
		/// Cookies
		private string _cookie = string.Empty;

		#endregion

		#region 模型的属性

		/// <summary>
		/// Document and Parent come only from the constructors or the setters and are never read
		/// from or written to XML; parsing passes them on to a nested AtomicTaskList.
		/// </summary>
		private IXmlDocument _document = null;
		virtual public Kumaraji.Xml.Stxd.IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}
		private IXmlNode _parent = null;
		virtual public Kumaraji.Xml.Stxd.IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		/// 唯一标志
		private string _guid;
		public string Guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		/// 本地存储路径。目录存储，目录+文件名存储，文件存储
		private string _localPath;
		public string LocalPath
		{
			get { return _localPath; }
			set { _localPath = value; }
		}
		/// 下载的Url
		private string _url;
		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}
		/// 服务器是否需要验证
		private bool _authenticate;
		public bool Authenticate
		{
			get { return _authenticate; }
			set { _authenticate = value; }
		}
		/// 用户名
		private string _userName;
		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		/// 密码
		private string _password;
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}
		/// 远程文件名，如果存在字符集，则已被Encoded
		private string _remoteName;
		public string RemoteName
		{
			get { return _remoteName; }
			set { _remoteName = value; }
		}
		/// 文件大小
		private long _size;
		public long Size
		{
			get { return _size; }
			set { _size = value; }
		}
		/// 文件类型
		private string _mimeType;
		public string MimeType
		{
			get { return _mimeType; }
			set { _mimeType = value; }
		}
		/// 是否支持断点续传
		private bool _acceptRange;
		public bool AcceptRange
		{
			get { return _acceptRange; }
			set { _acceptRange = value; }
		}
		/// 创建时间
		public DateTime CreateDate
		{
			get { return _createDate; }
			set { _createDate = value; }
		}
		/// 已下载的大小
		private long _finishedSize;
		public long FinishedSize
		{
			get { return _finishedSize; }
			set { _finishedSize = value; }
		}
		/// 任务状态，1启动，4正在下载，8停止，16完成，128错误，1024回收站
		private int _state;
		public int State
		{
			get { return _state; }
			set { _state = value; }
		}
		/// 自动打开
		private bool _autoOpen;
		public bool AutoOpen
		{
			get { return _autoOpen; }
			set { _autoOpen = value; }
		}
		/// 自动删除
		private bool _autoDel;
		public bool AutoDel
		{
			get { return _autoDel; }
			set { _autoDel = value; }
		}
		/// Cookies
		public string Cookie
		{
			get { return _cookie; }
			set { _cookie = value; }
		}
		/// 原子任务列表
		private AtomicTaskList _atomicTaskList = null;
		/// <summary>
		/// Stays null until an AtomicTaskList child is parsed or the property is assigned; while it
		/// is null, neither ToXmlNode nor WriteTo emits that child element.
		/// </summary>
		public AtomicTaskList AtomicTaskList
		{
			get { return _atomicTaskList; }
			set { _atomicTaskList = value; }
		}

		#endregion

		#region 模型的构造器

		/// 一个无任何设置的构造器
		public TaskItemBase()
		{
		}

		/// 最简单的构造器，它仅仅将引发该构造器的 doc 收入囊中
		public TaskItemBase(IXmlDocument document)
		{
			_document = document;
		}

		/// 通用构造器，收入囊中的不仅仅是发生该构造器的 docuemnt，还有它的父亲
		public TaskItemBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#endregion
		
		#region IStxdNode 成员

		/// <summary>
		/// Fields are overwritten as each attribute is read, so an optional attribute that is
		/// absent (LocalPath, AutoOpen, AutoDel, Cookie) keeps whatever value the object held
		/// before the call.
		/// </summary>
		virtual public void FromXmlNode(XmlNode node)
		{
			if(null == node) throw new ArgumentNullException("node");

			// One context table lives for the whole parse and is handed to every hook, so a
			// subclass can carry state from OnBeforeParse through to OnAfterParse.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			// Flags exist only for the twelve required attributes; the four optional ones are
			// assigned without being tracked.
			bool GuidSpecified	= false;
			bool UrlSpecified	= false;
			bool AuthenticateSpecified	= false;
			bool UserNameSpecified	= false;
			bool PasswordSpecified	= false;
			bool RemoteNameSpecified	= false;
			bool SizeSpecified	= false;
			bool MimeTypeSpecified	= false;
			bool AcceptRangeSpecified	= false;
			bool CreateDateSpecified	= false;
			bool FinishedSizeSpecified	= false;
			bool StateSpecified	= false;

			// The node must be an element, because XmlNode.Attributes is null for other node
			// types.
			foreach(XmlAttribute attribute in node.Attributes)
			{
				// Any exception, whether from a Parse call or from OnReadAttribute, is rethrown
				// with the element name, attribute name and raw value; for example,
				// Authenticate="1" makes bool.Parse fail, because bool.Parse accepts only true or
				// false in any letter case. Fields that were set before the failure keep their new
				// values.
				try
				{
					switch(attribute.Name)
					{
						case "Guid":
							_guid = attribute.Value;
							GuidSpecified = true;
							break;
						case "LocalPath":
							_localPath = attribute.Value;
							break;
						case "Url":
							_url = attribute.Value;
							UrlSpecified = true;
							break;
						case "Authenticate":
							_authenticate = bool.Parse(attribute.Value);
							AuthenticateSpecified = true;
							break;
						case "UserName":
							_userName = attribute.Value;
							UserNameSpecified = true;
							break;
						case "Password":
							_password = attribute.Value;
							PasswordSpecified = true;
							break;
						case "RemoteName":
							_remoteName = attribute.Value;
							RemoteNameSpecified = true;
							break;
						case "Size":
							_size = long.Parse(attribute.Value);
							SizeSpecified = true;
							break;
						case "MimeType":
							_mimeType = attribute.Value;
							MimeTypeSpecified = true;
							break;
						case "AcceptRange":
							_acceptRange = bool.Parse(attribute.Value);
							AcceptRangeSpecified = true;
							break;
						case "CreateDate":
							// DateTime.Parse uses the current culture, so a date that was written
							// under one culture may fail or change meaning when it is read under
							// another.
							_createDate = DateTime.Parse(attribute.Value);
							CreateDateSpecified = true;
							break;
						case "FinishedSize":
							_finishedSize = long.Parse(attribute.Value);
							FinishedSizeSpecified = true;
							break;
						case "State":
							_state = int.Parse(attribute.Value);
							StateSpecified = true;
							break;
						case "AutoOpen":
							_autoOpen = bool.Parse(attribute.Value);
							break;
						case "AutoDel":
							_autoDel = bool.Parse(attribute.Value);
							break;
						case "Cookie":
							_cookie = attribute.Value;
							break;
						// Attributes that match no case, including ones in other namespaces, reach
						// the subclass hook instead of raising an error.
						default:
							OnReadAttribute(attribute.Name, attribute.Value, context);
							break;
					}
				}
				catch(Exception e)
				{
					throw StxdParsingException.CreateInvalidAttribute(node.Name, attribute.Name, attribute.Value, e);
				}
			}

			// The presence checks run only after every attribute has been read, so attribute order
			// does not matter; when several attributes are missing, the first in this sequence is
			// reported, e.g. missing Url and State reports Url.
			if(!GuidSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "Guid"); }

			if(!UrlSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "Url"); }

			if(!AuthenticateSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "Authenticate"); }

			if(!UserNameSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "UserName"); }

			if(!PasswordSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "Password"); }

			if(!RemoteNameSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "RemoteName"); }

			if(!SizeSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "Size"); }

			if(!MimeTypeSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "MimeType"); }

			if(!AcceptRangeSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "AcceptRange"); }

			if(!CreateDateSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "CreateDate"); }

			if(!FinishedSizeSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "FinishedSize"); }

			if(!StateSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "State"); }

			// Every child node, including text, whitespace and comment nodes with names such as
			// "#text", falls to OnReadChildNode unless it is named AtomicTaskList; if there are
			// two AtomicTaskList children, the later one replaces the earlier.
			foreach(XmlNode child in node.ChildNodes)
			{
				switch(child.Name)
				{
					case "AtomicTaskList":
						_atomicTaskList = new AtomicTaskList(_document, this);
						_atomicTaskList.FromXmlNode(child);
						break;
					default:
						OnReadChildNode(child, context);
						break;
				}
			} 

			OnAfterParse(context);
		}

		/// <summary>
		/// An empty or null name becomes "TaskItem". Unlike WriteTo, this path never calls
		/// OnAppendAttributes or OnAppendChildNodes, so attributes added by a subclass appear only
		/// in writer output.
		/// </summary>
		virtual public XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			XmlElement node;

			if(name == null || name.Length < 1) name = "TaskItem";
			// With no document supplied, a new one is created and the element becomes its root;
			// with a document supplied, the element is created but left unattached, and the caller
			// must append it.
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

			// The optional attributes use the overload with a fourth argument, matching the four
			// attributes that the parsers treat as optional.
			DomHelper.AddAttribute(node, "Guid", TypeConvert.ToString(_guid));
			DomHelper.AddAttribute(node, "LocalPath", TypeConvert.ToString(_localPath), null);
			DomHelper.AddAttribute(node, "Url", TypeConvert.ToString(_url));
			DomHelper.AddAttribute(node, "Authenticate", TypeConvert.ToString(_authenticate));
			DomHelper.AddAttribute(node, "UserName", TypeConvert.ToString(_userName));
			DomHelper.AddAttribute(node, "Password", TypeConvert.ToString(_password));
			DomHelper.AddAttribute(node, "RemoteName", TypeConvert.ToString(_remoteName));
			DomHelper.AddAttribute(node, "Size", TypeConvert.ToString(_size));
			DomHelper.AddAttribute(node, "MimeType", TypeConvert.ToString(_mimeType));
			DomHelper.AddAttribute(node, "AcceptRange", TypeConvert.ToString(_acceptRange));
			DomHelper.AddAttribute(node, "CreateDate", TypeConvert.ToString(_createDate));
			DomHelper.AddAttribute(node, "FinishedSize", TypeConvert.ToString(_finishedSize));
			DomHelper.AddAttribute(node, "State", TypeConvert.ToString(_state));
			DomHelper.AddAttribute(node, "AutoOpen", TypeConvert.ToString(_autoOpen), "False");
			DomHelper.AddAttribute(node, "AutoDel", TypeConvert.ToString(_autoDel), "False");
			DomHelper.AddAttribute(node, "Cookie", TypeConvert.ToString(_cookie), null);

			if(null != _atomicTaskList)
				node.AppendChild(_atomicTaskList.ToXmlNode(doc, "AtomicTaskList"));

			return node;
		}

		/// <summary>
		/// The reader must be positioned on this element's start tag; when the method returns, the
		/// reader is on the element's end tag, or still on the start element if the element is
		/// empty.
		/// </summary>
		virtual public void ReadFrom(XmlReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");

			// Both values are captured before MoveToNextAttribute, because after that move Name
			// returns the current attribute's name and IsEmptyElement returns false.
			bool empty = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);

			bool GuidSpecified	= false;
			bool UrlSpecified	= false;
			bool AuthenticateSpecified	= false;
			bool UserNameSpecified	= false;
			bool PasswordSpecified	= false;
			bool RemoteNameSpecified	= false;
			bool SizeSpecified	= false;
			bool MimeTypeSpecified	= false;
			bool AcceptRangeSpecified	= false;
			bool CreateDateSpecified	= false;
			bool FinishedSizeSpecified	= false;
			bool StateSpecified	= false;

			while(reader.MoveToNextAttribute())
			{
				try
				{
					switch(reader.Name)
					{
						case "Guid":
							_guid = reader.Value;
							GuidSpecified = true;
							break;
						case "LocalPath":
							_localPath = reader.Value;
							break;
						case "Url":
							_url = reader.Value;
							UrlSpecified = true;
							break;
						case "Authenticate":
							_authenticate = bool.Parse(reader.Value);
							AuthenticateSpecified = true;
							break;
						case "UserName":
							_userName = reader.Value;
							UserNameSpecified = true;
							break;
						case "Password":
							_password = reader.Value;
							PasswordSpecified = true;
							break;
						case "RemoteName":
							_remoteName = reader.Value;
							RemoteNameSpecified = true;
							break;
						case "Size":
							_size = long.Parse(reader.Value);
							SizeSpecified = true;
							break;
						case "MimeType":
							_mimeType = reader.Value;
							MimeTypeSpecified = true;
							break;
						case "AcceptRange":
							_acceptRange = bool.Parse(reader.Value);
							AcceptRangeSpecified = true;
							break;
						case "CreateDate":
							_createDate = DateTime.Parse(reader.Value);
							CreateDateSpecified = true;
							break;
						case "FinishedSize":
							_finishedSize = long.Parse(reader.Value);
							FinishedSizeSpecified = true;
							break;
						case "State":
							_state = int.Parse(reader.Value);
							StateSpecified = true;
							break;
						case "AutoOpen":
							_autoOpen = bool.Parse(reader.Value);
							break;
						case "AutoDel":
							_autoDel = bool.Parse(reader.Value);
							break;
						case "Cookie":
							_cookie = reader.Value;
							break;
						default:
							OnReadAttribute(reader.Name, reader.Value, context);
							break;
					}
				}
				catch(Exception e)
				{
					// Here reader.Name and reader.Value describe the failing attribute, while
					// nodeName keeps the element name captured earlier.
					throw StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, e);
				}
			}

			if(!GuidSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "Guid"); }

			if(!UrlSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "Url"); }

			if(!AuthenticateSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "Authenticate"); }

			if(!UserNameSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "UserName"); }

			if(!PasswordSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "Password"); }

			if(!RemoteNameSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "RemoteName"); }

			if(!SizeSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "Size"); }

			if(!MimeTypeSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "MimeType"); }

			if(!AcceptRangeSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "AcceptRange"); }

			if(!CreateDateSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "CreateDate"); }

			if(!FinishedSizeSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "FinishedSize"); }

			if(!StateSpecified){ throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "State"); }

			// A self-closing element has no content and no end tag, so reading further would
			// consume the content that follows it; the hooks still get OnAfterParse.
			if(empty){ OnAfterParse(context); return; }

			bool skipReadFlag = false;

			// The first Read moves off the last attribute onto the element's first content node;
			// after that, each pass reads the next sibling.
			while(skipReadFlag || reader.Read())
			{
				skipReadFlag = false; // 如果在循环体中设置了 skipReadFlag = true，说明已经读到了新结点，这时候不执行 reader.Read()

				// The first EndElement seen at this level is this element's own end tag, because
				// nested elements are consumed entirely by AtomicTaskList.ReadFrom or by the hook;
				// text and whitespace are ignored here, unlike in FromXmlNode.
				if(reader.NodeType == XmlNodeType.EndElement)
					break;
				if(reader.NodeType == XmlNodeType.Element)
				{
					switch(reader.Name)
					{
						// skipReadFlag stays false here, so the next Read advances from wherever
						// AtomicTaskList.ReadFrom leaves the reader.
						case "AtomicTaskList":
							_atomicTaskList = new AtomicTaskList(_document, this);
							_atomicTaskList.ReadFrom(reader);
							break;
						// The default hook calls Skip, which leaves the reader on the node after
						// the child, so the flag stops the loop's Read from jumping over that
						// node; an override must leave the reader in the same place.
						default:
							OnReadChildNode(reader, context);
							skipReadFlag = true;
							break;
					}
				}
			} 

			OnAfterParse(context);
		}

		/// <summary>
		/// Attributes are written in a fixed order, then AtomicTaskList, then any subclass
		/// children; the writer is neither flushed nor closed, so the caller keeps ownership of it.
		/// </summary>
		virtual public void WriteTo(System.Xml.XmlWriter writer, string name)
		{
			if(null == writer) throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1) name = "TaskItem";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "Guid", TypeConvert.ToString(_guid));
			XmlWriterHelper.AddAttribute(writer, "LocalPath", TypeConvert.ToString(_localPath), null);
			XmlWriterHelper.AddAttribute(writer, "Url", TypeConvert.ToString(_url));
			XmlWriterHelper.AddAttribute(writer, "Authenticate", TypeConvert.ToString(_authenticate));
			XmlWriterHelper.AddAttribute(writer, "UserName", TypeConvert.ToString(_userName));
			XmlWriterHelper.AddAttribute(writer, "Password", TypeConvert.ToString(_password));
			XmlWriterHelper.AddAttribute(writer, "RemoteName", TypeConvert.ToString(_remoteName));
			XmlWriterHelper.AddAttribute(writer, "Size", TypeConvert.ToString(_size));
			XmlWriterHelper.AddAttribute(writer, "MimeType", TypeConvert.ToString(_mimeType));
			XmlWriterHelper.AddAttribute(writer, "AcceptRange", TypeConvert.ToString(_acceptRange));
			XmlWriterHelper.AddAttribute(writer, "CreateDate", TypeConvert.ToString(_createDate));
			XmlWriterHelper.AddAttribute(writer, "FinishedSize", TypeConvert.ToString(_finishedSize));
			XmlWriterHelper.AddAttribute(writer, "State", TypeConvert.ToString(_state));
			XmlWriterHelper.AddAttribute(writer, "AutoOpen", TypeConvert.ToString(_autoOpen), "False");
			XmlWriterHelper.AddAttribute(writer, "AutoDel", TypeConvert.ToString(_autoDel), "False");
			XmlWriterHelper.AddAttribute(writer, "Cookie", TypeConvert.ToString(_cookie), null);

			// Subclass attributes must go in before any child is written, because XmlWriter
			// accepts attributes only while the start tag is still open.
			OnAppendAttributes(writer);

			if (_atomicTaskList != null)
				_atomicTaskList.WriteTo(writer, "AtomicTaskList");

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public override string ToString()
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Passing null as the name below makes the root element "TaskItem".
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
			WriteTo(writer, null);
			// Closing the writer flushes buffered output into the StringBuilder; reading sb before
			// Close could return truncated text.
			writer.Close();
			return sb.ToString();
		}

		/// <summary>
		/// No-op hooks for subclasses; context is the per-parse table that already holds
		/// "_NodeName".
		/// </summary>
		virtual protected void OnBeforeParse(Hashtable context){}
		virtual protected void OnReadAttribute(string name, string value, Hashtable context){}
		virtual protected void OnReadChildNode(XmlNode node, Hashtable context){}
		/// <summary>
		/// The reader overload must consume the whole child, which is why its default calls Skip;
		/// the XmlNode overload receives a complete node and needs no positioning.
		/// </summary>
		virtual protected void OnReadChildNode(XmlReader reader, Hashtable context){ reader.Skip(); }
		virtual protected void OnAfterParse(Hashtable context){}
		virtual protected void OnAppendAttributes(XmlWriter writer){}
		virtual protected void OnAppendChildNodes(XmlWriter writer){}
		#endregion
	}
}
