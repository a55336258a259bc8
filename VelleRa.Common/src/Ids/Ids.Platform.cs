// Ids of the platform requests (the *Stack classes) and their callers.
// An alias names the member whose handler takes the command or event; a literal number
// is a value the tree pins down (the comment names who sends or takes it).

namespace VelleRa.Common
{
    /// <summary>
    /// Commands of the accounts, roaming, favourites and side tabs.
    /// </summary>
    public static class AppCommandID
    {
        public const uint cmdRegisterAccount = 12002;    // sent by RegisterForm
        public const uint cmdCheckAccount = 12003;    // sent by RegisterForm
        public const uint cmdLogon = 12004;
        public const uint cmdLogout = 12005;
        public const uint cmdModifyAccountName = 12006;
        public const uint cmdModifyAccountPassword = 12007;    // sent by ModifyPswDlg
        public const uint cmdRetrieveAccountPassword = 12008;    // sent by RetrievePswDlg
        public const uint cmdSetAccountPassword = 12009;
        public const uint cmdGetAccountInfo = 12010;    // sent by UserInfoModifyForm
        public const uint UpdateAccount = 12023;    // sent by UserInfoModifyForm
        public const uint RoamingInfoUploadRequest = 12024;    // sent by ClientConfigrationMgr, RssRoaming
        public const uint RoamingInfoDownloadRequest = 12025;    // sent by ClientConfigrationMgr, RssRoaming
        public const uint kDataCopyReport = AppCommandID.RoamingInfoUploadRequest;
        public const uint kDataCopySyncRetValue = AppCommandID.RoamingInfoDownloadRequest;
        public const uint kFavorGetList = 10001;    // sent by FavoriteImpExpCtrlr
        public const uint kFavGetData = 10002;    // sent by FavoriteCommonCtrlr
        public const uint kFavFileOpen = 10003;
        public const uint kFavImport = 10004;    // sent by FavoriteImpExpCtrlr
        public const uint kFavExport = 10005;    // sent by FavoriteImpExpCtrlr
        public const uint kFavAdd = 10006;    // sent by FavoriteCommonCtrlr
        public const uint kFavEdit = 10007;    // sent by FavoriteCommonCtrlr
        public const uint kFavDelete = 10008;
        public const uint kFavMove = 10009;
        public const uint kGetLogonUser = Management.GetName;
        public const uint CheckLocalResource = 4020;    // sent by InformationReceiveMgr
        public const uint TabSwitchTab = 3101;
        public const uint TabGetTabList = 3102;
        public const uint TabToggleSideBarTab = 3105;
        public const uint TabOpenUrl = ClientCommandIDs.CmdNewPage;
        public const uint Erp_ShowWindow = 3106;
        public const uint Erp_GetBaseSideList = AppCmdID.CMD_GET_TABLIST;
        public const uint Mainwindow_NewTab = ClientCommandIDs.CmdNewPage;
        public const uint Mainwindow_ActiveToHide = 3107;
        public const uint Network_Search_RedirectUrlForNativeSearch = 1009;    // VisitStat: "url" in and out
    }

    /// <summary>
    /// Commands and events of the pay stack, the resources, the adverts and the logon button.
    /// </summary>
    public static class CommandID
    {
        public const uint GetInformations = 12012;    // InfoPushingStack
        public const uint GetPaymentURL = 12014;
        public const uint QueryPaymentHistory = 12015;
        public const uint GetSubscriptionUrl = 12016;    // sent by PayTypeDlg
        public const uint QuerySubscriptionHistory = 12017;
        public const uint QueryProductInfo = 12018;
        public const uint GetResource = 12020;    // sent by ResourceDataMgr
        public const uint IvrPay = 12027;
        public const uint GetSideWindowInformation = 3011;
        public const uint GetStatusBarInformation = 3012;
        public const uint GetIconTrayInformation = 3013;
        public const uint GetDefaultSideWindowAdList = 3014;
        public const uint IsUserLogon = Management.IsLogin;
        public const uint CurrentLogonUserName = Management.GetName;
        public const uint LogonCommand = UserMessageBox.LogonManagement;
        public const uint UserLogoffCommand = Management.LogoutAsync;
        public const uint ModifyCurrentUserInfoCommand = UserMessageBox.InfoModifyManagement;
        public const uint UserLogon = TopBar.LogoutUpdate;    // event
        public const uint ActivationStateChangedCommand = AppEvents.ActivationNewChanged;    // event
        public const uint PopupBlockStateChangedCommand = 9;    // event, raised as 9 by ExtensionSettingMgr
    }

    /// <summary>
    /// Commands of the system configuration and the pay dialogs.
    /// </summary>
    public static class ClientCommandID
    {
        public const uint GET_CLIENTCONFIGDATE = 12022;    // sent by VisitStat, InformationReceiveMgr
        public const uint GETCLIENTSERVICEURL = 12028;    // sent by VisitStat, UrlDictionary
        public const uint GET_ONLINE_ALIVE_INERTVAL = 12029;
        public const uint SYNC_SYSTEM_CONFIG = 12030;    // sent by InformationReceiveMgr
        public const uint GET_PAYTYPES = 12031;
        public const uint GetAllPayType = ClientCommandID.GET_PAYTYPES;
        public const uint GetPaymentURL = CommandID.GetPaymentURL;
        public const uint GetPaymentHistory = CommandID.QueryPaymentHistory;
        public const uint GetSubscriptionUrl = CommandID.GetSubscriptionUrl;
        public const uint GetPlftDescInfo = CommandID.QueryProductInfo;
        public const uint GetIvrPayUrl = 12032;
        public const uint GetIvrCardPayUrl = 12033;
    }

    /// <summary>
    /// Commands of the BJ stack.
    /// </summary>
    public static class HandlerCommandIDs
    {
        public const uint BJSendKeepAlive = 12040;
        public const uint BJSendLogoff = 12041;
        public const uint BJVisitCount = 12042;
        public const uint BJSetKeepAliveInterval = Management.SetKeepAliveInfo;
    }

    /// <summary>
    /// Network facts the BJ stack asks for.
    /// </summary>
    public static class GatherCommandIDs
    {
        public const uint GetIPAddr = 6021;
        public const uint GetPhysicalNetCard = 6022;
    }

    /// <summary>
    /// Events of the system configuration.
    /// </summary>
    public static class AppStaticDefine
    {
        public const uint EVENT_REFRESH_CLIENTSERVICEURL = 9001;    // event; VisitStat, UrlDictionary
    }
}
