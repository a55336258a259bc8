/*
 * Builds and runs the main toolbar: channel buttons, fixed option/dial/logon/logout buttons, and
 * the custom tools supplied by CustomToolsProvider. Initialize must run first; it stores the
 * controllers, creates the fixed buttons, registers for ChannelListChanged, and queues a
 * thread-pool fetch of the channel and tool lists. CreateMainToolBar uses those lists, fetching
 * any that are still null synchronously. Queries go through _clientController, while navigation
 * commands go through _mainWindowController. Every UI handler catches and traces its exceptions,
 * and Dispose unregisters the event handler.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using VelleRa;
using VelleRa.Base;
using SolsaVio;
using VelleRa.CustomSetting;
using VelleRa.ExtensionSetting;
using VelleRa.Common;
using Microsoft.Win32;

namespace SyneVex
{
    /// <summary>
    /// 工具栏控制器
    /// </summary>
    public class MainToolBarCtrlr : IDisposable
    {
        #region 变量定义

        private IPrimaryController _clientController;
        private PrimaryController _mainWindowController;
        private ClientConfigrationMgr _configMgr;
        private IUIFactory _iUIFactory;
        private IMainWindow _mainwindow;

        /// <summary>
        /// Filled by GetChannels, which runs on the thread pool from Initialize or synchronously
        /// from CreateMainToolBar and UpdateChannels.
        /// </summary>
        private List<BaseChannelInfo> _channelInfoList;
        private List<BaseToolInfo> _toolInfoList;
        /// <summary>
        /// Cache for GetUserID; an empty string means the account name has not been fetched yet.
        /// </summary>
        private string _userID = string.Empty;

        private IToolStrip _mainToolBar;
        private IToolStripSeparator _separator;
        //常规工具按钮：
        private IToolStripButton _buttonClientOption;//设置
        private IToolStripButton _buttonClientLogon;//登陆
        private IToolStripButton _buttonClientLogout;//退出
        private IToolStripButton _buttonClientDial;//拨号
        //自定义工具按钮提供器：
        private CustomToolsProvider _provider;

        private MainToolBarEventHandler _handler;

        #endregion

        #region 初始化

        /// <summary>
        /// The fields must be set before InitializeComponent, because it ends with
        /// OnUserStatusChanged, which sends commands through _clientController.
        /// </summary>
        public void Initialize(IPrimaryController clientController, PrimaryController mainWindowController, IUIFactory iUIFactory, ClientConfigrationMgr cmm)
        {
            this._clientController = clientController;
            this._mainWindowController = mainWindowController;
            this._iUIFactory = iUIFactory;
            this._configMgr = cmm;

            _provider = new CustomToolsProvider(_clientController, _mainWindowController, _iUIFactory, _configMgr);

            // Creates the fixed buttons and the strip that CreateMainToolBar later fills.
            this.InitializeComponent();
            // Registers for ChannelListChanged before the background fetch of channels and tools
            // is queued.
            this.RegisterEvn();
            //异步获取频道和工具
            ThreadPool.QueueUserWorkItem(DoSomeThing);
        }

        /// <summary>
        /// 从客户端数据里更新得到工具列表数据
        /// </summary>
        private void GetTools()
        {
            AppCommand c = new AppCommand(this, KnownAppCommand.GetToolList, AppCommandArgs.Empty);
            // Send fills the command with its reply, so GetData can be read right after it
            // returns.
            _clientController.Send(c);

            // The reply is cast directly to List<BaseToolInfo>; the list is passed on to
            // CustomToolsProvider as the pushed tools.
            _toolInfoList = (List<BaseToolInfo>)c.GetData("toollist");
        }

        /// <summary>
        /// 从客户端数据里更新得到频道列表数据
        /// </summary>
        private void GetChannels()
        {
            AppCommand c = new AppCommand(this, KnownAppCommand.GetChannelList, AppCommandArgs.Empty);
            _clientController.Send(c);

            _channelInfoList = (List<BaseChannelInfo>)c.GetData("channellist");
        }

        /// <summary>
        /// Supplies the window that OnChannelClick stretches; it must be called before any channel
        /// button is clicked.
        /// </summary>
        public void Initialize(IMainWindow mainwindow)
        {
            this._mainwindow = mainwindow;
        }

        /// <summary>
        /// 异步获取频道，工具
        /// </summary>
        /// <param name="o"></param>
        private void DoSomeThing(object o)
        {
            // Channels are fetched before tools; this runs on a thread-pool thread.
            GetChannels();
            GetTools();
        }

        /// <summary>
        /// 创建一个工具条
        /// </summary>
        public IToolStrip CreateMainToolBar()
        {
            // Fetches synchronously if the background work has not yet filled a list.
            if (_toolInfoList == null)
                GetTools();
            if (_channelInfoList == null)
                GetChannels();

            //获取用户是否设置自定义的MainToolBar工具列表
            List<ToolbarToolItem> customToolList = _configMgr.CustomSettingMgr.ToolBarShowTools;
            //获取扩展工具列表
            OutSideToolCollection outSideTools = _configMgr.ExtensionSettingMgr.ClientToolsList;

            // One button per channel, added in list order; a null or empty channel list adds none,
            // and the separator below is still added.
            if (_channelInfoList != null && _channelInfoList.Count != 0)
            {
                foreach (BaseChannelInfo channelInfo in _channelInfoList)
                {
                    IToolStripButton button = _iUIFactory.CreateToolStripButton(channelInfo.Id);
                    button.Text = channelInfo.Text;
                    button.ToolTipText = channelInfo.Tip;
                    button.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    button.Image = channelInfo.OrRoamImage.GetImage();
                    // The Tag keeps the channel's target URL, which OnChannelClick uses as its
                    // default address.
                    button.Tag = channelInfo.TargetUrl;
                    // Image order is MdRoamImage, OrRoamImage, MoRoamImage, MdRoamImage, with
                    // OrRoamImage also used as the resting image.
                    button.ImgTag = new System.Drawing.Image[]{
                        channelInfo.MdRoamImage.GetImage(),
                        channelInfo.OrRoamImage.GetImage(),
                        channelInfo.MoRoamImage.GetImage(),
                        channelInfo.MdRoamImage.GetImage()
                    };
                    button.IsNeedByTheme = false;
                    button.Click += new EventHandler(OnChannelClick);
                    _mainToolBar.Items.Add(button.Item);
                }
            }

            //添加分割线
            IToolStripSeparator channelSeparator = _iUIFactory.CreateToolStripSeparator("");
            _mainToolBar.Items.Add(channelSeparator.Item);

            // Fixed buttons always follow the channel buttons in this order, then a second
            // separator comes before the custom tools.
            _mainToolBar.Items.AddRange(new ToolStripItem[]{
                _buttonClientOption.Item,
                 _buttonClientDial.Item,
                 _buttonClientLogon.Item,
                 _buttonClientLogout.Item,
                _separator.Item
            });

            //添加用户定义工具
            _provider.GetCustomTools(customToolList, outSideTools, _toolInfoList);
            // CustomTools is the provider's own list, refilled by GetCustomTools just above.
            List<IToolStripButton> tools = _provider.CustomTools;
            foreach (IToolStripButton tool in tools)
                _mainToolBar.Items.Add(tool.Item);

            return _mainToolBar;
        }

        /// <summary>
        /// Refreshes the channel list, then builds the strip again.
        /// </summary>
        public IToolStrip UpdateChannels()
        {
            GetChannels();
            return CreateMainToolBar();
        }

        /// <summary>
        /// Refreshes the tool list before rebuilding, so newly pushed tools are passed to the
        /// provider.
        /// </summary>
        public IToolStrip UpdateTools()
        {
            GetTools();
            return CreateMainToolBar();
        }

        /// <summary>
        /// 自动登陆通知
        /// </summary>
        public void OnUserStatusChanged()
        {
            try
            {
                //检查用户是否已登录,修改登录按钮状态
                AppCommand c = new AppCommand(this, KnownAppCommand.CheckIsLogon, AppCommandArgs.Empty);
                //先阻塞地检查登录状态
                _clientController.Send(c);
                // When the "value" reply is false, only the logout button shows, with the tooltip
                // "登录"; otherwise the logon button shows and a second command fetches the account
                // name for its tooltip.
                if (!(bool)c.GetData("value"))
                {
                    _buttonClientLogon.Visible = false;
                    _buttonClientLogout.Visible = true;
                    _buttonClientLogout.ToolTipText = "登录";
                }
                else
                {
                    _buttonClientLogon.Visible = true;
                    _buttonClientLogout.Visible = false;
                    //获取账号
                    c = new AppCommand(this, KnownAppCommand.GetLoginID, AppCommandArgs.Empty);
                    _clientController.Send(c);
                    _buttonClientLogon.ToolTipText = (string)c.GetData("name");
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        /// <summary>
        /// 拖拽进入
        /// </summary>
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Only file drops get the Link effect; with None the strip does not accept the
                // drop, so OnDragDrop runs only for files.
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Link;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 拖拽程序进来创建程序链接
        /// </summary>
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Only the first dropped file is saved. For "C:\\a\\b.exe" (or "/a/b.exe"): filename
                // is "b.exe" and tipname is "b". A name with no dot is used whole.
                string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();
                int lIndex = path.LastIndexOfAny(new char[] { '\\', '/' });
                string filename = path.Remove(0, lIndex + 1);
                int postIndex = filename.LastIndexOf('.');
                string tipname = postIndex >= 0 ? filename.Remove(postIndex) : filename;

                // The tip name and the dropped path (twice) go to the custom settings, and Save
                // persists them; the strip itself is not rebuilt here.
                _configMgr.CustomSettingMgr.AddMainToolBarTool(tipname, path, path);

                _configMgr.Save();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 快速拨号
        /// </summary>
        private void OnDialClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand c = new AppCommand(this, KnownAppCommand.GetDialConnectionState, AppCommandArgs.Empty);
                _clientController.Send(c);
                DialConnectionState state = (DialConnectionState)c.GetData("dialconnectionstate");

                // Works as a toggle: a Connected state sends a hang-up, and any other state sends
                // a dial.
                if (state == DialConnectionState.Connected)
                {
                    c = new AppCommand(this, KnownAppCommand.TimerQuickHangUp, AppCommandArgs.Empty);
                    _clientController.Send(c);
                }
                else
                {
                    c = new AppCommand(this, KnownAppCommand.TimerQuickDial, AppCommandArgs.Empty);
                    _clientController.Send(c);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 客户端设置配置
        /// </summary>
        private void OnClientOptionClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand c = new AppCommand(this, KnownAppCommand.ShowSettingWindow, AppCommandArgs.Empty);
                _clientController.Send(c);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 登录按钮
        /// </summary>
        private void OnLogonClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand c = new AppCommand(this, KnownAppCommand.ShowUserWindow, AppCommandArgs.Empty);
                _clientController.Send(c);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 通道按钮
        /// </summary>
        private void OnChannelClick(object sender, EventArgs e)
        {
            try
            {
                // The main window is stretched before navigating, so _mainwindow must already be
                // set.
                _mainwindow.StretchWindow();
                IToolStripButton button = sender as IToolStripButton;
                string url = string.Empty;
                if (button.Tag != null)
                    url = button.Tag.ToString();

                AppCommandArgs args = new AppCommandArgs();
                args.AddData("url", url);
                // The client controller may replace the tag URL; a null or empty "url" reply keeps
                // the tag's URL unchanged.
                AppCommand c = new AppCommand(this, KnownAppCommand.GetChannelNavigateUrl, args);
                _clientController.Send(c);
                object result = c.GetData("url");
                if (result != null && !string.IsNullOrEmpty(result.ToString()))
                { url = result.ToString(); }

                //导航
                AppCommandArgs args2 = new AppCommandArgs();
                args2.AddData("url", url);
                AppCommand c2 = new AppCommand(this, KnownAppCommand.SendNavigate, args2);
                // Navigation goes to the main window controller, not to the client controller used
                // for the lookup.
                _mainWindowController.Send(c2);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region 界面设计

        /// <summary>
        /// Each button is created by a factory key, then gets its handler and tooltip; both logon
        /// and logout use OnLogonClick, which opens the user window.
        /// </summary>
        private void InitializeComponent()
        {
            this._mainToolBar = _iUIFactory.CreateToolStrip("main-toolbar");
            // 
            // _separator
            // 
            this._separator = _iUIFactory.CreateToolStripSeparator("");

            // 
            // _buttonClientOption
            // 
            this._buttonClientOption = _iUIFactory.CreateToolStripButton("toolbar-option");

            // 
            // _buttonClientOnLogon
            // 
            this._buttonClientLogon = _iUIFactory.CreateToolStripButton("toolbar-login");

            //退出
            this._buttonClientLogout = _iUIFactory.CreateToolStripButton("toolbar-logout");
            // 
            // _buttonClientDial
            // 
            this._buttonClientDial = _iUIFactory.CreateToolStripButton("toolbar-dial");

            //注册拖拽
            this._mainToolBar.AllowDrop = true;
            this._mainToolBar.DragDrop += new DragEventHandler(this.OnDragDrop);
            this._mainToolBar.DragEnter +=new DragEventHandler(this.OnDragEnter);

            // 
            // _buttonClientDial
            // 
            this._buttonClientDial.Click += new EventHandler(this.OnDialClick);
            this._buttonClientDial.ToolTipText = "拨号";

            // 
            // _buttonClientOption
            // 
            this._buttonClientOption.Click += new EventHandler(this.OnClientOptionClick);
            this._buttonClientOption.ToolTipText = "设置";
            // 
            // _buttonClientOnLogon
            // 
            this._buttonClientLogon.Click += new EventHandler(this.OnLogonClick);
            //退出
            this._buttonClientLogout.Click += new EventHandler(this.OnLogonClick);
            this.OnUserStatusChanged();
        }


        /// <summary>
        /// 生成重定向URL
        /// </summary>
        /// <param name="channelID"></param>
        /// <returns></returns>
        private string GenerateIndirectUrl(string channelID)
        {
            // Appends the channel id as the _rid query value, e.g. a service URL S and channel
            // "12" give "S?_rid=12"; an empty service URL gives an empty result.
            string urlRedirectVisitStatService = GetClientServiceUrl().UrlRedirectVisitStatService;
            if (urlRedirectVisitStatService.Length <= 0)
                return string.Empty;
            else
                return urlRedirectVisitStatService + "?_rid=" + channelID;
        }

        private ClientServiceUrl GetClientServiceUrl()
        {
            AppCommand appCommand = new AppCommand(this, KnownAppCommand.GetClientServiceUrl, AppCommandArgs.Empty);
            _clientController.Send(appCommand);
            return (ClientServiceUrl)appCommand.GetData("ClientServiceUrl");
        }

        private string GetUserID()
        {
            // Only the first call with an empty cache sends GetLoginID; later calls return the
            // stored name.
            if (_userID == string.Empty)
            {
                AppCommand appCommand = new AppCommand(this, KnownAppCommand.GetLoginID, AppCommandArgs.Empty);
                _clientController.Send(appCommand);
                this._userID = (string)appCommand.GetData("name");
            }
            return this._userID;
        }

        #endregion

        #region 事件注册（引用）

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvn()
        {
            _handler = new MainToolBarEventHandler(this);
            // The handler is registered for asynchronous delivery, so its Handle may run off the
            // UI thread.
            _clientController.RegisterEventAsyncHandler(new uint[]{
                KnownAppEvent.ChannelListChanged
            }, _handler);
        }

        #endregion

        #region IDisposable 成员

        public void Dispose()
        {
            // Unregisters the same handler instance that RegisterEvn created.
            _clientController.UnregisterEventHandler(_handler);
        }

        #endregion
    }
}
