// Ids of the RSS subscriptions.
// An alias names the member whose handler takes the command or event; a literal number
// is a value the tree pins down (the comment names who sends or takes it).

namespace VelleRa.Common
{
    /// <summary>
    /// Commands and events of the RSS subscriptions (RssSubscribeMgr).
    /// </summary>
    public static class XmlDef
    {
        public const uint CMD_RssGetDocument = 9001;    // sent by RssCommonCtrlr
        public const uint CMD_RssCheckUpdate = 9002;
        public const uint CMD_RssImport = 9003;
        public const uint CMD_RssExport = 9004;
        public const uint CMD_RssMove = 9005;
        public const uint CMD_RssAdd = 9006;    // sent by RssCommonCtrlr
        public const uint CMD_RssEdit = 9007;    // sent by RssCommonCtrlr
        public const uint CMD_RssDelete = 9008;
        public const uint CMD_RssPreview = 9010;    // sent by BrowserTabPage
        public const uint CMD_GetLogonUser = Management.GetName;
        public const uint EVT_RssDataChanged = 8001;    // event; RssRoaming
        public const uint EVT_LogonUserChanged = TopBar.LogoutUpdate;    // event
        public const uint EVT_AfterClientConfigSave = AppEvents.AutoSearchRssChanged;    // event
        public const uint EVT_AfterCustomSettingChange = AppEvents.RssAutoSearchIntervalChanged;    // event
    }

    /// <summary>
    /// Commands of the RSS side tab.
    /// </summary>
    public static class ClientAppCommandDef
    {
        public const uint EditRssItem = 9020;
        public const uint ExportRss = 9021;
        public const uint FavoriteProperty = 9022;
        public const uint ImportRss = 9023;
        public const uint EvtChkFavoitesTreeExisted = XmlDef.CMD_RssGetDocument;
        public const uint RssSideBarChange = XmlDef.CMD_RssAdd;
        public const uint DelRssItem = XmlDef.CMD_RssDelete;
        public const uint MoveRssItem = XmlDef.CMD_RssMove;
        public const uint ConfigSetting = 13001;    // ClientConfigUIMgr
        public const uint MainWindowNavigate = ClientCommandIDs.CmdNewPage;
        public const uint MainWindowGetRssInfo = ClientCommandIDs.CmdGetCurrentPageInfo;
    }

    /// <summary>
    /// Events of the RSS side tab.
    /// </summary>
    public static class ClientEventEnum
    {
        public const uint RssSideBarChange = XmlDef.EVT_RssDataChanged;
    }
}
