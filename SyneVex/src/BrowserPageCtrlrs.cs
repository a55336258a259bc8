/*
 * Controllers that turn browser and UI events into AppCommand messages sent to a main controller,
 * or into events for their owner. CompactWindowCtrlr builds a small window hosting a web browser,
 * resizes it as the page asks, caps its size when a download completes, and asks the main
 * controller whether to cancel a download. SsoLogonCtrlr parses a logon URL in DoLogon and keeps
 * the parsed state that GetRedirectUrl later reads, so DoLogon must run first. BlockInfoCtrlr
 * builds the popup-block info bar and its menu, raising PermitPopup or Closing and changing
 * settings. PayProcessCtrlr only wraps a URL into a command and sends it.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using VelleRa.Common;
using SolsaVio;
using VelleRa.Base;
using VelleRa;

namespace SyneVex
{
    /// <summary>
    /// 拖放控制器。
    /// </summary>
    public class DragDropCtrlr
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public DragDropCtrlr()
        {
        }
    }

    /// <summary>
    /// 小窗口事件控制器
    /// </summary>
    public class CompactWindowCtrlr
    {
        #region - Fields -          
        /// <summary>
        /// These fields are set by Initialize. The event handlers below assume that Initialize has
        /// run, because they use the window and browser it creates.
        /// </summary>
        private PrimaryController _mainWindowController = null;
        private IUIFactory _uIFactory = null;
        private PopupBlockerCtrlr _manager = null;
        private ICompactWindow _compatWindow = null;
        private IPanel _panel = null;
        private IExtWebBrowser _extWebBrowser = null;
        #endregion - Fields -

        #region - Properties -
        public IExtWebBrowser ExtWebBrowser
        {
            get { return _extWebBrowser; }
        }

        public ICompactWindow CompatWindow
        {
            get { return _compatWindow; }
        }

        /// <summary>
        /// Its InstancePopup flag decides whether the window is shown after a download completes.
        /// Replacing it after Initialize changes which flag OnAxDownloadComplete reads and clears.
        /// </summary>
        public PopupBlockerCtrlr Manager
        {
            get { return _manager; }
            set { _manager = value; }
        }
        #endregion

        #region - New / Dispose / Initialize / Uninitialize -

        /// <summary>
        /// Stores the collaborators before building the window, because CreateCompactWindow uses
        /// _uIFactory. The event handlers that creation wires up later use _mainWindowController
        /// and _manager.
        /// </summary>
        public void Initialize(PrimaryController mainWindowController, IUIFactory factory, PopupBlockerCtrlr manager)
        {
            _mainWindowController = mainWindowController;
            _uIFactory = factory;
            _manager = manager;
            this.CreateCompactWindow();
        }

        private void OnAxNavigateComplete2(object sender, AxWebBrowserNavigateComplete2EventArgs e)
        {
            try
            {
                // Mirrors the loaded page's title into the window caption each time a navigation
                // completes.
                _compatWindow.Text = _extWebBrowser.Title;
            }
            catch (Exception exception)
            {
                BrinovikTrace.Error(exception.ToString());
            }
        }

        private void OnExtWebBrowserWindowClosed(object sender, EventArgs e)
        {
            try
            {
                // Closing the hosted browser's window closes the whole compact window, so the
                // window never outlives its page.
                _compatWindow.Close();
            }
            catch (Exception exception)
            {
                BrinovikTrace.Error(exception.ToString());
            }
        }

        private void OnAxWindowSetWidth(object sender, AxWebBrowserIntValueChangedEventArgs e)
        {
            try
            {
                // The page asks for a browser width, but the window must also fit its frame. The
                // current difference between window and browser widths is kept as a border.
                // Example: window 420, browser 400, requested 600 gives a border of 20 and a
                // window width of 620.
                int width = _compatWindow.Width - ((IExtWebBrowser)sender).Width;
                _compatWindow.Width = width + e.Value;
            }
            catch (Exception exception)
            {
                BrinovikTrace.Error(exception.ToString());
            }
        }

        private void OnAxWindowSetHeight(object sender, AxWebBrowserIntValueChangedEventArgs e)
        {
            try
            {
                // Same border rule as the width handler. Example: window 330, browser 300,
                // requested 450 gives a window height of 480.
                int height = _compatWindow.Height - ((IExtWebBrowser)sender).Height;
                _compatWindow.Height = height + e.Value;
            }
            catch (Exception exception)
            {
                BrinovikTrace.Error(exception.ToString());
            }
        }

        private void OnAxDownloadComplete(object sender, EventArgs e)
        {
            try
            {
                // Caps the window at 800 by 600 once the download completes. Example: 1024 by 500
                // becomes 800 by 500.
                int maxWidth = 800;
                int maxHeight = 600;

                _compatWindow.Width = _compatWindow.Width > maxWidth ? maxWidth : _compatWindow.Width;
                _compatWindow.Height = _compatWindow.Height > maxHeight ? maxHeight : _compatWindow.Height;

                // Scroll bars are turned on whenever either side sits at its cap. That includes a
                // window whose width was exactly 800 before capping.
                if (_compatWindow.Height == maxHeight || _compatWindow.Width == maxWidth)
                {
                    _extWebBrowser.ScrollBarsEnabled = true;
                }

                // The window is shown and focused only when the manager flagged this load as a
                // popup. The flag is cleared afterwards in every case, so a later download does
                // not show the window again.
                if (_manager.InstancePopup)
                {
                    _compatWindow.Show();
                    _compatWindow.Focus();
                    // The two assignments leave the width unchanged, but each one is a separate
                    // resize of the window.
                    _compatWindow.Width = _compatWindow.Width + 1;
                    _compatWindow.Width = _compatWindow.Width - 1;
                }
                _manager.InstancePopup = false;
            }
            catch (Exception exception)
            {
                BrinovikTrace.Error(exception.ToString());
            }
        }

        /// <summary>
        /// Creates the window, a panel and the browser. The panel is added to the window before the
        /// browser attaches to it, and then the browser events are wired to the handlers of this
        /// class. If any step throws, the error is logged and the method returns whatever
        /// _compatWindow holds at that point, which may be null or a window that was only partly
        /// set up.
        /// </summary>
        private ICompactWindow CreateCompactWindow()
        {                           
            try
            {
                _compatWindow = _uIFactory.CreateCompactWindow("CompactWindow");
                _compatWindow.ShowInTaskbar = true;  
                _compatWindow.EnableResize = true;
                _panel = _uIFactory.CreatePanel("CompactWindow-Panel");
                _compatWindow.Text = "";
                _extWebBrowser = _uIFactory.CreateExtWebBrowser("CompactWindow-WebBrowser");

                _compatWindow.AddChild(_panel);
                _extWebBrowser.Attach(_panel);
                _extWebBrowser.ScrollBarsEnabled = true;

                _extWebBrowser.AxNavigateComplete2 += new EventHandler<AxWebBrowserNavigateComplete2EventArgs>(OnAxNavigateComplete2);
                _extWebBrowser.AxWindowSetHeight += new EventHandler<AxWebBrowserIntValueChangedEventArgs>(OnAxWindowSetHeight);
                _extWebBrowser.AxWindowSetWidth += new EventHandler<AxWebBrowserIntValueChangedEventArgs>(OnAxWindowSetWidth);
                _extWebBrowser.AxDownloadComplete += new EventHandler(OnAxDownloadComplete);
                _extWebBrowser.WindowClosed += new EventHandler(OnExtWebBrowserWindowClosed);
                _extWebBrowser.AxDownloadNotify += new EventHandler<AxWebBrowserDownloadNotifyEventArgs>(OnAxDownloadNotify);

                _compatWindow.SetTheme();
            }
            catch (Exception exception)
            {
                BrinovikTrace.Error("CreateCompactWindow:" + exception.ToString());
            }

            return _compatWindow;
        }

        #endregion

        #region - Event Handlers -
        /// <summary>
        /// Lets the main controller veto a download. Empty URIs and about:blank are ignored.
        /// </summary>
        private void OnAxDownloadNotify(object sender, AxWebBrowserDownloadNotifyEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(e.DowloadUri) || e.DowloadUri == "about:blank")
                {
                    return;
                }

                AppCommandArgs commandargs = new AppCommandArgs();
                commandargs.AddData("url", e.DowloadUri);
                AppCommand command = new AppCommand(this, NavigatorCommandIDEnum.ID_CONDITION_DOWNLOADNOTIFY, commandargs);
                // The result is read right after Send returns, so this relies on the handler
                // having set "value" during Send.
                _mainWindowController.Send(command);

                // A missing result, or one that converts to false, lets the download go ahead.
                // Only a true result sets e.Cancel.
                object obj = command.GetData("value");
                if (obj == null)
                {
                    return;
                }

                if (!Convert.ToBoolean(obj))
                {
                    return;
                }

                e.Cancel = true;
            }
            catch (Exception exception)
            {
                BrinovikTrace.Error(exception.ToString());
            }
        }
        #endregion
    }

    /// <summary>
    /// 单点登录控制器。
    /// </summary>
    public class SsoLogonCtrlr
    {
        #region - Fields -

        /// <summary>
        /// _urlResolver and _url are set by DoLogon and then read by GetRedirectUrl.
        /// </summary>
        IPrimaryController _clientCtrlr = null;
        UrlResolver _urlResolver = null;
        IMainTabPage _curPage = null;
        #endregion - Fields -

        #region - Properties -

        /// <summary>
        /// 获取URL
        /// </summary>
        public string Url
        {
            get { return _url; }
        }
        /// <summary>
        /// Stays null until DoLogon is given a URL that the resolver accepts. GetRedirectUrl does
        /// nothing while it is null or empty.
        /// </summary>
        private string _url = null;

        /// <summary>
        /// 单点登录结果页
        /// </summary>
        public IMainTabPage Page
        {
            get { return _curPage; }
        }
        #endregion - Properties -

        #region - Constructors -

        public SsoLogonCtrlr(IPrimaryController clientCtrlr, IMainTabPage curPage)
        {
            _clientCtrlr = clientCtrlr;
            _curPage = curPage;
        }
        #endregion - Constructors -

        #region - Methods -

        /// <summary>
        /// 单点登录。
        /// </summary>
        /// <param name="url">单点登录的URL配置</param>
        /// <returns>如果true则表示运行，否则返回false</returns>
        public bool DoLogon(string url)
        {
            // The resolver is stored even when it is invalid. _url, however, is only updated after
            // the check below.
            _urlResolver = new UrlResolver(url);

            if (!_urlResolver.IsValid)
            {
                return false;
            }

            _url = url;

            //. 拿到认证URL携带的业务URL。
            AppCommand cmd = null;
            string _aru = _urlResolver.QueryString["_aru"];
            cmd = new AppCommand(this, BasiceCommandIDEnum.ID_CONDITION_GET_IS_LOGIN, AppCommandArgs.Empty);
            _clientCtrlr.Send(cmd);

            // Unboxing needs "value" to be filled in by the handler during Send. If it is missing,
            // the cast throws, and DoLogon does not catch that exception.
            bool value = (bool)cmd.GetData("value");
            if (!value)
            {
                string slg = _urlResolver.QueryString["_sld"];
                //选中了“下次自动登录”，并且没有登录
                if ("0" != slg)
                {
                    AppCommandArgs cmdLogonArgs = new AppCommandArgs();
                    cmdLogonArgs.AddData("type", LogonType.Brinovik);
                    cmd = new AppCommand(this, (int)BasiceCommandIDEnum.ID_EVENT_LOGONREQUEST, cmdLogonArgs);
                    _clientCtrlr.Send(cmd);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 获取认证后，认证服重定向的URL。
        /// </summary>
        /// <param name="completHandler"></param>
        public void GetRedirectUrl(AppCommandCompleteDelegate completHandler)
        {
            if (string.IsNullOrEmpty(_url))
            {
                return;
            }

            //. 拿到认证URL携带的业务URL。
            string _aru = System.Web.HttpUtility.UrlDecode(_urlResolver.QueryString["_aru"]);

            // Uri's constructor throws on a relative or malformed "_aru" value. That exception is
            // swallowed, which leaves aruUri null.
            Uri aruUri = null;

            try
            {
                aruUri = new Uri(_aru);
            }
            catch (Exception)
            {
            }

            // An unusable business URL ends the call without sending anything, so completHandler
            // is never invoked.
            if (null == aruUri)
            {
                return;
            }

            // The query uses the host of the decoded business URL and the raw "_cip" parameter,
            // which is passed on as "clientIp".
            AppCommandArgs argsSubscribe = new AppCommandArgs();
            argsSubscribe.AddData("domain", aruUri.Host);
            argsSubscribe.AddData("clientIp", _urlResolver.QueryString["_cip"]);
            
            //订阅信息查询消息
            AppCommand cmd = new AppCommand(this, CommandIDEnum.ID_CONDITION_QUERY_SUBSCRIBEINFO, argsSubscribe);
            // The handler is attached before Send. The decoded URL goes on the command itself, not
            // into the argument set.
            cmd.SetCompleteSyncHandler(completHandler);
            cmd.AddData("url", _aru);
            _clientCtrlr.Send(cmd);
        }
        #endregion - Methods -
    }

    /// <summary>
    /// 拦截窗口设置的控制器
    /// </summary>
    public class BlockInfoCtrlr
    {
        #region - Events -
        /// <summary>
        /// 允许弹出窗口
        /// </summary>
        public event EventHandler PermitPopup;

        /// <summary>
        /// 关闭
        /// </summary>
        public event EventHandler Closing;
        #endregion

        #region - Fields -
        private PrimaryController _mainWindowCtrlr = null;
        private IUIFactory _uIFactory = null;
        private ClientConfigrationMgr _cfgMgr;
        private ICompactWindow _blockCompactWindow = null;
        /// <summary>
        /// These two flags are only stored and read through their properties here.
        /// InitializeComponent resets _isPopupTemp to false.
        /// </summary>
        private bool _isPopupInTabPage = false;
        private bool _isPopupTemp = false;
        private object _blockInfo = null;//记录弹出窗口的父位置
        private IExtWebBrowser _currentWebBrowser = null;//记录弹出窗口的父窗口的浏览器
        private Uri _currentUrl = null;//记录当前弹窗的Uri
        /// <summary>
        /// Static, so one count is shared by every BlockInfoCtrlr instance.
        /// </summary>
        private static int _currentNum = 0;//记录当前弹出没有拦截的次数
        private IMessageBox _messageBox = null;

        #endregion
        #region - DesignControl -
        private IPanel _blockInfoBarPanel = null;
        private ILabel _labelText = null;
        private IPictureBox _pictureBoxIcon = null;
        private IPictureBox _pictureBoxClose = null;

        private IContextMenuStrip _contextMenu = null;
        private IToolStripMenuItem _menuItemPermitPopupTemp = null;
        private IToolStripMenuItem _menuItemPermitPopupAlways = null;
        private IToolStripMenuItem _menuItemSet = null;
        private IToolStripMenuItem _menuItemClosePopupBlock = null;
        private IToolStripMenuItem _menuItemShowInfoBar = null;
        private IToolStripMenuItem _menuItemMoreSetting = null;
        #endregion

        #region - Properties -

        public bool IsPopupInTabPage
        {
            get { return _isPopupInTabPage; }
            set { _isPopupInTabPage = value; }
        }

        public bool IsPopupTemp
        {
            get { return _isPopupTemp; }
            set { _isPopupTemp = value; }
        }

        public static int CurrentNum
        {
            get { return _currentNum; }
            set { _currentNum = value; }
        }  

        public Uri CurrentUrl
        {
            get { return _currentUrl; }
            set { _currentUrl = value; }
        }

        public IExtWebBrowser CurrentWebBrowser
        {
            get { return _currentWebBrowser; }
            set { _currentWebBrowser = value; }
        }

        public object BlockInfo
        {
            get { return _blockInfo; }
            set { _blockInfo = value; }
        }

        public ICompactWindow BlockCompactWindow
        {
            get { return _blockCompactWindow; }
            set { _blockCompactWindow = value; }
        }

        public IPanel BlockInfoBarPanel
        {
            get { return _blockInfoBarPanel; }
            set { _blockInfoBarPanel = value; }
        }
        #endregion

        #region - New / Dispose / Initialize / Uninitialize -
        /// <summary>
        /// Must run before the bar is used. InitializeComponent builds every control and the
        /// message box that the handlers touch.
        /// </summary>
        public void Initialize(PrimaryController mainwindowCtrlr, IUIFactory factory, ClientConfigrationMgr cfgMgr)
        {
            _mainWindowCtrlr = mainwindowCtrlr;
            _uIFactory = factory;
            _cfgMgr = cfgMgr;
            this.InitializeComponent();
        }
        #endregion

        #region - Event Handlers -
        /// <summary>
        /// Allowing once switches the bar to its permitted text and icon, hides this menu item, and
        /// raises PermitPopup. It does not close the bar.
        /// </summary>
        private void OnPermitTemporary(object sender, EventArgs e)
        {
            try
            {
                ChangeText(true);
                RaisePermitPopupEvent();
            }
            catch (Exception exception)
            {
                BrinovikTrace.Error(exception.ToString());
            }
        }

        private void OnPermitPerpetual(object sender, EventArgs e)
        {
            try
            {
                string _urlHost = _currentUrl.Host;
                int strLength = _urlHost.Split(new Char[] { '.' }).Length;
                int Length = strLength - 1;
                if (Length > 1)
                {
                    int _indexPlace = _urlHost.IndexOf('.');
                    string _urlStart = _urlHost.Substring(0, _indexPlace);
                    if (_urlStart.Equals("www", StringComparison.OrdinalIgnoreCase))
                    {
                        _urlHost = _urlHost.Replace(_urlStart, "*");
                    }

                }

                string message = ResUtil.GetString(ResEnum.Client_UIControl, "PopupBlock_InforBar_AddMessageBox_Text1") + _urlHost + ResUtil.GetString(ResEnum.Client_UIControl, "PopupBlock_InforBar_AddMessageBox_Text2");
                string title = ResUtil.GetString(ResEnum.Client_UIControl, "PopupBlock_InforBar_AddMessageBox_Caption");
                // The host is added, PermitPopup is raised and the bar closes only on OK. Cancel
                // leaves everything unchanged.
                if (_messageBox.Show(message, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    VelleRa.ExtensionSetting.AllowCollection urlList = _cfgMgr.ExtensionSettingMgr.AllowUrlList;
                    _cfgMgr.ExtensionSettingMgr.AddPopupBlockerAllowUrl(_urlHost);
                    RaisePermitPopupEvent();
                    RaiseClosingEvent();
                    return;
                }
            }
            catch (Exception exception)
            {
                BrinovikTrace.Error(exception.ToString());
            }
        }

        /// <summary>
        /// Opening the settings dialog is left to the main controller, through a command.
        /// </summary>
        private void OnShowBlockSettingDlg(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, CommandIDEnum.ID_EVENT_SHOWSETTINGDLG, AppCommandArgs.Empty);
                _mainWindowCtrlr.Send(cmd);
            }
            catch (Exception exception)
            {
                BrinovikTrace.Error(exception.ToString());
            }
        }

        /// <summary>
        /// Turns off popup blocking in the settings, then asks the owner to close the bar.
        /// </summary>
        private void OnPopupClose(object sender, EventArgs e)
        {
            try
            {
                _cfgMgr.ExtensionSettingMgr.IsPopupBlock = false;
                RaiseClosingEvent();
            }
            catch (Exception exception)
            {
                BrinovikTrace.Error(exception.ToString());
            }
        }

        private void OnBlockInfoBarMouseEnter(object sender, EventArgs e)
        {
            ChangeColor();
        }

        private void OnBlockInfoBarEnter(object sender, EventArgs e)
        {
            ChangeColor();
        }

        private void OnBlockInfoBarLeave(object sender, EventArgs e)
        {
            RestoreColor();
        }

        private void OnBlockInfoBarMouseLeave(object sender, EventArgs e)
        {
            RestoreColor();
        }

        /// <summary>
        /// The menu opens at the click position relative to the control that was clicked, for any
        /// mouse button.
        /// </summary>
        private void OnBlockInfoBarMouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                Point p = new Point(e.X, e.Y);
                _contextMenu.Show(sender as IControl, p);
            }
            catch (Exception exception)
            {
                BrinovikTrace.Error(exception.ToString());
            }
        }

        private void OnPictureBoxCloseClick(object sender, EventArgs e)
        {
            try
            {
                RaiseClosingEvent();
            }
            catch (Exception exception)
            {
                BrinovikTrace.Error(exception.ToString());
            }
        }

        private void OnPictureBoxMouseEnter(object sender, EventArgs e)
        {
            ChangeColor();
        }

        private void OnPictureBoxCloseMouseLeave(object sender, EventArgs e)
        {
            RestoreColor();
        }

        private void OnPictureBoxCloseMouseDown(object sender, MouseEventArgs e)
        {
        }

        private void OnPictureBoxCloseMouseUp(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turns off the info-bar setting and closes the bar.
        /// </summary>
        private void OnShowInfoBarClick(object sender, EventArgs e)
        {
            try
            {
                _cfgMgr.ExtensionSettingMgr.IsUseBand = false;
                RaiseClosingEvent();
            }
            catch (Exception exception)
            {
                BrinovikTrace.Error(exception.ToString());
            }
        }
        #endregion

        #region - Internal -
        /// <summary>
        /// Builds the bar. The menu items must exist before ChangeText(false) runs, because it sets
        /// the visibility of the allow-once item. Positions come from the panel's width at creation
        /// time: the close box sits 2 pixels from the right edge and is anchored right. The label
        /// width is the panel width minus 16 for the icon, 16 for the close box and 16 more. The
        /// top-level menu has allow once, always allow and a settings entry, whose submenu holds
        /// the other three items. The panel height is fixed at 21.
        /// </summary>
        private void InitializeComponent()
        {
            _blockInfoBarPanel = _uIFactory.CreatePanel("BlockInfoBarPanel");
            _pictureBoxClose = _uIFactory.CreatePictureBox("PictureBoxClose");
            _pictureBoxIcon = _uIFactory.CreatePictureBox("PictureBoxIcon");
            _labelText = _uIFactory.CreateLabel("_labelText");

            _blockInfoBarPanel.Name = "_blockInfoBarPanel";

            _contextMenu = _uIFactory.CreateContextMenuStrip("BlockInfoBarContextMenu");
            _menuItemPermitPopupTemp = _uIFactory.CreateToolStripMenuItem("MenuItemPermitPopupTemp");
            _menuItemPermitPopupAlways = _uIFactory.CreateToolStripMenuItem("MenuItemPopupAlways");
            _menuItemSet = _uIFactory.CreateToolStripMenuItem("MenuItemSet");
            _menuItemClosePopupBlock = _uIFactory.CreateToolStripMenuItem("MenuItemClosePopupBlock");
            _menuItemShowInfoBar = _uIFactory.CreateToolStripMenuItem("MenuItemShowInfoBar");
            _menuItemMoreSetting = _uIFactory.CreateToolStripMenuItem("MenuItemMoreSetting");

            _menuItemPermitPopupTemp.Click += new EventHandler(OnPermitTemporary);
            _menuItemPermitPopupAlways.Click += new EventHandler(OnPermitPerpetual);
            _menuItemShowInfoBar.Click += new EventHandler(OnShowInfoBarClick);
            _menuItemMoreSetting.Click += new EventHandler(OnShowBlockSettingDlg);
            _menuItemClosePopupBlock.Click += new EventHandler(OnPopupClose);

            _menuItemShowInfoBar.Checked = true;
            _menuItemShowInfoBar.CheckState = CheckState.Checked;

            this.ChangeText(false);

            #region - ContextMenu -
            _menuItemMoreSetting.Text = ResUtil.GetString(ResEnum.Client_UIControl, "PopupBlock_InforBar_Menu_MoreSet");
            _menuItemShowInfoBar.Text = ResUtil.GetString(ResEnum.Client_UIControl, "PopupBlock_InforBar_Menu_InfoBar");
            _menuItemClosePopupBlock.Text = ResUtil.GetString(ResEnum.Client_UIControl, "PopupBlock_InforBar_Menu_Forbid");
            _menuItemSet.Text = ResUtil.GetString(ResEnum.Client_UIControl, "PopupBlock_InforBar_Menu_Set");
            _menuItemPermitPopupAlways.Text = ResUtil.GetString(ResEnum.Client_UIControl, "PopupBlock_InforBar_Menu_AlwayAllow");
            _menuItemPermitPopupTemp.Text = ResUtil.GetString(ResEnum.Client_UIControl, "PopupBlock_InforBar_Menu_Allow");
            #endregion

            _blockInfoBarPanel.ContextMenuStrip = _contextMenu;

            #region - PictureBoxIcon -
            _pictureBoxIcon.ContextMenuStrip = _contextMenu;

            _labelText.MouseLeave += new EventHandler(OnBlockInfoBarMouseLeave);
            _labelText.MouseClick += new MouseEventHandler(OnBlockInfoBarMouseClick);
            _labelText.MouseEnter += new EventHandler(OnBlockInfoBarMouseEnter);


            _pictureBoxIcon.MouseLeave += new EventHandler(OnBlockInfoBarMouseLeave);
            _pictureBoxIcon.MouseClick += new MouseEventHandler(OnBlockInfoBarMouseClick);
            _pictureBoxIcon.MouseEnter += new EventHandler(OnBlockInfoBarMouseEnter);

            _pictureBoxIcon.Location = new Point(3, 2);
            _pictureBoxIcon.Size = new Size(16, 16);
            _pictureBoxIcon.Image = ResUtil.GetImage(ResEnum.Client_UIControl, "pictureBoxIcon");
            #endregion

            #region - PictureBoxClose -
            _pictureBoxClose.MouseDown += new MouseEventHandler(OnPictureBoxCloseMouseDown);
            _pictureBoxClose.MouseUp += new MouseEventHandler(OnPictureBoxCloseMouseUp);
            _pictureBoxClose.MouseEnter += new EventHandler(OnPictureBoxMouseEnter);
            _pictureBoxClose.MouseLeave += new EventHandler(OnPictureBoxCloseMouseLeave);
            _pictureBoxClose.Click += new EventHandler(OnPictureBoxCloseClick);
            _pictureBoxClose.Size = new Size(16, 16);
            
            _pictureBoxClose.Image = ResUtil.GetImage(ResEnum.Client_UIControl, "pictureBoxClose");
            _pictureBoxClose.Location = new Point(_blockInfoBarPanel.Width - _pictureBoxClose.Width - 2, 2);
            _pictureBoxClose.Anchor = AnchorStyles.Right;
            #endregion

            #region - labelText -
            _labelText.ContextMenuStrip = _contextMenu;
            _labelText.AutoSize = false;

            _labelText.Location = new Point(32, 4);
            _labelText.Size = new Size(_blockInfoBarPanel.Width - _pictureBoxIcon.Width - _pictureBoxClose.Width - 16, 21);
            _labelText.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            #endregion

            _blockInfoBarPanel.MouseLeave += new EventHandler(OnBlockInfoBarMouseLeave);
            _blockInfoBarPanel.Leave += new EventHandler(OnBlockInfoBarLeave);
            _blockInfoBarPanel.MouseClick += new MouseEventHandler(OnBlockInfoBarMouseClick);
            _blockInfoBarPanel.Enter += new EventHandler(OnBlockInfoBarEnter);
            _blockInfoBarPanel.MouseEnter += new EventHandler(OnBlockInfoBarMouseEnter);

            _blockInfoBarPanel.Height = 21;

            _contextMenu.Items.AddRange(new ToolStripItem[] {
                _menuItemPermitPopupTemp.Item,
                _menuItemPermitPopupAlways.Item,
                _menuItemSet.Item});
            
            _menuItemSet.DropDownItems.AddRange(new ToolStripItem[] {
                _menuItemClosePopupBlock.Item,
                _menuItemShowInfoBar.Item,
                _menuItemMoreSetting.Item});

            _messageBox = _uIFactory.CreateMessageBox("msgbox1");

            _blockInfoBarPanel.Controls.Add(_labelText);
            _blockInfoBarPanel.Controls.Add(_pictureBoxIcon);
            _blockInfoBarPanel.Controls.Add(_pictureBoxClose);
            _isPopupTemp = false;
            RestoreColor();
        }

        /// <summary>
        /// The hover colour pair. Entering the panel, label, icon or close box calls it, and
        /// leaving calls RestoreColor.
        /// </summary>
        private void ChangeColor()
        {
            _blockInfoBarPanel.BackColor = SystemColors.ActiveCaption;
            _labelText.ForeColor = SystemColors.ActiveCaptionText;
        }

        /// <summary>
        /// The resting colours: a fixed RGB background with the system text colour.
        /// InitializeComponent also applies them at the end.
        /// </summary>
        private void RestoreColor()
        {
            _blockInfoBarPanel.BackColor = Color.FromArgb(253, 255, 218);
            _labelText.ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// False gives the blocked state, with the normal text, the block icon and the allow-once
        /// item visible. True gives the state after allowing once, with a different text and icon
        /// and the allow-once item hidden.
        /// </summary>
        private void ChangeText(bool permitTmp)
        {
            if (!permitTmp)
            {
                _labelText.Text = ResUtil.GetString(ResEnum.Client_UIControl, "PopupBlock_InforBar_Text");
                _menuItemPermitPopupTemp.Visible = true;
                _pictureBoxIcon.Image = ResUtil.GetImage(ResEnum.Client_UIControl, "pictureBoxIcon");
            }
            else
            {
                _labelText.Text = ResUtil.GetString(ResEnum.Client_UIControl, "PopupBlock_InforBar_PermitTmp_Text");
                _menuItemPermitPopupTemp.Visible = false;
                _pictureBoxIcon.Image = ResUtil.GetImage(ResEnum.Client_UIControl, "pictureBoxPermit");
            }
        }
        #endregion

        #region - Methods -
        /// <summary>
        /// With no subscribers this does nothing, so closing the bar is entirely up to the owner's
        /// handler.
        /// </summary>
        private void RaiseClosingEvent()
        {
            if (Closing != null)
            {
                Closing(this, EventArgs.Empty);
            }
        }

        private void RaisePermitPopupEvent()
        {
            if (PermitPopup != null)
            {
                PermitPopup(this, EventArgs.Empty);
            }
        }

        #endregion
    }

    /// <summary>
    /// 鼠标手势控制器。
    /// </summary>
    public class MouseGestureCtrlr
    {
        #region - Constructors -
        public MouseGestureCtrlr()
        {

        }
        #endregion - Constructors -

    }

    /// <summary>
    /// 支付处理控制器。
    /// </summary>
    public class PayProcessCtrlr
    {
        #region - Fields -
        /// <summary>
        /// Both values come from the constructor and are never reassigned.
        /// </summary>
        PrimaryController _mainWindowCtrlr = null;
        IMainTabPage _curPage = null;
        #endregion - Fields -

        #region - Properties -

        /// <summary>
        /// 支付处理结果页
        /// </summary>
        public IMainTabPage Page
        {
            get { return _curPage; }
        }
        #endregion - Properties -

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="mainWindowCtrlr"></param>
        /// <param name="curPage"></param>
        public PayProcessCtrlr(PrimaryController mainWindowCtrlr, IMainTabPage curPage)
        {
            _mainWindowCtrlr = mainWindowCtrlr;
            _curPage = curPage;
        }

        /// <summary>
        /// 显示支付对话框
        /// </summary>
        /// <param name="url">支付网址</param>
        public void ShowPayTypeDlg(string url)
        {
            // Sends the URL with a "type" value of "0". The dialog itself is opened by whichever
            // handler the main controller routes the command to.
            AppCommandArgs args = new AppCommandArgs();

            args.AddData("url", url);
            args.AddData("type", "0");

            AppCommand command = new AppCommand(this, CommandIDEnum.ID_EVENT_OPENPAYTYPEDLG, args);

            this._mainWindowCtrlr.Send(command);
        }

        /// <summary>
        /// 访问网页时检测工具的订阅情况
        /// </summary>
        /// <param name="url">URL</param>
        public void ShowSubscribeDlg(string url)
{
            // Same pattern as ShowPayTypeDlg, but it sends only the URL, under a different command
            // ID.
            AppCommandArgs args = new AppCommandArgs();

            args.AddData("url", url);

            AppCommand command = new AppCommand(this, CommandIDEnum.ID_EVENT_QUERY_SUBSCRIBE, args);

            this._mainWindowCtrlr.Send(command);
        }
    }
}
