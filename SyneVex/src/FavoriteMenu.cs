/*
 * Keeps a Favorites drop-down in step with a favorites tree that arrives asynchronously.
 * Initialize sets up an icon cache, resets the menu and hooks mouse-enter. It then registers for
 * refresh notifications and sends a first data request. The reply, handled in
 * OnGetFavDataComplete, rebuilds the drop-down: fixed add and more-operations entries first, then
 * the favorites tree built recursively. A refresh notification only sets _hasChange, and the next
 * mouse-enter fetches again. Clicking an entry sends commands to the two controllers, and site
 * logos are cached in _imgList by host.
 */
using System;
using System.Text;
using VelleRa;
using VelleRa.Common;
using SolsaVio;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using VelleRa.Base;


namespace SyneVex
{
    /// <summary>
    /// FavoriteMenu
    /// </summary>
    public class FavoriteMenu : IEventHandler, IDisposable
    {
        #region const define
        /// <summary>
        /// Byte budget, counted in GB2312 bytes, that ResetText allows for a caption; at two bytes
        /// per Chinese character this is about 15 characters, or 30 ASCII ones.
        /// </summary>
        private const int DefaultFavoriteLength = 30;
        #endregion

        #region fields
        private IPrimaryController _clientController = null;
        private PrimaryController _mainWindowController = null;
        private IUIFactory _iUIFactory = null;
        /// <summary>
        /// Top-level Favorites item from the caller; its drop-down is cleared and rebuilt on each
        /// refresh.
        /// </summary>
        private IToolStripMenuItem _menuItemFavorite = null;
        /// <summary>
        /// Icon cache keyed by "folder" and by URL host, so a site's logo is reused across rebuilds
        /// instead of fetched again.
        /// </summary>
        private ImageList _imgList = null;
        //是否重新绑定收藏项
        private bool _hasChange = true;
        #endregion

        #region ctor
        public FavoriteMenu(IPrimaryController clientController, PrimaryController explorerController, IUIFactory iUIFactory, IToolStripMenuItem item)
        {
            this._clientController = clientController;
            this._mainWindowController = explorerController;
            this._iUIFactory = iUIFactory;
            this._menuItemFavorite = item;
            // Initialize does all the setup, so the menu is prepared and a data request is sent
            // before the constructor returns.
            this.Initialize();
        }
        #endregion

        #region init fav menu
        /// <summary>
        /// Called from Initialize; each call attaches another MouseEnter handler to the same item.
        /// </summary>
        private void InitFavoriteMenu()
        {
            //重新初始化
            _menuItemFavorite.DropDownItems.Clear();

            this._menuItemFavorite.Text = ResUtil.GetString(ResEnum.String, "Explorer_MainMenu_Favorite_Favorite");
            this._menuItemFavorite.ShortcutKeys = Keys.A | Keys.Control;
            // Rebuilding is lazy: notifications only mark the data stale, and the fetch happens
            // when the pointer enters the Favorites item.
            this._menuItemFavorite.MouseEnter += delegate(object sender, EventArgs e)
            {
                if (_hasChange)
                {
                    BindToolStripMenuItem();
                }
            };
        }
        #endregion

        #region register event
        /// <summary>
        /// register event
        /// </summary>
        private void RegisterEvent()
        {
            // Routes refresh-tree notifications to Handle; Dispose removes this registration.
            _clientController.RegisterEventUIHandler
                (
                 new uint[]{UICommand.UINotifyRefreshFavTree},
                 this,
                 ClientStaticDefine.UiControl
                );
        }
        #endregion

        #region help methods
        /// <summary>
        /// 重新设置菜单文本排版。过长文本进行折叠
        /// </summary>
        private string ResetText(string text)
        {
            // Encodes the caption as GB2312 and, when it exceeds the budget, keeps the first 30
            // bytes (31 when needed to avoid splitting a double-byte character), decodes them and
            // appends "...". Text of 30 bytes or fewer is returned unchanged.
            int nMaxGBlen = DefaultFavoriteLength;
            Encoding gb2312 = Encoding.GetEncoding("gb2312");
            byte[] gbBytes = gb2312.GetBytes(text);
            if (gbBytes.Length > nMaxGBlen)
            {
                // A byte above 128 at the cut point may be the first half of a double-byte
                // character. nC flips once for each earlier high byte in the unbroken run ending
                // there, so it ends at 1 when the run length is odd. An odd run means the last
                // kept byte is a lead byte, and the cut moves one byte right to keep the pair
                // whole.
                if (gbBytes[nMaxGBlen - 1] > 128)
                {
                    int nC = 1;
                    for (int i = nMaxGBlen - 2; i >= 0; i--)
                    {
                        if (gbBytes[i] <= 128)
                            break;
                        nC = 1 - nC;
                    }
                    if (1 == nC)
                        ++nMaxGBlen;
                }
                // Example: "a" plus 16 Chinese characters is 33 bytes. The high run covers bytes 1
                // to 29, which is 29 bytes, so nC ends at 1 and 31 bytes are kept: "a" plus 15
                // characters. Sixteen Chinese characters alone form a 30-byte run, so nC ends at 0
                // and 30 bytes, 15 characters, are kept.
                byte[] strN = new byte[nMaxGBlen];
                Array.Copy(gbBytes, strN, nMaxGBlen);
                text = gb2312.GetString(strN) + "...";
            }
            return text;
        }

        /// <summary>
        /// Both commands share one argument set holding the URL: the main window controller is
        /// asked to show a new window, then the client controller gets ToolBarOpenUrl.
        /// </summary>
        private void CreateNewPage(string url)
        {
            AppCommandArgs cmdArgs = new AppCommandArgs();
            cmdArgs.AddData("url", url);
            AppCommand appCmd = new AppCommand(this, UICommand.ShowNewWindow, cmdArgs);
            _mainWindowController.Send(appCmd);
            appCmd = new AppCommand(this, UICommand.ToolBarOpenUrl, cmdArgs);
            _clientController.Send(appCmd);
        }
        #endregion

        #region main logic
        /// <summary>
        /// 从fav table中获取收藏
        /// </summary>
        private void BindToolStripMenuItem()
        {
            // The reply is asynchronous: the data arrives in OnGetFavDataComplete, dispatched
            // through ClientStaticDefine.UiControl. _hasChange stays true until then, so each
            // mouse-enter before the rebuild sends another request.
            AppCommand appCmd = new AppCommand(ClientStaticDefine.UiControl, UICommand.GetFavData, AppCommandArgs.Empty);
            appCmd.SetCompleteUIHandler(OnGetFavDataComplete, ClientStaticDefine.UiControl);
            _clientController.Send(appCmd);
        }

        /// <summary>
        /// 刷新收藏菜单
        /// </summary>
        private void RefreshToolStripMenuItem(FavDocument favDoc)
        {
            // Rebuilds from scratch, which keeps old entries and their handlers from piling up
            // across refreshes.
            _menuItemFavorite.DropDownItems.Clear();
            //"添加到收藏夹" 
            IToolStripMenuItem addMenuItem = _iUIFactory.CreateToolStripMenuItem("fav-add");
            addMenuItem.Text = ResUtil.GetString(ResEnum.String, "Explorer_MainMenu_Favorite_Add");
            addMenuItem.ShortcutKeys = MainMenuCtrlr.GetShortCutKey(ShortCutKeyFunction.AddToFavorite);
            addMenuItem.Click += delegate(object sender, EventArgs e)
            {
                AddCurrentPageToFav(string.Empty);
            };
            _menuItemFavorite.DropDownItems.Add(addMenuItem.Item);
            //"更多操作"
            IToolStripMenuItem moreMenuItem = _iUIFactory.CreateToolStripMenuItem("fav-more");
            moreMenuItem.Text = ResUtil.GetString(ResEnum.String, "Explorer_MainMenu_Favorite_MoreOperation");
            //"导入收藏"
            IToolStripMenuItem inMenuItem = _iUIFactory.CreateToolStripMenuItem("fav-import");
            inMenuItem.Text = ResUtil.GetString(ResEnum.String, "Explorer_MainMenu_Favorite_ImportFavorite");
            inMenuItem.Click += new EventHandler(OnImportFavoriteClick);
            //"导出收藏"
            IToolStripMenuItem outMenuItem = _iUIFactory.CreateToolStripMenuItem("fav-export");
            outMenuItem.Text = ResUtil.GetString(ResEnum.String, "Explorer_MainMenu_Favorite_ExportFavorite");
            outMenuItem.Click += new EventHandler(OnExportFavoriteClick);
            moreMenuItem.DropDownItems.Add(inMenuItem.Item);
            moreMenuItem.DropDownItems.Add(outMenuItem.Item);
            _menuItemFavorite.DropDownItems.Add(moreMenuItem.Item);
            // With no favorites only the fixed entries remain and export is disabled. _hasChange
            // is left as it was, so the next mouse-enter requests the data again. A null document
            // throws here, and the caller logs the error.
            if (favDoc.ChildItems.Count == 0)
            {
                outMenuItem.Enabled = false;
                return;
            }
            IToolStripSeparator sep = _iUIFactory.CreateToolStripSeparator("fav-sep");
            _menuItemFavorite.DropDownItems.Add(sep.Item);
            IToolStripMenuItem newMenuItem;
            foreach (FavItem child in favDoc.ChildItems)
            {
                newMenuItem = _iUIFactory.CreateToolStripMenuItem(child.ID);
                BindToolStripDropDownItem(newMenuItem, child);
                _menuItemFavorite.DropDownItems.Add(newMenuItem.Item);
            }
            // Reached only after every entry is built; an exception while binding leaves the flag
            // set, so the next mouse-enter retries.
            _hasChange = false;
        }
        /// <summary>
        /// 递归绑定树型菜单
        /// </summary>
        private void BindToolStripDropDownItem(IToolStripMenuItem menuItem, FavItem item)
        {
            // Recursive: each folder builds its own drop-down by calling back for every child, so
            // nesting depth follows the favorites tree. Item types other than Document and Folder
            // get no text or handlers.
            switch (item.ItemType)
            {
                case FavItemType.Document: //文件
                    menuItem.Name = item.ID;
                    menuItem.Text = ResetText(item.Name);
                    menuItem.Tag = item.Url;
                    menuItem.ToolTipText = item.Name + System.Environment.NewLine + item.Url;
                    Uri uri = null;
                    // TryCreate leaves uri null on failure, and only absolute URIs have a host, so
                    // relative or malformed URLs get no icon.
                    Uri.TryCreate(item.Url, UriKind.RelativeOrAbsolute, out uri);
                    if (uri != null && uri.IsAbsoluteUri)
                    {
                        if (_imgList.Images.ContainsKey(uri.Host))
                        {
                            menuItem.Image = _imgList.Images[uri.Host];
                        }
                        else
                        {
                            GetWebSiteLogo(menuItem, uri.Host);
                        }
                    }
                    // The delegate captures this call's item, so each entry opens its own URL.
                    menuItem.Click += delegate(object sender, EventArgs e)
                    {
                        CreateNewPage(item.Url);
                    };
                    break;
                case FavItemType.Folder: //文件夹
                    menuItem.Name = item.ID;
                    menuItem.Text = ResetText(item.Name);
                    menuItem.Image = _imgList.Images["folder"];
                    //- "添加到此目录"
                    IToolStripMenuItem addMenu = _iUIFactory.CreateToolStripMenuItem("fav-addToThisFolder");
                    addMenu.Text = ResUtil.GetString(ResEnum.String, "Explorer_MainMenu_Favorite_AddToThisDir");
                    addMenu.Click += delegate(object sender, EventArgs e)
                    {
                        // Passes the folder's ID as the target, whereas the top-level add entry
                        // passes an empty key.
                        AddCurrentPageToFav(item.ID);
                    };
                    menuItem.DropDownItems.Add(addMenu.Item);
                    //- "打开下级所有网页"
                    IToolStripMenuItem openAllMenu = _iUIFactory.CreateToolStripMenuItem("fav-openAllChildFile");
                    openAllMenu.Text = ResUtil.GetString(ResEnum.String, "Explorer_MainMenu_Favorite_OpenAllInThisDir");
                    openAllMenu.Click += delegate(object sender, EventArgs e)
                    {
                        // Opens one new page for each entry in FavFiles, in enumeration order.
                        foreach (FavItem fileFav in item.ChildItems.FavFiles)
                        {
                            CreateNewPage(fileFav.Url);
                        }
                    };
                    menuItem.DropDownItems.Add(openAllMenu.Item);
                    //- "分割线"
                    if (item.HasChildItem() == false)
                        return;
                    IToolStripSeparator sep = _iUIFactory.CreateToolStripSeparator(string.Empty);
                    menuItem.DropDownItems.Add(sep.Item);
                    //- 递归所有子节点
                    IToolStripMenuItem newMenuItem;
                    foreach (FavItem child in item.ChildItems)
                    {
                        newMenuItem = _iUIFactory.CreateToolStripMenuItem(child.ID);
                        BindToolStripDropDownItem(newMenuItem, child);
                        menuItem.DropDownItems.Add(newMenuItem.Item);
                    }
                    break;
            }
        }

        /// <summary>
        /// 获取logo
        /// </summary>
        private void GetWebSiteLogo(IToolStripMenuItem menuItem, string host)
        {
            // ResUtil may return the logo at once or deliver it later through this callback. Both
            // paths set the item's image and add the logo to the cache under its host only when no
            // entry exists yet, so a second arrival adds no duplicate key. A null logo from the
            // callback is ignored.
            GetWebSiteLogoImageDelegate getImageCallback = delegate(string webHost, Image webLogo)
            {
                if (webLogo == null)
                    return;
                menuItem.Image = webLogo;
                if (!_imgList.Images.ContainsKey(webHost))
                {
                    _imgList.Images.Add(webHost, webLogo);
                }
            };
            Image img = ResUtil.GetWebSiteLogoImage(host, getImageCallback);
            if (img != null)
            {
                menuItem.Image = img;
                if (!_imgList.Images.ContainsKey(host))
                {
                    _imgList.Images.Add(host, img);
                }
            }
        }

        /// <summary>
        /// 把当前页添加到收藏文件夹对应的内存表中
        /// </summary>
        /// <param name="favKey">收藏文件夹标识</param>
        private void AddCurrentPageToFav(string favKey)
        {
            AppCommand appCmd = new AppCommand(this, UICommand.GetCurrentpageInfo, AppCommandArgs.Empty);
            _mainWindowController.Send(appCmd);
            // Read from the command after Send returns, so the main window must fill "pageinfo"
            // during the call.
            PageInformation pageInfo = (PageInformation)appCmd.GetData("pageinfo");
            AppCommandArgs cmdArgs = new AppCommandArgs();
            cmdArgs.AddData("name", pageInfo.PageTitle);
            cmdArgs.AddData("url", pageInfo.PageUrl);
            // An empty selKey comes from the top-level add entry; a folder ID comes from that
            // folder's add-to-this-folder entry.
            cmdArgs.AddData("selKey", favKey);
            appCmd = new AppCommand(ClientStaticDefine.UiControl, UICommand.AddFavorite, cmdArgs);
            _mainWindowController.Send(appCmd);
        }
        #endregion

        #region event handler
        private void OnGetFavDataComplete(Hashtable htRes)
        {
            try
            {
                // as yields null for a missing or differently typed result;
                // RefreshToolStripMenuItem then throws, and the error is logged here.
                FavDocument favDoc = htRes["res"] as FavDocument;
                RefreshToolStripMenuItem(favDoc);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        private void OnImportFavoriteClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand appCmd = new AppCommand(ClientStaticDefine.UiControl, UICommand.ImportFavorite, AppCommandArgs.Empty);
                _mainWindowController.Send(appCmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        private void OnExportFavoriteClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs cmdArgs = new AppCommandArgs();
                AppCommand appCmd = new AppCommand(ClientStaticDefine.UiControl, UICommand.ExportFavorite, cmdArgs);
                _mainWindowController.Send(appCmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region IApp Members
        public void Initialize()
        {
            // The cache must exist before any data arrives, because binding reads it. Menu setup
            // and registration come before the first request.
            _imgList = new ImageList();
            _imgList.Images.Add("folder", ResUtil.GetImage(ResEnum.Icon, "MenuIcons_Favorite_Folder"));

            //menu UI init
            InitFavoriteMenu();
            //data -> UI
            RegisterEvent();
            //default:
            BindToolStripMenuItem();
        }

        #region IEventHandler Members
        /// <summary>
        /// Only the refresh notification is acted on, and only by marking the menu stale; the
        /// rebuild waits for the next mouse-enter.
        /// </summary>
        public void Handle(AppEvent appEvent)
        {
            try
            {
                uint eventId = appEvent.EventID;
                switch (eventId)
                {
                    case UICommand.UINotifyRefreshFavTree:
                        _hasChange = true;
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
        public void Dispose()
        {
            // Undoes RegisterEvent so the controller no longer calls Handle on this instance.
            _clientController.UnregisterEventHandler(this);
        }

        #endregion
        #endregion
    }
}
