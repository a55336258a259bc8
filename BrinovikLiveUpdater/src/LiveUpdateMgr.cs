/*
 * Coordinates a whole update run through a lazily created singleton. Initialize reads both
 * settings readers, builds the UI factory, creates the checker, tray icon, window manager,
 * downloader and installer, and wires their events to the handlers here. Start shows the window,
 * starts the check and enters the message loop, returning only after Application.Exit. From then
 * on events drive the flow: the check result goes to the window, and a download request from the
 * window starts the downloader. When all downloads finish the installer runs, installer events
 * update window and tray, and disposal of the window removes the tray icon and exits.
 */
using System;
using System.Windows.Forms;

using UIX = SolsaVio.DefaultEx;
using UI = SolsaVio;

namespace Brinovik.LiveUpdater
{
    internal class LiveUpdateMgr
    {
        private LiveUpdateChecker _checker;
        private LiveUpdateTrayIconMgr _trayIcon;
        private UpdateDownloadCtrler _downloadCtrler;
        private LiveUpdateUIMgr _uiManager;
        private UI.IUIFactory _iUIFactory;
        private LiveUpdateInstaller _installer;
        private ClientSettingReader _clientSettingReader;
        private GeneralSettingReader _generalSettingReader;
        /// <summary>
        /// The single instance, created and initialized under _synRoot on the first access to
        /// Instance.
        /// </summary>
        private static volatile LiveUpdateMgr _liveUpdateMgr;
        private static object _synRoot = new Object();

        /// <summary>
        /// Endpoint, theme and schema identifiers gathered in Initialize; theme and schema select
        /// the UI factory.
        /// </summary>
        private string _endpoitID;
        private string _themeID;
        private string _schemaID;
        public static LiveUpdateMgr Instance
        {
            get
            {
                if (_liveUpdateMgr == null)
                {
                    lock (_synRoot)
                    {
                        // Checked again inside the lock so that two threads racing on first access
                        // cannot both build a manager.
                        if (_liveUpdateMgr == null)
                        {
                            _liveUpdateMgr = new LiveUpdateMgr();
                            // Initialize runs before Instance returns to the creating caller, so
                            // every part and all event wiring exist by then.
                            _liveUpdateMgr.Initialize();
                        }
                    }
                }
                return _liveUpdateMgr;
            }
        }
        /// <summary>
        /// 启动升级程序
        /// </summary>
        public void Start()
        {
            // The window is shown and the check started before Application.Run. Run has no main
            // form and keeps the process in the message loop until Application.Exit is called.
            this._uiManager.ShowDialog();
            this._checker.Check();
            this._uiManager.CurrentInfo = "正在查找升级信息，请稍候！";
            this._trayIcon.ShowTrayIcon();
            Application.Run();
        }

        /// <summary>
        /// 退出升级程序
        /// </summary>
        public void Exit()
        {
            // Disposes the window and then the tray icon; unlike OnUpdateWindowDispose, this
            // method does not call Application.Exit itself.
            this._uiManager.DisposeUpdateWindow();
            this._trayIcon.DisposeTrayIcon();
        }

        private void OnDownloadStatusChanged(object sender, DownloadPercentChangeEventArgs e)
        {
            try
            {
                // A failed file shows an error for that name, but the progress display and tray
                // tooltip are still updated with the same figures.
                if (!e.FileSuccess)
                {
                    this._uiManager.ShowDownloadErrorInfo(e.CurrentName);
                }
                this._uiManager.ChangeDownloadProgress(e.CurrentName, e.CurrentPercent, e.AllPercent, e.CurrentComplete, e.FileSuccess);
                // The first argument 0 is used with the two download percentages; installation
                // calls pass 1 with int.MinValue in both percent slots and a text instead.
                this._trayIcon.ChangeToolTipData(0, e.CurrentPercent, e.AllPercent, string.Empty);
            }
            catch (Exception se)
            {
                VelleRa.Base.BrinovikTrace.Error(se.ToString());
            }
        }
        /// <summary>
        /// 下载升级文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDownloadStart(object sender, DownloadUpdateEventArgs e)
        {
            try
            {
                // Hands the list chosen in the window to the downloader; the progress and
                // completion handlers are attached right after this call.
                this._downloadCtrler.StartDownload(e.UpdateDownloadList);
                this._downloadCtrler.DownloadStatusChanged += new EventHandler<DownloadPercentChangeEventArgs>(OnDownloadStatusChanged);
                this._downloadCtrler.AllDownloadComplete += new EventHandler<DownloadUpdateEventArgs>(OnAllDownloadComplete);
            }
            catch (Exception se)
            {
                VelleRa.Base.BrinovikTrace.Error(se.ToString());
            }
        }

        /// <summary>
        /// 所有升级文件下载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAllDownloadComplete(object sender, DownloadUpdateEventArgs e)
        {
            try
            {
                this._uiManager.DownloadComplete = true;
                this._uiManager.CurrentInfo = "下载完成，正在安装,请稍侯！";
                // RunInstaller runs synchronously inside this handler, so all installer status
                // events and InstallComplete fire before it returns.
                this._installer.RunInstaller(e.UpdateDownloadList);
            }
            catch (Exception se)
            {
                VelleRa.Base.BrinovikTrace.Error(se.ToString());
            }
        }
        /// <summary>
        /// 升级文件安装完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnInstallComplete(object sender, EventArgs e)
        {
            try
            {
                this._uiManager.CurrentInfo = "所有升级完成！";
                this._uiManager.UpdateComplete = true;
                this._trayIcon.ChangeToolTipData(1, int.MinValue, int.MinValue, "所有升级完成！");
                // The window is closed once everything is installed; when it raises
                // UpdateWindowDispose, OnUpdateWindowDispose ends the application.
                this._uiManager.DisposeUpdateWindow();
            }
            catch (Exception se)
            {
                VelleRa.Base.BrinovikTrace.Error(se.ToString());
            }
        }
        /// <summary>
        /// 升级文件安装中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnInstallStatusChanged(object sender, InstallStatusChangeEventArgs e)
        {
            try
            {
                this._uiManager.CurrentInstallStatus = e.Status;
                // The tray tooltip shows the name of the task currently being installed.
                this._trayIcon.ChangeToolTipData(1, int.MinValue, int.MinValue, e.Status.InstallTask);
            }
            catch (Exception se)
            {
                VelleRa.Base.BrinovikTrace.Error(se.ToString());
            }
        }
        /// <summary>
        /// 查找升级信息完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLiveUpdateCheckComplete(object sender, LiveUpdateCheckCompleteEventArgs e)
        {
            try
            {
                // Passes the check outcome and its details on to the window.
                this._uiManager.CheckTag = e.CheckTag;
                this._uiManager.UpdateInfo = e.UpdateInfo;
            }
            catch (Exception se)
            {
                VelleRa.Base.BrinovikTrace.Error(se.ToString());
            }
        }
        /// <summary>
        /// 升级对话框显示与隐藏状态改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateDialogVisableStatusChange(object sender, LiveupdateVisableStatusChangeEventArgs e)
        {
            try
            {
                if (e.IsShow)
                {
                    // Keeps the tray informed of whether the window is on screen.
                    this._trayIcon.HasShowCompactWindow = true;
                }
                else
                {
                    this._trayIcon.HasShowCompactWindow = false;
                }
            }
            catch (Exception se)
            {
                VelleRa.Base.BrinovikTrace.Error(se.ToString());
            }
        }
        /// <summary>
        /// 显示升级对话框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnShowUpdateDialog(object sender, EventArgs e)
        {
            try
            {
                // Tray clicks bring back the hidden window through this handler.
                this._uiManager.VisableUpdateWindow();
            }
            catch (Exception se)
            {
                VelleRa.Base.BrinovikTrace.Error(se.ToString());
            }
        }
        /// <summary>
        /// 升级对话框销毁时,升级程序也销毁
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateWindowDispose(object sender, EventArgs e)
        {
            try
            {
                this._trayIcon.DisposeTrayIcon();
                // Ends the message loop entered in Start, so Start returns.
                Application.Exit();
            }
            catch (Exception se)
            {
                VelleRa.Base.BrinovikTrace.Error(se.ToString());
            }
        }
        /// <summary>
        /// Tries the configured theme and schema first. On failure it retries with a fixed theme
        /// and schema "1" and logs the first error. If that also fails, it shows an error box, logs
        /// the error, requests application exit and returns null.
        /// </summary>
        private UI.IUIFactory GetUIFactory()
        {
            UI.DefaultEx.UIFactory uiFactory = null;
            try
            {
                uiFactory = new UIX.UIFactory(_themeID, _schemaID);
            }
            catch (System.Exception ex)
            {
                try
                {
                    string themeId = "A8117C4F-1A97-4598-86E6-40D54932D37A";
                    string schemaID = "1";
                    uiFactory = new UIX.UIFactory(themeId, schemaID);
                    VelleRa.Base.BrinovikTrace.Error(ex.ToString());
                }
                catch (System.Exception ex2)
                {
                    MessageBox.Show("程序文件损坏，请重新安装", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    VelleRa.Base.BrinovikTrace.Error(ex2.ToString());
                    System.Windows.Forms.Application.Exit();
                }
            }
            return uiFactory;
        }
        private void Initialize()
        {
            this._clientSettingReader = new ClientSettingReader();
            this._generalSettingReader = new GeneralSettingReader();
            _endpoitID = _generalSettingReader.EndpointID;
            _themeID = _generalSettingReader.ThemeID;
            _schemaID = _generalSettingReader.SchemaID;
            // A theme missing from the general settings falls back to the client settings' default
            // theme.
            if (string.IsNullOrEmpty(_themeID))
            {
                _themeID = this._clientSettingReader.DefaultThemeID;
            }
            if (string.IsNullOrEmpty(_schemaID))
            {
                _schemaID = _generalSettingReader.SchemaID;
            }
            // The factory must exist before the tray, window manager and installer are created,
            // because each of them takes it.
            _iUIFactory = GetUIFactory();
            string editionType = this._clientSettingReader.EditionType;
            string region = this._clientSettingReader.Region;
            string _configServer = this._clientSettingReader.ConfigServer;

            // The checker gets the edition, endpoint, region, client version and configuration
            // server from the two settings readers.
            this._checker = new LiveUpdateChecker(editionType, _endpoitID, region, this._clientSettingReader.Version, _configServer);

            this._trayIcon = new LiveUpdateTrayIconMgr(_iUIFactory);
            this._uiManager = new LiveUpdateUIMgr(_iUIFactory, this._clientSettingReader.LiveUpdateWebAddress, this._clientSettingReader.EditionType);

            this._downloadCtrler = new UpdateDownloadCtrler();
            // Event handlers are attached below, after every part exists; the checker's completion
            // handler is in place before Start calls Check.
            this._installer = new LiveUpdateInstaller(_iUIFactory);

            //1. 检查升级信息
            this._checker.LiveUpdateCheckComplete += new EventHandler<LiveUpdateCheckCompleteEventArgs>(OnLiveUpdateCheckComplete);
            //5.等待客户点击下载按钮，开始下载升级文件
            this._uiManager.DownloadStart += new EventHandler<DownloadUpdateEventArgs>(OnDownloadStart);
            //6.升级窗口显示与隐藏时
            this._uiManager.UpdateDialogVisableStatusChange += new EventHandler<LiveupdateVisableStatusChangeEventArgs>(OnUpdateDialogVisableStatusChange);
            //7.安装中
            this._installer.InstallStatusChanged += new EventHandler<InstallStatusChangeEventArgs>(OnInstallStatusChanged);
            //8.安装完成
            this._installer.InstallComplete += new EventHandler(OnInstallComplete);
            //9.升级窗口销毁
            this._uiManager.UpdateWindowDispose += new EventHandler(OnUpdateWindowDispose);
            //10.点击托盘图标时重新显示升级窗口
            this._trayIcon.ShowUpdateDialog += new EventHandler(OnShowUpdateDialog);
        }
    }
}
