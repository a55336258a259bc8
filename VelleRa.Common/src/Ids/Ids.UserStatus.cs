// Ids of the user status manager and the logon form.
// An alias names the member whose handler takes the command or event; a literal number
// is a value the tree pins down (the comment names who sends or takes it).

namespace VelleRa.Common
{
    /// <summary>
    /// Commands of the user status.
    /// </summary>
    public static class Management
    {
        public const uint IsLogin = 5001;    // sent by UserMenu
        public const uint HasLogin = 5002;
        public const uint GetName = 5003;    // sent by VisitStat
        public const uint GetPassword = 5004;
        public const uint GetAutoLogon = 5005;
        public const uint SetKeepAliveInfo = 5006;
        public const uint LogonOnly = 5007;
        public const uint LogoutAsync = 5103;    // sent by UserMenu
        public const uint BanbanMgt = 6019;    // the dial account ("username")
        public const uint GetKeepAliveInterval = ClientCommandID.GET_ONLINE_ALIVE_INERTVAL;
    }

    /// <summary>
    /// User dialogs of the user status.
    /// </summary>
    public static class UserMessageBox
    {
        public const uint LogonManagement = 5100;    // sent by UserMenu
        public const uint RegisterManagement = 5101;    // sent by UserMenu
        public const uint InfoModifyManagement = 5102;    // sent by UserMenu
        public const uint AutoLogon = 5104;
        public const uint BanbanUserMgt = CommandIds.ShowLogoutPrompt;
    }

    /// <summary>
    /// Platform requests of the user status.
    /// </summary>
    public static class Network
    {
        public const uint BanbanAsStart = AppCommandID.cmdLogon;
        public const uint BanbanAsStop = AppCommandID.cmdLogout;
        public const uint DataReq = 12026;    // KeepAlive
        public const uint IsAvailable = ClientCommandID.SYNC_SYSTEM_CONFIG;
        public const uint KeepAliveData = HandlerCommandIDs.BJSendKeepAlive;
        public const uint KeepAliveClean = HandlerCommandIDs.BJSendLogoff;
        public const uint ActiveUserData = HandlerCommandIDs.BJVisitCount;
    }

    /// <summary>
    /// Visit statistics of the user status.
    /// </summary>
    public static class ActiveUser
    {
        public const uint ActiveUtilzation = 1010;    // VisitStat: the visit count ("value")
    }

    /// <summary>
    /// Events of the user status.
    /// </summary>
    public static class TopBar
    {
        public const uint LogoutUpdate = 4001;    // event; logged-on user changed (VisitStat, ClientConfigUIMgr)
        public const uint VariableChanged = 6102;    // event
    }

    /// <summary>
    /// Events of the logon form.
    /// </summary>
    public static class DataEvent
    {
        public const uint NotToDo = 5120;    // event; the logon dialog closed ("value")
    }

    /// <summary>
    /// Commands of the logon form.
    /// </summary>
    public static class MainCommands
    {
        public const uint MoreSetting = 13001;    // ClientConfigUIMgr
    }

    /// <summary>
    /// Commands of the logon form to the dialer.
    /// </summary>
    public static class NetDialUIManager
    {
        public const uint OpenDialForm = 6023;
    }
}
