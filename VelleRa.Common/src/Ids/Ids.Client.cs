// Ids used by the client program itself (VelleRaCtrlr, TrayIconMgr).
// An alias names the member whose handler takes the command or event; a literal number
// is a value the tree pins down (the comment names who sends or takes it).

namespace VelleRa.Common
{
    /// <summary>
    /// Commands VelleRaCtrlr sends and handles.
    /// </summary>
    public static class CommandIDS
    {
        public const uint EXIT_APP = 1001;
        public const uint OPEN_MAINWINDOW = 1002;
        public const uint RUN_LIVEUPDATE_APP = 1003;    // sent by ToolMenu
        public const uint CREATE_MAINWINDOW = 1004;
        public const uint UNSET_DEFAULTEXPLORER = 1005;    // reads the flag ("value")
        public const uint SET_DEFAULTEXPLORER = 1006;    // writes the flag ("value")
        public const uint ISOPENPAGES = 1007;
        public const uint OPEN_PAGES = 1008;
        public const uint UI_CHANGETHEME = 1013;    // sent by SkinSettingUIMgr
        public const uint VER_UPDATE_MODE = 1014;
        public const uint BLOGGERACCESSED = 1015;
        public const uint BLOGGERACCESSED_KEEP_INDEX = 1016;
        public const uint VER_FORCE_INSTALL_PROMPT = 12035;    // LiveUpdateStack.Cmd_CheckForceUpdate
        public const uint EXPLORER_OPEN_MAINWINDOW = CommandIds.OpenMainWindow;
        public const uint EXPLORER_CREATE_MAINWINDOW = CommandIds.CreateMainWindow;
        public const uint EXIT_EXPLORER = CommandIds.ExitExplorerCommand;
        public const uint DIAL_STATUS = BWCC1000_Cmd.CmdDialStateType;
        public const uint DIALUP_TOQUIET = BWCC1000_Cmd.CmdAutoP2PConnectType;
        public const uint DIALER_CLOSE_SILENCED = 6017;
        public const uint NETWORK_CONNECTIONSTATUS_IS_NETWORKCONNECTED = BWCC1000_Cmd.CmdGetNetworkStateType;
        public const uint ISAUTOLOGIN = Management.GetAutoLogon;
        public const uint CLIENTSTARTUP_WITHOUT_LOGINFORM = UserMessageBox.AutoLogon;
        public const uint LOGINCLASS = UserMessageBox.LogonManagement;
        public const uint LOGINDLG_FORBALDUR = UserMessageBox.LogonManagement;
    }

    /// <summary>
    /// Events VelleRaCtrlr handles.
    /// </summary>
    public static class EventIDS
    {
        public const uint NETWORKSTATUSCHANGED = BWCC1000_Event.EvtNetStateChangeType;
        public const uint SYSTEM_NETWORKCOMPLETE = BWCC1000_Event.EvtCheckNetStateOk;
        public const uint USERSTATUS_LOGINCOMPLETE = TopBar.LogoutUpdate;
    }

    /// <summary>
    /// Commands of the tray icon.
    /// </summary>
    public static class BrinovikCommand
    {
        public const uint ShowUserMessage = 1020;    // slide-up message: "msg", "path"
        public const uint Connect = BWCC1000_Cmd.CmdStartDialType;
        public const uint Disconnect = BWCC1000_Cmd.CmdHangUpType;
        public const uint GetConnectionState = BWCC1000_Cmd.CmdDialStateType;
        public const uint IsNetworkConnected = BWCC1000_Cmd.CmdGetNetworkStateType;
        public const uint OpenCtrlNotifyInNetWnd = 6020;    // dial status window
    }

    /// <summary>
    /// Events of the tray icon.
    /// </summary>
    public static class BrinovikEvent
    {
        public const uint NetworkConnect = BWCC1000_Event.EvtNetStateChangeType;
        public const uint NetworkDisconnect = 5003;    // raised as 5003 by DialConnectionMgr on hang-up
        public const uint MessageWindowADListUpdate = EventID.IconTrayInformationChange;
        public const uint ClientConfigSettingOverTime = 14101;    // online-time reminder settings changed: raised as AppEventType.SidebarUpdate (14101) by GenernalSettingMgr
    }

    /// <summary>
    /// Commands of the tray menu.
    /// </summary>
    public static class FlashNavigatorCmd
    {
        public const uint ClientConfigSettingDlg = 13001;    // ClientConfigUIMgr
    }
}
