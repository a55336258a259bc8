/*
 * Builds a View menu and turns its clicks and drop-down openings into AppCommand messages sent to
 * controllers. The constructor creates the items, sets shortcut keys, adds them to the caller's
 * menu item, and only then subscribes handlers, so every later step relies on the fields the first
 * step created. Most handlers send a command to the PrimaryController; query commands carry their
 * answer back on the same AppCommand object, which the caller reads with GetData right after Send.
 * Toolbar toggles and the theme choice are stored through ClientConfigrationMgr. The side-tab,
 * skin and encoding lists are built when they are opened rather than in advance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using VelleRa;
using VelleRa.Common;
using SolsaVio;

namespace SyneVex
{
    /// <summary>
    /// Builds the View menu into the item handed in by the caller and routes every click to the
    /// controllers as an AppCommand. Handlers log exceptions through BrinovikTrace and swallow them,
    /// so a failing command never reaches the WinForms message loop.
    /// </summary>
    class ViewMenu
    {
        /// <summary>
        /// Item count at or below which OnEncodingDropDownOpening treats the encoding list as not
        /// yet built. With the single placeholder added in Initialize, the count equals this value,
        /// so the first opening builds the full list.
        /// </summary>
        private const int DefaultEncodingItemCount = 1;
        /// <summary>
        /// UpdateEncodingItems removes the first encoding entry when its Text equals this string
        /// exactly.
        /// </summary>
        private const string DefaultEncodingItemText = "Unicode";

        /// <summary>
        /// Used only by OnSchemaItemClick to send CMD_CHANGETHEME. Every other command in this
        /// class goes through _mainWindowController.
        /// </summary>
        IPrimaryController _clientController;
        /// <summary>
        /// Receives every view command. Several methods read a reply from the same AppCommand with
        /// GetData immediately after Send, so the reply has to be filled in before Send returns.
        /// </summary>
        PrimaryController _mainWindowController;
        /// <summary>
        /// CustomSettingMgr holds the toolbar visibility flags and GenernalSettingMgr holds the
        /// theme and schema IDs. The handlers here change a value and call Save immediately.
        /// </summary>
        VelleRa.ClientConfigrationMgr _configMgr;
        /// <summary>
        /// Factory for every menu item and separator. It also supplies the theme list for the skin
        /// submenu and applies theme changes.
        /// </summary>
        SolsaVio.IUIFactory _iUIFactory;
        /// <summary>
        /// Set to the caller's item in the constructor and never replaced by a different object,
        /// because CreateViewMenu returns this same reference.
        /// </summary>
        private IToolStripMenuItem _menuItemView;

        /// <summary>
        /// Each field wraps one menu entry. The underlying WinForms ToolStripItem is reached
        /// through .Item whenever an entry is added to a drop-down list.
        /// </summary>
        private IToolStripMenuItem _menuItemToolBar;
        private IToolStripMenuItem _menuItemMenuStatus;
        private IToolStripMenuItem _menuItemMainToolBarStatus;
        private IToolStripMenuItem _menuItemBrowserToolBarStatus;
        private IToolStripMenuItem _menuItemFavoriteBarStatus;
        private IToolStripMenuItem _menuItemStatusBarStatus;
        private IToolStripMenuItem _menuItemSideTab;
        private IToolStripSeparator _separator1;
        private IToolStripMenuItem _menuItemMicroImage;
        private IToolStripMenuItem _menuItemFullScreenView;
        private IToolStripMenuItem _menuItemSplitScreenView;
        private IToolStripSeparator _separator2;
        private IToolStripMenuItem _menuItemSkin;
        private IToolStripSeparator _separator3;
        private IToolStripMenuItem _menuItemZoom;
        private IToolStripMenuItem _menuItemZoomUp;
        private IToolStripMenuItem _menuItemZoomDown;
        private IToolStripMenuItem _menuItemZoomCustom;
        private IToolStripMenuItem _menuItemZoom25;
        private IToolStripMenuItem _menuItemZoom50;
        private IToolStripMenuItem _menuItemZoom75;
        private IToolStripMenuItem _menuItemZoom100;
        private IToolStripMenuItem _menuItemZoom125;
        private IToolStripMenuItem _menuItemZoom150;
        private IToolStripMenuItem _menuItemZoom200;
        private IToolStripMenuItem _menuItemZoom300;
        private IToolStripMenuItem _menuItemZoom400;
        private IToolStripMenuItem _menuItemZoom500;
        private IToolStripSeparator _separator4;
        private IToolStripMenuItem _menuItemFontSize;
        private IToolStripMenuItem _menuItemLargest;
        private IToolStripMenuItem _menuItemLarger;
        private IToolStripMenuItem _menuItemMedium;
        private IToolStripMenuItem _menuItemSmaller;
        private IToolStripMenuItem _menuItemSmallest;
        private IToolStripMenuItem _menuItemEncoding;
        private IToolStripMenuItem _menuItemViewSource;
        private IToolStripSeparator _separator5;
        private IToolStripMenuItem _menuItemGoTo;
        private IToolStripMenuItem _menuItemForward;
        private IToolStripMenuItem _menuItemGoBack;
        private IToolStripMenuItem _menuItemHomePage;
        private IToolStripMenuItem _menuItemRefresh;
        private IToolStripMenuItem _menuItemRefreshAll;
        private IToolStripMenuItem _menuItemStop;
        private IToolStripMenuItem _menuItemStopAll;
        private IToolStripSeparator _separator6;
        private IToolStripMenuItem _menuItemMaxOrRestore;
        /// <summary>
        /// Localized zoom caption, read once when the object is created. UpdateMenuItems and
        /// OnZoomCustomClick append two spaces and a percentage to it, for example the caption
        /// followed by "  125%".
        /// </summary>
        private string _zoomText = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Zoom");

        /// <summary>
        /// 视图菜单项
        /// </summary>
        public IToolStripMenuItem MenuItemView
        {
            // Returns the same object the caller passed in, which by now holds the whole View
            // submenu.
            get { return (this._menuItemView); }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ViewMenu(IPrimaryController clientController, PrimaryController explorerController, VelleRa.ClientConfigrationMgr ccm, SolsaVio.IUIFactory iUIFactory, IToolStripMenuItem item)
        {
            // These fields must be assigned before Initialize runs, because it creates items
            // through _iUIFactory and writes the caption onto _menuItemView.
            this._clientController = clientController;
            this._mainWindowController = explorerController;
            this._configMgr = ccm;
            this._iUIFactory = iUIFactory;
            this._menuItemView = item;
            // The order matters. Initialize creates the items, SetShortCutKey assigns keys to
            // them, CreateViewMenu places them in the View drop-down, and BindEventhandler
            // subscribes the handlers. Running a later step first would dereference null fields.
            this.Initialize();
            this.SetShortCutKey();
            // The assignment leaves the reference unchanged, because CreateViewMenu returns
            // _menuItemView itself.
            this._menuItemView = this.CreateViewMenu();
            this.BindEventhandler();
        }

        /// <summary>
        /// 视图菜单项展开操作
        /// </summary>
        private void OnViewDropDownOpening(object sender, EventArgs e)
        {
            // Runs before the View submenu appears, so the full-screen and split-screen checkmarks
            // and the zoom caption reflect the current state. If a query fails, the error is
            // logged and the menu opens with its previous state.
            try
            {
                this.UpdateMenuItems();
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 工具栏菜单项点击操作
        /// </summary>
        private void OnToolBarDropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // Checkmarks are re-read from the saved settings each time this submenu opens. The
                // toggle handlers change only the settings, so this is where the display catches
                // up.
                this._menuItemMenuStatus.Checked = this._configMgr.CustomSettingMgr.IsShowMenuBar;
                this._menuItemFavoriteBarStatus.Checked = this._configMgr.CustomSettingMgr.IsShowFavoriteBar;
                this._menuItemStatusBarStatus.Checked = this._configMgr.CustomSettingMgr.IsShowStatusBar;
                this._menuItemBrowserToolBarStatus.Checked = this._configMgr.CustomSettingMgr.IsShowBrowserToolBar;
                this._menuItemMainToolBarStatus.Checked = this._configMgr.CustomSettingMgr.IsShowMainToolBar;
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 菜单工具栏菜单项点击操作
        /// </summary>
        private void OnMenuStatusClick(object sender, EventArgs e)
        {
            try
            {
                // Flips the stored flag and saves it straight away; the item's checkmark is not
                // touched here. If Save throws, the flag stays flipped in memory and the exception
                // is logged.
                this._configMgr.CustomSettingMgr.IsShowMenuBar = !this._configMgr.CustomSettingMgr.IsShowMenuBar;
                this._configMgr.CustomSettingMgr.Save();
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 收藏工具栏菜单项点击操作
        /// </summary>
        private void OnFavoriteBarStatusClick(object sender, EventArgs e)
        {
            try
            {
                // Same toggle-and-save pattern as OnMenuStatusClick, applied to the favorites-bar
                // flag.
                this._configMgr.CustomSettingMgr.IsShowFavoriteBar = !this._configMgr.CustomSettingMgr.IsShowFavoriteBar;
                this._configMgr.CustomSettingMgr.Save();
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 主工具栏菜单项点击操作
        /// </summary>
        private void OnMainToolBarClick(object sender, EventArgs e)
        {
            try
            {
                // Same toggle-and-save pattern, applied to the main-toolbar flag.
                this._configMgr.CustomSettingMgr.IsShowMainToolBar = !this._configMgr.CustomSettingMgr.IsShowMainToolBar;
                this._configMgr.CustomSettingMgr.Save();
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 浏览器工具栏菜单项点击操作
        /// </summary>
        private void OnBrowserToolBarClick(object sender, EventArgs e)
        {
            try
            {
                // Same toggle-and-save pattern, applied to the browser-toolbar flag.
                this._configMgr.CustomSettingMgr.IsShowBrowserToolBar = !this._configMgr.CustomSettingMgr.IsShowBrowserToolBar;
                this._configMgr.CustomSettingMgr.Save();
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 状态栏菜单项点击操作
        /// </summary>
        private void OnStatusBarStatusClick(object sender, EventArgs e)
        {
            try
            {
                // Same toggle-and-save pattern, applied to the status-bar flag.
                this._configMgr.CustomSettingMgr.IsShowStatusBar = !this._configMgr.CustomSettingMgr.IsShowStatusBar;
                this._configMgr.CustomSettingMgr.Save();
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 侧边栏菜单项打开操作
        /// </summary>
        private void OnSideTabBarOpening(object sender, EventArgs e)
        {
            try
            {
                // The list is rebuilt from scratch on every opening. Clearing it first removes the
                // entries from the last opening and the "temp" placeholder from Initialize, so
                // entries never pile up.
                this._menuItemSideTab.DropDownItems.Clear();

                // The controller answers in place by storing a List<SideTabInfo> under "tablist".
                // If no list comes back, tabList.Count throws; the exception is logged and the
                // submenu stays empty.
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_GET_SIDETAB_LIST, AppCommandArgs.Empty);
                this._mainWindowController.Send(cmd);
                List<SideTabInfo> tabList = (List<SideTabInfo>)cmd.GetData("tablist");
                // One slot per tab, so AddRange inserts all of them in a single call, in the order
                // the controller returned them.
                ToolStripItem[] itemList = new ToolStripItem[tabList.Count];
                for (int i = 0; i < tabList.Count; ++i)
                {
                    IToolStripMenuItem item = this._iUIFactory.CreateToolStripMenuItem("");
                    item.Text = tabList[i].Text;
                    // Tag carries the tab's Index, which SideItemClick sends back. Checked marks
                    // the tab the controller reports as Selected.
                    item.Tag = tabList[i].Index;
                    item.ToolTipText = tabList[i].ToolTip;
                    item.Checked = tabList[i].Selected;
                    // Each new item gets its own subscription. Items from earlier openings were
                    // removed by the Clear above.
                    item.Click += new EventHandler(SideItemClick);

                    itemList[i] = item.Item;
                }
                this._menuItemSideTab.DropDownItems.AddRange(itemList);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Sends the clicked entry's Tag, which OnSideTabBarOpening set to the tab Index, under
        /// "index" with CMD_SET_SIDETAB.
        /// </summary>
        private void SideItemClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("index", ((IToolStripMenuItem)sender).Tag);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_SIDETAB, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }
        #region 视图菜单项
        /// <summary>
        /// 分屏浏览菜单项单击
        /// </summary>
        private void OnSplitScreenViewClick(object sender, EventArgs e)
        {
            try
            {
                // Sends no arguments and does not change the checkmark. UpdateMenuItems re-reads
                // the split-screen status the next time the View menu opens.
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SPLIT_SCREEN_VIEW, AppCommandArgs.Empty);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 皮肤菜单项打开操作
        /// </summary>
        private void OnSkinDropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // Both this handler and OnMenuItemSkinDropDownOpening are attached to the skin
                // item's DropDownOpening, from BindEventhandler and Initialize respectively. Each
                // one starts by clearing the list; UpdateSkinItems is the one that adds the theme
                // entries.
                this.UpdateSkinItems();
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 字体菜单项打开事件
        /// </summary>
        private void OnFontsDropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // Re-reads the current font size on every opening, so one of the five entries gets
                // the checkmark.
                this.UpdateFontSizeItems();
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 最大字体菜单项单击
        /// </summary>
        private void OnLargestClick(object sender, EventArgs e)
        {
            try
            {
                // Each font-size handler sends a single AxWebBrowserTextSize value under
                // "fontsize". None of them sets a checkmark; UpdateFontSizeItems does that when
                // the submenu next opens.
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("fontsize", AxWebBrowserTextSize.largest);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_FONTSIZE, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 较大字体菜单项单击
        /// </summary>
        private void OnLargeClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                // The Larger entry sends AxWebBrowserTextSize.large.
                args.AddData("fontsize", AxWebBrowserTextSize.large);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_FONTSIZE, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 中等字体菜单项单击
        /// </summary>
        private void OnMediumClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("fontsize", AxWebBrowserTextSize.medium);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_FONTSIZE, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 小字体菜单项单击
        /// </summary>
        private void OnSmallClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                // The Smaller entry sends AxWebBrowserTextSize.small.
                args.AddData("fontsize", AxWebBrowserTextSize.small);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_FONTSIZE, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 最小字体菜单项单击
        /// </summary>
        private void OnSmallestClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("fontsize", AxWebBrowserTextSize.smallest);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_FONTSIZE, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion
        #region 编码菜单
        /// <summary>
        /// 编码菜单项单击
        /// </summary>
        private void OnEncodingMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                // Tag holds the EncodingInfo.Name stored by InitEncodingDropDownItems, and that
                // string is what gets sent under "encoding". Separators never reach this handler,
                // because only menu items are subscribed to it.
                IToolStripMenuItem item = (IToolStripMenuItem)sender;
                string encoding = item.Tag.ToString();
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("encoding", encoding);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_ENCODING, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 编码菜单项打开操作
        /// </summary>
        private void OnEncodingDropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // When the list holds only the placeholder, or nothing, the full list is built. On
                // later openings the count is larger and only UpdateEncodingItems runs.
                if (this._menuItemEncoding.DropDownItems.Count <= ViewMenu.DefaultEncodingItemCount)
                {
                    // 只包含“Unicode”缺省子菜单项，需要初始化编码子菜单项
                    this.InitEncodingDropDownItems();
                }

                // Runs after any rebuild, so UpdateEncodingItems checks the first entry of the
                // list in its final form.
                this.UpdateEncodingItems();
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region GoTo菜单
        /// <summary>
        /// 转到菜单项打开操作
        /// </summary>
        private void OnGoToDropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // Back and forward availability changes as the user navigates, so both are queried
                // each time the Go submenu opens.
                this.UpdateGoToItems();
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 后退菜单项单击
        /// </summary>   
        private void OnGoBackClick(object sender, EventArgs e)
        {
            try
            {
                // The navigation, refresh, stop, view-source and window commands carry no
                // arguments; they differ only in the command code.
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_GOBACK, AppCommandArgs.Empty);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 前进菜单项单击
        /// </summary>   
        private void OnForwardClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_GOFORWARD, AppCommandArgs.Empty);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 主页菜单项单击
        /// </summary>      
        private void OnHomePageClick(object sender, EventArgs e)
        {
            try
            {
                // Uses a MainCommandEnum code, while neighbouring handlers use ViewCommandEnum or
                // CommandEnum. All of them are sent to the same controller.
                AppCommand cmd = new AppCommand(this, MainCommandEnum.CMD_HOMEPAGE, AppCommandArgs.Empty);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 停止菜单项单击
        /// </summary>
        private void OnStopClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_STOP, AppCommandArgs.Empty);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 刷新菜单项单击
        /// </summary> 
        private void OnRefreshClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_REFRESH, AppCommandArgs.Empty);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        ///全部停止菜单项单击
        /// </summary>
        private void OnStopAllClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_STOP_ALL, AppCommandArgs.Empty);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 最大化或还原菜单项单击
        /// </summary>
        private void OnMaxOrRestoreClick(object sender, EventArgs e)
        {
            try
            {
                // Uses a CommandEnum code with no arguments.
                AppCommand cmd = new AppCommand(this, CommandEnum.CMD_MAXIMIZE_OR_RESTORE, AppCommandArgs.Empty);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        ///全部刷新菜单项单击
        /// </summary>
        private void OnRefreshAllClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_REFRESH_ALL, AppCommandArgs.Empty);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// 查看源文件菜单项单击
        /// </summary>
        private void OnViewSourceClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_VIEW_SOURCE, AppCommandArgs.Empty);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 全屏浏览菜单项单击
        /// </summary>
        private void OnFullScreenViewClick(object sender, EventArgs e)
        {
            try
            {
                // The checkmark starts as set by Initialize and is replaced by the
                // CMD_GET_FULLSCREEN_STATUS reply in UpdateMenuItems on the first View opening.
                AppCommand cmd = new AppCommand(this, CommandEnum.CMD_FULLSCREEN, AppCommandArgs.Empty);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }           
        }        
        #region 皮肤菜单
        /// <summary>
        /// 皮肤菜单项打开操作
        /// </summary>
        private void OnMenuItemSkinDropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // Replaces the skin list with a single item whose text is "aaa". UpdateSkinItems,
                // the other handler on this event, also clears the list before adding the theme
                // entries.
                this._menuItemSkin.DropDownItems.Clear();
                this._menuItemSkin.DropDownItems.Add("aaa");
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion
        #region 缩放菜单项
        /// <summary>
        /// 500%菜单项单击事件
        /// </summary>
        private void OnZoom500Click(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                // Zoom presets send a multiplier rather than a percentage, for example 5 for 500%.
                // Whole factors are boxed as int and fractional ones as double, so CMD_SET_ZOOM
                // receives mixed numeric types under "value".
                args.AddData("value", 5);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_ZOOM, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 400%菜单项单击事件
        /// </summary>
        private void OnZoom400Click(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("value", 4);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_ZOOM, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        ///300%菜单项单击事件
        /// </summary>
        private void OnZoom300Click(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("value", 3);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_ZOOM, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        ///200%菜单项单击事件
        /// </summary>
        private void OnZoom200Click(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("value", 2);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_ZOOM, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        ///150%菜单项单击事件
        /// </summary>
        private void OnZoom150Click(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                // 1.5 is a double literal, so this value is boxed as double rather than int.
                args.AddData("value", 1.5);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_ZOOM, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        ///125%菜单项单击事件
        /// </summary>
        private void OnZoom125Click(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("value", 1.25);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_ZOOM, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        ///100%菜单项单击事件
        /// </summary>
        private void OnZoom100Click(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                // 100% is sent as the int 1.
                args.AddData("value", 1);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_ZOOM, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        ///75%菜单项单击事件
        /// </summary>
        private void OnZoom75Click(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("value", 0.75);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_ZOOM, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        ///50%菜单项单击事件
        /// </summary>
        private void OnZoom50Click(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("value", 0.5);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_ZOOM, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        ///25%菜单项单击事件
        /// </summary>
        private void OnZoom25Click(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("value", 0.25);
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_SET_ZOOM, args);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        ///自定义缩放菜单项单击事件
        /// </summary>    
        private void OnZoomCustomClick(object sender, EventArgs e)
        {
            try
            {
                // The reply under "value" must be a boxed float, because the (float) unbox of any
                // other boxed type throws InvalidCastException. That exception is logged, and
                // neither the caption nor the zoom changes.
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_GET_ZOOM, AppCommandArgs.Empty);
                _mainWindowController.Send(cmd);
                float value = (float)cmd.GetData("value");
                // Cycles through three presets: 1 becomes 1.25, 1.25 becomes 1.5, 1.5 becomes 1,
                // and any other value resets to 1 (for example 0.75 gives 1). Exact float equality
                // is used, so a value that differs only slightly from a preset counts as "other".
                if (value == (float)1) //100%->125%
                {
                    value = (float)1.25;
                }
                else if (value == (float)1.25) //125%->150%
                {
                    value = (float)1.5;
                }
                else if (value == (float)1.5) //150%->100%
                {
                    value =(float) 1;
                }
                else //其他->100%
                {
                    value = (float)1;
                }
                // The caption is updated before the command is sent. For example, 1.25 times 100
                // gives 125, so the caption reads caption + "  125%". If the Send below fails, the
                // caption has still changed.
                this._menuItemZoom.Text = this._zoomText + "  " + ((int)(value * 100)).ToString() + "%";
                AppCommandArgs args = new AppCommandArgs();

                // Here "value" is a boxed float, unlike the int or double that the preset handlers
                // send.
                args.AddData("value", value);
                AppCommand cmd2 = new AppCommand(this, ViewCommandEnum.CMD_SET_ZOOM, args);
                _mainWindowController.Send(cmd2);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        ///缩小菜单项单击事件
        /// </summary>
        private void OnZoomDownClick(object sender, EventArgs e)
        {
            try
            {
                // Reads the current factor and sends it 0.1 lower. A float minus a double literal
                // is a double, so "value" is boxed as double; for example 1.0f gives 0.9. No lower
                // bound is applied here.
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_GET_ZOOM, AppCommandArgs.Empty);
                _mainWindowController.Send(cmd);
                float value = (float)cmd.GetData("value");
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("value", value - 0.1);
                AppCommand cmd2 = new AppCommand(this, ViewCommandEnum.CMD_SET_ZOOM, args);
                _mainWindowController.Send(cmd2);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        ///放大菜单项单击事件
        /// </summary>   
        private void OnZoomUpClick(object sender, EventArgs e)
        {
            try
            {
                // Reads the current factor and sends it 0.1 higher, boxed as double; for example
                // 1.25f gives 1.35. No upper bound is applied here.
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_GET_ZOOM, AppCommandArgs.Empty);
                _mainWindowController.Send(cmd);
                float value = (float)cmd.GetData("value");
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("value", value + 0.1);
                AppCommand cmd2 = new AppCommand(this, ViewCommandEnum.CMD_SET_ZOOM, args);
                _mainWindowController.Send(cmd2);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion
        #region 初始化
        /// <summary>
        /// 初始化操作
        /// </summary>
        private void Initialize()
        {
            // The factory receives a name string for each item, and an empty string for separators
            // and the micro-image item. Display text is set afterwards from the MainWindow
            // resources.
            this._menuItemToolBar = _iUIFactory.CreateToolStripMenuItem("view-toolbar");
            this._menuItemMenuStatus = _iUIFactory.CreateToolStripMenuItem("view-menu");
            this._menuItemBrowserToolBarStatus = _iUIFactory.CreateToolStripMenuItem("view-btoolbar");
            this._menuItemMainToolBarStatus = _iUIFactory.CreateToolStripMenuItem("view-main-toolbar");
            this._menuItemStatusBarStatus = _iUIFactory.CreateToolStripMenuItem("view-status-bar");
            this._menuItemFavoriteBarStatus = _iUIFactory.CreateToolStripMenuItem("view-fav-bar");
            this._menuItemSideTab = _iUIFactory.CreateToolStripMenuItem("view-side-tab");
            this._separator1 = _iUIFactory.CreateToolStripSeparator("");
            this._menuItemMicroImage = _iUIFactory.CreateToolStripMenuItem("");
            this._menuItemFullScreenView = _iUIFactory.CreateToolStripMenuItem("view-full-screen");
            this._menuItemSplitScreenView = _iUIFactory.CreateToolStripMenuItem("view-split-screen");       
            this._separator2 = _iUIFactory.CreateToolStripSeparator("");
            this._menuItemSkin = _iUIFactory.CreateToolStripMenuItem("view-skin");
            this._separator3 = _iUIFactory.CreateToolStripSeparator("");
            this._menuItemZoom = _iUIFactory.CreateToolStripMenuItem("view-zoom");
            this._menuItemZoomUp = _iUIFactory.CreateToolStripMenuItem("view-zoom-up");
            this._menuItemZoomDown = _iUIFactory.CreateToolStripMenuItem("view-zoom-down");
            this._menuItemZoomCustom = _iUIFactory.CreateToolStripMenuItem("view-zoom-custom");
            this._menuItemZoom25 = _iUIFactory.CreateToolStripMenuItem("view-zoom25");
            this._menuItemZoom50 = _iUIFactory.CreateToolStripMenuItem("view-zoom50");
            this._menuItemZoom75 = _iUIFactory.CreateToolStripMenuItem("view-zoom75");
            this._menuItemZoom100 = _iUIFactory.CreateToolStripMenuItem("view-zoom100");
            this._menuItemZoom125 = _iUIFactory.CreateToolStripMenuItem("view-zoom125");
            this._menuItemZoom150 = _iUIFactory.CreateToolStripMenuItem("view-zoom150");
            this._menuItemZoom200 = _iUIFactory.CreateToolStripMenuItem("view-zoom200");
            this._menuItemZoom300 = _iUIFactory.CreateToolStripMenuItem("view-zoom300");
            this._menuItemZoom400 = _iUIFactory.CreateToolStripMenuItem("view-zoom400");
            this._menuItemZoom500 = _iUIFactory.CreateToolStripMenuItem("view-zoom500");
            this._separator4 = _iUIFactory.CreateToolStripSeparator("");
            this._menuItemFontSize = _iUIFactory.CreateToolStripMenuItem("view-font-size");
            this._menuItemLargest = _iUIFactory.CreateToolStripMenuItem("view-font-largest");
            this._menuItemLarger = _iUIFactory.CreateToolStripMenuItem("view-font-larger");
            this._menuItemMedium = _iUIFactory.CreateToolStripMenuItem("view-font-medium");
            this._menuItemSmaller = _iUIFactory.CreateToolStripMenuItem("view-font-smaller");
            this._menuItemSmallest = _iUIFactory.CreateToolStripMenuItem("view-font-smallest");
            this._menuItemEncoding = _iUIFactory.CreateToolStripMenuItem("view-encoding");
            this._menuItemViewSource = _iUIFactory.CreateToolStripMenuItem("view-source");
            this._separator5 = _iUIFactory.CreateToolStripSeparator("");
            this._menuItemGoTo = _iUIFactory.CreateToolStripMenuItem("view-goto");
            this._menuItemForward = _iUIFactory.CreateToolStripMenuItem("view-forward");
            this._menuItemGoBack = _iUIFactory.CreateToolStripMenuItem("view-goback");
            this._menuItemHomePage = _iUIFactory.CreateToolStripMenuItem("view-homepage");
            this._menuItemRefresh = _iUIFactory.CreateToolStripMenuItem("view-refresh");
            this._menuItemRefreshAll = _iUIFactory.CreateToolStripMenuItem("view-refreshall");
            this._menuItemStop = _iUIFactory.CreateToolStripMenuItem("view-stop");
            this._menuItemStopAll = _iUIFactory.CreateToolStripMenuItem("view-stopall");
            this._separator6 = _iUIFactory.CreateToolStripSeparator("");
            this._menuItemMaxOrRestore = _iUIFactory.CreateToolStripMenuItem("view-max-restore");

            this._menuItemView.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_View");   // 视图
            // The toolbar submenu lists the menu, favorites and status-bar entries, in that order.
            this._menuItemToolBar.DropDownItems.AddRange(new ToolStripItem[] { this._menuItemMenuStatus.Item, this._menuItemFavoriteBarStatus.Item, this._menuItemStatusBarStatus.Item });
            this._menuItemToolBar.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_ToolBar");
            this._menuItemSideTab.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_SideTabBar");
            // Subscribed here rather than in BindEventhandler, together with the skin handler
            // below.
            this._menuItemSideTab.DropDownOpening += new System.EventHandler(this.OnSideTabBarOpening);
            // This and the other initial toolbar checkmarks are overwritten from settings by
            // OnToolBarDropDownOpening before that submenu is shown.
            this._menuItemMenuStatus.Checked = true;
            this._menuItemMenuStatus.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_ToolBar_Menu");   // 菜单
            // "temp" gives the side-tab item a drop-down, so it has a submenu to open.
            // OnSideTabBarOpening clears it when the submenu opens.
            this._menuItemSideTab.DropDownItems.Add("temp");
            this._menuItemFavoriteBarStatus.Checked = true;
            this._menuItemFavoriteBarStatus.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_ToolBar_Fav");   // 偏爱
            this._menuItemMainToolBarStatus.Checked = true;
            this._menuItemMainToolBarStatus.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_ToolBar");   // 标准
            this._menuItemBrowserToolBarStatus.Checked = true;
            this._menuItemBrowserToolBarStatus.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_ToolBar_Address");   // 地址
            this._menuItemStatusBarStatus.Checked = true;
            this._menuItemStatusBarStatus.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_ToolBar_Status");   // 状态栏
            this._menuItemMicroImage.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_MicroImage");   // 微缩图
            // Starts checked; UpdateMenuItems sets the real status when the View menu opens.
            this._menuItemFullScreenView.Checked = true;
            this._menuItemFullScreenView.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_FullScreen");   // 全屏浏览
            this._menuItemSplitScreenView.Checked = true;
            this._menuItemSplitScreenView.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_SplitScreen");   // 分屏浏览
            this._menuItemSkin.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Skin");   //皮肤
            // A blank item gives the skin entry a drop-down to open. The opening handlers clear
            // it.
            this._menuItemSkin.DropDownItems.Add(this._iUIFactory.CreateToolStripMenuItem("").Item);
            this._menuItemSkin.DropDownOpening += new EventHandler(this.OnMenuItemSkinDropDownOpening);
            // Zoom submenu order: zoom in, zoom out, a separator, then the presets from 25% up to
            // 500%.
            this._menuItemZoom.DropDownItems.AddRange(new ToolStripItem[] { this._menuItemZoomUp.Item, this._menuItemZoomDown.Item,
                this._separator4.Item, this._menuItemZoom25.Item, this._menuItemZoom50.Item, this._menuItemZoom75.Item, 
                this._menuItemZoom100.Item, this._menuItemZoom125.Item, this._menuItemZoom150.Item,this._menuItemZoom200.Item,
                this._menuItemZoom300.Item, this._menuItemZoom400.Item,this._menuItemZoom500.Item });

            this._menuItemZoom.Text = this._zoomText;
            // Clicking the zoom parent item itself runs the 100/125/150 cycle in
            // OnZoomCustomClick.
            this._menuItemZoom.Click += new System.EventHandler(this.OnZoomCustomClick);
            this._menuItemZoomUp.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_ZoomUp");   // 放大
            this._menuItemZoomDown.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_ZoomDown");   // 缩小
            this._menuItemZoomCustom.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_ZoomCustom");  //自定义缩放
            this._menuItemZoom25.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Zoom25");
            this._menuItemZoom50.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Zoom50");
            this._menuItemZoom75.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Zoom75");
            this._menuItemZoom100.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Zoom100");
            this._menuItemZoom125.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Zoom125");
            this._menuItemZoom150.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Zoom150");
            this._menuItemZoom200.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Zoom200");
            this._menuItemZoom300.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Zoom300");
            this._menuItemZoom400.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Zoom400");
            this._menuItemZoom500.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Zoom500");
            // Font sizes are listed from largest to smallest.
            this._menuItemFontSize.DropDownItems.AddRange(new ToolStripItem[] { this._menuItemLargest.Item, this._menuItemLarger.Item, this._menuItemMedium.Item, 
                this._menuItemSmaller.Item, this._menuItemSmallest.Item });
            this._menuItemFontSize.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_FontSize");
            this._menuItemLargest.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_FontLargest");
            this._menuItemLarger.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_FontLarge");
            this._menuItemMedium.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_FontMedium");
            this._menuItemSmaller.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_FontSmall");
            this._menuItemSmallest.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_FontSmallest");
            this._menuItemEncoding.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Encoding");
            // A single placeholder gives Encoding a drop-down. Its count equals
            // DefaultEncodingItemCount, so the first opening replaces it with the full list.
            this._menuItemEncoding.DropDownItems.Add(this._iUIFactory.CreateToolStripMenuItem("DefaultEncodingItemText").Item);
            this._menuItemViewSource.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_ViewSource");
            // The Go submenu lists forward, back and home page.
            this._menuItemGoTo.DropDownItems.AddRange(new ToolStripItem[] { this._menuItemForward.Item, this._menuItemGoBack.Item, this._menuItemHomePage.Item });
            this._menuItemGoTo.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Go");
            this._menuItemForward.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_GoForward");
            this._menuItemGoBack.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_GoBack");
            this._menuItemHomePage.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_GoHome");
            this._menuItemStop.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Stop");
            this._menuItemRefresh.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_Refresh");
            this._menuItemStopAll.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_StopAll");
            this._menuItemRefreshAll.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_RereshAll");
            this._menuItemMaxOrRestore.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.MainWindow, "Explorer_MainMenu_View_MaxOrRetore");
        }   
        #endregion

        /// <summary>
        /// Working shortcuts come from MainMenuCtrlr.GetShortCutKey. Forward, back, stop and
        /// refresh get only a ShortcutKeyDisplayString, which in WinForms shows the text beside the
        /// item without binding any key to it.
        /// </summary>
        private void SetShortCutKey()
        {
            //微缩图
            this._menuItemMicroImage.ShortcutKeys = MainMenuCtrlr.GetShortCutKey(ShortCutKeyFunction.ShowMicroImage);
            //全屏浏览
            this._menuItemFullScreenView.ShortcutKeys = MainMenuCtrlr.GetShortCutKey(ShortCutKeyFunction.ViewFullScreen);
            //分屏浏览
            this._menuItemSplitScreenView.ShortcutKeys = MainMenuCtrlr.GetShortCutKey(ShortCutKeyFunction.ViewSplitScreen);
            //放大
            this._menuItemZoomUp.ShortcutKeys = MainMenuCtrlr.GetShortCutKey(ShortCutKeyFunction.ZoomUp);
            //缩小
            this._menuItemZoomDown.ShortcutKeys = MainMenuCtrlr.GetShortCutKey(ShortCutKeyFunction.ZoomDown);
            //前进
            this._menuItemForward.ShortcutKeyDisplayString = "Ctrl+←";
            //后退
            this._menuItemGoBack.ShortcutKeyDisplayString = "Ctrl+→";
            //主页
            this._menuItemHomePage.ShortcutKeys = MainMenuCtrlr.GetShortCutKey(ShortCutKeyFunction.HomePage);
            //停止
            this._menuItemStop.ShortcutKeyDisplayString = "ESC";
            //刷新
            this._menuItemRefresh.ShortcutKeyDisplayString = "F5";
        }
        /// <summary>
        /// 构建视图菜单
        /// </summary>
        /// <returns>视图菜单</returns>
        private IToolStripMenuItem CreateViewMenu()
        {
            // Sets the top-level order. Separators 1, 2, 3, 5 and 6 split the groups; separator 4
            // sits inside the zoom submenu. Each .Item read here requires Initialize to have
            // created its field.
            this._menuItemView.DropDownItems.AddRange(new ToolStripItem[] {
                this._menuItemToolBar.Item,
                this._menuItemSideTab.Item,
                this._separator1.Item,
                this._menuItemMicroImage.Item,
                this._menuItemFullScreenView.Item,
                this._menuItemSplitScreenView.Item,
                this._separator2.Item,
                this._menuItemSkin.Item,
                this._separator3.Item,
                this._menuItemZoom.Item,
                this._menuItemFontSize.Item,
                this._menuItemEncoding.Item,
                this._menuItemViewSource.Item,
                this._separator5.Item,
                this._menuItemGoTo.Item ,
                this._menuItemRefresh.Item,
                this._menuItemRefreshAll.Item,
                this._menuItemStop.Item ,
                this._menuItemStopAll.Item,
                this._separator6.Item,
                this._menuItemMaxOrRestore.Item,
            });
            // Returns the same object that was passed to the constructor.
            return (this._menuItemView);
        }

        /// <summary>
        /// 给视图菜单绑定事件处理程序
        /// </summary>
        private void BindEventhandler()
        {
            // Called once from the constructor. Calling it again would attach every handler a
            // second time, so each click would send its command twice.
            this._menuItemView.DropDownOpening += new EventHandler(this.OnViewDropDownOpening);
            this._menuItemToolBar.DropDownOpening += new EventHandler(this.OnToolBarDropDownOpening);
            this._menuItemMenuStatus.Click += new EventHandler(this.OnMenuStatusClick);
            this._menuItemFavoriteBarStatus.Click += new EventHandler(this.OnFavoriteBarStatusClick);
            this._menuItemStatusBarStatus.Click += new EventHandler(this.OnStatusBarStatusClick);
            this._menuItemBrowserToolBarStatus.Click += new EventHandler(this.OnBrowserToolBarClick);
            this._menuItemMainToolBarStatus.Click += new EventHandler(this.OnMainToolBarClick);
            this._menuItemMicroImage.Click += new EventHandler(this.OnMenuItemMicroImageClick);
            this._menuItemFullScreenView.Click += new EventHandler(this.OnFullScreenViewClick);
            this._menuItemSplitScreenView.Click += new EventHandler(this.OnSplitScreenViewClick);
            this._menuItemSkin.DropDownOpening += new EventHandler(this.OnSkinDropDownOpening);
            this._menuItemZoomUp.Click += new EventHandler(this.OnZoomUpClick);
            this._menuItemZoomDown.Click += new EventHandler(this.OnZoomDownClick);
            this._menuItemZoomCustom.Click += new EventHandler(this.OnZoomCustomClick);
            this._menuItemZoom25.Click += new EventHandler(this.OnZoom25Click);
            this._menuItemZoom50.Click += new EventHandler(this.OnZoom50Click);
            this._menuItemZoom75.Click += new EventHandler(this.OnZoom75Click);
            this._menuItemZoom100.Click += new EventHandler(this.OnZoom100Click);
            this._menuItemZoom125.Click += new EventHandler(this.OnZoom125Click);
            this._menuItemZoom150.Click += new EventHandler(this.OnZoom150Click);
            this._menuItemZoom200.Click += new EventHandler(this.OnZoom200Click);
            this._menuItemZoom300.Click += new EventHandler(this.OnZoom300Click);
            this._menuItemZoom400.Click += new EventHandler(this.OnZoom400Click);
            this._menuItemZoom500.Click += new EventHandler(this.OnZoom500Click);
            this._menuItemFontSize.DropDownOpening += new EventHandler(this.OnFontsDropDownOpening);
            this._menuItemLargest.Click += new EventHandler(this.OnLargestClick);
            this._menuItemLarger.Click += new EventHandler(this.OnLargeClick);
            this._menuItemMedium.Click += new EventHandler(this.OnMediumClick);
            this._menuItemSmaller.Click += new EventHandler(this.OnSmallClick);
            this._menuItemSmallest.Click += new EventHandler(this.OnSmallestClick);
            this._menuItemEncoding.DropDownOpening += new EventHandler(this.OnEncodingDropDownOpening);
            this._menuItemGoTo.DropDownOpening += new EventHandler(this.OnGoToDropDownOpening);
            this._menuItemForward.Click += new EventHandler(this.OnForwardClick);
            this._menuItemGoBack.Click += new EventHandler(this.OnGoBackClick);
            this._menuItemHomePage.Click += new EventHandler(this.OnHomePageClick);
            this._menuItemViewSource.Click += new EventHandler(this.OnViewSourceClick);
            this._menuItemStop.Click += new EventHandler(this.OnStopClick);
            this._menuItemRefresh.Click += new EventHandler(this.OnRefreshClick);
            this._menuItemStopAll.Click += new EventHandler(this.OnStopAllClick);
            this._menuItemRefreshAll.Click += new EventHandler(this.OnRefreshAllClick);
            this._menuItemMaxOrRestore.Click += new EventHandler(this.OnMaxOrRestoreClick);
        }

        /// <summary>
        /// 微缩图菜单项单击事件
        /// </summary>
        private void OnMenuItemMicroImageClick(object sender, System.EventArgs e)
        {
            try
            {
                // Sends CMD_TRANSINFO_IMAGE with no arguments.
                AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_TRANSINFO_IMAGE, AppCommandArgs.Empty);
                this._mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 更新字体菜单项
        /// </summary>
        private void UpdateFontSizeItems()
        {
            // All five checkmarks are cleared first, so after the switch only the matching entry
            // is checked.
            this._menuItemSmallest.Checked = false;
            this._menuItemSmaller.Checked = false;
            this._menuItemMedium.Checked = false;
            this._menuItemLarger.Checked = false;
            this._menuItemLargest.Checked = false;

            AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_GET_FONTSIZE, AppCommandArgs.Empty);
            this._mainWindowController.Send(cmd);
            // A null reply throws when it is unboxed to the enum; OnFontsDropDownOpening logs the
            // exception, and all five entries are then left unchecked.
            switch ((AxWebBrowserTextSize)cmd.GetData("fontsize"))
            {
                case AxWebBrowserTextSize.smallest:;
                    this._menuItemSmallest.Checked = true;
                    break;
                case AxWebBrowserTextSize.small:
                    this._menuItemSmaller.Checked = true;
                    break;
                case AxWebBrowserTextSize.medium:
                    this._menuItemMedium.Checked = true;
                    break;
                case AxWebBrowserTextSize.large:
                    this._menuItemLarger.Checked = true;
                    break;
                case AxWebBrowserTextSize.largest:
                    this._menuItemLargest.Checked = true;
                    break;
                default:
                    // Any value that matches no case falls back to checking Largest.
                    this._menuItemLargest.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// 更新皮肤菜单项
        /// </summary>
        private void UpdateSkinItems()
        {
            // Rebuilt on every opening. The saved theme and schema IDs are read once, before the
            // loop.
            this._menuItemSkin.DropDownItems.Clear();
            string currentThemeID = this._configMgr.GenernalSettingMgr.ThemeID;
            string currentSchemaID = this._configMgr.GenernalSettingMgr.SchemaID;
            // One top-level entry per theme, in the order the factory lists them.
            ToolStripItem[] themelist = new ToolStripItem[this._iUIFactory.Themes.Count];
            for (int i = 0; i < this._iUIFactory.Themes.Count; ++i)
            {
                IToolStripMenuItem item = this._iUIFactory.CreateToolStripMenuItem("");
                item.Text = this._iUIFactory.Themes[i].Name;
                item.Tag = this._iUIFactory.Themes[i].ID;
                item.ToolTipText = this._iUIFactory.Themes[i].Description;
                // A theme is checked when its ID equals the saved ThemeID; string == compares the
                // contents.
                item.Checked = (this._iUIFactory.Themes[i].ID == currentThemeID);

                ToolStripItem[] schemalist = new ToolStripItem[this._iUIFactory.Themes[i].Schemas.Count];
                for (int j = 0; j < this._iUIFactory.Themes[i].Schemas.Count; ++j)
                {
                    // Tag is a two-element array holding the theme ID and the schema ID, which
                    // OnSchemaItemClick reads back. A schema is checked only when both IDs match,
                    // so a schema ID shared by two themes is checked under one theme only.
                    string[] tag = new string[2];
                    IToolStripMenuItem schemaitem = this._iUIFactory.CreateToolStripMenuItem("");
                    schemaitem.Text = this._iUIFactory.Themes[i].Schemas[j].Name;
                    tag[0] = this._iUIFactory.Themes[i].ID;
                    tag[1] = this._iUIFactory.Themes[i].Schemas[j].ID;
                    schemaitem.Tag = tag;
                    schemaitem.Checked = ((this._iUIFactory.Themes[i].ID == currentThemeID) && (this._iUIFactory.Themes[i].Schemas[j].ID == currentSchemaID));

                    // Only schema entries get a click handler; theme entries have none.
                    schemaitem.Click += new EventHandler(this.OnSchemaItemClick);
                    schemalist[j] = schemaitem.Item;
                }
                item.DropDownItems.AddRange(schemalist);
                themelist[i] = item.Item;
            }

            this._menuItemSkin.DropDownItems.AddRange(themelist);
        }

        /// <summary>
        /// 皮肤子菜单项单击事件
        /// </summary>
        private void OnSchemaItemClick(object sender, EventArgs e)
        {
            try
            {
                // Reads the tag built by UpdateSkinItems: element 0 is the theme ID and element 1
                // is the schema ID.
                string[] tag = (string[])((ToolStripItem)sender).Tag;
                // Order: store and save the IDs, apply them through the factory, then notify the
                // client controller. If Save throws, the theme is not applied and no notification
                // is sent.
                this._configMgr.GenernalSettingMgr.ThemeID = tag[0];
                this._configMgr.GenernalSettingMgr.SchemaID = tag[1];
                this._configMgr.GenernalSettingMgr.Save();

                this._iUIFactory.ChangeTheme(tag[0], tag[1]);

                AppCommandArgs args = new AppCommandArgs();
                args.AddData("themeid", tag[0]);
                args.AddData("schemaid", tag[1]);
                // Sent with a null source to _clientController, the only command in this class
                // that goes there.
                AppCommand cmd = new AppCommand(null, CommandEnum.CMD_CHANGETHEME, args);
                this._clientController.Send(cmd);
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Returns the display name up to its first "(", with trailing spaces trimmed; for example
        /// "gb2312(简体中文)" gives "gb2312". A name with no "(" is returned unchanged.
        /// </summary>
        private string GetLangName(string displayName)
        {
            // gb2312(简体中文)
            int indexOfLeftBrackets = displayName.IndexOf("(");
            if (indexOfLeftBrackets < 0)
            {
                return (displayName);
            }
            else
            {
                return (displayName.Substring(0, indexOfLeftBrackets).TrimEnd());
            }
        }       

        /// <summary>
        /// 更新编码菜单项
        /// </summary>
        private void UpdateEncodingItems()
        {
            // If the list is empty, indexing [0] throws, and OnEncodingDropDownOpening logs the
            // exception.
            if (this._menuItemEncoding.DropDownItems[0].Text == ViewMenu.DefaultEncodingItemText)
            {
                // 只包含“Unicode”缺省子菜单项，不能作为当前编码，需要移除
                this._menuItemEncoding.DropDownItems.RemoveAt(0);
            }

             AppCommand cmd = new AppCommand(this, ViewCommandEnum.CMD_GET_ENCODING, AppCommandArgs.Empty);
            this._mainWindowController.Send(cmd);
            string encoding = (string)cmd.GetData("encoding");
        }

        /// <summary>
        /// 初始化编码菜单子菜单项
        /// </summary>
        private void InitEncodingDropDownItems()
        {
            try
            {
                // Items are added to the menu only in the last loop. Any failure before that
                // leaves the list empty, and the next opening tries again because the count is
                // still at or below DefaultEncodingItemCount.
                this._menuItemEncoding.DropDownItems.Clear();
                // Encoding.GetEncodings returns every encoding the runtime knows about.
                EncodingInfo[] encodings = Encoding.GetEncodings();
                string[] displayNames = new string[encodings.Length];
                for (int i = 0; i < displayNames.Length; ++i)
                {
                    displayNames[i] = encodings[i].DisplayName;
                }
                // Array.Sort with a keys array and an items array reorders both in step, so
                // encodings[i] still matches displayNames[i], now in alphabetical order of display
                // name.
                Array.Sort(displayNames, encodings);

                List<IToolStripItem> itemlist = new List<IToolStripItem>();
                // The first group prefix comes from the alphabetically first display name, even if
                // that encoding is filtered out below.
                string langName = GetLangName(displayNames[0]);
                for (int i = 0; i < displayNames.Length; ++i)
                {
                    EncodingInfo info = encodings[i];
                    Encoding encoding = info.GetEncoding();
                    // Only encodings that are marked usable for both browser display and browser
                    // save are listed.
                    if (encoding.IsBrowserDisplay && encoding.IsBrowserSave)
                    {
                        // A new group starts when a name no longer begins with the current prefix;
                        // a separator is added and the prefix is updated. For example, sorted
                        // names "A (x)", "A (y)", "B (z)" give the entries A (x), A (y), a
                        // separator, then B (z).
                        if (info.DisplayName.IndexOf(langName) != 0)
                        {
                            langName = GetLangName(info.DisplayName);
                            // The separator name includes the loop index, so each separator's name
                            // is distinct.
                            IToolStripSeparator seperator = this._iUIFactory.CreateToolStripSeparator(String.Format("_encodingToolStripSeparator{0}", i));
                            itemlist.Add(seperator);
                        }
                        IToolStripMenuItem item = this._iUIFactory.CreateToolStripMenuItem("");
                        item.Text = info.DisplayName;
                        // Tag keeps info.Name, which OnEncodingMenuItemClick later sends as the
                        // chosen encoding.
                        item.Tag = info.Name;
                        itemlist.Add(item);
                    }
                }

                IToolStripItem[] itemArray = new IToolStripItem[itemlist.Count];
                int j = 0;
                IToolStripMenuItem menuItem = null;
                // Second pass: subscribes the click handler on menu items only, skipping
                // separators, and copies everything into an array of exactly the right length.
                foreach (IToolStripItem item in itemlist)
                {
                    if (item is IToolStripMenuItem)
                    {
                        menuItem = (IToolStripMenuItem)item;
                        menuItem.Click += new EventHandler(this.OnEncodingMenuItemClick);
                    }
                    itemArray[j++] = item;
                }

                // Entries are added one at a time, in the same order as itemlist.
                foreach (IToolStripItem item in itemArray)
                {
                    this._menuItemEncoding.DropDownItems.Add(item.Item);
                }
            }
            catch (Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }
        #region 更新菜单项
        /// <summary>
        /// 更新转到子菜单项
        /// </summary>
        private void UpdateGoToItems()
        {
            // Each reply is a bool under "status". A missing reply throws when unboxed, the
            // exception reaches OnGoToDropDownOpening, and the back entry then keeps its previous
            // enabled state.
            AppCommand goforword = new AppCommand(this, ViewCommandEnum.CMD_GO_FORWORD_STATUS, AppCommandArgs.Empty);
            this._mainWindowController.Send(goforword);
            this._menuItemForward.Enabled = (bool)goforword.GetData("status");

            AppCommand goback = new AppCommand(this, ViewCommandEnum.CMD_GO_BACK_STATUS, AppCommandArgs.Empty);
            this._mainWindowController.Send(goback);
            this._menuItemGoBack.Enabled = (bool)goback.GetData("status");
        }

        /// <summary>
        /// Called from OnViewDropDownOpening. The three queries run in order, so a failure stops
        /// the ones after it; for example, a failed full-screen query leaves the split-screen
        /// checkmark and the zoom caption unchanged.
        /// </summary>
        private void UpdateMenuItems()
        {
            //全屏浏览
            AppCommand cmd = new AppCommand(this, CommandEnum.CMD_GET_FULLSCREEN_STATUS, AppCommandArgs.Empty);
            this._mainWindowController.Send(cmd);
            // The full-screen reply uses the key "value", while the split-screen reply below uses
            // "status".
            this._menuItemFullScreenView.Checked = (bool)cmd.GetData("value");

            //分屏浏览
            AppCommand cmdSplitScreen = new AppCommand(this, ViewCommandEnum.CMD_GET_SPLIT_SCREEN_STATUS, AppCommandArgs.Empty);
            this._mainWindowController.Send(cmdSplitScreen);
            this._menuItemSplitScreenView.Checked = (bool)cmdSplitScreen.GetData("status");

            // 缩放菜单
            AppCommand getCmd = new AppCommand(this, ViewCommandEnum.CMD_GET_ZOOM, AppCommandArgs.Empty);
            this._mainWindowController.Send(getCmd);
            // Converts the factor to a whole percentage by truncation, for example 0.75 becomes 75
            // and 1.5 becomes 150. The reply must be a boxed float, or the unbox throws.
            int zoomValue = (int)((float)getCmd.GetData("value") * 100);
            this._menuItemZoom.Text = this._zoomText + "  " + zoomValue.ToString() + "%";
        }
        #endregion
    }
}
