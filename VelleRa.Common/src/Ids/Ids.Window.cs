// Ids of a browser window's controller: tabs, menus, toolbars and status bar.
// An alias names the member whose handler takes the command or event; a literal number
// is a value the tree pins down (the comment names who sends or takes it).

namespace VelleRa.Common
{
    /// <summary>
    /// Commands of the tab pages (MainTabControlMgr), the status bar's commands and its client events.
    /// </summary>
    public static class ClientCommandIDs
    {
        public const uint CmdNewHomePage = 7001;
        public const uint CmdNewPasteBoradPage = 7002;
        public const uint CmdNewPage = 7003;    // "url"; sent by ToolMenu, HelpMenu
        public const uint CmdNewRssPage = 7004;
        public const uint CmdOpenFile = 7005;
        public const uint CmdFileSaveAs = 7006;
        public const uint CmdPageSetup = 7007;
        public const uint CmdPrint = 7008;
        public const uint CmdPrintPreview = 7009;
        public const uint CmdNetSendEMail = 7010;
        public const uint CmdCreateShortCut = 7011;
        public const uint CmdViewPagePropertiy = 7012;
        public const uint CmdSwitchOffline = 7013;
        public const uint CmdGetOfflineStatus = 7014;
        public const uint CmdCloseAllPage = 7015;
        public const uint CmdCloseAllPageExceptIndex = 7016;
        public const uint CmdCloseIndexPage = 7017;
        public const uint CmdEdit_Copy = 7018;
        public const uint CmdCut = 7019;
        public const uint CmdEdit_Paste = 7020;
        public const uint CmdEdit_SelectAll = 7021;
        public const uint CmdFind = 7022;
        public const uint CmdEdit_Undo = 7023;
        public const uint CmdGetTitle = 7024;
        public const uint CmdGetEncoding = 7025;
        public const uint CmdSetEncoding = 7026;
        public const uint CmdGoBack = 7027;
        public const uint CmdGoForward = 7028;
        public const uint CmdRefreshCurrentPage = 7029;
        public const uint CmdRefreshAll = 7030;
        public const uint CmdStop = 7031;
        public const uint CmdStopAll = 7032;
        public const uint CmdGetFontSize = 7033;
        public const uint CmdSetFontSize = 7034;
        public const uint CmdGetAllUndoPageList = 7035;
        public const uint CmdNavigateFriomHistory = 7036;
        public const uint CmdShowLeftPage = 7037;
        public const uint CmdShowRightPage = 7038;
        public const uint CmdShowIndexPage = 7039;
        public const uint CmdViewSource = 7040;
        public const uint CmdGetCanCopy = 7041;
        public const uint CmdGetCanSelectAll = 7042;
        public const uint CmdGetCanCut = 7043;
        public const uint CmdGetCanFind = 7044;
        public const uint CmdGetCanPaste = 7045;
        public const uint CmdGetMultiTabIsSplit = 7046;
        public const uint CmdGetCanGoBack = 7047;
        public const uint CmdGetCanGoForward = 7048;
        public const uint CmdAppWaitForClose = 7049;
        public const uint CmdShowInternetOption = 7050;    // sent by ToolMenu
        public const uint CmdGetCurrentPageInfo = 7051;
        public const uint CmdSetCurrentPageZoom = 7052;    // answers the zoom ("value")
        public const uint CmdGoHomePage = 7053;
        public const uint CmdGetCurrentPageZoom = 7054;    // sets the zoom ("value")
        public const uint CmdSaveLastPageList = 7055;
        public const uint CmdGetAllHistory = 7056;
        public const uint CmdGetPromptWhenExit = 7057;
        public const uint CmdGetTravelLogString = 7058;
        public const uint CmdShowMicroImage = 7059;
        public const uint CmdChangePageLockStatus = 7060;
        public const uint CmdSplitScreen = 2100;    // sent by TabControlMgr
        public const uint CmdAddRssFeed = ClientAppCommandDef.EditRssItem;
        public const uint CmdFormatRss = XmlDef.CMD_RssPreview;
        public const uint GetDialConnectionState = BWCC1000_Cmd.CmdDialStateType;
        public const uint GetOnlineTime = 6018;
        public const uint GetZoomLevel = ClientCommandIDs.CmdSetCurrentPageZoom;
        public const uint UpdateZoomLevel = ClientCommandIDs.CmdGetCurrentPageZoom;
        public const uint OpenUrlInNewTab = ClientCommandIDs.CmdNewPage;
        public const uint StatusBarAdvGetList = CommandID.GetStatusBarInformation;
        public const uint UpdateAd = EventID.StatusBarInformationChange;    // event
        public const uint UpdateDial = BWCC1000_Event.EvtNetStateChangeType;    // event
    }

    /// <summary>
    /// Commands of the tab pages.
    /// </summary>
    public static class AppDirectCommand
    {
        public const uint CmdSetPrintOption = 7061;
    }

    /// <summary>
    /// Events of the tab pages.
    /// </summary>
    public static class ClientEventIDs
    {
        public const uint EvnActigMainWindow = 3301;
        public const uint EvnDeactigMainWindow = 3302;
        public const uint EvnCurrentTabChanged = 3303;
        public const uint EvnCurrentUrlChanged = 3304;
        public const uint EvnInWebBrowserTitleChanged = 3305;
        public const uint EvnInIECanGoBackStatusChanged = 3306;
        public const uint EvnInIECanGoForwardStatusChanged = 3307;
        public const uint EvnInIEHaveUndoItemChanged = 3308;
        public const uint EvnStatusTextExtChanged = 3309;
        public const uint EvnProgressChanged = 3310;
        public const uint EvnIEScriptError = 3311;
        public const uint EvnZoomChanged = 3312;
        public const uint EvnZoomChanging = 3313;
        public const uint EvnTranslateAccelerator = 3314;
        public const uint EvnInWebBrowserDownloadNofify = 3315;
        public const uint EvnIEPageLoadComplete = 3316;
        public const uint EvnPopupBlockerUsedStatusChanged = CommandID.PopupBlockStateChangedCommand;
    }

    /// <summary>
    /// Events of the status bar.
    /// </summary>
    public static class ApplicationDefine
    {
        public const uint Event_DocumentChange = ClientEventIDs.EvnCurrentTabChanged;
        public const uint Event_StatusBarTextChanged = ClientEventIDs.EvnStatusTextExtChanged;
        public const uint Event_LoadingProgressChange = ClientEventIDs.EvnProgressChanged;
        public const uint Event_ProtocolError = ClientEventIDs.EvnIEScriptError;
        public const uint Event_ZoomLevelChange = ClientEventIDs.EvnZoomChanged;
    }

    /// <summary>
    /// Events of the browser toolbar.
    /// </summary>
    public enum EventCode : uint
    {
        SEARCH_ENGINE_CHANGED = AppEvents.CurrentSearchEngineChanged,
        LOGIN_STATUS_CHANGED = TopBar.LogoutUpdate,
        CLEAR_SEARCH_HISTORY = 11,    // raised as 11 by ApplySettingMgr
        UNDO_BUTTON_STATUS_CHANGED = ClientEventIDs.EvnInIEHaveUndoItemChanged,
        CAN_GO_BACK_CHANGE = ClientEventIDs.EvnInIECanGoBackStatusChanged,
        CAN_GO_FORWARD_CHANGE = ClientEventIDs.EvnInIECanGoForwardStatusChanged,
        URL_CHANGED = ClientEventIDs.EvnCurrentUrlChanged,
        PAGELOAD_COMPLETE = ClientEventIDs.EvnIEPageLoadComplete
    }

    /// <summary>
    /// Commands of the browser toolbar.
    /// </summary>
    public enum ClientCommandCode : uint
    {
        GET_ADDRESS_BOX_FOCUS = 3001,    // sent by TabControlMgr
        GET_SEARCH_BOX_FOCUS = 3002,
        GET_ADDRESS_BOX_DROPDOWN_ITEMS = 3003,
        SEARCH = 3004,
        GET_ALLOW_GET_FOCUS = 3005,    // "value"; sent by TabControlMgr
        SET_BROWSERTOOLBAR_STATUS = 3006
    }

    /// <summary>
    /// Commands of the View menu.
    /// </summary>
    public static class ViewCommandEnum
    {
        public const uint CMD_GET_SIDETAB_LIST = AppCommandID.TabGetTabList;
        public const uint CMD_SET_SIDETAB = AppCommandID.TabSwitchTab;
        public const uint CMD_SPLIT_SCREEN_VIEW = ClientCommandIDs.CmdSplitScreen;
        public const uint CMD_GET_SPLIT_SCREEN_STATUS = ClientCommandIDs.CmdGetMultiTabIsSplit;
        public const uint CMD_SET_FONTSIZE = ClientCommandIDs.CmdSetFontSize;
        public const uint CMD_GET_FONTSIZE = ClientCommandIDs.CmdGetFontSize;
        public const uint CMD_SET_ENCODING = ClientCommandIDs.CmdSetEncoding;
        public const uint CMD_GET_ENCODING = ClientCommandIDs.CmdGetEncoding;
        public const uint CMD_GOBACK = ClientCommandIDs.CmdGoBack;
        public const uint CMD_GOFORWARD = ClientCommandIDs.CmdGoForward;
        public const uint CMD_GO_BACK_STATUS = ClientCommandIDs.CmdGetCanGoBack;
        public const uint CMD_GO_FORWORD_STATUS = ClientCommandIDs.CmdGetCanGoForward;
        public const uint CMD_STOP = ClientCommandIDs.CmdStop;
        public const uint CMD_STOP_ALL = ClientCommandIDs.CmdStopAll;
        public const uint CMD_REFRESH = ClientCommandIDs.CmdRefreshCurrentPage;
        public const uint CMD_REFRESH_ALL = ClientCommandIDs.CmdRefreshAll;
        public const uint CMD_VIEW_SOURCE = ClientCommandIDs.CmdViewSource;
        public const uint CMD_SET_ZOOM = ClientCommandIDs.CmdGetCurrentPageZoom;
        public const uint CMD_GET_ZOOM = ClientCommandIDs.CmdSetCurrentPageZoom;
        public const uint CMD_TRANSINFO_IMAGE = ClientCommandIDs.CmdShowMicroImage;
    }

    /// <summary>
    /// Commands of the View menu.
    /// </summary>
    public static class MainCommandEnum
    {
        public const uint CMD_HOMEPAGE = ClientCommandIDs.CmdGoHomePage;
    }

    /// <summary>
    /// Commands of the View menu and the history side tab.
    /// </summary>
    public static class CommandEnum
    {
        public const uint CMD_CHANGETHEME = CommandIds.ChangeTheme;
        public const uint CMD_FULLSCREEN = Commands.OnMainWindowFullScreen;
        public const uint CMD_GET_FULLSCREEN_STATUS = Commands.GetIsFullScreen;
        public const uint CMD_MAXIMIZE_OR_RESTORE = 2246;
        public const uint CmdClearHistory = 3120;
        public const uint CmdNewPage = ClientCommandIDs.CmdNewPage;
        public const uint CmdHide = AppCommandID.Mainwindow_ActiveToHide;
    }

    /// <summary>
    /// Commands of the File menu.
    /// </summary>
    public static class EVENT_DEF
    {
        public const uint CLIENT_NEW_WINDOW = Commands.OnFileNew;
        public const uint CLIENT_NEW_BLANKPAGE = ClientCommandIDs.CmdNewPage;
        public const uint CLIENT_NEW_HOMEPAGE = ClientCommandIDs.CmdNewHomePage;
        public const uint CLIENT_NEW_PASTEBOARDPAGE = ClientCommandIDs.CmdNewPasteBoradPage;
        public const uint CLIENT_OPEN_PAGE = Commands.ShowOpenDlg;
        public const uint CLIENT_SAVE_PAGE = ClientCommandIDs.CmdFileSaveAs;
        public const uint CLIENT_PAGE_SETUP = ClientCommandIDs.CmdPageSetup;
        public const uint CLIENT_PAGE_PRINT = ClientCommandIDs.CmdPrint;
        public const uint CLIENT_PAGE_PRINT_PREVIEW = ClientCommandIDs.CmdPrintPreview;
        public const uint CLIENT_SEND_MAIL_URL = ClientCommandIDs.CmdNetSendEMail;
        public const uint CLIENT_SEND_URL_TO_DESKTOP = ClientCommandIDs.CmdCreateShortCut;
        public const uint CLIENT_SHOW_WEB_PROPERTIES = ClientCommandIDs.CmdViewPagePropertiy;
        public const uint CLIENT_SET_WORKOFFLINE = ClientCommandIDs.CmdSwitchOffline;
        public const uint CLIENT_MENU_WORKOFFLINE_GETDATA = ClientCommandIDs.CmdGetOfflineStatus;
        public const uint CLIENT_UI_UPDATE_WEB_WINDOWCONTROLLER = 2245;
        public const uint CLIENT_CLOSE_ALL_TABPAGE = ClientCommandIDs.CmdCloseAllPage;
        public const uint CLIENT_EXIT_EXPLORER = Commands.ShowExitPromptDlg;
        public const uint CLIENT_EXPORT_RSS = ClientAppCommandDef.ExportRss;
        public const uint CLIENT_IMPORT_RSS = ClientAppCommandDef.ImportRss;
        public const uint UI_EXPORT_FAV = 2206;    // FavoriteUICtrlr
        public const uint UI_IMPORT_FAV = 2205;    // FavoriteUICtrlr
    }

    /// <summary>
    /// Commands of the main toolbar.
    /// </summary>
    public static class KnownAppCommand
    {
        public const uint GetToolList = AppCmdID.CMD_GET_TOOLLIST;
        public const uint GetChannelList = AppCmdID.CMD_GET_CHANNELLIST;
        public const uint CheckIsLogon = Management.IsLogin;
        public const uint GetLoginID = Management.GetName;
        public const uint GetDialConnectionState = BWCC1000_Cmd.CmdDialStateType;
        public const uint TimerQuickDial = BWCC1000_Cmd.CmdStartDialType;
        public const uint TimerQuickHangUp = BWCC1000_Cmd.CmdHangUpType;
        public const uint ShowSettingWindow = 13001;    // ClientConfigUIMgr
        public const uint ShowUserWindow = UserMessageBox.LogonManagement;
        public const uint GetChannelNavigateUrl = 1009;    // VisitStat: "url" in and out
        public const uint SendNavigate = ClientCommandIDs.CmdNewPage;
        public const uint GetClientServiceUrl = ClientCommandID.GETCLIENTSERVICEURL;
    }

    /// <summary>
    /// Events of the main toolbar.
    /// </summary>
    public static class KnownAppEvent
    {
        public const uint ChannelListChanged = AppEventID.EVENT_CHANNELFUNCTION_UPDATED;
    }

    /// <summary>
    /// Commands of the address list.
    /// </summary>
    public static class CommonCommand
    {
        public const uint GetClientServiceUrl = ClientCommandID.GETCLIENTSERVICEURL;
    }

    /// <summary>
    /// Commands of the side tab.
    /// </summary>
    public static class SideTabCmdID
    {
        public const uint ShowHistoryTab = 3103;
        public const uint AdTimerEnab = 3104;
    }

    /// <summary>
    /// Commands of the side tab adverts.
    /// </summary>
    public static class ClientAppCmdID
    {
        public const uint GetSideTabAdList = CommandID.GetSideWindowInformation;
    }

    /// <summary>
    /// Events of the side tab adverts (PopupAdHandler).
    /// </summary>
    public static class ClientAppEventID
    {
        public const uint HomePageLoadFinished = BWCC1000_Event.EvtNetStateChangeType;    // PopupAdHandler's case 5001
        public const uint SideTabAdEvent = EventID.SideWindowInformationChange;
    }

    /// <summary>
    /// Events of the main menu.
    /// </summary>
    public static class MainUIEvent
    {
        public const uint MAIN_EVENT_RELOAD_PRIVATE_CONFIG = 13;    // shortcut keys changed, raised as 13 by ApplySettingMgr
    }

    /// <summary>
    /// Commands of a page's download.
    /// </summary>
    public static class NavigatorCommandIDEnum
    {
        public const uint ID_CONDITION_DOWNLOADNOTIFY = VelleRaCommand.UICommandIds.CMD_DOWNLOAD_GET_DOWNLOAD_INFORMATION;
    }

    /// <summary>
    /// Commands of the single sign-on.
    /// </summary>
    public static class BasiceCommandIDEnum
    {
        public const uint ID_CONDITION_GET_IS_LOGIN = Management.IsLogin;
        public const uint ID_EVENT_LOGONREQUEST = UserMessageBox.LogonManagement;
    }

    /// <summary>
    /// Commands of a page's pay and subscribe links.
    /// </summary>
    public static class CommandIDEnum
    {
        public const uint ID_CONDITION_QUERY_SUBSCRIBEINFO = 12021;    // ShareCredential
        public const uint ID_EVENT_OPENPAYTYPEDLG = UourExplorer.OpenPaytypeUrl;
        public const uint ID_EVENT_QUERY_SUBSCRIBE = UourExplorer.OpenSubscribeUrl;
        public const uint ID_EVENT_SHOWSETTINGDLG = Commands.OnClickToSetting;
    }

    /// <summary>
    /// Commands of a page.
    /// </summary>
    public static class ClientCmdID
    {
        public const uint ClientCmd_ProcessPay = 17005;
    }

    /// <summary>
    /// Events of a page.
    /// </summary>
    public static class ClientEvtID
    {
        public const uint ClientEvt_SsoLogon = DataEvent.NotToDo;
    }
}
