using System;

namespace Brinovik.LiveUpdater
{
    /// <summary>
    /// The state of one install task: started (InstallComplete false) or finished, with its result.
    /// </summary>
    public class InstallStatus
    {
        private string _installTask;
        private bool _installComplete;
        private bool _isSuccess;

        /// <summary>
        /// The name of the update being installed.
        /// </summary>
        public string InstallTask
        {
            get { return _installTask; }
            set { _installTask = value; }
        }

        public bool InstallComplete
        {
            get { return _installComplete; }
            set { _installComplete = value; }
        }

        /// <summary>
        /// Only meaningful once InstallComplete is true.
        /// </summary>
        public bool IsSuccess
        {
            get { return _isSuccess; }
            set { _isSuccess = value; }
        }
    }

    /// <summary>
    /// Carries the state of the install task that changed.
    /// </summary>
    public class InstallStatusChangeEventArgs : EventArgs
    {
        private InstallStatus _status;

        public InstallStatus Status
        {
            get { return _status; }
        }

        public InstallStatusChangeEventArgs(InstallStatus status)
        {
            _status = status;
        }
    }

    /// <summary>
    /// Tells whether the update window was shown (IsShow) or hidden to the tray.
    /// </summary>
    public class LiveupdateVisableStatusChangeEventArgs : EventArgs
    {
        private bool _isShow;

        public bool IsShow
        {
            get { return _isShow; }
        }

        public LiveupdateVisableStatusChangeEventArgs(bool isShow)
        {
            _isShow = isShow;
        }
    }
}
