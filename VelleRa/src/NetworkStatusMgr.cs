/*
 * Tracks whether the internet is reachable and announces changes as EvtNetStateChangeType events
 * through the PrimaryController. A background thread started by BeginCheckNetworkStatus probes
 * every 60 seconds, and AsyncCheckNetStatus runs one extra probe on the thread pool. A probe tries
 * a host address from resources first and the configured ConfigServer second; for each host it
 * tries a TCP connect on port 80 before an HTTP request. After its first pass, the thread raises
 * EvtCheckNetStateOk once and, if offline, sends CmdDialStateType.
 */
using System;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using SolsaVio;
using VelleRa.Base;
using VelleRa.Common;

namespace VelleRa
{
    /// <summary>
    /// 网络状态管理模块
    /// </summary>
    public class NetworkStatusMgr : MarshalByRefObject
    {
        private Thread _networkCheckThread = null;
        private bool _isExitCheckThread = false;
        private bool _isNetworkConnected = false;

        private static int _networkCheckInterval = 60000;//检查网络状态的间隔为60秒

        /// <summary>
        /// True until the first loop pass finishes; it gates the one-time startup event and
        /// command.
        /// </summary>
        private bool _firstTimeNetworkStatusChecked = true;

        #region 属性
        public bool IsExitCheckThread
        {
            get { return _isExitCheckThread; }
            set { _isExitCheckThread = value; }
        }

        public bool IsNetworkConnected
        {
            get { return _isNetworkConnected; }
            set
            {
                // Only an actual change raises the event; assigning the current value again does
                // nothing.
                if (_isNetworkConnected == value)
                    return;
                _isNetworkConnected = value;
                RaiseNetChangeEvent(this._isNetworkConnected);
            }
        }
        #endregion

   

        #region 内部函数
        /// <summary>
        /// 网络状态监测开始
        /// </summary>
        public void BeginCheckNetworkStatus()
        {
            // Only one check thread is started per instance; this field is not reset when the loop
            // ends.
            if (_networkCheckThread != null)
                return;
            _isExitCheckThread = false;
            _networkCheckThread = new Thread(new ParameterizedThreadStart(NetworkStatusCheckThread));
            // Background thread, so it does not keep the process alive on exit.
            _networkCheckThread.IsBackground = true;
            _networkCheckThread.Name = "NetworkStatusCheckThread";
            _networkCheckThread.Start(this);
        }


        public void AsyncCheckNetStatus()
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(DoSomeThing));
        }
        private void DoSomeThing(object o)
        {
            CheckNetStatus();
        }

        void CheckNetStatus()
        {
            bool networkOk = CheckNetworkStatus();
            // Raises the change event only when the result differs from the stored value. Both the
            // loop and AsyncCheckNetStatus go through here.
            if (_isNetworkConnected != networkOk)
            {
                _isNetworkConnected = networkOk;
                RaiseNetChangeEvent(networkOk);
            }
        }
        private void NetworkStatusCheckThread(Object obj)
        {
            try
            {
                NetworkStatusMgr mgr = (NetworkStatusMgr)obj;
                // The exit flag is checked only between sleeps, so setting IsExitCheckThread can
                // take up to 60 s to end the loop.
                while (!mgr.IsExitCheckThread)
                {
                    CheckNetStatus();

                    if (_firstTimeNetworkStatusChecked)
                    {
                        //客户端启动加载类库进度条
                        AppEvent appEvent2 = new AppEvent(this, BWCC1000_Event.EvtCheckNetStateOk, AppEventArgs.Empty);
                        NetworkMgr.Instance.PrimaryCtrlr.Raise(appEvent2);

                        _firstTimeNetworkStatusChecked = false;
                        // Right after startup, if the first probe found no network, a dial-state
                        // command is sent.
                        if (!_isNetworkConnected)
                        {
                            AppCommand appCommand = new AppCommand(this, BWCC1000_Cmd.CmdDialStateType, AppCommandArgs.Empty);
                            NetworkMgr.Instance.PrimaryCtrlr.Send(appCommand);
                        }
                    }

                    // An exception leaves the loop for the outer catch, which logs it, and the
                    // thread ends, so periodic checking stops.
                    Thread.Sleep(_networkCheckInterval);
                }
            }
            catch(Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 发出网络连接状态变化的事件
        /// </summary>
        /// <param name="isConnected">网络是否已经连接</param>
        private void RaiseNetChangeEvent(bool isConnected)
        {
            AppEventArgs args = new AppEventArgs();
            // Subscribers read the new state from the "isconnected" data key.
            args.AddData("isconnected", isConnected);
            AppEvent appEvent = new AppEvent(this, BWCC1000_Event.EvtNetStateChangeType, args);
            NetworkMgr.Instance.PrimaryCtrlr.Raise(appEvent);

        }

        private bool CheckNetworkStatus()
        {
            // ConfigServer is tried only when the first host fails both probes.
            bool ret = CheckNetworkStatus(ResUtil.GetString(ResEnum.BWCC1000, "NetWorkStatusCheckWebHostAddress1"));
            if (ret == true)
                return true;

            ret = CheckNetworkStatus(ClientConfigrationMgr.Instance.ClientSettingMgr.ConfigServer);            
            return ret;
            
        }

        private bool CheckNetworkStatus(String webHostAddress)
        {
            // Short-circuit evaluation: the HTTP request is made only when the TCP connect fails.
            return CheckNetworkStatusByTcpSocket(webHostAddress) || CheckNetworkStatusByWebRequest(webHostAddress);
        }

        private bool CheckNetworkStatusByTcpSocket(String webHostAddress)
        {
            TcpClient socket = null;
            bool isNetworkOk = false;
            try
            {
                // Only the host part of the URI is used, and the port is always 80 whatever the
                // URI says. An address that cannot be parsed throws into the catch and counts as
                // unreachable.
                Uri url = new Uri(webHostAddress);
                socket = new TcpClient(url.Host, 80);
                isNetworkOk = socket.Connected;
            }
            catch (Exception ex)
            {
                isNetworkOk = false;
                BrinovikTrace.Info(ex.ToString());
            }
            finally
            {
                // Close is called only for a socket that is still connected.
                if (socket != null && socket.Connected)
                {
                    socket.Close();
                }
            }
            return isNetworkOk;
        }

        private bool CheckNetworkStatusByWebRequest(String webHostAddress)
        {
            WebRequest request = null;
            WebResponse response = null;
            bool isNetworkOk = false;
            try
            {
                try
                {
                    // WebRequest.Create takes the full address, scheme included, unlike the TCP
                    // probe.
                    request = WebRequest.Create(webHostAddress);
                    response = request.GetResponse();
                    // A response served from cache does not count as reachable.
                    isNetworkOk = !response.IsFromCache;
                }
                catch (Exception ex)
                {
                    isNetworkOk = false;
                    BrinovikTrace.Info(ex.ToString());
                }
                finally
                {
                    if (response != null)
                    {
                        response.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Info(ex.ToString());
            }
            return isNetworkOk;
        }
        #endregion

    }
}
