/*
 * Shows a tray icon for the updater and reports download and install progress as balloon tips.
 * ShowTrayIcon creates the icon once and records the thread and synchronization context it ran on.
 * ChangeToolTipData posts itself back to that context when called from another thread before it
 * touches the icon. Clicking the icon raises ShowUpdateDialog, and any handler exception is logged
 * instead of passed on.
 */
using System;
using System.Drawing;
using System.Threading;

using SolsaVio;
using VelleRa.Base;

using System.Windows.Forms;

namespace Brinovik.LiveUpdater
{
    class LiveUpdateTrayIconMgr
    {

        private IUIFactory _factory;
        private string _ballonTip;
        private NotifyIcon _trayIcon;
        private bool _hasShowCompactWindow;
        // The thread the icon was made on: Mono shows a balloon in a window of the calling thread,
        // which the downloader's and installer's threads never serve.
        private SynchronizationContext _iconContext;
        private Thread _iconThread;
        public bool HasShowCompactWindow
        {
            set
            {
                if (_hasShowCompactWindow == value)
                {
                    return;
                }
                _hasShowCompactWindow = value;
            }
        }

        public event EventHandler ShowUpdateDialog;

        public LiveUpdateTrayIconMgr(IUIFactory factory)
        {
            _factory = factory;
        }

        public void ShowTrayIcon()
        {
            if (_trayIcon == null)
            {
                InitForm();
                // Current can be null when no synchronization context is installed;
                // ChangeToolTipData then runs on whichever thread calls it.
                _iconContext = SynchronizationContext.Current;
                _iconThread = Thread.CurrentThread;
                _trayIcon.Icon = ResUtil.GetIcon(ResEnum.ClientMgr, "update");
                _trayIcon.Visible = true;
            }
        }

        /// <summary>
        /// Requires a prior ShowTrayIcon call, since the icon is null until then; the field keeps
        /// the disposed icon, so a later ShowTrayIcon does not make a new one.
        /// </summary>
        public void DisposeTrayIcon()
        {
            _trayIcon.Dispose();
        }

        public void ChangeToolTipData(int status, int currentPercent, int allPercent, string currentInstall)
        {
            if (_iconContext != null && Thread.CurrentThread != _iconThread)
            {
                // Post queues the call and returns at once, so a worker never waits on the UI; the
                // re-entered call passes the check because it runs on the icon thread.
                _iconContext.Post(delegate { ChangeToolTipData(status, currentPercent, allPercent, currentInstall); }, null);
                return;
            }
            if (status == 0)
            {
                // With currentPercent 40 and allPercent 75 the text reads 当前项目：40 %所有项目：75 %.
                // Status 1 shows currentInstall instead, and any other status shows nothing.
                _ballonTip = "当前项目：" + currentPercent + " %" +
                                          "所有项目：" + allPercent + " %";

                _trayIcon.ShowBalloonTip(1, "正在下载", _ballonTip, ToolTipIcon.Info);
            }
            if (status == 1)
            {
                _trayIcon.ShowBalloonTip(1, "正在安装", currentInstall, ToolTipIcon.Info);

            }
        }


        private void InitForm()
        {
            _trayIcon = new NotifyIcon();
            _trayIcon.Text = "客户端升级";
            _trayIcon.Visible = true;
            _trayIcon.Click += OntrayIconClick;
        }

        private void OntrayIconClick(object sender, EventArgs e)
        {
            try
            {
                // The handler is invoked inside the try, so an exception it throws is logged here
                // and does not reach the message loop.
                if (ShowUpdateDialog != null)
                {
                    ShowUpdateDialog(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
    }
}
