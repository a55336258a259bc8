/*
 * Drives the dial-status window for the shared dial connection: it builds the window lazily,
 * starts dialing, and turns the connection's StateChanged, Disconnected and Connected events into
 * lines in a message list and a status label. The connection object is read from
 * NetworkMgr.Instance.DialConnectionMgr when the controller is built and again in BeginConnect,
 * and the three handlers are subscribed to it. The connection events can arrive on any thread, so
 * each handler wraps its UI work in a ControlInvoke delegate and posts it through
 * ClientStaticDefine.UiControl.BeginInvoke. The window must exist, through CreateStatusDlg or
 * ShowStatusDialog, before BeginConnect, IsDiagnose or any event touches the controls. A Connected
 * event closes the window with DialogResult.Yes, and Cancel closes it with No.
 */
using System;
using System.Text;
using System.Security.Principal;
using VelleRa.Common;
using SolsaVio;
using VelleRa.Base;
using System.ComponentModel;

namespace VelleRa
{
    /// <summary>
    /// 拨号状态界面控制器．
    /// </summary>
    public class DialStatusCtrlr
    {
        /// <summary>
        /// Read from the NetworkMgr singleton once, when the controller is constructed; every
        /// control and the window itself are then made through this factory.
        /// </summary>
        private IUIFactory _uIFactory = NetworkMgr.Instance.IUIFactory;

        /// <summary>
        /// 拨号界面．
        /// </summary>
        private ICompactWindow _statusDlg;

        /// <summary>
        /// 状态显示图片．
        /// </summary>
        private ILabel _lblPictureStatus;

        /// <summary>
        /// 连接情况显示．
        /// </summary>
        private IListBox _lstBoxMsg;

        /// <summary>
        /// 取消按钮．
        /// </summary>
        private IButton _btnCancel;

        /// <summary>
        /// 连接信息按钮．
        /// </summary>
        private IButton _btnDiagnose;

        /// <summary>
        /// 重新连接连接按钮．
        /// </summary>
        private IButton _btnRetry;

        /// <summary>
        /// 拨号属性按钮．
        /// </summary>
        private IButton _btnProperty;

        /// <summary>
        /// 状态显示文字．
        /// </summary>
        private ILabel _lblState;

        /// <summary>
        /// Holds only the latest message text, while _lstBoxMsg keeps the whole log of the current
        /// attempt.
        /// </summary>
        private ILabel _lblMsg;
        #region 属性

        /// <summary>
        /// 取得或设置启动连接信息状态．
        /// </summary>
        public bool IsDiagnose
        {
            get
            {
                return _isDiagnose;
            }
            set
            {
                // Returning early on an unchanged value keeps the 120-pixel height change from
                // being applied twice in the same direction.
                if (_isDiagnose == value)
                {
                    return;
                }
                _isDiagnose = value;
                // Growing when true and shrinking when false always restores the height, for
                // example 200 becomes 320 and then 200 again.
                if (_isDiagnose)
                {
                    _statusDlg.Height += 120;
                }
                else
                {
                    _statusDlg.Height -= 120;
                }
                // The list box is the expanded part of the window, so its visibility follows the
                // flag; Invalidate then Update repaint the window right away.
                _lstBoxMsg.Visible = _isDiagnose;
                _statusDlg.Invalidate();
                _statusDlg.Update();
            }
        }

        #endregion

        #region 属性成员

        /// <summary>
        /// 取得或设置启动连接信息状态．
        /// </summary>
        private bool _isDiagnose = false;

        #endregion

        #region 属性成员

        /// <summary>
        /// 网络连接对象．
        /// </summary>
        private IDialConnection _conn = NetworkMgr.Instance.DialConnectionMgr.IConnection;

        /// <summary>
        /// Holds the handlers in a fixed order that BindEvent depends on: 0 is StateChanged, 1 is
        /// Disconnected and 2 is Connected.
        /// </summary>
        private System.EventHandler<RasDialNotifyEventArgs>[] _handlers
                                    = new System.EventHandler<RasDialNotifyEventArgs>[3];
        #endregion

        #region 操作

        /// <summary>
        /// Subscribes to the connection available at construction time; no window is created here.
        /// </summary>
        public DialStatusCtrlr()
        {
            // The array has to be filled before BindEvent, which reads these three slots.
            this._handlers[0] = OnRasConnStateChanged;
            this._handlers[1] = OnRasConnDisconnected;
            this._handlers[2] = OnRasConnConnected;
            BindEvent();
        }

        #endregion

        #region 操作

        /// <summary>
        /// 开始连接．
        /// </summary>
        public void BeginConnect()
        {
            // If the manager now holds a different connection object, the controller switches to
            // it and subscribes its handlers there, so events from the new object reach this
            // window.
            if(_conn != NetworkMgr.Instance.DialConnectionMgr.IConnection)
            {
                _conn = NetworkMgr.Instance.DialConnectionMgr.IConnection;
                BindEvent();
            }
            
            // Retry stays disabled during an attempt and is turned back on only by the
            // Disconnected handler.
            _btnRetry.Enabled = false;
            _lstBoxMsg.Items.Clear();

            // Zero means the dial started. Any other value is logged as the resource text followed
            // by the number, for example -5 gives "<text> -5", and Retry stays disabled.
            int error = _conn.Connect();
            if (error != 0)
            {
                _lstBoxMsg.Items.Add(ResUtil.GetString(ResEnum.NetworkManager, "RasConnectFailed") + " " + error.ToString());
            }
        }

        /// <summary>
        /// 结束连接．
        /// </summary>
        public void EndConnect()
        {
            // The result is set before hiding so that the pending ShowDialog call returns Yes.
            _statusDlg.DialogResult = System.Windows.Forms.DialogResult.Yes;
            _statusDlg.Hide();
        }

        /// <summary>
        /// 显示状态对话框．
        /// </summary>
        public System.Windows.Forms.DialogResult ShowStatusDialog()
        {
            // The window is built on first use only and then reused on every later show.
            if (_statusDlg == null)
            {
                CreateStatusDlg();
            }
            // Returning None when the window is already on screen keeps a second modal loop from
            // starting.
            if (_statusDlg.Visible)
            {
                return System.Windows.Forms.DialogResult.None;
            }
            _statusDlg.Activate();
            _statusDlg.BringToFront();
            _statusDlg.TopMost = true;
            // Resetting the flag collapses the message panel left open from an earlier show and
            // restores the window's height.
            IsDiagnose = false;
            // Blocks until EndConnect or Cancel hides the window, then returns the result they
            // set.
            return _statusDlg.ShowDialog();
        }

        /// <summary>
        /// 创建界面．
        /// </summary>
        public void CreateStatusDlg()
        {
            // Repeated calls do nothing, so the controls and their click handlers are created and
            // bound only once.
            if (_statusDlg != null)
            {
                return;
            }

            _statusDlg = _uIFactory.CreateCompactWindow("StatusForm");
            _statusDlg.ShowInTaskbar = true;
            _statusDlg.Text = "连接状态";
            _statusDlg.Closing += OnStatusDlgClosing;
            _statusDlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

            _lblPictureStatus = _uIFactory.CreateLabel("StatusForm_Status");
            _lblPictureStatus.AutoSize = false;
            _lblPictureStatus.BackgroundImage = ResUtil.GetImage(ResEnum.NetworkManager, "DialStatus");


            _lstBoxMsg = _uIFactory.CreateListBox("StatusForm_LstMsg");
            // Starts the list's visibility from the current flag, so it matches the window height
            // that the IsDiagnose setter manages.
            _lstBoxMsg.Visible = _isDiagnose;
            _lstBoxMsg.HorizontalScrollbar = true;

            _lblState = _uIFactory.CreateLabel("StatusForm_State");
            _lblState.Text = ResUtil.GetString(ResEnum.NetworkManager, "LabelStateText"); 
            
            _btnDiagnose = _uIFactory.CreateButton("StatusForm_Diagnose");
            _btnDiagnose.Text = ResUtil.GetString(ResEnum.NetworkManager, "ButtonDiagnoseText");
            _btnDiagnose.Click += OnDiagnoseClick;

            _btnCancel = _uIFactory.CreateButton("StatusForm_Cancel");
            _btnCancel.Text = ResUtil.GetString(ResEnum.NetworkManager, "DialClient_Cancel");
            _btnCancel.Click += OnCancelClick;

            _btnRetry = _uIFactory.CreateButton("StatusForm_Retry");
            _btnRetry.Text = ResUtil.GetString(ResEnum.NetworkManager, "ButtonRetryText");
            _btnRetry.Click += OnRetryClick;

            _btnProperty = _uIFactory.CreateButton("StatusForm_Property");
            _btnProperty.Text = ResUtil.GetString(ResEnum.TABLE_NetworkManage, "DialClient_Property");
            _btnProperty.Click += OnPropertyClick;

            _lblMsg = _uIFactory.CreateLabel("StatusForm_LblMsg");
            _lblMsg.Text = ResUtil.GetString(ResEnum.NetworkManager, "LabelMsgText");
            _lblMsg.AutoSize = false;

            
            _statusDlg.AddChild(_lblPictureStatus);
            _statusDlg.AddChild(_lstBoxMsg);
            _statusDlg.AddChild(_btnRetry);
            _statusDlg.AddChild(_btnDiagnose);
            _statusDlg.AddChild(_btnCancel);
            _statusDlg.AddChild(_btnProperty);
            _statusDlg.AddChild(_lblMsg);
            _statusDlg.AddChild(_lblState);

            // Cancel becomes the window's cancel button, so it runs the same OnCancelClick path.
            _statusDlg.CancelButton = _btnCancel;

            _statusDlg.SetTheme();
        }
        #endregion

        #region 实现

        /// <summary>
        /// 连接信息按钮单击响应．
        /// </summary>
        private void OnDiagnoseClick(object sender, EventArgs e)
        {
            try
            {
                // Going through the property makes the height and the list visibility change
                // together.
                this.IsDiagnose = !IsDiagnose;
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// 取消按钮单击响应．
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            try
            {
                // Only a PppoeConnection is hung up here; for other connection types the window
                // just closes.
                if (_conn is PppoeConnection)
                {
                    _conn.HangUp();
                }
                _statusDlg.Hide();
                _statusDlg.DialogResult = System.Windows.Forms.DialogResult.No;
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// 重拨单击响应．
        /// </summary>
        private void OnRetryClick(object sender, EventArgs e)
        {
            try
            {
                // Retry is ignored while a dial is running or already up, so only a disconnected
                // connection starts another attempt.
                if (_conn.ConnStatus == DialConnectionState.Connecting || _conn.ConnStatus == DialConnectionState.Connected)
                {
                    return;
                }
                BeginConnect();

            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// 属性按钮单击响应．
        /// </summary>
        private void OnPropertyClick(object sender, EventArgs e)
        {
            try
            {
                NetworkMgr.Instance.DialConnectionMgr.ShowEntryDlg();
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// Nothing is done here and the close is never cancelled.
        /// </summary>
        private void OnStatusDlgClosing(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// 连接完成．
        /// </summary>
        private void OnRasConnConnected(object sender, RasDialNotifyEventArgs e)
        {
            //触发网络监测
            NetworkMgr.Instance.NetworkStatusMgr.AsyncCheckNetStatus();

            //设置网络连接状态为真
            ClientStaticDefine.UserConnected = true;

            // The network check and the connected flag run right away on the thread that raised
            // the event. Only the UI updates are posted. A non-zero code is shown as the error
            // label plus code, for example code 7 gives "<label>7: <message>".
            ControlInvoke con = delegate()
            {
                string str = string.Empty;
                if (e.ErrorCode != 0)
                {
                    str = ResUtil.GetString(ResEnum.NetworkManager,"Error_Label") + e.ErrorCode.ToString() + ": " + e.Message;
                }
                else
                {
                    str = e.Message;
                }
                _lblMsg.Text = str;
                this._lstBoxMsg.Items.Add(str);
                // After the final message is logged, the window closes with Yes.
                this.EndConnect();
            };
            

            try
            {
                // BeginInvoke only queues the delegate, so this catch covers failures in posting
                // it, not exceptions thrown later inside the delegate.
                ClientStaticDefine.UiControl.BeginInvoke(con);    

            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// 连接出错．
        /// </summary>
        private void OnRasConnDisconnected(object sender, RasDialNotifyEventArgs e)
        {
            ControlInvoke con = delegate()
            {
                string str = string.Empty;
                if (e.ErrorCode != 0)
                {
                    str = ResUtil.GetString(ResEnum.NetworkManager, "Error_Label") + e.ErrorCode.ToString() + ": " + e.Message;
                }
                else
                {
                    str = e.Message;
                }
                _lblMsg.Text = str;
                _lstBoxMsg.Items.Add(str);
                // A disconnect ends the attempt, so Retry becomes usable again.
                _btnRetry.Enabled = true;

                // After a PPPoE disconnect notice the connection is also hung up explicitly.
                if (_conn is PppoeConnection)
                {
                    _conn.HangUp();
                }
            };


            try
            {
                ClientStaticDefine.UiControl.BeginInvoke(con);   
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
            
        }

        /// <summary>
        /// 状态改变．
        /// </summary>
        private void OnRasConnStateChanged(object sender, RasDialNotifyEventArgs e)
        {
            // A state change only adds a log line and updates the label; buttons and the dialog
            // result stay as they are.
            ControlInvoke con = delegate()
            {
                string str = string.Empty;
                if (e.ErrorCode != 0)
                {
                    str = ResUtil.GetString(ResEnum.NetworkManager, "Error_Label") + e.ErrorCode.ToString() + ": " + e.Message;
                }
                else
                {
                    str = e.Message;
                }
                _lblMsg.Text = str;
                _lstBoxMsg.Items.Add(str);
            };

            try
            {
                ClientStaticDefine.UiControl.BeginInvoke(con);   
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }
        #endregion

        #region 辅助函数．
        /// <summary>
        /// Adds all three handlers to the current _conn. BeginConnect calls this only when the
        /// connection object has changed, so the same object is not subscribed twice.
        /// </summary>
        private void BindEvent()
        {
            _conn.StateChanged += this._handlers[0];
            _conn.Disconnected += this._handlers[1];
            _conn.Connected += this._handlers[2];
        }
        #endregion

        #region 代理
        /// <summary>
        /// UI的操作代理．
        /// </summary>
        private delegate void ControlInvoke();
        #endregion
    }
    /// <summary>
    /// Carries no data and has only a parameterless constructor.
    /// </summary>
    internal class NetworkStatusEventArgs
    {
        public NetworkStatusEventArgs() { }
    }
}
