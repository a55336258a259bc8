/*
 * Keeps the client's login state in a lazily created singleton and runs logon and logout requests
 * through a synchronized queue. A background thread drains that queue once per second. Logon only
 * enqueues a request. Logout clears local state and updates the top bar at once, then enqueues the
 * server-side stop. The worker thread sends network commands through the shared PrimaryController,
 * updates the login flags and raises LogonComplete with a result code. The same loop polls
 * availability and statistics keepalive. Initialize must run first, because it creates the
 * controller reference, config manager and queue that the other members use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;
using VelleRa.UserStatusManager.Config;

using Brinovik.Platform.Share.GaldeVel.Logon.Request;

using Request = Brinovik.Platform.Share.GaldeVel.SendUserInfo.Request;

namespace VelleRa
{
    /// <summary>
    /// Dispose only sends the statistics logout message. It does not stop the worker thread or
    /// close any dialog this class opened.
    /// </summary>
    public class UserStatusMgr : IDisposable
    {
        #region 变量及定义

        /// <summary>
        /// 匿名用户名
        /// </summary>
        static readonly string Anonymouse = ResUtil.GetString(ResEnum.UserSM, "anonymous");

        /// <summary>
        /// 对象锁
        /// </summary>
        static object _syncRoot = new object();

        /// <summary>
        /// 用户状态管理实例
        /// </summary>
        private static UserStatusMgr _userStatusMgr = null;

        /// <summary>
        /// 设置可用性检测结果指令
        /// </summary>
        private const uint SetKeepAliveResultCmd = 4018u;

        #region 窗体

        /// <summary>
        /// 登录窗体
        /// </summary>
        private LogonForm _logonForm = null;

        /// <summary>
        /// 注册窗体
        /// </summary>
        private RegisterForm _registForm = null;

        /// <summary>
        /// 用户信息修改
        /// </summary>
        private UserInfoModifyForm _userInfoModifyForm = null;

        #endregion

        /// <summary>
        /// 配置管理
        /// </summary>
        private UserStatusConfigMgr _configMgr = null;

        /// <summary>
        /// 客户端总分发通道
        /// </summary>
        private PrimaryController _clientController = null;

        /// <summary>
        /// 窗体工场
        /// </summary>
        private IUIFactory _iUIFactory = null;

        /// <summary>
        /// 用户交互接口
        /// </summary>
        private Control _uiControl = null;

        /// <summary>
        /// 用户状态队列线程
        /// </summary>
        private Thread _threadUserStatus = null;

        /// <summary>
        /// 登入登出命令队列
        /// </summary>
        private Queue _queueCommand = null;

        /// <summary>
        /// 用户查看活动时间
        /// </summary>
        private DateTime _dateTimeKeepAlive = DateTime.MinValue;

        /// <summary>
        /// 用户查看活动时间间隔
        /// </summary>
        private int _keepAliveInterval = 0;

        /// <summary>
        /// 用户查看活动失败次数
        /// </summary>
        private int _keepAliveFail = 0;

        /// <summary>
        /// 是否已经登录
        /// </summary>
        private bool _isLogon = false;

        /// <summary>
        /// 是否第一次登录
        /// </summary>
        private bool _isFirstLogon = false;        
        
        /// <summary>
        /// 是否已经取消
        /// </summary>
        private bool _hasCancel = false;
        /// <summary>
        /// 当前用户名
        /// </summary>
        private string _currentUserName = string.Empty;

        /// <summary>
        /// 当前密码
        /// </summary>
        private string _currentPassword = string.Empty;

        /// <summary>
        /// 上次用户名
        /// </summary>
        private string _lastUserName = string.Empty;

        /// <summary>
        /// 宽带账号
        /// </summary>
        private string _adslAccount = string.Empty;

        /// <summary>
        /// 统计平台KeepAlive时间
        /// </summary>
        private DateTime _bjKeepAliveDateTime = DateTime.MinValue;
        /// <summary>
        /// 统计平台访问人数时间
        /// </summary>
        private DateTime _bjVisitCountDateTime = DateTime.Now;
        /// <summary>
        /// 统计平台KeepAlive间隔
        /// </summary>
        private int _bjKeepAliveInterval = 10;

        #endregion
        #region 事件

        /// <summary>
        /// 登录成功事件
        /// </summary>
        internal event EventHandler<LogonCompleteArgs> LogonComplete = null;        

        #endregion
        #region 属性

        /// <summary>
        /// 设置统计平台查看活动时间间隔
        /// </summary>
        public int BjKeepAliveInterval
        {
            // The value is in seconds, because SendKeepAliveToBJ compares it with TotalSeconds; it
            // starts at 10. UserStatusMgrCommand sets it when it receives
            // Management.SetKeepAliveInfo.
            set { _bjKeepAliveInterval = value; }
        }

        /// <summary>
        /// 取得用户状态管理实例
        /// </summary>
        public static UserStatusMgr Instance
        {
            get
            {
                // This uses double-checked locking. Once the instance exists, the fast path
                // returns it without taking the lock. The second null check inside the lock stops
                // two threads that both saw null from each building an instance.
                if (_userStatusMgr != null)
                {
                    return _userStatusMgr;
                }

                lock (_syncRoot)
                {
                    if (_userStatusMgr == null)
                    {
                        // The new instance has no controller, config manager or queue until
                        // Initialize is called on it.
                        _userStatusMgr = new UserStatusMgr();
                    }

                    return _userStatusMgr;
                }
            }
        }

        /// <summary>
        /// 取得窗体工厂实例
        /// </summary>
        internal IUIFactory IUIFactory
        {
            get { return _iUIFactory; }
        }

        /// <summary>
        /// 取得客户端总分发通道实例
        /// </summary>
        internal PrimaryController ClientController
        {
            get { return _clientController; }
        }

        /// <summary>
        /// 取得配置管理实例
        /// </summary>
        internal UserStatusConfigMgr ConfigMgr
        {
            get { return _configMgr; }
        }

        /// <summary>
        /// 取得或设置是否已经登录
        /// </summary>
        public bool IsLogon
        {
            get { return _isLogon; }
            set { _isLogon = value; }
        }

        /// <summary>
        /// 取得或设置是否第一次登录
        /// </summary>
        public bool IsFirstLogon
        {
            get { return _isFirstLogon; }
            set { _isFirstLogon = value; }
        }

        /// <summary>
        /// 取得或设置是否已经取消
        /// </summary>
        public bool HasCancel
        {
            get { return _hasCancel; }
            set { _hasCancel = value; }
        }

        /// <summary>
        /// 取得或设置当前用户名
        /// </summary>
        public string CurrentUserName
        {
            get 
            {
                // An anonymous logon stores the resource-defined anonymous name in
                // _currentUserName, and callers see an empty string in its place. Code in this
                // class that reads the field directly still sees the anonymous name.
                if (_currentUserName == Anonymouse)
                {
                    return string.Empty;
                }

                return _currentUserName; 
            }
            set { _currentUserName = value; }
        }

        /// <summary>
        /// 取得或设置当前密码
        /// </summary>
        public string CurrentPassword
        {
            get { return _currentPassword; }
            set { _currentPassword = value; }
        }

        /// <summary>
        /// 取得或设置上次用户名
        /// </summary>
        public string LastUserName
        {
            get { return _lastUserName; }
            set { _lastUserName = value; }
        }

        /// <summary>
        /// 取得或设置宽带账号
        /// </summary>
        public string AdslAccount
        {
            get
            {
                // Every read sends a synchronous BanbanMgt command and overwrites the cached
                // _adslAccount with the reply's "username", so reading this property has a side
                // effect. SendLogon and SendLogoutToBJ read only the cache, which this getter or
                // the setter filled last.
                AppCommand appCommand = new AppCommand(
                    this,
                    Management.BanbanMgt,
                    AppCommandArgs.Empty);
                _clientController.Send(appCommand);

                _adslAccount = (string)appCommand.GetData("username");
                return _adslAccount;
            }
            set { _adslAccount = value; }
        }
        
        /// <summary>
        /// 取得当前版本
        /// </summary>
        public string CurrentVersion
        {
            get
            {
                // This looks up the raw field rather than CurrentUserName, so after an anonymous
                // logon it asks the config manager for the anonymous name.
                User user = _configMgr.GetUserInfo(_currentUserName);
                return (user.Version);
            }
        }

        /// <summary>
        /// 取得或设置登录用户名
        /// </summary>
        public string LogonUserName
        {
            set
            {
                // The value reaches the login dialog only while that dialog is open; otherwise it
                // is dropped and not kept for a later dialog.
                if (_logonForm == null)
                {
                    return;
                }

                _logonForm.UserAccount = value;
            }
        }

        /// <summary>
        /// 取得或设置登录密码
        /// </summary>
        public string LogonPassword
        {
            set
            {
                if (_logonForm == null)
                {
                    return;
                }

                _logonForm.UserPassWord = value;
            }
        }

        #endregion

        #region 方法

        #region public

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="clientController">客户端总分发通道实例</param>
        /// <param name="iUIFactory">窗体工厂实例</param>
        public void Initialize(
            PrimaryController clientController,
            IUIFactory iUIFactory)
        {
            // The controller must be set before RegisterCmd and RegisterEvn, because both register
            // handlers on it and RegisterEvn also passes it to UserStatusMgrEvent.
            _clientController = clientController;
            _iUIFactory = iUIFactory;
            _uiControl = ClientStaticDefine.UiControl;
            _configMgr = new UserStatusConfigMgr();

            RegisterCmd();
            RegisterEvn();

            // This runs last because it sends a command through the controller and starts the
            // worker thread. Calling Initialize a second time would start another worker thread
            // and replace the queue.
            InitUserStatusQueue();
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="user">用户登录信息</param>
        public void Logon(UserAccount user)
        {
            // This returns as soon as the request is queued. The outcome arrives later through
            // LogonComplete, which is raised on the worker thread, so handlers that touch WinForms
            // controls have to marshal to the UI thread themselves.
            QueueParament parament = new QueueParament();
            parament.Cmd = UserStatusCmd.Logon;
            parament.User = user;

            _queueCommand.Enqueue(parament);
        }

        /// <summary>
        /// 匿名登录
        /// </summary>
        public void Logon()
        {
            // On success with this account, ExcuteLogon leaves _isLogon false but sets
            // _isFirstLogon. The availability and statistics polling therefore start without a
            // named user.
            QueueParament parament = new QueueParament();
            parament.Cmd = UserStatusCmd.Logon;
            UserAccount user = new UserAccount();
            user.Name = Anonymouse;
            user.Password = string.Empty;
            parament.User = user;

            _queueCommand.Enqueue(parament);
        }              

        /// <summary>
        ///注销前操作
        /// </summary>
        public void BeforeLogout()
        {
            try
            {
                // The confirmation is handled by another registered handler. Its reply comes back
                // through GetDialogResult, and the logout only happens if that reply holds
                // DialogResult.Yes.
                AppCommand appCommand = new AppCommand(
                    this,
                    UserMessageBox.BanbanUserMgt,
                    AppCommandArgs.Empty);
                appCommand.SetCompleteSyncHandler(
                    new AppCommandCompleteDelegate(GetDialogResult));
                _clientController.Send(appCommand);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

        }

        private void GetDialogResult(Hashtable hash)
        {
            try
            {
                // If "result" is missing or is not a DialogResult, the cast throws, the exception
                // is logged and no logout happens.
                DialogResult dr = (DialogResult)hash["result"];
                if (DialogResult.Yes == dr)
                {
                    Logout();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 注销
        /// </summary>
        public void BeforeLogout( IMainWindow mainwindow)
        {
            try
            {
                // This overload shows its own Yes/No box, parented to the given window, and runs
                // Logout on the calling thread once the user answers Yes.
                IMessageBox iMsg = _iUIFactory.CreateMessageBox("msgbox1");
                iMsg.Parent = mainwindow;

                DialogResult result = iMsg.Show("注销用户",
                                                "确认要注销当前用户吗？",
                                                MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Question);

                if (DialogResult.Yes == result)
                {
                    Logout();
                }

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

        }

        /// <summary>
        /// 注销
        /// </summary>
        public void Logout()
        {
            //发出统计平台注销信息
            SendLogoutToBJ();

            //本地注销
            LocalLogout();

            // SendLogoutToBJ had to run before LocalLogout, because it reads _currentUserName and
            // LocalLogout empties it. The top-bar update is skipped while _hasCancel is set.
            if (!_hasCancel)
            {
                // LocalLogout has already emptied _currentUserName, so this writes an empty user
                // name into the client configuration.
                ClientConfigrationMgr.Instance.CurrentUserName = _currentUserName;

                AppEvent appEvent = new AppEvent(ClientStaticDefine.UiControl,
                    TopBar.LogoutUpdate, AppEventArgs.Empty);
                _clientController.Raise(appEvent);
            }


            
            //生成Logout加入线程队列
            QueueParament parament = new QueueParament();
            // The server-side sign-out runs later on the worker thread.
            parament.Cmd = UserStatusCmd.Logout;
            // LocalLogout has already set _isLogon false, so a Logon queued right after this one
            // will not send its own BanbanAsStop. The queue is first-in first-out, so this Logout
            // still reaches the server before that Logon does.
            _queueCommand.Enqueue(parament);
        }

        /// <summary>
        /// 打开用户注册窗口
        /// </summary>
        public void OpenRegistForm()
        {
            try
            {
                // A null field means no register dialog is open. A second call brings the existing
                // dialog forward instead of opening another one, and OnRegisterFormClosing clears
                // the field so the next call creates a new dialog.
                if (_registForm == null)
                {
                    _registForm = new RegisterForm();
                    _registForm.DialogClosing += new EventHandler(OnRegisterFormClosing);
                    _registForm.ShowDlg();
                    return;
                }

                _registForm.ActiveDlg();
                return;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

        }
        /// <summary>
        /// 取回密码
        /// </summary>
        public void RetrievePsw()
        {
            // This dialog is not tracked in a field, so each call opens a new one.
            RetrievePswDlg dlg = new RetrievePswDlg();
            dlg.ShowDlg();
        }
        /// <summary>
        /// 自动登录
        /// </summary>
        public void AutoLogon()
        {
            try
            {
                if (_logonForm == null)
                {
                    // The dialog is filled with the name and password stored for the configured
                    // auto-logon user. If a login dialog is already open, it is only activated and
                    // its fields are left as they are.
                    User user = _configMgr.GetUserInfo(_configMgr.AutoLogonUser);
                    _logonForm = new LogonForm(user.UserBasic.Name,user.UserBasic.Password);
                    _logonForm.DialogClosing += new EventHandler(OnLogonFormClosing);
                    _logonForm.ShowDlg();
                    return;
                }

                _logonForm.ActiveDlg();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 指定是否自动登陆并进行登录
        /// </summary>
        /// <param name="type"></param>
        public void StartLogon(LogonType type)
        {
            try
            {
                // OpenLogonForm has no handler of its own, so any exception it throws is logged
                // here.
                OpenLogonForm(type);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 打开用户信息修改窗口
        /// </summary>
        public void OpenUserInfoModifyForm()
        {
            try
            {
                // This uses the same single-instance pattern as OpenRegistForm;
                // OnModifyFormClosing clears the field.
                if (_userInfoModifyForm == null)
                {
                    _userInfoModifyForm = new UserInfoModifyForm();
                    _userInfoModifyForm.DialogClosing += new EventHandler(OnModifyFormClosing);
                    _userInfoModifyForm.ShowDlg();
                    return;
                }
                _userInfoModifyForm.ActiveDlg();
                return;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 登录窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLogonFormClosing(object sender, EventArgs e)
        {
            try
            {
                // The sender is not checked, so any DialogClosing event wired to this handler
                // clears the field and allows a new login dialog.
                if (_logonForm != null)
                {
                    _logonForm = null;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 注册窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRegisterFormClosing(object sender, EventArgs e)
        {
            try
            {
                // Clearing the field lets the next OpenRegistForm call create a fresh dialog.
                if (_registForm != null)
                {
                    _registForm = null;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 资料修改关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnModifyFormClosing(object sender, EventArgs e)
        {
            try
            {
                // Clearing the field lets the next OpenUserInfoModifyForm call create a fresh
                // dialog.
                if (_userInfoModifyForm != null)
                {
                    _userInfoModifyForm = null;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region private

        /// <summary>
        /// 初始化登录登出队列
        /// </summary>
        private void InitUserStatusQueue()
        {
            // 获取查询可用性轮询时间间隔
            AppCommand actCmd = new AppCommand(
                this,
                Management.GetKeepAliveInterval,
                AppCommandArgs.Empty);
            // This query runs synchronously, before the worker thread exists, so the interval is
            // fixed for the life of the process.
            _clientController.Send(actCmd);

            // The reply is in seconds and is converted to milliseconds to match TotalMilliseconds
            // in SendKeepAlive. For example, an interval of 30 becomes 30000.
            _keepAliveInterval = (int)actCmd.GetData("interval") * 1000;

            // Queue.Synchronized locks around each call, so UI threads can enqueue while the
            // worker thread dequeues.
            _queueCommand = Queue.Synchronized(new Queue());
            // MinValue makes the first availability poll due as soon as _isFirstLogon becomes
            // true.
            _dateTimeKeepAlive = DateTime.MinValue;

            _threadUserStatus = new Thread(new ThreadStart(ExcuteQueue));
            // The loop has no exit condition; as a background thread it does not keep the process
            // alive when the application closes.
            _threadUserStatus.IsBackground = true;
            _threadUserStatus.Name = "UserStatusQueue";
            _threadUserStatus.Start();
        }

        /// <summary>
        /// 执行队列
        /// </summary>
        private void ExcuteQueue()
        {
            // Each pass handles at most one queued command, followed by both polls and a
            // one-second sleep. Three queued logons therefore take at least about three seconds,
            // plus the time their network calls take.
            QueueParament parament = new QueueParament();
            while (true)
            {
                try
                {
                    // 读取队列中登录和登出命令
                    if (_queueCommand.Count != 0)
                    {
                        // The queue is synchronized, filled from other threads while only this
                        // thread reads Count and Dequeue.
                        parament = (QueueParament)_queueCommand.Dequeue();
                        if (parament != null)
                        {
                            // Values of Cmd other than Logon and Logout are dequeued and dropped.
                            switch (parament.Cmd)
                            {
                                case UserStatusCmd.Logon:
                                    ExcuteLogon(parament);
                                    break;
                                case UserStatusCmd.Logout:
                                    ExcuteLogout();
                                    break;
                            }
                        }
                    }

                    // 监测可用性
                    SendKeepAlive();

                    //发送数据给统计平台
                    SendInfoToBJ();
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }

                // The one-second sleep sets how finely both polling intervals are checked. A
                // long-running network call or ExcuteLogout delays the queue and both polls.
                Thread.Sleep(1 * 1000);
            }
        }

        /// <summary>
        /// 监测可用性
        /// </summary>
        private void SendKeepAlive()
        {
            try
            {
                // Polling starts only after a successful logon, including an anonymous one. A
                // failed logon clears _isFirstLogon and stops it. LocalLogout does not clear this
                // flag, so polling goes on after a logout.
                if (!_isFirstLogon)
                {
                    return;
                }

                TimeSpan span;
                span = DateTime.Now - _dateTimeKeepAlive;
                // For example, with an interval of 30000 and a last poll 20 seconds ago, the span
                // is 20000, which is below 30000, so the method returns.
                if (span.TotalMilliseconds < _keepAliveInterval)
                {
                    return;
                }

                // The timestamp is taken before the request is sent, so a slow or failed poll
                // still waits a full interval before the next attempt.
                _dateTimeKeepAlive = DateTime.Now;
                AppCommand appCommand = new AppCommand(
                    this,
                    Network.DataReq,
                    AppCommandArgs.Empty);
                _clientController.Send(appCommand);

                Brinovik.Platform.Share.GaldeVel.KeepAlive.Response.Result result;
                result = (Brinovik.Platform.Share.GaldeVel.KeepAlive.Response.Result)
                    appCommand.GetData("res");

                // A reply that could not be read carries no "res" and counts as a failure.
                if (result != null && result.Code.Equals("200", StringComparison.OrdinalIgnoreCase))
                {
                    // On success, the whole reply object is passed on under "keepalive" with
                    // command SetKeepAliveResultCmd.
                    AppCommandArgs args = new AppCommandArgs();
                    args.AddData("keepalive", result);
                    AppCommand appCmd = new AppCommand(
                        this, SetKeepAliveResultCmd, args);
                    _clientController.Send(appCmd);

                    // A success lowers the failure count by one instead of resetting it, so
                    // scattered failures add up. For example, the results fail, fail, ok, fail,
                    // fail, fail give counts 1, 2, 1, 2, 3, 4, and one more failure is needed to
                    // reach 5.
                    if (_keepAliveFail != 0)
                    {
                        _keepAliveFail--;
                    }
                }
                else
                {
                    _keepAliveFail++;

                    // Only when the net failure count reaches 5 is the user logged out here;
                    // counts 1 to 4 just return.
                    if (_keepAliveFail < 5)
                    {
                        return;
                    }

                    // This logout is local only. No BanbanAsStop is sent, nothing is queued and
                    // _hasCancel is not checked. _isFirstLogon stays true, so polling continues,
                    // and because the timestamp is reset the next poll is due at once.
                    LocalLogout();

                    // _currentUserName is already empty here, so the configuration's current user
                    // is cleared.
                    ClientConfigrationMgr.Instance.CurrentUserName = _currentUserName;

                    AppEvent appEvent = new AppEvent(ClientStaticDefine.UiControl,
                        TopBar.LogoutUpdate, AppEventArgs.Empty);
                    _clientController.Raise(appEvent);

                    // Resetting the count means the next forced logout needs five new net
                    // failures.
                    _keepAliveFail = 0;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 打开登录窗口
        /// </summary>
        private void OpenLogonForm(LogonType type)
        {
            // The first call creates the dialog with the requested type. Later calls reuse the
            // open dialog.
            if (_logonForm == null)
            {
                _logonForm = new LogonForm(type);
                _logonForm.DialogClosing += new EventHandler(OnLogonFormClosing);
                _logonForm.ShowDlg();
                return;
            }
            // A page waiting for the outcome (single sign-on) is told when the open dialog closes.
            if (type != LogonType.None)
            {
                // LogonType.None leaves the open dialog's type as it was, so a plain open does not
                // clear a type set earlier.
                _logonForm.LogonType = type;
            }
            _logonForm.ActiveDlg();
        }

        /// <summary>
        /// 执行登录
        /// </summary>
        /// <param name="parament"></param>
        private void ExcuteLogon(QueueParament parament)
        {
            // 获取当前网络是否能能连通
            AppCommand appCmd = new AppCommand(
                this, Network.IsAvailable, AppCommandArgs.Empty);
            // Each return path after this point raises LogonComplete once: with the network
            // check's code, with "0" when there is no logon reply, with a failure code, or with
            // "200" on success.
            _clientController.Send(appCmd);

            string result = (string)appCmd.GetData("code");
            // 网络无法连接
            if (!result.Equals("200", StringComparison.OrdinalIgnoreCase))
            {
                RaiseLogonComplete(result);
                return;
            }

            // 取得登录的结果
            string logonResult = string.Empty;
            logonResult = SendLogon(parament);

            // 无法连接服务器
            if (string.IsNullOrEmpty(logonResult))
            {
                // A null or empty logon code is reported to listeners as "0".
                RaiseLogonComplete("0");
                return;
            }

            // 登录失败
            if (!logonResult.Equals("200", StringComparison.OrdinalIgnoreCase))
            {
                RaiseLogonComplete(logonResult);
                // A failed logon clears _isFirstLogon, which stops both polls. It leaves _isLogon
                // and the current user name as they were.
                _isFirstLogon = false;
                return;
            }

            // An anonymous logon reports IsLogon as false to Management.IsLogin callers, even
            // though the session succeeded.
            if (parament.User.Name == Anonymouse)
            {
                _isLogon = false;
            }
            else
            {
                _isLogon = true;
            }

            _isFirstLogon = true;
            _currentUserName = parament.User.Name;
            _currentPassword = parament.User.Password;

            // The top-bar update runs only for a named user and only when the login was not
            // cancelled. Errors here are logged so that LogonComplete is still raised.
            if (!_hasCancel && _currentUserName != Anonymouse)
            {
                try
                {
                    ClientConfigrationMgr.Instance.CurrentUserName = _currentUserName;

                    AppEvent appEvent = new AppEvent(ClientStaticDefine.UiControl,
                        TopBar.LogoutUpdate, AppEventArgs.Empty);
                    _clientController.Raise(appEvent);
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
            }



            // _hasCancel is cleared only on this success path. The earlier failure returns leave
            // it set.
            _hasCancel = false;
            RaiseLogonComplete(logonResult);
        }

        /// <summary>
        /// 发送登录消息
        /// </summary>
        /// <param name="parament"></param>
        /// <returns></returns>
        private string SendLogon(QueueParament parament)
        {
            // 如果当前是登入状态，则执行注销
            if (_isLogon)
            {
                // Only a named session (_isLogon true) is stopped before the new logon. An
                // anonymous session has _isLogon false and gets no stop request.
                AppCommand appCmd = new AppCommand(
                    this,
                    Network.BanbanAsStop,
                    AppCommandArgs.Empty);
                _clientController.Send(appCmd);
            }

            // 发起登录请求
            AppCommandArgs args = new AppCommandArgs();
            args.AddData(
                "name",
                parament.User.Name);
            args.AddData(
                "password",
                parament.User.Password);
            // This sends the cached account, which only the AdslAccount getter or setter fills
            // (the setter is called on TopBar.VariableChanged). The account stays empty until one
            // of them has run.
            args.AddData(
                "adslAccount",
                _adslAccount);
            // The id is always sent as an empty string.
            args.AddData(
                "id",
                string.Empty);

            AppCommand cmd = new AppCommand(
                this,
                Network.BanbanAsStart,
                args);
            _clientController.Send(cmd);

            // ExcuteLogon treats a null or empty code as no reply from the server.
            return (string)cmd.GetData("code");
        }

        /// <summary>
        /// 登陆完成后通知界面线程
        /// </summary>
        /// <param name="result"></param>
        private void RaiseLogonComplete(string result)
        {
            LogonCompleteArgs evntArgs = new LogonCompleteArgs();
            evntArgs.Code = result;
            // Handlers run synchronously on the calling thread, which for every call in this class
            // is the worker thread.
            if (LogonComplete != null)
                LogonComplete(this, evntArgs);
        }

        /// <summary>
        /// 执行注销
        /// </summary>
        private void ExcuteLogout()
        {
            // 重复发送注销指令直到返回成功
            string result = string.Empty;
            // Retries without a delay or retry limit until the logout command returns "200". It
            // holds the worker thread, and with it the queue and the polling, until then.
            do
            {
                AppCommand logoutCmd = new AppCommand(
                    this,
                    Network.BanbanAsStop,
                    AppCommandArgs.Empty);
                _clientController.Send(logoutCmd);

                // If the reply has no "code", result is null and the Equals call in the loop
                // condition throws. The exception ends the retry loop and is logged by
                // ExcuteQueue.
                result = (string)logoutCmd.GetData("code");
            }
            while (!result.Equals("200", StringComparison.OrdinalIgnoreCase));            
        }

        /// <summary>
        /// 本地注销
        /// </summary>
        private void LocalLogout()
        {
            // _isFirstLogon, _hasCancel, _lastUserName and the cached ADSL account are left
            // unchanged.
            _isLogon = false;
            _currentUserName = string.Empty;
            _currentPassword = string.Empty;

            // Resetting the timestamp makes the next availability poll due on the worker's next
            // pass.
            _dateTimeKeepAlive = DateTime.MinValue;

        }

        /// <summary>
        /// 注册指令
        /// </summary>
        private void RegisterCmd()
        {
            // One handler instance serves the asynchronous, synchronous and UI command groups.
            // Each command ID maps to a case in UserStatusMgrCommand.
            UserStatusMgrCommand command = new UserStatusMgrCommand();
            _clientController.RegisterCmdAsyncHandler(
                new uint[] { Management.LogoutAsync }, command);

            _clientController.RegisterCmdSyncHandler (
                new uint[]
                {
                    Management.HasLogin,
                    Management.IsLogin,
                    Management.GetName,
                    Management.GetPassword,  
                    Management.GetAutoLogon,
                    Management.SetKeepAliveInfo,  // 设置统计平台查看活动时间间隔
                    Management.LogonOnly    //设置匿名登陆
                },
                command);

            // This group opens dialogs and is registered together with
            // ClientStaticDefine.UiControl.
            _clientController.RegisterCmdUIHandler (
                new uint[]
                {
                    UserMessageBox.AutoLogon,
                    UserMessageBox.LogonManagement,
                    UserMessageBox.InfoModifyManagement,
                    UserMessageBox.RegisterManagement
                },
                command,
                ClientStaticDefine.UiControl);
        }

        private void RegisterEvn()
        {
            // On TopBar.VariableChanged, the event handler refreshes the cached ADSL account that
            // SendLogon sends.
            UserStatusMgrEvent evn = new UserStatusMgrEvent(_clientController);
            _clientController.RegisterEventSyncHandler(
                new uint[] { TopBar.VariableChanged },
                evn);
        }

        /// <summary> 
        /// 定时向统计平台发送数据
        /// 1）第一次登录之后（可用性检测轮询逻辑中）开始执行
        /// </summary>
        private void SendInfoToBJ()
        {
            // This is called on every pass of the worker loop. The checks for logon, interval and
            // region are inside SendKeepAliveToBJ.
            SendKeepAliveToBJ();
        }

        /// <summary>
        /// 访问人数时间设置
        /// sleep 10秒
        /// </summary>
        private void SendVisitConutToBJ()
        {
            try
            {
                #region 判断是否符合发送条件

                TimeSpan span = DateTime.Now - _bjVisitCountDateTime;
                if (span.TotalSeconds < 10)
                {
                    return;
                }

                if( ClientConfigrationMgr.Instance.ClientSettingMgr.Region != "BJ" )
                {
                    return;
                }

                _bjVisitCountDateTime = DateTime.Now;

                #endregion
                #region 发送统计平台请求
                
                AppCommand actCmd = new AppCommand(
                    this,
                    ActiveUser.ActiveUtilzation,
                    AppCommandArgs.Empty);
                _clientController.Send(actCmd);

                // 取得值并清零
                int value = Convert.ToInt32(actCmd.GetData("value"));
                if (value <= 0)
                {
                    return;
                }

                string userName = string.Empty;

                AppCommand appCommand = new AppCommand(
                    this,
                    Management.BanbanMgt,
                    AppCommandArgs.Empty);
                _clientController.Send(appCommand);
                object objRes = appCommand.GetData("username");
                if (objRes != null)
                {
                    userName = objRes.ToString();
                }

                Request.Request dsActiveuser = new Request.Request();
                dsActiveuser.UserAccount = new Request.UserAccount();

                dsActiveuser.UserAccount.AdslAccount = userName;
                dsActiveuser.UserAccount.BeginTime = _bjVisitCountDateTime.ToString("yyyy-MM-dd HH:mm:ss");
                dsActiveuser.UserAccount.Count = value.ToString();
                dsActiveuser.UserAccount.EditionType = ClientConfigrationMgr.Instance.ClientSettingMgr.EditionType;
                dsActiveuser.UserAccount.EndpointId = ClientConfigrationMgr.Instance.GenernalSettingMgr.EndpointID;
                dsActiveuser.UserAccount.RegionCode = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
                dsActiveuser.UserAccount.UserId = _currentUserName;
                dsActiveuser.UserAccount.UserName = _currentUserName;
                dsActiveuser.UserAccount.Version = ClientConfigrationMgr.Instance.ClientSettingMgr.Version;
                dsActiveuser.UserAccount.EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                AppCommandArgs args = new AppCommandArgs();
                args.AddData("value", dsActiveuser);
                AppCommand cmdActiveuser = new AppCommand(
                    this, Network.ActiveUserData, args);
                _clientController.Send(cmdActiveuser);

                #endregion
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 统计平台KeepAlive时间设置
        /// </summary>
        private void SendKeepAliveToBJ()
        {
            try
            {
                #region 判断是否符合发送条件

                // Sending requires a prior successful logon, an elapsed interval and the "BJ"
                // region, checked in that order. For example, with an interval of 10 and a last
                // send 7 seconds ago, the method returns. Because the timestamp starts at
                // MinValue, the first send after logon happens at once.
                if (!_isFirstLogon)
                {
                    return;
                }

                TimeSpan span = DateTime.Now - _bjKeepAliveDateTime;
                if (span.TotalSeconds < _bjKeepAliveInterval)
                {
                    return;
                }

                if ( ClientConfigrationMgr.Instance.ClientSettingMgr.Region != "BJ" )
                {
                    return;
                }

                // The timestamp is set only once all three checks pass, so outside the "BJ" region
                // it never changes.
                _bjKeepAliveDateTime = DateTime.Now;

                #endregion
                #region 发送统计平台请求

                string userName = string.Empty;

                // This queries the account fresh, like the AdslAccount getter, but does not update
                // the _adslAccount cache. A null reply is sent as an empty string.
                AppCommand appCommand = new AppCommand(
                    this,
                    Management.BanbanMgt,
                    AppCommandArgs.Empty);
                _clientController.Send(appCommand);
                object objRes = appCommand.GetData("username");
                if (objRes != null)
                {
                    userName = objRes.ToString();
                }

                AppCommandArgs args = new AppCommandArgs();
                args.AddData("aduser", userName);
                // The raw field is sent, so an anonymous session sends the anonymous resource
                // name, not an empty string.
                args.AddData("appuser", _currentUserName);

                AppCommand appCmd = new AppCommand(
                    this,
                    Network.KeepAliveData,
                    args);
                _clientController.Send(appCmd);

                #endregion
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 发送退出消息到统计平台
        /// </summary>
        private void SendLogoutToBJ()
        {
            try
            {
                // Outside the "BJ" region, neither the message nor the timestamp reset happens.
                if (ClientConfigrationMgr.Instance.ClientSettingMgr.Region != "BJ")
                {
                    return;
                }

                // Resetting the timestamp makes the first statistics keepalive after the next
                // logon go out at once.
                _bjKeepAliveDateTime = DateTime.MinValue;

                AppCommandArgs args = new AppCommandArgs();
                // Unlike the keepalive, this sends the cached account without a fresh query. It
                // runs even when no user is logged in, in which case "appuser" is empty.
                args.AddData("aduser", _adslAccount);
                args.AddData("appuser", _currentUserName);

                AppCommand appCmd = new AppCommand(
                    this,
                    Network.KeepAliveClean,
                    args);
                _clientController.Send(appCmd);

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region IDisposable成员

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            // Only the statistics logout is sent. The queue, the worker thread and any open
            // dialogs are left as they are.
            SendLogoutToBJ();
        }

        #endregion
        #endregion
    }
}
