/*
 * Wraps one embedded web browser as a tab page of the main window and re-raises the browser's
 * events to tab-control listeners, with the page itself as sender in most cases. Before each
 * navigation it fetches the site icon, re-applies the zoom and checks the address. Special
 * sign-on, pay, subscribe and IVR addresses are cancelled and handed to helper controllers or
 * application commands, and "feed" addresses are cancelled and shown as an RSS preview. After a
 * navigation completes it records the current URL, writes browser history, loads the page's
 * declared icon and rechecks special addresses. It also takes pay commands and sign-on events, and
 * turns their results into navigations on the UI thread.
 */
namespace SyneVex
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using VelleRa;
    using VelleRa.Base;
    using VelleRa.Common;
    using SolsaVio;
    using System.Collections;

    /// <summary>
    /// The tab keeps the last known URL, title, icon, zoom and error flag, plus the sign-on and pay
    /// controllers for a flow in progress. The constructor registers the tab with both controllers,
    /// and Dispose removes those registrations.
    /// </summary>
    public class BrowserTabPage : IMainTabPage, ICommandHandler, IEventHandler, IDisposable
    {
        #region IMainTabPage 成员
        /// <summary>
        /// Client-level controller. It carries the RSS preview command, is passed to the sign-on
        /// controller and delivers the ClientEvt_SsoLogon event to Handle.
        /// </summary>
        IPrimaryController _clientCtrlr;

        /// <summary>
        /// Main-window controller. It carries pay, IVR and download-information commands and sends
        /// ClientCmd_ProcessPay commands to Excute.
        /// </summary>
        PrimaryController _mainWindowCtrlr;

        IUIFactory _uIFactory;
        /// <summary>
        /// 配置管理器。
        /// </summary>
        ClientConfigrationMgr _cfgMgr;

        /// <summary>
        /// 浏览器。
        /// </summary>
        IExtWebBrowser _webBrowser = null;
        /// <summary>
        /// 页面提示用户自定义控件。
        /// </summary>
        IControl _blockControl = null;
        /// <summary>
        /// 页面关联的图片。
        /// </summary>
        Image _pageImage = null;
        /// <summary>
        /// 进度。
        /// </summary>
        float _progress = 0;
        /// <summary>
        /// 是否正在锁状态。
        /// </summary>
        bool _isLocked = false;
        /// <summary>
        /// 是否是错误页面。
        /// </summary>
        bool _isErrorPage = false;

        /// <summary>
        /// Address entered by the user, set only through UserUrl. It is what OnAxNavigateComplete2
        /// writes into browser history, together with the browser's title.
        /// </summary>
        string _userUrl = string.Empty;
        #region IMainTabPage 成员

        /// <summary>
        /// 浏览器。
        /// </summary>
        internal IExtWebBrowser WebBrowser
        {
            get { return _webBrowser; }
        }

        /// <summary>
        /// 页面关联的图标。
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return _pageImage; }
            // Every assignment raises ImageChanged, even when the same image is set again.
            // GetPageIcon, the meta-icon step of OnAxNavigateComplete2 and the asynchronous logo
            // callback all assign here.
            set
            {
                this._pageImage = value;
                if (ImageChanged != null)
                {
                    ImageChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 获取页面浏览器截图。建议在访问后缓存。
        /// </summary>
        public System.Drawing.Image MicroImage
        {
            // Each read asks the browser for a new 250 by 250 thumbnail, which is why callers are
            // told to cache it.
            get { return this._webBrowser.GetThumb(250, 250); }
        }

        /// <summary>
        /// 标题。
        /// </summary>
        public string Title
        {
            get { return this._title; }
            // Every assignment raises TitleChanged with new event arguments carrying the new
            // title. The RSS preview completion uses this setter, so listeners see the feed title.
            set
            {
                this._title = value;
                AxWebBrowserStringValueChangedEventArgs e = new AxWebBrowserStringValueChangedEventArgs(this._title);
                if (TitleChanged != null)
                {
                    TitleChanged(this, e);
                }
            }
        }

        /// <summary>
        /// 进度。
        /// </summary>
        public float Progress
        {
            get { return this._progress; }
        }

        /// <summary>
        /// 设置/获取页面用户自定义控件。
        /// </summary>
        public IExtWebBrowser BodyControl
        {
            get { return _webBrowser; }
            // Assignments are ignored, and the getter always returns the browser created in the
            // constructor.
            set { }
        }

        /// <summary>
        /// 设置/获取页面提示用户自定义控件。
        /// </summary>
        public IControl BlockControl
        {
            get { return this._blockControl; }
            set { this._blockControl = value; }
        }

        /// <summary>
        /// 设置/获取页面是否正在锁状态。
        /// </summary>
        public bool IsLocked
        {
            get { return this._isLocked; }
            // LockChanged is raised only on a real transition, so setting the same value twice
            // raises it once.
            set
            {
                if (this._isLocked != value)
                {
                    this._isLocked = value;
                    if (LockChanged != null)
                    {
                        LockChanged(this, EventArgs.Empty);
                    }
                }
            }
        }


        /// <summary>
        /// 页面刷新事件。
        /// </summary>
        public event EventHandler PageRefreashed;

        /// <summary>
        /// 页面状态文本发生改变事件。
        /// </summary>
        public event EventHandler StatusTextExtChanged;

        /// <summary>
        /// 页面标题发生改变事件。
        /// </summary>
        public event EventHandler<AxWebBrowserStringValueChangedEventArgs> TitleChanged;

        /// <summary>
        /// WebBrowser Control NewWindow3 事件。
        /// </summary>
        public event EventHandler<AxWebBrowserNewWindow3EventArgs> AxNewWindow3;

        /// <summary>
        /// WebBrowser Control BeforeNavigate 事件。
        /// </summary>
        public event EventHandler<AxWebBrowserBeforeNavigate2EventArgs> BeforeNavigate;

        /// <summary>
        /// WebBrowser Control NavigateComplete2 事件。
        /// </summary>
        public event EventHandler<AxWebBrowserNavigateComplete2EventArgs> AxNavigateComplete2;

        /// <summary>
        /// 页面关闭事件。
        /// </summary>
        public event EventHandler WindowClosed;

        /// <summary>
        /// 页面可以后退状态改变事件。
        /// </summary>
        public event EventHandler<CanGoBackStatusChangedEventArgs> CanGoBackStatusChanged;

        /// <summary>
        /// 页面可以前进状态改变事件。
        /// </summary>
        public event EventHandler<CanGoForwardStatusChangedEventArgs> CanGoForwardStatusChanged;

        /// <summary>
        /// 页面加载进度改变事件。
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// 页面关联的图片改变事件。
        /// </summary>
        public event EventHandler ImageChanged;

        /// <summary>
        /// 在页面中按下了按键事件。
        /// </summary>
        public event EventHandler<PreviewKeyDownEventArgs> CurrentPageKeyDown;

        /// <summary>
        /// 页面被激活事件。
        /// </summary>
        public event EventHandler Actived;

        /// <summary>
        /// 与页面脚本相关的错误。
        /// </summary>
        public event EventHandler<ScriptErrorEventArgs> AxScriptError;

        /// <summary>
        /// 页面加载完成事件。
        /// </summary>
        public event EventHandler PageLoadComplete;

        /// <summary>
        /// 页面锁状态发生改变事件。
        /// </summary>
        public event EventHandler LockChanged;

        #endregion

        #endregion

        #region BrowserTabPage 成员

        /// <summary>
        /// Works on the tab's current _url. It does nothing when _url is empty or was the last site
        /// fetched, so repeated calls during one page cost nothing. _lastGetIconSite is updated
        /// only after ResUtil returns, so a failed fetch is tried again on the next call. The
        /// immediate result goes into Image, and GetSitLogoCallBack may replace it later.
        /// </summary>
        public void GetPageIcon()
        {
            try
            {
                if (string.IsNullOrEmpty(_url))
                {
                    return;
                }

                if (_lastGetIconSite == _url)
                {
                    return;
                }

                this.Image = ResUtil.GetWebSiteLogoImage(_url, GetSitLogoCallBack);
                _lastGetIconSite = _url;
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 设置/获取页面是否错误页面。
        /// </summary>
        public bool IsErrorPage
        {
            get { return this._isErrorPage; }
            set { this._isErrorPage = value; }
        }

        /// <summary>
        /// 重新设置URL
        /// </summary>
        public string UserUrl
        {
            // Write-only: nothing in the tab reads it back except the history step in
            // OnAxNavigateComplete2.
            set
            {
                _userUrl = value;
            }
        }

        /// <summary>
        /// The RefreshType value is passed to the browser as its integer value. With closeBlockBar
        /// set, any block info bar is removed right after the refresh is requested.
        /// </summary>
        public void Refresh(RefreshType type, bool closeBlockBar)
        {
            this.WebBrowser.Refresh2((int)type);
            if (closeBlockBar)
            {
                RemoveInfoBar();
            }
        }

        private string _url = string.Empty;          // 访问的Url，现在仅最近访问用于保存
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Passes straight through to the browser, so the object is visible to page script only
        /// while this browser exists.
        /// </summary>
        public object ObjectForScripting
        {
            get
            {
                return _webBrowser.ObjectForScripting;
            }
            set
            {
                _webBrowser.ObjectForScripting = value;
            }
        }

        private string _title = string.Empty;        // 页面标题，保存到"最近访问"中

        private string _lastVisitUrl = string.Empty; // 最后访问的网址
        private string _lastGetIconSite = string.Empty; // 上次获取logo网站
        /// <summary>
        /// Resolved address of the last icon declared by a page, so the same declared icon is not
        /// fetched twice in a row.
        /// </summary>
        private string _lastMetaGetIconSite = string.Empty; // 上次获取jpg logo网站

        /// <summary>
        /// Zoom the tab wants. It is pushed back into the browser before and after each navigation
        /// whenever the browser's value differs.
        /// </summary>
        private float _zoom = 1f; // Zoom放大比例

        /// <summary>
        /// Zoom放大比例
        /// </summary>
        public float Zoom
        {
            // A zero or negative stored value is replaced by 1 when read: a stored 0 or -0.5 reads
            // back as 1 and stays 1.
            get {
                if (_zoom <= 0)
                {
                    _zoom = 1;
                }
                return _zoom; 
            }
            // The value is stored as given and applied to the browser at once.
            set 
            { 
                _zoom = value;
                _webBrowser.Zoom = _zoom;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public BrowserTabPage(IPrimaryController clientCtrlr,
            PrimaryController mainWindowCtrlr, IUIFactory factory,
            ClientConfigrationMgr cfgMgr)
        {
            // 初始化成员
            _clientCtrlr = clientCtrlr;
            // The controllers and factory are stored before the browser is created, because the
            // factory is used right away and the handlers below rely on the controllers.
            _mainWindowCtrlr = mainWindowCtrlr;
            _uIFactory = factory;
            _cfgMgr = cfgMgr;

            // 创建Browser控件
            this._webBrowser = this._uIFactory.CreateExtWebBrowser("");
            // All browser events are hooked before the first title is read. The tab then passes
            // them on under its own events.
            this._webBrowser.Refreash += new EventHandler(OnPageRefreashed);
            this._webBrowser.AxTitleChanged += new EventHandler<AxWebBrowserStringValueChangedEventArgs>(OnWebBrowserTitleChanged);
            this._webBrowser.AxBeforeNavigate2 += new EventHandler<AxWebBrowserBeforeNavigate2EventArgs>(OnWebBrowserBeforeNavigate);
            this._webBrowser.CanGoBackStatusChanged += new EventHandler<CanGoBackStatusChangedEventArgs>(OnWebBrowserCanGoBackStatusChanged);
            this._webBrowser.CanGoForwardStatusChanged += new EventHandler<CanGoForwardStatusChangedEventArgs>(OnWebBrowserCanGoForwardStatusChanged);
            this._webBrowser.StatusTextExtChanged += new EventHandler<AxWebBrowserStringValueChangedEventArgs>(OnWebBrowserStatusTextExtChanged);
            this._webBrowser.WindowClosed += new EventHandler(OnWebBrowserWindowClosed);
            this._webBrowser.AxNewWindow3 += new EventHandler<AxWebBrowserNewWindow3EventArgs>(OnNewWindow3);
            this._webBrowser.AxNavigateComplete2 += new EventHandler<AxWebBrowserNavigateComplete2EventArgs>(OnAxNavigateComplete2);
            this._webBrowser.AxProgressChanged += new EventHandler<ProgressChangedEventArgs>(OnAxProgressChanged);
            this._webBrowser.GotFocus += new EventHandler(OnWebBrowserGotFocus);
            this._webBrowser.AxScriptError += new EventHandler<ScriptErrorEventArgs>(OnScriptError);
            this._webBrowser.AxNavigateError += new EventHandler<NavigateErrorEventArgs>(OnAxNavigateError);
            this._webBrowser.AxZoomChanging += new EventHandler<BrowserZoomChangingEventArgs>(OnAxZoomChanging);
            this._webBrowser.AxZoomChanged += new EventHandler(OnAxZoomChanged);
            this._webBrowser.AxTranslateAccelerator += new EventHandler<KeyEventArgs>(OnAxTranslateAccelerator);
            this._webBrowser.AxDownloadNotify += new EventHandler<AxWebBrowserDownloadNotifyEventArgs>(OnAxDownloadNotify);
            this._webBrowser.AxPageLoadCompleted += new EventHandler(OnAxPageLoadCompleted);

            // 页面标题
            this._title = _webBrowser.Title;

            // Registration comes last, once the browser and fields are ready, because pay commands
            // and sign-on events may arrive as soon as the tab is registered. Dispose undoes both
            // registrations.
            RegisterCmd();
            RegisterEvent();
        }
        /// <summary>
        /// The info bar is removed before listeners hear of the refresh, so they never see a stale
        /// block bar on a refreshed page.
        /// </summary>
        private void OnPageRefreashed(object sender, EventArgs e)
        {
            try
            {
                RemoveInfoBar();
                if (PageRefreashed != null)
                {
                    PageRefreashed(this, e);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 页面标题发生改变事件处理用户自定义函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnWebBrowserTitleChanged(object sender, AxWebBrowserStringValueChangedEventArgs e)
        {
            try
            {
                if (e.Value == "http:///" || WebBrowser.Title == "http:///")
                {
                    _title = "正在连接...";
                    if (TitleChanged != null)
                    {
                        TitleChanged(this, e);
                    }
                    return;
                }
                _title = WebBrowser.Title;
                if (string.Compare(WebBrowser.Url, "about:blank", true) != 0 && WebBrowser.Url.ToLower() != "http:///")
                {
                    _url = WebBrowser.Url;
                }
                if (TitleChanged != null)
                {
                    TitleChanged(this, e);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 特殊用户uri处理（block）
        /// </summary>
        /// <param name="url"></param>
        /// <param name="before"></param>
        /// <returns></returns>
        private bool BlockSpecialUrl(string url, bool before)
        {
            // Splits the address at its first '?' into at most two parts and compares the
            // lowercased part before it with the special address list. A special address is taken
            // only when a query part exists, and the query is moved onto the matching real
            // endpoint. For example, a sign-on block address with "?a=1&b=2" becomes SsoUrl +
            // "?a=1&b=2". It returns true when the address was handled. The before flag is true
            // from the pre-navigation check and false from the post-load check.
            bool rt = false;
            string[] split = url.Split(new char[] { '?' }, 2);
            string prefixUrl = split[0].ToLower();
            if (prefixUrl == MainTabControlMgr.SpecialUrlList.SsoBlockUrl)
            {
                if (split.Length == 2)
                {
                    rt = true;

                    // The controller is kept in the field because Handle and SsoRedirectPage use
                    // it after the event or redirect arrives. SsoRedirectPage clears it when done.
                    _ssoLogonCtrlr = new SsoLogonCtrlr(_clientCtrlr, this);
                    this.BodyControl.Stop();
                    // In the post-load check the page has already loaded, so its document is
                    // replaced by a "linking" page. The image paths in that page are rewritten to
                    // files under ExePath\res\other\linking so it shows without network access.
                    if (!before)
                    {
                        string strWebHtml1 = ResUtil.GetString(ResEnum.VelleRaResource, "MainTabControl_TabPageLinking");
                        string dd1 = ClientStaticDefine.ExePath + "\\res\\other\\linking\\dd.gif";
                        string linking_bg_jpg = ClientStaticDefine.ExePath + "\\res\\other\\linking\\linking-bg.jpg";
                        string tit_bg_jpg = ClientStaticDefine.ExePath + "\\res\\other\\linking\\tit-bg.jpg";
                        strWebHtml1 = strWebHtml1.Replace("images/linking-bg.jpg", linking_bg_jpg);
                        strWebHtml1 = strWebHtml1.Replace("images/dd.gif", dd1);
                        strWebHtml1 = strWebHtml1.Replace("images/tit-bg.jpg", tit_bg_jpg);
                        this.BodyControl.DocumentInnerText = strWebHtml1;
                    }
                    // When DoLogon returns false, the redirect address is requested right away.
                    // Otherwise the request is left to Handle, which makes it on a successful
                    // ClientEvt_SsoLogon event.
                    bool ok = _ssoLogonCtrlr.DoLogon(string.Format("{0}?{1}",
                        MainTabControlMgr.SpecialUrlList.SsoUrl, split[1]));
                    if (!ok)
                    {
                        AppCommandCompleteDelegate redirectCompleteUiHandler = new AppCommandCompleteDelegate(SsoRedirectPage);
                        _ssoLogonCtrlr.GetRedirectUrl(redirectCompleteUiHandler);
                    }
                }
            }
            else if (prefixUrl == MainTabControlMgr.SpecialUrlList.PayBlockUrl)
            {
                if (split.Length == 2)
                {
                    rt = true;

                    // An empty pay command ends the flow a page of this window was left with (its
                    // pay type or subscribe dialog closed unpaid), so that this payment opens its page here only.
                    _mainWindowCtrlr.Send(new AppCommand(this, ClientCmdID.ClientCmd_ProcessPay, new AppCommandArgs()));
                    // Kept in the field so that PaySubRedirectPage can navigate its page when a
                    // ClientCmd_ProcessPay command with a URL comes back. The empty command is
                    // sent before this assignment, so if this tab handles it before Send returns,
                    // only the previous controller is cleared.
                    _payProcessCtrlr = new PayProcessCtrlr(_mainWindowCtrlr, this);
                    _payProcessCtrlr.ShowPayTypeDlg(string.Format("{0}?{1}",
                        MainTabControlMgr.SpecialUrlList.PayUrl, split[1]));
                }
            }
            else if (prefixUrl == MainTabControlMgr.SpecialUrlList.SubscribeBlockUrl)
            {
                if (split.Length == 2)
                {
                    rt = true;

                    // As for a pay address above.
                    _mainWindowCtrlr.Send(new AppCommand(this, ClientCmdID.ClientCmd_ProcessPay, new AppCommandArgs()));
                    _payProcessCtrlr = new PayProcessCtrlr(_mainWindowCtrlr, this);
                    _payProcessCtrlr.ShowSubscribeDlg(string.Format("{0}?{1}",
                        MainTabControlMgr.SpecialUrlList.SubscribeUrl, split[1]));
                }
            }
            else if (prefixUrl == MainTabControlMgr.SpecialUrlList.IvrBlockUrl)
            {
                // IVR and pay-card addresses use no controller. The real URL goes out as the "url"
                // argument of a command to the main window, and the page's own navigation is
                // cancelled by the caller.
                if (split.Length == 2)
                {
                    rt = true;

                    AppCommandArgs cmdArgs = new AppCommandArgs();
                    cmdArgs.AddData("url", string.Format("{0}?{1}",MainTabControlMgr.SpecialUrlList.IvrUrl, split[1]));
                    AppCommand cmd = new AppCommand(this, UourExplorer.OpenIvrpayUrl, cmdArgs);
                    _mainWindowCtrlr.Send(cmd);
                }
            }
            else if (prefixUrl == MainTabControlMgr.SpecialUrlList.PayCardBlockUrl)
            {
                if (split.Length == 2)
                {
                    rt = true;

                    AppCommandArgs cmdArgs = new AppCommandArgs();
                    cmdArgs.AddData("url", string.Format("{0}?{1}", MainTabControlMgr.SpecialUrlList.PayCardUrl, split[1]));
                    AppCommand cmd = new AppCommand(this, UourExplorer.OpenIvrcardpayUrl, cmdArgs);
                    _mainWindowCtrlr.Send(cmd);
                }
            }

            return rt;
        }

        /// <summary>
        /// 过滤RSS协议
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private bool BlockRssUrl(string url)
        {
            bool rt = false;
            string[] split = url.Split(new char[] { '?' });
            string prefixUrl = split[0].ToLower();
            if (prefixUrl.Substring(0, 4) == "feed")
            {
                rt = true;
                AppCommandCompleteDelegate completeHandle = delegate(Hashtable htRes)
                {
                    Title = htRes["title"].ToString();
                    BodyControl.DocumentInnerText = htRes["rsshtmldoc"].ToString();
                };
                string turl = "http" + url.Substring(4);
                
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("url", turl);
                AppCommand cmd = new AppCommand(ClientStaticDefine.UiControl, XmlDef.CMD_RssPreview, args);
                cmd.SetCompleteUIHandler(completeHandle, ClientStaticDefine.UiControl);
                _clientCtrlr.Send(cmd);
            }
            return rt;
        }

        /// <summary>
        /// 页面导航前事件处理用户自定义函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnWebBrowserBeforeNavigate(object sender, AxWebBrowserBeforeNavigate2EventArgs e)
        {
            // _url still holds the address recorded before this navigation, so the icon fetched
            // here belongs to the page being left unless it was already fetched.
            try
            {
                GetPageIcon();

                if (_webBrowser.Zoom != _zoom)
                {
                    _webBrowser.Zoom = _zoom;
                }

                string urlStringValue = e.Url.ToString();

                // Special addresses are checked first, and RSS is checked only when none matched.
                // _spPage marks that a special address was intercepted, so the post-load check in
                // OnAxNavigateComplete2 does not run it again.
                if (BlockSpecialUrl(urlStringValue, true))
                {
                    _spPage = true;
                    e.Cancel = true;
                }
                else if (BlockRssUrl(urlStringValue))
                {
                    e.Cancel = true;
                }

                // Listeners are told about every navigation, cancelled ones included, and can read
                // e.Cancel.
                if (BeforeNavigate != null)
                {
                    BeforeNavigate(this, e);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 页面可后退状态发生改变事件处理用户自定义函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnWebBrowserCanGoBackStatusChanged(object sender, CanGoBackStatusChangedEventArgs e)
        {
            try
            {
                if (CanGoBackStatusChanged != null)
                {
                    CanGoBackStatusChanged(this, e);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 页面可前进状态发生改变事件处理用户自定义函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnWebBrowserCanGoForwardStatusChanged(object sender, CanGoForwardStatusChangedEventArgs e)
        {
            try
            {
                if (CanGoForwardStatusChanged != null)
                {
                    CanGoForwardStatusChanged(this, e);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 页面状态文本发生改变事件处理用户自定义函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnWebBrowserStatusTextExtChanged(object sender, EventArgs e)
        {
            try
            {
                if (StatusTextExtChanged != null)
                {
                    StatusTextExtChanged(this, e);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 页面关闭事件处理用户自定义函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnWebBrowserWindowClosed(object sender, EventArgs e)
        {
            try
            {
                if (WindowClosed != null)
                {
                    WindowClosed(this, e);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 创建一个新窗口事件处理用户自定义函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNewWindow3(object sender, AxWebBrowserNewWindow3EventArgs e)
        {
            try
            {
                if (AxNewWindow3 != null)
                {
                    // Unlike the other re-raised events, this one keeps the browser as sender
                    // instead of the tab.
                    AxNewWindow3(sender, e);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 页面导航事件处理用户自定义函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAxNavigateComplete2(object sender, AxWebBrowserNavigateComplete2EventArgs e)
        {
            try
            {
                // Completions of "about:blank" in any case are ignored completely: no URL,
                // history, icon or special-address work.
                if (e.Url.ToString().ToLower() == "about:blank".ToLower())
                {
                    return;
                }

                // 取得当前Url
                if (!string.IsNullOrEmpty(WebBrowser.Url))
                {
                    _url = WebBrowser.Url;
                }

                if (_webBrowser.Zoom != _zoom)
                {
                    _webBrowser.Zoom = _zoom;
                }

                // 记录最近访问
                if (!string.IsNullOrEmpty(_userUrl) && !_isErrorPage
                    && _url.Equals(e.Url.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    if (string.Compare(_userUrl, "about:blank", true) == 0 || string.Compare(WebBrowser.Title, "about:blank", true) != 0)
                    {
                        _cfgMgr.ApplySettingMgr.AddBrowserHistroy(_userUrl, WebBrowser.Title);
                        // Saved at once, so the entry survives even if the application ends before
                        // the settings are saved again.
                        _cfgMgr.ApplySettingMgr.SaveWithoutUpdate();
                    }
                }

                // 看看页面中是否有logo的jpg
                string logoJpgUrl = WebBrowser.SiteIconUri;
                if (!string.IsNullOrEmpty(logoJpgUrl) && _lastMetaGetIconSite != logoJpgUrl)
                {
                    if (logoJpgUrl.IndexOf("://") < 0)
                    {
                        // 不是全路径名
                        try
                        {
                            if (!logoJpgUrl.StartsWith("/"))
                            {
                                logoJpgUrl = "/" + logoJpgUrl;
                            }
                            System.Uri uri = new System.Uri(_webBrowser.Url);
                            logoJpgUrl = "http://" + uri.Host + logoJpgUrl;
                        }
                        catch (System.Exception ex)
                        {
                            BrinovikTrace.Info(ex.ToString());
                        }

                    }
                    Image = ResUtil.GetWebSiteLogoImage(_url, logoJpgUrl, GetSitLogoCallBack);
                    _lastMetaGetIconSite = logoJpgUrl;
                }
                // This runs after the declared icon and only acts when _url changed since its last
                // fetch. In that case the site logo replaces the image just set.
                GetPageIcon();
                // Post-load check for special addresses reached without being caught before
                // navigation, for example by redirect. With before false it also writes the
                // linking page.
                if (!_spPage)
                {
                    BlockSpecialUrl(_url, false);
                }
                // Memory is optimised after every completed navigation that is not "about:blank"
                // and does not throw earlier.
                MemoryManager.MemoryOptimize();

                if (AxNavigateComplete2 != null)
                {
                    AxNavigateComplete2(this, e);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 当前页面被激活事件处理用户自定义函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnWebBrowserGotFocus(object sender, EventArgs e)
        {
            if (Actived != null)
            {
                Actived(this, e);
            }
        }

        /// <summary>
        /// 页面加载进度改变事件处理用户自定义函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAxProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (this.ProgressChanged != null)
            {
                this.ProgressChanged(this, e);
            }
        }

        /// <summary>
        /// 页面脚本出错事件处理用户自定义函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnScriptError(object sender, ScriptErrorEventArgs e)
        {
            try
            {
                // Script errors are always marked cancelled before listeners run, so listeners see
                // Cancel already true.
                e.Cancel = true;
                if (AxScriptError != null)
                {
                    AxScriptError(this, e);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 页面导航出错事件处理用户自定义函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAxNavigateError(object sender, NavigateErrorEventArgs e)
        {
            try
            {
                // The tab is flagged when the failing URL contains the current _url anywhere. An
                // empty _url matches every failure, because LastIndexOf of an empty string is
                // non-negative. In the shown code only the IsErrorPage setter clears the flag, and
                // while it is set no history is written.
                if (e.Url.LastIndexOf(_url) >= 0)
                {
                    _isErrorPage = true;
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnAxZoomChanged(object sender, EventArgs e)
        {
            if (ZoomChanged != null)
            {
                ZoomChanged(this, e);
            }
        }

        private void OnAxZoomChanging(object sender, BrowserZoomChangingEventArgs e)
        {
            if (ZoomChanging != null)
            {
                ZoomChanging(this, e);
            }
        }


        /// <summary>
        /// 用于响应键盘事件。
        /// </summary>
        public event EventHandler<KeyEventArgs> TranslateAccelerator;
        /// <summary>
        /// 获取下载URI。
        /// </summary>
        public event EventHandler<AxWebBrowserDownloadNotifyEventArgs> DownloadNotify;


        /// <summary>
        /// 缩放比例已改变事件。
        /// </summary>
        public event EventHandler ZoomChanged;
        /// <summary>
        /// 缩放比例正在改变事件。
        /// </summary>
        public event EventHandler ZoomChanging;

        private void OnAxTranslateAccelerator(object sender, KeyEventArgs e)
        {
            if (TranslateAccelerator != null)
            {
                TranslateAccelerator(this, e);
            }
        }


        private void OnAxDownloadNotify(object sender, AxWebBrowserDownloadNotifyEventArgs e)
        {
            try
            {
                // Empty and "about:blank" download addresses are left to the browser.
                if (string.IsNullOrEmpty(e.DowloadUri) || e.DowloadUri == "about:blank")
                {
                    return;
                }

                AppCommandArgs args = new AppCommandArgs();
                args.AddData("url", e.DowloadUri);
                args.AddData("cookie", e.Cookie);
                // The answer is read from the command's "value" right after Send returns. A
                // missing value or false lets the browser download the file itself. True cancels
                // the browser's download, because the main window takes it over.
                AppCommand appCmd = new AppCommand(this, VelleRaCommand.UICommandIds.CMD_DOWNLOAD_GET_DOWNLOAD_INFORMATION, args);
                _mainWindowCtrlr.Send(appCmd);
                Object cmdRslt = appCmd.GetData("value");
                if (cmdRslt == null)
                {
                    return;
                }

                if (!Convert.ToBoolean(cmdRslt))
                {
                    return;
                }
                e.Cancel = true;
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 页面加载完毕后事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAxPageLoadCompleted(object sender, EventArgs e)
        {
            try
            {
                if (PageLoadComplete != null)
                {
                    PageLoadComplete(this, e);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Makes this tab a synchronous handler of ClientCmd_ProcessPay on the main-window
        /// controller, so Excute receives pay results and the empty pay commands sent in
        /// BlockSpecialUrl.
        /// </summary>
        private void RegisterCmd()
        {
            uint[] cmds = new uint[] { ClientCmdID.ClientCmd_ProcessPay };
            _mainWindowCtrlr.RegisterCmdSyncHandler(cmds, this);
        }
        /// <summary>
        /// Sign-on results reach Handle on the UiControl thread.
        /// </summary>
        private void RegisterEvent()
        {
            uint[] eventIds = new uint[] { ClientEvtID.ClientEvt_SsoLogon };
            _clientCtrlr.RegisterEventUIHandler(eventIds, this, ClientStaticDefine.UiControl);
        }
        /// <summary>
        /// A null image is ignored, so a failed asynchronous fetch leaves the current icon in
        /// place. Any other image replaces it and raises ImageChanged.
        /// </summary>
        private void GetSitLogoCallBack(string host, System.Drawing.Image image)
        {
            try
            {
                if (image == null)
                {
                    return;
                }
                Image = image;
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Parameterless delegate used only to queue Navigate calls onto UiControl with
        /// BeginInvoke.
        /// </summary>
        private delegate void DelForSsoRedirectPage();
        private void SsoRedirectPage(Hashtable htRes)
        {
            try
            {
                string code = htRes["code"].ToString();
                if (code != "200")
                {
                    return;
                }

                string url = htRes["url"].ToString();
                if (string.IsNullOrEmpty(url))
                {
                    return;
                }
                
                string verf = htRes["sharecredential"].ToString();
                string ch = -1 == url.IndexOf('?') ? "?" : "&";
                string redirectUrl = string.Format("{0}{1}_cpc={2}", url, ch, System.Web.HttpUtility.UrlEncode(verf));
                if (_ssoLogonCtrlr == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(redirectUrl))
                {
                    return;
                }
                // The page is taken from the controller before the finally clears the field. The
                // queued delegate runs later and so needs its own reference.
                IMainTabPage page = _ssoLogonCtrlr.Page;
                DelForSsoRedirectPage del = delegate
                {
                    if (page != null)
                    {
                        page.BodyControl.Navigate(redirectUrl);
                    }
                };
                ClientStaticDefine.UiControl.BeginInvoke(del);
                
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            finally
            {
                // Runs on every path, early returns and exceptions included, so each redirect
                // result ends the sign-on flow of this tab.
                _ssoLogonCtrlr = null;
            }
        }


        /// <summary>
        /// Same pattern for pay and subscribe results: the controller's page is navigated to the
        /// given URL on UiControl. A null or empty URL navigates nothing, but the finally still
        /// clears _payProcessCtrlr.
        /// </summary>
        private void PaySubRedirectPage(string url)
        {
            

            try
            {
                if (_payProcessCtrlr == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(url))
                {
                    return;
                }

                IMainTabPage page = _payProcessCtrlr.Page;
                
                DelForSsoRedirectPage del = delegate
                {
                    if (page != null)
                    {
                        page.BodyControl.Navigate(url);
                    }
                };
                ClientStaticDefine.UiControl.BeginInvoke(del);
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            finally
            {
                _payProcessCtrlr = null;
            }
        }

        #region ICommandHandler 成员

        /// <summary>
        /// Only ClientCmd_ProcessPay is acted on. Complete runs after handling, but an exception
        /// thrown before it skips the call and is only logged.
        /// </summary>
        public void Excute(AppCommand appCmd)
        {
            try
            {
                uint cmdId = appCmd.CommandID;
                if (cmdId == ClientCmdID.ClientCmd_ProcessPay)
                {
                    string url = (string)appCmd.Arguments.GetData("url");
                    PaySubRedirectPage(url);
                }
                appCmd.Complete();
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region IEventHandler 成员

        /// <summary>
        /// A sign-on event is ignored unless this tab has a flow in progress. A failed logon drops
        /// the controller and closes the browser. A successful one requests the redirect address,
        /// which arrives in SsoRedirectPage. A missing or non-boolean "value" throws on the cast,
        /// and the exception is logged.
        /// </summary>
        public void Handle(AppEvent appEvent)
        {
            try
            {
                uint eventId = appEvent.EventID;
                if (eventId == ClientEvtID.ClientEvt_SsoLogon)
                {
                    if (_ssoLogonCtrlr == null)
                    {
                        return;
                    }
                    bool isLogonOk = (bool)appEvent.EventArgs.GetData("value");
                    if (!isLogonOk)
                    {
                        _ssoLogonCtrlr = null;
                        BodyControl.Close();
                        return;
                    }
                    AppCommandCompleteDelegate redirectCompleteUiHandler = new AppCommandCompleteDelegate(SsoRedirectPage);
                    _ssoLogonCtrlr.GetRedirectUrl(redirectCompleteUiHandler);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region IDisposable 成员

        public void Dispose()
        {
            // The pay command handler and the sign-on event handler are removed; the browser's
            // events go with the browser, which the tab control destroys with its tab.
            _mainWindowCtrlr.UnregisterCmdHandler(this);
            _clientCtrlr.UnregisterEventHandler(this);
        }

        #endregion

        private SsoLogonCtrlr _ssoLogonCtrlr;
        private PayProcessCtrlr _payProcessCtrlr;
        /// <summary>
        /// Set when BeforeNavigate intercepted a special address. While it is true,
        /// OnAxNavigateComplete2 skips its post-load special-address check.
        /// </summary>
        private bool _spPage = false;
        public BlockInfoCtrlr BlockInfoCtrlr
        {
            set { _blockInfoCtrlr = value; }
            get { return _blockInfoCtrlr; }
        }
        private BlockInfoCtrlr _blockInfoCtrlr = null;

        /// <summary>
        /// Removes the blocker from the controller's browser and drops the controller, so a second
        /// call does nothing. It is used by Refresh with closeBlockBar and on every browser
        /// refresh.
        /// </summary>
        public void RemoveInfoBar()
        {
            if (BlockInfoCtrlr != null)
            {
                BlockInfoCtrlr.CurrentWebBrowser.RemoveBlocker();
                BlockInfoCtrlr = null;
            }
        }
    }
}
