/*
 * Builds and runs one browser main window: it lays out the menu, toolbars, favorites bar, side
 * tab, main tab area and status bar, and saves window and side-bar state when the window closes.
 * Initialize must run before CreateMainWindow, because CreateMainWindow asks the child controllers
 * made in InitAllManagers for each bar. Key presses become "ctrl+alt+shift+key" strings, which are
 * looked up first in the browser shortcut dictionary, then in the function dictionary, and turned
 * into AppCommands sent through the controller bus. Window events such as activation, closing and
 * browser status changes are forwarded as AppCommands or AppEvents, and Close undoes the command
 * and event registrations made during Initialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;
using VelleRa.GeneralSetting;
using SyneVex.Properties;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VelleRa;
using System.Drawing;


namespace SyneVex
{
    /// <summary>
    /// 主窗口控制器
    /// 包括主窗口的界面分布，各个管理器的调用和派发，子控制器的
    /// 创建和销毁等。
    /// </summary>
    
    internal class MainWindowCtrlr : PrimaryController
    {

        #region 常量定义

        /// <summary>
        /// Width of the collapsed side tab. It is also the splitter's Panel1MinSize, so "collapsed"
        /// means the distance is at this floor. SetSideBar, CloseSideTab and Close all use this
        /// value.
        /// </summary>
        private const int SideTabMin = 25;
        /// <summary>
        /// Width of the expanded side tab. OpenSideTab and ReOpenSideTab restore it, and SetSideBar
        /// uses it when the side bar setting is on and the screen is wider than 1024 px.
        /// </summary>
        private const int SideTabDefault = 205;
        /// <summary>
        /// Fallback geometry for ActivateMainWindow when no usable saved size exists: the window
        /// sits at (5,5), and its width and height are the working area minus the offset and the
        /// origin.
        /// </summary>
        private const int DefaultLocationX = 5;
        private const int DefaultLocationY = 5;
        private const int DefaultOffsetWidth = 10;
        private const int DefaultOffsetHeight = 10;

        #endregion

        #region 变量定义

        /// <summary>
        /// Backing delegate for MainWindowClosing. Close invokes it last, passing _index so the
        /// listener can tell which window closed.
        /// </summary>
        private EventHandler<MainWindowClosingEventArgs> _mainWindowClosing;


        #region 管理器声明

        private PayProcessMgr _payProcessManager;//支付超级签控制器
        private ClientConfigrationMgr _clientConfigrationMgr;//设置管理器
        /// <summary>
        /// Client core controller. Child controllers, dialogs and the client-level event
        /// registration all go through it, and some shortcut commands are sent to it directly
        /// rather than through this controller's Send.
        /// </summary>
        private IPrimaryController _clientController;
        /// <summary>
        /// Factory for every UI element built here: the window, the splitter, panels, the context
        /// menu and its items, and message boxes.
        /// </summary>
        private IUIFactory _iUiFactory;
        /// <summary>
        /// Event handler registered both on the client controller and on this controller in
        /// RegisterEvn. It is unregistered from the client controller in UnRegClientCtrlerEve and
        /// Dispose.
        /// </summary>
        private MainWindowEvent _evtHandler;
        #endregion

        #region 控制器声明

        private BrowserToolBarCtrlr _browserToolBarCtrlr;//浏览器工具栏控制器
        private FavoriteBarCtrlr _favoriteBarCtrlr;//收藏栏控制器
        private MainTabControlMgr _mainTabControlMgr;//标签管理器
        private MainToolBarCtrlr _mainToolBarCtrlr;//主工具栏控制器
        private MainMenuCtrlr _mainMenuCtrlr;//菜单控制器
        private SideTabCtrlr _sideTabCtrlr;//侧边栏控制器
        private StatusBarCtrlr _statusBarCtrlr;//状态栏控制器

        private FavoriteUICtrlr _favoriteUICtrlr;
        private RssUICtrlr _rssUICtrlr;

        #endregion

        #region 界面声明

        /// <summary>
        /// Set by CreateMainWindow and set back to null by Close. OnMainWindowClosing checks it for
        /// null, so closing after disposal does nothing.
        /// </summary>
        private IMainWindow _mainWindow;
        private IMenuStrip _mainMenu;//主菜单
        private IToolStrip _mainToolBar;//主工具栏
        private IToolStrip _browserToolBar;//浏览器工具栏
        private IToolStrip _favoriteBar;//收藏栏
        private IStatusStrip _statusBar;//状态栏
        private ISideTabControl _sideTab;//侧边栏
        private IControl _mainTab;//主内容区域
        /// <summary>
        /// The splitter's SplitterDistance is the single source of the side tab's width. Close
        /// reads it to decide whether the side bar is saved as shown.
        /// </summary>
        private ISplitContainer _mainSplitter;//用于分隔侧边栏和主内容区域

        /// <summary>
        /// 程序全屏时把右键菜单去掉，不能再弹出菜单栏和工具栏.
        /// </summary> 
        private IContextMenuStrip _contextMenu;
        /// <summary>
        /// Items of the bar context menu. OnContextMenuOpening refreshes their Checked state from
        /// the settings each time the menu opens.
        /// </summary>
        private IToolStripMenuItem _menuItemMenu;
        private IToolStripMenuItem _menuItemToolBar;
        private IToolStripMenuItem _menuItemBrowserToolBar;
        private IToolStripMenuItem _menuItemFavoriteBar;
        private IToolStripMenuItem _menuItemStatusBar;

        #endregion

        /// <summary>
        /// Cached result of the GetNetworkStatus command. It is refreshed by CheckOfflineWorkStatus
        /// on creation and on every SetTitle call.
        /// </summary>
        private bool _isOfflineWork;//是否脱机工作
        /// <summary>
        /// Window number given to CreateMainWindow and reported back in MainWindowClosingEventArgs.
        /// </summary>
        private int _index;//界面唯一值

        #endregion
        /// <summary>
        /// Time window, in milliseconds, within which a repeated identical key press is dropped by
        /// OnMainWindowKeyDown.
        /// </summary>
        private long _pressInterval = 500 ;
        /// <summary>
        /// Maps a shortcut string such as "1+0+0+66" to the function that ExcuteCommand runs. It is
        /// loaded from the apply settings in InitShortCutKey.
        /// </summary>
        private Dictionary<string, ShortCutKeyFunction> _function;//快捷键功能
        /// <summary>
        /// Maps a shortcut string to a URL. BrowserShortCut checks it before any other shortcut
        /// handling.
        /// </summary>
        private Dictionary<string, string> _bsckl;//浏览器快捷键字典
        /// <summary>
        /// Command handler created in RegisterCmd and removed in UnregisterCmd.
        /// </summary>
        private MainWindowCommand _cmdHandler;
        /// <summary>
        /// The last accepted key and when it was pressed. Together they decide whether the next
        /// identical key counts as a repeat.
        /// </summary>
        private Keys _prekey;
        private DateTime _lastKeyDownTime;




        #region 事件定义

        /// <summary>
        /// 主窗口关闭时触发.
        /// </summary>
        public event EventHandler<MainWindowClosingEventArgs> MainWindowClosing
        {
            // Synchronized accessors lock on this instance, so concurrent add and remove calls do
            // not lose delegates while the field is combined.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _mainWindowClosing += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _mainWindowClosing -= value;
            }
        }

        #endregion

        #region 属性

        #region Index
        /// <summary>
        /// 获取主窗口唯一值
        /// </summary>
        /// <value>窗口唯一值</value>
        internal int Index
        {
            get
            {
                // Unique value of this window, set only in CreateMainWindow.
                return _index;
            }
        }
        #endregion

        /// <summary>
        /// 客户端核心控制器
        /// </summary>
        internal IPrimaryController ClientController
        {
            get
            {
                return _clientController;
            }
        }

        #region MainWindow
        /// <summary>
        /// 获取主窗口UI
        /// </summary>
        /// <value>主窗口</value>
        internal IMainWindow MainWindow
        {
            get
            {
                return _mainWindow;
            }
        }

        #endregion


        #endregion

        #region 方法

        #region 初始化&创建

        #region Initialize
        /// <summary>
        /// 初始化控制器和各个管理器
        /// </summary>
        /// <param name="clientController">客户端核心控制器</param>
        /// <param name="iUiFactory">创建UI的工厂</param>
        /// <param name="cfgMgr">设置管理器</param>
        public void Initialize(IPrimaryController clientController, IUIFactory iUiFactory, ClientConfigrationMgr cfgMgr)
        {
            // Any failure is only logged, so a partly built controller can remain. InitAllManagers
            // also catches its own errors, so the shortcut, command and event registration below
            // still run after a controller failed to build.
            try
            {
                _clientController = clientController;
                _iUiFactory = iUiFactory;
                _clientConfigrationMgr = cfgMgr;

                #region 初始化控制器和各个管理器

                // Child controllers must exist before CreateMainWindow, which asks each of them
                // for its bar.
                InitAllManagers();

               
                #endregion
                // Shortcut dictionaries are loaded before RegisterEvn, which adds the handler that
                // reloads them when the settings change.
                InitShortCutKey();
                // Commands are registered before events. Close later removes them with
                // UnregisterCmd.
                RegisterCmd();
                RegisterEvn();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region CreateMainWindow
        /// <summary>
        /// 创建主窗口UI
        /// </summary>
        /// <param name="index">窗口第index个</param>
        /// <returns>主窗口UI</returns>
        public IMainWindow CreateMainWindow(int index)
        {
            try
            {
                // Stored first so that the closing notification carries the right index even if
                // building fails later.
                _index = index;
                #region 获取CS的资源
                // Each bar is obtained from its child controller. These calls fail if Initialize
                // has not run, and the catch below then returns null.
                _mainWindow = _iUiFactory.CreateMainWindow("main-win-1");
                _mainMenu = _mainMenuCtrlr.CreateMainMenu();
                _browserToolBar = _browserToolBarCtrlr.CreateBrowserToolBar();
                _mainToolBar = _mainToolBarCtrlr.CreateMainToolBar();
                _favoriteBar = _favoriteBarCtrlr.CreateFavoritesBar();
                _statusBar = _statusBarCtrlr.CreateStatusBar();
                _sideTab = _sideTabCtrlr.CreateSideTabControl();
                // Clicking the already selected side tab expands a collapsed side bar through
                // ReOpenSideTab.
                _sideTab.TabItemReselected += new System.EventHandler<System.EventArgs>(OnSideTabItemReselected);
                _mainTab = _mainTabControlMgr.CreateMainTabControl();
                #endregion

                #region 装配主窗口的主体部分

                _mainSplitter = _iUiFactory.CreateSplitContainer("splitter-container1");
                // With this minimum, the splitter distance cannot drop below the collapsed width,
                // so "<= SideTabMin" in ReOpenSideTab and "== SideTabMin" in Close both identify
                // the collapsed state.
                _mainSplitter.Panel1MinSize = SideTabMin;

                _mainSplitter.AddPanel1Control(_sideTab);
                _mainSplitter.AddPanel2Control(_mainTab);

                // A fixed Panel1 keeps the side tab's width when the window is resized, so only
                // the main tab area grows or shrinks.
                _mainSplitter.FixedPanel = FixedPanel.Panel1;

                // The body holds the splitter and the status bar, and the toolbars are added to
                // the window beside it.
                IPanel bodyPanel = _iUiFactory.CreatePanel("body");
                bodyPanel.BackColor = Color.DarkGray;
                bodyPanel.AddChild(_mainSplitter);
                bodyPanel.AddChild(_statusBar);
                bodyPanel.BackColor = Color.Gray;
                #endregion

                // Children are added in this order before SetTheme is applied to the whole window.
                _mainWindow.AddChild(_browserToolBar);
                _mainWindow.AddChild(_mainToolBar);
                _mainWindow.AddChild(_favoriteBar);
                _mainWindow.AddChild(_mainMenu);
                _mainWindow.AddChild(bodyPanel);
                _mainWindow.SetTheme();
                // KeyPreview makes the form see key presses before the focused child, so
                // OnMainWindowKeyDown receives shortcuts typed into any bar.
                _mainWindow.KeyPreview = true;

                //在窗口进行一些事件绑定
                _mainWindow.Closing += new CancelEventHandler(OnMainWindowClosing);
                // Closing is cancelled in OnMainWindowClosing and replaced by the prompt path.
                // Activated records this controller as the current window.
                _mainWindow.KeyDown += new KeyEventHandler(OnMainWindowKeyDown);
                _mainWindow.Activated += new EventHandler(OnMainWindowActivated);
                _mainWindow.Deactivate += new EventHandler(OnMainWindowDeactivated);


                // The favorites bar and menu controllers need the window before their Initialized
                // flag is set, so the window is assigned first.
                _favoriteBarCtrlr.Mainwindow = _mainWindow;
                _favoriteBarCtrlr.Initialized = true;

                _mainMenuCtrlr.Mainwindow = _mainWindow;
                _mainMenuCtrlr.Initialized = true;

                // The bar menu is built before the extension UI, so the adapters can add the
                // extensions' context menu items to it.
                CreateContextMenu();

                CreateExtensionUI();

                // Restores the saved or default geometry and shows the window before the bars'
                // visibility and the side tab width are applied.
                ActivateMainWindow();

                // Applies the saved visibility of the status, favorites and menu bars. Nothing is
                // applied in full screen.
                RefreshBar();

                // The side tab width is set after the window is shown. Small screens always get
                // the collapsed width.
                SetSideBar();

                _mainTabControlMgr.InitShowTabPage();

                // Fills _isOfflineWork so the first SetTitle call can append the offline marker.
                CheckOfflineWorkStatus();

                // The new window becomes the current window right away, without waiting for its
                // first Activated event.
                SyneVexCtrlr.Instance.CurrentMainWindowCtrlr = this;

                // These two controllers get the window only after it is fully built and shown.
                _mainToolBarCtrlr.Initialize(_mainWindow);
                _sideTabCtrlr.Initialize(_mainWindow);

                return _mainWindow;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                // Callers receive null when any creation step throws. The error is only logged.
                return null;
            }
           
        }

        /// <summary>
        /// Handler for TabItemReselected, attached in CreateMainWindow.
        /// </summary>
        void OnSideTabItemReselected(object sender, EventArgs e)
        {
            ReOpenSideTab();
        }
        /// <summary>
        /// 设置侧边栏宽度：小屏幕或设置为不显示时收起(25 px)，否则为 205 px
        /// </summary> 
        private void SetSideBar()
        {
            //屏幕工作区域宽度
            if (Screen.PrimaryScreen.WorkingArea.Width <= 1024)
            {
                // A working area at most 1024 px wide always collapses the side bar, whatever the
                // setting says. For example, a 1024×768 screen gets 25 px even when IsShowSideBar
                // is true.
                _mainSplitter.SplitterDistance = SideTabMin;
            }

            else if (_clientConfigrationMgr.GenernalSettingMgr.IsShowSideBar) 
            {
                _mainSplitter.SplitterDistance = SideTabDefault;
            }
            else
            {
                _mainSplitter.SplitterDistance = SideTabMin;
            }
        }
        #endregion
        #endregion

        #region 方法_创建类

        #region Activate
        /// <summary>
        /// 重新激活主窗口
        /// </summary>
        public void Activate()
        {
            // A minimized window is restored first, since Show and Activate alone leave it
            // minimized. It is then brought to the front.
            if (_mainWindow.WindowState ==  FormWindowState.Minimized)
            {
                _mainWindow.RestoreWindowState();
            }
            _mainWindow.Show();
            _mainWindow.Activate();
            _mainWindow.BringToFront();
        }
        #endregion

        /// <summary>
        /// 最大化显示
        /// </summary>
        public void MaxWindow()
        {
            // Sets the maximized state before showing, so a hidden or minimized window appears
            // maximized and in front.
            _mainWindow.WindowState = FormWindowState.Maximized;
            _mainWindow.Show();
            _mainWindow.Activate();
            _mainWindow.BringToFront();
        }

        #region CloseMainWindow

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="isPrompt">是否提示</param>
        public void CloseMainWindow(bool isPrompt)
        {
            try
            {
                // Closing is decided in order: no prompt requested, prompt setting off, client
                // prompt flag off, or Yes in the dialog. The first case that holds closes the
                // window. If the dialog is answered otherwise, the window stays open.
                if (!isPrompt)
                {
                    Close();
                    return;
                }
                // When the close-all-tabs prompt setting is off, the client-level exit prompt flag
                // is not asked for at all.
                if (!_clientConfigrationMgr.CustomSettingMgr.PromptWhenCloseAllTabs)
                {
                    Close();
                    return;
                }
                // The flag is read from the command's "promptwhenexit" data right after Send. If
                // that entry is missing or is not a bool, the cast throws and the catch leaves the
                // window open.
                AppCommand appCmdGetPromptWhenExit = new AppCommand(this, Commands.GetPromptWhenExit, AppCommandArgs.Empty);
                Send(appCmdGetPromptWhenExit);
                bool bPromptWhenExit = (bool)appCmdGetPromptWhenExit.GetData("promptwhenexit");
                if (!bPromptWhenExit)
                {
                    Close();
                    return;
                }
                // A new dialog controller is built for each prompt, and the dialog is owned by
                // this window.
                CompactDlgCtrlr userDlgCtrlr = new CompactDlgCtrlr(_clientController, _iUiFactory, _clientConfigrationMgr);
                if (userDlgCtrlr.ShowCloseAllTabsPromptDlg(_mainWindow) == DialogResult.Yes)
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region GetIsFullScreen
        /// <summary>
        /// 获取win32窗体是否是全屏
        /// </summary> 
        /// <returns></returns>
        public bool GetIsFullScreen()
        {
            // Reads the window's own full screen flag. SwitchFullScreen toggles it.
            return _mainWindow.FullScreen;
        }
        #endregion

        #region 侧边栏

        #region 侧边栏操作_openSideTab
        /// <summary>
        /// 恢复侧边栏初始状况(205)
        /// </summary>
        public void OpenSideTab()
        {
            try
            {
                // Returns early when the side tab already has the default width, so the splitter
                // is only set when the width differs.
                if (_mainSplitter.SplitterDistance == SideTabDefault)
                {
                    return;
                }
                _mainSplitter.SplitterDistance = SideTabDefault;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region ReOpenSideTab
        ///<summary>
        /// 如果侧边栏处于收起状态(不大于25)，则恢复为205
        /// </summary> 
        public void ReOpenSideTab()
        {
            try
            {
                // Only a collapsed side tab is expanded. A width the user dragged, such as 150, is
                // kept.
                if (_mainSplitter.SplitterDistance <= SideTabMin)
                {
                    _mainSplitter.SplitterDistance = SideTabDefault;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region CloseSideTab
        /// <summary>
        /// 关闭侧边栏。即改变侧边栏大小为 25px。
        /// </summary> 
        public void CloseSideTab()
        {
            try
            {
                // Collapses the side tab to the splitter's minimum width. Close then saves the
                // side bar as hidden.
                _mainSplitter.SplitterDistance = SideTabMin;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

        }
        #endregion

        #endregion

        #region 刷新状态栏
        #region RefreshStatusBar
        /// <summary>
        /// 重置状态栏
        /// </summary> 
        public void RefreshStatusBar()
        {
            try
            {
                // The old bar's items are cleared, then the field is pointed at the bar the status
                // bar controller returns, and its schema is updated.
                _statusBar.Items.Clear();
                _statusBar = _statusBarCtrlr.CreateStatusBar();
                _statusBar.UpdateSchema();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion
        #endregion

        #region RefreshMainToolBar
        /// <summary>
        /// 复位主工具栏
        /// </summary> 
        public void RefreshMainToolBar()
        {
            try
            {
                _mainToolBar.Items.Clear();
                // Same sequence as RefreshStatusBar, but the rebuilt main toolbar comes from
                // UpdateTools.
                _mainToolBar = _mainToolBarCtrlr.UpdateTools();
                _mainToolBar.UpdateSchema();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// Rebuilds the main toolbar like RefreshMainToolBar, but with the items the toolbar
        /// controller returns from UpdateChannels.
        /// </summary>
        public void UpdateChannels()
        {
            try
            {
                _mainToolBar.Items.Clear();
                _mainToolBar = _mainToolBarCtrlr.UpdateChannels();
                _mainToolBar.UpdateSchema();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region RefreshBar
        /// <summary>
        /// 刷新其他Bar:菜单栏，状态栏，收藏栏
        /// </summary>
        public void RefreshBar()
        {
            try
            {
                // In full screen nothing changes, so bars stay hidden until full screen ends and
                // this method runs again.
                if (!_mainWindow.FullScreen)
                {
                    //刷新状态栏
                    _statusBar.Visible = _clientConfigrationMgr.CustomSettingMgr.IsShowStatusBar;
                    //刷新收藏栏
                    _favoriteBarCtrlr.SetFavoriteBarVisibility();
                    //刷新菜单栏
                    _mainMenuCtrlr.SetMainMenuVisibility();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region ShowAllBars
        /// <summary>
        /// 显示其他Bar:菜单栏，状态栏，收藏栏
        /// </summary>
        public void ShowAllBars()
        {
            try
            {
                // Only the three settings values are written here, and only outside full screen.
                // No bar object is touched directly.
                if (!_mainWindow.FullScreen)
                {
                    //设置全局设置
                    _clientConfigrationMgr.CustomSettingMgr.IsShowMenuBar = true;
                    _clientConfigrationMgr.CustomSettingMgr.IsShowFavoriteBar = true;
                    _clientConfigrationMgr.CustomSettingMgr.IsShowStatusBar = true;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region MaxOrRetoreWindow
        /// <summary>
        /// 窗口最大化/还原
        /// </summary>
        public void MaxOrRetoreWindow()
        {
            try
            {
                // Toggles only between Maximized and Normal. A minimized window is left as it is.
                FormWindowState state = _mainWindow.WindowState;
                if (state == FormWindowState.Maximized)
                {
                    _mainWindow.WindowState = FormWindowState.Normal;
                }
                else if (state == FormWindowState.Normal)
                {
                    _mainWindow.WindowState = FormWindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region CloseAllPages
        /// <summary>
        /// 关闭所有页
        /// </summary>
        public void CloseAllPages()
        {
            try
            {
                // Same decision chain as CloseMainWindow, but each path that passes sends
                // CloseAllPages instead of closing the window.
                if (!_clientConfigrationMgr.CustomSettingMgr.PromptWhenCloseAllTabs)
                {
                    ExcCloseAllPage();
                    return;
                }
                AppCommand appCmdGetPromptWhenExit = new AppCommand(this, Commands.GetPromptWhenExit, AppCommandArgs.Empty);
                Send(appCmdGetPromptWhenExit);
                bool bPromptWhenExit = (bool)appCmdGetPromptWhenExit.GetData("promptwhenexit");
                if (!bPromptWhenExit)
                {
                    ExcCloseAllPage();
                    return;
                }
                CompactDlgCtrlr userDlgCtrlr = new CompactDlgCtrlr(_clientController, _iUiFactory, _clientConfigrationMgr);
                if (userDlgCtrlr.ShowCloseAllTabsPromptDlg(_mainWindow) == DialogResult.Yes)
                {
                    ExcCloseAllPage();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region SwitchFullScreen
        /// <summary>
        /// 切换全屏/非全屏
        /// </summary>
        public void SwitchFullScreen()
        {
            
            try
            {
                // The flag is flipped first, so SwitchContext sees the new state.
                _mainWindow.FullScreen = !_mainWindow.FullScreen;
                SwitchContext();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }


        #region SwitchContext
        /// <summary>
        /// 切换右键菜单.
        /// 在程序全屏时取消右键菜单.
        /// </summary> 
        private void SwitchContext()
        {
            // In full screen, the four bars lose the bar context menu, so the bars cannot be shown
            // or hidden by right-click. Leaving full screen reattaches the shared menu.
            if (_mainWindow.FullScreen)
            {
                _mainMenu.ContextMenuStrip = null;
                _mainToolBar.ContextMenuStrip = null;
                _browserToolBar.ContextMenuStrip = null;
                _statusBar.ContextMenuStrip = null;
            }
            else
            {
                _mainMenu.ContextMenuStrip = _contextMenu;
                _mainToolBar.ContextMenuStrip = _contextMenu;
                _browserToolBar.ContextMenuStrip = _contextMenu;
                _statusBar.ContextMenuStrip = _contextMenu;
            }
        }
        #endregion
        #endregion

        #region SendFeedback
        /// <summary>
        /// Opens a feedback mail through the shell's mailto handler. A failure to start it is only
        /// logged.
        /// </summary>
        public void SendFeedback()
        {
            try
            {
                Process.Start("mailto:feedback@support.example?subject=Feedback");
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region UpdateTitle
        /// <summary>
        ///更新主窗口标题
        /// </summary>
        public void UpdateTitle()
        {
            try
            {
                // Keeps the text before " -". For example, "News - Client" becomes "News", and
                // SetTitle then appends the product title again.
                string title = _mainWindow.Text;
                int index = title.IndexOf('-');
                // Remove(index - 1) also drops the character before the dash. When the text has no
                // dash, or the dash is its first character, Remove throws, the catch logs it, and
                // the title is left unchanged.
                title = title.Remove(index - 1);
                SetTitle(title);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region SetTitle
        /// <summary>
        /// 设置主窗口标题
        /// </summary>
        /// <param name="title">窗口标题</param>
        public void SetTitle(string title)
        {
            try
            {
                // The network status is read on every title change, so the offline marker follows
                // the current state.
                CheckOfflineWorkStatus();

                // An empty page title gives just the client name. Any other title is followed by
                // the title suffix resource.
                if (title == String.Empty)
                {
                    title = title + ResUtil.GetString(ResEnum.Module, "FlameClientName");
                }
                else
                {
                    title = title + ResUtil.GetString(ResEnum.Module, "FlameClientTitle");
                }
                // The offline marker, from the error resources, is appended last. For example,
                // "News" gives "News" + title suffix + offline text.
                if (_isOfflineWork)
                {
                    title = title + ResUtil.GetString(ResEnum.Error, "MainWindow_OfflineWork");
                }
                _mainWindow.Text = title;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #region OpenLastPages
        /// <summary>
        /// 打开关闭时候保留的页
        /// </summary>
        /// <param name="list">关闭时候保留的页</param>
        public void OpenLastPages(List<PageCollection> list)
        {
            // Hands the pages saved at the last close to the tab manager, which recreates them.
            _mainTabControlMgr.CreateLastPages(list);
        }
        #endregion
        #endregion

        #region 弹窗_ShowDialog
        #region ShowPopupSettingDlg
        /// <summary>
        ///显示全局设置对话框 
        /// </summary>
        public void ShowPopupSettingDlg()
        {
            try
            {
                // Each dialog method builds a new CompactDlgCtrlr on every call. No dialog
                // controller is kept in a field.
                CompactDlgCtrlr compactDlgCtrlr = new CompactDlgCtrlr(_clientController, _iUiFactory, _clientConfigrationMgr);
                compactDlgCtrlr.ShowPopupSettingDlg();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region ShowOpenDlg
        public void ShowOpenDlg()
        {
            try
            {
                // Unlike the other dialog methods, this one passes this window controller, not the
                // client controller, as the dialog's controller.
                CompactDlgCtrlr compactDlgCtrlr = new CompactDlgCtrlr(this, _iUiFactory, _clientConfigrationMgr);
                compactDlgCtrlr.ShowOpenDlg();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region ShowExitPromptDlg
        public void ShowExitPromptDlg()
        {
            try
            {
                // The exit prompt is owned by this window.
                CompactDlgCtrlr userDlgCtrlr = new CompactDlgCtrlr(_clientController, _iUiFactory, _clientConfigrationMgr);
                userDlgCtrlr.ShowExitPromptDlg(_mainWindow);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region ShowAboutDlg
        public void ShowAboutDlg()
        {
            try
            {
                CompactDlgCtrlr dlgCtrlr = new CompactDlgCtrlr(_clientController, _iUiFactory, _clientConfigrationMgr);
                dlgCtrlr.ShowAboutDlg();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        public DialogResult ShowLogoutPrompt()
        {
            // Shows a Yes/No question box and returns the user's choice. Unlike most methods here,
            // errors are not caught.
            IMessageBox msgBox = this._iUiFactory.CreateMessageBox("msgbox1");
            DialogResult result =  msgBox.Show("注销用户", "确认要注销当前用户吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            return result;
        }
        #endregion

        #region 事件_OnEvent

        #region OnMainWindowActivated
        /// <summary>
        /// 激活主窗口，发送event到其他模块
        /// </summary>
        /// <param name="sender">引发事件的对象.</param>
        /// <param name="e">包含事件数据的 e.</param>
        private void OnMainWindowActivated(object sender, EventArgs e)
        {
            try
            {
                // Every activation marks this controller as current, so with several windows the
                // last activated one is the target.
                SyneVexCtrlr.Instance.CurrentMainWindowCtrlr = this;
                AppEvent appEvtMainWindowActivated = new AppEvent(this, Commands.ActivateMainWindowEvent, AppEventArgs.Empty);
                Raise(appEvtMainWindowActivated);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region OnMainWindowDeactivated
        /// <summary>
        /// 主窗口非激活
        /// </summary>
        /// <param name="sender">引发事件的对象.</param>
        /// <param name="e">包含事件数据的 e.</param>
        private void OnMainWindowDeactivated(object sender, EventArgs e)
        {
            try
            {
                // Deactivation only raises an event. The current window set on activation is left
                // unchanged.
                AppEvent appEvtMainWindowDeactivated = new AppEvent(this, Commands.DeactivateMainWindowEvent, AppEventArgs.Empty);
                Raise(appEvtMainWindowDeactivated);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion



        #region OnMainWindowClosing
        /// <summary>
        /// 用户关闭窗口（包括ALT＋F4）时取消默认关闭，改为按设置提示后关闭
        /// </summary>
        /// <param name="sender">引发事件的对象.</param>
        /// <param name="e">包含事件数据的 e.</param>
        private void OnMainWindowClosing(object sender, CancelEventArgs e)
        {
            // The form's own close is always cancelled. CloseMainWindow(true) then decides, and on
            // success it disposes the window itself, so Alt+F4 follows the same prompts as the
            // menu.
            e.Cancel = true;
            try
            {
                if (_mainWindow != null)
                    CloseMainWindow(true);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion
        #region OnMainWindowKeyDown
        /// <summary>
        /// 响应快捷键
        /// </summary>

        private void OnMainWindowKeyDown(object sender, KeyEventArgs e)
        {
            // The time is taken before anything else, so the repeat check compares press times
            // rather than handling times.
            DateTime currKeyDownTime = DateTime.Now;//记录当前按键时间
            try
            {
                // The same key and modifiers pressed within _pressInterval of the last accepted
                // press are dropped. Because _lastKeyDownTime advances only on accepted presses, a
                // held key fires about once every 500 ms. For example, Ctrl+W at 0 ms and 300 ms
                // fires once, and again at 600 ms.
                if (e.KeyData == _prekey)//检测重复的按键
                {
                    if ((currKeyDownTime - _lastKeyDownTime).TotalMilliseconds < _pressInterval)//两次按键时间小于一定时长，就算重复按键
                    {
                        return;//放弃本次按键
                    }
                }
                // Only a press that passed the repeat check updates the stored key and time.
                _prekey = e.KeyData;
                _lastKeyDownTime = currKeyDownTime;
                // The key is read as KeyCode: Mono's KeyValue, unlike Windows', carries the
                // modifier bits as well.
                string keyStringData = GetShortCutKeyStringData(e.Control, e.Alt, e.Shift, (int)e.KeyCode);

                // A browser shortcut stops here, so the same key neither drops a menu down nor
                // runs a function shortcut.
                if (BrowserShortCut(keyStringData))
                    return;
                // Handles the Alt+letter menu drop-down and the function dictionary.
                ExcuteCommand(keyStringData);

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 主窗口keydown事件，但是如果激活了浏览器内核，按键不会导致主窗口
        /// 产生事件,所以这里提供主窗口由browser触发快捷键的响应
        /// </summary>
        public void OnMainWindowKeyDown(object sender, KeyEventArgs e, bool fromBrowser)
        {
            try
            {
                // Key presses that did not come from the browser also go through the system
                // commands (F5, Ctrl+P and so on) first. Those that came from the browser skip
                // them.
                if (!fromBrowser)
                {
                    string keyStringData = GetShortCutKeyStringData(e.Control, e.Alt, e.Shift, (int)e.KeyCode);
                    ExcuteSysCommand(keyStringData);
                }

                // Both sources then go through the same repeat check and shortcut path as a press
                // on the window.
                OnMainWindowKeyDown(sender, e);

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }


        #endregion

        #region OnContextMenuOpening
        /// <summary>
        /// 菜单菜单栏等处右击，动态调整菜单得checked属性
        /// </summary>

        private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Ticks reflect the settings at the moment the menu opens, so changes made
                // elsewhere are shown without extra bookkeeping.
                _menuItemMenu.Checked = _clientConfigrationMgr.CustomSettingMgr.IsShowMenuBar;
                _menuItemToolBar.Checked = _clientConfigrationMgr.CustomSettingMgr.IsShowMainToolBar;
                _menuItemBrowserToolBar.Checked = _clientConfigrationMgr.CustomSettingMgr.IsShowBrowserToolBar;
                _menuItemFavoriteBar.Checked = _clientConfigrationMgr.CustomSettingMgr.IsShowFavoriteBar;
                _menuItemStatusBar.Checked = _clientConfigrationMgr.CustomSettingMgr.IsShowStatusBar;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

        }
        #endregion

        #region OnMenuClick
        /// <summary>
        /// 更改菜单栏显示状态
        /// </summary>

        private void OnMenuClick(object sender, EventArgs e)
        {
            try
            {
                // Each bar toggle flips one settings flag and saves it at once. No bar object is
                // changed directly in these handlers.
                _clientConfigrationMgr.CustomSettingMgr.IsShowMenuBar = !_clientConfigrationMgr.CustomSettingMgr.IsShowMenuBar;
                _clientConfigrationMgr.CustomSettingMgr.Save();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region OnMainToolBarClick
        /// <summary>
        /// 更改主工具栏显示状态
        /// </summary>

        private void OnMainToolBarClick(object sender, EventArgs e)
        {
            try
            {
                // Same toggle-and-save pattern as OnMenuClick, for the main toolbar flag.
                _clientConfigrationMgr.CustomSettingMgr.IsShowMainToolBar = !_clientConfigrationMgr.CustomSettingMgr.IsShowMainToolBar;
                _clientConfigrationMgr.CustomSettingMgr.Save();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region OnBrowserToolBarClick
        /// <summary>
        /// 更改浏览器工具栏显示状态
        /// </summary>

        private void OnBrowserToolBarClick(object sender, EventArgs e)
        {
            try
            {
                // Same toggle-and-save pattern, for the browser toolbar flag.
                _clientConfigrationMgr.CustomSettingMgr.IsShowBrowserToolBar = !_clientConfigrationMgr.CustomSettingMgr.IsShowBrowserToolBar;
                _clientConfigrationMgr.CustomSettingMgr.Save();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region OnFavoriteBarClick
        /// <summary>
        /// 更改收藏栏显示状态
        /// </summary>

        private void OnFavoriteBarClick(object sender, EventArgs e)
        {
            try
            {
                // Same toggle-and-save pattern, for the favorites bar flag.
                _clientConfigrationMgr.CustomSettingMgr.IsShowFavoriteBar = !_clientConfigrationMgr.CustomSettingMgr.IsShowFavoriteBar;
                _clientConfigrationMgr.CustomSettingMgr.Save();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region OnStatusBarClick
        /// <summary>
        /// 更改状态栏显示状态
        /// </summary>

        private void OnStatusBarClick(object sender, EventArgs e)
        {
            try
            {
                // Same toggle-and-save pattern, for the status bar flag.
                _clientConfigrationMgr.CustomSettingMgr.IsShowStatusBar = !_clientConfigrationMgr.CustomSettingMgr.IsShowStatusBar;
                _clientConfigrationMgr.CustomSettingMgr.Save();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region OnBrowserStatusChanged
        /// <summary>
        /// 根据state修改工具栏按钮(eg:前进,后退)的状态
        /// state包含的属性:
        /// 1>appEvtArgs["zoom"] 浏览器页面的放大倍数
        /// 2>appEvtArgs["title"] 浏览器显示页面的标题
        /// 3>appEvtArgs["url"] 浏览器显示页面的url
        /// 4>appEvtArgs["cangoback"] 页面能否后退
        /// 5>appEvtArgs["cangoforward"] 页面能否前进
        /// 6>appEvtArgs["canundo"] 页面能否撤消
        /// 7>appEvtArgs["image"] 当前页面的logo
        /// 
        /// </summary>
        /// <param name="arg"></param>
        public void OnBrowserStatusChanged(IAppEventArgs arg)
        {
            // All seven entries are unboxed before the try block, each by its exact type: the zoom
            // as a float, the image as an Image.
            float zoom = (float)arg.GetData("zoom");
            string title = (string)arg.GetData("title");
            string url = (string)arg.GetData("url");
            bool canGoBack = (bool)arg.GetData("cangoback");
            bool canGoForward = (bool)arg.GetData("cangoforward");
            bool canUndo = (bool)arg.GetData("canundo");
            Image iconImage = (Image)arg.GetData("image");

            try
            {
                // Navigation state and the page icon go out as a BrowserStatusChanged command. The
                // zoom and the title take separate paths below.
                AppCommandArgs cmdStatusArgs = new AppCommandArgs();
                cmdStatusArgs.AddData("url", url);
                cmdStatusArgs.AddData("cangoback", canGoBack);
                cmdStatusArgs.AddData("cangoforward", canGoForward);
                cmdStatusArgs.AddData("canundo", canUndo);
                cmdStatusArgs.AddData("image", iconImage);

                AppCommand appCmdBrowserStatusChanged = new AppCommand(this, Commands.BrowserStatusChanged, cmdStatusArgs);
                this.Send(appCmdBrowserStatusChanged);

                // The zoom goes out as an event with the UI control as its source, not as a
                // command.
                AppEventArgs appEvtArgs = new AppEventArgs();
                appEvtArgs.AddData("zoom", zoom);

                AppEvent appEvtMainToolBar = new AppEvent(ClientStaticDefine.UiControl, Commands.BrowserZoomChangedEvent, appEvtArgs);
                this.Raise(appEvtMainToolBar);

                // The page title ends in SetTitle, which adds the product suffix and the offline
                // marker.
                SetTitle(title);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #endregion

        #region 辅助方法&控制方法

        #region InitAllManagers
        /// <summary>
        /// 初始化控制器，管理器
        /// </summary>
        private void InitAllManagers()
        {
            try
            {
                // Each child controller gets the client controller, this window controller, the UI
                // factory and, for most of them, the settings manager. The try block is shared, so
                // one failure stops all the controllers after it from being built.
                _payProcessManager = new PayProcessMgr();
                _payProcessManager.Initialize(_clientController, this, _iUiFactory);

                _browserToolBarCtrlr = new BrowserToolBarCtrlr();
                _browserToolBarCtrlr.Initialize(_clientController, this, _iUiFactory, _clientConfigrationMgr);

                // The tab manager and the side tab controller take this window controller first
                // and the client controller second, the reverse of the other controllers.
                _mainTabControlMgr = new MainTabControlMgr();
                _mainTabControlMgr.Initialize(this, _clientController, _iUiFactory, _clientConfigrationMgr);

                _mainToolBarCtrlr = new MainToolBarCtrlr();
                _mainToolBarCtrlr.Initialize(_clientController, this, _iUiFactory, _clientConfigrationMgr);


                _mainMenuCtrlr = new MainMenuCtrlr();
                _mainMenuCtrlr.Initialize(_clientController, this, _iUiFactory, _clientConfigrationMgr);

                _sideTabCtrlr = new SideTabCtrlr();
                _sideTabCtrlr.Initialize(this, _clientController, _iUiFactory, _clientConfigrationMgr);


                _statusBarCtrlr = new StatusBarCtrlr();
                _statusBarCtrlr.Initialize(_clientController, this, _iUiFactory, _clientConfigrationMgr);

                _favoriteBarCtrlr = new FavoriteBarCtrlr();
                _favoriteBarCtrlr.Initialize(_clientController, this, _iUiFactory, _clientConfigrationMgr);


                _favoriteUICtrlr = new FavoriteUICtrlr();
                _favoriteUICtrlr.Initialize(_clientController, this, _iUiFactory, _clientConfigrationMgr);



                _rssUICtrlr = new RssUICtrlr();
                _rssUICtrlr.Initialize(_clientController, this, _iUiFactory, _clientConfigrationMgr);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 和快捷键有关
        /// <summary>
        /// Builds the lookup string used by both shortcut dictionaries and both command switches.
        /// </summary>
        private string GetShortCutKeyStringData(Boolean control, Boolean alt, Boolean shift, int keyValue)
        {
            string c = "0";
            string a = "0";
            string s = "0";
            string k = "0";
            if (control)
            {
                c = "1";
            }
            if (alt)
            {
                a = "1";
            }
            if (shift)
            {
                s = "1";
            }
            // 16, 17 and 18 are the Keys values ShiftKey, ControlKey and Menu. A press of only a
            // modifier therefore gets "0" as its key part, so Ctrl alone gives "1+0+0+0".
            if (!(keyValue == 17 || keyValue == 18 || keyValue == 16))
            {
                k = keyValue.ToString();
            }
            // Example: Ctrl+B gives control "1", alt "0", shift "0" and key 66 (Keys.B), so the
            // string is "1+0+0+66".
            return c + "+" + a + "+" + s + "+" + k; //1+0+0+66 
        }

        /// <summary>
        /// Matches only strings of the form "0+1+0+key", that is Alt alone with a key. It returns
        /// that key as a Keys value, and Keys.None otherwise.
        /// </summary>
        private Keys CompareShortCutKey(string key)
        {
            string[] keys = key.Split('+');
            // Any Ctrl or Shift, or a missing Alt, gives Keys.None. So Alt+Shift+F does not count
            // as a menu key.
            if (!(keys.Length == 4 && keys[0] == "0" && keys[1] == "1" && keys[2] == "0"))
                return Keys.None; //无ALT快捷键无法匹配

            // Pressing only Alt gives "0+1+0+0", which parses to 0, that is Keys.None. So a bare
            // Alt never drops a menu down.
            int keyValue = int.Parse(keys[3]);
            return (Keys)keyValue;
        }

        /// <summary>
        /// Returns true only when the key is in the browser shortcut dictionary and its URL was
        /// sent. Any exception, such as a dictionary that was never loaded, is logged and gives
        /// false.
        /// </summary>
        private Boolean BrowserShortCut(string key)
        {
            try
            {
                // A key that is not in the dictionary returns false, so OnMainWindowKeyDown goes
                // on to ExcuteCommand.
                if (!_bsckl.ContainsKey(key))
                    return false;
                string url = _bsckl[key];
                SendCommand(Commands.BrowserShortCutKey, "url", url);
                return true;

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return false;
            }
        }
        #region InitShortCutKey
        /// <summary>
        /// 初始化快捷键
        /// </summary>
        public void InitShortCutKey()
        {
            // Both dictionaries are read again when the shortcut keys change or another user's
            // settings are loaded (MainWindowEvent).
            _bsckl = _clientConfigrationMgr.ApplySettingMgr.BrowserShortCutKeyList;
            _function = _clientConfigrationMgr.ApplySettingMgr.GetShortCutKeyDictionary();
        }
        #endregion
        #endregion

        #region CreateExtensionUI
        /// <summary>
        /// 创建插件界面.
        /// </summary> 
        private void CreateExtensionUI()
        {
            // Both collections belong to the shared extension manager, so every window walks the
            // same extension list.
            List<IExtension> extensionList = SyneVexCtrlr.Instance.ExtensionManager.Extensions;
            IDictionary<IExtension, ExtensionAdapter> adaptersList = SyneVexCtrlr.Instance.ExtensionManager.Adapters;
            ExtensionAdapter adapter = null;
            foreach (IExtension extension in extensionList)
            {
                // The adapter gets this window's bars and the bar context menu, so each
                // extension's UI is built into this window.
                adapter = new ExtensionAdapter(extension, _iUiFactory, _mainMenu, _contextMenu,
                        _browserToolBar, _mainToolBar, _statusBar, _sideTab);
                // Every window builds its own adapter; the list keeps the newest window's.
                adaptersList[extension] = adapter;
                adapter.CreateUI();
            }
        }
        #endregion

        #region checkOfflineWorkStatus
        ///<summary>
        /// 检验当前是否处于脱机状态.
        /// </summary>
        private void CheckOfflineWorkStatus()
        {
            // The network status is read from the command's "status" data right after Send, and an
            // entry that is not a bool makes the cast throw.
            AppCommand cmdGetOffLineWorkStatus = new AppCommand(this, Commands.GetNetworkStatus, AppCommandArgs.Empty);
            Send(cmdGetOffLineWorkStatus);
            _isOfflineWork = (bool)cmdGetOffLineWorkStatus.GetData("status");
        }
        #endregion

        #region ActivateMainWindow
        ///<summary>
        /// 激活主窗口.
        /// </summary>
        private void ActivateMainWindow()
        {
            // The saved state is applied before the location and size. For a maximized window they
            // then only set its restore bounds.
            _mainWindow.WindowState = _clientConfigrationMgr.GenernalSettingMgr.WindowState;
            // Saved geometry is used only when the saved size is not empty and the location and
            // size are all non-negative. Otherwise the window fills the primary screen's working
            // area.
            if (_clientConfigrationMgr.GenernalSettingMgr.WindowSize != Size.Empty
                && _clientConfigrationMgr.GenernalSettingMgr.WindowLocation.X >= 0
                && _clientConfigrationMgr.GenernalSettingMgr.WindowLocation.Y >= 0
                && _clientConfigrationMgr.GenernalSettingMgr.WindowSize.Width >= 0
                && _clientConfigrationMgr.GenernalSettingMgr.WindowSize.Height >= 0)
            {
                _mainWindow.Location = _clientConfigrationMgr.GenernalSettingMgr.WindowLocation;
                _mainWindow.Size = _clientConfigrationMgr.GenernalSettingMgr.WindowSize;
            }
            else
            {
                // Example: a 1920×1040 working area gives location (5,5), width 1920−10−5 = 1905
                // and height 1040−10−5 = 1025.
                int width = Screen.PrimaryScreen.WorkingArea.Width;//屏幕工作区域宽度
                int height = Screen.PrimaryScreen.WorkingArea.Height;

                _mainWindow.Location = new Point(DefaultLocationX, DefaultLocationY);
                _mainWindow.Width = width - DefaultOffsetWidth  - DefaultLocationX;
                _mainWindow.Height = height - DefaultOffsetHeight  - DefaultLocationY;
            }

            // The window is shown and activated here, before the bars' visibility and the side
            // width are applied in CreateMainWindow.
            _mainWindow.Show();
            _mainWindow.Activate();

            //菜单栏总是处于活动状态
            _mainMenu.BringToFront();
        }
        #endregion

        #region Close
        /// <summary>
        /// 关闭程序,包括窗口关闭的善后处理
        /// 关闭主窗口前保存各个过程的参数类：
        /// </summary> 
        private void Close()
        {

            try
            {

                // A second Close after the window was disposed returns from the try at once, but
                // the finally block still runs.
                if (_mainWindow == null)
                {
                    return;
                }

                // Geometry is not saved while the window is in tool view. A maximized window saves
                // only its state, so the last normal location and size are kept.
                if (!_mainWindow.IsInToolView)
                {
                    if (_mainWindow.WindowState == FormWindowState.Maximized)
                    {
                        _clientConfigrationMgr.GenernalSettingMgr.WindowState = FormWindowState.Maximized;
                    }
                    else
                    {
                        _clientConfigrationMgr.GenernalSettingMgr.WindowLocation = _mainWindow.Location;
                        _clientConfigrationMgr.GenernalSettingMgr.WindowSize = _mainWindow.Size;
                        _clientConfigrationMgr.GenernalSettingMgr.WindowState = FormWindowState.Normal;
                    }
                }

                // Only a distance of exactly SideTabMin is saved as a hidden side bar. Any other
                // width is saved as shown.
                if (_mainSplitter.SplitterDistance == SideTabMin)
                {
                    _clientConfigrationMgr.GenernalSettingMgr.IsShowSideBar = false;
                }
                else
                {
                    _clientConfigrationMgr.GenernalSettingMgr.IsShowSideBar = true;
                }
                // All window settings are saved before the close command goes out.
                _clientConfigrationMgr.GenernalSettingMgr.Save();

                //发送关闭主窗口命令
                AppCommand appCmdCloseMainWindow = new AppCommand(this, Commands.CloseMainWindow, AppCommandArgs.Empty);
                // Tells the other modules that this main window is closing.
                Send(appCmdCloseMainWindow);

                //释放所有管理器和控制器
                UnRegClientCtrlerEve();

                // The form is disposed directly, since OnMainWindowClosing cancelled the form's
                // own close.
                _mainWindow.Dispose();
                _mainWindow = null;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                if (_mainWindow != null)
                {
                    UnRegClientCtrlerEve();
                    _mainWindow.Dispose();
                    _mainWindow = null;
                }
            }
            finally
            {
                // The finally block runs on every path, including the early return. It clears the
                // window, removes the command registrations and raises MainWindowClosing with this
                // window's index.
                _mainWindow = null;

                UnregisterCmd();
                UnRegClientCtrlerEve();
                MainWindowClosingEventArgs args = new MainWindowClosingEventArgs();
                args.Index = _index;
                // The event goes only to subscribers added through MainWindowClosing.
                if (_mainWindowClosing != null)
                {
                    _mainWindowClosing(this, args);
                }

            }
        }

        /// <summary>
        /// Detaches the window's event handler from the client controller and disposes the bar
        /// controllers. The try block is shared, so a failure stops the remaining disposals.
        /// </summary>
        private void UnRegClientCtrlerEve()
        {
            try
            {
                // The client-level registration is removed first, so events stop reaching this
                // window before its bars are disposed.
                _clientController.UnregisterEventHandler(_evtHandler);
                _browserToolBarCtrlr.Dispose();
                _favoriteBarCtrlr.Dispose();
                _mainTabControlMgr.Dispose();
                _sideTabCtrlr.Dispose();
                _mainToolBarCtrlr.Dispose();
                _statusBarCtrlr.Dispose();
                _mainMenuCtrlr.Dispose();
                
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }


        #endregion

        /// <summary>
        /// Sends the CloseAllPages command with no arguments. CloseAllPages calls it only after its
        /// prompt checks pass.
        /// </summary>
        private void ExcCloseAllPage()
        {
            AppCommand appCmdCloseAllPages = new AppCommand(this, Commands.CloseAllPages, AppCommandArgs.Empty);
            Send(appCmdCloseAllPages);
        }
        #endregion
        #endregion

        #region 右击菜单
        #region CreateContextMenu
        /// <summary>
        /// 右键菜单，进行菜单栏，收藏栏，状态栏的显示和隐藏.
        /// </summary>
        private void CreateContextMenu()
        {
            // Items are created with empty names, and their text is set below.
            _contextMenu = _iUiFactory.CreateContextMenuStrip("contextmenu-strip1");
            _menuItemMenu = _iUiFactory.CreateToolStripMenuItem("");
            _menuItemToolBar = _iUiFactory.CreateToolStripMenuItem("");
            _menuItemBrowserToolBar = _iUiFactory.CreateToolStripMenuItem("");
            _menuItemFavoriteBar = _iUiFactory.CreateToolStripMenuItem("");
            _menuItemStatusBar = _iUiFactory.CreateToolStripMenuItem("");

            // Opening refreshes every item's check mark from the settings.
            _contextMenu.Opening += new System.ComponentModel.CancelEventHandler(OnContextMenuOpening);


            _menuItemMenu.Text = "菜单栏";
            _menuItemMenu.Click += new EventHandler(OnMenuClick);

            _menuItemFavoriteBar.Text = "收藏栏";
            _menuItemFavoriteBar.Click += new EventHandler(OnFavoriteBarClick);
            _menuItemStatusBar.Text = "状态栏";
            _menuItemStatusBar.Click += new EventHandler(OnStatusBarClick);


            // Only the menu bar, favorites bar and status bar items are added to the menu.
            _contextMenu.Items.AddRange(new ToolStripItem[]{
                _menuItemMenu.Item,
                _menuItemFavoriteBar.Item,
                _menuItemStatusBar.Item});


            // The same menu instance is shared by the four bars. SwitchContext detaches and
            // reattaches these four references.
            _mainMenu.ContextMenuStrip = _contextMenu;
            _mainToolBar.ContextMenuStrip = _contextMenu;
            _browserToolBar.ContextMenuStrip = _contextMenu;
            _statusBar.ContextMenuStrip = _contextMenu;
        }
        #endregion
        #endregion 右击菜单

        #region 处理Explorer相关命令
        // 分别处理下拉菜单、系统命令，功能命令。

        #region DropDownMenus
        /// <summary>
        /// 处理下拉菜单
        /// </summary>
        private void DropDownMenus(string key)
        {
            // Menus drop down only when the GetIsBrowserFocused query answers true. The answer is
            // read from the "value" data right after Send.
            AppCommand appCmdAtMainWindow = new AppCommand(this, Commands.GetIsBrowserFocused, AppCommandArgs.Empty);
            Send(appCmdAtMainWindow);
            // The result is unboxed as a bool, so a missing "value" entry throws. The delegate in
            // ExcuteCommand catches and logs that.
            if ((bool)appCmdAtMainWindow.GetData("value"))
            {
                // Keys that are not listed do nothing, and Keys.None, the result for non-Alt
                // strings, matches no case.
                switch (CompareShortCutKey(key)) //老的快捷键只有Alt＋字母d的情况
                {
                    case Keys.F:
                        _mainMenuCtrlr.ShowFileMenu();//文件
                        break;
                    case Keys.E:
                        _mainMenuCtrlr.ShowEditMenu();//编辑
                        break;
                    case Keys.V:
                        _mainMenuCtrlr.ShowViewMenu();//查看
                        break;
                    case Keys.A:
                        _mainMenuCtrlr.ShowFavoriteMenu();//收藏   
                        break;
                    case Keys.T:
                        _mainMenuCtrlr.ShowToolMenu();//工具
                        break;
                    case Keys.U:
                        _mainMenuCtrlr.ShowUserMenu();//用户
                        break;
                    case Keys.H:
                        _mainMenuCtrlr.ShowHelpMenu();//帮助
                        break;
                }
            }
        }
        #endregion

        #region ExcuteSysCommand
        /// <summary>
        /// 系统命令 F5（实时刷新）,Ctrl+P(弹出浏览器设置菜单：全局设置和快速设置)括号内容为注释
        /// </summary>
        private void ExcuteSysCommand(string key)
        {
            // The strings are compared literally with GetShortCutKeyStringData output, so these
            // key bindings are fixed here, not read from the settings.
            switch (key)
            {
                case "0+0+0+116": //F5 //实时刷新
                    SendCommand(Commands.OnRefresh, "refreshtype", RefreshType.RealRefresh);
                    break;
                case "1+0+0+80": //Ctrl+P//设置
                    SendCommand(Commands.ShowSettingMenu);
                    break;
                case "1+0+0+116": //Ctrl+F5 //频道刷新
                    SendCommand(Commands.OnRefresh);
                    break;
                case "1+0+0+70": //Ctrl+F //文件
                    SendCommand(Commands.DropFileMenu);
                    break;
                case "0+1+0+37": //Alt+左 //后退
                    SendCommand(Commands.OnGoback);
                    break;
                case "0+1+0+39": //Alt+右 //前进
                    SendCommand(Commands.OnGoforward);
                    break;
            }

        }
        #endregion

        #region ExcuteCommand
        /// <summary>
        /// 调用快捷键对应的功能
        /// </summary>
        private void ExcuteCommand(string key)
        {
            //先根据前面两种情况做出对应值(1.Keys.ALT+下拉菜单对照字母2.无附加键，但是直接是字母)
            // Under Mono a menu dropped down while its key's character is still queued receives
            // that character and Mono throws (ToolStripManager.ProcessMenuKey), which ends the
            // window's message loop: an Alt+letter menu drops down once the key has gone through.
            if (CompareShortCutKey(key) != Keys.None)
            {
                _mainWindow.BeginInvoke(new MethodInvoker(delegate
                {
                    try { DropDownMenus(key); }
                    catch (Exception ex) { BrinovikTrace.Error(ex.ToString()); }
                }));
            }
            // A null, empty or non-matching dictionary ends here. An Alt+letter menu drop-down
            // posted above still runs.
            if (_function == null || _function.Count == 0 || !_function.ContainsKey(key))
            {
                return;
            }

            // Which key reaches each case is decided by the dictionary loaded in InitShortCutKey,
            // not by this switch.
            switch (_function[key])
            {
                case ShortCutKeyFunction.BrowserFileNew: //ALT + Q
                    SendCommand(Commands.OnFileNew);
                    break;
                case ShortCutKeyFunction.OnClickAddTab: //ALT +T
                    SendCommand(Commands.OnClickAddTab);
                    break;
                case ShortCutKeyFunction.OnClickReload: //CRTL +Enter
                    SendCommand(Commands.BrowserReLoad);
                    break;
                case ShortCutKeyFunction.CloseAllPages://Ctrl+Shift+F
                    SendCommand(Commands.CloseAllPages);
                    break;
                case ShortCutKeyFunction.CloseCurrentTabPage: //Ctrl +W
                    SendCommand(Commands.CloseCurrentTabPage);
                    break;
                case ShortCutKeyFunction.BrowserStop: //ESC
                    SendCommand(Commands.BrowserStop);
                    break;
                case ShortCutKeyFunction.OnGoforward: //Ctrl + 右
                    SendCommand(Commands.OnGoforward);
                    break;
                case ShortCutKeyFunction.OnGoback: //Ctrl + 左
                    SendCommand(Commands.OnGoback);
                    break;

                case ShortCutKeyFunction.OnClickToPrint://Ctrl+P
                    SendCommand(Commands.OnClickToPrint);
                    break;

                case ShortCutKeyFunction.OnClickToSetting://Ctrl+Q
                    SendCommand(Commands.OnClickToSetting);
                    break;

                case ShortCutKeyFunction.ShowOpenDlg: //Ctrl +O  or ALT+Down
                    SendCommand(Commands.ShowOpenDlg);
                    break;

                case ShortCutKeyFunction.CurrentMainWindowFullScreen://F11
                    SendCommand(Commands.CurrentMainWindowFullScreen);
                    break;
                case ShortCutKeyFunction.OpenDownload://Ctrl+J
                    // The extra "autohide" flag of true separates the Open cases from the Switch
                    // cases below, which send only the page name.
                    SendCommand(Commands.SwitchSideTabItemPosition, "name", "sidepage-download", "autohide", true);
                    break;
                case ShortCutKeyFunction.OpenFavorite://Ctrl+B
                    SendCommand(Commands.SwitchSideTabItemPosition, "name", "sidepage-fav", "autohide", true);
                    break;
                case ShortCutKeyFunction.OpenHistory://Ctrl+H
                    SendCommand(Commands.SwitchSideTabItemPosition, "name", "sidepage-his", "autohide", true);
                    break;
                case ShortCutKeyFunction.OpenRss://Ctrl+R
                    SendCommand(Commands.SwitchSideTabItemPosition, "name", "sidepage-rss", "autohide", true);
                    break;
                case ShortCutKeyFunction.FindInPage: //Ctrl F //查找
                    // A few cases send straight to the client controller instead of through this
                    // controller's Send.
                    AppCommand appCmdCtrlFind = new AppCommand(this, Commands.OnCtrlFind, AppCommandArgs.Empty);
                    _clientController.Send(appCmdCtrlFind);
                    break;
                case ShortCutKeyFunction.OpenHelpMenu: //ALT + F11 //帮助
                    SyneVexCtrlr.Instance.OpenHelpFile();
                    break;
                case ShortCutKeyFunction.CurrentPageViewsource://Ctrl+U
                    SendCommand(Commands.OnCtrlV);
                    break;
                case ShortCutKeyFunction.BrowserSelectAll://Ctrl+A 
                    SendCommand(Commands.OnCtrlA);
                    break;
                case ShortCutKeyFunction.OnAbout://Ctrl+F1
                    ShowAboutDlg();
                    break;
                case ShortCutKeyFunction.BrowserCopy://Ctrl+C
                    SendCommand(Commands.BrowserCopy);
                    break;

                case ShortCutKeyFunction.ADSL://Ctrl+F8
                    AppCommand appCmdGetAppUrl = new AppCommand(this, Commands.GetUrl, AppCommandArgs.Empty);
                    _clientController.Send(appCmdGetAppUrl);
                    break;
                case ShortCutKeyFunction.SwitchDownload://Ctrl+F3
                    // The page name alone is sent, without "autohide", for the Switch cases.
                    SendCommand(Commands.SwitchSideTabItemPosition, "name", "sidepage-download");
                    break;
                case ShortCutKeyFunction.SwitchFavorite://Ctrl+F4
                    SendCommand(Commands.SwitchSideTabItemPosition, "name", "sidepage-fav");
                    break;
                case ShortCutKeyFunction.SwitchHistory://Ctrl+F2
                    SendCommand(Commands.SwitchSideTabItemPosition, "name", "sidepage-his");
                    break;
                case ShortCutKeyFunction.SwitchRss:
                    SendCommand(Commands.SwitchSideTabItemPosition, "name", "sidepage-rss");
                    break;

                case ShortCutKeyFunction.OpenGlobalSetting://Ctrl+F5
                    AppCommand appCmdShowSetting = new AppCommand(this, Commands.ShowSetting, AppCommandArgs.Empty);
                    _clientController.Send(appCmdShowSetting);
                    break;
                case ShortCutKeyFunction.ShowMenuBar://Ctrl+F6
                    ShowAllBars();
                    break;
                case ShortCutKeyFunction.OpenSkipPage://Ctrl+F9
                    AppCommand appCmdSkipPage = new AppCommand(this, Commands.OnClickSkipPageFromToolBar, AppCommandArgs.Empty);
                    _clientController.Send(appCmdSkipPage);
                    break;
                case ShortCutKeyFunction.OnCtrlBrowser:
                    SendCommand(Commands.OnCtrlBrowser);
                    break;
                case ShortCutKeyFunction.BrowserBack:
                    SendCommand(Commands.BrowserGoToIndex, "index", 0);
                    break;
                case ShortCutKeyFunction.BrowserForward:
                    SendCommand(Commands.BrowserGoToIndex, "index", -1);
                    break;
                case ShortCutKeyFunction.OnCtrlR:
                    SendCommand(Commands.DisplaySourceInExplorer);
                    break;
                case ShortCutKeyFunction.ReOpenClosedPage:
                    SendCommand(Commands.ReOpenClosedPage);
                    break;
                case ShortCutKeyFunction.PreventBlankPage:
                    SendCommand(Commands.PreventBlankPage, "value", 1);
                    break;
                case ShortCutKeyFunction.None:
                    SendCommand(Commands.UnloadAllBCOs);
                    break;
                case ShortCutKeyFunction.GoHomePage:
                    SendCommand(Commands.GoHomePage);
                    break;
                case ShortCutKeyFunction.AddressBarGetFocus: //Ctrl+L
                    // The address box command is given as a client command code cast to uint, not
                    // as a Commands constant.
                    SendCommand((uint)ClientCommandCode.GET_ADDRESS_BOX_FOCUS);
                    break;


            }
        }
        #endregion

        #region SendCommand
        /// <summary>
        /// 发送命令的辅助函数
        /// </summary>
        private void SendCommand(uint command)
        {
            // Sends a command with empty arguments and ignores any data it returns.
            AppCommand appCmdForward = new AppCommand(this, command, AppCommandArgs.Empty);
            Send(appCmdForward);
        }

        /// <summary>
        /// Returns the named data entry that the handler put on the command. The value is read
        /// right after Send.
        /// </summary>
        private object SendCommand(uint command, string returnValue)
        {
            AppCommand appCmdForward = new AppCommand(this, command, AppCommandArgs.Empty);
            Send(appCmdForward);
            return appCmdForward.GetData(returnValue);
        }

        /// <summary>
        /// Wraps one key/value pair into fresh arguments before sending.
        /// </summary>
        private void SendCommand(uint command, string key, object value)
        {
            AppCommandArgs args = new AppCommandArgs();
            args.AddData(key, value);
            AppCommand appCmdForward = new AppCommand(this, command, args);
            Send(appCmdForward);
        }

        /// <summary>
        /// Two-pair form, used by the side page cases to send a name together with the "autohide"
        /// flag.
        /// </summary>
        private void SendCommand(uint command, string key1, object value1, string key2, object value2)
        {
            AppCommandArgs args = new AppCommandArgs();
            args.AddData(key1, value1);
            args.AddData(key2, value2);
            AppCommand appCmdForward = new AppCommand(this, command, args);
            Send(appCmdForward);
        }

        /// <summary>
        /// One pair in, one named result read back after Send.
        /// </summary>
        private object SendCommand(uint command, string key, object value, string returnValue)
        {
            AppCommandArgs args = new AppCommandArgs();
            args.AddData(key, value);
            AppCommand appCmdForward = new AppCommand(this, command, args);
            Send(appCmdForward);
            return appCmdForward.GetData(returnValue);
        }

        #endregion

        #endregion

        #region 验证器会用类型的设置
        #region RegisterCmd
        private void RegisterCmd()
        {
            // One command handler serves the UI, async and sync registrations below, and
            // UnregisterCmd removes all of them at once.
            _cmdHandler = new MainWindowCommand(this);
            //菜单和工具条的Command Handler 需要异步修改UI...Command
            RegisterCmdUIHandler(new uint[]{
                //文件
                Commands.OnFrontPage,
                Commands.OnZoomIn,
                Commands.OnZoomOut,
                    
              //工具
                Commands.OnClickReload,            
                Commands.OnMainWindowFullScreen,  
                Commands.OnCtrlJ,                        
                Commands.OnCtrlB,
                Commands.OnCtrlH,
                Commands.OnCtrlR,                        
                AppCommandID.Erp_ShowWindow,
                AppCommandID.TabToggleSideBarTab,
                AppCommandID.Mainwindow_ActiveToHide,
                EVENT_DEF.CLIENT_UI_UPDATE_WEB_WINDOWCONTROLLER,

                //skin
                Commands.ShowSkinSelectDlgFromMenu,
        
                //help
                Commands.OnHelp,
                Commands.ShowAbout,
                Commands.OnFeedback,

                //sent by the menus and the shortcut keys, handled by this window
                Commands.OnFileNew,
                Commands.ShowOpenDlg,
                Commands.OnClickToSetting,
                Commands.BrowserShortCutKey,
                CommandEnum.CMD_MAXIMIZE_OR_RESTORE,
                2203u //弹窗阻止设置
			}, _cmdHandler, ClientStaticDefine.UiControl);

            // The exit prompt is registered as an async command.
            RegisterCmdAsyncHandler(new uint[]{
                Commands.ShowExitPromptDlg//退出
			},
            _cmdHandler);

            // These two are queries whose answers callers read right after Send, as DropDownMenus
            // does with GetIsBrowserFocused.
            RegisterCmdSyncHandler(new uint[]{
                Commands.GetIsBrowserFocused,
                Commands.GetIsFullScreen  
			},
            _cmdHandler);
        }
        #endregion

        #region RegisterEvn
        private void RegisterEvn()
        {
            // One event handler is registered on both the client controller and this controller.
            _evtHandler = new MainWindowEvent(this);

            // Browser, toolbar, status bar, settings-reload and user-change events are registered
            // on the client controller, so this window hears them from the whole client.
            // UnRegClientCtrlerEve and Dispose remove this registration.
            _clientController.RegisterEventUIHandler(
            #region UI Event
             new uint[]{
                Commands.BrowserDocumentCompletedEvent,
                Commands.BrowserDocumentComplete,
                Commands.BrowserStatusChangedEvent,
                Commands.BeforeBreakDie,

                //炫舞外链
                Commands.LodEnterMenu,

                // the tools of the main toolbar and the status bar changed in the settings
                AppEvents.MainTooBarChanged,
                AppEvents.StatusbarChanged,
                // the shortcut keys changed in the settings, or another user's settings were loaded
                MainUIEvent.MAIN_EVENT_RELOAD_PRIVATE_CONFIG,
                AppEvents.kLogonUserChanged
            },
            #endregion
            _evtHandler, ClientStaticDefine.UiControl);

            // The window status and title events are registered on this controller, with the UI
            // control as the UI target.
            RegisterEventUIHandler(
            #region UI Event 通知主窗体界面状态更新
            new uint[]{
                Commands.MainWindowStatusChangedEvent,
                Commands.BrowserTitleChangedEvent
            },
            #endregion
            _evtHandler, ClientStaticDefine.UiControl);

            // Navigation-start and default-zoom events are registered as sync event handlers.
            RegisterEventSyncHandler(new uint[]{
                Commands.BrowserBeforeNavigate2Event,
                Commands.OnZoomDefault
			}, _evtHandler);
        }
        #endregion
        #region UnregisterCmd
        /// <summary>
        /// 消除命令处理
        /// </summary>
        private void UnregisterCmd()
        {
            // Removes every command registration made in RegisterCmd. Close calls it in its
            // finally block.
            UnregisterCmdHandler(_cmdHandler);
        }
        #endregion
        #region UnregisterEvn
        ///<summary>
        /// 消除事件处理. 
        /// </summary>

        private void UnregisterEvn()
        {
            // Same client-level unregistration that UnRegClientCtrlerEve does. It leaves the child
            // controllers alone.
            _clientController.UnregisterEventHandler(_evtHandler);
        }
        #endregion

        /// <summary>
        /// 窗口关闭后释放: the window's handlers leave the client controller.
        /// </summary>
        public void Dispose()
        {
            // Only the event registration on the client controller is removed here. Commands and
            // child controllers are left to Close.
            UnregisterEvn();
        }

        #endregion
        #endregion
    }

}
