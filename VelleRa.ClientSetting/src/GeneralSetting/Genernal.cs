/*
 * Holds a set of client settings (start page, startup and dial flags, language, window size and
 * position, theme and schema ids, side-bar and split-screen flags, network adapter index) and
 * converts them to and from one XML element, with one attribute per setting. Reading goes through
 * FromXmlNode for a DOM node or ReadFrom for a positioned XmlReader. Both fill fields from
 * matching attributes, pass unknown attributes to OnReadAttribute, demand seventeen required
 * attributes, then hand child content to OnReadChildNode and end with OnAfterParse. Writing goes
 * through ToXmlNode or WriteTo, and ToString reuses WriteTo. Each parse builds its own Hashtable
 * context and passes it to every hook, so a subclass can carry state from OnBeforeParse through to
 * OnAfterParse.
 */
namespace VelleRa.GeneralSetting {
	using System;
	using System.Xml;
	using System.Collections;
	using Kumaraji.Xml.Stxd;

	/// <remarks>
	/// 此类型基于 StxdTool 生成。对此文件的修改将在其re-compiled后丢失。
	/// 自定义处理请通过 ':' 剥离部分类进程修改。
	/// </remarks>
	/// <remarks>
	/// 模式：genernal
	/// </remarks>
	/// <remarks>
	/// 首次自动生成于：2009-08-14T19:59:39.0080608+08:00
	/// </remarks>
	[Serializable]
	public abstract class GenernalBase: IXmlNode
	{
		/// <summary>
		/// Set only by the constructors or the property; none of the read and write methods below
		/// use it.
		/// </summary>
		private IXmlDocument _document;
		/// <summary>
		/// 获取或设置当前节点归属的SDL模式文档。
		/// </summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		private IXmlNode _parent;
		/// <summary>
		/// 获取或设置当前节点归属的父节点。
		/// </summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// These initial values matter only for an object that is never parsed, because both read
		/// paths require start-page and overwrite it.
		/// </summary>
		private string _startPage = "BlankTab";
		public string StartPage
		{
			get { return _startPage; }
			set { _startPage = value; }
		}

		private bool _autoStart = true;
		public bool AutoStart
		{
			get { return _autoStart; }
			set { _autoStart = value; }
		}

		private bool _checkDefault = true;
		public bool CheckDefault
		{
			get { return _checkDefault; }
			set { _checkDefault = value; }
		}

		private bool _autoDial = true;
		public bool AutoDial
		{
			get { return _autoDial; }
			set { _autoDial = value; }
		}

		private bool _withoutLogondlg = true;
		public bool WithoutLogondlg
		{
			get { return _withoutLogondlg; }
			set { _withoutLogondlg = value; }
		}

		private string _language = "chinese";
		public string Language
		{
			get { return _language; }
			set { _language = value; }
		}

		/// <summary>
		/// No initializer, so this stays null until it is set or parsed, unlike the string settings
		/// above.
		/// </summary>
		private string _endpointGuid;
		public string EndpointGuid
		{
			get { return _endpointGuid; }
			set { _endpointGuid = value; }
		}

		/// <summary>
		/// The size and position settings all start at 100 and are parsed with Int32.Parse, so
		/// negative values are accepted.
		/// </summary>
		private int _windowSizeHigh = 100;
		public int WindowSizeHigh
		{
			get { return _windowSizeHigh; }
			set { _windowSizeHigh = value; }
		}

		private int _windowSizeLength = 100;
		public int WindowSizeLength
		{
			get { return _windowSizeLength; }
			set { _windowSizeLength = value; }
		}

		private int _pointX = 100;
		public int PointX
		{
			get { return _pointX; }
			set { _pointX = value; }
		}

		private int _pointY = 100;
		public int PointY
		{
			get { return _pointY; }
			set { _pointY = value; }
		}

		private string _windowStatus;
		public string WindowStatus
		{
			get { return _windowStatus; }
			set { _windowStatus = value; }
		}

		private string _themeId;
		public string ThemeId
		{
			get { return _themeId; }
			set { _themeId = value; }
		}

		private string _schemaId;
		public string SchemaId
		{
			get { return _schemaId; }
			set { _schemaId = value; }
		}

		/// <summary>
		/// Starts false, while the two side-bar flags below start true.
		/// </summary>
		private bool _isSplitScreen;
		public bool IsSplitScreen
		{
			get { return _isSplitScreen; }
			set { _isSplitScreen = value; }
		}

		private bool _isShowSideBar = true;
		public bool IsShowSideBar
		{
			get { return _isShowSideBar; }
			set { _isShowSideBar = value; }
		}

		private bool _isActiveToHide = true;
		public bool IsActiveToHide
		{
			get { return _isActiveToHide; }
			set { _isActiveToHide = value; }
		}

		/// <summary>
		/// This and the next three fields are optional on input. A missing attribute leaves the
		/// field at its current value, which is its initial value or the value from an earlier
		/// parse, and is not reset.
		/// </summary>
		private string _lastDialAccount;
		public string LastDialAccount
		{
			get { return _lastDialAccount; }
			set { _lastDialAccount = value; }
		}

		private bool _autoDialAtStart;
		public bool AutoDialAtStart
		{
			get { return _autoDialAtStart; }
			set { _autoDialAtStart = value; }
		}

		/// <summary>
		/// Starts at -1. The writers pass "-1" as the extra argument next to this value, in the
		/// same way that each optional field's initial value is passed.
		/// </summary>
		private int _currentNetworkAdapter = -1;
		public int CurrentNetworkAdapter
		{
			get { return _currentNetworkAdapter; }
			set { _currentNetworkAdapter = value; }
		}

		private bool _showScriptErrorDialog = false;
		public bool ShowScriptErrorDialog
		{
			get { return _showScriptErrorDialog; }
			set { _showScriptErrorDialog = value; }
		}

		#region 构造和析构

		/// <summary>
		/// Leaves Document and Parent null.
		/// </summary>
		public GenernalBase()
		{
		}
		public GenernalBase(IXmlDocument document)
		{
			_document = document;
		}
		/// <summary>
		/// Stores both references as given, with no checks.
		/// </summary>
		public GenernalBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#endregion // 构造和析构

		#region IXmlNode 成员

		/// <summary>
		/// 采用 XmlNode 来读取节点内容。
		/// </summary>
		/// <param name="node">源节点。</param>
		public virtual void FromXmlNode(System.Xml.XmlNode node)
		{
			// Throws ArgumentNullException before any hook runs or any field changes.
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			// The element name is stored under the "_NodeName" key before OnBeforeParse, so every
			// hook can see which element is being read.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			// Only the seventeen required attributes have a flag. The optional four and unknown
			// attributes are never checked for presence.
			bool foundStartPage = false;
			bool foundAutoStart = false;
			bool foundCheckDefault = false;
			bool foundAutoDial = false;
			bool foundWithoutLogondlg = false;
			bool foundLanguage = false;
			bool foundEndpointGuid = false;
			bool foundWindowSizeHigh = false;
			bool foundWindowSizeLength = false;
			bool foundPointX = false;
			bool foundPointY = false;
			bool foundWindowStatus = false;
			bool foundThemeId = false;
			bool foundSchemaId = false;
			bool foundIsSplitScreen = false;
			bool foundIsShowSideBar = false;
			bool foundIsActiveToHide = false;
			foreach (System.Xml.XmlAttribute attri in node.Attributes)
			{
				// Each attribute gets its own try. Any exception from parsing or from
				// OnReadAttribute is wrapped with the node name, attribute name and raw value. For
				// example, auto-start="yes" makes Boolean.Parse throw FormatException, and
				// point-x="3000000000" makes Int32.Parse throw OverflowException.
				try
				{
					switch (attri.Name)
					{
						// String settings take the raw value, so an empty attribute gives an empty
						// string, not the initial value.
						case "start-page":
							_startPage = attri.Value;
							foundStartPage = true;
							break;

						// Boolean.Parse accepts "True" or "false" in any case, but not "1", "0" or
						// "yes".
						case "auto-start":
							_autoStart = Boolean.Parse(attri.Value);
							foundAutoStart = true;
							break;

						case "check-default":
							_checkDefault = Boolean.Parse(attri.Value);
							foundCheckDefault = true;
							break;

						case "auto-dial":
							_autoDial = Boolean.Parse(attri.Value);
							foundAutoDial = true;
							break;

						case "without-logondlg":
							_withoutLogondlg = Boolean.Parse(attri.Value);
							foundWithoutLogondlg = true;
							break;

						case "language":
							_language = attri.Value;
							foundLanguage = true;
							break;

						case "endpoint-guid":
							_endpointGuid = attri.Value;
							foundEndpointGuid = true;
							break;

						case "window-size-high":
							_windowSizeHigh = Int32.Parse(attri.Value);
							foundWindowSizeHigh = true;
							break;

						case "window-size-length":
							_windowSizeLength = Int32.Parse(attri.Value);
							foundWindowSizeLength = true;
							break;

						case "point-x":
							_pointX = Int32.Parse(attri.Value);
							foundPointX = true;
							break;

						case "point-y":
							_pointY = Int32.Parse(attri.Value);
							foundPointY = true;
							break;

						case "window-status":
							_windowStatus = attri.Value;
							foundWindowStatus = true;
							break;

						case "theme-id":
							_themeId = attri.Value;
							foundThemeId = true;
							break;

						case "schema-id":
							_schemaId = attri.Value;
							foundSchemaId = true;
							break;

						case "is-split-screen":
							_isSplitScreen = Boolean.Parse(attri.Value);
							foundIsSplitScreen = true;
							break;

						case "is-show-side-bar":
							_isShowSideBar = Boolean.Parse(attri.Value);
							foundIsShowSideBar = true;
							break;

						case "is-active-to-hide":
							_isActiveToHide = Boolean.Parse(attri.Value);
							foundIsActiveToHide = true;
							break;

						// The optional attributes set no flag, so leaving them out never raises an
						// absence error.
						case "last-dial-account":
							_lastDialAccount = attri.Value;
							break;

						case "auto-dial-at-start":
							_autoDialAtStart = Boolean.Parse(attri.Value);
							break;

						case "current-network-adapter":
							_currentNetworkAdapter = Int32.Parse(attri.Value);
							break;

						case "show-script-error-dialog":
							_showScriptErrorDialog = Boolean.Parse(attri.Value);
							break;

						// The base OnReadAttribute does nothing, so unknown attributes are dropped
						// without error unless a subclass handles them.
						default:
							OnReadAttribute(attri.Name, attri.Value, context);
							break;
					}
				}
				catch (Exception exc)
				{
					throw StxdParsingException.CreateInvalidAttribute(node.Name, attri.Name, attri.Value, exc);
				}
			}

			// The presence checks run after every attribute is read, in this fixed order, so only
			// the first missing attribute is reported. Fields assigned earlier in the loop keep
			// their new values when an exception leaves the method.
			if (foundStartPage == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "start-page");
			}

			if (foundAutoStart == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "auto-start");
			}

			if (foundCheckDefault == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "check-default");
			}

			if (foundAutoDial == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "auto-dial");
			}

			if (foundWithoutLogondlg == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "without-logondlg");
			}

			if (foundLanguage == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "language");
			}

			if (foundEndpointGuid == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "endpoint-guid");
			}

			if (foundWindowSizeHigh == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "window-size-high");
			}

			if (foundWindowSizeLength == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "window-size-length");
			}

			if (foundPointX == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "point-x");
			}

			if (foundPointY == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "point-y");
			}

			if (foundWindowStatus == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "window-status");
			}

			if (foundThemeId == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "theme-id");
			}

			if (foundSchemaId == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "schema-id");
			}

			if (foundIsSplitScreen == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "is-split-screen");
			}

			if (foundIsShowSideBar == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "is-show-side-bar");
			}

			if (foundIsActiveToHide == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "is-active-to-hide");
			}

			// ChildNodes includes text, whitespace and comment nodes as well as elements, and each
			// one goes to OnReadChildNode. The base overload ignores them all.
			foreach (System.Xml.XmlNode childNode in node.ChildNodes)
			{
				OnReadChildNode(childNode, context);
			}
			// Runs only after every required attribute is present and every child has been passed
			// on.
			OnAfterParse(context);
		}

		/// <summary>
		/// 将数据格式化为指定名字的XmlNode节点。
		/// </summary>
		/// <param name="doc">将包含此节点输出的目标 XmlDocument 实例。</param>
		/// <param name="name">所期待的节点名称。</param>
		/// <returns>所生成的节点。</returns>
		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			// A null or empty name falls back to "genernal", the same default that WriteTo uses.
			if (name == null || name.Length < 1)
			{
				name = "genernal";
			}
			System.Xml.XmlElement ele;
			// With no document given, a new one is made and the element becomes its root. With a
			// document given, the element is created in it but not attached, so the caller must
			// insert the returned node.
			if (doc == null)
			{
				doc = new XmlDocument();
				ele = doc.CreateElement(name);
				doc.AppendChild(ele);
			}
			else
			{
				ele = doc.CreateElement(name);
			}
			// Attributes are written in the same order they are read. Unlike WriteTo, this method
			// calls neither OnAppendAttributes nor OnAppendChildNodes, so subclass output appears
			// only through WriteTo.
			DomHelper.AddAttribute(ele, "start-page", TypeConvert.ToString(_startPage));
			DomHelper.AddAttribute(ele, "auto-start", TypeConvert.ToString(_autoStart));
			DomHelper.AddAttribute(ele, "check-default", TypeConvert.ToString(_checkDefault));
			DomHelper.AddAttribute(ele, "auto-dial", TypeConvert.ToString(_autoDial));
			DomHelper.AddAttribute(ele, "without-logondlg", TypeConvert.ToString(_withoutLogondlg));
			DomHelper.AddAttribute(ele, "language", TypeConvert.ToString(_language));
			DomHelper.AddAttribute(ele, "endpoint-guid", TypeConvert.ToString(_endpointGuid));
			DomHelper.AddAttribute(ele, "window-size-high", TypeConvert.ToString(_windowSizeHigh));
			DomHelper.AddAttribute(ele, "window-size-length", TypeConvert.ToString(_windowSizeLength));
			DomHelper.AddAttribute(ele, "point-x", TypeConvert.ToString(_pointX));
			DomHelper.AddAttribute(ele, "point-y", TypeConvert.ToString(_pointY));
			DomHelper.AddAttribute(ele, "window-status", TypeConvert.ToString(_windowStatus));
			DomHelper.AddAttribute(ele, "theme-id", TypeConvert.ToString(_themeId));
			DomHelper.AddAttribute(ele, "schema-id", TypeConvert.ToString(_schemaId));
			DomHelper.AddAttribute(ele, "is-split-screen", TypeConvert.ToString(_isSplitScreen));
			DomHelper.AddAttribute(ele, "is-show-side-bar", TypeConvert.ToString(_isShowSideBar));
			DomHelper.AddAttribute(ele, "is-active-to-hide", TypeConvert.ToString(_isActiveToHide));
			// The four optional attributes use the overload with an extra argument equal to each
			// field's initial value: null, "False", "-1" and "False".
			DomHelper.AddAttribute(ele, "last-dial-account", TypeConvert.ToString(_lastDialAccount), null);
			DomHelper.AddAttribute(ele, "auto-dial-at-start", TypeConvert.ToString(_autoDialAtStart), "False");
			DomHelper.AddAttribute(ele, "current-network-adapter", TypeConvert.ToString(_currentNetworkAdapter), "-1");
			DomHelper.AddAttribute(ele, "show-script-error-dialog", TypeConvert.ToString(_showScriptErrorDialog), "False");
			return ele;
		}

		/// <summary>
		/// 从已提前定位的Reader中读取内容。
		/// </summary>
		/// <param name="reader">已提前定位至本节点的Reader。</param>
		public virtual void ReadFrom(System.Xml.XmlReader reader)

		{
			// The reader must be positioned on this element's start tag, because attributes are
			// read with MoveToNextAttribute from there.
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Both values are captured before the attribute loop. Once the reader sits on an
			// attribute, IsEmptyElement returns false and Name returns the attribute name.
			bool isEmptyNode = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);

			bool foundStartPage = false;
			bool foundAutoStart = false;
			bool foundCheckDefault = false;
			bool foundAutoDial = false;
			bool foundWithoutLogondlg = false;
			bool foundLanguage = false;
			bool foundEndpointGuid = false;
			bool foundWindowSizeHigh = false;
			bool foundWindowSizeLength = false;
			bool foundPointX = false;
			bool foundPointY = false;
			bool foundWindowStatus = false;
			bool foundThemeId = false;
			bool foundSchemaId = false;
			bool foundIsSplitScreen = false;
			bool foundIsShowSideBar = false;
			bool foundIsActiveToHide = false;
			// The loop leaves the reader on the last attribute, which is where the later Read call
			// continues from.
			while (reader.MoveToNextAttribute()) // 迭代读取属性。
			{
				try
				{
					switch (reader.Name)
					{
						case "start-page":
							_startPage = reader.Value;
							foundStartPage = true;
							break;

						case "auto-start":
							_autoStart = Boolean.Parse(reader.Value);
							foundAutoStart = true;
							break;

						case "check-default":
							_checkDefault = Boolean.Parse(reader.Value);
							foundCheckDefault = true;
							break;

						case "auto-dial":
							_autoDial = Boolean.Parse(reader.Value);
							foundAutoDial = true;
							break;

						case "without-logondlg":
							_withoutLogondlg = Boolean.Parse(reader.Value);
							foundWithoutLogondlg = true;
							break;

						case "language":
							_language = reader.Value;
							foundLanguage = true;
							break;

						case "endpoint-guid":
							_endpointGuid = reader.Value;
							foundEndpointGuid = true;
							break;

						case "window-size-high":
							_windowSizeHigh = Int32.Parse(reader.Value);
							foundWindowSizeHigh = true;
							break;

						case "window-size-length":
							_windowSizeLength = Int32.Parse(reader.Value);
							foundWindowSizeLength = true;
							break;

						case "point-x":
							_pointX = Int32.Parse(reader.Value);
							foundPointX = true;
							break;

						case "point-y":
							_pointY = Int32.Parse(reader.Value);
							foundPointY = true;
							break;

						case "window-status":
							_windowStatus = reader.Value;
							foundWindowStatus = true;
							break;

						case "theme-id":
							_themeId = reader.Value;
							foundThemeId = true;
							break;

						case "schema-id":
							_schemaId = reader.Value;
							foundSchemaId = true;
							break;

						case "is-split-screen":
							_isSplitScreen = Boolean.Parse(reader.Value);
							foundIsSplitScreen = true;
							break;

						case "is-show-side-bar":
							_isShowSideBar = Boolean.Parse(reader.Value);
							foundIsShowSideBar = true;
							break;

						case "is-active-to-hide":
							_isActiveToHide = Boolean.Parse(reader.Value);
							foundIsActiveToHide = true;
							break;

						case "last-dial-account":
							_lastDialAccount = reader.Value;
							break;

						case "auto-dial-at-start":
							_autoDialAtStart = Boolean.Parse(reader.Value);
							break;

						case "current-network-adapter":
							_currentNetworkAdapter = Int32.Parse(reader.Value);
							break;

						case "show-script-error-dialog":
							_showScriptErrorDialog = Boolean.Parse(reader.Value);
							break;

						default:
							OnReadAttribute(reader.Name, reader.Value, context);
							break;
					}
				}
				catch (Exception exc)
				{
					// Uses the captured nodeName, because reader.Name at this point is the
					// attribute's name.
					throw StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, exc);
				}
			}

			// Same fixed-order presence checks as FromXmlNode, with the same partial-update
			// behaviour on failure.
			if (foundStartPage == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "start-page");
			}

			if (foundAutoStart == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "auto-start");
			}

			if (foundCheckDefault == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "check-default");
			}

			if (foundAutoDial == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "auto-dial");
			}

			if (foundWithoutLogondlg == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "without-logondlg");
			}

			if (foundLanguage == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "language");
			}

			if (foundEndpointGuid == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "endpoint-guid");
			}

			if (foundWindowSizeHigh == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "window-size-high");
			}

			if (foundWindowSizeLength == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "window-size-length");
			}

			if (foundPointX == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "point-x");
			}

			if (foundPointY == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "point-y");
			}

			if (foundWindowStatus == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "window-status");
			}

			if (foundThemeId == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "theme-id");
			}

			if (foundSchemaId == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "schema-id");
			}

			if (foundIsSplitScreen == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "is-split-screen");
			}

			if (foundIsShowSideBar == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "is-show-side-bar");
			}

			if (foundIsActiveToHide == false)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "is-active-to-hide");
			}

			// A self-closing element has no end tag. Reading further would consume the parent's
			// following nodes, so parsing ends here with the reader still on the last attribute.
			if (isEmptyNode)
			{
				OnAfterParse(context);
				return;
			}
			// 当前节点的子节点们。
			bool bPreMove = false;
			// bPreMove skips the Read call after a child has been handled, because the hook has
			// already moved the reader to the next node. For <genernal ...><a/><b/></genernal>:
			// Read reaches <a/>, Skip moves to <b/>, the loop inspects <b/> without reading, then
			// Skip moves to the end tag and the loop breaks.
			while (bPreMove || reader.Read())
			{
				bPreMove = false;

				// Children are consumed whole by the hook, so the first EndElement seen is this
				// element's own. The reader is left on it, and the caller advances. Text,
				// whitespace and comments fall through both branches and are passed over.
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}
				else if (reader.NodeType == XmlNodeType.Element)
				{
					// An override must leave the reader after the child's end, as the base Skip
					// does. The loop does not call Read before looking at the next node.
					OnReadChildNode(reader, context);
					bPreMove = true;
				}
			}
			OnAfterParse(context);
		}

		/// <summary>
		/// 将当前节点写出到指定的层次结构输出流中。
		/// </summary>
		/// <param name="writer">已提供好内容的输出流。</param>
		/// <param name="name">所输出来的节点名字。</param>
		public virtual void WriteTo(System.Xml.XmlWriter writer, string name)
		{
			// Throws before anything is written.
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			if (name == null || name.Length < 1)
			{
				name = "genernal";
			}
			// Attributes are written right after the start tag. This is the only point where an
			// XmlWriter accepts attributes for this element.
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
			XmlWriterHelper.AddAttribute(writer, "is-show-side-bar", TypeConvert.ToString(_isShowSideBar));
			XmlWriterHelper.AddAttribute(writer, "is-active-to-hide", TypeConvert.ToString(_isActiveToHide));
			XmlWriterHelper.AddAttribute(writer, "last-dial-account", TypeConvert.ToString(_lastDialAccount), null);
			XmlWriterHelper.AddAttribute(writer, "auto-dial-at-start", TypeConvert.ToString(_autoDialAtStart), "False");
			XmlWriterHelper.AddAttribute(writer, "current-network-adapter", TypeConvert.ToString(_currentNetworkAdapter), "-1");
			XmlWriterHelper.AddAttribute(writer, "show-script-error-dialog", TypeConvert.ToString(_showScriptErrorDialog), "False");
			// Extra attributes must come before child nodes, because once child content is written
			// the writer can no longer add attributes to this element.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			// Closes the element opened above, so the hooks must leave the writer at this
			// element's level.
			writer.WriteEndElement();
		}

		/// <summary>
		/// 将类型的数据以 XML 格式输出为字符串。
		/// </summary>
		/// <returns>XML 格式的字符串。</returns>
		public override string ToString()
		{
			// Without indentation and without the XML declaration, the result is a bare
			// single-line element that can be embedded elsewhere.
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(builder, settings);
			// A null name makes WriteTo use the default element name "genernal".
			this.WriteTo(writer, null);
			// Closing flushes the buffered output into the builder. Reading the builder before
			// this could return incomplete XML.
			writer.Close();
			return builder.ToString();
		}

		#endregion // IXmlNode 成员

		#region 有关扩展处理方法原型

		/// <summary>
		/// 在要解析节点之前执行。
		/// </summary>
		/// <param name="context">上下文环境中有关该节点解析的状态和设置。</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// 读到一个属性时。
		/// </summary>
		/// <param name="name">属性名称。</param>
		/// <param name="value">属性值。</param>
		/// <param name="context">上下文环境中有关该节点解析的状态和设置。</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		/// <summary>
		/// 读到一个子节点时，负载为 XmlNode。
		/// </summary>
		/// <param name="node">节点实例。</param>
		/// <param name="context">上下文环境中有关该节点解析的状态和设置。</param>
		/// <remarks>
		/// 仅当提供 XmlNode 形式的输入时才会调用。默认不做任何处理。
		/// </remarks>
		protected virtual void OnReadChildNode(System.Xml.XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// 读到一个子节点时，负载为 XmlReader。
		/// </summary>
		/// <param name="reader">节点输入流。它已经下移到子节点首。</param>
		/// <param name="context">上下文环境中有关该节点解析的状态和设置。</param>
		/// <remarks>
		/// 默认跳过子节点内容以便解析后续节点。通过实现此方法你可以将子节点的项目直接注入本节点。
		/// </remarks>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip moves past the child's whole subtree to the following node, which is the
			// position ReadFrom expects after the hook returns.
			reader.Skip();
		}
	
		/// <summary>
		/// 解析彻底完成后执行。
		/// </summary>
		/// <param name="context">上下文环境中有关该节点解析的状态和设置。</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		/// <summary>
		/// 输出当前节点时，需要时输出额外属性。
		/// </summary>
		/// <param name="writer">输出节点的输出目标。</param>
		/// <remarks>
		/// 属性必须插入到当前节点内，因此必须在 WriteStartElement 和第一个 WriteElement 之间出现。
		/// </remarks>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// 输出当前节点时，需要时输出子节点。
		/// </summary>
		/// <param name="writer">输出节点的输出目标。</param>
		/// <remarks>
		/// 子节点必须插入到当前节点内。当前节点的结束标记由调用方写出。
		/// </remarks>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}

		#endregion // 有关扩展处理方法原型
	}

	/// <summary>
	/// The concrete type adds no members. Each constructor forwards to the matching base
	/// constructor, so all parsing and writing behaviour comes from GenernalBase and its
	/// overridable hooks.
	/// </summary>
	[Serializable]
	public class Genernal: GenernalBase
	{
		public Genernal(): base() {}
		public Genernal(IXmlDocument document): base(document) {}
		public Genernal(IXmlDocument document, IXmlNode parent): base(document, parent) {}
	}
}
