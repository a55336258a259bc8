using System;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.Common;

namespace VelleRa
{
    /// <summary>
    /// Takes the dialer's commands for NetworkMgr: the dial state ("dialconnectionstate"), the
    /// network state ("isnetworkconnected"), dial, quiet dial and hang-up, the dial and status
    /// windows, and what the other parts ask of the connection (online seconds, dial account,
    /// addresses). Windows are opened on the UI control's thread.
    /// </summary>
    public class NetWorkMgrHandler : ICommandHandler
    {
        private NetworkMgr _networkMgr;

        public NetWorkMgrHandler(NetworkMgr networkMgr)
        {
            _networkMgr = networkMgr;
        }

        public void Excute(AppCommand appCmd)
        {
            try
            {
                DialConnectionMgr dialMgr = _networkMgr.DialConnectionMgr;
                switch (appCmd.CommandID)
                {
                    case BWCC1000_Cmd.CmdDialStateType:
                        appCmd.AddData("dialconnectionstate", dialMgr.DialConnectionState);
                        break;
                    case BWCC1000_Cmd.CmdGetNetworkStateType:
                        appCmd.AddData("isnetworkconnected", _networkMgr.NetworkStatusMgr.IsNetworkConnected);
                        break;
                    case BWCC1000_Cmd.CmdStartDialType:
                        dialMgr.Connect();
                        break;
                    case BWCC1000_Cmd.CmdAutoP2PConnectType:
                        dialMgr.AutoConnect();
                        break;
                    case BWCC1000_Cmd.CmdHangUpType:
                        // Disconnect may ask first, so it runs on the UI thread.
                        ClientStaticDefine.UiControl.BeginInvoke(new MethodInvoker(dialMgr.Disconnect));
                        break;
                    case CommandIDS.DIALER_CLOSE_SILENCED:
                        // -dialer while already connected: the dialer stays closed, nothing is shown.
                        break;
                    case BrinovikCommand.OpenCtrlNotifyInNetWnd:
                        dialMgr.ShowPropertyDlg();
                        break;
                    case NetDialUIManager.OpenDialForm:
                        dialMgr.ShowDialDlg();
                        break;
                    case ClientCommandIDs.GetOnlineTime:
                        appCmd.AddData("onlineseconds", dialMgr.IsConnected ? dialMgr.OnlineSeconds : 0);
                        break;
                    case Management.BanbanMgt:
                        appCmd.AddData("username", dialMgr.AdslUser);
                        break;
                    case GatherCommandIDs.GetIPAddr:
                        appCmd.AddData("ip", dialMgr.IsConnected ? dialMgr.Ip : string.Empty);
                        break;
                    case GatherCommandIDs.GetPhysicalNetCard:
                        appCmd.AddData("localip", dialMgr.LocalIp);
                        break;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            appCmd.Complete();
        }
    }
}
