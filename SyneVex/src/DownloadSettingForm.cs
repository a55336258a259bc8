/*
 * Builds a modal download-settings dialog from widgets made by an injected UI factory, and moves
 * settings between those widgets and a downloader command proxy. The constructor creates and wires
 * the controls, then fills them from the proxy's current settings. OK builds a new setting object
 * from the control values and sends it, Default sends the defaults and redraws, and Cancel closes
 * without sending. The buffer combo box holds the byte size divided by 1000, converted on save and
 * load.
 */
using SolsaVio;
using System;
using System.Drawing;
using System.Windows.Forms;
using VelleRa.Common;

namespace SyneVex
{
    class DownloadSettingForm
    {
        ICompactWindow _cpwDownloadSetting;

        ILabel _lblBuffer;
        IComboBox _cbxBuffer;
        ILabel _lblBufferUnit;

        ILabel _lblDefaultFolder;
        ITextBox _txtDefaultFolder;
        IButton _btnDefaultFolder;

        ILabel _lblMaxTasks;
        ILabel _lblMaxTasksTip;
        INumericUpDown _nudMaxTasks;

        ILabel _lblMaxThreads;
        ILabel _lblMaxThreadsTip;
        INumericUpDown _nudMaxThreads;

        ILabel _lblMaxRetry;
        ILabel _lblMaxRetryTip;
        INumericUpDown _nudMaxRetry;

        ILabel _lblRetryDelay;
        INumericUpDown _nudRetryDelay;
        ILabel _lblRetryDelayUnit;
        ILabel _lblRetryDelayTip;

        IButton _btnOk;
        IButton _btnDefault;
        IButton _btnCancel;

        IUIFactory _uiFactory;
        DownloaderCmdProxy _cmdProxy;
        public DownloadSettingForm(IUIFactory uiFactory, DownloaderCmdProxy cmdProxy)
        {
            _uiFactory = uiFactory;
            _cmdProxy = cmdProxy;
            // Controls must exist before LoadConfig, because RefreshUI writes into them.
            this.InitializeComponent();
            LoadConfig();
        }

        public void ShowDialog(IMainWindow mainwindow)
        {
            if (_cpwDownloadSetting.StartPosition == System.Windows.Forms.FormStartPosition.CenterScreen)
            {
                // Centering is computed by hand against the primary screen, e.g. screen width 1920
                // and window width 400 give x = 760.
                Rectangle screen = Screen.PrimaryScreen.Bounds;
                int width = (screen.Width - _cpwDownloadSetting.Width) / 2;
                int height = (screen.Height - _cpwDownloadSetting.Height) / 2;
                _cpwDownloadSetting.Location = new Point(width, height);
            }

            if (mainwindow != null)
            {
                _cpwDownloadSetting.ShowDialog(mainwindow);
            }
            else
            {
                _cpwDownloadSetting.ShowDialog();
            }
        }


        private void OnBtnDefaultFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.ShowDialog();
            // Only a non-empty chosen path replaces the text, so a cancelled browse keeps the
            // previous folder.
            if (string.IsNullOrEmpty(dlg.SelectedPath) == false)
            {
                _txtDefaultFolder.Text = dlg.SelectedPath;
            }
        }

        private void OnBtnOk_Click(object sender, EventArgs e)
        {
            SaveConfig();
            // Saving happens for any sender, but the window closes only when the sender is the OK
            // button.
            if (sender == _btnOk)
            {
                _cpwDownloadSetting.Close();
            }
        }
        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            _cpwDownloadSetting.Close();
        }

        private void OnBtnDefault_Click(object sender, EventArgs e)
        {
            ResetConfig();
        }

        void InitializeComponent()
        {
            _cpwDownloadSetting = _uiFactory.CreateCompactWindow("compact-win-DownloadSettingForm");

            _btnOk = _uiFactory.CreateButton("button-ok");
            _btnCancel = _uiFactory.CreateButton("button-cancel");
            _btnDefault = _uiFactory.CreateButton("button-default");


            _lblBuffer = _uiFactory.CreateLabel("label-buffer");
            _cbxBuffer = _uiFactory.CreateComboBox("combo-box-buffer");
            _lblBufferUnit = _uiFactory.CreateLabel("label-buffer-unit");

            _lblDefaultFolder = _uiFactory.CreateLabel("label-default-folder");
            _txtDefaultFolder = _uiFactory.CreateTextBox("text-box-default-folder");
            _btnDefaultFolder = _uiFactory.CreateButton("button-default-folder");

            _lblMaxTasks = _uiFactory.CreateLabel("label-maxTask");
            _nudMaxTasks = _uiFactory.CreateNumericUpDown("numeric-updown-maxTask");
            _lblMaxTasksTip = _uiFactory.CreateLabel("label-maxTask-tip");

            _lblMaxThreads = _uiFactory.CreateLabel("label-maxThread");
            _nudMaxThreads = _uiFactory.CreateNumericUpDown("numeric-updown-maxThread");
            _lblMaxThreadsTip = _uiFactory.CreateLabel("label-maxThread-tip");

            _lblMaxRetry = _uiFactory.CreateLabel("label-maxRetry");
            _nudMaxRetry = _uiFactory.CreateNumericUpDown("numeric-updown-maxRetry");
            _lblMaxRetryTip = _uiFactory.CreateLabel("label-maxRetry-tip");

            _lblRetryDelay = _uiFactory.CreateLabel("label-retryDelay");
            _nudRetryDelay = _uiFactory.CreateNumericUpDown("numeric-updown-retryDelay");
            _lblRetryDelayUnit = _uiFactory.CreateLabel("label-retryDelay-uint");
            _lblRetryDelayTip = _uiFactory.CreateLabel("label-retryDelay-tip");

            _lblBuffer.Text = "缓存大小:";
            _cbxBuffer.Items.AddRange(new object[] { 1024, 2048, 3072, 4096, 8192 });
            _cbxBuffer.SelectedIndex = 0;
            _lblBufferUnit.Text = "KB";

            _lblDefaultFolder.Text = "默认保存目录:";
            _txtDefaultFolder.ReadOnly = true;
            _btnDefaultFolder.Text = "浏览";
            _btnDefaultFolder.Click += OnBtnDefaultFolder_Click;

            _lblMaxTasks.Text = "最大允许同时下载的任务数:";
            _nudMaxTasks.Minimum = 1;
            _nudMaxTasks.Maximum = 10;
            _nudMaxTasks.Increment = 1;
            _lblMaxTasksTip.Text = "(1-10)";

            _lblMaxThreads.Text = "每个下载任务可用的最多线程数:";
            _nudMaxThreads.Minimum = 1;
            _nudMaxThreads.Maximum = 60;
            _nudMaxThreads.Increment = 1;
            _lblMaxThreadsTip.Text = "(1-60)";

            _lblMaxRetry.Text = "允许的最大重试次数:";
            _nudMaxRetry.Minimum = 1;
            _nudMaxRetry.Maximum = 999;
            _nudMaxRetry.Increment = 1;
            _lblMaxRetryTip.Text = "(1-999)";

            _lblRetryDelay.Text = "重试等待时间";
            _nudRetryDelay.Minimum = 1;
            _nudRetryDelay.Maximum = 600;
            _nudRetryDelay.Increment = 1;
            _lblRetryDelayUnit.Text = "秒";
            _lblRetryDelayTip.Text = "(1-600)";

            _btnOk.Text = "确定";
            _btnOk.Click += OnBtnOk_Click;
            _btnDefault.Text = "恢复默认";
            _btnDefault.Click += OnBtnDefault_Click;
            _btnCancel.Text = "取消";
            _btnCancel.Click += OnBtnCancelClick;

            _cpwDownloadSetting.AddChild(_lblBuffer);
            _cpwDownloadSetting.AddChild(_cbxBuffer);
            _cpwDownloadSetting.AddChild(_lblBufferUnit);

            _cpwDownloadSetting.AddChild(_lblDefaultFolder);
            _cpwDownloadSetting.AddChild(_txtDefaultFolder);
            _cpwDownloadSetting.AddChild(_btnDefaultFolder);

            _cpwDownloadSetting.AddChild(_lblMaxTasks);
            _cpwDownloadSetting.AddChild(_nudMaxTasks);
            _cpwDownloadSetting.AddChild(_lblMaxTasksTip);

            _cpwDownloadSetting.AddChild(_lblMaxThreads);
            _cpwDownloadSetting.AddChild(_nudMaxThreads);
            _cpwDownloadSetting.AddChild(_lblMaxThreadsTip);

            _cpwDownloadSetting.AddChild(_lblMaxRetry);
            _cpwDownloadSetting.AddChild(_nudMaxRetry);
            _cpwDownloadSetting.AddChild(_lblMaxRetryTip);

            _cpwDownloadSetting.AddChild(_lblRetryDelay);
            _cpwDownloadSetting.AddChild(_nudRetryDelay);
            _cpwDownloadSetting.AddChild(_lblRetryDelayUnit);
            _cpwDownloadSetting.AddChild(_lblRetryDelayTip);

            _cpwDownloadSetting.AddChild(_btnOk);
            _cpwDownloadSetting.AddChild(_btnDefault);
            _cpwDownloadSetting.AddChild(_btnCancel);

            _cpwDownloadSetting.AcceptButton = _btnOk;
            _cpwDownloadSetting.CancelButton = _btnCancel;

            _cpwDownloadSetting.Text = "下载设置";
            _cpwDownloadSetting.SetTheme();
        }

        void SaveConfig()
        {
            DownloadSetting ds = new DownloadSetting();
            // SelectedItem is a boxed int from the list, so 2048 becomes 2,048,000.
            ds.BufferSize = (int)_cbxBuffer.SelectedItem * 1000;
            ds.DefaultFolder = _txtDefaultFolder.Text.TrimEnd();
            ds.MaxCocurrentTaskNum = (int)_nudMaxTasks.Value;
            ds.MaxThreadEachTask = (int)_nudMaxThreads.Value;
            // Speed and piece size have no controls here, so they are always taken from the
            // defaults.
            ds.MaxSpeed = DownloadSetting.Default.MaxSpeed;
            ds.PieceSize = DownloadSetting.Default.PieceSize;
            ds.MaxRetryNum = (int)_nudMaxRetry.Value;
            ds.RetryDelay = (int)_nudRetryDelay.Value;

            _cmdProxy.SetDownloadSetting(ds);
        }

        void ResetConfig()
        {
            // Defaults are sent at once, so a later Cancel does not undo them.
            _cmdProxy.SetDownloadSetting(DownloadSetting.Default);
            RefreshUI(DownloadSetting.Default);
        }

        void LoadConfig()
        {
            DownloadSetting ds = _cmdProxy.GetDownloadSetting();
            // With no stored settings, the controls keep the starting values set in
            // InitializeComponent.
            if (ds == null)
            {
                return;
            }

            RefreshUI(ds);
        }

        void RefreshUI(DownloadSetting setting)
        {
            // Integer division maps bytes back to list items; a size with no matching item, such
            // as 1,500,000 giving 1500, leaves the first item (1024) selected.
            int value = setting.BufferSize / 1000;
            _cbxBuffer.SelectedIndex = 0;
            foreach(var li in _cbxBuffer.Items)
            {
                if((int)li == value)
                {
                    _cbxBuffer.SelectedItem = li;
                }
            }

            _txtDefaultFolder.Text = setting.DefaultFolder;
            _nudMaxTasks.Value = setting.MaxCocurrentTaskNum;
            _nudMaxThreads.Value = setting.MaxThreadEachTask;
            _nudMaxRetry.Value = setting.MaxRetryNum;
            _nudRetryDelay.Value = setting.RetryDelay;
        }
    }
}
