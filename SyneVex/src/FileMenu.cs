/*
 * Builds the File menu and its New, Send and Import/Export submenus from items made by an injected
 * UI factory, and turns each click into an AppCommand sent to the explorer controller. The
 * constructor fills the menu in a fixed order: it creates the items and labels them, attaches them
 * to the caller's File item, sets shortcut keys, then binds handlers. Menu state is refreshed
 * lazily: opening the File menu asks the controller for the offline flag and caches it in _status,
 * and opening New enables the clipboard item only when the clipboard holds non-blank text. Most
 * handlers log exceptions through BrinovikTrace instead of letting them escape the event.
 */
namespace SyneVex
{
    using System;
    using System.Windows.Forms;

    using VelleRa;
    using VelleRa.Common;
    using VelleRa.Base;
    using SolsaVio;

    /// <summary>
    /// Wraps the File menu item supplied by the caller rather than creating its own, so the caller
    /// owns where the menu is placed and gets the same object back through MenuItemFile.
    /// </summary>
    internal class FileMenu
    {
        /// <summary>
        /// Held from the constructor; every command in this class is sent through
        /// _explorerController instead.
        /// </summary>
        private IPrimaryController _clientController;
        /// <summary>
        /// Receives every command this menu builds, including the offline query whose answer is
        /// read back from the command object.
        /// </summary>
        private PrimaryController _explorerController;
        /// <summary>
        /// Factory for every submenu item and separator; Initialize relies on it returning wrappers
        /// that expose a WinForms Item for use in DropDownItems.
        /// </summary>
        private IUIFactory _iUIFactory;

        /// <summary>
        /// Supplied by the constructor and filled in place by CreateFileMenu; the drop-down opening
        /// handler that refreshes the offline check mark hangs off this item.
        /// </summary>
        private IToolStripMenuItem _menuItemFile;     // 文件菜单项
        private IToolStripMenuItem _menuItemNew;      // 新建
        private IToolStripSeparator _separator;
        private IToolStripMenuItem _menuItemNewWindow;     // 新窗口
        private IToolStripMenuItem _menuItemBlankPage;     // 空白标签页
        private IToolStripMenuItem _menuItemHomePage;      // 主页

        private IToolStripSeparator _separator1;
        /// <summary>
        /// Enabled or disabled each time the New submenu opens, depending on whether the clipboard
        /// holds non-blank text.
        /// </summary>
        private IToolStripMenuItem _menuItemPasteBoardPage;  // 剪贴板中的Web地址

        private IToolStripMenuItem _menuItemOpen;     // 打开
        private IToolStripMenuItem _menuItemSaveAs;   // 另存为

        private IToolStripSeparator _separator2; 
        private IToolStripMenuItem _menuItemPageSetup;  // 页面设置
        private IToolStripMenuItem _menuItemPrint;      // 打印
        private IToolStripMenuItem _menuItemPrintPreview; // 打印预览

        private IToolStripSeparator _separator3; 
        private IToolStripMenuItem _menuItemSend;         // 发送
        private IToolStripMenuItem _menuItemMailSendUrl;  // 发送网页位置
        private IToolStripMenuItem _menuItemDesktopShortcuts;  // 桌面快捷方式

        private IToolStripMenuItem _menuItemImportExport;     // 导入导出
        private IToolStripMenuItem _menuItemImportFav;        // 导入收藏夹
        private IToolStripMenuItem _menuItemExportFav;        // 导出收藏夹
        private IToolStripMenuItem _menuItemImportRss;        // 导入订阅源
        private IToolStripMenuItem _menuItemExportRss;        // 导出订阅源

        private IToolStripMenuItem _menuItemProperties;       // 内容源属性
        /// <summary>
        /// Its check mark mirrors _status, which is reloaded from the controller each time the File
        /// menu opens.
        /// </summary>
        private IToolStripMenuItem _menuItemWorkOffline;      // 脱机工作

        private IToolStripSeparator _separator4; 
        private IToolStripMenuItem _menuItemCloseAllTabs;     // 关闭所有标签
        private IToolStripMenuItem _menuItemExitExplorer;     // 退出浏览器

        /// <summary>
        /// 文件菜单
        /// </summary>
        public IToolStripMenuItem MenuItemFile
        {
            // Returns the same object the constructor received, because CreateFileMenu fills that
            // item rather than creating a new one.
            get { return _menuItemFile; }
        }

        /// <summary>
        /// 当前页面是否是脱机状态
        /// </summary>
        private bool _status = false;

        /// <summary>
        /// The order of the four calls matters: Initialize creates every field, CreateFileMenu
        /// needs those fields and _menuItemFile, and SetShortCutKey and BindEventhandler would hit
        /// null items if run before Initialize.
        /// </summary>
        public FileMenu(IPrimaryController clientController,
            PrimaryController explorerController,
            IUIFactory iUIFactory,
            IToolStripMenuItem item)
        {
            _clientController = clientController;
            _explorerController = explorerController;
            _iUIFactory = iUIFactory;
            // Must be assigned before CreateFileMenu runs, since that method adds the child items
            // to this field.
            _menuItemFile = item;
            
            this.Initialize();
            // CreateFileMenu returns _menuItemFile itself, so this assignment keeps the same
            // reference.
            _menuItemFile = CreateFileMenu();
            this.SetShortCutKey();
            this.BindEventhandler();
        }

        /// <summary>
        /// Runs before the File drop-down is shown, so the offline check mark reflects the
        /// controller's state each time the menu opens.
        /// </summary>
        private void OnFileDropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // Any failure, such as the status value not being a bool, is logged and leaves the
                // previous check mark in place.
                UpdateMenuStatus();
            }
            catch ( Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            } 
        }

        /// <summary>
        /// Decides, before the New submenu appears, whether the clipboard item can be used.
        /// </summary>
        private void OnNewDropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // Asks only for plain text, so clipboard content in other formats does not count
                // as text here.
                string strData = Clipboard.GetText(TextDataFormat.Text);
                // A null result disables the item before Trim is reached, so Trim is never called
                // on null.
                if (strData == null)
                {
                    _menuItemPasteBoardPage.Enabled = false;
                }
                else
                {
                    // Whitespace-only text such as "  \t" trims to length 0 and disables the item;
                    // " a " trims to "a" and enables it.
                    if (strData.Trim().Length > 0)
                    {
                        _menuItemPasteBoardPage.Enabled = true;
                    }
                    else
                    {
                        _menuItemPasteBoardPage.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // If reading the clipboard throws, the exception is logged and Enabled keeps
                // whatever value it had from the previous opening.
                BrinovikTrace.Error(ex.ToString());
            } 
        }

        /// <summary>
        /// 新窗口
        /// </summary>
        private void OnNewWindowClick(object sender, EventArgs e)
        {
            // Unlike the other click handlers, this one has no try/catch, so an exception from
            // Send is not logged here and leaves the handler.
            AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_NEW_WINDOW, AppCommandArgs.Empty);
            _explorerController.Send(cmd);
        }

        /// <summary>
        /// 空白标签页
        /// </summary>
        private void OnBlankPageClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                // The "forcecreate" flag travels with the command, so the receiver can tell a
                // blank tab that was asked for from this menu apart from one requested with an
                // empty argument set.
                args.AddData("forcecreate", true);
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_NEW_BLANKPAGE, args);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 新建主页标签页
        /// </summary>
        private void OnHomePageClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_NEW_HOMEPAGE, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 从剪贴板新建标签页
        /// </summary>
        private void OnPasteBoardPageClick(object sender, EventArgs e)
        {
            try
            {
                // Sends no URL; the command carries AppCommandArgs.Empty, so the receiver has to
                // read the clipboard itself.
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_NEW_PASTEBOARDPAGE, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 打开
        /// </summary>
        private void OnOpenClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_OPEN_PAGE, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 另存为
        /// </summary>
        private void OnSaveAsClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_SAVE_PAGE, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 页面设置
        /// </summary>
        private void OnPageSetupClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_PAGE_SETUP, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        private void OnPrintClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_PAGE_PRINT, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        private void OnPrintPreviewClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_PAGE_PRINT_PREVIEW, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 发送网页邮件
        /// </summary>
        private void OnMailUrlClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_SEND_MAIL_URL, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 发送到桌面快捷图标
        /// </summary>
        private void OnDesktopClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_SEND_URL_TO_DESKTOP, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 页面属性
        /// </summary>
        private void OnPropertiesClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_SHOW_WEB_PROPERTIES, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 脱机工作
        /// </summary>
        private void OnWorkOfflineClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs cmdArgs = new AppCommandArgs();
                // Asks for the opposite of the cached state: if the File menu last read _status as
                // false, this sends true and requests offline mode.
                cmdArgs.AddData("status", !_status);
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_SET_WORKOFFLINE, cmdArgs);
                _explorerController.Send(cmd);
                // The check mark is set to the requested value right away, but _status itself is
                // not changed here; it is reloaded from the controller the next time the File menu
                // opens.
                _menuItemWorkOffline.Checked = !_status;
                // A second command is sent only after the offline request, so the update it asks
                // for comes after the new mode has been sent.
                AppCommand cmd2 = new AppCommand(this, EVENT_DEF.CLIENT_UI_UPDATE_WEB_WINDOWCONTROLLER, AppCommandArgs.Empty);
                _explorerController.Send(cmd2);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 关闭所有标签
        /// </summary>
        private void OnCloseAllClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_CLOSE_ALL_TABPAGE, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 退出浏览器
        /// </summary>
        private void OnExitExplorerClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_EXIT_EXPLORER, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 导出订阅源
        /// </summary>
        private void OnExportRssClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_EXPORT_RSS, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 导入订阅源
        /// </summary>
        private void OnImportRssClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, EVENT_DEF.CLIENT_IMPORT_RSS, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 导出收藏夹
        /// </summary>
        private void OnExportFavClick(object sender, EventArgs e)
        {
            try
            {
                // Unlike most handlers, which pass this as sender, the favorites commands name
                // ClientStaticDefine.UiControl as their source, so a receiver that checks the
                // sender sees a different origin.
                AppCommand cmd = new AppCommand(ClientStaticDefine.UiControl, EVENT_DEF.UI_EXPORT_FAV, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 导入收藏夹
        /// </summary>
        private void OnImportFavClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(ClientStaticDefine.UiControl, EVENT_DEF.UI_IMPORT_FAV, AppCommandArgs.Empty);
                _explorerController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Creates every item and separator through the factory, builds the New, Send and
        /// Import/Export submenus, and loads each label from the menu resource table; it must run
        /// before CreateFileMenu, SetShortCutKey and BindEventhandler.
        /// </summary>
        private void Initialize()
        {
            // The string passed to the factory is an item key; the New Window item and all
            // separators are created with an empty key.
            _menuItemNew = _iUIFactory.CreateToolStripMenuItem("file-new");
            _separator = _iUIFactory.CreateToolStripSeparator("");
            _menuItemNewWindow = _iUIFactory.CreateToolStripMenuItem("");                           //  新窗口
            _menuItemBlankPage = _iUIFactory.CreateToolStripMenuItem("file-blank-page");                       //  空白标签页
            _menuItemHomePage = _iUIFactory.CreateToolStripMenuItem("file-new-home");                          //  主页

            _separator1 =  _iUIFactory.CreateToolStripSeparator("");
            _menuItemPasteBoardPage = _iUIFactory.CreateToolStripMenuItem("file-paste-borad-page");              //  剪贴板中的Web地址

            _menuItemOpen = _iUIFactory.CreateToolStripMenuItem("file-open");                                   //  打开
            _menuItemSaveAs = _iUIFactory.CreateToolStripMenuItem("file-saveas");                               //  另存为

            _separator2 = _iUIFactory.CreateToolStripSeparator("");
            _menuItemPageSetup = _iUIFactory.CreateToolStripMenuItem("file-page-setup");                        //  页面设置
            _menuItemPrint = _iUIFactory.CreateToolStripMenuItem("file-print");                                  //  打印
            _menuItemPrintPreview = _iUIFactory.CreateToolStripMenuItem("file-print-preview");                    //  打印预览

            _separator3 = _iUIFactory.CreateToolStripSeparator("");
            _menuItemSend = _iUIFactory.CreateToolStripMenuItem("file-send");                                     //  发送
            _menuItemMailSendUrl = _iUIFactory.CreateToolStripMenuItem("file-sendurl");                     //  发送网页位置
            _menuItemDesktopShortcuts = _iUIFactory.CreateToolStripMenuItem("file-desktop-shortcuts");          //  桌面快捷方式

            _menuItemImportExport = _iUIFactory.CreateToolStripMenuItem("file-import-export");                  //  导入导出
            _menuItemImportFav = _iUIFactory.CreateToolStripMenuItem("file-import-fav");                          //  导入收藏夹
            _menuItemExportFav = _iUIFactory.CreateToolStripMenuItem("file-export-fav");                         //  导出收藏夹
            _menuItemImportRss = _iUIFactory.CreateToolStripMenuItem("file-import-rss");                        //  导入订阅源
            _menuItemExportRss = _iUIFactory.CreateToolStripMenuItem("file-export-rss");                         //  导出订阅源

            _menuItemProperties = _iUIFactory.CreateToolStripMenuItem("file-properties");                        //  内容属性
            _menuItemWorkOffline = _iUIFactory.CreateToolStripMenuItem("file-offline");                          //  脱机工作

            _separator4 = _iUIFactory.CreateToolStripSeparator("");
            _menuItemCloseAllTabs = _iUIFactory.CreateToolStripMenuItem("file-close-alltabs");                     //  关闭所有标签
            _menuItemExitExplorer = _iUIFactory.CreateToolStripMenuItem("file-exit");                           //  退出浏览器

            // _separator4 is placed inside the New submenu between the home-page item and the
            // clipboard item; the top-level File menu uses _separator through _separator3 instead.
            _menuItemNew.DropDownItems.AddRange(new ToolStripItem[] { 
                _menuItemNewWindow.Item, _menuItemBlankPage.Item, _menuItemHomePage.Item, _separator4.Item, _menuItemPasteBoardPage.Item });

            // 新建菜单项
            _menuItemNew.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_New");
            _menuItemNewWindow.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_NewWindow");
            _menuItemBlankPage.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_NewBlankPage");
            _menuItemHomePage.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_NewHomePage");
            _menuItemPasteBoardPage.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_NewPasteBoard");

            // 打开和另存为
            _menuItemOpen.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_Open");
            _menuItemSaveAs.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_Save");

            // 页面设置
            _menuItemPageSetup.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_PageSetup");
            _menuItemPrint.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_Print");
            _menuItemPrintPreview.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_PrintPreview");

            // 发送item
            _menuItemSend.DropDownItems.AddRange(new ToolStripItem[] {
                _menuItemMailSendUrl.Item, _menuItemDesktopShortcuts.Item});
            _menuItemSend.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_Send");
            _menuItemMailSendUrl.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_SendEmail");
            _menuItemDesktopShortcuts.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_SendShortCut");

            // 导入导出菜单项
            _menuItemImportExport.DropDownItems.AddRange(new ToolStripItem[] {
                _menuItemImportFav.Item, _menuItemExportFav.Item, _menuItemImportRss.Item, _menuItemExportRss.Item});
            _menuItemImportExport.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_ImportExport");
            _menuItemImportFav.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_ImportFav");
            // The four import/export handlers are bound here, while every other click handler is
            // bound in BindEventhandler, so a change to handler wiring has to look in both places.
            _menuItemImportFav.Click += new EventHandler(this.OnImportFavClick);
            _menuItemExportFav.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_ExportFav");
            _menuItemExportFav.Click += new EventHandler(this.OnExportFavClick);
            _menuItemImportRss.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_ImportRss");
            _menuItemImportRss.Click += new EventHandler(this.OnImportRssClick);
            _menuItemExportRss.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_ExportRss");
            _menuItemExportRss.Click += new EventHandler(this.OnExportRssClick);

            // 文件属性和脱机工作
            _menuItemProperties.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_Property");
            _menuItemWorkOffline.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_OfflineWork");

            // 关闭所有标签和退出浏览器
            _menuItemCloseAllTabs.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_CloseAllTab");
            _menuItemExitExplorer.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_Exit");
        }

        /// <summary>
        /// Initialize the shortcut key for items.
        /// </summary>
        private void SetShortCutKey()
        {
            // Shortcut keys are looked up by function from MainMenuCtrlr rather than written
            // inline, so the key for each item is defined in that lookup.
            _menuItemNewWindow.ShortcutKeys = MainMenuCtrlr.GetShortCutKey(ShortCutKeyFunction.NewWindow);
            _menuItemBlankPage.ShortcutKeys = MainMenuCtrlr.GetShortCutKey(ShortCutKeyFunction.NewBlank);
            _menuItemPasteBoardPage.ShortcutKeys = MainMenuCtrlr.GetShortCutKey(ShortCutKeyFunction.NewPasteBoard);
            _menuItemHomePage.ShortcutKeys = MainMenuCtrlr.GetShortCutKey(ShortCutKeyFunction.NewHome);

            _menuItemOpen.ShortcutKeys = MainMenuCtrlr.GetShortCutKey(ShortCutKeyFunction.Open);
            _menuItemSaveAs.ShortcutKeys = MainMenuCtrlr.GetShortCutKey(ShortCutKeyFunction.Save);

            // Only the display text is set for Print; since ShortcutKeys is left unset, the item
            // shows "Ctrl+P" but does not itself respond to that key.
            _menuItemPrint.ShortcutKeyDisplayString = "Ctrl+P";
        }

        /// <summary>
        /// Create the file menu. Some of its items create as sub items first.
        /// </summary>
        private IToolStripMenuItem CreateFileMenu()
        {
            // Fixes the top-level order: New, Open/Save As, the page setup and print group, Send,
            // Import/Export, Properties and Work Offline, then Close All Tabs and Exit, with a
            // separator between the groups.
            _menuItemFile.DropDownItems.AddRange(new ToolStripItem[] { 
                    _menuItemNew.Item, _separator.Item, _menuItemOpen.Item, _menuItemSaveAs.Item, _separator1.Item, 
                    _menuItemPageSetup.Item, _menuItemPrint.Item, _menuItemPrintPreview.Item, _separator2.Item, 
                    _menuItemSend.Item, _menuItemImportExport.Item, _menuItemProperties.Item, _menuItemWorkOffline.Item, 
                    _separator3.Item, _menuItemCloseAllTabs.Item, _menuItemExitExplorer.Item });
            _menuItemFile.Text = ResUtil.GetString(ResEnum.MENU_RESOURCE, "Explorer_MainMenu_File_File");
            // Assigns Alt+F to the File item itself.
            _menuItemFile.ShortcutKeys = Keys.F | Keys.Alt;
            return _menuItemFile;
        }

        private void BindEventhandler()
        {
            // Both opening handlers refresh state just before a menu is shown rather than tracking
            // changes as they happen.
            this._menuItemFile.DropDownOpening += new EventHandler(this.OnFileDropDownOpening);
            this._menuItemNew.DropDownOpening += new EventHandler(this.OnNewDropDownOpening);

            // Each leaf item gets one handler; parent items such as New, Send and Import/Export
            // only open their submenus and have no click handlers.
            _menuItemNewWindow.Click += new EventHandler(this.OnNewWindowClick);
            _menuItemBlankPage.Click += new EventHandler(this.OnBlankPageClick);
            _menuItemHomePage.Click += new EventHandler(this.OnHomePageClick);

            _menuItemPasteBoardPage.Click += new EventHandler(this.OnPasteBoardPageClick);

            _menuItemOpen.Click += new EventHandler(this.OnOpenClick);
            _menuItemSaveAs.Click += new EventHandler(this.OnSaveAsClick);

            _menuItemPageSetup.Click += new EventHandler(this.OnPageSetupClick);
            _menuItemPrint.Click += new EventHandler(this.OnPrintClick);
            _menuItemPrintPreview.Click += new EventHandler(this.OnPrintPreviewClick);

            _menuItemMailSendUrl.Click += new EventHandler(this.OnMailUrlClick);
            _menuItemDesktopShortcuts.Click += new EventHandler(this.OnDesktopClick);

            _menuItemProperties.Click += new EventHandler(this.OnPropertiesClick);
            _menuItemWorkOffline.Click += new EventHandler(this.OnWorkOfflineClick);

            _menuItemCloseAllTabs.Click += new EventHandler(this.OnCloseAllClick);
            _menuItemExitExplorer.Click += new EventHandler(this.OnExitExplorerClick);
        }

        /// <summary>
        /// Reads the offline flag through a query-style command: it sends a command and then reads
        /// the answer from that same command object.
        /// </summary>
        private void UpdateMenuStatus()
        {
            // AppCommandArgs.Empty is passed as input; the answer is read with GetData on the
            // command, not from these args.
            AppCommand cmdGetData = new AppCommand(this, EVENT_DEF.CLIENT_MENU_WORKOFFLINE_GETDATA, AppCommandArgs.Empty);

            this._explorerController.Send(cmdGetData);
            // The value is read right after Send returns, so the receiver has to attach "status"
            // during Send; if it is missing or not a bool, the cast throws and
            // OnFileDropDownOpening logs it.
            _status = (bool)cmdGetData.GetData("status");
            // Updates the cache that OnWorkOfflineClick inverts, so after each opening of the File
            // menu the check mark and the next toggle request both agree with the controller.
            this._menuItemWorkOffline.Checked = _status;
        }
    }
}
