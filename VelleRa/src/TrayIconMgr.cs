/*
 * Keeps the tray icon, its tooltip, its balloons and its right-click menu in line with the dial
 * and network state that the PrimaryController reports. Each state lookup sends an AppCommand
 * through the controller and reads the reply from that same command with GetData right after Send,
 * so it relies on Send filling the data before it returns. Network and setting events, registered
 * in Initialize for the UI control, refresh the icon and rebuild the over-time timer. Menu clicks
 * become further commands or calls on VelleRaCtrlr.Instance. _dialConnectionState is a cache that
 * several methods overwrite, and the menu is built only on the first right press.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Forms;

using VelleRa.Common;
using VelleRa.Base;
using SolsaVio;

namespace VelleRa
{
    /// <summary>
    /// 托盘图标管理器
    /// </summary>
    internal class TrayIconMgr : IEventHandler, ICommandHandler
    {
        /// <summary>
        /// Every command goes through this controller, and the handlers are registered with it in
        /// Initialize.
        /// </summary>
        private PrimaryController           _clientController;
        private IUIFactory                  _iUiFactory;

        /// <summary>
        /// The menu and all its items stay null until the first right mouse press builds them in
        /// CreateContextMenu.
        /// </summary>
        private IContextMenuStrip           _contextMenu;
        private IToolStripMenuItem          _openMainWindow;
        private IToolStripMenuItem          _createMainWindow;
        private IToolStripMenuItem          _connect;           //拨号菜单
        private IToolStripMenuItem          _disconnect;        //断开连接菜单
        private IToolStripMenuItem          _settingDlg;        //系统设置菜单
        private IToolStripMenuItem          _connectStatus;     //连接状态菜单
        private IToolStripMenuItem          _exit;              //退出程序菜单

        private NotifyIcon                  _notifyIcon;        //托盘图标
        /// <summary>
        /// Holds the ad message window while it is showing, so further list updates reuse it;
        /// OnMessageWndShowComplete sets it back to null.
        /// </summary>
        private MessageWndCtrlr             _msgWndCtrlr;       //消息窗口控制器
        /// <summary>
        /// The first tooltip line, read once in Initialize from the configured region.
        /// </summary>
        private String _region          = String.Empty;

        /// <summary>
        /// The over-time alert timer, or null while no alert is scheduled; _lastSecond keeps the
        /// configured seconds recorded by the last SetOverTimeAlert call.
        /// </summary>
        private System.Timers.Timer         _overTimeInvoke;
        /// <summary>
        /// Last dial state read by UpdateTrayIconInfo, OnContextMenuPopup or SetOverTimeAlert; each
        /// of them overwrites it, so it reflects whichever ran last.
        /// </summary>
        private DialConnectionState         _dialConnectionState;
        private Boolean                     _isNetConnected;
        private Int32                       _lastSecond;

        /// <summary>
        /// 托盘图标管理器
        /// </summary>
        public TrayIconMgr(PrimaryController clientCtrlr,IUIFactory iUiFactory)
        {
            // Both fields must be set before Initialize, because it registers with the controller
            // and sends commands through it.
            _clientController   = clientCtrlr;
            _iUiFactory         = iUiFactory;

            Initialize();
        }

        #region 事件处理区
        private void OnExitClick(object sender, EventArgs e)
        {
            try
            {
                // Mono keeps the menu's hold on the mouse until the click returns: the exit comes
                // after it, so the browser's exit prompt it waits on can be answered.
                ClientStaticDefine.UiControl.BeginInvoke(new MethodInvoker(delegate { VelleRaCtrlr.Instance.ExitApp(true); }));
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnConnectStatusClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand appCmd;

                // Fire-and-forget: nothing is read back from this command.
                appCmd = new AppCommand(this, (UInt32)BrinovikCommand.OpenCtrlNotifyInNetWnd, AppCommandArgs.Empty);

                _clientController.Send(appCmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnSettingDlgClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand appCmd;

                appCmd = new AppCommand(this, (UInt32)FlashNavigatorCmd.ClientConfigSettingDlg, AppCommandArgs.Empty);

                _clientController.Send(appCmd);
            }
            catch (Exception ex)
            {

                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnDisConnectClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand appCmd;

                appCmd = new AppCommand(this, (UInt32)BrinovikCommand.Disconnect, AppCommandArgs.Empty);

                _clientController.Send(appCmd);
            }
            catch (Exception ex)
            {

                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Asks for the dial state first, so a click while already dialing or dialed opens the
        /// notify window instead of starting a second dial. A missing state makes the cast throw,
        /// and the catch logs it, so nothing is sent.
        /// </summary>
        private void OnConnectClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand connectionState;
                AppCommand appCmd;

                connectionState = new AppCommand(this, (UInt32)BrinovikCommand.GetConnectionState, AppCommandArgs.Empty);

                _clientController.Send(connectionState);

                DialConnectionState state = (DialConnectionState)connectionState.GetData("dialconnectionstate");

                if (state == DialConnectionState.Dialed || state == DialConnectionState.Dialing )
                {
                    appCmd = new AppCommand(this, (UInt32)BrinovikCommand.OpenCtrlNotifyInNetWnd, AppCommandArgs.Empty);

                    _clientController.Send(appCmd);

                }
                else
                {
                    appCmd = new AppCommand(this, (UInt32)BrinovikCommand.Connect, AppCommandArgs.Empty);

                    _clientController.Send(appCmd);
                }
                
            }
            catch (Exception ex)
            {

                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Also reached from OnDoubleClick.
        /// </summary>
        private void OnOpenMainWindowClick(object sender, EventArgs e)
        {
            try
            {
                VelleRaCtrlr.Instance.OpenMainWindow(String.Empty);

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnCreateMainWindowClick(object sender, EventArgs e)
        {
            try
            {
                VelleRaCtrlr.Instance.CreateMainWindow(String.Empty);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Reuses the menu handler, which ignores its sender and event arguments, so passing nulls
        /// is harmless.
        /// </summary>
        private void OnDoubleClick(object sender, EventArgs e)
        {
            try
            {
                OnOpenMainWindowClick(null, null);
            }
            catch (Exception ex)
            {

                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Runs on every menu Opening, so the items match the state at the moment the menu opens.
        /// Connect and disconnect are always opposite: Dialing or Dialed enables only disconnect,
        /// and any other state enables only connect.
        /// </summary>
        private void OnContextMenuPopup(object sender, EventArgs e)
        {
            try
            {
                //拨号状态
                AppCommand appCmd;

                appCmd = new AppCommand(this, (UInt32)BrinovikCommand.GetConnectionState, AppCommandArgs.Empty);

                _clientController.Send(appCmd);

                _dialConnectionState = (DialConnectionState)appCmd.GetData("dialconnectionstate");

                if (_dialConnectionState == DialConnectionState.Dialed||
                    _dialConnectionState==DialConnectionState.Dialing)
                {
                    _connect.Enabled     = false;
                    _disconnect.Enabled  = true;
                }
                else
                {
                    _connect.Enabled     = true;
                    _disconnect.Enabled  = false;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// While a window controller exists, the new list is not used; the existing window is shown
        /// again. Only after ShowComplete clears the field does the next update build a controller
        /// with the latest list.
        /// </summary>
        private void OnMessageWndShow(List<IconTrayADInfo> list)
        {
            try
            {
                if (_msgWndCtrlr == null)
                {
                    _msgWndCtrlr = new MessageWndCtrlr(_clientController, _iUiFactory,list);
                }

                _msgWndCtrlr.Show();
                _msgWndCtrlr.ShowComplete += OnMessageWndShowComplete;
            }
            catch (Exception ex)
            {

                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Clearing the field is what lets the next ad list update create a fresh window.
        /// </summary>
        private void OnMessageWndShowComplete(object sender, EventArgs e)
        {
            try
            {
                if (_msgWndCtrlr != null)
                {
                    _msgWndCtrlr = null;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// A missing msg or path argument becomes an empty string. The controller made here is not
        /// stored in _msgWndCtrlr, so it does not affect how the ad window is reused.
        /// </summary>
        private void ShowMessage(AppCommand appCmd)
        {
            try
            {
                String message = String.Empty,path=String.Empty;
                object msg=appCmd.Arguments.GetData("msg");
                object mpath = appCmd.Arguments.GetData("path");

                if (msg != null)
                {
                    message = msg.ToString();
                    
                }
                if (mpath != null)
                {
                    path =mpath.ToString();
                }

                MessageWndCtrlr msgWndCtrlr = new MessageWndCtrlr(_clientController, _iUiFactory, message,path);

                msgWndCtrlr.Show();
            }
            catch (Exception ex)
            {

                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// When the alert is off, the timer is discarded. When it is on, a running timer is kept
        /// unless the configured seconds changed, so an unchanged setting does not restart the
        /// countdown. Example: timer built for 3600 s, setting now 1800 → 1800 ≠ 3600, so it is
        /// disposed, and SetOverTimeAlert builds one with Interval 1,800,000 ms; SetOverTimeAlert
        /// returns early if the old timer still exists.
        /// </summary>
        private void OnOverTimeAlertChanged()
        {
            try
            {
                if (!ClientConfigrationMgr.Instance.GenernalSettingMgr.IsOverTimeAlert)
                {
                    if (_overTimeInvoke != null)
                    {
                        _overTimeInvoke.Stop();
                        _overTimeInvoke.Dispose();
                        _overTimeInvoke = null;
                    }
                }
                else
                {
                    if (_overTimeInvoke != null &&
                        (Int32)ClientConfigrationMgr.Instance.GenernalSettingMgr.OverTime.TotalSeconds != _lastSecond)
                    {
                        _overTimeInvoke.Stop();
                        _overTimeInvoke.Dispose();
                        _overTimeInvoke = null;
                    }

                    SetOverTimeAlert();
                }
            }
            catch (Exception ex)
            {

                BrinovikTrace.Error(ex.ToString());
            }
          
        }

        /// <summary>
        /// The timer raises this on the UI thread (its SynchronizingObject), where the balloon is shown.
        /// </summary>
        private void OnOverTimeElapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // An empty alert text returns before any timer handling, so the timer keeps
                // running and fires again after the next interval (AutoReset is true by default).
                String text = ClientConfigrationMgr.Instance.GenernalSettingMgr.OverTimeAlertText;

                if (text == String.Empty)
                    return;

                _notifyIcon.BalloonTipText = text;

                // The setting is checked again because it may have been switched off after the
                // timer started; in that case the timer is dropped without showing a balloon.
                if (ClientConfigrationMgr.Instance.GenernalSettingMgr.IsOverTimeAlert)
                {
                    _notifyIcon.ShowBalloonTip(5000);
                }
                else
                {
                    _overTimeInvoke.Stop();
                    _overTimeInvoke.Dispose();
                    _overTimeInvoke = null;

                    return;
                }

                // Without ReplaceAlert the balloon appears once and the timer is discarded; with
                // it, the still-running timer repeats the balloon every interval.
                if (!ClientConfigrationMgr.Instance.GenernalSettingMgr.ReplaceAlert)
                {
                    _overTimeInvoke.Stop();
                    _overTimeInvoke.Dispose();
                    _overTimeInvoke = null;
                }
            }
            catch (Exception ex)
            {

                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Connect and disconnect share this path because both steps re-query the state themselves.
        /// The icon is refreshed first, which may show the disconnect tip; then the timer is
        /// started or stopped for the new state.
        /// </summary>
        private void OnNetStatusChanged()
        {
            try
            {
                UpdateTrayIconInfo(false);

                SetOverTimeAlert();
            }
            catch (Exception ex)
            {

                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 公共部分
        /// <summary>
        /// 退出托盘图标
        /// </summary>
        public void ExitTrayIcon()
        {
            // Hiding before Dispose takes the icon out of the tray; a second call returns at the
            // null check.
            if (_notifyIcon == null)
                return;
            _notifyIcon.Visible = false;
            _notifyIcon.Dispose();

            _notifyIcon = null;
        }
        /// <summary>
        /// 退出提示
        /// </summary>
        public void ShowExitTip(bool isDial)
        {
            // Needs _notifyIcon, so it must run before ExitTrayIcon; only the body text depends on
            // isDial, while the title is the same.
            if (isDial)
                _notifyIcon.BalloonTipText = "托盘程序仍在运行，并保持拨号连接";
            else
                _notifyIcon.BalloonTipText = "托盘程序仍在运行";
            _notifyIcon.BalloonTipTitle = "托盘程序仍在运行";
            _notifyIcon.BalloonTipIcon = ToolTipIcon.Info;

            _notifyIcon.ShowBalloonTip(100);
        }
        #endregion

        #region 私有部分
        /// <summary>
        /// The region must be read before InitializeComponent, because UpdateTrayIconInfo puts it
        /// into the tooltip; handlers are registered before the icon exists.
        /// </summary>
        private void Initialize()
        {
            _region = ResUtil.GetString(ResEnum.Tray, ClientConfigrationMgr.Instance.ClientSettingMgr.Region);

            RegisterEvn();
            RegisterCmd();

            InitializeComponent();
        }

        /// <summary>
        /// The icon starts as "Normal" and UpdateTrayIconInfo(true) then sets the real state; true
        /// keeps the network-down tip from appearing at startup. No menu is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            _notifyIcon = new NotifyIcon();
            _notifyIcon.Icon = ResUtil.GetIcon(ResEnum.Tray, "Normal");
            _notifyIcon.Visible = true;
            _notifyIcon.DoubleClick += OnDoubleClick;
            _notifyIcon.MouseDown += OnNotifyIconMouseDown;

            UpdateTrayIconInfo(true);
            SetOverTimeAlert();
        }

        /// <summary>
        /// Only a right press builds the menu, and only once; later presses return because
        /// _contextMenu is set. The menu is assigned during the press, and WinForms shows a
        /// NotifyIcon's ContextMenuStrip on release, so it appears on that first click.
        /// </summary>
        private void OnNotifyIconMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            if (_contextMenu != null)
                return;

            CreateContextMenu();
            // The factory's object must itself be a ContextMenuStrip, or this cast throws; this
            // handler has no catch.
            _notifyIcon.ContextMenuStrip = (ContextMenuStrip)_contextMenu;
        }

        /// <summary>
        /// Item order: open and new window, separator, connect, disconnect and status, separator,
        /// settings and exit. Enabled states are not set here; OnContextMenuPopup sets them each
        /// time the menu opens.
        /// </summary>
        private void CreateContextMenu()
        {
            _contextMenu       = _iUiFactory.CreateContextMenuStrip("TrayContextMenu");

            _openMainWindow    = _iUiFactory.CreateToolStripMenuItem("tray-open-window");
            _createMainWindow  = _iUiFactory.CreateToolStripMenuItem("tray-new-window");
            _connect           = _iUiFactory.CreateToolStripMenuItem("tray-connect");
            _disconnect        = _iUiFactory.CreateToolStripMenuItem("tray-disconnect");
            _settingDlg        = _iUiFactory.CreateToolStripMenuItem("tray-setting");
            _connectStatus     = _iUiFactory.CreateToolStripMenuItem(String.Empty);
            _exit              = _iUiFactory.CreateToolStripMenuItem("tray-exit-program");


            _openMainWindow.Text = "打开浏览器";
            _openMainWindow.Click += OnOpenMainWindowClick;

            _createMainWindow.Text = "新建浏览器";
            _createMainWindow.Click += OnCreateMainWindowClick;

            _connect.Text        = "拨号";
            _connect.Click      += OnConnectClick;

            _disconnect.Text     = "断开连接";
            _disconnect.Click   += OnDisConnectClick;

            _settingDlg.Text     = "系统设置";
            _settingDlg.Click   += OnSettingDlgClick;

            _connectStatus.Text = "连接状态";
            _connectStatus.Click += OnConnectStatusClick;

            _exit.Text           = "退出";
            _exit.Click         += OnExitClick;

            _contextMenu.Items.Add(_openMainWindow.Item);
            _contextMenu.Items.Add(_createMainWindow.Item);
            _contextMenu.Items.Add("-");
            _contextMenu.Items.Add(_connect.Item);
            _contextMenu.Items.Add(_disconnect.Item);
            _contextMenu.Items.Add(_connectStatus.Item);

            _contextMenu.Items.Add("-");
            _contextMenu.Items.Add(_settingDlg.Item);
            _contextMenu.Items.Add(_exit.Item);

            _contextMenu.RefreshItemsTheme();
            // Subscribed after the items are added, so the first Opening already finds _connect
            // and _disconnect set.
            _contextMenu.Opening += OnContextMenuPopup;
        }

        /// <summary>
        /// If no dial state comes back, the icon and tooltip stay unchanged. Dialing and Dialed
        /// show the "Dial" icon whatever the network result; other states pick "Connect" or
        /// "Normal" from the connectivity reply. The tooltip is the region, a line break, then the
        /// status.
        /// </summary>
        private void UpdateTrayIconInfo(Boolean init)
        {
            try
            {
                AppCommand appCmd;

                appCmd = new AppCommand(this, (UInt32)BrinovikCommand.GetConnectionState, AppCommandArgs.Empty);

                _clientController.Send(appCmd);

                object obj = appCmd.GetData("dialconnectionstate");

                if (obj == null)
                    return;

                _dialConnectionState = (DialConnectionState)obj;

                AppCommand connectivity = new AppCommand(this, (UInt32)BrinovikCommand.IsNetworkConnected, AppCommandArgs.Empty);

                _clientController.Send(connectivity);

                _isNetConnected = (Boolean)connectivity.GetData("isnetworkconnected");
                
                switch (_dialConnectionState)
                {
                    case DialConnectionState.Dialing:

                        _notifyIcon.Icon = ResUtil.GetIcon(ResEnum.Tray, "Dial");
                        
                        _notifyIcon.Text = String.Format("{0}\r\n{1}", _region, "正在拨号");
                        break;

                    case DialConnectionState.Dialed:

                        _notifyIcon.Icon = ResUtil.GetIcon(ResEnum.Tray, "Dial");
                        _notifyIcon.Text = String.Format("{0}\r\n{1}", _region, "已拨号");

                        break;
                   
                    default:

                        if (_isNetConnected)
                        {
                            _notifyIcon.Icon = ResUtil.GetIcon(ResEnum.Tray, "Connect");
                            
                            _notifyIcon.Text = String.Format("{0}\r\n{1}", _region,"网络连通");
                        }
                        else
                        {
                            _notifyIcon.Icon = ResUtil.GetIcon(ResEnum.Tray, "Normal");

                            _notifyIcon.Text = String.Format("{0}\r\n{1}", _region,"网络断开");

                            // Skipped during init; the flag is cleared before ShowTip, so one drop
                            // gives one tip until UserConnected is set again.
                            if (ClientStaticDefine.UserConnected && !init)
                            {
                                ClientStaticDefine.UserConnected = false;
                                ShowTip();
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {

                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Needs _notifyIcon to exist. It shows the balloon and then either dials or opens the
        /// notify window through SuggestDial.
        /// </summary>
        public void ShowTip()
        {
            _notifyIcon.BalloonTipText   = "网络未连通，请拨号";
            _notifyIcon.BalloonTipTitle  = "网络未连通";
            _notifyIcon.BalloonTipIcon   = ToolTipIcon.Info;

            _notifyIcon.ShowBalloonTip(100);

            SuggestDial();
        }

        /// <summary>
        /// Same branching as OnConnectClick. It re-queries the state instead of trusting the
        /// caller: when reached from UpdateTrayIconInfo, the state was neither Dialing nor Dialed,
        /// so this normally sends Connect.
        /// </summary>
        private void SuggestDial()
        {
            try
            {
                AppCommand connectionState;
                AppCommand appCmd;

                connectionState = new AppCommand(this, (UInt32)BrinovikCommand.GetConnectionState, AppCommandArgs.Empty);

                _clientController.Send(connectionState);

                DialConnectionState state = (DialConnectionState)connectionState.GetData("dialconnectionstate");

                if (state == DialConnectionState.Dialed || state == DialConnectionState.Dialing)
                {
                    appCmd = new AppCommand(this, (UInt32)BrinovikCommand.OpenCtrlNotifyInNetWnd, AppCommandArgs.Empty);

                    _clientController.Send(appCmd);

                }
                else
                {
                    appCmd = new AppCommand(this, (UInt32)BrinovikCommand.Connect, AppCommandArgs.Empty);

                    _clientController.Send(appCmd);
                }

            }
            catch (Exception ex)
            {

                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// A timer runs only while the state is Dialed and the alert setting is on; any other
        /// combination disposes an existing timer. A missing state reply returns with the timer
        /// untouched.
        /// </summary>
        private void SetOverTimeAlert()
        {
            try
            {
                AppCommand appCmd;

                appCmd = new AppCommand(this, (UInt32)BrinovikCommand.GetConnectionState, AppCommandArgs.Empty);

                _clientController.Send(appCmd);

                object obj = appCmd.GetData("dialconnectionstate");

                if (obj == null)
                    return;

                _dialConnectionState = (DialConnectionState)obj;

                if (_dialConnectionState != DialConnectionState.Dialed ||
                    !ClientConfigrationMgr.Instance.GenernalSettingMgr.IsOverTimeAlert)
                {
                    if (_overTimeInvoke == null)
                        return;

                    _overTimeInvoke.Stop();
                    _overTimeInvoke.Dispose();
                    _overTimeInvoke = null;
                    return;
                }

                // Recorded on every call, including when an existing timer is kept below;
                // OnOverTimeAlertChanged compares the setting against this value.
                _lastSecond = (Int32)ClientConfigrationMgr.Instance.GenernalSettingMgr.OverTime.TotalSeconds;

                if (_overTimeInvoke != null)
                    return;

                _overTimeInvoke         = new System.Timers.Timer();
                // SynchronizingObject makes Elapsed run on the UI control's thread.
                _overTimeInvoke.SynchronizingObject = ClientStaticDefine.UiControl;
                // Seconds to milliseconds in Int32: 7200 s gives 7,200,000 ms. A zero setting
                // makes Interval throw ArgumentException, which the catch logs, leaving no timer.
                _overTimeInvoke.Interval = 1000 * _lastSecond;

                _overTimeInvoke.Elapsed += OnOverTimeElapsed;
                _overTimeInvoke.Start();
            }
            catch (Exception ex)
            {

                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void RegisterEvn()
        {
            // These events are handled on the UI thread too: Mono builds the icon's balloon as a
            // window of the thread that shows it.
            _clientController.RegisterEventUIHandler(
                new uint[] {
                BrinovikEvent.NetworkConnect,
                BrinovikEvent.NetworkDisconnect,
                BrinovikEvent.ClientConfigSettingOverTime },
                this,
                ClientStaticDefine.UiControl);

            // The ad list event uses the same handler and UI control and ends up in Handle.
            _clientController.RegisterEventUIHandler(new uint[] { BrinovikEvent.MessageWindowADListUpdate },
                this,
                ClientStaticDefine.UiControl);
        }

        private void RegisterCmd()
        {
            // ShowUserMessage arrives at Excute on the UI control's thread.
            _clientController.RegisterCmdUIHandler(new uint[] { (UInt32)BrinovikCommand.ShowUserMessage }, this, ClientStaticDefine.UiControl);
        }

        #region IEventHandler 成员

        /// <summary>
        /// Unlisted event IDs fall through the switch and are ignored.
        /// </summary>
        public void Handle(AppEvent appEvent)
        {

            try
            {
                switch (appEvent.EventID)
                {
                    case BrinovikEvent.NetworkConnect:
                        OnNetStatusChanged();
                        break;
                    case BrinovikEvent.NetworkDisconnect:
                        OnNetStatusChanged();
                        break;
                    case BrinovikEvent.MessageWindowADListUpdate:
                        {

                            // The list is handed on as it is; OnMessageWndShow uses it only when
                            // no window controller exists yet.
                            List<IconTrayADInfo> list = (List<IconTrayADInfo>)appEvent.EventArgs.GetData("msgwndadlist");

                            OnMessageWndShow(list);
                        }
                        break;
                    case BrinovikEvent.ClientConfigSettingOverTime:
                        OnOverTimeAlertChanged();
                        break;
                }
                
            }
            catch (Exception ex)
            {
                
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region ICommandHandler 成员

        /// <summary>
        /// Only ShowUserMessage is acted on; other command IDs are ignored.
        /// </summary>
        public void Excute(AppCommand appCmd)
        {
            
            try
            {
                switch (appCmd.CommandID)
                {
                   case BrinovikCommand.ShowUserMessage:
                        ShowMessage(appCmd);

                        break;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #endregion
    }
}
