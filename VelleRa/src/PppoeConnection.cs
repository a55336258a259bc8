/*
 * Adapts a RasConnection set up for PPPoE to the IDialConnection interface. It keeps the account
 * and password, creates the phone-book entry when it is missing, dials, and reports state and
 * statistics. The underlying connection's StateChanged, Connected and Disconnected events are
 * subscribed in the constructor and raised again as this object's events with this as sender. Any
 * exception thrown by a subscriber is logged, not passed back into RasConnection. Account and
 * Password must be set before Connect, which reads them at dial time.
 */
using System;
using System.Runtime.CompilerServices;
using VelleRa.Common;
using VelleRa.Base;
namespace VelleRa
{    
    /// <summary>
    /// 宽带拨号连接．
    /// </summary>
    public class PppoeConnection : IDialConnection
    {
        #region 属性实现

        /// <summary>
        /// 取得连接获得ip情况．
        /// </summary>
        public string Ip
        {
            // Delegates straight to the underlying connection and keeps no copy of its own.
            get
            {
                return _rasConn.Ip;
            }
        }

        /// <summary>
        /// The stored value is not sent as is; Connect passes it through EnforceUser.Enforce before
        /// dialing.
        /// </summary>
        public string Account
        {
            get
            {
                return _account;
            }
            set
            {
                _account = value;
            }
        }

        /// <summary>
        /// IDialConnection密码．
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// 连接类型．
        /// </summary>
        public ConnectionType ConnType
        {
            get
            {
                // Fixed for this class, whatever entry or device name was given.
                return ConnectionType.Pppoe;
            }
        }

        /// <summary>
        /// 取得拨号连接状态．
        /// </summary>
        public DialConnectionState ConnStatus
        {
            get
            {
                // IsConnected is checked first, so if both flags are set the result is Connected;
                // with neither set it is Disconnected.
                if (_rasConn.IsConnected)
                {
                    return DialConnectionState.Connected;
                }
                else if (_rasConn.IsConnecting)
                {
                    return DialConnectionState.Connecting;
                }
                else
                {
                    return DialConnectionState.Disconnected;
                }
            }
        }

        /// <summary>
        /// 拨号连接统计数据．
        /// </summary>
        public ConncetionStatistics ConnStatistics
        {
            get
            {
                // Refreshing first makes the figures below come from a fresh read of the
                // connection.
                _rasConn.Refresh();
                _connStatistics.BytesReceived = _rasConn.Stats.dwBytesRcved;
                _connStatistics.BytesTransmitted = _rasConn.Stats.dwBytesXmited;
                // The RAS duration is in milliseconds and integer division turns it into whole
                // seconds, for example 65999 gives 65.
                _connStatistics.ConnectDuration = _rasConn.Stats.dwConnectDuration / 1000;
                _connStatistics.FramesTransmitted = _rasConn.Stats.dwFramesXmited;
                _connStatistics.FramesRecieved = _rasConn.Stats.dwFramesRcved;
                _connStatistics.ConnectionBps = _rasConn.Stats.dwBps;
                // The same object is filled in and returned on every read, so a reference kept
                // from an earlier read also shows the new values.
                return this._connStatistics;
            }
        }
        #endregion

        #region 触发事件（IDialConnection）
        /// <summary>
        /// 状态改变触发．
        /// </summary>
        public event EventHandler<RasDialNotifyEventArgs> StateChanged;

        /// <summary>
        /// 连接成功触发．
        /// </summary>
        public event EventHandler<RasDialNotifyEventArgs> Connected;

        /// <summary>
        /// 连接断开触发．
        /// </summary>
        public event EventHandler<RasDialNotifyEventArgs> Disconnected;
        #endregion

        #region 属性成员
        /// <summary>
        /// 宽带账号．
        /// </summary>
        private string _account = string.Empty;

        /// <summary>
        /// 宽带密码．
        /// </summary>
        private string _password = string.Empty;
        #endregion

        #region 字段
        /// <summary>
        /// 底层连接对象．
        /// </summary>
        private RasConnection _rasConn;

        /// <summary>
        /// 统计数据对象．
        /// </summary>
        private ConncetionStatistics _connStatistics;
        #endregion

        #region 操作
        /// <summary>	
        /// 初始化拨号对象设置RasConnecion，并绑定事件．
        /// </summary>
        /// <param name="entryName">拨号条目名称．</param>
        /// <param name="deviceName">设备名，WAN MINIPORT用与宽带Rasphone拨号．</param>
        public PppoeConnection(string entryName, string deviceName)
        {
            // The events are subscribed here, before any dial can start, and the statistics holder
            // is created only once for the object's lifetime.
            _rasConn = new RasConnection(entryName, deviceName, "PPPoE");
            _rasConn.StateChanged += OnRasConnStateChanged;
            _rasConn.Connected += OnRasConnConnected;
            _rasConn.Disconnected += OnRasConnDisconnected;
            _connStatistics = new ConncetionStatistics();
        }

        #endregion

        #region IDialConnection接口实现

        /// <summary>
        /// 显示拨号配置界面．
        /// </summary>
        /// <param name="name">配置的拨号条目名称．</param>
        public void ShowEntryDlg(string name)
        {
            // A static call that takes the name it is given, not this object's entry name.
            RasConnection.ShowEntryDialog(name);
        }

        /// <summary>
        /// 连接．
        /// </summary>
        /// <returns>成功为０，否则为Win32Error取负．</returns>
        public int Connect()
        {
            int ret = 0;
            // The entry is created only when it does not exist; an existing entry is dialed
            // without being changed.
            if (!RasConnection.ExistEntry(_rasConn.EntryName))
            {
                ret = this.SetEntry();
            }

            EnforceUser eu = new EnforceUser();
            // Dials only if the entry step returned 0. Otherwise that value is negated and
            // returned, for example 5 becomes -5, and no dial is tried.
            if (ret == 0)
            {
                // A single space is passed as the number, the same placeholder SetEntry writes
                // into szLocalPhoneNumber.
                ret =  _rasConn.Connect(" ", eu.Enforce(_account), this._password);
            }
            else
                ret = -ret;
                return ret;
        }

        /// <summary>
        /// 断开连接．
        /// </summary>
        public void HangUp()
        {
            _rasConn.HangUp();
        }

        /// <summary>
        /// 刷新连接状态．
        /// </summary>
        public void Refresh()
        {
            _rasConn.Refresh();
        }

        #endregion
        /// <summary>
        ///　设置Rasphone拨入口．
        /// </summary>
        /// <returns>操作是否成功,失败为Win32Error负值．</returns>
        public int SetEntry()
        {
            // Returns whatever _rasConn.SetEntry returns for the chosen layout, without changing
            // it.
            int ret = 0;
            // Versions at or below the threshold use the WinRasEntry500 layout and all others use WinRasEntry501.
            // Both get the same type, protocol, framing, encryption, phone number and options.
            if (RasConnection.OSVersion <= 500)
            {
                //Windows2000及NT以下
                WinRasEntry500 entry = new WinRasEntry500();
                entry.dwType = EntryType.RASET_Broadband;
                entry.dwfNetProtocols = RasPppNetType.RASNP_Ip;
                entry.dwFramingProtocol = FramingProtocol.RASFP_Ppp;
                entry.dwEncryptionType = EncryptionType.ET_None;
                entry.szLocalPhoneNumber = " ";
                entry.dwfOptions = RasEntryOptions.RASEO_RemoteDefaultGateway |    //使用远程网络的默认路由
                                                    RasEntryOptions.RASEO_ModemLights;          //拨号成功显示Modem灯
                ret = this._rasConn.SetEntry(entry);
            }
            else
            {
                //Windows XP
                WinRasEntry501 entry = new WinRasEntry501();
                entry.dwType = EntryType.RASET_Broadband;
                entry.dwfNetProtocols = RasPppNetType.RASNP_Ip;
                entry.dwFramingProtocol = FramingProtocol.RASFP_Ppp;
                entry.dwEncryptionType = EncryptionType.ET_None;
                entry.szLocalPhoneNumber = " ";
                entry.dwfOptions = RasEntryOptions.RASEO_RemoteDefaultGateway | RasEntryOptions.RASEO_ModemLights;
                    //拨号后使用远程网络的默认路由（否则无法访问外网）|拨号成功显示Modem灯
                ret = this._rasConn.SetEntry(entry);

            }
            return ret;
        }

        /// <summary>
        /// 检查能否连通局域网．
        /// </summary>
        public bool CheckConnection()
        {
            try
            {
                // Any exception is logged and reported as false, so callers get the same answer
                // for an error and for no connectivity.
                return _rasConn.CheckConnection();
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
            return false;
        }

        #region 实现
        /// <summary>
        /// Each of these three handlers passes the event on only when there are subscribers,
        /// replaces the sender with this object and keeps the original event arguments.
        /// </summary>
        private void OnRasConnDisconnected(object sender, RasDialNotifyEventArgs e)
        {
            try
            {
                if (Disconnected != null)
                {
                    Disconnected(this, e);
                }
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }
        private void OnRasConnConnected(object sender, RasDialNotifyEventArgs e)
        {
            try
            {
                if (Connected != null)
                {
                    Connected(this, e);
                }
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }
        private void OnRasConnStateChanged(object sender, RasDialNotifyEventArgs e)
        {
            try
            {
                if (StateChanged != null)
                {
                    StateChanged(this, e);
                }
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }
        #endregion

    }
}
