/*
 * Holds the client's general settings (start page, startup and dial flags, language, endpoint
 * GUID, window size, position and state, theme, schema, split-screen) and moves them to and from
 * one XML element. FromXmlNode reads a DOM node and ReadFrom reads a streaming XmlReader; both
 * call OnBeforeParse, map the fifteen known attributes onto the private fields, pass other
 * attributes to OnReadAttribute, require all fifteen, hand children to OnReadChildNode and finish
 * with OnAfterParse. A fresh context Hashtable is shared by those hooks for one parse. ToXmlNode
 * and WriteTo emit the same fifteen attributes, and ToString serializes through WriteTo.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.GeneralSetting
{
	//Component namespace XmlNamespace
	//Type GeneralSetting
	/// <summary>
	/// 系统设置基类
	/// </summary>
	/// <remarks>
	/// 未提示<br/>
	/// 警告：当更新时不允许重写此类<br/>
	/// 注意：
	/// </remarks>
	[Serializable]
	public abstract class GenernalBase : IXmlNode		//Kumaraji.Xml.Stxd
	{
		/// <summary>
		/// The document and parent are only stored; none of the parse or write methods here read
		/// them, so setting them by constructor or by property gives the same result.
		/// </summary>
		private IXmlDocument _document;					//中文:  暂时不公开.只与DOM交互

		/// <summary>
		/// XML 文档
		/// </summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		private IXmlNode _parent;
		/// <summary>
		/// XML 元素节点父对象
		/// </summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// 主页地址
		/// </summary>
		public string StartPage
		{
			get { return _startPage; }
			set { _startPage = value; }
		}

		/// <summary>
		/// Initial values like this only reach output for an instance that is written without being
		/// parsed, because both parse methods reject an element that lacks any of the fifteen
		/// attributes.
		/// </summary>
		private string _startPage = "BlankTab";

		/// <summary>
		/// 是否开机启动
		/// </summary>
		public bool AutoStart
		{
			get { return _autoStart; }
			set { _autoStart = value; }
		}

		private bool _autoStart = true;

		/// <summary>
		/// 是否检测默认浏览器
		/// </summary>
		public bool CheckDefault
		{
			get { return _checkDefault; }
			set { _checkDefault = value; }
		}

		private bool _checkDefault = true;

		/// <summary>
		/// 是否自动拨号
		/// </summary>
		public bool AutoDial
		{
			get { return _autoDial; }
			set { _autoDial = value; }
		}

		private bool _autoDial = true;

		/// <summary>
		/// Gets or sets the without logondlg.
		/// </summary>
		/// <value>The without logondlg.</value>
		public bool WithoutLogondlg
		{
			get { return _withoutLogondlg; }
			set { _withoutLogondlg = value; }
		}

		private bool _withoutLogondlg = true;

		/// <summary>
		/// Gets or sets the language.
		/// </summary>
		/// <value>The language.</value>
		public string Language
		{
			get { return _language; }
			set { _language = value; }
		}

		private string _language = "chinese";

		/// <summary>
		/// Fields without an initializer start as null, 0 or false until a parse or a setter
		/// assigns them.
		/// </summary>
		private string _endpointGuid;
		/// <summary>
		/// 客户端GUID
		/// </summary>
		public string EndpointGuid
		{
			get { return _endpointGuid; }
			set { _endpointGuid = value; }
		}

		private int _windowSizeHigh;
		/// <summary>
		/// 窗体高度
		/// </summary>
		public int WindowSizeHigh
		{
			get { return _windowSizeHigh; }
			set { _windowSizeHigh = value; }
		}

		private int _windowSizeLength;
		/// <summary>
		/// 窗体长度
		/// </summary>
		public int WindowSizeLength
		{
			get { return _windowSizeLength; }
			set { _windowSizeLength = value; }
		}

		private int _pointX;
		/// <summary>
		/// X轴位置
		/// </summary>
		public int PointX
		{
			get { return _pointX; }
			set { _pointX = value; }
		}

		private int _pointY;
		/// <summary>
		/// Y轴
		/// </summary>
		public int PointY
		{
			get { return _pointY; }
			set { _pointY = value; }
		}

		private string _windowStatus;
		/// <summary>
		/// 窗体状态
		/// </summary>
		public string WindowStatus
		{
			get { return _windowStatus; }
			set { _windowStatus = value; }
		}

		private string _themeId;
		/// <summary>
		/// 主题ID
		/// </summary>
		public string ThemeId
		{
			get { return _themeId; }
			set { _themeId = value; }
		}

		private string _schemaId;
		/// <summary>
		/// 计划ID
		/// </summary>
		public string SchemaId
		{
			get { return _schemaId; }
			set { _schemaId = value; }
		}

		private bool _isSplitScreen;
		/// <summary>
		/// 是否是分屏
		/// </summary>
		public bool IsSplitScreen
		{
			get { return _isSplitScreen; }
			set { _isSplitScreen = value; }
		}

		#region 构造函数

		/// <summary>
		/// 初始化一个<see cref="GenernalBase"/>类的新实例。
		/// </summary>
		public GenernalBase() { }

		/// <summary>
		/// 初始化一个<see cref="GenernalBase"/>类的新实例。
		/// </summary>
		/// <param name="document">The document.</param>
		public GenernalBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// 初始化一个<see cref="GenernalBase"/>类的新实例。
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parent">The parent.</param>
		public GenernalBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region IXmlNode Members

		/// <summary>
		/// Froms the XML node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <remarks>未提示</remarks>
		/// <seealso cref="GenernalBase.OnBeforeParse(System.Collections.Hashtable)"/>
		/// <seealso cref="GenernalBase.OnReadAttribute(string,string,System.Collections.Hashtable)"/>
		/// <seealso cref="GenernalBase.OnReadChildNode(System.Xml.XmlNode,System.Collections.Hashtable)"/>
		/// <seealso cref="GenernalBase.OnAfterParse(System.Collections.Hashtable)"/>
		public virtual void FromXmlNode(System.Xml.XmlNode node)
		{
			// The null check comes before any hook runs, so OnBeforeParse never sees a call that
			// has no node.
			if (node == null)
			{	// 解析一个空节点是不允许的
				throw new ArgumentNullException("node");
			}

			// The context is new on each call and is passed to every hook of this parse, so values
			// a subclass stores in OnReadAttribute can be read back in OnAfterParse; the
			// "_NodeName" key holds the element name, such as "genernal".
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			// One flag per known attribute; each is set only when its attribute is read without
			// error and is checked after the loop.
			bool sP = false;
			bool aS = false;
			bool cD = false;
			bool aD = false;
			bool wld = false;
			bool l = false;
			bool eD = false;
			bool wS = false;
			bool wsL = false;
			bool pX = false;
			bool pY = false;
			bool wstatus = false;
			bool thid = false;
			bool schid = false;
			bool isSquarely = false;
			// Fields are assigned as each attribute is read, so an exception partway through
			// leaves the earlier fields already overwritten.
			foreach (XmlAttribute attr in node.Attributes)
			{
				// 属性都是带默认值的
				try
				{
					// Names are matched exactly and case-sensitively against the attribute's
					// qualified name, so "Auto-Start" or a prefixed name falls through to
					// OnReadAttribute.
					switch (attr.Name)
					{
						case "start-page":
							_startPage = attr.Value;
							sP = true;
							break;
						case "auto-start":
							// bool.Parse takes "true" or "false" in any case with surrounding
							// white space; "1" or "yes" throws and is rethrown as an
							// invalid-attribute error.
							_autoStart = bool.Parse(attr.Value);
							aS = true;
							break;
						case "check-default":
							_checkDefault = bool.Parse(attr.Value);
							cD = true;
							break;
						case "auto-dial":
							_autoDial = bool.Parse(attr.Value);
							aD = true;
							break;
						case "without-logondlg":
							_withoutLogondlg = bool.Parse(attr.Value);
							wld = true;
							break;
						case "language":
							_language = attr.Value;
							l = true;
							break;
						case "endpoint-guid":
							_endpointGuid = attr.Value;
							eD = true;
							break;
						case "window-size-high":
							// int.Parse throws on text such as "12px" and on values beyond the int
							// range such as "3000000000"; both are wrapped as invalid-attribute
							// errors.
							_windowSizeHigh = int.Parse(attr.Value);
							wS = true;
							break;
						case "window-size-length":
							_windowSizeLength = int.Parse(attr.Value);
							wsL = true;
							break;
						case "point-x":
							_pointX = int.Parse(attr.Value);
							pX = true;
							break;
						case "point-y":
							_pointY = int.Parse(attr.Value);
							pY = true;
							break;
						case "window-status":
							_windowStatus = attr.Value;
							wstatus = true;
							break;
						case "theme-id":
							_themeId = attr.Value;
							thid = true;
							break;
						case "schema-id":
							_schemaId = attr.Value;
							schid = true;
							break;
						case "is-split-screen":
							_isSplitScreen = bool.Parse(attr.Value);
							isSquarely = true;
							break;

						default:
							// Because this call sits inside the try, an exception thrown by an
							// OnReadAttribute override is also reported as an invalid attribute of
							// this node.
							OnReadAttribute(attr.Name, attr.Value, context);
							break;
					}
				}
				catch (Exception ex)
				{
					// 如果分析属性出现错误则跑出异常
					throw StxdParsingException.CreateInvalidAttribute(node.Name, attr.Name, attr.Value, ex);
				}
			}
			// These checks run only after every attribute has been read, so a bad value is
			// reported before a missing one; among missing attributes only the first in this order
			// is reported, e.g. with both language and point-x absent the error names language.
			if (!sP)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "start-page");
			}
			if (!aS)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "auto-start");
			}
			if (!cD)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "check-default");
			}
			if (!aD)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "auto-dial");
			}
			if (!wld)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "without-logondlg");
			}
			if (!l)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "language");
			}
			if (!eD)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "endpoint-guid");
			}
			if (!wS)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "window-size-high");
			}
			if (!wsL)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "window-size-length");
			}
			if (!pX)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "point-x");
			}
			if (!pY)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "point-y");
			}
			if (!wstatus)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "window-status");
			}
			if (!thid)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "theme-id");
			}
			if (!schid)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "schema-id");
			}
			if (!isSquarely)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "is-split-screen");
			}
			// Every child node, including text, comments and whitespace nodes, is passed on; the
			// switch has only a default branch, so a child name needing its own handling would be
			// added as a case above it.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name)
				{
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}
			// Reached only when all attributes were present and valid, so OnAfterParse never runs
			// after a failed parse.
			OnAfterParse(context);
		}

		/// <summary>
		/// Toes the XML node.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <remarks>未提示</remarks>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "genernal", the same default WriteTo uses.
			if (name == null || name.Length < 1)
			{	// 默认值不为空
				name = "genernal";
			}

			XmlElement node;
			// With no document given, a new one is made and the element becomes its root; with a
			// document given, the element is created but not attached, so the caller must append
			// the returned node itself.
			if (doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}

			// Only the fifteen fixed attributes are written here; OnAppendAttributes and
			// OnAppendChildNodes are called by WriteTo alone.
			DomHelper.AddAttribute(node, "start-page", TypeConvert.ToString(_startPage));
			DomHelper.AddAttribute(node, "auto-start", TypeConvert.ToString(_autoStart));
			DomHelper.AddAttribute(node, "check-default", TypeConvert.ToString(_checkDefault));
			DomHelper.AddAttribute(node, "auto-dial", TypeConvert.ToString(_autoDial));
			DomHelper.AddAttribute(node, "without-logondlg", TypeConvert.ToString(_withoutLogondlg));
			DomHelper.AddAttribute(node, "language", TypeConvert.ToString(_language));
			DomHelper.AddAttribute(node, "endpoint-guid", TypeConvert.ToString(_endpointGuid));
			DomHelper.AddAttribute(node, "window-size-high", TypeConvert.ToString(_windowSizeHigh));

			DomHelper.AddAttribute(node, "window-size-length", TypeConvert.ToString(_windowSizeLength));
			DomHelper.AddAttribute(node, "point-x", TypeConvert.ToString(_pointX));
			DomHelper.AddAttribute(node, "point-y", TypeConvert.ToString(_pointY));
			DomHelper.AddAttribute(node, "window-status", TypeConvert.ToString(_windowStatus));
			DomHelper.AddAttribute(node, "theme-id", TypeConvert.ToString(_themeId));
			DomHelper.AddAttribute(node, "schema-id", TypeConvert.ToString(_schemaId));
			DomHelper.AddAttribute(node, "is-split-screen", TypeConvert.ToString(_isSplitScreen));

			return node;
		}

		/// <summary>
		/// Reads from.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <remarks>
		/// 未提示<br/>
		/// </remarks>
		/// <seealso cref="GenernalBase.OnBeforeParse(System.Collections.Hashtable)"/>
		/// <seealso cref="GenernalBase.OnReadAttribute(string,string,System.Collections.Hashtable)"/>
		/// <seealso cref="GenernalBase.OnReadChildNode(System.Xml.XmlReader,System.Collections.Hashtable)"/>
		/// <seealso cref="GenernalBase.OnAfterParse(System.Collections.Hashtable)"/>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
			{	// 读取一个空对象是不允许的
				throw new ArgumentNullException("reader");
			}

			// Both values are captured while the reader is still on the element, because
			// MoveToNextAttribute changes Name to the attribute's name and IsEmptyElement
			// describes the element only.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);

			bool sP = false;
			bool aS = false;
			bool cD = false;
			bool aD = false;
			bool wld = false;
			bool l = false;
			bool eD = false;
			bool wS = false;
			bool wsL = false;
			bool pX = false;
			bool pY = false;
			bool wstatus = false;
			bool thid = false;
			bool schid = false;
			bool isSquarely = false;

			// The reader must be positioned on the element's start tag; on any other node there
			// are no attributes and every required-attribute check fails.
			while (reader.MoveToNextAttribute())
			{
				// 属性都是带默认值的
				try
				{
					switch (reader.Name)
					{
						case "start-page":
							_startPage = reader.Value;
							sP = true;
							break;
						case "auto-start":
							_autoStart = bool.Parse(reader.Value);
							aS = true;
							break;
						case "check-default":
							_checkDefault = bool.Parse(reader.Value);
							cD = true;
							break;
						case "auto-dial":
							_autoDial = bool.Parse(reader.Value);
							aD = true;
							break;
						case "without-logondlg":
							_withoutLogondlg = bool.Parse(reader.Value);
							wld = true;
							break;
						case "language":
							_language = reader.Value;
							l = true;
							break;
						case "endpoint-guid":
							_endpointGuid = reader.Value;
							eD = true;
							break;
						case "window-size-high":
							_windowSizeHigh = int.Parse(reader.Value);
							wS = true;
							break;
						case "window-size-length":
							_windowSizeLength = int.Parse(reader.Value);
							wsL = true;
							break;
						case "point-x":
							_pointX = int.Parse(reader.Value);
							pX = true;
							break;
						case "point-y":
							_pointY = int.Parse(reader.Value);
							pY = true;
							break;
						case "window-status":
							_windowStatus = reader.Value;
							wstatus = true;
							break;
						case "theme-id":
							_themeId = reader.Value;
							thid = true;
							break;
						case "schema-id":
							_schemaId = reader.Value;
							schid = true;
							break;
						case "is-split-screen":
							_isSplitScreen = bool.Parse(reader.Value);
							isSquarely = true;
							break;
						default:
							OnReadAttribute(reader.Name, reader.Value, context);
							break;
					}
				}
				catch (Exception ex)
				{
					// 如果分析属性出现错误则跑出异常
					throw StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, ex);
				}
			}
			// Same order and same rule as in FromXmlNode: the first missing attribute in this list
			// is the one reported.
			if (!sP)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "start-page");
			}
			if (!aS)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "auto-start");
			}
			if (!cD)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "check-default");
			}
			if (!aD)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "auto-dial");
			}
			if (!wld)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "without-logondlg");
			}
			if (!l)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "language");
			}
			if (!eD)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "endpoint-guid");
			}
			if (!wS)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "window-size-high");
			}
			if (!wsL)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "window-size-length");
			}
			if (!pX)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "point-x");
			}
			if (!pY)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "point-y");
			}
			if (!wstatus)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "window-status");
			}
			if (!thid)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "theme-id");
			}
			if (!schid)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "schema-id");
			}
			if (!isSquarely)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "is-split-screen");
			}
			// For a self-closing element such as <genernal .../> there is no content and no end
			// tag, so the method stops here with the reader still on the last attribute.
			if (isEmptyElement)
			{
				//isEmptyElement属性是判断是否闭合，如果到达这里说明已到标签的末尾不需执行剩余代码
				OnAfterParse(context);
				return;
			}

			// _read lets the loop skip one Read after a hook has already advanced the reader. For
			// <genernal ...><a/><b>x</b></genernal>: Read lands on a, Skip moves to b, the loop
			// handles b without reading, Skip moves to </genernal>, and the loop breaks there.
			bool _read = false;
			while (_read || reader.Read())
			{
				_read = false;
				// The closing tag is left as the current node and is not consumed; the caller's
				// next Read moves past it. Text and whitespace between children are passed over by
				// the loop.
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}
				else if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						default:
							OnReadChildNode(reader, context);
							// The hook must leave the reader on the node after the child; if an
							// override left it on the same element, the loop would hand that
							// element back again without end.
							_read = true;	// 下一个节点已经读取，不需要再读
							break;
					}
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// Writes to.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="name">The name.</param>
		/// <remarks>
		/// 未提示<br/>
		/// </remarks>
		/// <seealso cref="GenernalBase.OnAppendAttributes(System.Xml.XmlWriter)"/>
		/// <seealso cref="GenernalBase.OnAppendChildNodes(System.Xml.XmlWriter)"/>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			// The writer is checked before the name default, so a null writer fails even when a
			// valid name is given.
			if (writer == null)
			{	// 写入到一个空对象是不允许的
				throw new ArgumentNullException("writer");
			}

			if (name == null || name.Length < 1)
			{	// 默认值不为空
				name = "genernal";
			}

			// The fixed attributes and then OnAppendAttributes are written before
			// OnAppendChildNodes, because an XmlWriter cannot add attributes to an element once
			// content has been written into it.
			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "start-page", TypeConvert.ToString(_startPage));
			XmlWriterHelper.AddAttribute(writer, "auto-start", TypeConvert.ToString(_autoStart));
			XmlWriterHelper.AddAttribute(writer, "check-default", TypeConvert.ToString(_checkDefault));
			XmlWriterHelper.AddAttribute(writer, "auto-dial", TypeConvert.ToString(_autoDial));
			XmlWriterHelper.AddAttribute(writer, "without-logondlg", TypeConvert.ToString(_withoutLogondlg));
			XmlWriterHelper.AddAttribute(writer, "language", TypeConvert.ToString(_language));
			XmlWriterHelper.AddAttribute(writer, "endpoint-guid", TypeConvert.ToString(_endpointGuid));
			XmlWriterHelper.AddAttribute(writer, "window-size-high", TypeConvert.ToString(_windowSizeHigh));

			XmlWriterHelper.AddAttribute(writer, "window-size-length", TypeConvert.ToString(_windowSizeLength));
			XmlWriterHelper.AddAttribute(writer, "point-x", TypeConvert.ToString(_pointX));
			XmlWriterHelper.AddAttribute(writer, "point-y", TypeConvert.ToString(_pointY));
			XmlWriterHelper.AddAttribute(writer, "window-status", TypeConvert.ToString(_windowStatus));
			XmlWriterHelper.AddAttribute(writer, "theme-id", TypeConvert.ToString(_themeId));
			XmlWriterHelper.AddAttribute(writer, "schema-id", TypeConvert.ToString(_schemaId));
			XmlWriterHelper.AddAttribute(writer, "is-split-screen", TypeConvert.ToString(_isSplitScreen));

			OnAppendAttributes(writer);

			OnAppendChildNodes(writer);



			writer.WriteEndElement();
		}

		#endregion
		/// <summary>
		/// Toes the string.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents this instance.</returns>
		public override string ToString()
		{
			// No indentation and no XML declaration, so the result is a single element on one line
			// beginning <genernal start-page=...
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder buf = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(buf, settings);
			WriteTo(writer, null);
			// Close flushes the writer into buf, so it has to come before buf.ToString or the text
			// may be cut short.
			writer.Close();
			return buf.ToString();
		}

		/// <summary>
		/// Called when [before parse].
		/// </summary>
		/// <param name="context">The context.</param>
		protected virtual void OnBeforeParse(Hashtable context) { }

		/// <summary>
		/// Called when [read attribute].
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="value">The value.</param>
		/// <param name="context">The context.</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }

		/// <summary>
		/// Called when [read child node].
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="context">The context.</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }

		/// <summary>
		/// Called when [read child node].
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="context">The context.</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip moves past the whole child, including its descendants, onto the next sibling or
			// the parent's end tag, which is the position ReadFrom's child loop expects.
			reader.Skip();
		}

		/// <summary>
		/// Called when [after parse].
		/// </summary>
		/// <param name="context">The context.</param>
		protected virtual void OnAfterParse(Hashtable context) { }


		/// <summary>
		/// Called when [append attributes].
		/// </summary>
		/// <param name="writer">The writer.</param>
		protected virtual void OnAppendAttributes(XmlWriter writer) { }



		/// <summary>
		/// Called when [append child nodes].
		/// </summary>
		/// <param name="writer">The writer.</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer) { }
	}

}
