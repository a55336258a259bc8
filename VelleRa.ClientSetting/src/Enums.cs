namespace VelleRa{

    #region BrowserShortCutKeyEnum

    /// <summary>
    /// 浏览器快捷键枚举.
    /// </summary>
    public enum BrowserShortCutKeyEnum 
    {
        /// <summary>
        /// Ctrl + 1 历史记录
        /// </summary>
        Ctrl1,
        /// <summary>
        /// Ctrl + 2 收藏夹
        /// </summary>
        Ctrl2,
        /// <summary>
        /// Ctrl + 3 下载器
        /// </summary>
        Ctrl3,
        /// <summary>
        /// Ctrl + 4 RSS(Live Bookmarks)
        /// </summary>
        Ctrl4,
        /// <summary>
        /// Ctrl + 5 启动外部工具
        /// </summary>
        Ctrl5,
        /// <summary>
        /// Ctrl + 6 实时升级
        /// </summary>
        Ctrl6,
        /// <summary>
        /// Ctrl + 7 打开帮助教程.
        /// </summary>
        Ctrl7,
        /// <summary>
        /// Ctrl + 8 赋值窗口到新标签.
        /// </summary>
        Ctrl8,
        /// <summary>
        /// Ctrl + 9 锁定该标签
        /// </summary>
        Ctrl9	
    }

    #endregion

    #region OpenNewLink

    /// <summary>
    /// 打开新链接枚举.
    /// </summary>
    public enum OpenNewLink
    {
        /// <summary>
        /// 新窗口.
        /// </summary>
        NewWindow,
        /// <summary>
        /// 当前窗口新建标签.
        /// </summary>
        CurrentWindowNewTab,
        /// <summary>
        /// 当前标签.
        /// </summary>
        CurrentTab,
        // the names the settings dialog's general page (VelleRa) reads
        OpenLinkAtNewWindow = NewWindow,
        OpenLinkAtNewTab = CurrentWindowNewTab,
        OpenLinkAtCurrentTab = CurrentTab,
        // the names the browser's popup code (SyneVex) reads
        Tab = CurrentWindowNewTab,
        Window = NewWindow
    }
    #endregion

    #region PopupBlockLevel

    /// <summary>
    /// 弹出窗口阻止等级.
    /// </summary>
    public enum PopupBlockLevel{
        /// <summary>
        /// 低 
        /// </summary>
        LowLevel,
        /// <summary>
        /// 中 
        /// </summary>
        MidLevel,
        Middle = MidLevel,    // the name the status bar's popup button (SyneVex) reads
        /// <summary>
        /// 高 
        /// </summary>
        HighLevel,
        // the names the browser's popup code (SyneVex) reads
        Low = LowLevel,
        Normal = MidLevel,
        High = HighLevel
    }

    #endregion

    #region StartupTabsTypes

    /// <summary>
    /// 启动标签类型枚举.
    /// </summary>
    public enum StartupTabsTypes
    {
        /// <summary>
        /// 空白内页.
        /// </summary>
        BlankTab,
        /// <summary>
        /// 上次打开.
        /// </summary>
        LastOpenTab,
        /// <summary>
        /// 网页内页.
        /// </summary>
        InternetOptionTab,
        // the names the settings dialog's start-up page (VelleRa) reads
        NoTabsOnStartup = BlankTab,
        LastTabsOnStartup = LastOpenTab,
        HomeTabOnStartup = InternetOptionTab,
        // the names the browser's start (SyneVex SyneVexCtrlr.OpenPages) reads
        NotStartPage = BlankTab,
        PrePage = LastOpenTab,
        HomePage = InternetOptionTab
    }

    #endregion

    #region Language

    /// <summary>
    /// 语言.
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// 简体中文.
        /// </summary>
        Chinese
    }
    #endregion

    #region PictureForm

    /// <summary>
    /// 图片形式.
    /// </summary>
    public enum PictureForm
    {
        /// <summary>
        /// BMP
        /// </summary>
        BMP,
        /// <summary>
        /// JPG
        /// </summary>
        JPG,
        /// <summary>
        /// JIF
        /// </summary>
        JIF
    }
    #endregion

    #region AdslType

    /// <summary>
    /// 宽带类型.
    /// </summary>
    public enum AdslType
    {
        /// <summary>
        /// PPPoE
        /// </summary>
        PPPoE,
        /// <summary>
        /// DHCP
        /// </summary>
        DHCP,
        // The dialer's (VelleRa) and the settings dialog's ADSL account dialog's (VelleRa) names of the same two types.
        Pppoe = PPPoE,
        ADSL = PPPoE,
        DhcpPlus = DHCP,
        IPoE = DHCP
    }
    #endregion

    /// <summary>
    /// 工具栏类型：客户端工具栏，推广工具栏，外部工具栏.
    /// </summary>
    public enum ToolType
    {
        /// <summary>
        /// ClientTools has the value 0, so it is the default for any ToolType field or variable
        /// that is never assigned. An unset toolbar kind therefore reads as the client toolbar
        /// rather than failing.
        /// </summary>
        ClientTools,
        /// <summary>
        /// PushingTools has the value 1. Members take their values from declaration order, so
        /// inserting or reordering members above it shifts this number. Any toolbar kind kept as an
        /// integer would then map back to a different member.
        /// </summary>
        PushingTools,
        /// <summary>
        /// OutSideTools has the value 2, the highest defined. Casting any other integer to ToolType
        /// still compiles and gives an undefined member, which only Enum.IsDefined tells apart.
        /// Renaming a member changes the text that ToString and Enum.Parse use for it.
        /// </summary>
        OutSideTools
    }

    #region 快捷键功能

    /// <summary>
    /// 快捷键功能.
    /// </summary>
    public enum ShortCutKeyFunction
    {
        /// <summary>
        /// Ctrl + F2 运行帮助文档.
        /// </summary>
        RunHelpFile,
        /// <summary>
        /// Ctrl + F3 小图列表.
        /// </summary>
        ShowAddressList,
        /// <summary>
        /// Ctrl + L地址栏获取焦点.
        /// </summary>
        AddressBarGetFocus,
        /// <summary>
        /// F2 显示图片列表
        /// </summary>
        MicroImage,
        ShowMicroImage = MicroImage,    // the name the menus (SyneVex) read
        /// <summary>
        /// F3 分割屏幕.
        /// </summary>
        SplitScreen,
        ViewSplitScreen = SplitScreen,    // the name the menus (SyneVex) read
        /// <summary>
        /// F11 全屏
        /// </summary>
        SwitchFullScreen,
        ViewFullScreen = SwitchFullScreen,    // the name the menus (SyneVex) read
        /// <summary>
        /// Ctrl + F11 关于我们
        /// </summary>
        ShowAboutDialog,
        /// <summary>
        /// F5 当前页面本窗口刷新
        /// </summary>
        AllPageRefreash,
        /// <summary>
        /// ESC 当前页面停止
        /// </summary>
        StopNavigating,
        /// <summary>
        /// Ctrl + F5 所有页面停止刷新
        /// </summary>
        AllPageStopNavigating,
        /// <summary>
        /// Ctrl + S 另存为...
        /// </summary>
        SaveAs,
        Save = SaveAs,    // the name the menus (SyneVex) read
        /// <summary>
        /// Alt + Right 向前跳转.
        /// </summary>
        GoForward,
        /// <summary>
        /// Alt + Left 向后跳转.
        /// </summary>
        GoBack,
        /// <summary>
        /// Ctrl + F4 锁定当前页面.
        /// </summary>
        LockPage,
        /// <summary>
        /// Ctrl + U 查看网页源代码.
        /// </summary>
        ViewSource,
        /// <summary>
        /// Alt + F4 关闭所有页面.
        /// </summary>
        CloseAllPage,
        /// <summary>
        /// Ctrl + Alt + F4 关闭其他页面.
        /// </summary>
        CloseOtherPage,
        /// <summary>
        /// Ctrl + Z 撤销关闭Tab.
        /// </summary>
        UndoClose,
        /// <summary>
        /// Ctrl + N 新建窗口.
        /// </summary>
        CreateNewExplorer,
        NewWindow = CreateNewExplorer,    // the name the menus (SyneVex) read
        /// <summary>
        /// Ctrl + F6 保存表格数据.
        /// </summary>
        SaveCurrentTable,
        /// <summary>
        /// Ctrl + F7 填表自动伸缩.
        /// </summary>
        AutoFullUpTable,
        /// <summary>
        /// Ctrl + Delete 跳转首页.
        /// </summary>
        GoHomePage,
        HomePage = GoHomePage,    // the name the menus (SyneVex) read
        /// <summary>
        /// Alt + A 选择地址栏所有文本.
        /// </summary>
        SelectAllWordInAddressBar,
        /// <summary>
        /// Alt + Q 打开边栏收藏夹选项.
        /// </summary>
        ShowFavouriteAtSideBar,
        /// <summary>
        /// Alt + W 打开边栏历史选项.
        /// </summary>
        ShowHistroyAtSideBar,
        /// <summary>
        /// Alt + E 打开边栏RSS选项.
        /// </summary>
        ShowRssAtSideBar,
        /// <summary>
        /// Alt + R 打开边栏下载器选项.
        /// </summary>
        ShowDownloaderAtSideBar,
        /// <summary>
        /// Ctrl + Q 显示边栏收藏夹选项.
        /// </summary>
        OpenFavouriteAtSideBar,
        /// <summary>
        /// Ctrl + W 显示历边栏史选项.
        /// </summary>
        OpenHistroyAtSideBar,
        /// <summary>
        /// Ctrl + E 显示边栏RSS选项.
        /// </summary>
        OpenRssAtSideBar,
        /// <summary>
        /// Ctrl + R 显示边栏下载器选项
        /// </summary>
        OpenDownloaderAtSideBar,
        /// <summary>
        /// Ctrl + D 添加到收藏夹.
        /// </summary>
        AddToFavourite,
        AddToFavorite = AddToFavourite,    // the name the menus (SyneVex) read
        /// <summary>
        /// Ctrl + K 搜索栏获取焦点.
        /// </summary>
        SearchBarGetFocus,
        /// <summary>
        /// Ctrl + T 新建空白标签页.
        /// </summary>
        CreateBlankTab,
        NewBlank = CreateBlankTab,    // the name the menus (SyneVex) read
        /// <summary>
        /// Ctrl + Shift + T 新建剪贴板导航页.
        /// </summary>
        CreateNewClipboardTab,
        NewPasteBoard = CreateNewClipboardTab,    // the name the menus (SyneVex) read
        /// <summary>
        /// Ctrl + O 打开控制台.
        /// </summary>
        Open,
        /// <summary>
        /// Ctrl + F4 关闭当前标签页.
        /// </summary>
        CloseTabPage,
        /// <summary>
        /// Alt + Tab 缩放设为100%.
        /// </summary>
        TakeOriginalZoom,
        /// <summary>
        /// ALT + Shift + "+" 缩放增加10％.
        /// </summary>
        ZoomAddTenPercent,
        ZoomUp = ZoomAddTenPercent,    // the name the menus (SyneVex) read
        /// <summary>
        /// ALT + Shift + "-" 缩放减少10％.
        /// </summary>
        ZoomReduceTenPercent,
        ZoomDown = ZoomReduceTenPercent,    // the name the menus (SyneVex) read
        /// <summary>
        /// Shift + F4 切换到前一个标签.
        /// </summary>
        SwitchToPriorTab,
        /// <summary>
        /// Ctrl + F4 切换到下一个标签.
        /// </summary>
        SwitchToNextTab,
        /// <summary>
        /// Ctrl + Shift + F4切换到第一个标签.
        /// </summary>
        SwitchToFirstTab,
        /// <summary>
        /// Ctrl + Shift + F3切换到最后一个标签.
        /// </summary>
        SwitchToLastTab,
        /// <summary>
        /// F4 显示或隐藏菜单栏地址栏状态栏.
        /// </summary>
        ShowMenuAddressAndStatusBar,
        /// <summary>
        /// Alt + F5 显示上网账户登录窗口.
        /// </summary>
        ShowLogonDialog,
        /// <summary>
        /// Alt + F6 显示拨号窗口.
        /// </summary>
        ShowDialDialog,
        /// <summary>
        /// Alt + S 显示设置窗口.
        /// </summary>
        ShowSettingDialog,
        /// <summary>
        /// Alt + Shift + F5 
        /// Alt + Shift + F4注销主菜单上登陆帐号的身份.
        /// </summary>
        LogoutCurrentUser,
        /// <summary>
        /// Ctrl + F8 实时升级.
        /// </summary>
        LiveUpdate,
        // The names the browser window's shortcut handler (SyneVex MainWindowCtrlr.ExcuteCommand)
        // reads: the same functions under that code's names, then the ones the list above lacks.
        BrowserFileNew = CreateNewExplorer,
        OnClickAddTab = CreateBlankTab,
        CloseAllPages = CloseAllPage,
        CloseCurrentTabPage = CloseTabPage,
        BrowserStop = StopNavigating,
        OnGoforward = GoForward,
        OnGoback = GoBack,
        ShowOpenDlg = Open,
        CurrentMainWindowFullScreen = SwitchFullScreen,
        OpenDownload = OpenDownloaderAtSideBar,
        OpenFavorite = OpenFavouriteAtSideBar,
        OpenHistory = OpenHistroyAtSideBar,
        OpenRss = OpenRssAtSideBar,
        OpenHelpMenu = RunHelpFile,
        CurrentPageViewsource = ViewSource,
        OnAbout = ShowAboutDialog,
        SwitchDownload = ShowDownloaderAtSideBar,
        SwitchFavorite = ShowFavouriteAtSideBar,
        SwitchHistory = ShowHistroyAtSideBar,
        SwitchRss = ShowRssAtSideBar,
        OpenGlobalSetting = ShowSettingDialog,
        ShowMenuBar = ShowMenuAddressAndStatusBar,
        ReOpenClosedPage = UndoClose,
        OnClickReload = LiveUpdate + 1,
        OnClickToPrint,
        OnClickToSetting,
        FindInPage,
        BrowserSelectAll,
        BrowserCopy,
        ADSL,
        OpenSkipPage,
        OnCtrlBrowser,
        BrowserBack,
        BrowserForward,
        OnCtrlR,
        PreventBlankPage,
        None,
        // File > New > Home page (SyneVex FileMenu); no key is set for it by default
        NewHome
    }

    #endregion
}
