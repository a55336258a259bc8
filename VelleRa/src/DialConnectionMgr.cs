/*
 * Manages the client's one dial-up connection. It picks PPPoE or DHCP+ from the settings entry of
 * the last dialed account, keeps that connection in _conn, and exposes its status and traffic
 * counters. Connect, AutoConnect and Disconnect first build or reuse _conn through InitConn, then
 * load the account and password with RefreshAccount. Dialogs and dialing are queued onto the UI
 * thread with BeginInvoke on the shared UI control. Status properties read _conn directly, so
 * InitConn or Initialize must run first, and only Initialize creates the property dialog
 * controller that ShowPropertyDlg uses.
 */
using System;
using VelleRa;
using VelleRa.Base;
using SolsaVio;
using VelleRa.GeneralSetting;
using VelleRa.Common;
using System.Windows.Forms;
using System.Net;

namespace VelleRa
{
	public class DialConnectionMgr : IDisposable
	{
        private DialClientCtrlr _dialClientCtrlr = null;
        /// <summary>
        /// Replaced by CreateConn whenever the dial type no longer matches its class, and set to
        /// null by Dispose.
        /// </summary>
        private IDialConnection _conn = null;
        private DialPropertyDlgCtrlr _dialPropertyDlgCtr = null;
        internal IDialConnection IConnection
        {
            get { return _conn; }
        }


        #region  property
        private string _account = string.Empty;
        public string Account
        {
            get { return _account; }
            set { _account = value; }
        }


        private string _password = string.Empty;
        public string Passwod
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Looks up the current _account in the saved account list and returns that entry's flag;
        /// it returns false when the account is not listed or when the lookup throws, and the
        /// exception is logged.
        /// </summary>
        public bool IsSavePassword
        {
            get 
            {
                try
                {
                    int index = FindAdslAccountIndex(_account);
                    if (index != -1)
                    {
                        AdslCollection adslUsersInfo = ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo;
                        return adslUsersInfo[index].SavePassword;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (System.Exception err)
                {
                    BrinovikTrace.Error(err.ToString());
                    return false;
                }
            }
        }

        public bool AutoDial
        {
            get { return ClientConfigrationMgr.Instance.GenernalSettingMgr.AutoDialUp; }
        }

        public bool IsConnected
        {
            get 
            {
                if (_conn.ConnStatus == DialConnectionState.Connected)
                    return true;
                else
                    return false;
            }
        }


        public bool IsConnecting
        {
            get
            {
                if (_conn.ConnStatus == DialConnectionState.Connecting)
                    return true;
                else
                    return false;
            }
        }

        //在线秒数
        public int OnlineSeconds
        {
            get 
            { 
                return _conn.ConnStatistics.ConnectDuration; 
            }
        }


        //接收数据包
        public uint ReceivePackets
        {
            get { return _conn.ConnStatistics.FramesRecieved; }
        }

        //发送数据包
        public uint SendPackets
        {
            get { return _conn.ConnStatistics.FramesTransmitted; }
        }

        //接收字节数
        public uint ReceiveBytes
        {
            get { return _conn.ConnStatistics.BytesReceived; }
        }

        //发送字节数
        public uint SendBytes
        {
            get { return _conn.ConnStatistics.BytesTransmitted; }
        }

        public DialConnectionState DialConnectionState
        {
            get
            { return _conn.ConnStatus; }
        }

        public string Ip
        {
            get
            { return _conn.Ip; }
        }

        /// <summary>
        /// Resolves every address of this host by name on each read, separately from the dial
        /// connection's own Ip.
        /// </summary>
        public IPAddress[] LocalIp
        {
            get
            { 
                return Dns.GetHostAddresses(Dns.GetHostName()); 
            }
        }

        /// <summary>
        /// MinValue means no successful dial is recorded, and Disconnect resets it to this value.
        /// </summary>
        private DateTime _dialSuccessTime = DateTime.MinValue;
        //当前拨号成功的时间
        public DateTime DialSuccessTime
        {
            get { return _dialSuccessTime; }
            set { _dialSuccessTime = value; }
        }

        /// <summary>
        /// Empty unless connected, so a caller sees no account while the connection is dialing or
        /// down.
        /// </summary>
        public string AdslUser
        {
            get
            {
                if (IsConnected)
                {
                    return _conn.Account;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        #endregion

        public DialConnectionMgr()
        {
 
        }
        /// <summary>
        /// Each step is guarded by a single catch that only logs, so a throw in InitConn or
        /// RefreshAccount leaves _dialPropertyDlgCtr null and ShowPropertyDlg unusable.
        /// </summary>
        public void Initialize(IUIFactory uiFactory)
        {
            try
            {
                _dialClientCtrlr = new DialClientCtrlr();
                InitConn();
                RefreshAccount();
                _dialPropertyDlgCtr = new DialPropertyDlgCtrlr();
                _dialPropertyDlgCtr.Initialize();
            }
            catch (System.Exception err)
            {
                BrinovikTrace.Error(err.ToString());
            }
        }
        /// <summary>
        /// Only one action is taken: if connected, the property dialog is shown; otherwise it
        /// auto-dials when the AutoDial setting is on, and otherwise it shows the dial dialog. All
        /// three are queued with BeginInvoke, so Connect returns before they run, and the delegates
        /// read _account and _password when they execute.
        /// </summary>
        public void Connect()
        {
            try
            {
                //连接状态
                InitConn();
                if (IsConnected)
                {
                  ClientStaticDefine.UiControl.BeginInvoke(new MethodInvoker(delegate
                    {
                        this.ShowPropertyDlg();
                    } 
                    ));
                    return;
                }
                RefreshAccount();
                // Created here as well, so Connect works even when Initialize did not create the
                // controller.
                if (_dialClientCtrlr == null)
                {
                    _dialClientCtrlr = new DialClientCtrlr();
                }
                if (AutoDial)
                {
                  ClientStaticDefine.UiControl.BeginInvoke(new MethodInvoker(delegate
                  {
                      _dialClientCtrlr.AutoDial(_account, _password);
                  }
                    ));
                  return;

                }
              ClientStaticDefine.UiControl.BeginInvoke(new MethodInvoker(delegate
                {
                    _dialClientCtrlr.ShowDialDialog();
                }
                    ));
            }
            catch (System.Exception err)
            {
                BrinovikTrace.Error(err.ToString());
            }

        }

        /// <summary>
        /// The quiet dial (auto dial at start, -dialer): dials the last account without the dial
        /// dialog, which opens only when that dial fails. Nothing is done while connected or dialing.
        /// </summary>
        public void AutoConnect()
        {
            // Needs _dialClientCtrlr from Initialize, because this path does not create it as
            // Connect does.
            InitConn();
            if (!CheckIdle())
            {
                return;
            }
            RefreshAccount();
            ClientStaticDefine.UiControl.BeginInvoke(new MethodInvoker(delegate
            {
                _dialClientCtrlr.AutoDial(_account, _password);
            }));
        }

        public void Disconnect()
        {
            // When the confirmation setting is on, answering No leaves the connection and all
            // state untouched.
            if (ClientConfigrationMgr.Instance.CustomSettingMgr.PromptWhenDisConnected)
            {
                IMessageBox msgBox = NetworkMgr.Instance.IUIFactory.CreateMessageBox("msgbox1");
                DialogResult ret = msgBox.Show("提示", "您确认要断开网络连接吗?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (ret == DialogResult.No)
                {
                    return;
                }
            }

            // The hang-up comes before the status check and the events, so both run after the link
            // is dropped.
            this._conn.HangUp();
            NetworkMgr.Instance.NetworkStatusMgr.AsyncCheckNetStatus();
            ClientStaticDefine.UserConnected = (false);
            // Resets the success time on the manager held by NetworkMgr rather than through this.
            NetworkMgr.Instance.DialConnectionMgr.DialSuccessTime = DateTime.MinValue;
            // Raises two events: one announces the disconnect, and the other tells the top bar
            // that its values changed.
            NetworkMgr.Instance.PrimaryCtrlr.Raise(new AppEvent(ClientStaticDefine.UiControl, BrinovikEvent.NetworkDisconnect, AppEventArgs.Empty));
            NetworkMgr.Instance.PrimaryCtrlr.Raise(new AppEvent(ClientStaticDefine.UiControl, TopBar.VariableChanged, AppEventArgs.Empty));
        }
        public void Refresh()
        {
            this._conn.Refresh();
        }
        public void ShowDialDlg()
        {
            if (_dialClientCtrlr == null)
            {
                _dialClientCtrlr = new DialClientCtrlr();
            }
            _dialClientCtrlr.ShowDialDialog();
        }

        public void ShowPropertyDlg()
        {
            _dialPropertyDlgCtr.ShowDialPropertyDlg();
        }
        /// <summary>
        /// Only drops the reference and does not hang up; later status reads need InitConn to build
        /// a connection again.
        /// </summary>
        public void Dispose()
        {
            this._conn = null;
        }

        public void ShowEntryDlg()
        {
            string connectionname = ResUtil.GetString(ResEnum.Adsl, "ConnectionName");
            _conn.ShowEntryDlg(connectionname);
        }

        /// <summary>
        /// True only when the connection is neither connecting nor connected, and AutoConnect uses
        /// it to skip dialing.
        /// </summary>
        public bool CheckIdle()
        {
            if (IsConnecting || IsConnected)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the index of the first entry whose Account compares equal under string.Compare,
        /// which is case-sensitive and culture-aware, or -1 when nothing matches, including for an
        /// empty list.
        /// </summary>
        public int FindAdslAccountIndex(string account)
        {
            AdslCollection adslUsersInfo = ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo;
            for (int i = 0; i < adslUsersInfo.Count; i++)
            {
                if (string.Compare(adslUsersInfo[i].Account, account) == 0)
                {
                    return i;
                }
            }
            return -1;
        }
        public void InitConn()
        {
            AdslType type = GetDialType();
            InitConn(type);
        }

        /// <summary>
        /// Keeps the current _conn when its class already matches the type. For example, DhcpPlus
        /// with a PppoeConnection in place falls through and replaces it with a new
        /// DhcpPlusConnection, and any stats or state of the old object are lost.
        /// </summary>
        public void InitConn(AdslType type)
        {
            if (_conn == null)
            {
                CreateConn(type);
            }
            else
            {
                if (type == AdslType.Pppoe && _conn is PppoeConnection)
                {
                    return;
                }
                else if (AdslType.DhcpPlus == type && _conn is DhcpPlusConnection)
                {
                    return;
                }
            }
            CreateConn(type);
        }

        /// <summary>
        /// Any type other than Pppoe yields a DhcpPlusConnection; only the PPPoE connection takes
        /// the resource names.
        /// </summary>
        private void CreateConn(AdslType type)
        {
            string connectionname = ResUtil.GetString(ResEnum.Adsl, "ConnectionName");
            string deviceName = ResUtil.GetString(ResEnum.Adsl, "DeviceName");
            if (type == AdslType.Pppoe)
            {
                _conn = new PppoeConnection(connectionname, deviceName);
            }
            else
            {
                _conn = new DhcpPlusConnection();
            }
        }
        /// <summary>
        /// Starts from the last dialed account and falls back to the first saved entry when that
        /// account is not listed. For example, with entries a and b and last account c, it loads a
        /// and a's password. With no entries, _account keeps the last dialed name and _password is
        /// left unchanged.
        /// </summary>
        private void RefreshAccount()
        {
            _account = ClientConfigrationMgr.Instance.GenernalSettingMgr.LastAdslDialAccount;

            AdslCollection adslUsersInfo = ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo;
            int index = FindAdslAccountIndex(_account);
            if (index == -1)
            {
                index = 0;
            }

            if (adslUsersInfo.Count > 0)
            {
                _account = (ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo[index].Account);
                _password = (ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo[index].Password);
            }
        }

        /// <summary>
        /// Returns DhcpPlus only when an entry's Account equals the last dialed account under
        /// ordinal == and its SwichType equals the enum name "DhcpPlus". The loop does not stop at
        /// the first matching account, so any duplicate marked DhcpPlus wins. An empty list or no
        /// match gives Pppoe.
        /// </summary>
        private AdslType GetDialType()
        {
            foreach (VelleRa.GeneralSetting.Adsl adsl in ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo)
            {
                if (adsl.Account == ClientConfigrationMgr.Instance.GenernalSettingMgr.LastAdslDialAccount)
                {
                    if (AdslType.DhcpPlus.ToString() == adsl.SwichType)
                    {
                        return AdslType.DhcpPlus;
                    }
                }
            }
            return AdslType.Pppoe;
        }

    }
}
