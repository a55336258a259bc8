/*
 * Holds the shared state of TabControlMgr, wires it up, and relays browser events to the main
 * window. Initialize stores the controllers, factory and settings, then calls InitializeComponent,
 * which builds the TabHeaderCtrlr, subscribes to its tab control events and creates the popup
 * blocker. Each page made by CreateDetachedEmptyPage reports its events to handlers here. Most of
 * those handlers re-raise an event with this manager as sender only when the reporting page is the
 * current one, so listeners see the front tab. RemovePage records closed pages in a capped undo
 * list and keeps at least one page open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using VelleRa;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;
using Microsoft.Win32;

namespace SyneVex
{
    /// <summary>
    /// MainTabControl类。
    /// 此类为主界面上的Tabctrl控件类，他的内部做了较详细的封装，目的是
    /// 给外界更少更灵活的函数和属性来进行游览器标签的管理和主游览器中信
    /// 息的显示控制，以及主界面游览器的一些信息和方法。
    /// 外部插件或功能模块需要获取主界面游览器的信息可以通过此类获取
    /// 例如获取链接信息、获取链接标题，后退、前进能力等。外部插件或功能
    /// 模块需要操作主界面游览器或新建的游览器页面都可以调用此类的相应
    /// 功能函数，例如新建游览器页面、关闭一个游览器页面、移动一个游览页面
    /// 或游览器的一些基本操作、信息查看等。
    /// </summary>
	public partial class TabControlMgr
	{
		#region members
		//IPrimaryController 类型实例
        private IPrimaryController _clientCtrlr = null;
		
        //PrimaryController 类型实例
		private PrimaryController _mainWindowCtrlr = null;
		
		//IUIFactory 类型实例
		private IUIFactory _uIFactory = null;

		//ClientConfigrationMgr 类型实例
		private ClientConfigrationMgr _cfgMgr = null;
		//TabHeaderCtrlr 类型实例
		private TabHeaderCtrlr _tabHeaderCtrlr = null;

        // PopupBlockerCtrlr 类型实例
		private PopupBlockerCtrlr _popupBlockerCtrlr = null;

        //主控件Name
		private string _mainTabControlName = string.Empty;

        // 游览器的撤消栈
		private List<UndoHistoryItem> _undoHistory = new List<UndoHistoryItem>();

		/// <summary>
		/// While false, SetFocus does nothing, so pages do not take focus while the manager is
		/// inactive. The IsActive setter updates it.
		/// </summary>
		private bool _isActive = true;

        /// <summary>
        /// Split container passed to the constructor. CreateNewPage calls its SetTheme after adding
        /// each new page.
        /// </summary>
        ISplitContainer _split;

        // 游览器微缩图控件
        private IMicroimage _microImageControl;

        // 微缩图控件失去焦点时是否销毁
        private bool _lostFocusDispose = true;

        // 拆分容器命令
        private const uint DividSplitContainerCommand = ClientCommandIDs.CmdSplitScreen;

        // 地址栏激活命令
        private const uint AddressBarActivationCommand = 3001u;

        // 文档强制获取焦点命令
        private const uint DocInforcedCommand = 3005u;
		#endregion

        #region 构造与初始化
        /// <summary>
        /// Only stores the split container. The manager cannot be used until Initialize has run,
        /// because every other collaborator is set there.
        /// </summary>
        public TabControlMgr(ISplitContainer sc)
        {
            _split = sc;
        }

        /// <summary>
        /// 初始化标签管理器
        /// </summary>
        public void Initialize(IPrimaryController clientCtrlr, PrimaryController mainWindowCtrlr, IUIFactory factory, ClientConfigrationMgr cfgMgr, string name)
        {
            // These fields are assigned before InitializeComponent because it passes
            // _mainWindowCtrlr, _uIFactory, _clientCtrlr and _cfgMgr on to the header controller
            // and the popup blocker.
            _mainWindowCtrlr = mainWindowCtrlr;
            _clientCtrlr = clientCtrlr;
            _uIFactory = factory;
            _cfgMgr = cfgMgr;
            _mainTabControlName = name;
            InitializeComponent(name);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 游览器标签管理类
        /// </summary>
		public TabHeaderCtrlr TabHeaderCtrlr
		{
			get
			{
				return _tabHeaderCtrlr;
			}
		}

        /// <summary>
        /// Popup窗口控制类
        /// </summary>
        public PopupBlockerCtrlr PopupBlockerCtrlr
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The setter can replace the blocker built in InitializeComponent, and
				// OnNewWindow3 uses whichever instance is set at that moment.
				return _popupBlockerCtrlr;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				_popupBlockerCtrlr = value;
			}
		}

        /// <summary>
        /// 能否拷贝
        /// </summary>
		public bool CanCopy
		{
			get
			{
				// The capability properties read the current page's body control directly. Only
				// CanFind catches a failure and answers false.
				return _tabHeaderCtrlr.CurrentPage.BodyControl.CanCopy;
			}
		}
		
        /// <summary>
        /// 能否剪切
        /// </summary>
        public bool CanCut
		{
			get
			{
				return _tabHeaderCtrlr.CurrentPage.BodyControl.CanCut;
			}
		}
		
        /// <summary>
        /// 能否粘贴
        /// </summary>
        public bool CanPaste
		{
			get
			{
				return _tabHeaderCtrlr.CurrentPage.BodyControl.CanPaste;
			}
		}
		
        /// <summary>
        /// 能否全选
        /// </summary>
        public bool CanSelectAll
		{
			get
			{
				return _tabHeaderCtrlr.CurrentPage.BodyControl.CanSelectAll;
			}
		}
		
        /// <summary>
        /// 能否查找
        /// </summary>
        public bool CanFind
		{
			get
			{
				try
				{
					return (_tabHeaderCtrlr.CurrentPage.BodyControl.CanFind);
				}
				catch (Exception e)
				{
                    BrinovikTrace.Error(e.ToString());
				}
				// Reached only when reading CanFind threw.
				return false;
			}
		}

        /// <summary>
        /// 能否后退
        /// </summary>
        public bool CanGoBack
		{
			get
			{
				return _tabHeaderCtrlr.CurrentPage.BodyControl.CanGoBack;
			}
		}
		/// <summary>
		/// 能否前进
		/// </summary>
		public bool CanGoForward
		{
			get
			{
				return _tabHeaderCtrlr.CurrentPage.BodyControl.CanGoForward;
			}
		}
		
        /// <summary>
        /// 页面计数
        /// </summary>
        public int Count
		{
			get
			{
				// Counts pages in the tab control, including locked ones.
				return _tabHeaderCtrlr.BrowserTabCtrl.PageCount;
			}
		}

        /// <summary>
        /// 退出时是否发生提示标记
        /// </summary>
        public bool PromptWhenExit
		{
			get
			{
				// Asks for an exit prompt only when more than one page is open. Example: a
				// PageCount of 2 gives true, and 1 gives false.
				if (_tabHeaderCtrlr.BrowserTabCtrl.PageCount > 1)
					return true;

				return false;
			}
		}
		
        /// <summary>
        /// 是否为激活状态
        /// </summary>
        public bool IsActive
		{
			get
			{
				return _isActive;
			}
			set
			{
				// Setting true also focuses the current page; setting false only stores the flag.
				_isActive = value;
				if (value)
				{
					SetFocus();
				}
			}
		}
		#endregion

		#region externalEvent
		
		#region Event Handler
        /// <summary>
        /// 前置页面发生改变
        /// 在前置页面发生变换时，要通知啊主窗体要更新 Title，同时为保证一直保持当前的
        /// 页面为激活状态，需要调用 SetFocus();
        /// </summary>
		public event EventHandler<TabPageEventArgs> FrontPageChanged;

        /// <summary>
        /// 状态栏文本改变
        /// </summary>
        public event EventHandler StatusTextExtChanged;

        /// <summary>
        /// 标题栏改变
        /// </summary>
        public event EventHandler<AxWebBrowserStringValueChangedEventArgs> AxTitleChanged;

        /// <summary>
        /// 打开前
        /// </summary>
        public event EventHandler<AxWebBrowserBeforeNavigate2EventArgs> BeforeNavigate;//打开前

        /// <summary>
        /// 打开后
        /// </summary>
        public event EventHandler<AxWebBrowserNavigateComplete2EventArgs> AxNavigateComplete2;

        /// <summary>
        /// 后退状态改变
        /// </summary>
        public event EventHandler<CanGoBackStatusChangedEventArgs> CanGoBackStatusChanged;

        /// <summary>
        /// 前进状态改变
        /// </summary>
        public event EventHandler<CanGoForwardStatusChangedEventArgs> CanGoForwardStatusChanged;

        /// <summary>
        /// 进度改变
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// 页面激活
        /// </summary>
        public event EventHandler PageActived;

        /// <summary>
        /// 页面脱离
        /// </summary>
        public event EventHandler PageApart;
        
        /// <summary>
        /// 页面移动
        /// </summary>
		public event EventHandler<TabPageEventArgs> PageMoved;

        /// <summary>
        /// 鼠标点击
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// 鼠标双击
        /// </summary>
		public event EventHandler DoubleClick;

        /// <summary>
        /// 撤消状态改变
        /// </summary>
		public event EventHandler<UndoListEventArgs> UndoHistroyStatusChanged;

        /// <summary>
        /// 脚本错误
        /// </summary>
		public event EventHandler<ScriptErrorEventArgs> AxScriptError;

        /// <summary>
        /// 缩放等级改变
        /// </summary>
        public event EventHandler ZoomChanged;

        /// <summary>
        /// 正在缩放
        /// </summary>
        public event EventHandler ZoomChanging;

		/// <summary>
		/// Like the events above, these are raised by the relay handlers below only for the current
		/// page, with this manager as sender.
		/// </summary>
		public event EventHandler<KeyEventArgs> TranslateAccelerator;

        public event EventHandler<AxWebBrowserDownloadNotifyEventArgs> DownloadNotify;

        public event EventHandler PageLoadComplete;

        public event EventHandler ImageChanged;
        #endregion

        #region Event Define
        /// <summary>
		/// 前置页面发生改变
		/// 在前置页面发生变换时，要通知啊主窗体要更新 Title，同时为保证一直保持当前的
		/// 页面为激活状态，需要调用 SetFocus();
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnFrontPageChanged(object sender, TabPageEventArgs e)
		{
            // Listeners are notified before the new front page is focused.
            try
            {
                if (this.FrontPageChanged != null)
                    this.FrontPageChanged(this, e);

                SetFocus();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        private void OnBrowserTabCtrlPageXFull(object sender, EventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("Warning: OnBrowserTabCtrlPageXFull 未实现");
        }

		private void OnBrowserTabCtrlPageMerge(object sender, EventArgs e)
		{
            System.Diagnostics.Trace.WriteLine("Warning: OnBrowserTabCtrlPageMerge 未实现");
		}

        /// <summary>
        /// 标签栏中的列表按钮的单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBrowserTabCtrlPageList(object sender, EventArgs e)
        {
            // The list button toggles the overview. An attached BlockControl means the overview is
            // showing, so it is disposed; otherwise it is built.
            try
            {
                if (this._tabHeaderCtrlr.CurrentPage.BlockControl != null)
                    this.HideMicroImage(true);
                else
                    this.ShowMicroImage();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 用户拖动页面标签，脱离页面强制位置为容器的横坐标大于一定位置
        /// 则启动放大功能即等待结合邻近容器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnBrowserTabCtrlPageFull(object sender, EventArgs e)
		{
            try
			{
				// Sends the split-screen command to the main window controller with empty
				// arguments.
				AppCommand command = new AppCommand(this, DividSplitContainerCommand, AppCommandArgs.Empty);
				_mainWindowCtrlr.Send(command);				
			}
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        /// <summary>
        /// 用户拖动页面标签，标签离开标签按钮后触发此事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnBrowserTabCtrlPageApart(object sender, EventArgs e)
		{
            try
            {
                // Forwarded with EventArgs.Empty and this manager as sender, so listeners do not
                // learn which page came apart.
                if (PageApart != null)
                    PageApart(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        /// <summary>
        /// 标签按钮栏中的“添加Tab”按钮单击事件，单击后产生空白页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnBrowserTabCtrlNewPage(object sender, EventArgs e)
		{
            try
            {
                 // Forces a new tab rather than reusing a blank current page.
                 CreateNewPage(true);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}
		
        /// <summary>
        /// 当Tab关闭时，发生此事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnBrowserTabCtrlPageClosed(object sender, EventArgs e)
		{
            try
            {
                // Closes the front page through ClosePage() rather than a page taken from the
                // event args.
                ClosePage();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        /// <summary>
        /// 当Tab页面激活时，发生此事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnBrowserTabCtrlActived(object sender, TabPageEventArgs e)
		{
            try
            {
                // The activated page in the event args is not passed on; listeners receive
                // EventArgs.Empty.
                if (PageActived != null)
                    PageActived(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        /// <summary>
        /// Tab页单击时产生此事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnBrowserTabCtrlClick(object sender,EventArgs e)
		{
            try
            {
                if (Click != null)
                    Click(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        /// <summary>
        /// Tab页双击时产生此事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnBrowserTabCtrlDoubleClick(object sender, EventArgs e)
		{
            try
            {
                if (DoubleClick != null)
                    DoubleClick(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        #region 控制列表按扭
        //只有当鼠标在标签的列表按钮上时，disposePageListControl才为false,
        //而在列表控制项上时还会产生MouseLeave而false还会为false,这是正确的.
        //但当鼠标离开列表控制项时，disposePageListControl应为true,而不会
        //产生进入列表按扭的动作事件，只有退出列表控制项时的事件，从而可以
        //达到列表控制项消失的目的
        /// <summary>
        /// 控制游览器标签上的列表按钮的鼠标离开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBrowserTabCtrlPageListMouseLeave(object sender, EventArgs e)
        {
            // Together with the MouseEnter handler, this marks the time the pointer is over the
            // list button. During that time _lostFocusDispose is false, and
            // OnMicroImageControlLostFocus leaves the overview open.
            _lostFocusDispose = true;
        }

        /// <summary>
        /// 控制游览器标签上的列表按钮的鼠标进入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBrowserTabCtrlPageListMouseEnter(object sender, EventArgs e)
        {
            _lostFocusDispose = false;
        }
        #endregion

        #region 游览器控件事件处理函数
        /// <summary>
        /// 游览器标题内容改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPageTitleChanged(object sender, AxWebBrowserStringValueChangedEventArgs e)
		{
            try
            {
                // Only the current page's title is forwarded. The placeholder title set while a
                // page is loading is filtered out (case-insensitively), so listeners do not
                // receive it.
                if(_tabHeaderCtrlr.CurrentPage != (IMainTabPage)sender)
                    return;

                if (string.Compare(e.Value, ResUtil.GetString(ResEnum.COMMON, "BrowserTabPage_Linking"), true) == 0)
                    return;

                if (this.AxTitleChanged != null)
                    this.AxTitleChanged(this, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        /// <summary>
        /// 游览器引擎控件（即 AxWebBrowser）上打开URL之前事件处理函数，
        /// 本函数仅在 AxWebBrowser 控件实例为当前激活页面所包含时，
        /// 采用转递方式处理指定的参数即可
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件相关的参数</param>
        private void OnWebBrowserBeforeNavigate(object sender, AxWebBrowserBeforeNavigate2EventArgs e)
        {
            try
            {
                // Events from background pages are dropped, so BeforeNavigate listeners see only
                // the front tab's navigations.
                if ((IMainTabPage)sender == this._tabHeaderCtrlr.CurrentPage && this.BeforeNavigate != null)
                    this.BeforeNavigate(this, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

		private void OnWebBrowserCanGoBackStatusChanged(object sender, CanGoBackStatusChangedEventArgs e)
		{
			try
			{
				// Back and forward availability is forwarded only for the current page, so toolbar
				// state always describes the front tab.
				if(this._tabHeaderCtrlr.CurrentPage != (IMainTabPage)sender)
					return;
				
				if(this.CanGoBackStatusChanged != null)
					this.CanGoBackStatusChanged(this, e);
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}

		private void OnWebBrowserCanGoForwardStatusChanged(object sender, CanGoForwardStatusChangedEventArgs e)
		{
			try
			{
				if(this._tabHeaderCtrlr.CurrentPage != (IMainTabPage)sender)
					return;
				
				if(this.CanGoForwardStatusChanged != null)
					this.CanGoForwardStatusChanged(this,e);
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}

        /// <summary>
        /// 状态栏文本的收来源扩大器发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnWebBrowserStatusTextExtChanged(object sender, EventArgs e)
		{
            try
            {
                if (this._tabHeaderCtrlr.CurrentPage != (IMainTabPage)sender)
                    return;

                if (this.StatusTextExtChanged != null)
                    this.StatusTextExtChanged(this, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        /// <summary>
        /// 窗口被关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnWebBrowserWindowClosed(object sender, EventArgs e)
		{
            try
            {
                // A request to close its window is honoured only from the current page; the same
                // request from a background page is ignored.
                if ((IMainTabPage)sender == this._tabHeaderCtrlr.CurrentPage)
                    this.ClosePage(this._tabHeaderCtrlr.CurrentPageIndex);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

		private void OnAxNavigateComplete2(object sender, AxWebBrowserNavigateComplete2EventArgs e)
		{
            try
            {
                if ((IMainTabPage)sender == _tabHeaderCtrlr.CurrentPage)
                {
                    // Before forwarding, the main window is asked through DocInforcedCommand
                    // whether the document should take focus. The reply is read from the command's
                    // "value" data as a bool. A missing or non-bool reply throws before forwarding
                    // and is only logged.
                    AppCommand command = new AppCommand(this, DocInforcedCommand, AppCommandArgs.Empty);
                    _mainWindowCtrlr.Send(command);

                    if ((bool)command.GetData("value"))
                    {
                        SetFocus();
                    }

                    if (AxNavigateComplete2 != null)
                        AxNavigateComplete2(this, e);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        /// <summary>
        /// 游览器控件的 NewWindow3 打开新页面处理方法，
        /// 此处会根据当前弹出窗口屏蔽开关确定是否允许弹出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNewWindow3(object sender, AxWebBrowserNewWindow3EventArgs e)
        {
            try
            {
                // The popup blocker decides whether the new window may open. If it throws, the
                // window is cancelled, so a failure blocks the popup rather than allowing it.
                _popupBlockerCtrlr.OnNewWindow3(sender, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                e.Cancel = true;
            }
        }

        #endregion //游览器事件处理函数

		private void OnBrowserTabCtrlPageDoubleClicked(object sender,TabPageEventArgs e)//页面双击
		{
            try
            {
                // Double-clicking a tab closes the front page by the same path as the tab's close
                // event.
                OnBrowserTabCtrlPageClosed(sender, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}
		
        private void OnBrowserTabCtrlPageMoved(object sender, TabPageEventArgs e)
		{
            try
            {
                // Unlike the click and activation relays, this one passes the original
                // TabPageEventArgs on.
                if (PageMoved != null)
                    this.PageMoved(this, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}
		
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
		{
            try
            {
                // Progress, script errors, zoom, load completion, accelerator keys, downloads and
                // icon changes all follow the same rule: they are forwarded only from the current
                // page, with this manager as sender.
                if ((IMainTabPage)sender == this._tabHeaderCtrlr.CurrentPage && ProgressChanged != null)
                    ProgressChanged(this, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}
		
        private void OnScriptError(object sender, ScriptErrorEventArgs e)
		{
            try
            {
                if (((IMainTabPage)sender == this._tabHeaderCtrlr.CurrentPage) && (AxScriptError != null))
                    this.AxScriptError(this, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}
		
        private void OnZoomChanging(object sender, EventArgs e)
		{
            try
            {
                if ((IMainTabPage)sender == this._tabHeaderCtrlr.CurrentPage
                    && ZoomChanging != null)
                    ZoomChanging(this, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}
		
        private void OnZoomChanged(object sender, EventArgs e)
		{
            try
            {
                if ((IMainTabPage)sender == this._tabHeaderCtrlr.CurrentPage
                    && this.ZoomChanged != null)
                    this.ZoomChanged(this, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        private void OnPageLoadComplete(object sender, EventArgs e)
        {
            try
            {
                if ((IMainTabPage)sender == this._tabHeaderCtrlr.CurrentPage && this.PageLoadComplete != null)
                    this.PageLoadComplete(this, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnTranslateAccelerator(object sender, KeyEventArgs e)
        {
            try
            {
                if ((IMainTabPage)sender == this._tabHeaderCtrlr.CurrentPage && this.TranslateAccelerator != null)
                    this.TranslateAccelerator(this, e);

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnDownloadNotify(object sender, AxWebBrowserDownloadNotifyEventArgs e)
        {
            try
            {
                if ((IMainTabPage)sender == this._tabHeaderCtrlr.CurrentPage && this.DownloadNotify != null)
                    this.DownloadNotify(this, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnImageChanged(object sender, EventArgs e)
        {
            try
            {
                if ((IMainTabPage)sender == this._tabHeaderCtrlr.CurrentPage && this.ImageChanged != null)
                    this.ImageChanged(this, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
		#endregion

        #region 外部引发事件方法

		/// <summary>
		/// 引发事件用
		/// </summary>
		/// <param name="eventId"></param>
		private void RaiseEvent(uint eventId)
		{
			// Wraps the event id in an AppEvent with empty arguments and raises it through the
			// main window controller.
			AppEvent evt = new AppEvent(this, eventId, AppEventArgs.Empty);
			_mainWindowCtrlr.Raise(evt);
		}

		#endregion
		#endregion

        /// <summary>
        /// 创建并初始化游览器标签管理器和弹出窗口屏蔽器
        /// </summary>
        /// <History>
        /// 2006.5.5 因ClientConfigrationMgr未实例化而无法加载，
        /// 故将此语句放置到Initialize()</History>
        private void InitializeComponent(string name)
        {
            #region 创建"游览器标签管理器"
            //创建游览器标签管理器
            this._tabHeaderCtrlr = new TabHeaderCtrlr();

            //初始化游览器标签管理器
            this._tabHeaderCtrlr.Initialize(this._mainWindowCtrlr, this._uIFactory, name);

            #endregion //创建"游览器标签管理器"

            #region 为"游览器标签管理器"成员加载事件处理函数
            //生成右键菜单的事件
            this._tabHeaderCtrlr.BrowserTabCtrl.PopupContextMenu += new EventHandler<MainTabPageContextMenuEventArgs>(this.OnCreateContextMenu);

            //前置页面发生改变的事件
            this._tabHeaderCtrlr.BrowserTabCtrl.FrontPageChanged += new EventHandler<TabPageEventArgs>(this.OnFrontPageChanged);

            //页面被关闭的事件
            this._tabHeaderCtrlr.BrowserTabCtrl.PageClosed += new EventHandler<TabPageEventArgs>(this.OnBrowserTabCtrlPageClosed);

            //创建空白页的事件
            this._tabHeaderCtrlr.BrowserTabCtrl.NewPage += new EventHandler(this.OnBrowserTabCtrlNewPage);

            //页面全部显示（便于合并与拆分）的事件
            this._tabHeaderCtrlr.BrowserTabCtrl.PageFull += new EventHandler(this.OnBrowserTabCtrlPageFull);

            //微小图显示的事件
            this._tabHeaderCtrlr.BrowserTabCtrl.PageList += new EventHandler(this.OnBrowserTabCtrlPageList);

            //若鼠标已经在标签的列表按钮上了，mouseEnterPageList应为false.
            //而在列表控制项上时还会产生MouseLeave而mouseEnterPageList为false.
            //可以继续在列表控制项上游动，这是正确的.
            //但当鼠标离开列表控制项时，mouseEnterPageList应为true
            //而不会产生进入列表按扭的动作事件，只有退出列表控制项时的
            //事件.
            //从而可以达到列表控制项消失的目的
            this._tabHeaderCtrlr.BrowserTabCtrl.PageListMouseEnter += new EventHandler(this.OnBrowserTabCtrlPageListMouseEnter);

            //页面列表按扭鼠标离开的事件
            this._tabHeaderCtrlr.BrowserTabCtrl.PageListMouseLeave += new EventHandler(this.OnBrowserTabCtrlPageListMouseLeave);

            //页面双击的事件
            this._tabHeaderCtrlr.BrowserTabCtrl.PageDoubleClicked += new EventHandler<TabPageEventArgs>(this.OnBrowserTabCtrlPageDoubleClicked);

            //页面激活的事件
            this._tabHeaderCtrlr.BrowserTabCtrl.PageActived += new EventHandler<TabPageEventArgs>(this.OnBrowserTabCtrlActived);

            //页面脱离的事件
            this._tabHeaderCtrlr.BrowserTabCtrl.PageApart += new EventHandler(this.OnBrowserTabCtrlPageApart);

            //页面移动的事件
            this._tabHeaderCtrlr.BrowserTabCtrl.PageMoved += new EventHandler<TabPageEventArgs>(this.OnBrowserTabCtrlPageMoved);

            //页面单击的事件
            this._tabHeaderCtrlr.BrowserTabCtrl.Click += new EventHandler(this.OnBrowserTabCtrlClick);
            this._tabHeaderCtrlr.BrowserTabCtrl.DoubleClick += new EventHandler(this.OnBrowserTabCtrlDoubleClick);
            #endregion //为"游览器标签管理器"成员加载事件处理函数

            #region 创建弹出口屏蔽器
            this._popupBlockerCtrlr = new PopupBlockerCtrlr();
            this._popupBlockerCtrlr.Initialize(this._clientCtrlr, this._mainWindowCtrlr, this._uIFactory, this._cfgMgr, this);

            #endregion
        }

        /// <summary>
        /// 从一个索引位置移除一个Page
        /// </summary>
        /// <param name="index">要移除的页的索引</param>
        /// <param name="showNext">true 则显示被移除项的下一项</param>
        /// <history>
        /// 2006-4-29  游览器的页面界面采用 BrowserPage.cs 中的 BrowserPage
        /// 2006-5-5   添加撤消状态栈处理功能
        /// </history>
        private void RemovePage(int index, bool showNext)
        {
            // Works in two phases, each with its own try: first the page is recorded for undo,
            // then it is removed. For a locked page, the return inside the first phase leaves the
            // method, so nothing is recorded or removed.
            try
            {
				BrowserTabPage page = (BrowserTabPage)_tabHeaderCtrlr.BrowserTabCtrl.GetPage(index);
                if (page.IsLocked)
					return;
				// The title falls back to the URL when empty, so every entry has text to show.
				if (page.Url != null)
				{
					//Undo Stack
					UndoHistoryItem item = new UndoHistoryItem();
					item.Url = page.Url;
					string title = page.Title;
					if (string.IsNullOrEmpty(title))
						title = page.Url;
					item.Title = title;
					item.Image = ((IMainTabPage)page).Image;

					// Blank pages are not recorded. The list holds at most 15 entries, newest at
					// index 0, and the oldest is dropped when it is full. Listeners get
					// UndoListEventArgs(true) only when the list goes from empty to non-empty,
					// before the insert. Example: with 15 entries, index 14 is removed and the new
					// entry goes to 0, leaving 15.
					if (page.Url != "about:blank")
					{
						if (_undoHistory.Count < 15)
						{
							if (_undoHistory.Count == 0)
							{
								UndoListEventArgs e = new UndoListEventArgs(true);
								if (this.UndoHistroyStatusChanged != null)
								{
									UndoHistroyStatusChanged(this, e);
								}
							}
						}
						else
						{
							_undoHistory.RemoveAt(_undoHistory.Count - 1);
						}
						_undoHistory.Insert(0, item);
					}
				}
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

            try
            {
                #region　关闭页面
                // With several pages, the page is simply removed. A single page that is
                // about:blank with no back or forward history is kept, because removing it would
                // only lead to a new blank page below. Any other single page is removed.
                if (_tabHeaderCtrlr.BrowserTabCtrl.PageCount > 1)
                {
                    _tabHeaderCtrlr.BrowserTabCtrl.RemovePage(index, showNext);
                }
                else
                {
                    // With one page left it is also the current page, so the blank and history
                    // checks read CurrentPage and the CanGoBack and CanGoForward properties.
                    if (String.Equals(((BrowserTabPage)_tabHeaderCtrlr.CurrentPage).Url, "about:blank") && !CanGoBack && !CanGoForward)
                        return;

                    _tabHeaderCtrlr.BrowserTabCtrl.RemovePage(index, showNext);
                }

                // If the removal left no pages, a blank page is created so the control always has
                // a current page.
                if (_tabHeaderCtrlr.BrowserTabCtrl.PageCount == 0)
                {
                    CreateNewPage();
                }
                #endregion
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

        }

        #region TabControl 管理函数

        /// <summary>
        /// 获取页情况与CreateNewPage类似
        /// </summary>
        /// <returns></returns>
        private IMainTabPage CreateDetachedEmptyPage()
        {
            // The page is created with every per-page event handler attached but is not added to
            // the tab control; callers insert it with AddPage. Those handlers forward its events
            // only while it is the current page.
            BrowserTabPage tabPageExtWebBrowser = new BrowserTabPage(this._clientCtrlr, this._mainWindowCtrlr, this._uIFactory, this._cfgMgr);

            #region 为 tabPageExtWebBrowser 安装事件处理函数

            tabPageExtWebBrowser.TitleChanged += new EventHandler<AxWebBrowserStringValueChangedEventArgs>(this.OnPageTitleChanged);
            tabPageExtWebBrowser.BeforeNavigate += new EventHandler<AxWebBrowserBeforeNavigate2EventArgs>(this.OnWebBrowserBeforeNavigate);
            tabPageExtWebBrowser.CanGoBackStatusChanged += new EventHandler<CanGoBackStatusChangedEventArgs>(this.OnWebBrowserCanGoBackStatusChanged);
            tabPageExtWebBrowser.CanGoForwardStatusChanged += new EventHandler<CanGoForwardStatusChangedEventArgs>(this.OnWebBrowserCanGoForwardStatusChanged);
            tabPageExtWebBrowser.StatusTextExtChanged += new EventHandler(this.OnWebBrowserStatusTextExtChanged);
            tabPageExtWebBrowser.WindowClosed += new EventHandler(this.OnWebBrowserWindowClosed);
            tabPageExtWebBrowser.AxNewWindow3 += new EventHandler<AxWebBrowserNewWindow3EventArgs>(this.OnNewWindow3);
            tabPageExtWebBrowser.AxNavigateComplete2 += new EventHandler<AxWebBrowserNavigateComplete2EventArgs>(this.OnAxNavigateComplete2);
            tabPageExtWebBrowser.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(this.OnProgressChanged);
            tabPageExtWebBrowser.AxScriptError += new EventHandler<ScriptErrorEventArgs>(this.OnScriptError);
             

            tabPageExtWebBrowser.PageLoadComplete += new EventHandler(this.OnPageLoadComplete);

			tabPageExtWebBrowser.ZoomChanged += new EventHandler(this.OnZoomChanged);
            tabPageExtWebBrowser.ZoomChanging += new EventHandler(this.OnZoomChanging);
            tabPageExtWebBrowser.TranslateAccelerator += new EventHandler<KeyEventArgs>(this.OnTranslateAccelerator);

            tabPageExtWebBrowser.DownloadNotify += new EventHandler<AxWebBrowserDownloadNotifyEventArgs>(this.OnDownloadNotify);

            tabPageExtWebBrowser.ImageChanged += new EventHandler(this.OnImageChanged);
            #endregion

            return tabPageExtWebBrowser;
        }

        /// <summary>
        /// 从注册表中获取主页路径
        /// </summary>
        /// <history>
        /// 2006-5-14  自路径 HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main 下
        /// 取 SubKey: Start Page 为游览主起点
        /// </history>
        private string GetHomePageUrl()
        {
            try
            {
                // Reads the Internet Explorer Start Page value from HKEY_CURRENT_USER. An empty
                // value and a read failure both give about:blank.
                string subKey = @"Software\Microsoft\Internet Explorer\Main";
                string valueName = "Start Page";

                string url = RegistryUtil.GetStringValue(Microsoft.Win32.Registry.CurrentUser, subKey, valueName);

                if (string.IsNullOrEmpty(url))
                    url = "about:blank";

                return url;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return "about:blank";
            }
        }

        /// <summary>
        /// 隐藏微缩图，根据 dispose进行销毁与隐藏操作 
        /// </summary>
        /// <history>
        /// 2006-6-6  修改实现方式
        /// 初始实现，BrowserTabCtrl.HideMicroImage 会导致多个微缩图控件连续 dispose，效率
        /// 不高，现将其拆成两部分操作，PrimaryTabControlMgr.HideMicroImage 负责控件销毁，
        /// 而 BrowserTabCtrl.HideMicroImage 做纯隐藏操作
        /// </history>
        private void HideMicroImage(bool dispose)
		{
            try
            {
                // With dispose, the overview is destroyed: the current page's BlockControl is
                // disposed under a lock and cleared, then _microImageControl is disposed and
                // nulled. Each step has its own try, so one failing does not skip the other.
                // Without dispose, both are only hidden and stay attached.
                if (dispose)
                {
                    if (_tabHeaderCtrlr.CurrentPage.BlockControl != null)
                    {
                        lock (_tabHeaderCtrlr.CurrentPage.BlockControl)
                        {
                            try
                            {
                                // 销毁微缩图控件
                                _tabHeaderCtrlr.CurrentPage.BlockControl.Dispose();
                                // Clearing BlockControl marks the overview as closed for
                                // ShowMicroImage and for the page-list toggle.
                                _tabHeaderCtrlr.CurrentPage.BlockControl = null;
                            }
                            catch (Exception ex)
                            {
                                BrinovikTrace.Error(ex.ToString());
                            }
                        }
                    }

                    if (_microImageControl != null)
                    {
                        try
                        {
						    _microImageControl.Dispose();
						    _microImageControl = null;
                        }
                        catch (Exception ex)
                        {
                            BrinovikTrace.Error(ex.ToString());
                        }
                    }
                }
                else
                {
                    try
                    {
                        if (_tabHeaderCtrlr.CurrentPage.BlockControl != null)
                            _tabHeaderCtrlr.CurrentPage.BlockControl.Hide();

                        if (_microImageControl != null)
                            _microImageControl.Hide();
                    }
                    catch (Exception ex)
                    {
                        BrinovikTrace.Error(ex.ToString());
                    }
                }

                // The body control is updated afterwards so the page under the removed or hidden
                // overview is redrawn.
                _tabHeaderCtrlr.CurrentPage.BodyControl.Update();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        /// <summary>
        /// A null page gives a null item. The title serves as both the item text and its tooltip,
        /// and the thumbnail image is the page's MicroImage.
        /// </summary>
        private WebPageItem CreatePageItem(BrowserTabPage page)
        {
            if (page == null)
                return null;

            return new WebPageItem
            {
                Url = page.Url,
                WebPageIcon = page.Image,
                WebPageImage = page.MicroImage,
                Title = page.Title,
                TitleToolTip = page.Title,
                CloseToolTip = "关闭标签"
            };
        }
        #endregion
	}
}
