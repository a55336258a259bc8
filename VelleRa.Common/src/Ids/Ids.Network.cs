// Ids of the dialer and the network monitor.
// An alias names the member whose handler takes the command or event; a literal number
// is a value the tree pins down (the comment names who sends or takes it).

namespace VelleRa.Common
{
    /// <summary>
    /// Commands of the dialer (NetworkMgr).
    /// </summary>
    public static class BWCC1000_Cmd
    {
        public const uint CmdStartDialType = 6001;    // sent by ToolMenu
        public const uint CmdInitializeNetworkType = 6002;
        public const uint CmdUninitializeNetworkType = 6003;
        public const uint CmdAutoP2PConnectType = 6004;
        public const uint CmdLoginDHCPPlusType = 6005;
        public const uint CmdLogoutDHCPPlusType = 6006;
        public const uint CmdDialStateType = 6007;    // "dialconnectionstate"; sent by ToolMenu
        public const uint CmdGetNetworkStateType = 6008;    // "isnetworkconnected"
        public const uint CmdGetMinTimeServerType = 6009;
        public const uint CmdGetNetSpeedType = 6010;
        public const uint CmdGetNetCardListType = 6011;
        public const uint CmdSetP2PServerType = 6012;
        public const uint CmdGetP2PServerType = 6013;
        public const uint CmdHangUpType = 6014;    // sent by ToolMenu
        public const uint CmdCompactAllP2PConnType = 6015;
        public const uint CmdFlushP2PAddrType = 6016;
    }

    /// <summary>
    /// Events of the network monitor.
    /// </summary>
    public static class BWCC1000_Event
    {
        public const uint EvtNetStateChangeType = 5001;    // "isconnected"; PopupAdHandler
        public const uint EvtCheckNetStateOk = 5002;    // first network check done
    }

    /// <summary>
    /// Commands of the dial dialog.
    /// </summary>
    public static class ClientControlCmdDef
    {
        public const uint CONFIG_USER_SETTING = 13001;    // ClientConfigUIMgr
    }

    /// <summary>
    /// Events of the dial dialog.
    /// </summary>
    public static class ClientControlEvtDef
    {
        public const uint GLOBAL_DLG_SHOW = BWCC1000_Event.EvtNetStateChangeType;    // raised after a dial connects: the tray and SyneVex refresh
    }
}
