/*
 * Central controller of the browser client, reached through the lazily created Instance. Its
 * constructor connects to the primary controller, waits for the configuration, and builds the
 * configuration manager, UI factory and extension manager. It then registers ClientCommand and
 * ClientEvent so remote commands and events call back into it. Start parses the launch argument,
 * takes a named instance lock, opens the first main window and runs the message loop. Windows live
 * in a dictionary keyed by an increasing index; when the last one closes, ExitApp applies the
 * exit-time clearing settings, unregisters the handlers and ends the application.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using VelleRa.Common;
using SolsaVio;
using VelleRa.Base;
using VelleRa;
using VelleRa.GeneralSetting;
using SolsaVio.DefaultEx;
using System.Threading;
using System.Text.RegularExpressions;


namespace SyneVex
{
    /// <summary>
    /// 控制器
    /// </summary>
    public class SyneVexCtrlr
    {
        #region member

        /// <summary>
        /// Remote link to the primary controller. Configuration, network state, forced pages and
        /// common data are all fetched by sending AppCommands through it and reading their result
        /// data.
        /// </summary>
        private IPrimaryController _clientController = null;        

        private IUIFactory _iUiFactory = null;

        /// <summary>
        /// Open main windows keyed by the index handed out in CreateMainWindow; keys start at 1 and
        /// are never reused.
        /// </summary>
        private Dictionary<int, MainWindowCtrlr> _mainWindowList = new Dictionary<int, MainWindowCtrlr>();

        /// <summary>
        /// Window that untargeted commands go to; when it is null, callers fall back to the first
        /// entry of _mainWindowList.
        /// </summary>
        private MainWindowCtrlr _currentMainWindowCtrlr = null;

        private ClientConfigrationMgr _clientConfigrationMgr = null;

        private ExtensionManager _extensionManager = null;

        private HostExBrowser _hostExBrowser = null;

        /// <summary>
        /// Last index handed out; it is pre-incremented, so the first window gets key 1.
        /// </summary>
        private int _mainWindowIndex = 0;

        private ClientCommand _cHandler = null;

        private ClientEvent _eHandler = null;

        /// <summary>
        /// Set from the launch argument; it gates both the start pages and the forced home pages.
        /// </summary>
        private bool _openPages = false;

        /// <summary>
        /// Set once the forced home pages have been sent to a window, so later network changes
        /// don't open them again.
        /// </summary>
        private bool _hasOpenForceHomePage = false;

        /// <summary>
        /// Kept in a field for the life of the process so the single-instance lock stays held.
        /// </summary>
        private ProcessMutex _instanceMutex = null;

        #endregion


        #region interface

        public ExtensionManager ExtensionManager { get { return _extensionManager; } }

        public static SyneVexCtrlr Instance
        {
            get
            {
                // Double-checked locking: the unlocked read serves the common case, and the second
                // check inside the lock stops two threads from both constructing. The constructor
                // runs all initialization, and the instance is stored even if that initialization
                // failed.
                if (null != _explorerCtrlr)
                {
                    return _explorerCtrlr;
                }

                lock (_syncRoot)
                {
                    if (_explorerCtrlr == null)
                    {
                        _explorerCtrlr = new SyneVexCtrlr();
                    }
                }
                return _explorerCtrlr;
            }
        }

        internal MainWindowCtrlr CurrentMainWindowCtrlr
        {
            get
            {
                return _currentMainWindowCtrlr;
            }
            set
            {
                _currentMainWindowCtrlr = value;
                // Plug-ins drive the window the user works in.
                if (null != value)
                {
                    // _hostExBrowser is created in InitialExtensionManager, so a non-null value
                    // can only be set after the constructor has reached that point.
                    _hostExBrowser.ExplorerController = value;
                }
            }
        }

        #endregion

        #region normal function

        public SyneVexCtrlr()
        {
            // The order matters. The configuration must be ready before Initialize reads it, and
            // Initialize builds the UI factory that RegisterCmd hands to ClientCommand. The
            // handlers come last, once everything they call exists.
            try
            {
                _clientController = new RemotePrimaryController();

                WaitCfg();

                Initialize();

                RegisterCmd();

                RegisterEvn();
            }
            catch (Exception ex)
            {
                // On any startup failure the handlers are unregistered; both Unregister methods
                // catch and log their own errors, including those for handlers never created.
                BrinovikTrace.Error(ex.ToString());
                UnregisterCmd();
                UnregisterEvn();
                Application.Exit();
            }
        }


        /// <summary>
        /// 主窗口关闭
        /// </summary>
        public void OnMainWindowClose(object sender, MainWindowClosingEventArgs e)
        {
            try
            {
                int key = e.Index;
                // A missing key throws KeyNotFoundException, which the catch below logs. The
                // closing window is disposed and the current-window pointer cleared, so later
                // commands fall back to the first remaining window.
                _currentMainWindowCtrlr = _mainWindowList[key];
                if (null != _currentMainWindowCtrlr)
                {
                    _currentMainWindowCtrlr.Dispose();
                    _currentMainWindowCtrlr = null;
                }

                _mainWindowList.Remove(key);

                // Closing the last window ends the application through ExitApp.
                if (_mainWindowList.Count == 0)
                {
                    ExitApp();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }


        /// <summary>
        /// 网络状态改变后,重新检查强制推广页
        /// </summary>
        public void OnNetworkStatusChanged()
        {
            try
            {
                CheckForceHomePage();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region private function

        /// <summary>
        /// 等待用户配置文件加载完毕
        /// </summary>
        private void WaitCfg()
        {
            try
            {
                bool newCreated;
                // If this call created the named mutex, no other holder exists and nothing needs
                // waiting for. Otherwise WaitOne blocks until the mutex can be acquired. Failures
                // are only logged, and startup goes on.
                ProcessMutex mutex = new ProcessMutex(false, "waitCfgMutex", out newCreated);
                if (newCreated)
                {
                    return;
                }

                mutex.WaitOne();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error("waitCfgMutex: " + ex.ToString());
            }
        }

        /// <summary>
        /// 等待数据层加载完毕
        /// </summary>
        private void WaitData()
        {
            try
            {
                bool newCreated;
                // Same pattern as WaitCfg under its own mutex name; CreateMainWindow calls it
                // before building each window.
                ProcessMutex mutex = new ProcessMutex(false, "waitDataMutex", out newCreated);
                if (newCreated)
                {
                    return;
                }

                mutex.WaitOne();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error("waitDataMutex: " + ex.ToString());
            }
        }

        void InitStaticData(object o)
        {
            try
            {
                // The string is discarded; only the lookup itself runs, on a pool thread, so it
                // does not hold up Start.
                ResUtil.GetString(ResEnum.Explorer, "Explorer_BrowserToolBar_ButtonNewTab");
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 启动
        /// </summary>
        public void Start(string[] args)
        {
            try
            {
                // Queued first so the resource lookup runs alongside window creation.
                ThreadPool.QueueUserWorkItem(new WaitCallback(InitStaticData));

                // Also sets _openPages, which OpenPages and CheckForceHomePage read later.
                string preUrl = ParseLaunchArgument(args, out _openPages);

                // One browser process per client: the first start holds this lock, a later one
                // leaves. (Process names can't tell the browser's processes apart under Mono.)
                bool isFirst;
                // isFirst reports whether this call created the named lock; only the creator goes
                // on to open windows.
                _instanceMutex = new ProcessMutex(true, "SyneVexWindow6F1A5029436B", out isFirst);

                if (isFirst)
                {
                    OpenMainWindow(preUrl);

                    // The default-browser and forced-page checks send remote commands, so they run
                    // on a pool thread and post any UI work back with BeginInvoke.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(DoSomeThing));

                    //打开起始页
                    OpenPages();

                    MemoryManager.MemoryOptimize();

                    // Runs the message loop without a main form; it returns only after
                    // Application.Exit, for example from ExitApp when the last window closes.
                    Application.Run();
                }
                else
                {
                    // A second start drops its handlers and exits before any message loop is
                    // started.
                    UnregisterCmd();
                    UnregisterEvn();
                    Application.Exit();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }


        /// <summary>
        /// The launch argument VelleRa passes: address + optional "pages" (open the start pages and
        /// the forced home pages) + the fixed suffix. Without the suffix the argument is ignored.
        /// </summary>
        public static string ParseLaunchArgument(string[] args, out bool openPages)
        {
            string preUrl = String.Empty;
            string identifierSuff = "722F6F4D-1FD5-43ba-8CFB-BD70BB7B5DB2";
            string pagesParam = "pages";

            // Missing, blank or suffix-less arguments are replaced by one empty string. The
            // short-circuit keeps args[0] from being read when args is empty.
            if (args.Length == 0 ||
                (args.Length == 1 && args[0].Trim().Length == 0) ||
                !args[0].Contains(identifierSuff))
            {
                args = new string[] { String.Empty };
            }

            preUrl = args[0];
            if (preUrl.EndsWith(identifierSuff, StringComparison.Ordinal))
            {
                preUrl = preUrl.Substring(0, preUrl.Length - identifierSuff.Length);
            }
            // The flag is the text just before the suffix; a "pages" inside the address is not it.
            if(preUrl.EndsWith(pagesParam, StringComparison.Ordinal))
            {
                if (preUrl.EndsWith(pagesParam, StringComparison.Ordinal))
                {
                    preUrl = preUrl.Substring(0, preUrl.Length - pagesParam.Length);
                }
                openPages=true;
            }else{
                openPages=false;
            }

            return preUrl;
        }

        /// <summary>
        /// Runs on a pool thread queued by Start: first the default-browser check, then the first
        /// forced-page check.
        /// </summary>
        private void DoSomeThing(object o)
        {           
            //检测默认浏览器
            CheckDefaultExplorer();

            //检测强制推广页
            CheckForceHomePage();
        }

        /// <summary>
        /// 打开主窗口
        /// </summary>
        public void OpenMainWindow(string url, uint command = CommandIds.NewTabAndNavigateBrowser)
        {
            try
            {
                // 如果列表无内容,则创建
                if (_mainWindowList.Count == 0)
                {
                    // The first window is created and navigated in one step; the command parameter
                    // is not used on this path.
                    CreateMainWindow(url);
                    return;
                }

                //是否空url
                MainWindowCtrlr wmc = GetCurrentWmc();
                // An empty url only brings the current or first window to the front, because
                // GetCurrentWmc activates it.
                if (url == String.Empty)
                {
                    return;
                }

                //新建标签
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("url", url);

                // command defaults to NewTabAndNavigateBrowser; ClientCommand passes
                // ClientCommandIDs.CmdOpenFile for BLOGGERACCESSED_KEEP_INDEX.
                AppCommand cmd = new AppCommand(this, command, args);
                wmc.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private MainWindowCtrlr GetCurrentWmc()
        {
            // Prefers the current window, otherwise the first dictionary entry, and activates
            // whichever it picks. The controller constructed here is returned only when neither
            // exists.
            MainWindowCtrlr wmc = new MainWindowCtrlr();
            if (null != _currentMainWindowCtrlr)
            {
                wmc = _currentMainWindowCtrlr;
                _currentMainWindowCtrlr.Activate();
            }
            else
            {
                // The loop body runs at most once: it takes the first entry and breaks.
                // MaxMainWindow below uses the same fallback.
                foreach (KeyValuePair<int, MainWindowCtrlr> pair in _mainWindowList)
                {
                    wmc = pair.Value;
                    wmc.Activate();
                    break;
                }
            }
            return wmc;
        }

        public void MaxMainWindow()
        {
            if (null != _currentMainWindowCtrlr)
            {
                _currentMainWindowCtrlr.MaxWindow();
            }
            else
            {
                foreach (KeyValuePair<int, MainWindowCtrlr> pair in _mainWindowList)
                {
                    pair.Value.MaxWindow();
                    break;
                }
            }
        }

        public void CreateMainWindow()
        {
            // The index is taken before any other work, so a window that fails to build still uses
            // up its key.
            int index = ++_mainWindowIndex;
            MainWindowCtrlr wc = new MainWindowCtrlr();

            //必须加载数据层成功再去创建窗口
            WaitData();

            // WaitData above blocks until the data layer has loaded. Only then is the window
            // initialized with the shared controller, UI factory and configuration, and created
            // under its index.
            wc.Initialize(_clientController, _iUiFactory, _clientConfigrationMgr);
            wc.CreateMainWindow(index);
            // OnMainWindowClose looks the window up by the index in its closing event, so that
            // index must match the key added below.
            wc.MainWindowClosing += new EventHandler<MainWindowClosingEventArgs>(OnMainWindowClose);
            _mainWindowList.Add(index, wc);
        }
        //打开指定请求
        public void CreateMainWindow(string url)
        {
            CreateMainWindow();

            // An empty url means a blank window with no navigation.
            if (url == String.Empty)
            {
                return;
            }
            AppCommandArgs args = new AppCommandArgs();
            args.AddData("url", url);

            AppCommand cmd = new AppCommand(this, CommandIds.NewTabAndNavigateBrowser, args);
            // The url goes to the current window if one is set, otherwise to the first entry in
            // the dictionary.
            if (null != _currentMainWindowCtrlr)
            {
                _currentMainWindowCtrlr.Send(cmd);
            }
            else
            {
                foreach (KeyValuePair<int, MainWindowCtrlr> pair in _mainWindowList)
                {
                    pair.Value.Send(cmd);
                    break;
                }
            }
        }
        /// <summary>
        /// 退出
        /// </summary>
        public bool ExitExplorer(bool isPrompt)
        {
            try
            {
                // isPrompt false skips both the setting and the dialog.
                if (!isPrompt)
                {
                    Exit();
                    return true;
                }
                if (!_clientConfigrationMgr.CustomSettingMgr.PromptWhenExit)
                {
                    Exit();
                    return true;
                }
                CompactDlgCtrlr comCtrlr = new CompactDlgCtrlr(_clientController, _iUiFactory, _clientConfigrationMgr);
                // The dialog is owned by the current window's form. Only a Yes answer exits; any
                // other answer returns false and keeps the browser running.
                if (comCtrlr.ShowExitPromptDlg(_currentMainWindowCtrlr.MainWindow) == DialogResult.Yes)
                {
                    Exit();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and answered with true.
                BrinovikTrace.Error(ex.ToString());
                return true;
            }
        }


        /// <summary>
        /// 打开帮助文件
        /// </summary>
        public void OpenHelpFile()
        {
            try
            {
                // The help file name from the client settings is joined to the executable's
                // directory. A missing file gets a message box instead of Process.Start.
                string helpName=ClientStaticDefine.GetExeDirectory() + @"\" + _clientConfigrationMgr.ClientSettingMgr.HelpFileName;
                if (!File.Exists(helpName))
                {
                    _iUiFactory.CreateMessageBox("msgbox1")
                      .Show("提示",
                      "帮助文档不存在,请修复程序！", 
                      MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Process.Start opens the file with its associated program; if that throws, the
                // catch logs it and shows a plain MessageBox.
                Process.Start(helpName); 
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                MessageBox.Show("打开帮助文档失败！",
                    "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// 展示注销提示
        /// </summary>
        public DialogResult ShowLogoutPrompt()
        {
            // Routes through GetCurrentWmc, so the current or first window is activated before its
            // prompt is shown. ClientCommand calls this on the UI thread.
            return GetCurrentWmc().ShowLogoutPrompt();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Initialize()
        {
            // The configuration manager comes back in the command's "cfgmgr" data; the as-cast
            // yields null for any other type.
            AppCommand cmd = new AppCommand(this, CommandIds.GetConfigrationManager, new AppCommandArgs());
            _clientController.Send(cmd);
            _clientConfigrationMgr = cmd.GetData("cfgmgr") as ClientConfigrationMgr;
            // GetUIFactory reads the theme from that configuration, so it must follow the line
            // above.
            _iUiFactory = GetUIFactory();

            // The shared UI control gets a fixed name and text here; ExitApp sets a different
            // fixed pair when the application exits.
            ClientStaticDefine.UiControl.Name = "SyneVexWindow6F1A5029436B";
            ClientStaticDefine.UiControl.Text = "SyneVexWindow6F1A5029436B";
            
            //初始化扩展接口
            InitialExtensionManager();
        }

        private IUIFactory GetUIFactory()
        {
            UIFactory uiFactory = null;
            try
            {
                // If the stored theme or schema cannot build a UIFactory, the fallback theme ID
                // with schema "1" is saved to the settings and used instead. If that also fails,
                // the user is told to reinstall, the application exits and null is returned.
                string themeID = _clientConfigrationMgr.GenernalSettingMgr.ThemeID;
                string schemaID = _clientConfigrationMgr.GenernalSettingMgr.SchemaID;
                uiFactory = new UIFactory(themeID, schemaID);
            }
            catch (Exception ex)
            {
                try
                {

                    _clientConfigrationMgr.GenernalSettingMgr.ThemeID = "A8117C4F-1A97-4598-86E6-40D54932D37A";
                    _clientConfigrationMgr.GenernalSettingMgr.SchemaID = "1";
                    _clientConfigrationMgr.GenernalSettingMgr.Save();

                    uiFactory = new UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1");
                    BrinovikTrace.Error(ex.ToString());
                }
                catch (Exception newEx)
                {
                    MessageBox.Show("程序文件损坏，请重新安装",
                        "错误",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BrinovikTrace.Error(newEx.ToString());
                    Application.Exit();
                }
            }

            return uiFactory;
        }

        private void InitialExtensionManager()
        {
            // CurrentMainWindowCtrlr's setter updates this host object. The extension host
            // receives it together with the UI factory, and the manager loads its configuration
            // immediately.
            _hostExBrowser = new HostExBrowser(_clientController);
            ExtensionHost extensionHost = new ExtensionHost("2.5", 
                _hostExBrowser, null, null,_iUiFactory);
            _extensionManager = new ExtensionManager(extensionHost, _clientController, _iUiFactory);
            _extensionManager.LoadConfig();
        }

        /// <summary>
        /// 关闭所有窗口
        /// </summary>
        private void CloseAllMainWindows()
        {
            try
            {
                Dictionary<int, MainWindowCtrlr>.ValueCollection valueColletion = null;
                // count is fixed before the loop. Each round re-reads Values, closes only the
                // first window and breaks, so no enumerator is advanced after a close. If closing
                // raises MainWindowClosing, OnMainWindowClose removes that entry and calls ExitApp
                // for the last one.
                for (int index = 0, count = _mainWindowList.Count; index < count; index++)
                {
                    valueColletion = _mainWindowList.Values;
                    foreach (MainWindowCtrlr frmWmController in valueColletion)
                    {
                        frmWmController.CloseMainWindow(false);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 检测是否为默认浏览器
        /// </summary>
        private void CheckDefaultExplorer()
        {
            // GetCommonData returns, in "value", whether the prompt was already shown; missing
            // data counts as not shown.
            AppCommand cmd1 = new AppCommand(this, CommandIds.GetCommonData, AppCommandArgs.Empty);
            _clientController.Send(cmd1);
            bool isNotPromptAgain = false;
            if (cmd1.TestData("value"))
            {
                isNotPromptAgain = (bool)cmd1.GetData("value");
            }

            // The dialog appears only when the setting asks for the check, the browser is not the
            // default, and the prompt has not been shown before.
            if ((_clientConfigrationMgr.GenernalSettingMgr.AlwaysCheckDefaultExplorer)//始终检查
                && !WrappedRegistryOperaton.IsDefaultExplorer() //是否为默认浏览器
                && !isNotPromptAgain)//没有提示过
            {
                IMainWindow window = null; 
                try
                {
                    if (_mainWindowList.Count > 0)
                    {
                        // Key 1 is the first window created. If it has closed, the lookup throws,
                        // the error is logged and the dialog gets no owner.
                        window = _mainWindowList[1].MainWindow;
                    }
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }

                _uiDelegate uiD = delegate()
                {
                    CompactDlgCtrlr comCtrlr = new CompactDlgCtrlr(_clientController, _iUiFactory, _clientConfigrationMgr);
                    comCtrlr.ShowDefaultExplorerDlg(window);
                };
                // This runs on a pool thread, so the dialog is posted to the UI thread with
                // BeginInvoke and not waited for.
                ClientStaticDefine.UiControl.BeginInvoke(uiD);                    

                AppCommandArgs args = new AppCommandArgs();
                args.AddData("value", true);
                // Records that the prompt was shown, so later checks skip it.
                AppCommand cmd = new AppCommand(this, CommandIds.SetCommonData, args);
                _clientController.Send(cmd);
            }
        }

        /// <summary>
        /// 检查强制推广页,是否打开
        /// </summary>
        private void CheckForceHomePage()
        {
            try
            {
                // This runs at startup and on every network change. It returns at once after the
                // pages have opened, when the launch argument did not ask for pages, or while the
                // network is down. So an offline start opens the pages at the next change that
                // reports a connection.
                if (_hasOpenForceHomePage)
                {
                    return;
                }

                if (!_openPages)
                {
                    return;
                }

                //检查网络是否连接
                AppCommand cmd = new AppCommand(this, (int)CommandIds.IsNetworkConnected, AppCommandArgs.Empty);
                _clientController.Send(cmd);
                // The cast throws if "isnetworkconnected" is missing or not a bool; the catch
                // below logs it.
                bool isNetworkConnected = (bool)cmd.GetData("isnetworkconnected");

                if (isNetworkConnected)
                {
                    ShowForceHomePage();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 退出应用程序
        /// </summary>
        private void ExitApp()
        {
            try
            {
                try
                {
                    bool needSaveSetting = false;
                    // Nothing is cleared unless this master switch is on; each sub-setting then
                    // clears its own record.
                    if (_clientConfigrationMgr.GenernalSettingMgr.IsClearRecordWhenExit)
                    {
                        if (_clientConfigrationMgr.GenernalSettingMgr.ClearBrowserHistroyWhenExit)
                        {
                            foreach (KeyValuePair<int, MainWindowCtrlr> pair in _mainWindowList)
                            {
                                AppCommand appCmd1 = new AppCommand(this, (int)CommandIds.ClearTempUrlBeforeExitCommand, AppCommandArgs.Empty);
                                pair.Value.Send(appCmd1);
                            }
                        }

                        if (_clientConfigrationMgr.GenernalSettingMgr.ClearCookiesWhenExit)
                        {
                            DeleteCookie();
                        }

                        if (_clientConfigrationMgr.GenernalSettingMgr.ClearInputWebAddressWhenExit)
                        {
                            _clientConfigrationMgr.ApplySettingMgr.ClearBrowserHistroy();
                            needSaveSetting = true;
                        }
                        if (_clientConfigrationMgr.GenernalSettingMgr.ClearSearchHistroyWhenExit)
                        {
                            _clientConfigrationMgr.ApplySettingMgr.ClearSearchHistroy();
                            needSaveSetting = true;
                        }
                        // needSaveSetting collects both history clears, so clearing addresses and
                        // searches together still gives a single Save.
                        if (needSaveSetting)
                        {
                            _clientConfigrationMgr.ApplySettingMgr.Save();
                        }
                    }

                    ClientStaticDefine.UiControl.Name = "VelleRaWindowName6F1A5029436B";
                    ClientStaticDefine.UiControl.Text = "VelleRaWindowName6F1A5029436B";

                    // Both the normal and the failure path unregister the handlers before the
                    // finally block exits the application.
                    UnregisterCmd();
                    UnregisterEvn();
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                    UnregisterCmd();
                    UnregisterEvn();
                }
            }
            finally
            {
                // This runs even if logging or unregistering in the catch throws.
                Application.Exit();
            }
        }

        /// <summary>
        /// 删除cookies
        /// </summary>
        private void DeleteCookie()
        {
            try
            {
                string exploreCookiesAddress = Environment.GetFolderPath(Environment.SpecialFolder.Cookies);
                // GetFileSystemEntries lists files and folders; File.Exists below is false for
                // folders, so only files are deleted.
                string[] s = Directory.GetFileSystemEntries(exploreCookiesAddress);
                foreach (string file in s)
                {
                    if (!File.Exists(file))
                    {
                        continue;
                    }

                    FileInfo fileInfo = new FileInfo(file);
                    // Read-only files are set to Normal, which also clears their other attributes,
                    // before File.Delete. The first exception stops the loop and leaves the
                    // remaining entries in place.
                    if (fileInfo.Attributes.ToString().IndexOf("ReadOnly") != -1)
                    {
                        fileInfo.Attributes = FileAttributes.Normal;
                    }

                    File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private static void ExitMonitorProc(object state)
        {
            // Allows a normal shutdown 6000 ms, then kills the current process.
            Thread.Sleep(6000);
            Process proc = Process.GetCurrentProcess();
            proc.Kill();
        }


        /// <summary>
        /// 打开起始页
        /// </summary>
        private void OpenPages()
        {
            // Both startup options send to _currentMainWindowCtrlr without a null check; an
            // exception there propagates to Start's catch.
            if (!_openPages)
            {
                return;
            }

            switch (_clientConfigrationMgr.GenernalSettingMgr.StartUpPage)
            {
                case StartupTabsTypes.HomePage:
                    AppCommand cmd1 = new AppCommand(this, CommandIds.OpenHomePage, AppCommandArgs.Empty);
                    _currentMainWindowCtrlr.Send(cmd1);
                    break;
                case StartupTabsTypes.PrePage:   
                {
                    // The previous pages come as two collections, LastPageList first and
                    // SlaverLastPageList second, and are opened together in that order.
                    PageCollection attachPageList = _clientConfigrationMgr.GenernalSettingMgr.LastPageList;
                    PageCollection SlaverAttachPageList = _clientConfigrationMgr.GenernalSettingMgr.SlaverLastPageList;
                    List<PageCollection> pcList = new List<PageCollection>();
                    pcList.Add(attachPageList);
                    pcList.Add(SlaverAttachPageList);
                    _currentMainWindowCtrlr.OpenLastPages(pcList);
                    break;
                }
                case StartupTabsTypes.NotStartPage: 
                default:
                    break;
            }
        }

        /// <summary>
        /// Parameterless signature for the closures posted with BeginInvoke.
        /// </summary>
        delegate void _uiDelegate();

        /// <summary>
        /// 展示强制推广页
        /// </summary>
        private void ShowForceHomePage()
        {
            try
            {
                AppCommand appCmd3 = new AppCommand(this, CommandIds.FetchForcedHomePage, AppCommandArgs.Empty);
                _clientController.Send(appCmd3);
                // Null data or an empty list ends here. A value that is not a string[] throws on
                // the cast and is logged.
                object dataList = appCmd3.GetData("forcedhomepagelist");

                if (dataList==null)
                {
                    return;
                }
                string[] urls = (string[])dataList;
                if (null == urls || urls.Length<=0)
                {
                    return;
                }

                _uiDelegate uId = delegate()
                {
                    // Empty entries are skipped; each other url opens a new tab in the current
                    // window.
                    foreach(string strUrl in urls)
                    {
                        if(!String.IsNullOrEmpty(strUrl))
                        {
                            AppCommandArgs appCmdArg = new AppCommandArgs();
                            appCmdArg.AddData("url", strUrl);

                            AppCommand appCmd = new AppCommand(this, CommandIds.NewTabAndNavigateBrowser, appCmdArg);
                            _currentMainWindowCtrlr.Send(appCmd);
                        }
                    }
                    // The flag is set on the UI thread only after the tabs are sent, which stops
                    // CheckForceHomePage from sending them again.
                    _hasOpenForceHomePage = true;
                };
                ClientStaticDefine.UiControl.BeginInvoke(uId);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        
        /// <summary>
        /// 将由ProcessMessage产生的字符串转换为一个args的字符串数组
        /// </summary>
        private string[] ConvertProcessMessageStringToArgs(String msg)
        {
         
            string pattern = @"(((?<=^\w+)\s+)|((?<=-\w+)\s+))";
            string[] substrs = Regex.Split(msg, pattern, RegexOptions.ExplicitCapture);
           
            return substrs;
        }

        /// <summary>
        /// 退出
        /// </summary>
        private void Exit()
        {
            try
            {
                CloseAllMainWindows();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                // If closing the windows throws, ExitMonitorProc kills the process six seconds
                // later.
                ThreadPool.QueueUserWorkItem(new WaitCallback(ExitMonitorProc));
            }
        }

        /// <summary>
        /// 取消注册命令
        /// </summary>
        private void UnregisterCmd()
        {
            try
            {
                // Removes the command handler and the extension manager from the primary
                // controller. Errors, such as those for handlers a failed startup never created,
                // are only logged.
                _clientController.UnregisterCmdHandler(_cHandler);
                _clientController.UnregisterCmdHandler(_extensionManager);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 取消注册事件
        /// </summary>
        private void UnregisterEvn()
        {
            try
            {
                _clientController.UnregisterEventHandler(_eHandler);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 注册命令
        /// </summary>
        private void RegisterCmd()
        {
            _cHandler = new ClientCommand(this, _iUiFactory);
            // Window, theme and maximize commands are registered as UI handlers with UiControl,
            // and OpenHelpFile as asynchronous. ShowLogoutPrompt and ExitExplorerCommand are
            // synchronous: the caller waits for the result, which ClientCommand computes on the UI
            // thread through InvokeOnUi.
            _clientController.RegisterCmdUIHandler(new uint[]{
                CommandIds.CreateMainWindow,
                CommandIds.OpenMainWindow,
                CommandIDS.BLOGGERACCESSED,
                CommandIDS.BLOGGERACCESSED_KEEP_INDEX,
                CommandIds.MaxMainWindow,
                CommandIds.ChangeTheme},_cHandler, ClientStaticDefine.UiControl);
            _clientController.RegisterCmdAsyncHandler(new uint[]{
                CommandIds.OpenHelpFile
            }, _cHandler);
            _clientController.RegisterCmdSyncHandler(new uint[]{
                CommandIds.ShowLogoutPrompt,
                CommandIds.ExitExplorerCommand }, _cHandler);
        }


        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvn()
        {
            _eHandler = new ClientEvent(this);
            // NetworkStatusChanged reaches ClientEvent, which calls OnNetworkStatusChanged.
            _clientController.RegisterEventSyncHandler(new uint[]{
                EventIds.NetworkStatusChanged}, _eHandler);
        }

        #endregion

        #region fields

        /// <summary>
        /// Lock object guarding the creation of the single controller held in _explorerCtrlr.
        /// </summary>
        static object _syncRoot = new object();

        static SyneVexCtrlr _explorerCtrlr = null;

        #endregion
    }
}
