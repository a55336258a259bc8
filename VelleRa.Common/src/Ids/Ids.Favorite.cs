// Ids of the favourites bar, menu and side tab.
// An alias names the member whose handler takes the command or event; a literal number
// is a value the tree pins down (the comment names who sends or takes it).

namespace VelleRa.Common
{
    /// <summary>
    /// Commands of the favourites bar.
    /// </summary>
    public static class AppCommandEnum
    {
        public const uint NavigateToUrl = ClientCommandIDs.CmdNewPage;
        public const uint EventsReply_CreateNewPage = AppCommandID.kFavFileOpen;
        public const uint GetPageInformation = ClientCommandIDs.CmdGetCurrentPageInfo;
        public const uint OpenAddFav = 2204;    // FavoriteUICtrlr
        public const uint OpenFavProperty = 2208;    // FavoriteUICtrlr
        public const uint GetFavProperty = AppCommandID.kFavorGetList;
        public const uint DeleteFav = AppCommandID.kFavDelete;
    }

    /// <summary>
    /// Events of the favourites bar.
    /// </summary>
    public static class AppEventEnum
    {
        public const uint CfgFavChanged = AppEvents.kFavChanged;
    }

    /// <summary>
    /// Commands of the favourites side tab.
    /// </summary>
    public static class FavCommands
    {
        public const uint GetFavDocument = AppCommandID.kFavorGetList;
        public const uint AddFavFolder = AppCommandID.kFavAdd;
        public const uint EditFavItemName = AppCommandID.kFavEdit;
        public const uint DeleteFavItem = AppCommandID.kFavDelete;
        public const uint MoveFavItem = AppCommandID.kFavMove;
    }

    /// <summary>
    /// Window commands of the favourites side tab.
    /// </summary>
    public static class MainWindowCommands
    {
        public const uint FavToTab = ClientCommandIDs.CmdNewPage;
        public const uint GetCurrentWebPageInfo = ClientCommandIDs.CmdGetCurrentPageInfo;
        public const uint FavShowEditDlg = 2204;    // FavoriteUICtrlr
        public const uint FavShowImportDlg = 2205;    // FavoriteUICtrlr
        public const uint FavShowExportDlg = 2206;    // FavoriteUICtrlr
        public const uint FavShowPropertyDlg = 2208;    // FavoriteUICtrlr
        public const uint MinToTray = AppCommandID.Mainwindow_ActiveToHide;
    }

    /// <summary>
    /// Commands of the favourites side tab to the client.
    /// </summary>
    public static class TabScreenCommands
    {
        public const uint CreateNewTemporaryPage = AppCommandID.kFavFileOpen;
    }

    /// <summary>
    /// Commands and events of the Edit and Favorites menus.
    /// </summary>
    public static class UICommand
    {
        public const uint UIUpdateExplorCutMenu = ClientCommandIDs.CmdCut;
        public const uint UIUpdateExplorCopyMenu = ClientCommandIDs.CmdEdit_Copy;
        public const uint UIUpdateExplorPasteMenu = ClientCommandIDs.CmdEdit_Paste;
        public const uint UIUpdateExplorSelectAllMenu = ClientCommandIDs.CmdEdit_SelectAll;
        public const uint UIUpdateExplorFindMatchesMenu = ClientCommandIDs.CmdFind;
        public const uint UIGetExploCutMenuStatu = ClientCommandIDs.CmdGetCanCut;
        public const uint UIGetExploCopyMenuStatu = ClientCommandIDs.CmdGetCanCopy;
        public const uint UIGetExploPasteMenuStatu = ClientCommandIDs.CmdGetCanPaste;
        public const uint UIGetExploSelectAllMenuStatu = ClientCommandIDs.CmdGetCanSelectAll;
        public const uint UIGetExploFindMatchesMenuStatu = ClientCommandIDs.CmdGetCanFind;
        public const uint ShowNewWindow = ClientCommandIDs.CmdNewPage;
        public const uint ToolBarOpenUrl = AppCommandID.kFavFileOpen;
        public const uint GetFavData = AppCommandID.kFavorGetList;
        public const uint GetCurrentpageInfo = ClientCommandIDs.CmdGetCurrentPageInfo;
        public const uint AddFavorite = 2204;    // FavoriteUICtrlr
        public const uint ImportFavorite = 2205;    // FavoriteUICtrlr
        public const uint ExportFavorite = 2206;    // FavoriteUICtrlr
        public const uint UINotifyRefreshFavTree = AppEvents.kFavChanged;    // event
    }
}
