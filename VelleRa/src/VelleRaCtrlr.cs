/*
 * Runs the client's startup and lifetime as a singleton controller. Start translates
 * configuration, initializes the managers, shows the logon step, handles a dialer argument and
 * then blocks in the WinForms message loop. User and inter-process requests are forwarded to a
 * separate explorer process: when its window is not found the executable is launched, otherwise a
 * command is sent through Send. Network events drive a once-per-run forced-update check or an
 * optional auto-dial. Registered commands and events come back through Excute and Handle, and a
 * few shared flags are read and written by them.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

using VelleRa.Common;
using VelleRa.Base;
using SolsaVio;
using SolsaVio.DefaultEx;
using VelleRa.ConfigReader;

namespace VelleRa
{
	/// <summary>
	///  基于Windows窗体协议， 母版程序入口类。
	/// </summary>
    public class VelleRaCtrlr : PrimaryController, ICommandHandler, IEventHandler
    {
        /// <summary>
        /// Built once in Initialize from the configured theme, passed to several managers, and
        /// re-themed in place by ChangeTheme.
        /// </summary>
        private IUIFactory _uiFactory;
        private Control _uiControl;
        private TrayIconMgr _trayIconMgr = null;
        private VisitStat _visitStat;

        /// <summary>
        /// Set by StartExplorer and by OPEN_PAGES, reported by ISOPENPAGES, and consumed by the
        /// next RunExplorer call whose isOpen is true.
        /// </summary>
        private bool _hasOpenPages = false;
        /// <summary>
        /// Written by SET_DEFAULTEXPLORER and returned by UNSET_DEFAULTEXPLORER; no other code in
        /// this class reads it.
        /// </summary>
        private bool _hasCheckDefaultExplorer = false;
        /// <summary>
        /// Keeps the forced-install prompt to one send per run, even though network events keep
        /// arriving.
        /// </summary>
        private bool _hasCheckFroce = false;
        private static object _syncRoot = new object();
        private static VelleRaCtrlr _clientController = null;
        public static VelleRaCtrlr Instance
        {
            get
            {
                // Fast path without the lock once the instance exists; the second null check
                // inside the lock means two threads racing on first access still create only one
                // controller.
                if (_clientController != null)
                    return _clientController;
                lock (_syncRoot)
                {
                    if (_clientController == null)
                    {
                        _clientController = new VelleRaCtrlr();
                    }
                    return _clientController;
                }
            }
        }

        /// <summary>
        /// The order matters. Initialize registers the handlers and managers that OpenLogonDlg and
        /// CheckDialer send commands to. Application.Run blocks until Application.Exit is called.
        /// </summary>
        public void Start(string[] args)
        {
            Transfer();
            Initialize();
            OpenLogonDlg();
            CheckDialer(args);
            Application.Run();
        }

        /// <summary>
        /// Only args[0] is examined, case-insensitively, and anything other than "-dialer" does
        /// nothing. Dial status is read back right after Send: when connected over WAN or PPPoE the
        /// dialer is closed silently, otherwise a quiet dial-up is requested. Errors, including a
        /// failed cast of the status, are logged.
        /// </summary>
        private void CheckDialer(string[] args)
        {
            if (args.Length <= 0)
                return;
            if (args[0].ToLower() == "-dialer")
            {
                try
                {
                    AppCommand appcmdForDialerStatus = new AppCommand(this, CommandIDS.DIAL_STATUS, AppCommandArgs.Empty);
                    _clientController.Send(appcmdForDialerStatus);
                    DialConnectionState retval = (DialConnectionState)appcmdForDialerStatus.GetData("dialconnectionstate");
                    if (retval == DialConnectionState.WanConnected || retval == DialConnectionState.PPPoEConnected)
                    {
                        AppCommand appcmdForCloseDialer = new AppCommand(this, CommandIDS.DIALER_CLOSE_SILENCED, AppCommandArgs.Empty);
                        _clientController.Send(appcmdForCloseDialer);
                    }
                    else
                    {
                        AppCommand appcmdForConnectNetwork = new AppCommand(this, CommandIDS.DIALUP_TOQUIET, AppCommandArgs.Empty);
                        _clientController.Send(appcmdForConnectNetwork);
                    }
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
            }
        }
        private void DoSomeThing(object o)
        {
        }
        #region 翻译配置文件

        /// <summary>
        /// Called first in Start, before any configuration manager is initialized.
        /// </summary>
        private void Transfer()
        {
            Translate translate = new Translate();
            translate.BeginTranslate();
        }

        #endregion

        /// <summary>
        /// Launch path: when the explorer window is not found, the explorer process is started with
        /// the URL, and isOpen is used only there, by RunExplorer. Running path: the URL is sent as
        /// EXPLORER_OPEN_MAINWINDOW. Exceptions are logged, not rethrown.
        /// </summary>
        public void OpenMainWindow(string url, bool isOpen)
        {
            try
            {
                bool isFound = ProcessCommunication.CustomizedFindWindow("SyneVexWindow6F1A5029436B");
                if (!isFound)
                {
                    RunExplorer(url, isOpen);
                    return;
                }

                AppCommandArgs args = new AppCommandArgs();
                args.AddData("url", url);
                AppCommand appCmd = new AppCommand(this, CommandIDS.EXPLORER_OPEN_MAINWINDOW, args);
                _clientController.Send(appCmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        public void OpenMainWindow(string url)
        {
            OpenMainWindow(url, true);
        }

        public void CreateMainWindow(string url)
        {
            CreateMainWindow(url, true);
        }
        /// <summary>
        /// Identical to OpenMainWindow except that a running explorer receives
        /// EXPLORER_CREATE_MAINWINDOW.
        /// </summary>
        public void CreateMainWindow(string url, bool isOpen)
        {
            try
            {
                bool isFound = ProcessCommunication.CustomizedFindWindow("SyneVexWindow6F1A5029436B");
                if (!isFound)
                {
                    RunExplorer(url, isOpen);
                    return;
                }
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("url", url);
                AppCommand appCmd = new AppCommand(this, CommandIDS.EXPLORER_CREATE_MAINWINDOW, args);
                _clientController.Send(appCmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// The application keeps running whenever ExitExplorer returns false.
        /// </summary>
        public void ExitApp(bool isPrompt)
        {
            try
            {
                if (ExitExplorer(isPrompt))
                    Exit();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// First network check: when offline, auto-dial may be requested depending on
        /// configuration; when online, the forced-update check runs.
        /// </summary>
        private void OnFirstNetworkCheckComplete()
        {
            try
            {
                AppCommand appcmdForCheckNetwork = new AppCommand(this, CommandIDS.NETWORK_CONNECTIONSTATUS_IS_NETWORKCONNECTED, AppCommandArgs.Empty);
                _clientController.Send(appcmdForCheckNetwork);
                bool result = (bool)appcmdForCheckNetwork.GetData("isnetworkconnected");
                if (!result)
                {
                    CheckDialConfig();
                }
                else
                {
                    CheckForceUpdate();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Later status changes only act when connected; going offline triggers nothing here.
        /// </summary>
        private void OnNetWorkCheckComplete()
        {
            try
            {
                AppCommand appcmdForCheckNetwork = new AppCommand(this, CommandIDS.NETWORK_CONNECTIONSTATUS_IS_NETWORKCONNECTED, AppCommandArgs.Empty);
                _clientController.Send(appcmdForCheckNetwork);
                bool result = (bool)appcmdForCheckNetwork.GetData("isnetworkconnected");
                if (result)
                {
                    CheckForceUpdate();
                    return;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// The first token names the target process type. Enum.Parse is case-sensitive and throws
        /// on unknown names, which the catch below logs. The remainder of the message is trimmed
        /// and passed on. Example: "vellera -new a.com" gives type vellera and remainder "-new
        /// a.com", which goes to StartExplorer as one argument with isOpenPages false.
        /// </summary>
        private void OnProcessMessageReceived(string msg)
        {
            try
            {
                string[] ssArr = ConvertProcessMessageStringToArgs(msg);
                if (ssArr.Length < 1)
                    return;
                ProcessMessageType destProcType = (ProcessMessageType)Enum.Parse(typeof(ProcessMessageType), ssArr[0]);
                // Removing by the token's length works because the split's first element always
                // starts the original string.
                msg = msg.Remove(0, ssArr[0].Length).Trim();
                switch (destProcType)
                {
                    case ProcessMessageType.liveupdater:
                        ProcessLiveUpdaterAppMessage(msg);
                        break;
                    case ProcessMessageType.vellera:
                        if (msg == "-dialer")
                        {
                            CheckDialer(new string[] { "-dialer" });
                            break;
                        }
                        StartExplorer(new string[] { msg }, false);
                        break;
                    case ProcessMessageType.installer:
                        ProcessInstallerMessage(msg);
                        break;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnFrocessCommunicationClosing(object sender, FormClosingEventArgs e)
        {
        }


        /// <summary>
        /// If the configured theme fails, a fixed default theme ID with schema "1" is saved to the
        /// configuration so later starts use it, and the original error is logged. If that also
        /// fails, a reinstall message is shown, Application.Exit is called and null is returned.
        /// </summary>
        private IUIFactory GetUIFactory()
        {
            SolsaVio.DefaultEx.UIFactory factory = null;
            try
            {
                string themeID = ClientConfigrationMgr.Instance.GenernalSettingMgr.ThemeID;
                string schemaID = ClientConfigrationMgr.Instance.GenernalSettingMgr.SchemaID;
                factory = new SolsaVio.DefaultEx.UIFactory(themeID, schemaID);
            }
            catch(Exception ex)
            {
                try
                {
                    ClientConfigrationMgr.Instance.GenernalSettingMgr.ThemeID = "A8117C4F-1A97-4598-86E6-40D54932D37A";
                    ClientConfigrationMgr.Instance.GenernalSettingMgr.SchemaID = "1";
                    ClientConfigrationMgr.Instance.GenernalSettingMgr.Save();
                    factory = new SolsaVio.DefaultEx.UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1");
                    BrinovikTrace.Error(ex.ToString());
                }
                catch(Exception ex1)
                {
                    MessageBox.Show("程序文件损坏，请重新安装", "错误",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BrinovikTrace.Error(ex1.ToString());
                    Application.Exit();
                }
            }
            return factory;
        }

        /// <summary>
        /// Steps run in this order. The information and configuration managers come first, then the
        /// configuration mutex is released. The UI factory reads the configuration, and handlers
        /// are registered before the managers that send commands. The data mutex is released after
        /// the managers, and the message hook, tray icon and visit statistics come last.
        /// </summary>
        private void Initialize()
        {
            InformationReceiveMgr.Instance.Initialize(this);
            ClientConfigrationMgr.Instance.Initialize(this);

            if (_waitCfgMutex != null)
            {
                _waitCfgMutex.ReleaseMutex();
                _waitCfgMutex = null;
            }

            // Must be assigned before RegisterCmd, which binds the theme handler to this control.
            _uiControl = ClientStaticDefine.UiControl;
            _uiFactory = GetUIFactory();

            RegisterCmd();
            RegisterEvn();

            VelleRaStack.Instance.Initialize(this);
            UserStatusMgr.Instance.Initialize(this, _uiFactory);

            NetworkMgr.Instance.Initialize(this, _uiFactory);
            FavoriteMgr.Instance.Initialize(this);
            RssSubscribeMgr.Instance.Initialize(this);
            ClientConfigUIMgr.Instance.Initialize(this, _uiFactory);
            DownloadManager.Instance.Initialize(this);

            if (_waitDataMutex != null)
            {
                _waitDataMutex.ReleaseMutex();
                _waitDataMutex = null;
            }
            
            // The UI control gets a fixed name and text, and is cast to ProcessCommunication so
            // that incoming process messages reach OnProcessMessageReceived.
            ClientStaticDefine.UiControl.Name = "VelleRaWindowName6F1A5029436B";
            ClientStaticDefine.UiControl.Text = "VelleRaWindowName6F1A5029436B";
            ((ProcessCommunication)ClientStaticDefine.UiControl).ReceiveMessage += new ProcessCommunication.CommunicateEventHandler(OnProcessMessageReceived);
            _trayIconMgr = new TrayIconMgr(this, _uiFactory);
            _visitStat = new VisitStat();
            _visitStat.Initialize(this);
            MemoryManager.MemoryOptimize();
        }
        
        /// <summary>
        /// No arguments, or a single blank one, opens the main window with no URL. Otherwise only
        /// args[0] is parsed, as a whole command string.
        /// </summary>
        public void StartExplorer(string[] args, bool isOpenPages)
        {
            _hasOpenPages = isOpenPages;
            if (args.Length == 0 || (args.Length == 1 && args[0].Trim().Length == 0))
            {
                OpenMainWindow("");
                return;
            }

            ProcessCommandLineMessage(args[0]);
        }

        private string[] ConvertProcessMessageStringToArgs(string msg)
        {
            string pattern = @"(((?<=^\w+)\s+)|((?<=-\w+)\s+))";
            return Regex.Split(msg, pattern, RegexOptions.ExplicitCapture);
        }

        private void ProcessCommandLineMessage(string paraments)
        {
            string[] ssArr = ConvertProcessMessageStringToArgs(paraments);
            string param = @"-slf";
            string uri = string.Empty;
            if (ssArr.Length > 0)
            {
                if (ssArr[0][0] == '-')   //是参数
                {
                    if (ssArr.Length > 1)
                        param = ssArr[0];
                }
                else
                {
                    param = String.Empty;
                    uri = ssArr[0];
                }
                if (ssArr.Length > 1)
                    uri = ssArr[1];
            }
            // "-runafter <pid>" polls every 2 s on the calling thread until that process is gone,
            // then opens a blank main window.
            if (param == @"-runafter")
            {
                string processID = uri;
                bool result = false;
                do 
                {
                    result = CheckProcess(processID);
                    Thread.Sleep(2000);
                } while (result);
                uri = String.Empty;
            }
            if (uri != String.Empty)
            {
                if (uri.IndexOf(":") == -1)
                    uri = String.Format("http://{0}", uri);
                OpenExplorer(uri, param);
            }
            else
                OpenMainWindow("");
        }

        /// <summary>
        /// True only while the process exists and has not exited. A non-numeric ID or a missing
        /// process throws, and returning false ends the caller's wait loop.
        /// </summary>
        private bool CheckProcess(string processID)
        {
            try
            {
                Process process = Process.GetProcessById(Convert.ToInt32(processID));
                return !process.HasExited;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// VER_UPDATE_MODE is sent on every call, ahead of the once-only guard. The forced-install
        /// prompt is sent once, and its completion handler, set after Send, is ForceUpdateDelegate.
        /// </summary>
        private void CheckForceUpdate()
        {
            try
            {
                AppCommand queryInstallMode = new AppCommand(this, CommandIDS.VER_UPDATE_MODE, AppCommandArgs.Empty);
                _clientController.Send(queryInstallMode);
                if (_hasCheckFroce)
                    return;
                AppCommand appcmd = new AppCommand(this, CommandIDS.VER_FORCE_INSTALL_PROMPT, AppCommandArgs.Empty);         //检查是否需要强制更新
                base.Send(appcmd);
                appcmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(ForceUpdateDelegate));
                _hasCheckFroce = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Launches the updater when the reply's "res" is true; a missing key fails the cast and is
        /// logged.
        /// </summary>
        private void ForceUpdateDelegate(Hashtable hash)
        {
            try
            {
                if ((bool)hash["res"])
                {
                    RunLiveUpdate();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// "-new" creates a window without pages. "-slf" and "-k" open a blank main window, poll
        /// each second until the explorer window exists, then send the URL as BLOGGERACCESSED or as
        /// its keep-index variant. Any other param, including empty, opens the main window at the
        /// URL.
        /// </summary>
        private void OpenExplorer(string url, string param)
        {
            bool isFound = false;
            AppCommandArgs urlArgs = new AppCommandArgs();
            urlArgs.AddData("url", url);
            switch (param)
            {
                case "-new":
                    CreateMainWindow(url, false);
                    break;
                case "-slf":
                    OpenMainWindow("");
                    do 
                    {
                        Thread.Sleep(1000);
                        isFound = ProcessCommunication.CustomizedFindWindow("SyneVexWindow6F1A5029436B");
                    } while (!isFound);

                    AppCommand appCommand = new AppCommand(this, CommandIDS.BLOGGERACCESSED, urlArgs);
                    _clientController.Send(appCommand);
                    break;
                case "-k":  //（保Tab位置）
                    OpenMainWindow("");
                    do
                    {
                        Thread.Sleep(1000);
                        isFound = ProcessCommunication.CustomizedFindWindow("SyneVexWindow6F1A5029436B");
                    } while (!isFound);

                    AppCommand appCommand1 = new AppCommand(this, CommandIDS.BLOGGERACCESSED_KEEP_INDEX, urlArgs);
                    _clientController.Send(appCommand1);
                    break;

                default:
                    OpenMainWindow(url, false);
                    break;
            }
        }
        private void ProcessLiveUpdaterAppMessage(string msg)
        {
            string[] ssArr = ConvertProcessMessageStringToArgs(msg);
            if (ssArr.Length < 1)
                return;
            ProcessMessage message = (ProcessMessage)Enum.Parse(typeof(ProcessMessage), ssArr[0]);
            string[] args = new string[ssArr.Length - 1];
            Array.Copy(ssArr, 1, args, 0, ssArr.Length - 1);
            switch (message)
            {
                case ProcessMessage.exitapp:
                    ExitApp(false);
                    break;
                case ProcessMessage.open:
                    string url = string.Empty;
                    foreach (string str in args)
                    {
                        url += str;
                    }
                        

                    OpenMainWindow(url.Trim());
                    break;
            }
        }

        /// <summary>
        /// The whole remainder must exactly match a ProcessMessage name, and only exitapp acts.
        /// </summary>
        private void ProcessInstallerMessage(string args)
        {
            if (string.IsNullOrEmpty(args))
                return;
            ProcessMessage message = (ProcessMessage)Enum.Parse(typeof(ProcessMessage), args);
            switch (message)
            {
                case ProcessMessage.exitapp:
                    ExitApp(false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The auto-login flag is read back from the command right after Send. When it is true,
        /// startup skips the login form. Otherwise region "BJ", compared case-insensitively,
        /// selects a separate login dialog command, and every other region uses LOGINCLASS.
        /// </summary>
        private void OpenLogonDlg()
        {
            AppCommand appCmdForIsAutoLogin = new AppCommand(this, CommandIDS.ISAUTOLOGIN, AppCommandArgs.Empty);
            _clientController.Send(appCmdForIsAutoLogin);
            bool retval = (bool)appCmdForIsAutoLogin.GetData("value");
            if (retval)
            {
                AppCommand appCmdForAutoLogin = new AppCommand(this, CommandIDS.CLIENTSTARTUP_WITHOUT_LOGINFORM, AppCommandArgs.Empty);
                _clientController.Send(appCmdForAutoLogin);
            }
            else
            {
                string region = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
                if (region.Equals("BJ", StringComparison.OrdinalIgnoreCase))
                {
                    AppCommand appCmdForBJ = new AppCommand(this, CommandIDS.LOGINDLG_FORBALDUR, AppCommandArgs.Empty);
                    _clientController.Send(appCmdForBJ);
                }
                else
                {
                    AppCommand appCmdForCommon = new AppCommand(this, CommandIDS.LOGINCLASS, AppCommandArgs.Empty);
                    _clientController.Send(appCmdForCommon);
                }
            }
        }

        private void CheckDialConfig()
        {
            if (ClientConfigrationMgr.Instance.GenernalSettingMgr.AutoDialUpAtStart)
            {
                AppCommand appCmd = new AppCommand(this, CommandIDS.DIALUP_TOQUIET, AppCommandArgs.Empty);
                _clientController.Send(appCmd);
            }
        }

        /// <summary>
        /// Argument build: the URL, then "pages" when the pending flag is set and isOpen is true
        /// (the flag is cleared so only this launch gets it), then a fixed suffix, all quoted.
        /// Example: url "" with the flag set gives "\"pages722F6F4D-1FD5-43ba-8CFB-BD70BB7B5DB2\"".
        /// </summary>
        private bool RunExplorer(string args, bool isOpen)
        {
            string extArgs = args;
            if (_hasOpenPages)
            {
                if (isOpen)
                {
                    extArgs = args + "pages";
                    _hasOpenPages = false;
                }
            }

            extArgs += "722F6F4D-1FD5-43ba-8CFB-BD70BB7B5DB2";
            extArgs = "\"" + extArgs + "\"";
            // The explorer's path is this assembly's location with its module file name replaced
            // by the explorer's file name. False is returned if that file does not exist.
            string clientPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            string clientModule = System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name;
            string explorerPath = clientPath.Replace(clientModule, "SyneVex.exe");
            if (!File.Exists(explorerPath))
                return false;
            Process p = new Process();
            p.StartInfo.FileName = explorerPath;
            p.StartInfo.Arguments = extArgs;
            return p.Start();
        }

        /// <summary>
        /// Same path derivation, for the updater executable; failures are logged and return false.
        /// </summary>
        private bool RunLiveUpdate()
        {
            try
            {
                string clientPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                string clientModule = System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name;
                string liveupdatePath = clientPath.Replace(clientModule, "BrinovikLiveUpdater.exe");
                if (!File.Exists(liveupdatePath))
                    return false;
                Process p = new Process();
                p.StartInfo.FileName = liveupdatePath;
                return p.Start();
            }
            catch(Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return false;
            }
           
        }
        
        /// <summary>
        /// Returns true, meaning go ahead and exit, when no explorer window exists, when the
        /// explorer sets no "succeed" value, or on any error. Otherwise the explorer's answer
        /// decides. isPrompt travels as "value".
        /// </summary>
        private bool ExitExplorer(bool isPrompt)
        {
            try
            {
                bool isFound = ProcessCommunication.CustomizedFindWindow("SyneVexWindow6F1A5029436B");
                if (!isFound)
                    return true;
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("value", isPrompt);
                AppCommand appCmd = new AppCommand(this, CommandIDS.EXIT_EXPLORER, args);
                _clientController.Send(appCmd);
                object obj = appCmd.GetData("succeed");
                if (obj == null)
                    return true;
                return (bool)obj;
            }
            catch(Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return true;
            }
            
        }

        /// <summary>
        /// Application.Exit always runs in finally. If cleanup threw, a pool thread kills the
        /// process 6 s later, so it ends even if the exit does not complete.
        /// </summary>
        private void Exit()
        {
            try
            {
                _trayIconMgr.ExitTrayIcon();
                UserStatusMgr.Instance.Dispose();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                ThreadPool.QueueUserWorkItem(ExitMonitorProc);
            }
            finally
            {
                Application.Exit();
            }
        }
        /// <summary>
        /// Waits 6000 ms, then kills the current process outright.
        /// </summary>
        private static void ExitMonitorProc(object state)
        {
            Thread.Sleep(6000);
            Process process = Process.GetCurrentProcess();
            process.Kill();
            return;
        }
        /// <summary>
        /// Async handlers cover exit, open, create and update. Sync handlers cover the flag
        /// commands whose callers read reply data right after Send. The theme change is registered
        /// as a UI handler bound to _uiControl.
        /// </summary>
        private void RegisterCmd()
        {
            _clientController.RegisterCmdAsyncHandler(new uint[] { CommandIDS.EXIT_APP,
                                                            CommandIDS.OPEN_MAINWINDOW,
                                                            CommandIDS.CREATE_MAINWINDOW,
                                                            CommandIDS.RUN_LIVEUPDATE_APP},
                                                      this);
            _clientController.RegisterCmdSyncHandler(new uint[] { CommandIDS.UNSET_DEFAULTEXPLORER,
                                                           CommandIDS.ISOPENPAGES,
                                                           CommandIDS.SET_DEFAULTEXPLORER,
                                                           CommandIDS.OPEN_PAGES},
                                               this);
            _clientController.RegisterCmdUIHandler(new uint[] { CommandIDS.UI_CHANGETHEME }, this, _uiControl);
        }
        private void RegisterEvn()
        {
            _clientController.RegisterEventSyncHandler(new uint[] { EventIDS.SYSTEM_NETWORKCOMPLETE,
            EventIDS.USERSTATUS_LOGINCOMPLETE, EventIDS.NETWORKSTATUSCHANGED }, this);
        }

        /// <summary>
        /// Query commands reply by adding "value" to the command. Setter commands read "value" from
        /// the arguments and cast it to bool, so a missing value throws.
        /// </summary>
        public void Excute(AppCommand appCmd)
        {
            switch (appCmd.CommandID)
            {
                case CommandIDS.EXIT_APP:
                    ExitApp(true);
                    break;
                case CommandIDS.OPEN_MAINWINDOW:
                    OpenMainWindow("");
                    break;
                case CommandIDS.CREATE_MAINWINDOW:
                    CreateMainWindow("");
                    break;
                case CommandIDS.RUN_LIVEUPDATE_APP:
                    RunLiveUpdate();
                    break;
                case CommandIDS.UNSET_DEFAULTEXPLORER:
                    appCmd.AddData("value", _hasCheckDefaultExplorer);
                    break;
                case CommandIDS.ISOPENPAGES:
                    appCmd.AddData("value", _hasOpenPages);
                    break;
                case CommandIDS.SET_DEFAULTEXPLORER:
                    _hasCheckDefaultExplorer = (bool)appCmd.Arguments.GetData("value");
                    break;
                case CommandIDS.OPEN_PAGES:
                    _hasOpenPages = (bool)appCmd.Arguments.GetData("value");
                    break;

                case CommandIDS.UI_CHANGETHEME:
                    ChangeTheme(appCmd);
                    break;
            }
        }

        /// <summary>
        /// Ignored unless both IDs are non-empty; the existing factory is re-themed rather than
        /// replaced.
        /// </summary>
        private void ChangeTheme(AppCommand appCmd)
        {
            try
            {
                string themeID = (string)appCmd.Arguments.GetData("themeid");
                string schemaID = (string)appCmd.Arguments.GetData("schemaid");
                if (string.IsNullOrEmpty(themeID) || string.IsNullOrEmpty(schemaID))
                    return;
                _uiFactory.ChangeTheme(themeID, schemaID);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// NETWORKSTATUSCHANGED runs the repeat check, SYSTEM_NETWORKCOMPLETE runs the first check,
        /// and other events are ignored.
        /// </summary>
        public void Handle(AppEvent appEvent)
        {
            switch (appEvent.EventID)
            {
                case EventIDS.NETWORKSTATUSCHANGED:
                    OnNetWorkCheckComplete();
                    break;
                case EventIDS.SYSTEM_NETWORKCOMPLETE:
                    OnFirstNetworkCheckComplete();
                    break;
            }
        }
        /// <summary>
        /// Both named mutexes are created initially owned during type initialization, before
        /// Instance builds the controller. Initialize releases each one once and then nulls it.
        /// </summary>
        private static ProcessMutex _waitCfgMutex = new ProcessMutex(true, "waitCfgMutex");
        private static ProcessMutex _waitDataMutex = new ProcessMutex(true, "waitDataMutex");
    }
}
