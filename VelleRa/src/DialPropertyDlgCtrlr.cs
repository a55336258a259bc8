/*
 * Builds and drives a status window that shows whether the internet is reachable and the state and
 * counters of the dial connection, with one button to connect or disconnect. ShowDialPropertyDlg
 * creates the window lazily through the IUIFactory taken from NetworkMgr, fills it once, centres
 * it on the primary screen and starts a one-second timer. Each tick asks DialConnectionMgr to
 * refresh and then copies every value into the labels. Closing the window stops the timer,
 * disposes the form and clears the field, so the next show rebuilds everything.
 */
using System;
using System.Text;
using SolsaVio;
using VelleRa.Common;
using VelleRa.Base;
using System.Windows.Forms;
using VelleRa;

namespace VelleRa
{
    public class DialPropertyDlgCtrlr
    {
        // 总窗口
        private ICompactWindow _connStateForm;
        // 网络连接组
        private IGroupBox _netConn;
        private ILabel _internetStateLbl;
        private ILabel _internetState;
        // 拨号连接组
        private IGroupBox _dialConn;
        private ILabel _connNameLbl;
        private ILabel _sendBytesLbl;
        private ILabel _recvBytesLbl;
        private ILabel _dialStateLbl;
        private ILabel _onlineTimeLbl;
        private ILabel _dialSuccessTimeLbl;

        private ILabel _connName;
        private ILabel _sendBytes;
        private ILabel _recvBytes;
        private ILabel _dialState;
        private ILabel _onlineTime;
        private ILabel _dialSuccessTime;
        // 按钮
        private IButton _btDial;
        private IButton _btClose;
        
        // 时间控件
        private Timer _timer;

        // 界面工厂
        private IUIFactory _uIFactory = NetworkMgr.Instance.IUIFactory;

        #region 接口

        /// <summary>
        /// Empty: nothing is prepared here, and the window is built on first show.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// 显示连接状态
        /// </summary>
        public void ShowDialPropertyDlg()
        {
            // The first show, and the first show after the window was closed and disposed, builds
            // the window and fills it at once, so values appear before the first timer tick.
            if (_connStateForm == null)
            {
                CreateStateForm();
                UpdateStatus();
            }
            // The position is computed by hand from the primary screen bounds whenever
            // StartPosition is CenterScreen, which CreateStateForm always sets. For example, a
            // 1920x1080 screen and a 400x300 window give location (760, 390). Every show centres
            // it again.
            if (_connStateForm.StartPosition == FormStartPosition.CenterScreen)
            {
                System.Drawing.Rectangle rect = Screen.PrimaryScreen.Bounds;
                int x = (rect.Width - _connStateForm.Width ) / 2;
                int y = (rect.Height - _connStateForm.Height) / 2;
                _connStateForm.Location = new System.Drawing.Point(x, y);
            }
            _connStateForm.Show();
            _connStateForm.Activate();
            _connStateForm.BringToFront();
            // Start is called on every show; a timer that is already running just keeps running.
            _timer.Start();
        }

        #endregion

        #region event handlers
        private void OnConnectOrDisconnectClick(object sender, EventArgs e)
        {
            try
            {
                // The window is hidden, not closed, so the timer keeps ticking and the same form
                // is reused on the next show.
                _connStateForm.Hide();
                // The action is chosen by comparing the button caption with the localized connect
                // text. UpdateDialStatus keeps that caption in step with the state, so while
                // Connecting the caption is the disconnect text and a click calls Disconnect.
                if (_btDial.Text ==  ResUtil.GetString(ResEnum.BWCC1000,"DialState_Connect"))
                {
                    NetworkMgr.Instance.DialConnectionMgr.Connect();
                }
                else
                {
                    NetworkMgr.Instance.DialConnectionMgr.Disconnect();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            try
            {
                // Close triggers OnStateFormClosing, which already stops the timer and disposes
                // and clears the form.
                _connStateForm.Close();
                _timer.Stop();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            try
            {
                // Refresh runs before the values are read, so the labels show the latest
                // statistics. Exceptions are logged and the timer keeps running.
                NetworkMgr.Instance.DialConnectionMgr.Refresh();
                UpdateStatus();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 内部函数

        /// <summary>
        /// 创建窗体
        /// </summary>
        private void CreateStateForm()
        {           
            // 总窗口

            
            _connStateForm = _uIFactory.CreateCompactWindow("ConnStateForm");
            // This handler disposes the form and nulls the field, which is what makes
            // ShowDialPropertyDlg rebuild the window next time.
            _connStateForm.Closing += new System.ComponentModel.CancelEventHandler(OnStateFormClosing);
            _connStateForm.ShowInTaskbar = true;
            // ShowDialPropertyDlg checks CenterScreen as its signal to compute the centred
            // location itself.
            _connStateForm.StartPosition = FormStartPosition.CenterScreen;
            // 网络连接组
            _netConn = _uIFactory.CreateGroupBox("ConnStateForm-NetConnection");
            _internetStateLbl = _uIFactory.CreateLabel("ConnStateForm-InternetStateLbl");
            _internetState = _uIFactory.CreateLabel("ConnStateForm-InternetState");
     
 
            _netConn.AddChild(_internetStateLbl);
            _netConn.AddChild(_internetState);


            // 拨号连接组
            _dialConn = _uIFactory.CreateGroupBox("ConnStateForm-DialConnection");
            _connNameLbl = _uIFactory.CreateLabel("ConnStateForm-ConnNameLbl");
            _sendBytesLbl = _uIFactory.CreateLabel("ConnStateForm-SendBytesLbl");
            _recvBytesLbl = _uIFactory.CreateLabel("ConnStateForm-RecvBytesLbl");
            _dialStateLbl = _uIFactory.CreateLabel("ConnStateForm-DialStateLbl");
            _onlineTimeLbl = _uIFactory.CreateLabel("ConnStateForm-OnlineTimeLbl");
            _dialSuccessTimeLbl = _uIFactory.CreateLabel("ConnStateForm-DialSuccessTimeLbl");

            _connName = _uIFactory.CreateLabel("ConnStateForm-ConnName");
            _sendBytes = _uIFactory.CreateLabel("ConnStateForm-SendBytes");
            _recvBytes = _uIFactory.CreateLabel("ConnStateForm-RecvBytes");
            _dialState = _uIFactory.CreateLabel("ConnStateForm-DialState");
            _onlineTime = _uIFactory.CreateLabel("ConnStateForm-OnlineTime");
            _dialSuccessTime = _uIFactory.CreateLabel("ConnStateForm-DialSuccessTime");
                      

            _btDial = _uIFactory.CreateButton("ConnStateForm-Dial");
            _btDial.Click += new EventHandler(OnConnectOrDisconnectClick);

            _dialConn.AddChild(_connNameLbl);
            _dialConn.AddChild(_sendBytesLbl);
            _dialConn.AddChild(_recvBytesLbl);
            _dialConn.AddChild(_dialStateLbl);
            _dialConn.AddChild(_onlineTimeLbl);
            _dialConn.AddChild(_dialSuccessTimeLbl);

            _dialConn.AddChild(_connName);
            _dialConn.AddChild(_sendBytes);
            _dialConn.AddChild(_recvBytes);
            _dialConn.AddChild(_dialState);
            _dialConn.AddChild(_onlineTime);
            _dialConn.AddChild(_btDial);
            _dialConn.AddChild(_dialSuccessTime);
            

            // 关闭按钮
           
            _btClose = _uIFactory.CreateButton("ConnStateForm-Close");
            _btClose.Click += new EventHandler(OnCloseClick);
            // Setting CancelButton makes the Esc key act like the Close button.
            _connStateForm.CancelButton = _btClose;


            _connStateForm.AddChild(_netConn);
            _connStateForm.AddChild(_dialConn);
            _connStateForm.AddChild(_btClose);

            // 加上标签
            InitTxt();
            _connStateForm.SetTheme();

            _timer = new Timer();
            // 1000 ms: the counters and online time refresh once per second while the timer runs.
            _timer.Interval = 1000;
            _timer.Tick += new EventHandler(OnTimerTick);
        }

        private void OnStateFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (_timer != null)
                {
                    _timer.Stop();
                }
                // Disposing inside Closing and nulling the field means the next show creates all
                // controls and a new timer.
                _connStateForm.Dispose();
                _connStateForm = null;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        
        private void InitTxt()
        {
            _connStateForm.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_Text");
            _netConn.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_NetConn");
            _internetStateLbl.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_InternetState");

            _dialConn.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_DialConn");
            _connNameLbl.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_ConnName");
            _sendBytesLbl.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_SendBytes");
            _recvBytesLbl.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_RecvBytes");
            _dialStateLbl.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_DialState");
            _onlineTimeLbl.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_OnlineTime");
            _dialSuccessTimeLbl.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_DialSuccessTime");

            // The dial button starts with the connect caption; UpdateStatus replaces it right
            // after creation to match the live state.
            _btDial.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_Connect");

            _btClose.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_Close");

            // The connection name is set once from resources and is not updated by the timer.
            _connName.Text = ResUtil.GetString(ResEnum.BWCC1000, "ConnectionName");
        }


        private void UpdateDialStatus()
        {
            // A state not listed here leaves both texts unchanged.
            switch(NetworkMgr.Instance.DialConnectionMgr.DialConnectionState)
            {
                case DialConnectionState.Connected:
                    _dialState.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_Dialed");
                    _btDial.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_Disconnect");
                    break;
                case DialConnectionState.Connecting:
                    _dialState.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_Dialing");
                    _btDial.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_Disconnect");
                    break;
                case DialConnectionState.DisConnected:
                    _dialState.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_Undialed");
                    _btDial.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_Connect");
                    break;
            }
        }

        private void UpdateInternetStatus()
        {
            // This value comes from NetworkStatusMgr, which re-checks only every 60 s, so this
            // label can lag behind the once-per-second timer.
            bool netConnected = NetworkMgr.Instance.NetworkStatusMgr.IsNetworkConnected;
            if (netConnected)
            {
                _internetState.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_Connected"); ;
            }
            else
            {
                _internetState.Text = ResUtil.GetString(ResEnum.BWCC1000, "DialState_Disconnected");
            }
        }

        private void UpdateDialStat()
        {
                uint recvBytes = NetworkMgr.Instance.DialConnectionMgr.ReceiveBytes;
                // N0 formats with group separators and no decimals; for example, 1234567 shows as
                // "1,234,567" under an en-US culture.
                _recvBytes.Text = string.Format("{0:N0}", recvBytes);

                uint sendBytes = NetworkMgr.Instance.DialConnectionMgr.SendBytes;
                _sendBytes.Text = string.Format("{0:N0}", sendBytes);

                int seconds = NetworkMgr.Instance.DialConnectionMgr.OnlineSeconds;
                // Seconds become a TimeSpan string: 3725 gives "01:02:05", and 90000 gives
                // "1.01:00:00" with a day part.
                TimeSpan span = new TimeSpan(0, 0, seconds);
                _onlineTime.Text = span.ToString();

                DateTime dialSuccessTime = NetworkMgr.Instance.DialConnectionMgr.DialSuccessTime;

                // DateTime.MinValue stands for no successful dial yet and is shown as blank.
                if (dialSuccessTime == DateTime.MinValue)
                {
                    _dialSuccessTime.Text = string.Empty;
                }
                else
                {
                    _dialSuccessTime.Text =dialSuccessTime.ToString();
                }

        }

        private void UpdateStatus()
        {
            try
            {
                // The three updates share one try block, so an exception in an earlier one skips
                // the later ones for that call.
                UpdateInternetStatus();
                UpdateDialStatus();
                UpdateDialStat();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion
    }
}
