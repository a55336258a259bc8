/*
 * Hosts two TabControlMgr instances inside one split container and connects them to the
 * application's command and event bus. Initialize stores the main window controller and the client
 * controller, registers this object for commands and events, builds the static url alias
 * dictionary once, and then lays out the container. Both managers are always created.
 * Single-screen mode only pushes the splitter to the full width, which hides the second pane.
 * Excute sends nearly every command to the manager at _currentIndex. The handlers subscribed on
 * each manager forward browser changes to the main window controller, usually only when the change
 * comes from the focused pane. SetSplitMode, ActivateSplit, OnPageMoved and SaveNextOpenUrlList
 * keep the split flag, the current index and the saved page lists in step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Web.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;

using VelleRa.Common;
using VelleRa.Base;
using SolsaVio;
using VelleRa;
using VelleRa.GeneralSetting;

namespace SyneVex
{
    /// <summary>
    /// 主TabControl管理类
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust"), ComVisible(true)]
    public class MainTabControlMgr : ICommandHandler, IEventHandler, IDisposable
    {
        /// <summary>
        /// Every Raise call in this class goes to this controller, and it registers both the
        /// UI-thread commands and the synchronous commands that end in Excute.
        /// </summary>
        private PrimaryController               _mainWindowCtrlr;               //浏览器主窗口controller
        /// <summary>
        /// Receives the popup blocker event registration and the rss formatting command, and is
        /// passed to each TabControlMgr. Dispose removes this object's registration from it.
        /// </summary>
        private IPrimaryController              _clientCtrlr;                   //业务逻辑线程ctrlr
        /// <summary>
        /// Assigned in Initialize just before InitializeComponent, because building the split
        /// container and the tab managers needs the factory.
        /// </summary>
        private IUIFactory                      _iUIFactory = null;             //控件工厂

        /// <summary>
        /// The left panel holds manager 0 and the right panel holds manager 1. In single mode the
        /// splitter distance equals the width, so the right panel gets no room.
        /// </summary>
        private ISplitContainer                 _splitContainer;                //splitContainer
        /// <summary>
        /// CreateSplitMode(bool) fills this with exactly two managers. The many expressions below
        /// that index 0, 1, _currentIndex or 1 - _currentIndex rely on both entries existing.
        /// </summary>
        private List<TabControlMgr>             _lstTabControlMgr = 
                                                    new List<TabControlMgr>();  //管理多个TabControl
        /// <summary>
        /// ActivateSplit and SetSplitMode only ever assign 0 or 1. Every command case uses this
        /// value to choose which pane receives the action.
        /// </summary>
        private int                             _currentIndex;                  //当前获得焦点TabControl索引
        /// <summary>
        /// InitializeComponent sets the starting value from the saved IsSplitScreen setting. After
        /// that, SetSplitMode is the only place in this class that changes it.
        /// </summary>
        private bool                            _isSplittedMode;                //是否处于分屏状态
        /// <summary>
        /// Read by InitializeComponent for the saved split flag, by SaveNextOpenUrlList for
        /// persistence, and by CreateNewPage for the ActivationNew setting.
        /// </summary>
        private ClientConfigrationMgr           _clientConfigMgr = null;        //用户配置管理

        /// <summary>
        /// Static, so every instance shares it. Only the first Initialize call builds it, so later
        /// calls keep the dictionary made with the first client controller and config manager.
        /// </summary>
        private static UrlDictionary             _urlDictionary;                //url特殊名字队列

        //properties

        //浏览器主窗口controller
        public PrimaryController PrimaryCtrlr
        {
            get { return _mainWindowCtrlr; }
        }

        //控件工厂
        public IUIFactory IUIFactory
        {
            get { return _iUIFactory; }
        }

        //用户配置管理
        public ClientConfigrationMgr ClientConfigMgr
        {
            get { return _clientConfigMgr; }
            set { _clientConfigMgr = value; }
        }

        //管理多个TabControl
        public List<TabControlMgr> LstTabControlMgr
        {
            // Returns the live list. The same object is used by Excute's rss case.
            get { return _lstTabControlMgr; }
            // Assigning a new list does not subscribe this class to the new managers' events,
            // because subscription happens only in CreateTabCtrlMgr.
            set { _lstTabControlMgr = value; }
        }

        //当前获得焦点TabControl索引
        public int CurrentIndex
        {
            get { return _currentIndex; }
            // Unlike ActivateSplit, this setter does not raise the tab-changed event or update the
            // tab colours and focus.
            set { _currentIndex = value; }
        }

        //是否处于分屏状态
        public bool IsSplittedMode
        {
            get { return _isSplittedMode; }
            // Goes through SetSplitMode with merging on, so any real change through this setter
            // first appends manager 1's pages to manager 0 (see MeargePages).
            set { SetSplitMode(value, true); }
        }

        //location url实际网址别名
        public static UrlDictionary SpecialUrlList
        {
            get { return _urlDictionary; }
        }

        /// <summary>
        /// The order of steps matters. Handlers are registered first, and the config manager is
        /// stored before InitializeComponent runs, because InitializeComponent reads IsSplitScreen
        /// from it and CreateTabCtrlMgr hands the controllers, factory and config to each new
        /// manager.
        /// </summary>
        public void Initialize(PrimaryController mainWindowController,
                               IPrimaryController clientCtrlr,
                               IUIFactory factory,
                               ClientConfigrationMgr clientConfigMgr)
        {
            _mainWindowCtrlr = mainWindowController;
            _clientCtrlr = clientCtrlr;
            RegisterCmd();
            RegisterEvn();
            _clientConfigMgr = clientConfigMgr;

            //特殊url地址
            if (null == _urlDictionary)
            {
                // Built only when the static field is still null, so the first instance's
                // controller and config are the ones the dictionary keeps.
                _urlDictionary = new UrlDictionary(clientCtrlr, clientConfigMgr);
            }

            _iUIFactory = factory;

            // Creates the split container and both tab managers. Before this call,
            // CreateMainTabControl would return null.
            InitializeComponent();
        }

        //创建主显示控件
        public IControl CreateMainTabControl()
        {
            // Hands back the container already built in InitializeComponent and creates nothing,
            // so Initialize must have run first.
            return _splitContainer;
        }

        //创建显示的标签页
        public void InitShowTabPage()
        {
            // Every manager gets an initial page, walking from the last manager down to the first.
            // ActivateSplit below needs a current page in the focused manager.
            for (int i = _lstTabControlMgr.Count - 1; i >= 0; i--)
            {
                _lstTabControlMgr[i].CreateNewPage();
            }
            
            //switch split 
            if (_isSplittedMode == false)
            {
                // Single layout: the splitter sits at the full width so only panel 1 shows, and
                // the splitter is fixed. The cast assumes the factory returned a WinForms
                // SplitContainer.
                _splitContainer.SplitterDistance = _splitContainer.Width;
                ((SplitContainer)_splitContainer).IsSplitterFixed = true;
            }
            else
            {
                for (int i = 0; i < _lstTabControlMgr.Count; i++)
                {
                    // In split mode each tab control refreshes its apart state, the same step
                    // SetSplitMode performs after a mode change.
                    _lstTabControlMgr[i].TabHeaderCtrlr.BrowserTabCtrl.SetApartState();
                }
            }

            // Publishes the focused tab's title, url, navigation flags, undo flag, zoom and image
            // to the main window, then sets the tab colours and focus.
            ActivateSplit(_currentIndex);
        }

        //创建上次关闭时候浏览器里的页面
        public void CreateLastPages(List<PageCollection> listPage)
        {
            // A null or empty list restores nothing, leaving the pages made by InitShowTabPage.
            if (listPage == null || listPage.Count == 0)
            {
                return;
            }

            // Uses only as many collections as there are managers. For example, 3 saved
            // collections with 2 managers gives pageNumber 2 and the third is ignored; 1 saved
            // collection fills only manager 0.
            int pageNumber = (listPage.Count > _lstTabControlMgr.Count) ? _lstTabControlMgr.Count : listPage.Count;

            for (int i = 0; i < pageNumber; i++)
            {
                // Collection i goes to manager i, which matches SaveNextOpenUrlList writing
                // LastPageList for the first pane and SlaverLastPageList for the second.
                List<string> listUrl = PageCollectionToUrlList(listPage[i]);
                foreach (string url in listUrl)
                {
                    _lstTabControlMgr[i].CreateNewPage(url);
                }
            }
        }

        //命令同步调用处理
        public void Excute(AppCommand appCmd)
        {
            // One try wraps the whole switch. An exception from any case is logged, and the
            // command is then left without Complete.
            try
            {
                // Almost every case acts on the focused manager at _currentIndex. Only close-all
                // in split mode touches both panes.
                switch (appCmd.CommandID)
                {
                    case ClientCommandIDs.CmdSplitScreen:        //分屏切换
                        {
                            // Uses the property setter, so SetSplitMode runs with tab merging on.
                            IsSplittedMode = !_isSplittedMode;
                        }
                        break;

                    case ClientCommandIDs.CmdCloseAllPage:       //关闭全部标签页
                        {
                            // In split mode every manager closes its pages. In single mode only
                            // the focused one does, because the second pane is hidden.
                            if (_isSplittedMode)
                            {
                                for (int i = 0; i < _lstTabControlMgr.Count; i++)
                                {
                                    _lstTabControlMgr[i].CloseAllPage();
                                }
                            }
                            else
                            {
                                _lstTabControlMgr[_currentIndex].CloseAllPage();
                            }
                        }
                        break;

                      case ClientCommandIDs.CmdCloseAllPageExceptIndex:   //关闭非当前位置标签页
                        {
                            // The index argument is optional. Without it, the manager's
                            // parameterless overload decides which page is kept.
                            if (appCmd.TestArgumentsData("index"))
                            {
                                _lstTabControlMgr[_currentIndex].CloseAllPageExceptIndex(
                                    (int)appCmd.Arguments.GetData("index"));
                            }
                            else
                            {
                                _lstTabControlMgr[_currentIndex].CloseAllPageExceptIndex();
                            }
                        }
                        break;
                    
                    case ClientCommandIDs.CmdCloseIndexPage:     //关闭指定位置标签页
                        {
                            // With an index the page at that position closes; without one, the
                            // manager's parameterless ClosePage is used.
                            if (appCmd.TestArgumentsData("index"))
                            {
                                _lstTabControlMgr[_currentIndex].ClosePage(
                                    (int)appCmd.Arguments.GetData("index"));
                            }
                            else
                            {
                                _lstTabControlMgr[_currentIndex].ClosePage();
                            }
                        }
                        break;
                   
                    case ClientCommandIDs.CmdEdit_Copy:          //编辑菜单 [复制]
                        {
                            _lstTabControlMgr[_currentIndex].Copy();
                        }
                        break;

                    case ClientCommandIDs.CmdNewHomePage:        //增加标签页
                        {
                            _lstTabControlMgr[_currentIndex].CreateHomePage();
                        }
                        break;

                    case ClientCommandIDs.CmdNewPage:            //打开新链接
                        {
                            CreateNewPage(appCmd);
                        }
                        break;

                    case ClientCommandIDs.CmdOpenFile:           //在当前页打开链接
                        {
                            // savetitle counts only when the key exists and holds true, so a
                            // missing key gives false.
                            bool blnSaveTitle = appCmd.TestArgumentsData("savetitle")
                                 && (bool)appCmd.Arguments.GetData("savetitle");

                            // When "redirect" is present the current browser navigates to the raw
                            // url, and the alias block below is skipped.
                            if (appCmd.TestArgumentsData("redirect"))
                            {
                                // The navigation is posted to the UI control's thread with
                                // BeginInvoke, so this synchronous handler reaches Complete before
                                // the navigation actually starts.
                                ClientStaticDefine.UiControl.BeginInvoke(
                                    (MethodInvoker)delegate()
                                    {
                                        // The delegate reads _currentIndex when it runs, not when
                                        // it was queued, so a pane switch in between changes which
                                        // pane navigates.
                                        _lstTabControlMgr[_currentIndex].GetCurrentPage().BodyControl.Navigate(
                                            (string)appCmd.Arguments.GetData("url"));
                                    }
                                );
                            }
                            else if (appCmd.TestArgumentsData("url"))
                            {
                                string newUrl = (string)appCmd.Arguments.GetData("url");
                                // An alias found for the url replaces it; a null or empty result
                                // keeps the url as given.
                                string newUrlAlias = _urlDictionary.CheckUrlAlias(newUrl);
                                if (!string.IsNullOrEmpty(newUrlAlias))
                                {
                                    newUrl = newUrlAlias;
                                }

                                // newUrl is a local captured by the delegate, so the aliased url
                                // chosen here is the one navigated to, even though it runs later
                                // on the UI thread.
                                ClientStaticDefine.UiControl.BeginInvoke(
                                    (MethodInvoker)delegate()
                                    {
                                        _lstTabControlMgr[_currentIndex].CurrentPageNavigate(
                                            newUrl, blnSaveTitle);
                                    }
                                );
                            }
                        }
                        break;

                    case ClientCommandIDs.CmdNewPasteBoradPage: //打开新由剪切板指定链接
                        {
                            _lstTabControlMgr[_currentIndex].CreatePasteBoradPage();
                        }
                        break;

                    case ClientCommandIDs.CmdCut:                //剪切
                        {
                            _lstTabControlMgr[_currentIndex].Cut();
                        }
                        break;

                    case ClientCommandIDs.CmdEdit_Paste:        //粘贴
                        {
                            _lstTabControlMgr[_currentIndex].Paste();
                        }
                        break;

                    case ClientCommandIDs.CmdFind:              //查找
                        {
                            _lstTabControlMgr[_currentIndex].Find();
                        }
                        break;

                    case ClientCommandIDs.CmdGetTitle:          //获取当前WEB标签页 标题
                        {
                            // Query cases answer by adding data to the command itself before
                            // Complete. Callers read the result back under the key used here, such
                            // as title, encoding, fontsize or status.
                            appCmd.AddData("title", 
                                _lstTabControlMgr[_currentIndex].GetCurrentDocumentTitle());
                        }
                        break;

                    case ClientCommandIDs.CmdGetEncoding:       //获取编码
                        {
                            appCmd.AddData("encoding", 
                                _lstTabControlMgr[_currentIndex].GetEncoding());
                        }
                        break;

                    case ClientCommandIDs.CmdGetFontSize:        //获得文字大小
                        {
                            appCmd.AddData("fontsize",
                                _lstTabControlMgr[_currentIndex].GetFontSize());
                        }
                        break;

                    case ClientCommandIDs.CmdGetAllUndoPageList: //获取当前标签体的撤消队列
                        {
                            // Returns the focused pane's list of closed pages under undolist. The
                            // same list drives the canundo flag in ActivateSplit.
                            appCmd.AddData("undolist",
                                _lstTabControlMgr[_currentIndex].GetUndoList());
                        }
                        break;

                    case ClientCommandIDs.CmdGoBack:            //向后
                        {
                            _lstTabControlMgr[_currentIndex].GoBack();
                        }
                        break;

                    case ClientCommandIDs.CmdGoForward:         //向前
                        {
                            _lstTabControlMgr[_currentIndex].GoForward();
                        }
                        break;

                    case ClientCommandIDs.CmdNetSendEMail:      //IE浏览器 命令 邮件当前页面
                        {
                            _lstTabControlMgr[_currentIndex].MailSendUrl();
                        }
                        break;

                    case ClientCommandIDs.CmdNavigateFriomHistory://用历史纪录内的ＵＲＬ链接
                        // Without an index nothing navigates, but the case still breaks to
                        // Complete.
                        if (appCmd.TestArgumentsData("index"))
                        {
                            _lstTabControlMgr[_currentIndex].NavigateFromHistory(
                                (int)appCmd.Arguments.GetData("index"));
                        }
                        break;

                    case ClientCommandIDs.CmdPageSetup:        //网页设置命令
                        {
                            _lstTabControlMgr[_currentIndex].PageSetup();
                        }
                        break;

                    case ClientCommandIDs.CmdPrint:             // IE浏览器 命令 打印当前页面
                        {
                            _lstTabControlMgr[_currentIndex].Print();
                        }
                        break;

                    case ClientCommandIDs.CmdPrintPreview:      // IE浏览器 打印预览
                        {
                            _lstTabControlMgr[_currentIndex].PrintPreview();
                        }
                        break;
                    case ClientCommandIDs.CmdRefreshCurrentPage:            //刷新
                        {
                            // With refreshtype the manager refreshes using that type; otherwise it
                            // uses its plain Refresh.
                            if (appCmd.TestArgumentsData("refreshtype"))
                            {
                                RefreshType refreshType = (RefreshType)appCmd.Arguments.GetData("refreshtype");
                                _lstTabControlMgr[_currentIndex].CurrentPageRefresh(refreshType);
                            }
                            else
                            {
                                _lstTabControlMgr[_currentIndex].Refresh();
                            }
                        }
                        break;

                    case ClientCommandIDs.CmdRefreshAll:        //刷新所有Page
                        {
                            // Acts only on the focused manager; the other pane is not refreshed.
                            _lstTabControlMgr[_currentIndex].RefreshAll();
                        }
                        break;

                    case ClientCommandIDs.CmdFileSaveAs:        //另存为
                        {
                            _lstTabControlMgr[_currentIndex].SaveAs();
                        }
                        break;

                    case ClientCommandIDs.CmdEdit_SelectAll:    //全部选中
                        {
                            _lstTabControlMgr[_currentIndex].SelectAll();
                        }
                        break;

                    case ClientCommandIDs.CmdSetEncoding:      //设置编码
                        {
                            // A missing encoding argument changes nothing, but the command is
                            // still completed.
                            if (appCmd.TestArgumentsData("encoding"))
                            {
                                _lstTabControlMgr[_currentIndex].SetEncoding(
                                    (string)appCmd.Arguments.GetData("encoding"));
                            }
                        }
                        break;

                    case ClientCommandIDs.CmdSetFontSize:      // 设置文字大小
                        {
                            if (appCmd.TestArgumentsData("fontsize"))
                            {
                                // The argument must be boxed as AxWebBrowserTextSize; any other
                                // type makes the cast throw, and the catch logs it.
                                _lstTabControlMgr[_currentIndex].SetFontSize(
                                    (AxWebBrowserTextSize)appCmd.Arguments.GetData("fontsize"));
                            }
                        }
                        break;

                    case ClientCommandIDs.CmdSwitchOffline:    //切换离线状态
                        {
                            _lstTabControlMgr[_currentIndex].SetOfflineStatus();
                        }
                        break;

                    case ClientCommandIDs.CmdGetOfflineStatus: //获得离线状态
                        {
                            appCmd.AddData("status",
                                _lstTabControlMgr[_currentIndex].GetOfflineStatus());
                        }
                        break;

                    case ClientCommandIDs.CmdShowLeftPage:      //移到左边页面
                        {
                            _lstTabControlMgr[_currentIndex].ShowLeftPage();
                        }
                        break;

                    case ClientCommandIDs.CmdShowRightPage:     //移到右边页面
                        {
                            _lstTabControlMgr[_currentIndex].ShowRightPage();
                        }
                        break;

                    case ClientCommandIDs.CmdStop:             // IE浏览器 命令 停止
                        {
                            _lstTabControlMgr[_currentIndex].Stop();
                        }
                        break;
                    
                    case ClientCommandIDs.CmdStopAll:           //停止所有Page
                        {
                            // Like RefreshAll, this touches only the focused manager.
                            _lstTabControlMgr[_currentIndex].StopAll();
                        }
                        break;

                    case ClientCommandIDs.CmdEdit_Undo:         //撤消网页关闭
                        {
                            // With an index that entry of the undo list is restored; otherwise the
                            // manager's default UndoClose is used.
                            if (appCmd.TestArgumentsData("index"))
                            {
                                int index = (int)appCmd.Arguments.GetData("index");
                                _lstTabControlMgr[_currentIndex].UndoClose(index);
                            }
                            else
                            {
                                _lstTabControlMgr[_currentIndex].UndoClose();
                            }
                        }
                        break;

                    case ClientCommandIDs.CmdViewPagePropertiy://IE浏览器 命令 查看页面属性
                        {
                            _lstTabControlMgr[_currentIndex].ViewPageProperty();
                        }
                        break;

                    case ClientCommandIDs.CmdViewSource:        // IE浏览器 命令 查看当前页面源代码
                        {
                            _lstTabControlMgr[_currentIndex].ViewSource();
                        }
                        break;

                    case ClientCommandIDs.CmdCreateShortCut:    //创建PAGE快捷方式
                        {
                            _lstTabControlMgr[_currentIndex].CreateShortCut();
                        }
                        break;

                    // The Can* queries all return a flag under the same key status, so callers
                    // tell them apart by command id only.
                    case ClientCommandIDs.CmdGetCanCopy:        //判断是否可以Copy
                        {
                            appCmd.AddData("status",
                                _lstTabControlMgr[_currentIndex].CanCopy);
                        }
                        break;

                    case ClientCommandIDs.CmdGetCanSelectAll:   //判断是否可以selectall
                        {
                            appCmd.AddData("status",
                                _lstTabControlMgr[_currentIndex].CanSelectAll);
                        }
                        break;

                    case ClientCommandIDs.CmdGetCanCut:         //判断是否可以Cut
                        {
                            appCmd.AddData("status",
                                _lstTabControlMgr[_currentIndex].CanCut);
                        }
                        break;

                    case ClientCommandIDs.CmdGetCanFind:        //判断是否可以find
                        {
                            appCmd.AddData("status",
                                _lstTabControlMgr[_currentIndex].CanFind);
                        }
                        break;

                    case ClientCommandIDs.CmdGetCanPaste:       //判断是否可以Paste
                        {
                            appCmd.AddData("status", 
                                _lstTabControlMgr[_currentIndex].CanPaste);
                        }
                        break;

                    case ClientCommandIDs.CmdGetMultiTabIsSplit://判断当前tab是否处于分屏
                        {
                            appCmd.AddData("status", _isSplittedMode);
                        }
                        break;

                    case ClientCommandIDs.CmdGetCanGoBack:      //判断是否可以GoBack
                        {
                            appCmd.AddData("status", 
                                _lstTabControlMgr[_currentIndex].CanGoBack);
                        }
                        break;

                    case ClientCommandIDs.CmdGetCanGoForward:   //判断是否可以GoForward
                        {
                            appCmd.AddData("status",
                                _lstTabControlMgr[_currentIndex].CanGoForward);
                        }
                        break;

                    case ClientCommandIDs.CmdShowInternetOption:    //显示Internet选项
                        {
                            _lstTabControlMgr[_currentIndex].ShowInterneOption();
                        }
                        break;
                    
                    case ClientCommandIDs.CmdAppWaitForClose:       //开始一次退出过程
                        {
                            // Returns only the focused pane's urls as pageinfo.
                            // SaveNextOpenUrlList is the path that stores both panes.
                            List<string> urlList = _lstTabControlMgr[_currentIndex].GetAllUrls();
                            PageCollection pageCollection = UrlListToPageCollection(urlList);
                            appCmd.AddData("pageinfo", pageCollection);
                        }
                        break;

                    case ClientCommandIDs.CmdGetCurrentPageInfo:        //获得当前标签，返回PageBase参数
                        {
                            // The page info object comes straight from the manager and is returned
                            // under pageinfo.
                            appCmd.AddData("pageinfo", _lstTabControlMgr[_currentIndex].GetCurrentPageInfo());
                        }
                        break;

                    case ClientCommandIDs.CmdSetCurrentPageZoom:        //获得浏览器的缩放值
                        {
                            // This case reads the zoom. It returns the current page's Zoom under
                            // value, or 1 when there is no current page.
                            BrowserTabPage tabPage = (BrowserTabPage)_lstTabControlMgr[_currentIndex].GetCurrentPage();
                            if (null == tabPage)
                            {
                                appCmd.AddData("value", (float)1);
                            }
                            else
                            {
                                appCmd.AddData("value", tabPage.Zoom);
                            }
                        }
                        break;

                    case ClientCommandIDs.CmdGetCurrentPageZoom:        //设置浏览器的缩放值
                        if (appCmd.TestArgumentsData("value"))
                        {
                            BrowserTabPage tabPage = _lstTabControlMgr[_currentIndex].GetCurrentPage() as BrowserTabPage;
                            // The value is parsed through its string form, so a boxed float, int
                            // or numeric string all work, using the current culture's number
                            // format. Text that is not a number throws and is logged.
                            tabPage.Zoom = float.Parse(appCmd.Arguments.GetData("value").ToString());
                        }
                        break;

                    case ClientCommandIDs.CmdGoHomePage:                //转到默认主页
                        {
                            // Sends the browser of the focused pane's current page to its home
                            // page.
                            IExtWebBrowser axBrowser = _lstTabControlMgr[_currentIndex].GetCurrentPage().BodyControl;
                            axBrowser.GoHome();
                        }
                        break;

                    case ClientCommandIDs.CmdSaveLastPageList:          //保存最后标签页
                        {
                            // Writes both pane lists and the split flag to the general settings
                            // and saves them.
                            SaveNextOpenUrlList();
                        }
                        break;

                    case ClientCommandIDs.CmdGetAllHistory:             //获得所有历史记录
                        {
                            appCmd.AddData("history", GetAllHistory());
                        }
                        break;

                    case ClientCommandIDs.CmdGetPromptWhenExit:             //获得退出时是否提示
                        {
                            appCmd.AddData("promptwhenexit",
                                _lstTabControlMgr[_currentIndex].PromptWhenExit);
                        }
                        break;

                    case ClientCommandIDs.CmdNewRssPage:               //通过给定参数创建rss page
                        // All three arguments are required. If any one is missing, no page is
                        // created, but the command still completes.
                        if (appCmd.TestArgumentsData("title") &&
                            appCmd.TestArgumentsData("url") &&
                            appCmd.TestArgumentsData("text"))
                        {
                            string title = (string)appCmd.Arguments.GetData("title");
                            string url = (string)appCmd.Arguments.GetData("url");
                            string rssText = (string)appCmd.Arguments.GetData("text");
                            LstTabControlMgr[_currentIndex].CreateRssPage(title, url, rssText);
                        }
                        break;

                    case ClientCommandIDs.CmdGetTravelLogString:
                        {
                            // The travel log of the focused pane is returned as a list of
                            // TravelItem under travellogs.
                            List<TravelItem> log = _lstTabControlMgr[_currentIndex].GetAllTravelLogs();
                            appCmd.AddData("travellogs", log);
                        }
                        break;

                    case ClientCommandIDs.CmdShowIndexPage:     //显示相应的page
                        // Without an index no page is shown, yet Complete is still reached.
                        if (appCmd.TestArgumentsData("index"))
                        {
                            int index = (int)appCmd.Arguments.GetData("index");
                            _lstTabControlMgr[_currentIndex].ShowPage(index);
                        }
                        break;

                    case ClientCommandIDs.CmdShowMicroImage:        //显示mic
                        {
                            _lstTabControlMgr[_currentIndex].ShowMicroImage();
                        }
                        break;

                    case ClientCommandIDs.CmdChangePageLockStatus:  //改变某个页面的锁定状态
                        {
                            // With an index the page is fetched by position from the focused tab
                            // control; otherwise the current page is used. A null result leaves
                            // every lock state unchanged.
                            IMainTabPage tabPage = null;
                            if (appCmd.TestArgumentsData("index"))
                            {
                                int index = (int)appCmd.Arguments.GetData("index");
                                tabPage = _lstTabControlMgr[_currentIndex].TabHeaderCtrlr.BrowserTabCtrl.GetPage(index);
                            }
                            else
                            {
                                tabPage = _lstTabControlMgr[_currentIndex].GetCurrentPage();
                            }

                            if (null != tabPage)
                            {
                                // Each call flips the flag, so sending the command twice for the
                                // same page restores its original lock state.
                                tabPage.IsLocked = !tabPage.IsLocked;
                            }
                        }
                        break;

                    default:
                        // Ids with no case return here before Complete, so this handler never
                        // completes them.
                        return;
                }
                // Reached only after a handled case, once any result data has been added.
                appCmd.Complete();
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        //事件处理
        public void Handle(AppEvent appEvent)
        {
            // Activation, deactivation and popup blocker changes are applied to the focused
            // manager only; the other pane is not touched.
            switch (appEvent.EventID)
            {
                case ClientEventIDs.EvnActigMainWindow:     //应用返回给前台
                    {
                        _lstTabControlMgr[_currentIndex].IsActive = true;
                    }
                    break;

                case ClientEventIDs.EvnDeactigMainWindow:   //程序转为后台
                    {
                        _lstTabControlMgr[_currentIndex].IsActive = false;
                    }
                    break;

                case ClientEventIDs.EvnPopupBlockerUsedStatusChanged:   //弹窗阻止程序状态发生变化
                    {
                        _lstTabControlMgr[_currentIndex].ChangePopupBlockerUsedStatus();
                    }
                    break;
            }
        }

        //保存最后标签页
        public void SaveNextOpenUrlList()
        {
            // Always ends with exactly two collections. Split mode adds one per manager (two, as
            // CreateSplitMode builds them). Single mode adds manager 0's urls plus an empty
            // collection, so index 1 below is valid either way.
            List<PageCollection> allPageTabs = new List<PageCollection>();

            int tabNumber = _isSplittedMode?_lstTabControlMgr.Count:1;
            for (int i = 0; i < tabNumber; i++)
            {
                List<string> urlList = _lstTabControlMgr[i].GetAllUrls();
                allPageTabs.Add(UrlListToPageCollection(urlList));
            }

            if (false == _isSplittedMode)
            {
                allPageTabs.Add(new PageCollection());
            }

            // Slot 0 becomes LastPageList and slot 1 SlaverLastPageList, the order CreateLastPages
            // reads them back in.
            _clientConfigMgr.GenernalSettingMgr.LastPageList = allPageTabs[0];
            _clientConfigMgr.GenernalSettingMgr.SlaverLastPageList = allPageTabs[1];

            // Storing the mode lets InitializeComponent rebuild the same layout on the next start.
            _clientConfigMgr.GenernalSettingMgr.IsSplitScreen = _isSplittedMode;
            _clientConfigMgr.GenernalSettingMgr.Save();
        }

        //获得所有历史记录
        public List<HistoryItem> GetAllHistory()
        {
            IHistoryObj historyObj;
            // A new history object is made by the factory on every call, and its full list is
            // returned.
            historyObj = _iUIFactory.CreateHistoryObject();
            return historyObj.GetAll();
        }

        //标签页页面切换
        private void OnTabControlFrontPageChanged(object sender, TabPageEventArgs e)
        {
            try
            {
                TabControlMgr tabMgrCtrlr;
                tabMgrCtrlr = sender as TabControlMgr;
                // Only the focused manager publishes; a change in the background pane is ignored.
                // A sender that is not a TabControlMgr gives null and also skips. The event args
                // are never read, which lets OnImageChanged pass null.
                if (tabMgrCtrlr != null && _currentIndex == _lstTabControlMgr.IndexOf(tabMgrCtrlr))
                {
                    //开启状态
                    BrowserTabPage tabPage = (BrowserTabPage)tabMgrCtrlr.GetCurrentPage();
                    // The payload keys match those built by ActivateSplit, so the main window
                    // refreshes title, url, navigation buttons, undo, zoom and image the same way
                    // on both paths.
                    IExtWebBrowser browser = tabPage.BodyControl;
                    AppEventArgs appCmdArgs = new AppEventArgs();
                    appCmdArgs.AddData("title", tabPage.Title);
                    appCmdArgs.AddData("url", tabPage.Url);
                    appCmdArgs.AddData("cangoback", browser.CanGoBack);
                    appCmdArgs.AddData("cangoforward", browser.CanGoForward);
                    // canundo is true when the undo list holds at least one closed page.
                    appCmdArgs.AddData("canundo", tabMgrCtrlr.GetUndoList().Count > 0);
                    appCmdArgs.AddData("zoom", tabPage.Zoom);
                    appCmdArgs.AddData("image", tabPage.Image);
                    AppEvent appEvent = new AppEvent(this, ClientEventIDs.EvnCurrentTabChanged,
                        appCmdArgs);
                    _mainWindowCtrlr.Raise(appEvent);
                }

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        //webbrowser标题发生变化
        private void OnWebBrowserTitleChanged(object sender,
                                             AxWebBrowserStringValueChangedEventArgs e)
        {
            // The cast throws if sender is not a TabControlMgr, and the catch logs that. Events
            // from the pane that is not focused return early, so the main window only reflects the
            // focused pane.
            try
            {
                //激活状态
                if (_currentIndex != _lstTabControlMgr.IndexOf((TabControlMgr)sender))
                {
                    return;
                }
                AppEventArgs appCmdArgs = new AppEventArgs();
                // The new title comes from the event value, not from the page.
                appCmdArgs.AddData("title", e.Value);
                AppEvent appEvent = new AppEvent(this, ClientEventIDs.EvnInWebBrowserTitleChanged,
                    appCmdArgs);
                _mainWindowCtrlr.Raise(appEvent);

                //改变当前url背景颜色
                AppEventArgs pageArgs = new AppEventArgs();
                // A url-changed event follows the title event and carries the header controller's
                // url. By the check above, the focused manager read here is also the sender.
                pageArgs.AddData("url", _lstTabControlMgr[_currentIndex].TabHeaderCtrlr.Url);
                AppEvent urlEvent = new AppEvent(this, ClientEventIDs.EvnCurrentUrlChanged, pageArgs);
                _mainWindowCtrlr.Raise(urlEvent);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }

        }

        //webbrowser是否可以GoBack发生变化
        private void OnWebBrowserCanGoBackStatusChanged(object sender, CanGoBackStatusChangedEventArgs e)
        {
            // Forwards the back-navigation flag from the event args under status, only for the
            // focused pane.
            try
            {
                //激活状态
                if (_currentIndex != _lstTabControlMgr.IndexOf((TabControlMgr)sender))
                {
                    return;
                }
                AppEventArgs appCmdArgs = new AppEventArgs();
                appCmdArgs.AddData("status", e.CanGoback);
                AppEvent appEvent = new AppEvent(this, ClientEventIDs.EvnInIECanGoBackStatusChanged,
                    appCmdArgs);
                _mainWindowCtrlr.Raise(appEvent);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        //webbrowser是否可以GoForward发生变化
        private void OnWebBrowserCanGoForwardStatusChanged(object sender, CanGoForwardStatusChangedEventArgs e)
        {
            // Same pattern as the go-back handler, carrying the forward flag under status.
            try
            {
                //激活状态
                if (_currentIndex != _lstTabControlMgr.IndexOf((TabControlMgr)sender))
                {
                    return;
                }
                AppEventArgs appCmdArgs = new AppEventArgs();
                appCmdArgs.AddData("status", e.CanGoForward);
                AppEvent appEvent = new AppEvent(this, ClientEventIDs.EvnInIECanGoForwardStatusChanged,
                    appCmdArgs);
                _mainWindowCtrlr.Raise(appEvent);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        //webbrowser状态条信息发生变化
        private void OnWebBrowserStatusTextExtChanged(object sender, EventArgs e)
        {
            // Filtered to the focused pane, like the handlers above.
            try
            {
                //激活状态
                if (_currentIndex != _lstTabControlMgr.IndexOf((TabControlMgr)sender))
                {
                    return;
                }
                // The status text is read from the sender's current browser, because the event
                // args carry no data.
                IExtWebBrowser browser = ((TabControlMgr)sender).GetCurrentPage().BodyControl;
                AppEventArgs appCmdArgs = new AppEventArgs();
                appCmdArgs.AddData("text", browser.StatusText);
                AppEvent appEvent = new AppEvent(this, ClientEventIDs.EvnStatusTextExtChanged,
                    appCmdArgs);
                _mainWindowCtrlr.Raise(appEvent);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }

        }

        //axWebBrowser NavigateComplete2
        private void OnAxNavigateComplete2(object sender, AxWebBrowserNavigateComplete2EventArgs e)
        {
            // Besides announcing the url, this handler asks the client controller to format pages
            // that look like a feed.
            try
            {
                //激活状态
                if (_currentIndex != _lstTabControlMgr.IndexOf((TabControlMgr)sender))
                {
                    return;
                }
                // An empty url ends the handler with no url event.
                string url = e.Url.ToString();
                if (string.Empty == url)
                {
                    return;
                }

                // Feed detection only looks at urls without a query: splitting on '?' gives one
                // part only when no '?' is present.
                string[] strs = url.Split('?');
                if (url.Length > 4 && 1 == strs.Length)
                {
                    string protocal = url;
                    // Urls that already start with feed, in any letter case, are not reformatted.
                    if (protocal.Substring(0, 4).ToLower() != "feed")
                    {
                        // The suffix test is case sensitive, so a url ending in XML or ATOM is not
                        // detected.
                        if (protocal.Substring(protocal.Length - 3) == "xml" || protocal.Substring(protocal.Length - 4) == "atom")
                        {
                            // 发现rss
                            AppCommandArgs appCmdArgs = new AppCommandArgs();
                            // The command goes to the client controller. Its result comes back on
                            // the UI control's thread to FormatRssComplete, which writes the
                            // formatted html into the current page.
                            appCmdArgs.AddData("discover", true);
                            appCmdArgs.AddData("url", url);
                            AppCommand appCmd = new AppCommand(ClientStaticDefine.UiControl, ClientCommandIDs.CmdFormatRss, appCmdArgs);
                            appCmd.SetCompleteUIHandler(FormatRssComplete, ClientStaticDefine.UiControl);
                            _clientCtrlr.Send(appCmd);
                        }
                    }
                }

                // Raised for every non-empty url from the focused pane, whether or not a feed was
                // detected.
                AppEventArgs pageArgs = new AppEventArgs();
                pageArgs.AddData("url", _lstTabControlMgr[_currentIndex].TabHeaderCtrlr.Url);
                AppEvent urlEvent = new AppEvent(this, ClientEventIDs.EvnCurrentUrlChanged, pageArgs);
                _mainWindowCtrlr.Raise(urlEvent);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        //ExtWebBrowser BeforeNavigate 处理
        private void OnBeforeNavigate(object sender, AxWebBrowserBeforeNavigate2EventArgs e)
        {
            // Filtered to the focused pane like the other browser handlers.
            try
            {
                //激活状态
                if (_currentIndex != _lstTabControlMgr.IndexOf((TabControlMgr)sender))
                {
                    return;
                }

                //沙漏保证最后留下最后一个url
#region 沙漏
               
                IMainTabPage tabPage = _lstTabControlMgr[_currentIndex].GetCurrentPage();
                // Announces the page's current url as navigation begins. An empty or null url
                // raises nothing; the cast assumes the page is a BrowserTabPage.
                string url = ((BrowserTabPage)tabPage).Url;
                if (!string.IsNullOrEmpty(url))
                {
                    AppEventArgs pageArgs = new AppEventArgs();
                    pageArgs.AddData("url", url);
                    AppEvent urlEvent = new AppEvent(this,ClientEventIDs.EvnCurrentUrlChanged, pageArgs);
                    _mainWindowCtrlr.Raise(urlEvent);
                }
#endregion
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        //标签页获得焦点
        private void OnTabControlActived(object sender, EventArgs e)
        {
            // In single mode only one pane is visible and it is already current, so focus events
            // change nothing.
            try
            {
                if (!_isSplittedMode)
                {
                    return;
                }
                // IndexOf gives -1 for an unknown sender. ActivateSplit then ignores it, because
                // only 0 and 1 are accepted.
                int index = _lstTabControlMgr.IndexOf(sender as TabControlMgr);
                // Skipping the pane that is already current avoids re-raising the tab-changed
                // event and refocusing on every click.
                if (_currentIndex == index)
                {
                    return;
                }

                ActivateSplit(index);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        //标签页单击
        private void OnTabControlClick(object sender, EventArgs e)
        {
            // Clicks change the focused pane only in split mode; the same check is repeated inside
            // OnTabControlActived.
            try
            {
                if (!_isSplittedMode)
                {
                    return;
                }

                OnTabControlActived(sender, e);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        //标签页双击
        private void OnTabControlDoubleClick(object sender, EventArgs e)
        {
            // Double clicks are handled exactly like single clicks.
            try
            {
                if (!_isSplittedMode)
                {
                    return;
                }

                OnTabControlActived(sender, e);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        //分屏页切换到主窗口
        private void OnPageApart(object sender, EventArgs e)
        {
            // Each apart request toggles split mode through the property, so manager 1's pages are
            // merged into manager 0 on the way.
            try
            {
                IsSplittedMode = !_isSplittedMode;
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        //标签页被移走后的主页面处理
        private void OnPageMoved(object sender, TabPageEventArgs e)
        {
            // Rearranges pages between the two panes after a move on one of them. The branch
            // depends on how many pages the other pane holds.
            try
            {
                // Applies only in split mode with both managers present.
                if (!_isSplittedMode || _lstTabControlMgr.Count < 2)
                {
                    return;
                }

                int current = _lstTabControlMgr.IndexOf(sender as TabControlMgr);
                // Only the first two managers are handled; -1 for an unknown sender also returns.
                if (current > 1 || current < 0)
                {
                    return;
                }

                // The event's page index is both where the incoming page is inserted and the page
                // shown at the end of the single-page branch.
                int oldIndex = e.PageIndex;
                // 1 - current selects the other pane: 0 maps to 1 and 1 maps to 0.
                List<IMainTabPage> pages = _lstTabControlMgr[1 - current].TabHeaderCtrlr.BrowserTabCtrl.GetPages();
                if (pages.Count == 1)
                {
                    // Split mode is left without merging, because the pages are moved by hand
                    // below. SetSplitMode also resets the current index to 0 and activates pane 0.
                    SetSplitMode(false, false);
                    // The container stays hidden while the pages move and is shown again at the
                    // end of this branch.
                    _splitContainer.Visible = false;
                    IMainTabPage page = pages[0];
                    // The other pane's only page is inserted into the sender at the event's
                    // position and then detached from its old owner.
                    _lstTabControlMgr[current].AddPage(e.PageIndex, page, false);
                    _lstTabControlMgr[1 - current].DetachPage(page);
                    // When the sender is pane 1, its pages are handed to pane 0, because single
                    // mode shows only panel 1. Afterwards the page at position 0 of pane 0 is
                    // removed.
                    if (current != 0)
                    {
                        List<IMainTabPage> pagesCurrent = _lstTabControlMgr[current].TabHeaderCtrlr.BrowserTabCtrl.GetPages();
                        for (int i = 0; i < pagesCurrent.Count; i++)
                        {
                            _lstTabControlMgr[1 - current].AddPage(pagesCurrent[i]);

                        }
                        _lstTabControlMgr[current].DetachAllPage();
                        _lstTabControlMgr[1 - current].TabHeaderCtrlr.BrowserTabCtrl.RemovePage(0, false);
                    }
                    // Example: the sender is pane 0, PageIndex is 2, and pane 1 has one page. That
                    // page lands at position 2 of pane 0, split mode ends, and position 2 is
                    // shown.
                    _lstTabControlMgr[0].TabHeaderCtrlr.BrowserTabCtrl.ShowPage(oldIndex);
                    _splitContainer.Visible = true;
                    return;
                }
                // When the other pane has several pages, only its current page moves into the
                // sender. Split mode stays on and focus goes to the sender's pane.
                IMainTabPage page2 = _lstTabControlMgr[1 - current].TabHeaderCtrlr.CurrentPage;
                _lstTabControlMgr[current].AddPage(e.PageIndex, page2, true);
                _lstTabControlMgr[1 - current].DetachPage(page2);

                ActivateSplit(current);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        //UNDO状态发生变化时发出响应
        private void OnUndoHistroyStatusChanged(object sender, UndoListEventArgs e)
        {
            // Forwards whether the focused pane's undo list has entries, under haveundoitem.
            try
            {
                //激活状态
                if (_currentIndex != _lstTabControlMgr.IndexOf((TabControlMgr)sender))
                {
                    return;
                }
                AppEventArgs appCmdArgs = new AppEventArgs();
                appCmdArgs.AddData("haveundoitem", e.HaveUndoItem);
                AppEvent appEvent = new AppEvent(this, ClientEventIDs.EvnInIEHaveUndoItemChanged,
                    appCmdArgs);
                _mainWindowCtrlr.Raise(appEvent);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        //进度条信息发生变化
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Progress and its maximum travel together so the receiver can compute a fraction,
            // such as 30 of 120 being a quarter.
            try
            {
                //激活状态
                if (_currentIndex != _lstTabControlMgr.IndexOf((TabControlMgr)sender))
                {
                    return;
                }
                AppEventArgs appCmdArgs = new AppEventArgs();
                appCmdArgs.AddData("progress", e.Progress);
                appCmdArgs.AddData("progressmax", e.ProgressMax);
                AppEvent appEvent = new AppEvent(this, ClientEventIDs.EvnProgressChanged, appCmdArgs);
                _mainWindowCtrlr.Raise(appEvent);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }
#region IE ScriptError
        //script error 发生错误
        private void OnAxScriptError(object sender, ScriptErrorEventArgs e)
        {
            // Unlike most handlers there is no focus check, so script errors from either pane
            // reach the main window with all five details.
            try
            {
                AppEventArgs appCmdArgs = new AppEventArgs();
                appCmdArgs.AddData("errorcharacter", e.ErrorCharacter);
                appCmdArgs.AddData("errorcode", e.ErrorCode);
                appCmdArgs.AddData("errorline", e.ErrorLine);
                appCmdArgs.AddData("errormessage", e.ErrorMessage);
                appCmdArgs.AddData("errorurl", e.ErrorUrl);
                AppEvent appEvent = new AppEvent(this, ClientEventIDs.EvnIEScriptError, appCmdArgs);
                _mainWindowCtrlr.Raise(appEvent);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }
#endregion
#region IE zoom
        //zoom事件改变
        private void OnZoomChanged(object sender, EventArgs e)
        {
            try
            {
                // No pane check and no payload; the same applies to the zoom-changing event below.
                AppEvent appEvent = new AppEvent(this,ClientEventIDs.EvnZoomChanged, AppEventArgs.Empty);
                _mainWindowCtrlr.Raise(appEvent);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        //在zoom改变之前发送的消息
        private void OnZoomChanging(object sender, EventArgs e)
        {
            try
            {
                // Raised before the zoom change, again for either pane and with empty args.
                AppEvent appEvent = new AppEvent(this,ClientEventIDs.EvnZoomChanging, AppEventArgs.Empty);
                _mainWindowCtrlr.Raise(appEvent);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }
#endregion
#region IE特定按键
        //特定按键输入触发,IE下部分按键不能传递到应用层
        private void OnTranslateAccelerator(object sender, KeyEventArgs e)
        {
            // Only the focused pane forwards keys. The KeyEventArgs object is passed under the key
            // keyeventargs.
            try
            {
                //激活状态
                if (_currentIndex != _lstTabControlMgr.IndexOf((TabControlMgr)sender))
                {
                    return;
                }
                AppEventArgs appCmdArgs = new AppEventArgs();
                appCmdArgs.AddData("keyeventargs", e);
                AppEvent appEvent = new AppEvent(this, ClientEventIDs.EvnTranslateAccelerator, appCmdArgs);
                _mainWindowCtrlr.Raise(appEvent);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }
#endregion
#region IE download status nofiry
        //IE发现下载并通知
        private void OnDownloadNotify(object sender, AxWebBrowserDownloadNotifyEventArgs e)
        {
            try
            {
                //激活状态
                if (_currentIndex != _lstTabControlMgr.IndexOf((TabControlMgr)sender))
                {
                    return;
                }
                AppEventArgs appCmdArgs = new AppEventArgs();
                // The download args go under the key keyeventargs as well, the same key the
                // accelerator event uses.
                appCmdArgs.AddData("keyeventargs", e);
                AppEvent appEvent = new AppEvent(this, ClientEventIDs.EvnInWebBrowserDownloadNofify, appCmdArgs);
                _mainWindowCtrlr.Raise(appEvent);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }
#endregion
        //IE页面加载完成事件
        private void OnPageLoadComplete(object sender, EventArgs e)
        {
            // Only the focused pane's load completion reaches the main window, with empty args.
            try
            {
                //激活状态
                if (_currentIndex != _lstTabControlMgr.IndexOf((TabControlMgr)sender))
                {
                    return;
                }
                AppEvent appEvent = new AppEvent(this, ClientEventIDs.EvnIEPageLoadComplete, AppEventArgs.Empty);
                _mainWindowCtrlr.Raise(appEvent);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        //标签页缩略图变化
        private void OnImageChanged(object sender, EventArgs e)
        {
            try
            {
                // Reuses the front-page handler, which ignores its args, so a thumbnail change on
                // the focused pane republishes that tab's full state.
                OnTabControlFrontPageChanged(sender, null);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }
        //注册事件
        private void RegisterEvn()
        {
            // Window activation events come from the main window controller, and the popup blocker
            // event comes from the client controller. Both are delivered to Handle on the UI
            // control's thread.
            _mainWindowCtrlr.RegisterEventUIHandler(new uint[] { 
                ClientEventIDs.EvnActigMainWindow, 
                ClientEventIDs.EvnDeactigMainWindow}, this,
                ClientStaticDefine.UiControl);

            _clientCtrlr.RegisterEventUIHandler(new uint[] { 
                ClientEventIDs.EvnPopupBlockerUsedStatusChanged}, this,
                ClientStaticDefine.UiControl);
        }

        //注册命令
        private void RegisterCmd()
        {
            // Ids in the first list run on the UI control's thread; ids in the second list are
            // called synchronously. Both routes end in Excute.
            try
            {
                //需要在UI线程里面执行的命令
                _mainWindowCtrlr.RegisterCmdUIHandler(
                    new uint[] { 
                        ClientCommandIDs.CmdNewHomePage, 
                        ClientCommandIDs.CmdNewPage,
                        ClientCommandIDs.CmdNewPasteBoradPage,
                        ClientCommandIDs.CmdNewRssPage,
                        ClientCommandIDs.CmdShowMicroImage
                    }, this, ClientStaticDefine.UiControl);

                //直接同步调用的命令
                _mainWindowCtrlr.RegisterCmdSyncHandler(new uint[] {
                 ClientCommandIDs.CmdSplitScreen,    //分屏切换
                 ClientCommandIDs.CmdCloseAllPage,   //关闭全部标签页
                 ClientCommandIDs.CmdCloseAllPageExceptIndex,   //关闭非此次的标签页
                 ClientCommandIDs.CmdCloseIndexPage,    //关闭当前标签页
                 ClientCommandIDs.CmdEdit_Copy,      //编辑菜单 [复制]
                 ClientCommandIDs.CmdCreateShortCut, //创建页 快捷方式
                 ClientCommandIDs.CmdFileSaveAs,     //另存为
                 ClientCommandIDs.CmdCut,            //剪切
                 ClientCommandIDs.CmdFind,           //查找
                 ClientCommandIDs.CmdGetTitle,       //获取当前WEB标签页 标题
                 ClientCommandIDs.CmdGetEncoding,    //获取编码
                 ClientCommandIDs.CmdGetFontSize,    //获得文字大小
                 ClientCommandIDs.CmdGetAllUndoPageList, //获取当前标签体的撤消队列
                 ClientCommandIDs.CmdGetOfflineStatus,   //获得离线状态
                 ClientCommandIDs.CmdGoBack,         //向后
                 ClientCommandIDs.CmdGoForward,      //向前
                 ClientCommandIDs.CmdNetSendEMail,   //IE命令 邮件当前页面
                 ClientCommandIDs.CmdNavigateFriomHistory,// 用历史纪录内的的ＵＲＬ
                 ClientCommandIDs.CmdPageSetup,      //网页设置命令
                 ClientCommandIDs.CmdEdit_Paste,     //粘贴
                 ClientCommandIDs.CmdPrint,          //打印
                 ClientCommandIDs.CmdPrintPreview,   //打印预览
                 ClientCommandIDs.CmdRefreshCurrentPage,                //刷新当前页面
                 ClientCommandIDs.CmdRefreshAll,     //刷新所有Page
                 ClientCommandIDs.CmdOpenFile, 
                 ClientCommandIDs.CmdEdit_SelectAll, //全部选中
                 ClientCommandIDs.CmdSetEncoding,    //设置编码
                 ClientCommandIDs.CmdSetFontSize,    //设置文字大小
                 ClientCommandIDs.CmdSwitchOffline,  //切换离线状态
                 ClientCommandIDs.CmdShowLeftPage,   //移到左边页面
                 ClientCommandIDs.CmdShowRightPage,  //移到右边页面
                 ClientCommandIDs.CmdShowIndexPage,  //显示index的页面
                 ClientCommandIDs.CmdStop,           //截止
                 ClientCommandIDs.CmdStopAll,        //停止所有Page
                 ClientCommandIDs.CmdEdit_Undo,      //撤消网页关闭
                 ClientCommandIDs.CmdViewPagePropertiy,//查看页面属性
                 ClientCommandIDs.CmdViewSource,     //查看当前页面源代码
                 ClientCommandIDs.CmdGetCanCopy,     //判断是否可以Copy
                 ClientCommandIDs.CmdGetCanSelectAll,//判断是否可以所有选择
                 ClientCommandIDs.CmdGetCanCut,      //判断是否可以 Cut
                 ClientCommandIDs.CmdGetCanFind,     //判断是否可以find
                 ClientCommandIDs.CmdGetCanPaste,    //判断是否可以 Paste
                 ClientCommandIDs.CmdGetCanSelectAll,//判断是否可以所有选择
                 ClientCommandIDs.CmdGetMultiTabIsSplit,//判断当前tab是否处于分屏
                 ClientCommandIDs.CmdGetCanGoBack,   //判断是否可以 GoBack
                 ClientCommandIDs.CmdGetCanGoForward,//判断是否可以 GoForward
                ClientCommandIDs.CmdShowInternetOption,//显示internet 选项
                AppDirectCommand.CmdSetPrintOption, //设置打印页面样式
                ClientCommandIDs.CmdAppWaitForClose,    //开始一次退出
                ClientCommandIDs.CmdGetCurrentPageInfo, //获得当前标签，返回PageBase参数
                ClientCommandIDs.CmdSetCurrentPageZoom, //获得浏览器的缩放值
                ClientCommandIDs.CmdGetCurrentPageZoom, //设置浏览器的缩放值
                ClientCommandIDs.CmdGoHomePage,         //转到默认主页
                ClientCommandIDs.CmdSaveLastPageList,   //保存最后标签页
                ClientCommandIDs.CmdGetAllHistory,              //获得所有历史记录
                ClientCommandIDs.CmdGetPromptWhenExit,          //获得退出时是否提示
                ClientCommandIDs.CmdGetTravelLogString,         //获得浏览器历史记录
                ClientCommandIDs.CmdChangePageLockStatus        //修改page的锁定状态
            }, this);
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }
        //组件初始化
        private void InitializeComponent()
        {
            _splitContainer = _iUIFactory.CreateSplitContainer("MainTabControlSplitter");
            _splitContainer.Dock = DockStyle.Fill;

            _splitContainer.Panel1MinSize = 0;
            _splitContainer.Panel2MinSize = 0;

            _splitContainer.SplitterWidth = 1;

            _splitContainer.SplitterMoving += OnSplitContainerSplitterMoving;
            _isSplittedMode = _clientConfigMgr.GenernalSettingMgr.IsSplitScreen;
            if (_isSplittedMode)
            {
                CreateSplitMode();
            }
            else
            {
                CreateNormalMode();
            }
        }

        //创建分屏管理，isSplit 是否真正分屏
        private void CreateSplitMode(bool isSplit)
        {
            //默认管理TabContrl pages
            _isSplittedMode = isSplit;
            // Two managers are added even in single mode, which is why indices 0 and 1 are valid
            // everywhere else.
            _lstTabControlMgr.Add(CreateTabCtrlMgr(_splitContainer, "main-tab1"));
            _lstTabControlMgr.Add(CreateTabCtrlMgr(_splitContainer, "main-tab2"));
            //创建SplitContainer
            if (isSplit)
            {
                // Half the width gives two equal panes, for example width 1000 gives distance 500.
                // Single mode uses the full width, which the zero minimum panel sizes allow.
                _splitContainer.SplitterDistance = _splitContainer.Width / 2;
            }
            else
            {
                _splitContainer.SplitterDistance = _splitContainer.Width;
            }
            // Each panel receives its tab body first and then the tab header control; manager 0
            // goes into panel 1 and manager 1 into panel 2.
            _splitContainer.AddPanel1Control(_lstTabControlMgr[0].TabHeaderCtrlr.BrowserTabCtrl.TabBody);
            _splitContainer.AddPanel1Control(_lstTabControlMgr[0].TabHeaderCtrlr.BrowserTabCtrl);
            _splitContainer.AddPanel2Control(_lstTabControlMgr[1].TabHeaderCtrlr.BrowserTabCtrl.TabBody);
            _splitContainer.AddPanel2Control(_lstTabControlMgr[1].TabHeaderCtrlr.BrowserTabCtrl);
        }

        //创建单窗口
        private void CreateNormalMode()
        {
            // Single mode still builds both managers, only with the splitter at full width.
            CreateSplitMode(false);
        }

        //创建分屏窗口
        private void CreateSplitMode()
        {
            // Split mode builds the same two managers with the splitter at half width.
            CreateSplitMode(true);
        }

        //监听splitcontainer移动过程
        private void OnSplitContainerSplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            // In single mode dragging is cancelled, so the hidden second pane cannot be pulled
            // into view.
            if (!_isSplittedMode)
            {
                e.Cancel = true;
            }
        }

        //创建TabControlMgr
        private TabControlMgr CreateTabCtrlMgr(ISplitContainer sc, string name)
        {
            // Each manager is built on the shared container and subscribed to all of this class's
            // handlers. Most handlers find the pane by looking up the sender in _lstTabControlMgr,
            // so they act only once the manager is in that list.
            TabControlMgr tabCtrlMgr = new TabControlMgr(sc);
            tabCtrlMgr.Initialize(_clientCtrlr, _mainWindowCtrlr, _iUIFactory, _clientConfigMgr, name);
            tabCtrlMgr.FrontPageChanged += OnTabControlFrontPageChanged;
            tabCtrlMgr.AxTitleChanged += OnWebBrowserTitleChanged;
            tabCtrlMgr.CanGoBackStatusChanged += OnWebBrowserCanGoBackStatusChanged;
            tabCtrlMgr.CanGoForwardStatusChanged += OnWebBrowserCanGoForwardStatusChanged;
            tabCtrlMgr.StatusTextExtChanged += OnWebBrowserStatusTextExtChanged;
            tabCtrlMgr.AxNavigateComplete2 += OnAxNavigateComplete2;
            tabCtrlMgr.BeforeNavigate += OnBeforeNavigate;
            tabCtrlMgr.ProgressChanged += OnProgressChanged;
            tabCtrlMgr.PageActived += OnTabControlActived;
            tabCtrlMgr.PageApart += OnPageApart;
            tabCtrlMgr.PageMoved += OnPageMoved;
            tabCtrlMgr.Click += OnTabControlClick;
            tabCtrlMgr.DoubleClick += OnTabControlDoubleClick;
            tabCtrlMgr.UndoHistroyStatusChanged += OnUndoHistroyStatusChanged;
            tabCtrlMgr.AxScriptError += OnAxScriptError;
            tabCtrlMgr.ZoomChanging += OnZoomChanging;
            tabCtrlMgr.ZoomChanged += OnZoomChanged;
            tabCtrlMgr.TranslateAccelerator += OnTranslateAccelerator;
            tabCtrlMgr.DownloadNotify += OnDownloadNotify;
            tabCtrlMgr.PageLoadComplete += OnPageLoadComplete;
            tabCtrlMgr.ImageChanged += OnImageChanged;
            return tabCtrlMgr;
        }

        //PageCollection类型转换为UrlList类型
        private List<string> PageCollectionToUrlList(PageCollection pageCollection)
        {
            // Only each page's Url is kept; any other page fields are dropped.
            List<string> urlList = new List<string>();

            for (int i = 0; i < pageCollection.Count; i++)
            {
                urlList.Add(pageCollection[i].Url);
            }

            return urlList;
        }

        //Urllist类型转换为 PageCollection类型
        private PageCollection UrlListToPageCollection(List<string> urlList)
        {
            // Each url becomes a new Page with only Url set, in list order.
            PageCollection pageCollection = new PageCollection();

            for (int i = 0; i < urlList.Count; i++)
            {
                Page page = new Page();
                page.Url = urlList[i];

                pageCollection.Add(page);
            }

            return pageCollection;
        }

        //广播
        private void RaiseEvent(uint eventId)
        {
            // Raises the given event id on the main window controller with empty args.
            AppEvent appEvent = new AppEvent(this, eventId, AppEventArgs.Empty);
            _mainWindowCtrlr.Raise(appEvent);
        }

        //将第二个tab的标签页移到第一个tab
        private void MeargePages()
        {
            // Needs both managers; with fewer there is nothing to merge.
            if (_lstTabControlMgr.Count < 2)
            {
                return;
            }
            List<IMainTabPage> pages = _lstTabControlMgr[1].TabHeaderCtrlr.BrowserTabCtrl.GetPages();
            // A second pane holding a single about:blank page is left alone, so an empty pane adds
            // no blank tab to the first.
            if ((pages.Count == 1) && (((BrowserTabPage)pages[0]).Url == "about:blank"))
            {
                return;
            }
            // Pages are appended to manager 0 in their order, and then manager 1 lets go of all of
            // them.
            for (int i = 0; i < pages.Count; i++)
            {
                _lstTabControlMgr[0].AddPage(pages[i]);
            }
            _lstTabControlMgr[1].DetachAllPage();
        }

        //添加Rss收藏
        public void AddRssFeed()
        {
            // Uses the focused pane's current page for the title and url of the new feed.
            IMainTabPage tabPage = _lstTabControlMgr[_currentIndex].GetCurrentPage();
            string title = tabPage.Title;
            string url = ((BrowserTabPage)tabPage).Url;
            if (url.Length > 3 && "rss" == url.Substring(0, 3).ToLower())
            {
                url = "http" + url.Substring(3);
            }
            AppCommandArgs appCmdArgs = new AppCommandArgs();
            appCmdArgs.AddData("title", title);
            appCmdArgs.AddData("url", url);
            appCmdArgs.AddData("key", string.Empty);
            appCmdArgs.AddData("flag", true);
            appCmdArgs.AddData("discover", "true");
            AppCommand bs = new AppCommand(ClientStaticDefine.UiControl,
                ClientCommandIDs.CmdAddRssFeed, appCmdArgs);
            // The add-feed command is sent to the main window controller, with an empty key and
            // flag set to true.
            _mainWindowCtrlr.Send(bs);
        }

        //发现rss让htmlconent 调用
        private void FormatRssComplete(Hashtable htRes)
        {
            try
            {
                // A missing rsshtmldoc entry makes ToString throw, which the catch logs. An empty
                // string ends the method with no change.
                string htmlCon = htRes["rsshtmldoc"].ToString();
                if (string.IsNullOrEmpty(htmlCon))
                {
                    return;
                }

                // Writes into whichever page is current in the focused pane when the result
                // arrives, which may differ from the page that triggered detection.
                IMainTabPage tabPage = _lstTabControlMgr[_currentIndex].GetCurrentPage();
                ((BrowserTabPage)tabPage).ObjectForScripting = this;
                // This ComVisible object becomes the page's ObjectForScripting before the
                // formatted html replaces the document text.
                tabPage.BodyControl.DocumentInnerText = htmlCon;
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        //创建新的页面
        //CmdNewPage 
        //附带参数 "index" 指定创建的位置 
        //        "url"   指定创建的url
        //        "forcecreate" 强制创建，过滤空白页
        //        "savetitle" 保持标签
        private void CreateNewPage(AppCommand appCmd)
        {
            //标志 bit1:url,bit2:index,bit3:forcecreate,bit4:savetitle
            bool paramIndex = appCmd.TestArgumentsData("index");
            // Each optional argument adds one value: url 1, index 2, forcecreate 4, savetitle 8.
            // The sum picks the overload.
            bool paramUrl = appCmd.TestArgumentsData("url");
            bool paramForceCreate = appCmd.TestArgumentsData("forcecreate");
            bool paramSaveTitle = appCmd.TestArgumentsData("savetitle");
            // Example: url and forcecreate give 1 + 4 = 5, and all four give 15. Sums without a
            // case, such as 2 (index alone) or 8 (savetitle alone), reach default, which ignores
            // every argument.
            int param = (paramIndex ? 1 : 0) * 2 + (paramUrl ? 1 : 0)
                      + (paramForceCreate ? 1 : 0) * 4 + (paramSaveTitle ? 1 : 0) * 8;
            string strUrl = string.Empty;
            // Like CmdOpenFile, a url with an alias is replaced by that alias before any page is
            // created.
            if (paramUrl)
            {
                strUrl = (string)appCmd.Arguments.GetData("url");
                string newUrlAlias = _urlDictionary.CheckUrlAlias(strUrl);
                if (!string.IsNullOrEmpty(newUrlAlias))
                {
                    strUrl = newUrlAlias;
                }
            }
            switch (param)
            {
                case 0:     //新建标签页
                    // No arguments: the manager is called with true.
                    _lstTabControlMgr[_currentIndex].CreateNewPage(true);
                    break;
                case 1:     //打开新连接
                    _lstTabControlMgr[_currentIndex].CreateNewPage(strUrl);
                    break;
                case 3:     //新建页面在指定位置
                    // Index plus url creates the page at that position.
                    _lstTabControlMgr[_currentIndex].CreateNewPage(
                        (int)appCmd.Arguments.GetData("index"), strUrl);
                    break;
                case 4:     //新建非空白页
                    // Only forcecreate: its value is passed through, so false is accepted here.
                    _lstTabControlMgr[_currentIndex].CreateNewPage(
                        (bool)appCmd.Arguments.GetData("forcecreate"));
                    break;
                case 5:     //新的链接，非空白页
                    _lstTabControlMgr[_currentIndex].CreateNewPage(strUrl,
                        (bool)appCmd.Arguments.GetData("forcecreate"));
                    break;
                // Url plus savetitle: forcecreate is passed as false.
                case 9:
                    _lstTabControlMgr[_currentIndex].CreateNewPage(strUrl,
                        false, (bool)appCmd.Arguments.GetData("savetitle"));
                    break;
                case 13:    //新的链接，非空白页，新标题
                    _lstTabControlMgr[_currentIndex].CreateNewPage(strUrl,
                        (bool)appCmd.Arguments.GetData("forcecreate"),
                        (bool)appCmd.Arguments.GetData("savetitle"));
                    break;
                case 15:        //create page on index 
                    {
                        // Only the all-arguments case reads the ActivationNew custom setting and
                        // passes it as the third argument.
                        bool activationNew = _clientConfigMgr.CustomSettingMgr.ActivationNew;
                        _lstTabControlMgr[_currentIndex].CreateNewPage(
                            (int)appCmd.Arguments.GetData("index"),
                            strUrl,
                            activationNew,
                            (bool)appCmd.Arguments.GetData("forcecreate"),
                            (bool)appCmd.Arguments.GetData("savetitle"));
                    }
                    break;
                default:
                    // Unmatched combinations call the parameterless overload.
                    _lstTabControlMgr[_currentIndex].CreateNewPage();
                    break;
            }
        }

        //激活分屏tab，激活后更新主窗口显示
        private void ActivateSplit(int splitIndex)
        {
            // Values outside 0..1 return without changing _currentIndex or raising anything.
            if (splitIndex < 0 || splitIndex > 1)
            {
                return;
            }
            _currentIndex = splitIndex;
            //1显示当前包含的URL
            TabControlMgr tabMgr = _lstTabControlMgr[_currentIndex];
            // The cast assumes the current page is a BrowserTabPage.
            BrowserTabPage tabPage = (BrowserTabPage)tabMgr.GetCurrentPage();
            IExtWebBrowser browser = tabPage.BodyControl;
            AppEventArgs appCmdArgs = new AppEventArgs();
            appCmdArgs.AddData("title", tabPage.Title);
            appCmdArgs.AddData("url", tabPage.Url);
            appCmdArgs.AddData("cangoback", browser.CanGoBack);
            appCmdArgs.AddData("cangoforward", browser.CanGoForward);
            // canundo is true when at least one closed page waits in the undo list.
            if (tabMgr.GetUndoList().Count > 0)
            {
                appCmdArgs.AddData("canundo", true);
            }
            else
            {
                appCmdArgs.AddData("canundo", false);
            }
            appCmdArgs.AddData("zoom", tabPage.Zoom);
            appCmdArgs.AddData("image", tabPage.Image);

            AppEvent appEvent = new AppEvent(this, ClientEventIDs.EvnCurrentTabChanged, appCmdArgs);
            // The main window receives the same keys the front-page handler sends.
            _mainWindowCtrlr.Raise(appEvent);

            //2设置tab的选择色
            _lstTabControlMgr[_currentIndex].TabHeaderCtrlr.BrowserTabCtrl.PageActive();
            // 1 - _currentIndex is the other pane. Both panes are updated even in single mode,
            // where the second one is hidden.
            _lstTabControlMgr[1 - _currentIndex].TabHeaderCtrlr.BrowserTabCtrl.PageDeactive();

            //3 设置焦点
            _lstTabControlMgr[_currentIndex].SetFocus();
        }

        //分屏模式调解界面
        private void InnerAjustSplit(bool isSplit)
        {
            // Same distances as CreateSplitMode, and the splitter is also unlocked in split mode
            // and locked in single mode.
            if (isSplit)
            {
                _splitContainer.SplitterDistance = _splitContainer.Width / 2;
                ((SplitContainer)_splitContainer).IsSplitterFixed = false;
            }
            else
            {
                _splitContainer.SplitterDistance = _splitContainer.Width;
                ((SplitContainer)_splitContainer).IsSplitterFixed = true;
            }
        }

        //设置分屏状态
        private void SetSplitMode(bool isSplit, bool mergeTab)
        {
            //是否状态确实
            if (_isSplittedMode == isSplit)
            {
                // When the mode is unchanged, nothing is merged, reactivated or resized.
                return;
            }
            // After every mode change focus returns to the first pane.
            _isSplittedMode = isSplit;
            //重定向到第一个
            _currentIndex = 0;
            //是否合并TAB
            if (mergeTab)
            {
                // Merging happens before activation, so the published state reflects pane 0 after
                // it has received the other pane's pages.
                MeargePages();
            }
            //1激活处理
            ActivateSplit(_currentIndex);
            //调解界面边框
            InnerAjustSplit(_isSplittedMode);
            //调整界面
            for (int i = 0; i < _lstTabControlMgr.Count; i++)
            {
                // Every tab control refreshes its apart state after the layout change.
                _lstTabControlMgr[i].TabHeaderCtrlr.BrowserTabCtrl.SetApartState();
            }
        }

        public void Dispose()
        {
            // Removes this object's registration from the client controller.
            _clientCtrlr.UnregisterEventHandler(this);
        }
    }
}
