/*
 * Singleton that owns the networking sub-managers and connects them to the application's command
 * bus. Initialize must run before anything reads DialConnectionMgr, NetworkStatusMgr or
 * IUIFactory, which stay null until then. It stores the controller and factory and creates the
 * handler, status manager and dial manager. It then registers the handler for synchronous,
 * asynchronous and UI-thread commands with the PrimaryController, and finally starts the
 * background network check.
 */
using System;
using VelleRa.Common;
using SolsaVio;
using VelleRa.Base;
using VelleRa;
using System.Windows.Forms;


namespace VelleRa
{
    /// <summary>
    /// 网络管理模块
    /// </summary>
    public class NetworkMgr
    {


        #region 成员变量
        DialConnectionMgr _dialConnectionMgr;
        NetworkStatusMgr _networkStatusMgr;
        /// <summary>
        /// volatile so that a thread reading a non-null reference outside the lock also sees the
        /// fully constructed object.
        /// </summary>
        private static volatile NetworkMgr _networkMgr = null;
        private static object _synRoot = new Object();
        //主控制器 
        PrimaryController _primaryCtrlr;
        IUIFactory _uiFactory;
        NetWorkMgrHandler _netWorkMgrHandler;

        // 接口UI线程 主界面的主窗口
        Control _control;
        #endregion

        #region 公共函数
        public static NetworkMgr Instance
        {
            get
            {
                if (_networkMgr == null)
                {
                    lock (_synRoot)
                    {
                        // Double-checked locking: the second null test inside the lock stops two
                        // threads that both saw null from creating two instances.
                        if (_networkMgr == null)
                        {
                            _networkMgr = new NetworkMgr();
                        }

                        return _networkMgr;

                    }
                }
                return _networkMgr;
            }
        }

        public DialConnectionMgr DialConnectionMgr
        {
            get { return _dialConnectionMgr; }
        }

        public NetworkStatusMgr NetworkStatusMgr
        {
            get { return _networkStatusMgr; }
        }

        public PrimaryController PrimaryCtrlr
        {
            get 
            {
                return _primaryCtrlr;
            }
        }

        public IUIFactory IUIFactory
        {
            get 
            {
                return _uiFactory;
            }
        }

        #endregion

        #region 内部函数
        public void Initialize(PrimaryController primaryController, IUIFactory factory)
        {
            // _primaryCtrlr must be set before the status thread starts at the end of this method,
            // because that thread raises events and sends commands through it.
            _primaryCtrlr = primaryController;
            _uiFactory = factory;

            _netWorkMgrHandler = new NetWorkMgrHandler(this);
            _networkStatusMgr = new NetworkStatusMgr();
            _dialConnectionMgr = new DialConnectionMgr();
            // The dial manager takes the factory here, so _uiFactory has to be assigned first.
            _dialConnectionMgr.Initialize(_uiFactory);
            _control = ClientStaticDefine.UiControl;
            //注册命令，处理命令和事件
            RegisterCmd();
            
            //当模块初始化后，启动检查网络状态的线程
            _networkStatusMgr.BeginCheckNetworkStatus();
  
        }


        /// <summary>
        /// All three registrations go to the same handler; they differ only in the registration
        /// call used: synchronous, asynchronous, or UI with ClientStaticDefine.UiControl as the
        /// control.
        /// </summary>
        private void RegisterCmd()
        {
            //同步命令处理
            _primaryCtrlr.RegisterCmdSyncHandler(new uint[] 
            { BWCC1000_Cmd.CmdInitializeNetworkType, 
              BWCC1000_Cmd.CmdUninitializeNetworkType,
              BWCC1000_Cmd.CmdAutoP2PConnectType,
              BWCC1000_Cmd.CmdLoginDHCPPlusType,
              BWCC1000_Cmd.CmdLogoutDHCPPlusType,
              BWCC1000_Cmd.CmdStartDialType,
              BWCC1000_Cmd.CmdHangUpType,
              BWCC1000_Cmd.CmdGetNetworkStateType,
              BWCC1000_Cmd.CmdDialStateType,
              BWCC1000_Cmd.CmdGetMinTimeServerType,
              BWCC1000_Cmd.CmdGetNetSpeedType,
              BWCC1000_Cmd.CmdGetNetCardListType,
              BWCC1000_Cmd.CmdSetP2PServerType,
              BWCC1000_Cmd.CmdGetP2PServerType,
              CommandIDS.DIALER_CLOSE_SILENCED,
              ClientCommandIDs.GetOnlineTime,
              Management.BanbanMgt,
              GatherCommandIDs.GetIPAddr,
              GatherCommandIDs.GetPhysicalNetCard
            }, _netWorkMgrHandler);

            _primaryCtrlr.RegisterCmdAsyncHandler(new uint[] 
            {
                BWCC1000_Cmd.CmdCompactAllP2PConnType
            }, _netWorkMgrHandler);

            
         
            //界面异步及 UI处理
            _primaryCtrlr.RegisterCmdUIHandler(new uint[] 
            {
                BWCC1000_Cmd.CmdFlushP2PAddrType,
                BrinovikCommand.OpenCtrlNotifyInNetWnd,
                NetDialUIManager.OpenDialForm
            }, 
            _netWorkMgrHandler, ClientStaticDefine.UiControl);

        }




        #endregion



    }
}
