/*
 * Handles three controller commands that talk to a cooperating platform: a UDP heartbeat, a UDP
 * logoff and an HTTP visit-count post. Initialize reads the platform address and port from the
 * first configured cooperate platform and registers the handler, so it must run before any command
 * arrives. Heartbeats go out from one shared UdpClient bound to one of three fixed local ports and
 * post a receive whose callback only accepts replies from the platform endpoint. A reply can
 * replace the stored platform address and port or report a new heartbeat interval, which is passed
 * back to the controller as a command. Logoff uses a new client per call and waits for no reply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Net;

using VelleRa;
using VelleRa.Common;
using VelleRa.Base;
using Brinovik.Platform.Share.GaldeVel.SendUserInfo.Request;
using System.IO;
using Brinovik.Platform.Share.GaldeVel.SendUserInfo.Response;
using Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;
using Result = Brinovik.Platform.Share.GaldeVel.SendUserInfo.Response.Result;

namespace VelleRa
{
    /// <summary>
    /// 百家句柄器
    /// </summary>
    class BJStack : ICommandHandler
    {
        #region 成员变量
        private PrimaryController _ctrller;
        /// <summary>
        /// Read once when the instance is created; sent as the network entity ID in both heartbeat
        /// and logoff messages.
        /// </summary>
        private string _endPoint = ClientConfigrationMgr.Instance.GenernalSettingMgr.EndpointID;
        /// <summary>
        /// Region code, sent under tag 0x36 in the heartbeat.
        /// </summary>
        private string _regionCode = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
        /// <summary>
        /// Channel, sent under tag 0x37 in the heartbeat.
        /// </summary>
        private string _channel = ClientConfigrationMgr.Instance.GenernalSettingMgr.Channel;
        /// <summary>
        /// Platform address. It stays empty until Initialize or an address reply sets it, and both
        /// send methods do nothing while it is empty.
        /// </summary>
        private string _ip = string.Empty;
        /// <summary>
        /// Platform port. Zero means unset and also makes the sends return early; the heartbeat
        /// carries it after the terminal IP.
        /// </summary>
        private int _port;
        /// <summary>
        /// Created lazily by the first heartbeat and reused for every later heartbeat and its
        /// receive.
        /// </summary>
        private UdpClient _udpClient;
        /// <summary>
        /// Last heartbeat interval in seconds passed to the controller. It starts at zero, so the
        /// first valid interval is always forwarded.
        /// </summary>
        private int _keepAliveInterval;

        #endregion

        #region 公共接口

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="clientCtrlr"></param>
        public void Initialize(PrimaryController clientCtrlr)
        {
            // Any failure here, such as a port string that int.Parse rejects, is only logged.
            // _port then stays zero and the handler is still registered below.
            try
            {
                // Only the first platform in the list is used. Each link in the chain is checked,
                // so missing configuration leaves _ip empty and _port zero.
                if ((VelleRaStack.Instance.SystemConfigStack != null) && (VelleRaStack.Instance.SystemConfigStack.Systemconfig != null) && (VelleRaStack.Instance.SystemConfigStack.Systemconfig.CooperatePlatforms != null) 
                    && (VelleRaStack.Instance.SystemConfigStack.Systemconfig.CooperatePlatforms.Platforms.Count > 0) && (VelleRaStack.Instance.SystemConfigStack.Systemconfig.CooperatePlatforms.Platforms[0] != null))
                {
                    if (VelleRaStack.Instance.SystemConfigStack.Systemconfig.CooperatePlatforms.Platforms[0].Ip != null)
                    {
                        _ip = VelleRaStack.Instance.SystemConfigStack.Systemconfig.CooperatePlatforms.Platforms[0].Ip;
                    }

                    if (VelleRaStack.Instance.SystemConfigStack.Systemconfig.CooperatePlatforms.Platforms[0].Port != null)
                    {
                        _port = int.Parse(VelleRaStack.Instance.SystemConfigStack.Systemconfig.CooperatePlatforms.Platforms[0].Port);
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

            // The controller must be stored before RegisterCmd, which registers through it.
            _ctrller = clientCtrlr;
            RegisterCmd();
        }

        /// <summary>
        /// Binds the shared client to the first free port of three fixed local ports, tried in the
        /// order 11122, 21322, 21428. A bind failure is logged and the next port is tried. If all
        /// three fail, _udpClient stays null, the send in SendKeepAlive throws, and its catch logs
        /// the error.
        /// </summary>
        private void CreateUdpClient()
        {
            for (int i = 0; i < 3; i++)
            {
                int localPort = 11122;
                if (i == 1)
                {
                    localPort = 21322;
                }
                else if (i == 2)
                {
                    localPort = 21428;
                }

                try
                {
                    _udpClient = new UdpClient(localPort, AddressFamily.InterNetwork);
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                    continue;
                }

                // Reached only after a successful bind, ending the search.
                break;
            }
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 注册处理函数
        /// </summary>
        private void RegisterCmd()
        {
            // These are the same three IDs the Excute switch dispatches.
            uint[] lst = { HandlerCommandIDs.BJSendKeepAlive, 
                           HandlerCommandIDs.BJSendLogoff,
                           HandlerCommandIDs.BJVisitCount};
            _ctrller.RegisterCmdAsyncHandler(lst, this);
        }

        /// <summary>
        /// 发送心跳
        /// </summary>
        /// <param name="cmd"></param>
        private void SendKeepAlive(AppCommand cmd)
        {
            try
            {
                // Both checks make the heartbeat do nothing until a usable platform address
                // exists, either from Initialize or from an address reply.
                if (string.IsNullOrEmpty(_ip))
                {
                    BrinovikTrace.Info("读取到的IP地址错误");
                    return;
                }

                if (_port == 0)
                {
                    BrinovikTrace.Info("读取到的端口号错误");
                    return;
                }

                // Values are taken through ToString, so if GetData returns null the call throws
                // and the catch logs it.
                string adUserName = cmd.Arguments.GetData("aduser").ToString();
                string appUserName = cmd.Arguments.GetData("appuser").ToString();
                byte[] info = ConstructKeepAliveData(adUserName, appUserName);

                // The endpoint is rebuilt from the current _ip and _port each time. An address
                // reply received earlier therefore redirects this heartbeat and becomes the sender
                // that ReceiveCallback accepts.
                IPEndPoint ep = new IPEndPoint(IPAddress.Parse(_ip), _port);
                if (_udpClient == null)
                {
                    CreateUdpClient();
                }

                // The receive state pairs the client with the expected platform endpoint; the send
                // only needs the client back so it can call EndSend.
                UdpState s = new UdpState();
                s.E = ep;
                s.U = _udpClient;
                BrinovikTrace.Info("发送的心跳信息:" + Convert.ToBase64String(info));
                _udpClient.BeginSend(info, info.Length, ep, new AsyncCallback(SendCallback), _udpClient);
                // A receive is posted on every heartbeat so that each reply reaches
                // ReceiveCallback.
                _udpClient.BeginReceive(new AsyncCallback(ReceiveCallback), s);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 发送登出
        /// </summary>
        /// <param name="cmd"></param>
        private void SendLogoff(AppCommand cmd)
        {
            try
            {
                if (string.IsNullOrEmpty(_ip))
                {
                    BrinovikTrace.Info("读取到的IP地址错误");
                    return;
                }

                if (_port == 0)
                {
                    BrinovikTrace.Info("读取到的端口号错误");
                    return;
                }

                string adUserName = cmd.Arguments.GetData("aduser").ToString();
                string appUserName = cmd.Arguments.GetData("appuser").ToString();

                // A new unbound client is used for each logoff and the send is synchronous, so
                // logoff does not depend on the heartbeat client or its receive.
                UdpClient client2 = new UdpClient();
                byte[] info = ConstructLogoutData(adUserName, appUserName);
                BrinovikTrace.Info("发送的注销信息:" + Convert.ToBase64String(info));
                // Sent to the stored platform address and port; no reply is awaited.
                client2.Send(info, info.Length, _ip, _port);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 发送包
        /// </summary>
        /// <param name="ar"></param>
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                // The state object is the client passed as the last BeginSend argument in
                // SendKeepAlive.
                UdpClient uClient = (UdpClient)ar.AsyncState;
                uClient.EndSend(ar);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 返回包
        /// </summary>
        /// <param name="ar"></param>
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                UdpState state = (UdpState)ar.AsyncState;
                UdpClient uClient = state.U;
                IPEndPoint expectedEp = state.E;
                // ep starts as the expected endpoint, but EndReceive overwrites it with the actual
                // sender, which the check below compares.
                IPEndPoint ep = expectedEp;
                byte[] receivedBytes = uClient.EndReceive(ar, ref ep);

                // Datagrams from any other sender are dropped and a new receive is posted, so a
                // stray packet does not stop listening for the platform reply.
                if (expectedEp == null || ep == null || !expectedEp.Equals(ep))
                {
                    BrinovikTrace.Info("丢弃来自非平台地址的消息:" + (ep == null ? string.Empty : ep.ToString()));
                    uClient.BeginReceive(new AsyncCallback(ReceiveCallback), state);
                    return;
                }

                #region 模拟连接平台在线时间
                BrinovikTrace.Info("接收到的信息:" + Convert.ToBase64String(receivedBytes));
                // Any accepted reply, whatever its type, marks the platform as reached.
                ClientConfigrationMgr.Instance.GenernalSettingMgr.HasConnectedPlatform = true;
                #endregion

                #region 更新心跳间隔
                // The address check runs first, and a packet passing neither check is ignored.
                // After a reply is handled no new receive is posted here; the next heartbeat posts
                // one.
                if (CheckAddressMessage(receivedBytes))
                {
                    BrinovikTrace.Info("接收到IP地址");
                    _ip = receivedBytes[10].ToString() + "." + receivedBytes[11].ToString() + "." + receivedBytes[12].ToString() + "." + receivedBytes[13].ToString();
                    // Bytes 14 and 15 are the port, high byte first: 0x1F and 0x90 give 8080.
                    _port = receivedBytes[14] << 8 | receivedBytes[15];
                }
                else if (CheckKeepAliveRespone(receivedBytes))
                {
                    BrinovikTrace.Info("接收到心跳间隔");
                    // Bytes 10 to 13 form a big-endian value that is divided by 1000 below. For
                    // example, 0x00, 0x00, 0x75, 0x30 is 30000, which gives 30 seconds.
                    long interval = (receivedBytes[10] << 24 | receivedBytes[11] << 16 | receivedBytes[12] << 8 | receivedBytes[13]);
                    int intervalSec = (int)(interval / 1000);
                    // Intervals under ten seconds are ignored and the current interval stays in
                    // place.
                    if (intervalSec < 10)
                    {
                        return;
                    }

                    // Only a changed interval is forwarded, as a BJSetKeepAliveInterval command
                    // with the seconds under "value".
                    if (_keepAliveInterval != intervalSec)
                    {
                        _keepAliveInterval = intervalSec;

                        AppCommandArgs cmdargs = new AppCommandArgs();
                        cmdargs.AddData("value", intervalSec);
                        AppCommand cmd = new AppCommand(this, HandlerCommandIDs.BJSetKeepAliveInterval, cmdargs);
                        _ctrller.Send(cmd);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 构造注销消息
        /// </summary>
        /// <param name="adUserName"></param>
        /// <param name="appUserName"></param>
        /// <returns></returns>
        private byte[] ConstructLogoutData(string adUserName, string appUserName)
        {
            // Builds a nine-byte header followed by the network entity ID as a length byte and its
            // UTF-8 bytes.
            List<byte> lst = new List<byte>();
            lst.Add(0x05); // 协议主版本号
            lst.Add(0x04); // 消息ID
            lst.Add(0x0); // 消息头中的长度字节
            lst.Add(0x0);
            lst.Add(0x0); // 消息序列号
            lst.Add(0x40);
            lst.Add(0x01); // 公共通道0x01，专用通道0x31
            lst.Add(0xFF);  // 预留
            lst.Add(0x01); // 符合BJ-1权属信息定义

            lst.Add((byte)(_endPoint.Length)); //网络实体ID长度
            lst.AddRange(Encoding.UTF8.GetBytes(_endPoint));

            // The array is taken before the length is known, so the placeholders at indexes 2 and
            // 3 can be overwritten in it.
            byte[] arr = lst.ToArray();
            // The length counts every byte after the first eight and is split across indexes 2 and
            // 3 as req_len >> 4 and req_len << 4 truncated to a byte. For 30 bytes in total,
            // req_len is 22, which gives 0x01 and 0x60.
            short req_len = (short)(lst.Count - 8);
            byte len_1 = (byte)(req_len >> 4);
            byte len_2 = (byte)(req_len << 4);
            arr[2] = len_1;
            arr[3] = len_2;
            return arr;
        }

        /// <summary>
        /// 构造心跳包数据
        /// </summary>
        /// <param name="adUserName"></param>
        /// <param name="appUserName"></param>
        /// <returns></returns>
        private byte[] ConstructKeepAliveData(string adUserName, string appUserName)
        {
            // Default used when no local address is found or the lookup throws.
            string ipAddr = "127.0.0.1";

            try
            {
                AppCommand cmd = new AppCommand(this, GatherCommandIDs.GetIPAddr, AppCommandArgs.Empty);
                // The controller runs the lookup, and its result is read back from the same
                // command object under "ip".
                _ctrller.Send(cmd);
                object result = cmd.GetData("ip");
                if (result != null)
                {
                    ipAddr = result.ToString();
                }

                // Falls back to the physical network card list only when the first lookup returned
                // an empty string; a null result keeps 127.0.0.1.
                if (string.IsNullOrEmpty(ipAddr))
                {
                    AppCommand cmdphysical = new AppCommand(this, GatherCommandIDs.GetPhysicalNetCard, AppCommandArgs.Empty);
                    _ctrller.Send(cmdphysical);
                    object resultPhysical = cmdphysical.GetData("localip");
                    if (resultPhysical != null)
                    {
                        IPAddress[] localIPs = (IPAddress[])resultPhysical;
                        if (localIPs.Length > 0)
                        {
                            // Skips IPv6 link-local addresses and stops at the first address with
                            // four dot-separated parts. If none qualifies, ipAddr keeps the last
                            // address it checked, and the four-part test further down replaces it
                            // with 127.0.0.1.
                            for (int i = 0; i < localIPs.Length; i++)
                            {
                                if (!localIPs[i].IsIPv6LinkLocal)
                                {
                                    ipAddr = localIPs[i].ToString();
                                    string[] str = ipAddr.Split('.');
                                    if (str.Length == 4)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ipAddr = "127.0.0.1";
                BrinovikTrace.Error(ex.ToString());
            }

            //必选项
            List<byte> lst = new List<byte>();
            lst.Add(0x05); // 协议主版本号
            lst.Add(0x02); // 消息ID
            lst.Add(0x0); // 消息头中的长度字节
            lst.Add(0x0);
            lst.Add(0x0); // 消息序列号
            lst.Add(0x40);
            lst.Add(0x01); // 公共通道0x01，专用通道0x31
            lst.Add(0xFF);  // 预留
            lst.Add(0x01); // 符合BJ-1权属信息定义

            // Fields follow as a tag byte, a length byte and the value, as the tags 0x34 to 0x37
            // show.
            lst.Add((byte)(adUserName.Length)); //用户ID长度
            lst.AddRange(Encoding.UTF8.GetBytes(adUserName));
            lst.Add((byte)0x34); //采集人ID
            lst.Add((byte)(appUserName.Length));
            lst.AddRange(Encoding.UTF8.GetBytes(appUserName));
            lst.Add((byte)0x35); //网络实体ID
            lst.Add((byte)(_endPoint.Length));
            lst.AddRange(Encoding.UTF8.GetBytes(_endPoint));
            string[] ss = ipAddr.Split('.');
            // Anything that is not four parts, such as an IPv6 address, is replaced by 127.0.0.1.
            if (ss.Length != 4)
            {
                ss = new string[] { "127", "0", "0", "1" };
            }
            lst.Add((byte)0x03); //终端IP
            // Six bytes follow: the four IP octets, then the platform port high byte first, so
            // port 8080 adds 0x1F and 0x90.
            lst.Add((byte)6);
            // Convert.ToByte throws on an octet above 255. That happens outside this method's try,
            // so SendKeepAlive's catch logs it.
            lst.Add(Convert.ToByte(ss[0]));
            lst.Add(Convert.ToByte(ss[1]));
            lst.Add(Convert.ToByte(ss[2]));
            lst.Add(Convert.ToByte(ss[3]));
            lst.Add(Convert.ToByte(_port >> 8));
            lst.Add(Convert.ToByte(_port & 0xFF));
            lst.Add((byte)0x33); //编码类型
            lst.Add(0x1);
            lst.Add((byte)0x06);
            lst.Add((byte)0x36); //区域码
            lst.Add((byte)_regionCode.Length);
            lst.AddRange(Encoding.UTF8.GetBytes(_regionCode));
            lst.Add((byte)0x37); //信道标识
            lst.Add((byte)_channel.Length);
            lst.AddRange(Encoding.UTF8.GetBytes(_channel));

            byte[] arr = lst.ToArray();
            // Uses the same length encoding as ConstructLogoutData: the bytes after the first
            // eight, split across indexes 2 and 3.
            short req_len = (short)(lst.Count - 8);
            byte len_1 = (byte)(req_len >> 4);
            byte len_2 = (byte)(req_len << 4);
            arr[2] = len_1;
            arr[3] = len_2;
            return arr;
        }

        /// <summary>
        /// 检查心跳返回消息是否为地址消息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private bool CheckAddressMessage(byte[] info)
        {
            // Sixteen bytes are needed because ReceiveCallback reads indexes 10 to 15 from an
            // address message.
            if (info.Length < 16)
            {
                return false;
            }

            // Bytes 1, 4 and 8 must match fixed values; no other bytes are checked.
            if (Convert.ToInt32(info[1]) != 0x01)
            {
                return false;
            }

            if (Convert.ToInt32(info[4]) != 0x00)
            {
                return false;
            }

            if (Convert.ToInt32(info[8]) != 0x17)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 检查心跳返回消息是否为心跳回复消息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private bool CheckKeepAliveRespone(byte[] info)
        {
            // Fourteen bytes cover the interval that ReceiveCallback reads at indexes 10 to 13.
            if (info.Length < 14)
            {
                return false;
            }

            // Differs from the address check only in the length and in the values expected at
            // bytes 1 and 8.
            if (Convert.ToInt32(info[1]) != 0x03)
            {
                return false;
            }

            if (Convert.ToInt32(info[4]) != 0x00)
            {
                return false;
            }

            if (Convert.ToInt32(info[8]) != 0x02)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 发送访问统计请求
        /// </summary>
        /// <param name="cmd"></param>
        private void SendVisitCount(AppCommand cmd)
        {
            try
            {
                // The value must be a Request. Any other type makes the cast throw, which is
                // logged and leaves no code on the command.
                object result = cmd.Arguments.GetData("value");
                if (result == null)
                {
                    return;
                }

                Request request = (Request)result;
                string url = string.Empty;
                // A null URL returns without a code, while an empty URL below reports code "0". A
                // missing SystemConfigStack or BaseService throws and is logged.
                if (VelleRaStack.Instance.SystemConfigStack.Systemconfig.BaseService.PlatformStat.StatReceiveUrl == null)
                {
                    return;
                }

                url = VelleRaStack.Instance.SystemConfigStack.Systemconfig.BaseService.PlatformStat.StatReceiveUrl;

                if (string.IsNullOrEmpty(url))
                {
                    cmd.AddData("code", "0");
                    return;
                }

                // The request document is posted, and the response stream is parsed into a Result
                // whose Code is returned under "code".
                Stream stream = HttpClient.GetXmlStream(url, request.Document);
                if (stream == null)
                {
                    cmd.AddData("code", "0");
                    return;
                }

                Result resultVal = new Result();
                resultVal.Load(stream);
                cmd.AddData("code", resultVal.Code);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region ICommandHandler 成员

        void ICommandHandler.Excute(AppCommand appCmd)
        {
            try
            {
                AppCommand cmd = appCmd;
                // Unknown command IDs fall through to Complete without doing any work.
                switch (cmd.CommandID)
                {
                    case HandlerCommandIDs.BJSendKeepAlive:
                        SendKeepAlive(cmd);
                        break;

                    case HandlerCommandIDs.BJSendLogoff:
                        SendLogoff(cmd);
                        break;

                    case HandlerCommandIDs.BJVisitCount:
                        SendVisitCount(appCmd);
                        break;
                }
                // Complete runs after the handler returns, so data such as "code" added by
                // SendVisitCount is already on the command.
                cmd.Complete();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion
    }
}
