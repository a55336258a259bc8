/*
 * Builds and runs the vertical side bar, with download, RSS, history, favorites and plugin
 * web-page tabs shown through a header controller's side tab control. Initialize sets up shared
 * state, then a thread-pool item fetches the tab list from the client controller and creates the
 * tabs back on the UI thread. Tabs come either from every fetched entry or in the order of the
 * configured SideBarShowTools. All plugin pages share one web browser. A refresh arms a 10-second
 * timer, and a non-local navigation error or a late load sends the current plugin page to its
 * backup URL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using VelleRa;
using VelleRa.Base;
using VelleRa.Common;
using VelleRa.CustomSetting;
using SolsaVio;
using SyneVex.pages;

namespace SyneVex
{
	/// <summary>
	/// 浏览器标签页控制器
	/// </summary>
	public class VerticalTabCtrlr
	{
		IPrimaryController _clientCtrlr;
		PrimaryController _mainWindowCtrlr;
		IUIFactory _uIFactory;
		ClientConfigrationMgr _cfgMgr;
		IMainWindow _mainwindow;
		
		VerticalTabHeaderCtrlr _verticalTabHeaderCtrlr;
		FavoriteSideTab _favoriteSideTab;
		RssBaseCtrlr _rssBaseCtrlr;
		HistorySideTab _historySideTab;
		DownloadSideTab _downloadSideTab;
		/// <summary>
		/// Every tab this controller created, built-in and plugin, in creation order.
		/// SideTabChanged compares their BizID values by position with the configured ids, and
		/// SideBarTabList reports their positions as indexes.
		/// </summary>
		List<ISideTabPage> _iSideTabPageList = new List<ISideTabPage>();
		/// <summary>
		/// Plugin pages only. GetSidePageByID searches this list, so built-in tabs never get the
		/// refresh, timeout or backup-URL handling.
		/// </summary>
		List<SidePage> _sidePageList = new List<SidePage>();

		/// <summary>
		/// One browser shared by every plugin page; each SidePage.Refresh attaches it to its own
		/// panel before navigating.
		/// </summary>
		IExtWebBrowser _sidePageBrowser;
		/// <summary>
		/// Set once the shared browser has been attached to the first plugin panel created;
		/// rebuilding the tabs does not reset it.
		/// </summary>
		bool _browserAttached;
		/// <summary>
		/// True only after a non-blank navigation completes following the last RefreshSidePage; the
		/// timeout tick reads it to decide whether to fall back to the backup URL.
		/// </summary>
		bool _navigateComplete;
		System.Windows.Forms.Timer _timeoutTimer = new System.Windows.Forms.Timer();

		#region 一些属性
		
		System.Windows.Forms.ImageList _sideTabImgList;
		/// <summary>
		/// Gets or sets 标签页图片列表
		/// </summary>
		public System.Windows.Forms.ImageList SideTabImgList
		{
			get { return _sideTabImgList; }
			set { _sideTabImgList = value; }
		}

		/// <summary>
		/// 事件处理器
		/// </summary>
		VerticalTabCtrlrEventHandler _verticalTabCtrlrEventHandler;
		public VerticalTabCtrlrEventHandler VerticalTabCtrlrEventHandler
		{
			get { return _verticalTabCtrlrEventHandler; }
		}
		
		internal FavoriteSideTab FavoriteSideTab
		{
			get { return _favoriteSideTab; }
		}
		
		internal RssBaseCtrlr RssBaseCtrlr
		{
			get { return _rssBaseCtrlr; }
		}

		/// <summary>
		/// 下载
		/// </summary>
		public DownloadSideTab DownloadSideTab
		{
			get { return _downloadSideTab; }
		}

		public int CurrentSelectedIndex
		{
			get { return _verticalTabHeaderCtrlr.CurrentIndex; }
			set { _verticalTabHeaderCtrlr.CurrentIndex = value; }
		}

		public ISideTabControl SideTabControl
		{
			get { return _verticalTabHeaderCtrlr.SideTabControl; }
		}
				
		/// <summary>
		/// 当前左标签内容
		/// </summary>
		public List<SideTabInfo> SideBarTabList
		{
			// Builds a fresh snapshot on each read. Selected is true only where the position
			// equals the header's CurrentIndex, so three tabs with CurrentIndex 1 give false,
			// true, false.
			get
			{
				List<SideTabInfo> list = new List<SideTabInfo>();
				

				for (int i = 0; i < _iSideTabPageList.Count; i++)
				{
					SideTabInfo sideTabInfo = new SideTabInfo();
					sideTabInfo.Name = _iSideTabPageList[i].Name;
					sideTabInfo.Text = _iSideTabPageList[i].TabText;
					sideTabInfo.ToolTip = _iSideTabPageList[i].ToolTipText;
					sideTabInfo.Selected = (_verticalTabHeaderCtrlr.CurrentIndex == i);
					sideTabInfo.Index = i;

					list.Add(sideTabInfo);
				}
				return list;
			}
		}

		#endregion

		#region 事件
		#region C Closed
		/// <summary>
		/// Fires when closed.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler Closed;
		#endregion
		#endregion

		#region 对外方法
		#region AddPage
		/// <summary>
		/// Add page
		/// </summary>
		/// <param name="page">The page</param>
		/// <param name="pageId">标识</param>
		/// <param name="toolTipText">toolTipText</param>
		/// <param name="tabText"></param>
		/// <returns></returns>
		public ISideTabPage AddPage(IControl page, string pageId, string toolTipText, string tabText)
		{
			return _verticalTabHeaderCtrlr.SideTabControl.CreateAndAddPage(page, pageId, toolTipText, tabText);
		}

		#endregion

		#region AddPage
		/// <summary>
		/// Add page
		/// </summary>
		/// <param name="page">The page</param>
		/// <param name="pageId">标识</param>
		/// <param name="toolTipText">toolTipText</param>
		/// <param name="tabText"></param>
		/// <param name="index">The index to insert</param>
		/// <returns></returns>
		public ISideTabPage AddPage(IControl page, string pageId, string toolTipText, string tabText, int index)
		{
			return _verticalTabHeaderCtrlr.SideTabControl.CreateAndAddPage(page, pageId, toolTipText, tabText, index);
		}

		#endregion

		#region RemovePage
		/// <summary>
		/// Remove page
		/// </summary>
		/// <param name="page">The page</param>
		public void RemovePage(ISideTabPage page)
		{
			_verticalTabHeaderCtrlr.SideTabControl.RemoveTabPage(page);
		}

		#endregion

		#region RemovePage
		/// <summary>
		/// Remove page
		/// </summary>
		/// <param name="index">The index</param>
		public void RemovePage(int index)
		{
			_verticalTabHeaderCtrlr.SideTabControl.RemoveTabPage(index);
		}
		#endregion

		#region SetAdControl
		/// <summary>
		/// 设置广告控件
		/// </summary>
		/// <param name="control">controrl</param>
		public IControl SetAdControl(IControl control)
		{
			// The ad is switched on as soon as it is set, and the same control is handed back to
			// the caller.
			_verticalTabHeaderCtrlr.SideTabControl.AdControl = control;
			_verticalTabHeaderCtrlr.SideTabControl.ShowAd = true;

			return control;
		}
		#endregion

		#region 从外部显示主窗体标签页
		/// <summary>
		/// 从外部显示主窗体标签页
		/// </summary>
		/// <param name="index">view index</param>
		public void ShowTabPage(int index)
		{
			ShowTabPage(index, false);
		}

		/// <summary>
		/// 从外部显示主窗体标签页
		/// </summary>
		/// <param name="index">view index</param>
		/// <param name="autoHide">whether auto hide</param>
		public void ShowTabPage(int index, bool autoHide)
		{
			// The main window is asked to show itself before the tab is selected; autoHide is
			// applied after the selection.
			AppCommand cmd = new AppCommand(this, AppCommandID.Erp_ShowWindow, AppCommandArgs.Empty);
			_mainWindowCtrlr.Send(cmd);

			_verticalTabHeaderCtrlr.SideTabControl.SelectTabPage(index);
			_verticalTabHeaderCtrlr.SideTabControl.ActiveToHide = autoHide;
		}
		#endregion

		#region 从外部显示主窗体标签页
		/// <summary>
		/// 从外部显示主窗体标签页
		/// </summary>
		/// <param name="name">tabpage name</param>
		public void ShowTabPage(string name)
		{
			ShowTabPage(name, false);
		}
		/// <summary>
		/// 从外部显示主窗体标签页
		/// </summary>
		/// <param name="name">tabpage name</param>
		/// <param name="autoHide">whether auto hide</param>
		public void ShowTabPage(string name, bool autoHide)
		{
			// A null or empty name returns before the main window is asked to show, so nothing
			// changes.
			if (string.IsNullOrEmpty(name))
			{
				return;
			}

			AppCommand cmd = new AppCommand(this, AppCommandID.Erp_ShowWindow, AppCommandArgs.Empty);
			_mainWindowCtrlr.Send(cmd);

			_verticalTabHeaderCtrlr.SideTabControl.CurrentName = name;
			_verticalTabHeaderCtrlr.SideTabControl.ActiveToHide = autoHide;
		}
		#endregion

		#endregion

		#region 对象初始化
		/// <summary>
		/// Stores the main window that CreateDownlaod hands to DownloadSideTab; the download tab
		/// receives whatever this field holds at the moment that tab is created.
		/// </summary>
		public void Initialize(IMainWindow mainwindow)
		{
			_mainwindow = mainwindow;
		}

		/// <summary>
		/// Initialize
		/// </summary>
		/// <param name="mainWindowCtrlr">mainWindowCtrlr</param>
		/// <param name="clientCtrlr">ClientCtrlr</param>
		/// <param name="factory">skinHandlerBase</param>
		/// <param name="cfgMgr">The config manager</param>
		public void Initialize(
			PrimaryController mainWindowCtrlr, 
			IPrimaryController clientCtrlr, 
			IUIFactory factory, 
			ClientConfigrationMgr cfgMgr )
		{
			// Order matters here. The factory and config are stored before the browser, header
			// controller and tabs use them, and the header controller must exist before AddPage or
			// any property that reads _verticalTabHeaderCtrlr.
			_mainWindowCtrlr = mainWindowCtrlr;
			_clientCtrlr = clientCtrlr;
			_uIFactory = factory;
			_cfgMgr = cfgMgr;


			// 10000 ms gives a plugin page 10 seconds to complete a non-blank navigation before
			// OnTimeoutTimerTick falls back to its backup URL.
			_timeoutTimer.Interval = 10000;
			_timeoutTimer.Tick += OnTimeoutTimerTick;

			_sidePageBrowser = _uIFactory.CreateExtWebBrowser("");
			_sidePageBrowser.AxNewWindow3 += OnSidePageNewWindow3;
			_sidePageBrowser.AxNavigateError += OnAxNavigateError;//有页面切换时	
			_sidePageBrowser.AxNavigateComplete2+= OnAxNavigateComplete2;//有页面切换时	

			_verticalTabHeaderCtrlr = new VerticalTabHeaderCtrlr();
			_verticalTabHeaderCtrlr.Initialize(_mainWindowCtrlr, clientCtrlr, _uIFactory, _cfgMgr);
			_verticalTabHeaderCtrlr.SideTabControl.Closed += this.OnSideTabControlClosed;
			
			// The event handler registers with the client controller in its own constructor;
			// SideBarToolsChanged is subscribed only on the next line, so tab creation, queued
			// after it, cannot be rebuilt before the subscription exists.
			_verticalTabCtrlrEventHandler = new VerticalTabCtrlrEventHandler(clientCtrlr, this);
			_verticalTabCtrlrEventHandler.SideBarToolsChanged += OnSideBarToolsChanged;
			
			//初始化界面
			System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(DoSomeThing));
		}
		#region SidePageNavigateError
		void OnSidePageNewWindow3(object sender, AxWebBrowserNewWindow3EventArgs e)
		{
			// Cancels the browser's own popup so the link opens as an ordinary main-window tab
			// instead.
			e.Cancel = true;

			string newUrl = e.Url;
			
			//写入EventURL
			AppCommandArgs args0 = new AppCommandArgs();
			args0.AddData("url", newUrl);
			// The client controller may rewrite the URL. Its reply is read back from the same
			// command's "url" data and used only when non-empty; otherwise the popup's URL is
			// kept.
			AppCommand RedirectUrlForNativeSearchCmd = new AppCommand(this, AppCommandID.Network_Search_RedirectUrlForNativeSearch, args0);
			_clientCtrlr.Send(RedirectUrlForNativeSearchCmd);
			
			object tmp = RedirectUrlForNativeSearchCmd.GetData("url");
			if (tmp != null && !string.IsNullOrEmpty(tmp.ToString()))
			{
				newUrl = tmp.ToString();
			}
			AppCommandArgs args = new AppCommandArgs();
			//写入URL
			if (e.Url != null && e.Url != string.Empty)
			{
				args.AddData("url", newUrl);
			}
			AppCommand cmd = new AppCommand(this, AppCommandID.Mainwindow_NewTab, args);
			_mainWindowCtrlr.Send(cmd);

			//标签式，此处关闭侧栏
			if (_cfgMgr.GenernalSettingMgr.ActiveToHide)
			{
				// With the ActiveToHide setting on, the side bar is asked to hide once the new tab
				// has been requested.
				AppCommand sidebarCmd = new AppCommand(this, AppCommandID.Mainwindow_ActiveToHide, AppCommandArgs.Empty);
				_mainWindowCtrlr.Send(sidebarCmd);
			}
		}
		#endregion
		
		/// <summary>
		/// 超时处理函数
		/// </summary>
		void OnTimeoutTimerTick(object sender, EventArgs e)
		{
			// The timer acts as one-shot: it disables itself on the first tick and is re-armed
			// only by RefreshSidePage.
			_timeoutTimer.Enabled = false;
			if (!_navigateComplete)
			{
				NavigateErrorPage();
			}
		}

		#region OnAxNavigateError
		void OnAxNavigateError(object sender, NavigateErrorEventArgs e)
		{
			if (IsLocalAddress(e.Url))
			{
				// 本地地址不测试网络
				return;
			}

			NavigateErrorPage();
		}

		void NavigateErrorPage()
		{
			// Acts only when the current tab is a plugin page; built-in tabs have no SidePage and
			// are skipped.
			SidePage sidePage = GetSidePageByID(_verticalTabHeaderCtrlr.CurrentName);
			if (sidePage == null)
			{
				return;
			}

			sidePage.NavigateError();
		}

		bool IsLocalAddress(string url)
		{
			if (url.IndexOf("file:///") >= 0)
			{
				return true;
			}
			return false;
		}

		void OnAxNavigateComplete2(object sender, AxWebBrowserNavigateComplete2EventArgs e)
		{
			try
			{
				// Blank completions, including the about:blank that OnSelected loads to clear the
				// browser, do not count. The flag stays false and the timer keeps running; the
				// about:blank test ignores case.
				if (e.Url == null || string.IsNullOrEmpty(e.Url.ToString()) || e.Url.ToString().ToLower() == "about:blank".ToLower())
				{
					// 本地地址不测试网络
					_navigateComplete = false;
					return;
				}

				// A real page arrived in time, so the pending timeout is cancelled.
				_timeoutTimer.Enabled = false;
				_navigateComplete = true;
			}
			catch (System.Exception exp)
			{
				// If reading the URL throws, the navigation counts as incomplete and the running
				// timer can still send the page to its backup URL.
				_navigateComplete = false;
				BrinovikTrace.Error(exp.ToString());
			}
		}
		#endregion

		private void DoSomeThing(object o)
		{
			// Runs on the thread-pool thread queued by Initialize, so Initialize returns before
			// any tab exists; InitializeComponent hands tab creation back to the UI thread.
			this.InitializeComponent();
		}

		#endregion

		#region A
		#region ActiveTab
		/// <summary>
		/// 网络连接发送变化时
		/// </summary>
		public void NetConnectChanged(AppEvent appEvent)
		{
			try
			{
				// Reloads only the currently selected plugin page; errors are logged rather than
				// passed back to the event handler.
				RefreshSidePage();
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}
		#endregion
		#endregion

		#region 事件处理
		
		#region OnSideTabControlClosed
		void OnSideTabControlClosed(object sender, EventArgs e)
		{
			try
			{
				// Forwards the side tab control's Closed with this controller as sender and the
				// original event args.
				if (Closed != null)
				{
					Closed(this, e);
				}
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}
		#endregion
		#region 显示标签
		/// <summary>
		/// Handle click sidepage button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e">EventArgs</param>
		private void OnSelected(object sender, EventArgs e)
		{
			AppCommand cmd = new AppCommand(this, AppCommandID.Erp_ShowWindow, AppCommandArgs.Empty);
			_mainWindowCtrlr.Send(cmd);

			// The history tab only reloads its list and leaves the shared browser alone. For every
			// other tab the browser is blanked, then RefreshSidePage reloads the page only if it
			// is a plugin one.
			if (_verticalTabHeaderCtrlr.CurrentName == "sidepage-his")
			{
				//读历史记录
				_historySideTab.InitHistoryList();
				return;
			}

			//清空
			_sidePageBrowser.Navigate("about:blank");

			//刷新
			RefreshSidePage();
		}

		/// <summary>
		/// Restarts the timeout window. The flag is cleared and the timer disabled before the page
		/// navigates, then enabled again, so the 10 seconds count from this refresh. A non-plugin
		/// current tab returns before touching either.
		/// </summary>
		private void RefreshSidePage()
		{
			SidePage sidePage = GetSidePageByID(_verticalTabHeaderCtrlr.CurrentName);
			if (sidePage == null)
			{
				return;
			}
			
			_navigateComplete = false;
			_timeoutTimer.Enabled = false;
			
			sidePage.Refresh();
			
			_timeoutTimer.Enabled = true;
		}

		SidePage GetSidePageByID(string id)
		{
			// Linear search by Id over plugin pages only. It returns null for an empty list, an
			// unknown id or a built-in tab id, and the first match wins if ids repeat.
			if (_sidePageList.Count <= 0)
			{
				return null;
			}
			foreach (SidePage page in _sidePageList)
			{
				if (page.Id == id)
				{
					return page;
				}
			}
			return null;
		}
		#endregion

		/// <summary>
		/// 重新加载侧边栏
		/// </summary>
		private delegate void ReInitSidePage();
		private delegate void _uidelegate();
		/// <summary>
		/// Off the UI control's thread the rebuild is marshalled with Invoke, which blocks the
		/// caller until it finishes; on the UI thread it runs directly.
		/// </summary>
		private void OnSideBarToolsChanged(object sender, EventArgs e)
		{
			if (ClientStaticDefine.UiControl.InvokeRequired)
			{
				ReInitSidePage method = new ReInitSidePage(RefreshSideTab);
				ClientStaticDefine.UiControl.Invoke(method);
			}
			else
			{
				RefreshSideTab();
			}
		}
		#endregion

		#region 私有方法
		#region InitializeComponent
		/// <summary>
		/// Fills the image list under the keys "app", "MenuIcons_Favorite_Folder" and "his". It
		/// fetches the tab list synchronously, since Send fills the command and "tablist" is read
		/// back from it. Tab creation is posted with BeginInvoke using the captured lists. A null
		/// config loads every fetched entry; otherwise only configured ids are loaded, in config
		/// order. Index 0 is then selected if the respective list is non-empty. Exceptions in
		/// either part are logged, leaving the side bar empty or partly built.
		/// </summary>
		private void InitializeComponent()
		{
			try
			{
				// SideTabImgList
				this._sideTabImgList = new System.Windows.Forms.ImageList();
				this._sideTabImgList.Images.Add("app", ResUtil.GetImage(ResEnum.ErpExplorer, "app"));
				this._sideTabImgList.Images.Add("MenuIcons_Favorite_Folder", ResUtil.GetImage(ResEnum.ErpExplorer, "MenuIcons_Favorite_Folder"));
				this._sideTabImgList.Images.Add("his", ResUtil.GetImage(ResEnum.Erp, "his_page"));

				AppCommand AppCommandgetBaseSideList = new AppCommand(this, AppCommandID.Erp_GetBaseSideList, AppCommandArgs.Empty);
				_clientCtrlr.Send(AppCommandgetBaseSideList);
				List<BaseSideTabInfo> allSideBarInfoList = (List<BaseSideTabInfo>)AppCommandgetBaseSideList.GetData("tablist");

				List<SideBarToolItem> sideBarShowList = _cfgMgr.CustomSettingMgr.SideBarShowTools;

				ClientStaticDefine.UiControl.BeginInvoke(new VerticalTabCtrlr._uidelegate(
				delegate
				{
					try
					{
						if (sideBarShowList == null)
						{
							//如果配置为空，按默认方式加载
							CreateSidePage(allSideBarInfoList);
							if (_iSideTabPageList.Count > 0)
							{
								this.CurrentSelectedIndex = 0;
							}
							return;
						}
						//按配置加载
						foreach (SideBarToolItem item in sideBarShowList)
						{
							CreateSidePage(allSideBarInfoList, item.Id);
						}
						if (sideBarShowList.Count > 0)
						{
							this.CurrentSelectedIndex = 0;
						}
					}
					catch (Exception _ex)
					{
						BrinovikTrace.Error(_ex.ToString());
					}
				}));

			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}

		}
		#endregion

		#region CreateSidePage
		/// <summary>
		/// 创建标签页
		/// </summary>
		/// <param name="allSideBarInfoList">所有版本类型对应的标签页列表信息</param>
		private void CreateSidePage(List<BaseSideTabInfo> allSideBarInfoList)
		{
			// Creates one tab per fetched entry, in list order. The four fixed ids build their
			// built-in tabs and any other id becomes a plugin SidePage. A null list throws here.
			SidePage sidepage;
			IControl sidePageControl;
			ISideTabPage isidePage;
			foreach (BaseSideTabInfo info in allSideBarInfoList)
			{
				if (info.Id == "tab_download")
				{
					_iSideTabPageList.Add(CreateDownlaod(info.OrRoamImage.GetImage()));
				}
				else if (info.Id == "tab_rss")
				{
					_iSideTabPageList.Add(CreateRss(info.OrRoamImage.GetImage()));
				}
				else if (info.Id == "tab_history")
				{
					_iSideTabPageList.Add(CreateHistory(info.OrRoamImage.GetImage()));
				}
				else if (info.Id == "tab_favorite")
				{
					_iSideTabPageList.Add(CreateFavorite(info.OrRoamImage.GetImage()));
				}
				else
				{
					//根据配置返回的标签信息加载插件
					sidepage = new SidePage(_clientCtrlr, _mainWindowCtrlr, _uIFactory, _cfgMgr);
					sidePageControl = sidepage.CreateSidePage(info.Id, info.TargetUrl, info.BackupUrl, _sidePageBrowser);
					// Only the first plugin panel gets the shared browser at creation;
					// SidePage.Refresh later re-attaches it to whichever panel is refreshed.
					if (!_browserAttached)
					{
						_browserAttached = true;
						_sidePageBrowser.Attach(sidePageControl);
					}
					// The pageId is info.Id, the same value given to sidepage.Id for
					// GetSidePageByID, and BizID holds it too for SideTabChanged.
					isidePage = AddPage(sidePageControl, info.Id, info.Tip, info.Text);
					sidepage.Id = info.Id;
					isidePage.ImageNormal = info.OrRoamImage.GetImage();
					isidePage.TabText = info.Text;
					isidePage.ToolTipText = info.Tip;
					isidePage.CustomedTabImage = true;
					isidePage.BizID = info.Id;
					isidePage.Selected += OnSelected;
					_iSideTabPageList.Add(isidePage);
					_sidePageList.Add(sidepage);
				}
			}
		}
		#endregion

		#region CreateSidePage
		/// <summary>
		/// 创建标签页
		/// </summary>
		/// <param name="allSideBarInfoList">所有版本类型对应的标签页列表信息</param>
		/// <param name="id">标签页标识</param>
		/// <returns>标签页</returns>
		private ISideTabPage CreateSidePage(List<BaseSideTabInfo> allSideBarInfoList, string id)
		{
			// Looks up id in the fetched list. A built-in id adds its tab but the method still
			// returns null, and a repeated built-in id adds one tab per match. A plugin id adds
			// and returns a tab at its first match, while an unknown id adds nothing. Exceptions
			// are logged and give null.
			try
			{

				foreach (BaseSideTabInfo info in allSideBarInfoList)
				{
					if (info.Id == id)
					{
						if (info.Id == "tab_download")
						{
							_iSideTabPageList.Add(CreateDownlaod(info.OrRoamImage.GetImage()));
						}
						else if (info.Id == "tab_rss")
						{
							_iSideTabPageList.Add(CreateRss(info.OrRoamImage.GetImage()));
						}
						else if (info.Id == "tab_history")
						{
							_iSideTabPageList.Add(CreateHistory(info.OrRoamImage.GetImage()));
						}
						else if (info.Id == "tab_favorite")
						{
							_iSideTabPageList.Add(CreateFavorite(info.OrRoamImage.GetImage()));
						}
						else
						{
							//根据配置返回的标签信息加载插件
							SidePage sidepage = new SidePage(_clientCtrlr, _mainWindowCtrlr, _uIFactory, _cfgMgr);
							IControl sidePageControl = sidepage.CreateSidePage(info.Id, info.TargetUrl, info.BackupUrl, _sidePageBrowser);
							if (!_browserAttached)
							{
								_browserAttached = true;
								_sidePageBrowser.Attach(sidePageControl);
							}
							ISideTabPage isidePage = AddPage(sidePageControl, info.Id, info.Tip, info.Text);
							sidepage.Id = info.Id;
							isidePage.ImageNormal = info.OrRoamImage.GetImage();
							isidePage.TabText = info.Text;
							isidePage.ToolTipText = info.Tip;
							isidePage.CustomedTabImage = true;
							isidePage.BizID = info.Id;
							isidePage.Selected += OnSelected;
							_iSideTabPageList.Add(isidePage);
							_sidePageList.Add(sidepage);

							return isidePage;
						}
					}
				}
				return null;
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
				return null;
			}

		}
		#endregion

		#region CreateDownlaod
		/// <summary>
		/// Replaces _downloadSideTab, which the DownloadSideTab property exposes. The tab's page id
		/// is "sidepage-download", while BizID is "tab_download".
		/// </summary>
		private ISideTabPage CreateDownlaod(Image img)
		{
			_downloadSideTab = new DownloadSideTab();
			_downloadSideTab.Initilize(_uIFactory, _clientCtrlr, _mainWindowCtrlr, _mainwindow);

			ISideTabPage tab = 
				AddPage(_downloadSideTab.DownloadPanel, "sidepage-download",
				ResUtil.GetString(ResEnum.Erp, "SideTab_Download"),
				ResUtil.GetString(ResEnum.Erp, "SideTab_Download"));
			tab.CustomedTabImage = true;
			tab.ImageNormal = img;
			tab.BizID = "tab_download";
			tab.Selected += OnSelected;

			return tab;
		}
		#endregion

		#region CreateRss
		private ISideTabPage CreateRss(Image img)
		{
			// _rssBaseCtrlr is replaced each time the RSS tab is built, and the RssBaseCtrlr
			// property then returns the new one.
			_rssBaseCtrlr = new RssBaseCtrlr(this);
			_rssBaseCtrlr.Initialize(_mainWindowCtrlr, _clientCtrlr, _uIFactory, _cfgMgr);

			ISideTabPage tab = AddPage(_rssBaseCtrlr.RssPanel, "sidepage-rss", "RSS", "RSS");
			tab.BizID = "tab_rss";
			tab.CustomedTabImage = true;
			tab.ImageNormal = img;
			tab.Selected += OnSelected;
			return tab;
		}
		#endregion

		#region CreateHistory
		private ISideTabPage CreateHistory(Image img)
		{
			// The page id "sidepage-his" is the name OnSelected checks in order to reload history
			// instead of using the shared browser.
			_historySideTab = new HistorySideTab(_uIFactory, _mainWindowCtrlr, this, _cfgMgr);
			ISideTabPage tab = 
				AddPage(_historySideTab.CreateHistorySideTab(), "sidepage-his",
				ResUtil.GetString(ResEnum.Erp, "SideTab_History"),
				ResUtil.GetString(ResEnum.Erp, "SideTab_History"));

			tab.BizID = "tab_history";
			tab.CustomedTabImage = true;
			tab.ImageNormal = img;
			tab.Selected += OnSelected;
			return tab;
		}
		#endregion

		#region CreateFavorite
		private ISideTabPage CreateFavorite(Image img)
		{
			// Replaces _favoriteSideTab, which FavoriteSideTab exposes; BizID "tab_favorite" lines
			// up with the configured id for SideTabChanged.
			_favoriteSideTab = new FavoriteSideTab(this);
			_favoriteSideTab.Initialize(_mainWindowCtrlr, _clientCtrlr, _uIFactory, _cfgMgr);

			ISideTabPage tab = 
				AddPage(_favoriteSideTab.FavPanel, "sidepage-fav",
				ResUtil.GetString(ResEnum.Erp, "SideTab_Favorite"),
				ResUtil.GetString(ResEnum.Erp, "SideTab_Favorite"));
			tab.BizID = "tab_favorite";
			tab.CustomedTabImage = true;
			tab.ImageNormal = img;
			tab.Selected += OnSelected;
			return tab;
		}
		#endregion

		#region SideTabChanged
		/// <summary>
		/// 判读侧边栏是否发生改变
		/// </summary>
		/// <returns></returns>
		private bool SideTabChanged(List<SideBarToolItem> list)
		{
			// A null config always counts as changed, so every configuration event rebuilds the
			// default tab set. Otherwise ids are compared by position with the current BizIDs, so
			// config [tab_history, tab_rss] against tabs [tab_rss, tab_history] is a change.
			if (list == null)
			{
				return true;
			}
			if (list.Count != _iSideTabPageList.Count)
			{
				return true;
			}
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].Id != _iSideTabPageList[i].BizID)
					return true;
			}
			return false;
		}
		#endregion
		
		#region RefreshSideTab
		private void RefreshSideTab()
		{
			// A null config removes all tabs and loads every fetched entry, and an empty config
			// with tabs shown only removes them. Otherwise every tab is removed and the configured
			// ids are added in order. Both lists are cleared first, dropping old plugin pages and
			// tab references.
			List<SideBarToolItem> sideBarShowList = _cfgMgr.CustomSettingMgr.SideBarShowTools;
			if (!SideTabChanged(sideBarShowList))
			{
				return;
			}
			// The tab list is fetched only after a change has been detected.
			AppCommand AppCommandgetBaseSideList = new AppCommand(this, AppCommandID.Erp_GetBaseSideList, AppCommandArgs.Empty);
			_clientCtrlr.Send(AppCommandgetBaseSideList);
			List<BaseSideTabInfo> allSideBarInfoList = (List<BaseSideTabInfo>)AppCommandgetBaseSideList.GetData("tablist");

			_iSideTabPageList.Clear();
			_sidePageList.Clear();
			if (sideBarShowList == null)
			{
				_verticalTabHeaderCtrlr.SideTabControl.RemoveAllTabPage();
				CreateSidePage(allSideBarInfoList);
				if (_iSideTabPageList.Count > 0)
				{
					this.CurrentSelectedIndex = 0;
				}
				return;
			}
			else if (sideBarShowList.Count == 0 && _verticalTabHeaderCtrlr.SideTabControl.TabCount > 0)
			{
				_verticalTabHeaderCtrlr.SideTabControl.RemoveAllTabPage();
				return;
			}
			_verticalTabHeaderCtrlr.SideTabControl.RemoveAllTabPage();
			//按配置加载
			foreach (SideBarToolItem item in sideBarShowList)
			{
				CreateSidePage(allSideBarInfoList, item.Id);
			}
			// Index 0 is selected whenever the configured list is non-empty, even if none of its
			// ids matched a fetched entry.
			if (sideBarShowList.Count > 0)
			{
				this.CurrentSelectedIndex = 0;
			}
		}
		#endregion
		#endregion
	}
}
