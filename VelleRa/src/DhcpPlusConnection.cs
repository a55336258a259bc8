/*
 * Implements IDialConnection on top of a DhcpplusLib.rwIAccessClass instance. Connect first copies
 * the adapter index, account, password and server address into the library through SetEntry, then
 * calls Login, which reports the result only by raising Connected or Disconnected. ConnStatus,
 * CheckConnection and HangUp all read the library's numeric connection status, and this code
 * treats 2 as connected and 1 as connecting. Account and Password must be set before Connect,
 * because SetEntry copies them into the library only at that point. The server address is read
 * once, in the constructor, from the client settings.
 */
using System;
using VelleRa.Common;
using VelleRa.Base;
using System.Windows.Forms;
using VelleRa;
using DhcpplusLib;

namespace VelleRa
{
    public class DhcpPlusConnection:IDialConnection
    {
        /// <summary>
        /// One library instance per connection object. Property sets, login, logout and status
        /// queries all go through it, so settings written by SetEntry stay in it between calls.
        /// </summary>
        DhcpplusLib.rwIAccessClass _dhcp = new DhcpplusLib.rwIAccessClass();
        int _netCardIndex;
        string _serverIp;
        string _account;
        string _password;
        DhcpState _state;
        /// <summary>
        /// Length of the character buffer used to seed the detail string for getErrorDetailInfo; it
        /// is also passed as that call's size argument.
        /// </summary>
        static Int32 MAX_ERROR_DETAIL_INFO_SIZE = 1024;
        public DhcpPlusConnection()
        {
            // The server address is captured once here; a later change to MasterDhcpIP is not seen
            // by this instance until a new one is constructed.
            _serverIp = ClientConfigrationMgr.Instance.ClientSettingMgr.MasterDhcpIP;
        }

        #region IDialConnection Members




        public string Ip
        {
            // Always empty: this connection type reports no address.
            get { return string.Empty; }
        }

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


        public ConnectionType ConnType
        {
            get { return ConnectionType.DhcpPlusConn; }
        }

        public DialConnectionState ConnStatus
        {
            get
            {
                // Library status mapping used here: 2 is Connected and 1 is Connecting. Every
                // other value, including 0, 3 and 4 (which GetStatusMsg names as not connected,
                // disconnecting and disconnected), falls through to DisConnected.
                int status = _dhcp.getDwConnectionStatus();
                if (status == 2)
                {
                    return DialConnectionState.Connected;
                }
                else if (status == 1)
                {
                    return DialConnectionState.Connecting;
                }

                return DialConnectionState.DisConnected;
            }
        }

        public ConncetionStatistics ConnStatistics
        {
            get
            {
                // This connection type provides no statistics, so callers get null.
                return null;
            }
        }

        public event EventHandler<RasDialNotifyEventArgs> StateChanged;
        public event EventHandler<RasDialNotifyEventArgs> Connected;
        public event EventHandler<RasDialNotifyEventArgs> Disconnected;

        /// <summary>
        /// 拨号
        /// </summary>
        public int Connect()
        {
            // Order matters: the library must hold the current account, password, adapter and
            // server before login() runs. Returns 0 whatever happens; the outcome is delivered
            // only through the Connected or Disconnected event, raised synchronously on the
            // caller's thread.
            SetEntry();
            Login();            
            return 0;
        }


        /// <summary>
        /// DHCPPlus发起上线操作
        /// </summary>
        private void Login()
        {
            int rt = 0;
            string msg = string.Empty;
            string detail = string.Empty;
            // On success, Connected is raised with RASCS_Connected and code 0. On failure,
            // Disconnected is raised with the library's last error code and a detail text.
            if (_dhcp.login())
            {
                RasDialNotifyEventArgs e2 = new RasDialNotifyEventArgs(RasConnStatus.RASCS_Connected, 0, "连接成功");
                OnRasConnConnected(this, e2);
            }
            else
            {
                rt = _dhcp.getLastErrorCode();
                msg = string.Empty;

                char[] buf = new char[MAX_ERROR_DETAIL_INFO_SIZE];
                // Detail starts as a string of MAX_ERROR_DETAIL_INFO_SIZE NUL characters and is
                // passed by ref to getErrorDetailInfo, which may overwrite it.
                detail = new string(buf);

                //对于时间编码802特殊处理
                if (rt == 802)
                {
                    // Code 802 gets a fixed text instead of a library lookup, but it is still
                    // reported through Disconnected with rt = 802.
                    detail = "已上线!";
                }
                else
                {
                    _dhcp.getErrorDetailInfo(rt, ref detail, MAX_ERROR_DETAIL_INFO_SIZE);

                }

                RasDialNotifyEventArgs e = new RasDialNotifyEventArgs(RasConnStatus.RASCS_Disconnected, rt, detail);
                OnRasConnDisconnected(this, e);
            }
        }

        /// <summary>
        /// 主动下线
        /// </summary>
        public void HangUp()
        {
            bool notify = true;
            string strmsg = "未知状态";
            int iState = 0;
            // Counts as logged out when logout succeeds and the status then reads 4, or when the
            // status reads 0 regardless of what logout returned. The status is read again each
            // time it is needed, so it can change between reads; in the else branch the latest
            // reading is turned into text by GetStatusMsg.
            if ((_dhcp.logout(notify) && _dhcp.getDwConnectionStatus() == 4) || _dhcp.getDwConnectionStatus() == 0)
            {
                strmsg = "已下线!";
            }
            else
            {
                iState = _dhcp.getDwConnectionStatus();
                strmsg = GetStatusMsg(iState);
            }

            // Disconnected is raised on both paths. iState is 0 when logged out; otherwise it is
            // the status read after logout, for example 2 if the library still reports connected.
            RasDialNotifyEventArgs e = new RasDialNotifyEventArgs(RasConnStatus.RASCS_Disconnected, iState, strmsg);
            OnRasConnDisconnected(this, e);

        }

        public void Refresh()
        {

        }

        public int SetEntry()
        {
            _netCardIndex = ClientConfigrationMgr.Instance.GenernalSettingMgr.CurrentNetWorkAdapter;
            // Numeric and string properties are keyed by Property enum values. The string fields
            // themselves are passed by ref, so whatever they hold at this moment is what login
            // uses.
            _dhcp.setDwProperty((int)Property.DWNETWORKCARD, _netCardIndex);
            _dhcp.setStrProperty((int)Property.STRUSERNAME, ref _account);
            _dhcp.setStrProperty((int)Property.STRPASSWORD, ref _password);
            _dhcp.setStrProperty((int)Property.STRSERVIP, ref _serverIp);
            return 0;
        }

        public bool CheckConnection()
        {
            try
            {
                // Uses the same status source as ConnStatus, but only 2 counts as connected. A
                // library exception is logged and reported as not connected.
                int iState = _dhcp.getDwConnectionStatus();
                if (iState == 2)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return false;
            }
        }

        public void ShowEntryDlg(string entryName)
        {
        }

        #endregion

        #region 本地函数


        /// <summary>
        /// Each OnRasConn helper raises its event with this instance as sender and ignores its own
        /// sender parameter. An exception from a subscriber is logged, not rethrown, so a failing
        /// handler cannot abort Login or HangUp.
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
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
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
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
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
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }


        /// <summary>
        /// 根据状态号 返回字符串
        /// </summary>
        private string GetStatusMsg(int status)
        {
            // Any status outside 0–4 keeps the default unknown-state text.
            string str = "未知状态";
            switch (status)
            {
                case 0:
                    str = "未连接";
                    break;
                case 1:
                    str = "正在连接";
                    break;
                case 2:
                    str = "已经连接";
                    break;
                case 3:
                    str = "正在断开";
                    break;
                case 4:
                    str = "已经断开";
                    break;

            }
            return str;

        }

        #endregion

    }
}
