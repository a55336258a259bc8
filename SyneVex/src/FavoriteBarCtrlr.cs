/*
 * Builds a favorites toolbar from a FavDocument that is fetched asynchronously through the client
 * controller, and rebuilds it whenever a CfgFavChanged event arrives. Callers use Initialize to
 * hand over the controllers, factory and config, then CreateFavoritesBar to create the bar, the
 * image list and the shared context menu, register for the event and request the data;
 * OnGetFavDataComplete then rebuilds the items. Every item's right-click stores its FavItem in
 * _ctxMenuFav.Tag, and the context-menu handlers read that Tag to know which favorite they act on.
 * Site logos are cached in _imgList by host name, so items on the same host share one image.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

using VelleRa;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;

namespace SyneVex
{
    /// <summary>
    /// Receives configuration events through IEventHandler.Handle; Dispose removes that
    /// registration from the client controller.
    /// </summary>
    public class FavoriteBarCtrlr : IEventHandler, IDisposable
    {
        /// <summary>
        /// Read only for CustomSettingMgr.IsShowFavoriteBar when deciding whether the bar is shown.
        /// </summary>
        private ClientConfigrationMgr _clientConfigrationMgr = null;
        /// <summary>
        /// Receives the event registration, the GetFavProperty query, DeleteFav and
        /// EventsReply_CreateNewPage commands, and is the controller Dispose unregisters from.
        /// </summary>
        private IPrimaryController _clientController = null;//命令控制器
        /// <summary>
        /// Receives NavigateToUrl, GetPageInformation, OpenAddFav and OpenFavProperty commands.
        /// </summary>
        private PrimaryController _mainWindowController = null;
        /// <summary>
        /// Creates every toolbar item, menu item, separator, context menu and message box used
        /// here.
        /// </summary>
        private IUIFactory _iUIFactory = null;

        /// <summary>
        /// Its items are cleared and rebuilt from scratch on every data refresh.
        /// </summary>
        private IToolStrip _favoritesBar = null;//工具栏
        /// <summary>
        /// One instance is shared by all items; its Tag holds the FavItem that was last
        /// right-clicked.
        /// </summary>
        private IContextMenu _ctxMenuFav = null;//上下文菜单
        /// <summary>
        /// Gates SetFavoriteBarVisibility; only the Initialized property changes it, and Initialize
        /// leaves it untouched.
        /// </summary>
        private bool _initialized = false;

        /// <summary>
        /// Optional; when set, it is told about every visibility change of the bar.
        /// </summary>
        private IMainWindow _mainWindow = null;//主窗口
        /// <summary>
        /// Holds the "folder" icon plus one logo per host, keyed by host name.
        /// </summary>
        private ImageList _imgList = null;

        #region Public property
        /// <summary>
        /// Must be set true from outside before SetFavoriteBarVisibility will show or hide
        /// anything.
        /// </summary>
        public bool Initialized
        {
            get
            {
                return _initialized;
            }
            set
            {
                _initialized = value;
            }
        }
        /// <summary>
        /// When left null, visibility changes stay local to the toolbar.
        /// </summary>
        public IMainWindow Mainwindow
        {
            get
            {
                return _mainWindow;
            }
            set
            {
                _mainWindow = value;
            }
        }
        #endregion 

        #region private method
        /// <summary>
        /// Builds the five-entry context menu. OnContextMenuPopup addresses entries by index 0 and
        /// 1, so the order in which they are added is part of the contract.
        /// </summary>
        private void InitContextMenu()
        {
            _ctxMenuFav = _iUIFactory.CreateContextMenu(string.Empty);
            // Popup fires before the menu appears, so the labels are adjusted for the item stored
            // in Tag at that point.
            _ctxMenuFav.Popup += this.OnContextMenuPopup;

            IMenuItem tsMenuItemOpen = _iUIFactory.CreateMenuItem(string.Empty);
            tsMenuItemOpen.Text = "打开";
            tsMenuItemOpen.Click += this.OnToolStripMenuItemOpenClick;

            IMenuItem tsMenuItemEdit = _iUIFactory.CreateMenuItem(string.Empty);
            tsMenuItemEdit.Text = "编辑";
            tsMenuItemEdit.Click += this.OnToolStripMenuItemEditClick;

            IMenuItem tsMenuItemDel = _iUIFactory.CreateMenuItem(string.Empty);
            tsMenuItemDel.Text = "删除";
            tsMenuItemDel.Click += this.OnToolStripMenuItemDeleteClick;

            IMenuItem tsMenuItemSetting = _iUIFactory.CreateMenuItem(string.Empty);
            tsMenuItemSetting.Text = "属性";
            tsMenuItemSetting.Click += this.OnToolStripMenuItemPropertyClick;

            IMenuItem tsMenuItemRefresh = _iUIFactory.CreateMenuItem(string.Empty);
            tsMenuItemRefresh.Text = "刷新";
            tsMenuItemRefresh.Click += this.OnToolStripMenuItemRefreshClick;

            // Index 0 must stay the open entry and index 1 the edit entry, because the popup
            // handler relabels and hides them by position.
            _ctxMenuFav.MenuItems.Add(tsMenuItemOpen);
            _ctxMenuFav.MenuItems.Add(tsMenuItemEdit);
            _ctxMenuFav.MenuItems.Add(tsMenuItemDel);
            _ctxMenuFav.MenuItems.Add(tsMenuItemSetting);
            _ctxMenuFav.MenuItems.Add(tsMenuItemRefresh);
        }

        /// <summary>
        /// Subscribes only to CfgFavChanged; Handle receives it and re-queries the data.
        /// </summary>
        private void RegisterEvent()
        {
            _clientController.RegisterEventUIHandler(
                    new uint[] { AppEventEnum.CfgFavChanged },
                    this,
                    ClientStaticDefine.UiControl);
        }

        /// <summary>
        /// Opens a URL in two steps: NavigateToUrl goes to the main window controller, then
        /// EventsReply_CreateNewPage goes to the client controller. The same param object, holding
        /// "url", is reused for both commands.
        /// </summary>
        private void CreateNewPage(string url)
        {
            AppCommandArgs param = new AppCommandArgs();
            param.AddData("url", url);
            AppCommand cmdNavigateToUrl = new AppCommand(this, AppCommandEnum.NavigateToUrl, param);
            _mainWindowController.Send(cmdNavigateToUrl);
            cmdNavigateToUrl = new AppCommand(this, AppCommandEnum.EventsReply_CreateNewPage, param);
            _clientController.Send(cmdNavigateToUrl);
        }

        //收藏当前页面
        private void AddCurrentPageToFav(string favKey)
        {
            // The page information is read from this same command object right after Send returns,
            // so this depends on the receiver storing "pageinfo" on it during Send. If nothing is
            // stored, pageInfo is null and reading PageTitle throws.
            AppCommand cmdGetPageInfo = new AppCommand(
                this,
                AppCommandEnum.GetPageInformation,
                AppCommandArgs.Empty);
            _mainWindowController.Send(cmdGetPageInfo);
            PageInformation pageInfo = (PageInformation)cmdGetPageInfo.GetData("pageinfo");

            AppCommandArgs param = new AppCommandArgs();
            param.AddData("name", pageInfo.PageTitle);
            param.AddData("url", pageInfo.PageUrl);
            // The target folder's ID travels under "selKey", alongside the current page's title
            // and URL.
            param.AddData("selKey", favKey);

            // The variable is reused for the OpenAddFav command, which is sent with
            // ClientStaticDefine.UiControl as its sender rather than this.
            cmdGetPageInfo = new AppCommand(
                    ClientStaticDefine.UiControl,
                    AppCommandEnum.OpenAddFav,
                    param);
            _mainWindowController.Send(cmdGetPageInfo);
        }

        /// <summary>
        /// Gets a logo in one of two ways. ResUtil can return it immediately, or it can call
        /// getimgLazy later with the host and image. Either path sets the item's image and caches
        /// the logo under the host key if it is not already there.
        /// </summary>
        private void GetWebSiteLogo(ToolStripItem tsItem, string host)
        {
            GetWebSiteLogoImageDelegate getimgLazy = delegate(string webHost, System.Drawing.Image webLogo)
            {
                // A null logo from the callback leaves the item's current image unchanged and
                // caches nothing.
                if (webLogo == null)
                {
                    return;
                }
                tsItem.Image = webLogo;
                // The callback may run after other items on the same host have already cached a
                // logo, so the key is checked before adding.
                if (!_imgList.Images.ContainsKey(webHost))
                {
                    _imgList.Images.Add(webHost, webLogo);
                }
            };
            System.Drawing.Image image = ResUtil.GetWebSiteLogoImage(host, getimgLazy);
            if (image != null)
            {
                tsItem.Image = image;
                if (!_imgList.Images.ContainsKey(host))
                {
                    _imgList.Images.Add(host, image);
                }
            }
        }

        /// <summary>
        /// Starts an asynchronous query; the favorites arrive in OnGetFavDataComplete. Called on
        /// creation, on the Refresh menu entry and on every CfgFavChanged event.
        /// </summary>
        private void BindToolStrip()
        {
            AppCommand cmdQueryFav = new AppCommand(
                ClientStaticDefine.UiControl,
                AppCommandEnum.GetFavProperty,
                AppCommandArgs.Empty);
            cmdQueryFav.SetCompleteUIHandler(
                new AppCommandCompleteDelegate(OnGetFavDataComplete),
                ClientStaticDefine.UiControl);
            _clientController.Send(cmdQueryFav);
        }

        /// <summary>
        /// Replaces all top-level buttons with one per child of favDoc, then recomputes visibility.
        /// An empty document leaves the bar with no items, so it is hidden.
        /// </summary>
        private void RefreshToolStripMenuItem(FavDocument favDoc)
        {
            IToolStripDropDownButton tsDropDownBtn;

            EventHandler dropDownClosed = null;
            _favoritesBar.Items.Clear();
            foreach (FavItem item in favDoc.ChildItems)
            {
                tsDropDownBtn = _iUIFactory.CreateToolStripDropDownButton(item.ID);
                this.BindToolStripDropDownItem(tsDropDownBtn, item);
                // One DropDownClosed delegate is created lazily and shared by all buttons. When a
                // drop-down closes while the mouse is over another drop-down button, that button's
                // drop-down is opened, so the user can slide from folder to folder.
                if (dropDownClosed == null)
                {
                    dropDownClosed = delegate(object sender, EventArgs e)
                    {
                        ToolStripDropDownButton tsDDB = this._favoritesBar.GetItemAt(
                                                                this._favoritesBar.PointToClient(
                                                                Control.MousePosition))
                                                        as ToolStripDropDownButton;
                        if (tsDDB != null)
                        {
                            tsDDB.DropDown.Show();
                        }
                    };
                }
                tsDropDownBtn.DropDownClosed += dropDownClosed;
                this._favoritesBar.Items.Add(tsDropDownBtn.Item);
            }
            // The item count may have changed to or from zero, and visibility depends on it.
            SetFavoriteBarVisibility();
        }

        /// <summary>
        /// Configures a top-level button. A plain favorite becomes an arrowless button whose left
        /// click opens its URL. A folder gets two fixed entries, a separator if it has children,
        /// and then its children built through BindToolStripMenuItem.
        /// </summary>
        private void BindToolStripDropDownItem(IToolStripDropDownButton menuItem, FavItem item)
        {
            switch (item.ItemType)
            {
                case FavItemType.Item:
                    menuItem.ShowDropDownArrow = false;
                    menuItem.Name = item.ID;
                    // Top-level labels are cut at 20 gb2312 bytes, while nested items use 30; the
                    // tooltip keeps the full name.
                    menuItem.Text = ResetText(item.Name, 20);

                    menuItem.ToolTipText = item.Name;
                    menuItem.Tag = item.Url;

                    Uri uUri = null;
                    // Relative or unparsable URLs yield no absolute Uri, so such items get no
                    // logo.
                    Uri.TryCreate(item.Url, UriKind.RelativeOrAbsolute, out uUri);
                    if (null != uUri && uUri.IsAbsoluteUri)
                    {
                        // A logo already cached for this host is reused without another fetch.
                        if (_imgList.Images.ContainsKey(uUri.Host))
                        {
                            menuItem.Image = _imgList.Images[uUri.Host];
                        }
                        else
                        {
                            this.GetWebSiteLogo(menuItem.Item, uUri.Host);
                        }
                    }
                    menuItem.MouseDown += delegate(object sender, MouseEventArgs e)
                    {
                        switch (e.Button)
                        {
                            case MouseButtons.Left:
                                this.CreateNewPage(item.Url);
                                break;
                            case MouseButtons.Right:
                                // Tag must be set before Show, because the Popup handler and every
                                // context-menu click read the item from it.
                                this._ctxMenuFav.Tag = item;
                                this._ctxMenuFav.Show(_favoritesBar,
                                    _favoritesBar.PointToClient(Control.MousePosition));
                                break;
                            default:
                                break;
                        }
                    };
                    break;
                case FavItemType.SubDir:

                    menuItem.Name = item.ID;
                    menuItem.Text = ResetText(item.Name, 20);
                    menuItem.ToolTipText = item.Name;
                    menuItem.Image = _imgList.Images["folder"];

                    IToolStripMenuItem tsMenuItemOpen = _iUIFactory.CreateToolStripMenuItem("fav-addToThisFolder");
                    tsMenuItemOpen.Text = ResUtil.GetString(ResEnum.Explorer, "Explorer_MainMenu_Favorite_AddToThisDir");
                    tsMenuItemOpen.Click += delegate(object sender, EventArgs e)
                    {
                        this.AddCurrentPageToFav(item.ID);
                    };
                    menuItem.DropDownItems.Add(tsMenuItemOpen.Item);

                    IToolStripMenuItem tsMenuItemEdit = _iUIFactory.CreateToolStripMenuItem("fav-openAllChildFile");
                    tsMenuItemEdit.Text = ResUtil.GetString(ResEnum.Explorer, "Explorer_MainMenu_Favorite_OpenAllInThisDir");
                    // Opens one page for each entry in item.ChildItems.FavFiles, one CreateNewPage
                    // call apiece.
                    tsMenuItemEdit.Click += delegate(object sender, EventArgs e)
                    {
                        foreach (FavItem it in item.ChildItems.FavFiles)
                        {
                            this.CreateNewPage(it.Url);
                        }
                    };
                    menuItem.DropDown.Items.Add(tsMenuItemEdit.Item);

                    menuItem.MouseDown += delegate(object sender, MouseEventArgs e)
                    {
                        switch (e.Button)
                        {
                            case MouseButtons.Right:
                                // A right click on a folder whose drop-down is open only closes
                                // the drop-down; the context menu appears only when it is closed.
                                if (menuItem.DropDown.Visible)
                                {
                                    menuItem.DropDown.Hide();
                                }
                                else
                                {
                                    this._ctxMenuFav.Tag = item;
                                    this._ctxMenuFav.Show(_favoritesBar,
                                        _favoritesBar.PointToClient(Control.MousePosition));
                                }
                                break;
                            default:
                                break;
                        }
                    };

                    //add Child Item
                    if (!item.HasChildItem())
                    {
                        // An empty folder keeps only the two fixed entries and gets no separator.
                        return;
                    }
                    IToolStripSeparator tsSeparator = _iUIFactory.CreateToolStripSeparator("fav-sep");
                    menuItem.DropDownItems.Add(tsSeparator.Item);
                    //递归
                    foreach (FavItem subFavItem in item.ChildItems)
                    {
                        IToolStripMenuItem tsMenuItem = _iUIFactory.CreateToolStripMenuItem(subFavItem.ID);
                        this.BindToolStripMenuItem(tsMenuItem, subFavItem);
                        menuItem.DropDownItems.Add(tsMenuItem.Item);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Nested counterpart of BindToolStripDropDownItem, with the same click, logo and folder
        /// behavior but a 30-byte label limit. It recurses into itself for each sub-folder.
        /// </summary>
        private void BindToolStripMenuItem(IToolStripMenuItem menuItem, FavItem item)
        {
            switch (item.ItemType)
            {
                case FavItemType.Item:
                    menuItem.Name = item.ID;
                    menuItem.Text = ResetText(item.Name);

                    menuItem.ToolTipText = item.Name;
                    menuItem.Tag = item.Url;

                    Uri uUri = null;
                    Uri.TryCreate(item.Url, UriKind.RelativeOrAbsolute, out uUri);
                    if (null != uUri && uUri.IsAbsoluteUri)
                    {
                        if (_imgList.Images.ContainsKey(uUri.Host))
                        {
                            menuItem.Image = _imgList.Images[uUri.Host];
                        }
                        else
                        {
                            this.GetWebSiteLogo(menuItem.Item, uUri.Host);
                        }
                    }
                    menuItem.MouseDown += delegate(object sender, MouseEventArgs e)
                    {
                        switch (e.Button)
                        {
                            case MouseButtons.Left:
                                this.CreateNewPage(item.Url);
                                break;
                            case MouseButtons.Right:
                                this._ctxMenuFav.Tag = item;
                                this._ctxMenuFav.Show(_favoritesBar,
                                    _favoritesBar.PointToClient(Control.MousePosition));
                                break;
                            default:
                                break;
                        }
                    };
                    break;
                case FavItemType.SubDir:

                    menuItem.Name = item.ID;
                    menuItem.Text = ResetText(item.Name);
                    menuItem.ToolTipText = item.Name;
                    menuItem.Image = _imgList.Images["folder"];

                    IToolStripMenuItem tsMenuItemOpen = _iUIFactory.CreateToolStripMenuItem("fav-addToThisFolder");
                    tsMenuItemOpen.Text = ResUtil.GetString(ResEnum.Explorer, "Explorer_MainMenu_Favorite_AddToThisDir");
                    tsMenuItemOpen.Click += delegate(object sender, EventArgs e)
                    {
                        this.AddCurrentPageToFav(item.ID);
                    };
                    menuItem.DropDown.Items.Add(tsMenuItemOpen.Item);

                    IToolStripMenuItem tsMenuItemEdit = _iUIFactory.CreateToolStripMenuItem("fav-openAllChildFile");
                    tsMenuItemEdit.Text = ResUtil.GetString(ResEnum.Explorer, "Explorer_MainMenu_Favorite_OpenAllInThisDir");
                    tsMenuItemEdit.Click += delegate(object sender, EventArgs e)
                    {
                        foreach (FavItem it in item.ChildItems.FavFiles)
                        {
                            this.CreateNewPage(it.Url);
                        }
                    };
                    menuItem.DropDownItems.Add(tsMenuItemEdit.Item);

                    menuItem.MouseDown += delegate(object sender, MouseEventArgs e)
                    {
                        switch (e.Button)
                        {
                            case MouseButtons.Right:
                                if (menuItem.DropDown.Visible)
                                {
                                    menuItem.DropDown.Hide();
                                }
                                else
                                {
                                    this._ctxMenuFav.Tag = item;
                                    this._ctxMenuFav.Show(_favoritesBar,
                                        _favoritesBar.PointToClient(Control.MousePosition));
                                }
                                break;
                            default:
                                break;
                        }
                    };

                    //add Child Item
                    if (!item.HasChildItem())
                    {
                        return;
                    }
                    IToolStripSeparator tsSeparator = _iUIFactory.CreateToolStripSeparator("fav-sep");
                    menuItem.DropDownItems.Add(tsSeparator.Item);
                    //递归
                    foreach (FavItem subFavItem in item.ChildItems)
                    {
                        IToolStripMenuItem tsMenuItem = _iUIFactory.CreateToolStripMenuItem(subFavItem.ID);
                        this.BindToolStripMenuItem(tsMenuItem, subFavItem);
                        menuItem.DropDownItems.Add(tsMenuItem.Item);
                    }
                    break;
                default:
                    break;
            }
        }

        //截断超出部分
        private string ResetText(string text)
        {
            // Default label limit for nested menu items, measured in gb2312 bytes rather than
            // characters.
            int MAX_BYTE = 30;
            return ResetText(text, MAX_BYTE);
        }

        /// <summary>
        /// Returns text unchanged when its gb2312 encoding fits in left bytes. Otherwise it keeps
        /// the first left bytes, or one more so that a double-byte character is not split, decodes
        /// them and appends "...".
        /// </summary>
        private string ResetText(string text, int left)
        {
            // 首先获取gb-2312编码方式
            Encoding gb2312 = Encoding.GetEncoding("gb2312");

            // 然后将取到的内容转换为byte数组
            byte[] bt = gb2312.GetBytes(text);
            if (bt.Length > left)
            {
                // 判断截取部分的最后一个字节值是否大于128,如果大于,
                // 那么该字节就是汉字的第一个字节,多余出来的部分必须删除
                if (bt[left - 1] > 128)
                {
                    int counter = 1;
                    // Counts the run of consecutive high bytes ending at left-1 by toggling
                    // counter; counter ends at 1 when that run has odd length. Example with left =
                    // 20: if bt[19] is high and bt[18] is ASCII, counter stays 1 and left becomes
                    // 21, so bt[20] is kept with it. If bt[18] and bt[19] are both high and bt[17]
                    // is ASCII, counter becomes 0 and 20 bytes are kept.
                    for (int index = left - 2; index >= 0; index--)
                    {
                        if (bt[index] <= 128)
                        {
                            break;
                        }
                        counter = 1 - counter;
                    }
                    if (1 == counter)
                    {
                        // Since bt.Length > left, the extra byte always exists.
                        left++;
                    }
                }

                // 定义一个删除完特殊字符后的的byte数组
                byte[] ch = new byte[left];

                // 将截取的部分复制到定义好的byte数组
                Array.Copy(bt, ch, left);
                text = gb2312.GetString(ch) + "...";
            }
            return text;
        }
        #endregion 

        #region Event Handler
        /// <summary>
        /// Shows the bar only when Initialized is true, the bar has at least one item and the
        /// config setting allows it; otherwise it hides it. The result is then passed on to the
        /// main window, if one is set.
        /// </summary>
        public void SetFavoriteBarVisibility()
        {
            // Before Initialized is set, the bar's visibility and the main window are left
            // untouched.
            if (!_initialized)
            {
                return;
            }
            //显示或隐藏工具栏
            if (0 < _favoritesBar.Items.Count &&
                _clientConfigrationMgr.CustomSettingMgr.IsShowFavoriteBar)
            {
                _favoritesBar.Visible = true;
            }
            else
            {
                _favoritesBar.Visible = false;
            }
            if (_mainWindow != null)
            {
                _mainWindow.ShowHideFavBar(_favoritesBar.Visible);
            }
        }
        /// <summary>
        /// Expects the FavDocument under the "res" key. If it is missing, favDoc is null: the bar
        /// has already been cleared when enumeration throws, and the exception is logged without
        /// visibility being recomputed.
        /// </summary>
        private void OnGetFavDataComplete(Hashtable htRes)
        {
            try
            {
                FavDocument favDoc = htRes["res"] as FavDocument;
                RefreshToolStripMenuItem(favDoc);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Relabels entry 0 as Open or OpenAll from resources and hides the edit entry for folders.
        /// With no FavItem in Tag, the menu is shown as it was last configured.
        /// </summary>
        private void OnContextMenuPopup(object sender, EventArgs e)
        {
            FavItem item = _ctxMenuFav.Tag as FavItem;
            if (null == item)
            {
                return;
            }
            switch (item.ItemType)
            {
                case FavItemType.Item:
                    ((IMenuItem)_ctxMenuFav.MenuItems[0]).Text =
                            ResUtil.GetString(ResEnum.Favorite, "Favorite_Open");
                    ((IMenuItem)_ctxMenuFav.MenuItems[1]).Visible = true;
                    break;
                case FavItemType.SubDir:
                    ((IMenuItem)_ctxMenuFav.MenuItems[0]).Text =
                            ResUtil.GetString(ResEnum.Favorite, "Favorite_OpenAll");
                    ((IMenuItem)_ctxMenuFav.MenuItems[1]).Visible = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A plain favorite opens one page; anything else opens one page for each entry in its
        /// ChildItems.FavFiles.
        /// </summary>
        private void OnToolStripMenuItemOpenClick(object sender, EventArgs e)
        {
            try
            {
                FavItem item = _ctxMenuFav.Tag as FavItem;
                if (null == item)
                {
                    return;
                }
                if (item.ItemType == FavItemType.Item)
                {
                    this.CreateNewPage(item.Url);
                }
                else
                {
                    foreach (FavItem it in item.ChildItems.FavFiles)
                    {
                        this.CreateNewPage(it.Url);
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Sends OpenAddFav with the item's ID under "key", unlike AddCurrentPageToFav, which sends
        /// "selKey" plus the page's name and URL.
        /// </summary>
        private void OnToolStripMenuItemEditClick(object sender, EventArgs e)
        {
            try
            {
                FavItem item = _ctxMenuFav.Tag as FavItem;
                if (null == item)
                {
                    return;
                }
                AppCommandArgs param = new AppCommandArgs();
                param.AddData("key", item.ID);
                AppCommand select = new AppCommand(
                        ClientStaticDefine.UiControl,
                        AppCommandEnum.OpenAddFav,
                        param);
                _mainWindowController.Send(select);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// The DeleteFav command is sent only when the user confirms with OK; Cancel or closing the
        /// box does nothing.
        /// </summary>
        private void OnToolStripMenuItemDeleteClick(object sender, EventArgs e)
        {
            try
            {
                FavItem item = _ctxMenuFav.Tag as FavItem;
                if (null == item)
                {
                    return;
                }

                IMessageBox idlg = _iUIFactory.CreateMessageBox("msgbox1");
                DialogResult result = idlg.Show("提示", "您确认要删除此收藏信息吗？", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                if (DialogResult.OK != result)
                {
                    return;
                }
                AppCommandArgs param = new AppCommandArgs();

                param.AddData("key", item.ID);
                AppCommand del = new AppCommand(
                        ClientStaticDefine.UiControl,
                        AppCommandEnum.DeleteFav,
                        param);
                _clientController.Send(del);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Sends OpenFavProperty with the item's ID under "key" to the main window controller.
        /// </summary>
        private void OnToolStripMenuItemPropertyClick(object sender, EventArgs e)
        {
            try
            {
                FavItem item = _ctxMenuFav.Tag as FavItem;
                if (null == item)
                {
                    return;
                }

                AppCommandArgs param = new AppCommandArgs();
                param.AddData("key", item.ID);
                AppCommand sel = new AppCommand(
                        ClientStaticDefine.UiControl,
                        AppCommandEnum.OpenFavProperty,
                        param);
                _mainWindowController.Send(sel);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Re-requests the favorites; the bar is rebuilt when the asynchronous reply arrives.
        /// </summary>
        private void OnToolStripMenuItemRefreshClick(object sender, EventArgs e)
        {
            try
            {
                this.BindToolStrip();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region Public method
        /// <summary>
        /// Only stores the dependencies. It must run before CreateFavoritesBar, which uses the
        /// factory and the controllers, and it does not set Initialized.
        /// </summary>
        public void Initialize(
                        IPrimaryController clientController,
                        PrimaryController mainWindowController,
                        IUIFactory iUIFactory,
                        ClientConfigrationMgr cfgMgr)
        {
            _clientController = clientController;
            _mainWindowController = mainWindowController;
            _clientConfigrationMgr = cfgMgr;
            _iUIFactory = iUIFactory;
        }

        /// <summary>
        /// Creates the bar and image list before the context menu, event registration and data
        /// query, because the asynchronous reply and the item bindings use all of them. A failure
        /// is logged, and whatever _favoritesBar holds at that point, possibly null, is returned.
        /// </summary>
        public IToolStrip CreateFavoritesBar()
        {
            try
            {
                _favoritesBar = _iUIFactory.CreateToolStrip("fav-bar");

                _imgList = new ImageList();
                // The "folder" key is the icon every folder item looks up in both binding methods.
                _imgList.Images.Add("folder",
                    ResUtil.GetImage(ResEnum.Icon, "MenuIcons_Favorite_Folder"));

                InitContextMenu();
                RegisterEvent();
                BindToolStrip();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            return _favoritesBar;
        }
        #endregion

        #region IEventHandler 成员
        /// <summary>
        /// Only CfgFavChanged triggers a rebuild; other event IDs are ignored, and exceptions are
        /// logged rather than passed back to the dispatcher.
        /// </summary>
        public void Handle(AppEvent appEvent)
        {
            try
            {
                uint eventId = appEvent.EventID;
                switch (eventId)
                {
                    case AppEventEnum.CfgFavChanged:
                        this.BindToolStrip();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Undoes the registration made by RegisterEvent; if Initialize never ran,
        /// _clientController is null and this call throws.
        /// </summary>
        public void Dispose()
        {
            _clientController.UnregisterEventHandler(this);
        }

        #endregion

    }
}
