// Ids of the browser program's controllers (SyneVexCtrlr, MainWindowCtrlr).
// An alias names the member whose handler takes the command or event; a literal number
// is a value the tree pins down (the comment names who sends or takes it).

namespace VelleRa.Common
{
    /// <summary>
    /// Commands SyneVexCtrlr sends and handles on the client's controller.
    /// </summary>
    public static class CommandIds
    {
        public const uint OpenMainWindow = 2001;
        public const uint CreateMainWindow = 2002;    // sent by PopupBlockerCtrlr
        public const uint MaxMainWindow = 2003;
        public const uint ExitExplorerCommand = 2004;
        public const uint OpenHelpFile = 2005;    // sent by HelpMenu
        public const uint ChangeTheme = 1013;    // same command as CommandIDS.UI_CHANGETHEME
        public const uint ShowLogoutPrompt = 5110;
        public const uint GetConfigrationManager = 14001;    // ClientConfigrationMgr
        public const uint GetCommonData = CommandIDS.UNSET_DEFAULTEXPLORER;
        public const uint SetCommonData = CommandIDS.SET_DEFAULTEXPLORER;
        public const uint IsNetworkConnected = BWCC1000_Cmd.CmdGetNetworkStateType;
        public const uint FetchForcedHomePage = EnumCommand.CommonCmd.E_FORCEDHOMEPAGELIST;
        public const uint NewTabAndNavigateBrowser = ClientCommandIDs.CmdNewPage;
        public const uint OpenHomePage = ClientCommandIDs.CmdNewHomePage;
        public const uint ClearTempUrlBeforeExitCommand = CommandEnum.CmdClearHistory;
    }

    /// <summary>
    /// Events SyneVexCtrlr handles.
    /// </summary>
    public static class EventIds
    {
        public const uint NetworkStatusChanged = BWCC1000_Event.EvtNetStateChangeType;
    }

    /// <summary>
    /// Commands and events of a browser window's controller.
    /// </summary>
    public static class Commands
    {
        public const uint ShowAbout = 2201;    // sent by HelpMenu
        public const uint OnFeedback = 2112;    // sent by HelpMenu
        public const uint OnFrontPage = 2210;
        public const uint OnZoomIn = 2211;
        public const uint OnZoomOut = 2212;
        public const uint OnClickReload = 2213;
        public const uint OnMainWindowFullScreen = 2214;
        public const uint OnCtrlJ = 2215;
        public const uint OnCtrlB = 2216;
        public const uint OnCtrlH = 2217;
        public const uint OnCtrlR = 2218;
        public const uint ShowSkinSelectDlgFromMenu = 2219;
        public const uint OnHelp = 2220;
        public const uint ShowExitPromptDlg = 2221;
        public const uint GetIsBrowserFocused = 2222;
        public const uint GetIsFullScreen = 2223;
        public const uint BrowserStatusChanged = (uint)ClientCommandCode.SET_BROWSERTOOLBAR_STATUS;    // the browser toolbar takes the page state
        public const uint CloseMainWindow = ClientCommandIDs.CmdSaveLastPageList;    // sent as the window closes: the tab area keeps its pages for the next start
        public const uint ShowSettingMenu = 2232;
        public const uint DropFileMenu = 2233;
        public const uint OnFileNew = 2234;
        public const uint ShowOpenDlg = 2235;
        public const uint OnClickToSetting = 2236;
        public const uint UnloadAllBCOs = 2237;
        public const uint PreventBlankPage = 2238;
        public const uint OnCtrlBrowser = 2239;
        public const uint BrowserShortCutKey = 2240;
        public const uint OnCtrlFind = 2241;
        public const uint GetUrl = 2242;
        public const uint OnClickSkipPageFromToolBar = 2243;
        public const uint ShowSetting = 13001;    // ClientConfigUIMgr
        public const uint CurrentMainWindowFullScreen = Commands.OnMainWindowFullScreen;
        public const uint GetPromptWhenExit = ClientCommandIDs.CmdGetPromptWhenExit;
        public const uint GetNetworkStatus = ClientCommandIDs.CmdGetOfflineStatus;
        public const uint CloseAllPages = ClientCommandIDs.CmdCloseAllPage;
        public const uint OnRefresh = ClientCommandIDs.CmdRefreshCurrentPage;
        public const uint BrowserReLoad = ClientCommandIDs.CmdRefreshCurrentPage;
        public const uint OnGoback = ClientCommandIDs.CmdGoBack;
        public const uint OnGoforward = ClientCommandIDs.CmdGoForward;
        public const uint OnClickAddTab = ClientCommandIDs.CmdNewHomePage;
        public const uint CloseCurrentTabPage = ClientCommandIDs.CmdCloseIndexPage;
        public const uint BrowserStop = ClientCommandIDs.CmdStop;
        public const uint OnClickToPrint = ClientCommandIDs.CmdPrint;
        public const uint OnCtrlA = ClientCommandIDs.CmdEdit_SelectAll;
        public const uint BrowserCopy = ClientCommandIDs.CmdEdit_Copy;
        public const uint OnCtrlV = ClientCommandIDs.CmdViewSource;
        public const uint DisplaySourceInExplorer = ClientCommandIDs.CmdViewSource;
        public const uint GoHomePage = ClientCommandIDs.CmdGoHomePage;
        public const uint ReOpenClosedPage = ClientCommandIDs.CmdEdit_Undo;
        public const uint BrowserGoToIndex = ClientCommandIDs.CmdNavigateFriomHistory;
        public const uint SwitchSideTabItemPosition = AppCommandID.TabSwitchTab;
        public const uint ActivateMainWindowEvent = ClientEventIDs.EvnActigMainWindow;    // event
        public const uint DeactivateMainWindowEvent = ClientEventIDs.EvnDeactigMainWindow;    // event
        public const uint BrowserZoomChangedEvent = 3401;    // event
        public const uint MainWindowStatusChangedEvent = ClientEventIDs.EvnCurrentTabChanged;    // event; raised by MainTabControlMgr
        public const uint BrowserDocumentCompletedEvent = 3403;    // event
        public const uint BrowserDocumentComplete = 3404;    // event
        public const uint BrowserTitleChangedEvent = ClientEventIDs.EvnInWebBrowserTitleChanged;    // event; raised by MainTabControlMgr
        public const uint BrowserStatusChangedEvent = AppEvents.ShowWindowChnaged;    // event; bars shown/hidden (CustomSettingMgr)
        public const uint BeforeBreakDie = 3407;    // event
        public const uint LodEnterMenu = 3408;    // event
        public const uint BrowserBeforeNavigate2Event = 3409;    // event
        public const uint OnZoomDefault = 3410;    // event
    }

    /// <summary>
    /// Commands of the exit prompt and the RSS import/export dialog.
    /// </summary>
    public static class AppCommandList
    {
        public const uint Connection_GetDialConnectionState = BWCC1000_Cmd.CmdDialStateType;
        public const uint RssOper_RefreshRssScribeTree = XmlDef.CMD_RssGetDocument;
        public const uint RssOper_ImportRssData = XmlDef.CMD_RssImport;
        public const uint RssOper_ExportRssData = XmlDef.CMD_RssExport;
    }
}
