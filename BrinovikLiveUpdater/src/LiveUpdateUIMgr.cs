using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;

namespace Brinovik.LiveUpdater
{
    /// <summary>
    /// The update window: a list of the update kinds on the left, the panel of the chosen kind
    /// (client, patch, plug-in, skin, software) beside it, the state line, the progress of the
    /// current file and of all files, the link to the update web site and the download and close
    /// buttons. Its members may be called from the checker's and the downloader's threads; they
    /// run on the window's thread.
    /// </summary>
    class LiveUpdateUIMgr
    {
        private IUIFactory _uiFactory;
        private string _liveUpdateWebAddress;
        private ICompactWindow _cpwLiveUpdate;
        private IListBox _lbxUpdateKind;
        private ILabel _lblCurrentInfo;
        private IProgressBar _pgbCurrent;
        private IProgressBar _pgbAll;
        private ILinkLabel _lklWebAddress;
        private IButton _btnDownload;
        private IButton _btnClose;
        private ClientUpdateUIMgr _clientUpdate;
        private PatchUpdateUIMgr _patchUpdate;
        private PlugInUpdateUIMgr _plugInUpdate;
        private SkinUpdateUIMgr _skinUpdate;
        private SoftwareUpdateUIMgr _softwareUpdate;
        private IPanel[] _panels;
        /// <summary>
        /// From the start of the download until all is installed: closing the window then only
        /// hides it to the tray.
        /// </summary>
        private bool _isWorking;

        public event EventHandler<DownloadUpdateEventArgs> DownloadStart;
        public event EventHandler<LiveupdateVisableStatusChangeEventArgs> UpdateDialogVisableStatusChange;
        public event EventHandler UpdateWindowDispose;

        public string CurrentInfo
        {
            set { RunOnWindow(delegate { _lblCurrentInfo.Text = value; }); }
        }

        /// <summary>
        /// The error of a failed check ("服务器错误"), empty when the check succeeded.
        /// </summary>
        public string CheckTag
        {
            set
            {
                RunOnWindow(delegate
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        _lblCurrentInfo.Text = "查找升级信息失败：" + value;
                    }
                });
            }
        }

        /// <summary>
        /// Fills every panel and shows the first kind that has updates; null (a failed check)
        /// leaves the lists empty.
        /// </summary>
        public UpdateInfos UpdateInfo
        {
            set
            {
                RunOnWindow(delegate
                {
                    if (value == null)
                    {
                        return;
                    }
                    _clientUpdate.UpdateInfo = value;
                    _patchUpdate.UpdateInfo = value;
                    _plugInUpdate.UpdateInfo = value;
                    _skinUpdate.UpdateInfo = value;
                    _softwareUpdate.UpdateInfo = value;
                    bool[] hasUpdate = new bool[] { _clientUpdate.HasUpdate, _patchUpdate.HasUpdate,
                        _plugInUpdate.HasUpdate, _skinUpdate.HasUpdate, _softwareUpdate.HasUpdate };
                    int first = Array.IndexOf(hasUpdate, true);
                    if (first < 0)
                    {
                        _lblCurrentInfo.Text = "您的客户端已是最新版本，没有可用的升级。";
                        return;
                    }
                    _lbxUpdateKind.SelectedIndex = first;
                    _lblCurrentInfo.Text = "发现可用的升级，请选择要下载的项目后点击“下载”。";
                    OnDownloadSelectChanged(this, EventArgs.Empty);
                });
            }
        }

        public bool DownloadComplete
        {
            set
            {
                RunOnWindow(delegate
                {
                    if (value)
                    {
                        _pgbCurrent.Value = 100;
                        _pgbAll.Value = 100;
                    }
                });
            }
        }

        public bool UpdateComplete
        {
            set { RunOnWindow(delegate { _isWorking = !value; }); }
        }

        public InstallStatus CurrentInstallStatus
        {
            set
            {
                RunOnWindow(delegate
                {
                    if (!value.InstallComplete)
                    {
                        _lblCurrentInfo.Text = "正在安装：" + value.InstallTask;
                    }
                    else
                    {
                        _lblCurrentInfo.Text = value.InstallTask + (value.IsSuccess ? " 安装成功" : " 安装失败");
                    }
                });
            }
        }

        public LiveUpdateUIMgr(IUIFactory uiFactory, string liveUpdateWebAddress, string clientType)
        {
            _uiFactory = uiFactory;
            _liveUpdateWebAddress = liveUpdateWebAddress;
            _clientUpdate = new ClientUpdateUIMgr(uiFactory);
            _patchUpdate = new PatchUpdateUIMgr(uiFactory, clientType);
            _plugInUpdate = new PlugInUpdateUIMgr(uiFactory);
            _skinUpdate = new SkinUpdateUIMgr(uiFactory, clientType);
            _softwareUpdate = new SoftwareUpdateUIMgr(uiFactory);
            InitForm();
        }

        /// <summary>
        /// Shows the window without waiting for it, so the check can start while it is up.
        /// </summary>
        public void ShowDialog()
        {
            _cpwLiveUpdate.Show();
            OnVisableStatusChange(true);
        }

        /// <summary>
        /// Shows the window again after it was hidden to the tray.
        /// </summary>
        public void VisableUpdateWindow()
        {
            RunOnWindow(delegate
            {
                _cpwLiveUpdate.Show();
                _cpwLiveUpdate.Activate();
                OnVisableStatusChange(true);
            });
        }

        /// <summary>
        /// Disposes the window now when it is hidden in the tray; a shown window stays up with its
        /// last state until it is closed.
        /// </summary>
        public void DisposeUpdateWindow()
        {
            RunOnWindow(delegate
            {
                if (!_cpwLiveUpdate.Visible)
                {
                    _cpwLiveUpdate.Dispose();
                }
            });
        }

        public void ShowDownloadErrorInfo(string name)
        {
            RunOnWindow(delegate
            {
                IMessageBox messagebox = _uiFactory.CreateMessageBox("msgbox1");
                messagebox.Show("下载失败", name + " 下载失败，请稍后重试。", MessageBoxButtons.OK, MessageBoxIcon.Information);
            });
        }

        public void ChangeDownloadProgress(string name, int currentPercent, int allPercent, bool currentComplete, bool fileSuccess)
        {
            RunOnWindow(delegate
            {
                _pgbCurrent.Value = Math.Max(0, Math.Min(100, currentPercent));
                _pgbAll.Value = Math.Max(0, Math.Min(100, allPercent));
                if (!fileSuccess)
                {
                    _lblCurrentInfo.Text = name + " 下载失败";
                }
                else if (currentComplete)
                {
                    _lblCurrentInfo.Text = name + " 下载完成";
                }
                else
                {
                    _lblCurrentInfo.Text = "正在下载：" + name;
                }
            });
        }

        private void InitForm()
        {
            _cpwLiveUpdate = _uiFactory.CreateCompactWindow("compact-window-live-update");
            _lbxUpdateKind = _uiFactory.CreateListBox("list-box-live-update-kind");
            _lblCurrentInfo = _uiFactory.CreateLabel("label-live-update-current-info");
            _pgbCurrent = _uiFactory.CreateProgressBar("progress-bar-live-update-current");
            _pgbAll = _uiFactory.CreateProgressBar("progress-bar-live-update-all");
            _lklWebAddress = _uiFactory.CreateLinkLabel("link-label-live-update-web-address");
            _btnDownload = _uiFactory.CreateButton("button-live-update-download");
            _btnClose = _uiFactory.CreateButton("button-live-update-close");

            _cpwLiveUpdate.Text = "客户端升级";
            _lklWebAddress.Text = "访问升级网站";
            _btnDownload.Text = "下载";
            _btnClose.Text = "关闭";
            _btnDownload.Enabled = false;
            _pgbCurrent.Maximum = 100;
            _pgbAll.Maximum = 100;

            // The kinds in the order of _panels.
            _lbxUpdateKind.Items.AddRange(new object[] { "客户端", "补丁", "插件", "皮肤", "软件" });
            _panels = new IPanel[] { _clientUpdate.PnlClientUpdate, _patchUpdate.PnlPatchUpdate,
                _plugInUpdate.PnlPlugInUpdate, _skinUpdate.PnlSkinUpdate, _softwareUpdate.PnlSoftwareUpdate };

            _cpwLiveUpdate.AddChild(_lbxUpdateKind);
            foreach (IPanel panel in _panels)
            {
                _cpwLiveUpdate.AddChild(panel);
            }
            _cpwLiveUpdate.AddChild(_lblCurrentInfo);
            _cpwLiveUpdate.AddChild(_pgbCurrent);
            _cpwLiveUpdate.AddChild(_pgbAll);
            _cpwLiveUpdate.AddChild(_lklWebAddress);
            _cpwLiveUpdate.AddChild(_btnDownload);
            _cpwLiveUpdate.AddChild(_btnClose);
            _cpwLiveUpdate.SetTheme();
            _lbxUpdateKind.SelectedIndex = 0;
            ShowPanel(0);

            _lbxUpdateKind.SelectedIndexChanged += new EventHandler(OnUpdateKindSelectedIndexChanged);
            _clientUpdate.DownloadSelectChanged += new EventHandler(OnDownloadSelectChanged);
            _patchUpdate.DownloadSelectChanged += new EventHandler(OnDownloadSelectChanged);
            _plugInUpdate.DownloadSelectChanged += new EventHandler(OnDownloadSelectChanged);
            _skinUpdate.DownloadSelectChanged += new EventHandler(OnDownloadSelectChanged);
            _softwareUpdate.DownloadSelectChanged += new EventHandler(OnDownloadSelectChanged);
            _btnDownload.Click += new EventHandler(OnDownloadClick);
            _btnClose.Click += new EventHandler(OnCloseClick);
            _lklWebAddress.LinkClicked += new LinkLabelLinkClickedEventHandler(OnWebAddressLinkClicked);
            _cpwLiveUpdate.FormClosing += new FormClosingEventHandler(OnUpdateWindowClosing);
            _cpwLiveUpdate.Disposed += new EventHandler(OnUpdateWindowDisposed);
        }

        private void RunOnWindow(MethodInvoker method)
        {
            if (_cpwLiveUpdate.InvokeRequired)
            {
                _cpwLiveUpdate.BeginInvoke(method);
            }
            else
            {
                method();
            }
        }

        private void ShowPanel(int index)
        {
            for (int i = 0; i < _panels.Length; i++)
            {
                _panels[i].Visible = i == index;
            }
        }

        private void OnVisableStatusChange(bool isShow)
        {
            if (UpdateDialogVisableStatusChange != null)
            {
                UpdateDialogVisableStatusChange(this, new LiveupdateVisableStatusChangeEventArgs(isShow));
            }
        }

        private void OnUpdateKindSelectedIndexChanged(object sender, EventArgs e)
        {
            ShowPanel(_lbxUpdateKind.SelectedIndex);
        }

        private void OnDownloadSelectChanged(object sender, EventArgs e)
        {
            _btnDownload.Enabled = !_isWorking && (_clientUpdate.HasSelectUpdate || _patchUpdate.HasSelectUpdate
                || _plugInUpdate.HasSelectUpdate || _skinUpdate.HasSelectUpdate || _softwareUpdate.HasSelectUpdate);
        }

        /// <summary>
        /// Hands every checked update, of all kinds, to the download.
        /// </summary>
        private void OnDownloadClick(object sender, EventArgs e)
        {
            try
            {
                List<UpdateDownloadInfo> downloadList = new List<UpdateDownloadInfo>();
                downloadList.AddRange(_clientUpdate.GetUpdateDownloadInfo());
                downloadList.AddRange(_patchUpdate.GetUpdateDownloadInfo());
                downloadList.AddRange(_plugInUpdate.GetUpdateDownloadInfo());
                downloadList.AddRange(_skinUpdate.GetUpdateDownloadInfo());
                downloadList.AddRange(_softwareUpdate.GetUpdateDownloadInfo());
                if (downloadList.Count <= 0)
                {
                    return;
                }
                _isWorking = true;
                _btnDownload.Enabled = false;
                _lblCurrentInfo.Text = "正在下载升级文件，请稍候！";
                if (DownloadStart != null)
                {
                    DownloadStart(this, new DownloadUpdateEventArgs(downloadList));
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            _cpwLiveUpdate.Close();
        }

        private void OnWebAddressLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(_liveUpdateWebAddress);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// While downloading or installing the window goes to the tray instead of closing.
        /// </summary>
        private void OnUpdateWindowClosing(object sender, FormClosingEventArgs e)
        {
            if (_isWorking)
            {
                e.Cancel = true;
                _cpwLiveUpdate.Hide();
                OnVisableStatusChange(false);
            }
        }

        private void OnUpdateWindowDisposed(object sender, EventArgs e)
        {
            if (UpdateWindowDispose != null)
            {
                UpdateWindowDispose(this, EventArgs.Empty);
            }
        }
    }
}
