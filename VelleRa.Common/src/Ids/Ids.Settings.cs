// Ids of the settings managers.
// An alias names the member whose handler takes the command or event; a literal number
// is a value the tree pins down (the comment names who sends or takes it).

namespace VelleRa.Common
{
    /// <summary>
    /// Settings and favourites events.
    /// </summary>
    public static class AppEvents
    {
        public const uint ActivationNewChanged = 1;
        public const uint AutoSearchRssChanged = 2;
        public const uint CurrentSearchEngineChanged = 3;
        public const uint MainTooBarChanged = 4;
        public const uint RssAutoSearchIntervalChanged = 5;
        public const uint ShowWindowChnaged = 6;
        public const uint SidebarChanged = 7;
        public const uint StatusbarChanged = 8;
        public const uint ToolsUpdated = AppEventID.EVENT_TOOLFUNCTION_UPDATED;
        public const uint TabsUpdated = AppEventID.EVENT_TABFUNCTION_UPDATED;
        public const uint kLogonUserChanged = TopBar.LogoutUpdate;
        public const uint kFavChanged = 10101;    // favourites data changed: "res"
        public const uint FavoriteDataChanged = AppEvents.kFavChanged;
    }

    /// <summary>
    /// Commands of the custom settings.
    /// </summary>
    public static class AppCommands
    {
        public const uint SideBarTabInfomation = AppCmdID.CMD_GET_TABLIST;
        public const uint ToolBarToolInfomation = AppCmdID.CMD_GET_TOOLLIST;
    }
}
