/*
 * Shows the user's favorites as a tree inside a side-tab panel, with a toolbar and a context menu,
 * and turns user actions into commands sent to two controllers. Initialize builds the controls,
 * registers for favorite-data-change events and asks for the full favorites document. The
 * completion handler for that request fills the tree. Adding, renaming, deleting and moving items
 * go out as commands, and the tree changes afterward, when Handle receives the resulting
 * data-change package and rebinds, inserts or moves the affected nodes. A node's Name carries the
 * item ID, whose "01" prefix marks a website, and a website node's Tag carries its URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using VelleRa.Common;
using SolsaVio;
using VelleRa.Base;
using VelleRa;
using System.Web;


namespace SyneVex
{
    /// <summary>
    /// Implements IEventHandler so the client controller can deliver FavoriteDataChanged events to
    /// Handle, and IDisposable so Dispose can unregister it. An instance is usable only after
    /// Initialize; until then the controllers, factory and controls are null.
    /// </summary>
    internal class FavoriteSideTab: IEventHandler, IDisposable
    {
        /// <summary>
        /// Win32 vertical-scroll message sent to the tree's window handle for auto-scrolling during
        /// a drag; the two line codes below are its wParam values.
        /// </summary>
        private const int WM_VSCROLL = 0x115;
        private const int SB_LINEUP = 0;    //每次向上滚动一行
        private const int SB_LINEDOWN = 1;  //每次向下滚动一行

        //SendMessage建立一个消息通讯,用于控制滚动条的滚动
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern Int32 SendMessage(IntPtr hwnd, Int32 wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Receives favorite data commands (load, add folder, rename, delete, move), the new-page
        /// request and the event registration.
        /// </summary>
        private VelleRa.Common.IPrimaryController _clientController;
        /// <summary>
        /// Receives main-window commands: the dialogs, the current-page query, the tab hand-off and
        /// minimizing to the tray.
        /// </summary>
        private PrimaryController _mainWindowController;
        private SolsaVio.IUIFactory _uIFactory;
        /// <summary>
        /// Owns the image list the tree uses; website logos are added to it keyed by host, so a
        /// host's logo is loaded once and reused by every node for that host.
        /// </summary>
        private VerticalTabCtrlr _vtc;
        /// <summary>
        /// Read only in CreateNewPage, for the ActiveToHide setting.
        /// </summary>
        private VelleRa.ClientConfigrationMgr _cfgMgr;

        private IPanel _favPanel;
        /// <summary>
        /// Null until Initialize has run InitFavSideBar; the panel holds both the tree and the
        /// toolbar.
        /// </summary>
        public IPanel FavPanel
        {
            get { return _favPanel; }
        }

        private IToolStrip _toolStripFavorite;
        private IToolStripButton _addFavorite;
        private IToolStripDropDownButton _moreFunc;
        private IToolStripLabel _closeFavorite;

        private ITreeView _tvFavorite;
        /// <summary>
        /// Rebuilt when it opens over a node of a different kind; its Tag records the FavItemType
        /// the current items were built for.
        /// </summary>
        private IContextMenuStrip _ctxMenuFav;

        /// <summary>
        /// Only stores the tab controller; the controls are created later in Initialize, because
        /// they need the UI factory passed there.
        /// </summary>
        public FavoriteSideTab(VerticalTabCtrlr vtc)
        {
            _vtc = vtc;
        }

        /// <summary>
        /// Subscribes this instance to FavoriteDataChanged; matching events arrive in Handle, and
        /// Dispose undoes the subscription.
        /// </summary>
        private void RegisterEvent()
        {
            _clientController.RegisterEventUIHandler(new uint[]{
                    AppEvents.FavoriteDataChanged,
                }, this,
                ClientStaticDefine.UiControl);
        }


        /// <summary>
        /// Appends the items for the node's kind to _ctxMenuFav without clearing it, so the caller
        /// must clear it first. In the folder menu, Expand and ExpandAll must stay at indexes 0 and
        /// 1, because OnOpeningContextMenuParams relabels those two indexes when it reuses a cached
        /// menu.
        /// </summary>
        private void InitTreeViewContextMenu(TreeNode node)
        {
            FavItemType type = GetNodeType(node);
            switch (type)
            {
                // Folder menu: the expand pair, then open all, new, delete and rename, then
                // property and refresh, with separators between the groups.
                case FavItemType.Folder:
                    IToolStripMenuItem tsmItemExpand = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripExpand");
                    tsmItemExpand.Click += new EventHandler(OnToolStripMenuItemExpandClick);
                    _ctxMenuFav.Items.Add(tsmItemExpand.Item);
                    IToolStripMenuItem tsmItemExpandAll = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripExpandAll");
                    tsmItemExpandAll.Click += new EventHandler(OnToolStripMenuItemExpandAllClick);
                    _ctxMenuFav.Items.Add(tsmItemExpandAll.Item);
                    // The labels match the node's state when the menu is built: a collapsed folder
                    // offers Expand, an expanded one Collapse. Later openings update them without
                    // a rebuild.
                    if (node.IsExpanded)
                    {
                        tsmItemExpand.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Collapse");
                        tsmItemExpandAll.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_CollapseAll");
                    }
                    else
                    {
                        tsmItemExpand.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Expand");
                        tsmItemExpandAll.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_ExpandAll");
                    }
                    IToolStripSeparator seperator1 = _uIFactory.CreateToolStripSeparator("FavSideTab_ToolStripSeperator1");
                    _ctxMenuFav.Items.Add(seperator1.Item);
                    IToolStripMenuItem tsmItemOpenAll = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripOpenAll");
                    tsmItemOpenAll.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_OpenAll");
                    // Shares the handler of the single Open item; for a folder, that handler opens
                    // each direct child website.
                    tsmItemOpenAll.Click += new EventHandler(OnToolStripMenuItemOpenClick);
                    _ctxMenuFav.Items.Add(tsmItemOpenAll.Item);
                    IToolStripMenuItem tsmItemNew = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripNew");
                    tsmItemNew.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_New");
                    // Uses the toolbar's add handler. It selects the node under the menu, so the
                    // add dialog receives this folder as selKey.
                    tsmItemNew.Click += new EventHandler(OnAddToFavoriteClick);
                    _ctxMenuFav.Items.Add(tsmItemNew.Item);
                    IToolStripMenuItem tsmItemDelete = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripDelete");
                    tsmItemDelete.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Delete");
                    tsmItemDelete.Click += new EventHandler(OnToolStripMenuItemDeleteClick);
                    _ctxMenuFav.Items.Add(tsmItemDelete.Item);
                    IToolStripMenuItem tsmItemRename = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripRename");
                    tsmItemRename.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Rename");
                    tsmItemRename.Click += new EventHandler(OnToolStripMenuItemRenameClick);
                    _ctxMenuFav.Items.Add(tsmItemRename.Item);
                    IToolStripSeparator sepatator2 = _uIFactory.CreateToolStripSeparator("FavSideTab_ToolStripSeperator2");
                    _ctxMenuFav.Items.Add(sepatator2.Item);
                    IToolStripMenuItem tsmItemCut = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripCut");
                    tsmItemCut.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Cut");
                    tsmItemCut.Click += new EventHandler(OnToolStripMenuItemCutClick);
                    tsmItemCut.Visible = false;
                    _ctxMenuFav.Items.Add(tsmItemCut.Item);
                    IToolStripMenuItem tsmItemCopy = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripCopy");
                    tsmItemCopy.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Copy");
                    tsmItemCopy.Click += new EventHandler(OnToolStripMenuItemCopyClick);
                    tsmItemCopy.Visible = false;
                    _ctxMenuFav.Items.Add(tsmItemCopy.Item);
                    IToolStripMenuItem tsmItemPaste = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripPaste");
                    tsmItemPaste.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Paste");
                    tsmItemPaste.Click += new EventHandler(OnToolStripMenuItemPasteClick);
                    tsmItemPaste.Visible = false;
                    _ctxMenuFav.Items.Add(tsmItemPaste.Item);
                    IToolStripSeparator sepatator3 = _uIFactory.CreateToolStripSeparator("FavSideTab_ToolStripSeperator3");
                    sepatator3.Visible = false;
                    _ctxMenuFav.Items.Add(sepatator3.Item);
                    IToolStripMenuItem tsmItemProperty = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripProperty");
                    tsmItemProperty.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Property");
                    tsmItemProperty.Click += new EventHandler(OnToolStripMenuItemPropertyClick);
                    _ctxMenuFav.Items.Add(tsmItemProperty.Item);
                    IToolStripMenuItem tsmItemRefresh = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripRefresh");
                    tsmItemRefresh.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Refresh");
                    tsmItemRefresh.Click += new EventHandler(OnToolStripMenuItemRefreshClick);
                    _ctxMenuFav.Items.Add(tsmItemRefresh.Item);

                    break;
                // Website menu: open, edit, delete, rename, property and refresh. It has no expand
                // pair, so the index 0 and 1 relabeling is done for folders only.
                case FavItemType.Website:
                    IToolStripMenuItem tsmItemOpen = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripOpen");
                    tsmItemOpen.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Open");
                    tsmItemOpen.Click += new EventHandler(OnToolStripMenuItemOpenClick);
                    _ctxMenuFav.Items.Add(tsmItemOpen.Item);
                    IToolStripMenuItem tsmItemEditFav = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripEditFav");
                    tsmItemEditFav.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Edit");
                    tsmItemEditFav.Click += new EventHandler(OnToolStripMenuItemEditClick);
                    _ctxMenuFav.Items.Add(tsmItemEditFav.Item);
                    IToolStripMenuItem tsmItemDel = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripDelete");
                    tsmItemDel.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Delete");
                    tsmItemDel.Click += new EventHandler(OnToolStripMenuItemDeleteClick);
                    _ctxMenuFav.Items.Add(tsmItemDel.Item);
                    IToolStripMenuItem tsmItemRen = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripRename");
                    tsmItemRen.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Rename");
                    tsmItemRen.Click += new EventHandler(OnToolStripMenuItemRenameClick);
                    _ctxMenuFav.Items.Add(tsmItemRen.Item);
                    IToolStripSeparator seperator5 = _uIFactory.CreateToolStripSeparator("FavSideTab_ToolStripSeperator1");
                    _ctxMenuFav.Items.Add(seperator5.Item);
                    IToolStripMenuItem tsmItemCu4t = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripCut");
                    tsmItemCu4t.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Cut");
                    tsmItemCu4t.Click += new EventHandler(OnToolStripMenuItemCutClick);
                    tsmItemCu4t.Visible = false;
                    _ctxMenuFav.Items.Add(tsmItemCu4t.Item);
                    IToolStripMenuItem tsmItemCop4 = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripCopy");
                    tsmItemCop4.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Copy");
                    tsmItemCop4.Click += new EventHandler(OnToolStripMenuItemCopyClick);
                    tsmItemCop4.Visible = false;
                    _ctxMenuFav.Items.Add(tsmItemCop4.Item);
                    IToolStripSeparator sepator6 = _uIFactory.CreateToolStripSeparator("FavSideTab_ToolStripSeperator2");
                    sepator6.Visible = false;
                    _ctxMenuFav.Items.Add(sepator6.Item);
                    IToolStripMenuItem tsmItemPrope = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripProperty");
                    tsmItemPrope.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Property");
                    tsmItemPrope.Click += new EventHandler(OnToolStripMenuItemPropertyClick);
                    _ctxMenuFav.Items.Add(tsmItemPrope.Item);
                    IToolStripMenuItem tsmItemRefr = _uIFactory.CreateToolStripMenuItem("FavSideTab_ToolStripRefresh");
                    tsmItemRefr.Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Refresh");
                    tsmItemRefr.Click += new EventHandler(OnToolStripMenuItemRefreshClick);
                    _ctxMenuFav.Items.Add(tsmItemRefr.Item);

                    break;
                // Not reached through GetNodeType, which returns only Folder or Website.
                default:
                    break;
            }
        }

        /// <summary>
        /// Creates the panel, toolbar, drop-down, context menu and tree, wires every event handler
        /// and puts the tree and toolbar into the panel. It needs _uIFactory and _vtc already set,
        /// so Initialize calls it after assigning the fields.
        /// </summary>
        private void InitFavSideBar()
        {
            _favPanel = _uIFactory.CreatePanel("FavSideTab_Panel");

            //添加ToolStrip
            _toolStripFavorite = _uIFactory.CreateSideTabToolStrip("FavSideTab_ToolStrip");
            // The toolbar add button shares OnAddToFavoriteClick with the folder menu's New item.
            _addFavorite = _uIFactory.CreateToolStripButton("FavSideTab_AddFavorite");
            _addFavorite.Text = "添加收藏";
            // Drop-down holding edit, delete, import and export; its items are enabled or disabled
            // each time it opens.
            _moreFunc = _uIFactory.CreateToolStripDropDownButton("FavSideTab_MoreFunc");
            _moreFunc.Text = "更多操作";
            IToolStripMenuItem tsmItemEditFavorite = _uIFactory.CreateToolStripMenuItem("FavSideTab_EditFavorite");
            tsmItemEditFavorite.Text = "编辑";
            tsmItemEditFavorite.Width = 60;
            IToolStripMenuItem tsmItemDeleteFavorite = _uIFactory.CreateToolStripMenuItem("FavSideTab_DeleteFavorite");
            tsmItemDeleteFavorite.Text = "删除";
            tsmItemDeleteFavorite.Width = 60;
            IToolStripSeparator seperator1 = _uIFactory.CreateToolStripSeparator("FavSideTab_Seperator1"); ;
            seperator1.Width = 60;
            IToolStripMenuItem tsmItemImportFavorite = _uIFactory.CreateToolStripMenuItem("FavSideTab_ImportFavorite");
            tsmItemImportFavorite.Text = "导入收藏";
            tsmItemImportFavorite.Width = 60;
            IToolStripMenuItem tsmItemExportFavorite = _uIFactory.CreateToolStripMenuItem("FavSideTab_ExportFavorite");
            tsmItemExportFavorite.Text = "导出收藏";
            tsmItemExportFavorite.Width = 60;

            // This order fixes the indexes OnMoreFuncDropDownOpening uses: edit 0, delete 1,
            // separator 2, import 3, export 4. Reordering here means updating those indexes.
            _moreFunc.DropDownItems.Add(tsmItemEditFavorite.Item);
            _moreFunc.DropDownItems.Add(tsmItemDeleteFavorite.Item);
            _moreFunc.DropDownItems.Add(seperator1.Item);
            _moreFunc.DropDownItems.Add(tsmItemImportFavorite.Item);
            _moreFunc.DropDownItems.Add(tsmItemExportFavorite.Item);

            _closeFavorite = _uIFactory.CreateToolStripLabel("FavSideTab_CloseFavorite"); ;
            _toolStripFavorite.Items.Add(_addFavorite.Item);
            _toolStripFavorite.Items.Add(_moreFunc.Item);
            _toolStripFavorite.Items.Add(_closeFavorite.Item);

            //添加contextmenu
            _ctxMenuFav = _uIFactory.CreateContextMenuStrip("FavSideTab_ContextMenuStripFavorite");

            //添加TreeView
            _tvFavorite = _uIFactory.CreateTreeView("FavSideTab_TreeViewFavorite");
            // With lines and plus/minus glyphs hidden, folders open and close through
            // OnFavoriteNodeMouseClick or the context menu.
            _tvFavorite.ShowLines = false;
            _tvFavorite.ShowPlusMinus = false;
            _tvFavorite.FullRowSelect = true;
            _tvFavorite.HotTracking = true;
            // Lets the tree accept drags of its own nodes, which the ItemDrag, DragEnter, DragOver
            // and DragDrop handlers below carry out.
            _tvFavorite.AllowDrop = true;
            // Keeps the selected node highlighted while focus is elsewhere, which matters because
            // the toolbar actions work on SelectedNode.
            _tvFavorite.HideSelection = false;
            // The shared list supplies the folder icon, the "app" default and the cached site
            // logos by key.
            _tvFavorite.ImageList = _vtc.SideTabImgList;
            // Assigned once here; the menu has no items until its first Opening event builds them
            // for the node under the cursor.
            _tvFavorite.ContextMenuStrip = _ctxMenuFav;

            _addFavorite.Click += new EventHandler(OnAddToFavoriteClick);
            _moreFunc.DropDownOpening += new EventHandler(OnMoreFuncDropDownOpening);
            tsmItemEditFavorite.Click += new EventHandler(OnToolStripMenuItemEditClick);
            tsmItemDeleteFavorite.Click += new EventHandler(OnToolStripMenuItemDeleteClick);
            tsmItemImportFavorite.Click += new EventHandler(OnImportFavoriteClick);
            tsmItemExportFavorite.Click += new EventHandler(OnExportFavoriteClick);

            // The menu items are built on demand in this handler, per node kind, rather than once.
            _ctxMenuFav.Opening += new System.ComponentModel.CancelEventHandler(OnOpeningContextMenuParams);
            _tvFavorite.NodeMouseClick += new TreeNodeMouseClickEventHandler(OnFavoriteNodeMouseClick);
            _tvFavorite.ItemDrag += new ItemDragEventHandler(OnTreeViewFavoriteItemDrag);
            _tvFavorite.DragEnter += new DragEventHandler(OnTreeViewFavoriteDragEnter);
            _tvFavorite.DragOver += new DragEventHandler(OnTreeViewFavoriteDragOver);
            _tvFavorite.DragDrop += new DragEventHandler(OnTreeViewFavoriteDragDrop);
            _tvFavorite.AfterLabelEdit += new NodeLabelEditEventHandler(OnTreeViewFavoriteAfterLabelEdit);
            _tvFavorite.NodeMouseHover += new TreeNodeMouseHoverEventHandler(OnTreeViewFavoriteNodeMouseHover);

            _favPanel.AddChild(_tvFavorite);
            _favPanel.AddChild(_toolStripFavorite);
            
        }

        /// <summary>
        /// Tries to get a logo for a website node. The image can come back at once as the return
        /// value or later through the delegate. In both cases the node's image keys are set to the
        /// host, and the image is added to the shared list only if that host key is not there yet.
        /// </summary>
        private void GetWebSiteLogo(TreeNode node, string host)
        {
            // Callback for a later delivery. It captures node and host, so it updates the node
            // that asked for the logo even if other nodes were bound in the meantime.
            GetWebSiteLogoImageDelegate getWebSiteLogoImageDelegate = delegate(string webHost, Image webLogo)
            {
                // A null logo leaves the node on the "app" icon that BindTreeNode set.
                if (null == webLogo)
                {
                    return;
                }

                node.ImageKey = host;
                node.SelectedImageKey = host;

                if (!_vtc.SideTabImgList.Images.ContainsKey(host))
                {
                    _vtc.SideTabImgList.Images.Add(webHost, webLogo);
                }
            };

            // A non-null return value means the logo was available right away.
            Image imgIcon = ResUtil.GetWebSiteLogoImage(host, getWebSiteLogoImageDelegate.Invoke);
            if (null != imgIcon)
            {
                node.ImageKey = host;
                node.SelectedImageKey = host;

                if (!_vtc.SideTabImgList.Images.ContainsKey(host))
                {
                    _vtc.SideTabImgList.Images.Add(host, imgIcon);
                }
            }
        }

        /// <summary>
        /// Derives the kind from the node's Name, which holds the item ID. A Name longer than two
        /// characters that starts with "01" is a website; anything else is a folder, including an
        /// empty Name, a Name of exactly "01" and other prefixes. For example, "01x7" gives
        /// Website, "05a1" gives Folder, and a new TreeNode with no Name gives Folder.
        /// </summary>
        private FavItemType GetNodeType(TreeNode node)
        {
            FavItemType type = FavItemType.Folder;
            if (!String.IsNullOrEmpty(node.Name)
                    && (node.Name.Length) > 2)
                {
                    string strTypeCode = node.Name.Substring(0, 2);
                    if ("01"
                        == strTypeCode)
                    {
                        type = FavItemType.Website;
                    }
                    else
                    {
                        type = FavItemType.Folder;
                    }

                }

            return type;
        }

        /// <summary>
        /// Requests the full favorites document. The tree is not touched here but in
        /// OnGetFavDataComplete, which runs when the command completes. Called at start-up, for
        /// DataInit events and by the Refresh menu item.
        /// </summary>
        private void BindTreeView()
        {
            AppCommand command = new AppCommand(ClientStaticDefine.UiControl, FavCommands.GetFavDocument, AppCommandArgs.Empty);
            command.SetCompleteUIHandler(OnGetFavDataComplete, ClientStaticDefine.UiControl);
            _clientController.Send(command);
        }


        /// <summary>
        /// Replaces the whole tree with the document's top-level items and, through BindTreeNode,
        /// all their descendants. BeginUpdate suppresses repainting during the rebuild, and the
        /// finally makes EndUpdate run even if binding throws; without it the tree would stay
        /// frozen.
        /// </summary>
        private void RefreshTreeView(FavDocument favDoc)
        {
            _tvFavorite.BeginUpdate();
            try
            {
            _tvFavorite.Nodes.Clear();
            foreach (FavItem item in favDoc.ChildItems)
            {
                TreeNode node = new TreeNode();
                BindTreeNode(node,item);
                _tvFavorite.Nodes.Add(node);

            }

            }
            finally
            {
                _tvFavorite.EndUpdate();
            }

            
        }

        /// <summary>
        /// Fills a node from an item, recursing for folders. It clears the node's children first,
        /// so rebinding an existing node replaces its subtree instead of adding a second copy. Name
        /// receives the item ID, which the Find lookups and GetNodeType rely on.
        /// </summary>
        private void BindTreeNode(TreeNode node, FavItem item)
        {
            node.Nodes.Clear();
            node.Text = item.Name;
            node.Name = item.ID;
            switch (item.ItemType)
            {
                case FavItemType.Folder:
                    node.ImageKey = "MenuIcons_Favorite_Folder";
                    node.SelectedImageKey = "MenuIcons_Favorite_Folder";
                    foreach (FavItem childItem in item.ChildItems)
                    {
                        TreeNode subNode = new TreeNode();
                        BindTreeNode(subNode,childItem);
                        node.Nodes.Add(subNode);

                    }
                    break;
                case FavItemType.Website:
                    // CreateNewPage sends the URL stored in Tag.
                    node.Tag = item.Url;
                    Uri urlIns = null;

                    // TryCreate with RelativeOrAbsolute also succeeds for a relative string, so
                    // IsAbsoluteUri is checked below. A relative or unparsable URL keeps the "app"
                    // icon because it has no host to look up.
                    Uri.TryCreate(item.Url, UriKind.RelativeOrAbsolute, out urlIns);

                    // Default icon, kept unless a logo for the host is found.
                    node.ImageKey = "app";
                    node.SelectedImageKey = "app";
                    if (null != urlIns && urlIns.IsAbsoluteUri)
                    {
                        // A logo already cached for this host is reused by its key; otherwise one
                        // is requested, and it may replace the "app" icon later.
                        if (_vtc.SideTabImgList.Images.ContainsKey(urlIns.Host))
                        {
                            node.ImageKey = urlIns.Host;
                            node.SelectedImageKey = urlIns.Host;
                        }
                        else
                        {
                            GetWebSiteLogo(node, urlIns.Host);
                        }
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebinds the existing node with this item's ID, searching the whole tree. Find returns an
        /// array and [0] expects a match; if there is none, the exception reaches Handle, which
        /// logs it.
        /// </summary>
        private void RefreshTreeNode(FavItem item)
        {
            TreeNode node = _tvFavorite.Nodes.Find(item.ID, true)[0];
            BindTreeNode(node, item);
        }

        /// <summary>
        /// Opens the URL of a website node. The same url argument goes first to the main window as
        /// FavToTab, then to the client controller to create a temporary page. If the ActiveToHide
        /// setting is on, the main window is then asked to minimize to the tray.
        /// </summary>
        private void CreateNewPage(TreeNode node)
        {
            AppCommandArgs commandArgs = new AppCommandArgs();
            commandArgs.AddData("url", (string)(node.Tag));

            AppCommand command = new AppCommand(this, MainWindowCommands.FavToTab, commandArgs);
            _mainWindowController.Send(command);

            command = new AppCommand(this, TabScreenCommands.CreateNewTemporaryPage, commandArgs);
            _clientController.Send(command);

            if (_cfgMgr.GenernalSettingMgr.ActiveToHide)
            {
                AppCommand ac = new AppCommand(this, MainWindowCommands.MinToTray, AppCommandArgs.Empty);
                _mainWindowController.Send(ac);
            }

        }

        /// <summary>
        /// Opens the add dialog prefilled with the current page. The page info is read from the
        /// same command object right after Send, so this relies on Send having stored "pageinfo" on
        /// it. selKey is the selected node's Name, or empty when nothing is selected.
        /// </summary>
        private void ShowAddFavDlg()
        {
            AppCommand command = new AppCommand(this, MainWindowCommands.GetCurrentWebPageInfo, AppCommandArgs.Empty);
            _mainWindowController.Send(command);

            // If "pageinfo" is missing, pageInfo is null and reading PageTitle throws; the calling
            // click handler logs the exception.
            PageInformation pageInfo = (PageInformation)command.GetData("pageinfo");

            AppCommandArgs commandArgs = new AppCommandArgs();
            commandArgs.AddData("name", pageInfo.PageTitle);
            commandArgs.AddData("url", pageInfo.PageUrl);
            commandArgs.AddData("selKey", _tvFavorite.SelectedNode == null ? String.Empty : _tvFavorite.SelectedNode.Name);
            command = new AppCommand(ClientStaticDefine.UiControl, MainWindowCommands.FavShowEditDlg, commandArgs);
            _mainWindowController.Send(command);
        }

        /// <summary>
        /// Sends the same dialog command as adding, but with only the selected node's key. It needs
        /// a selected node; with none, the exception is caught and logged by the click handler.
        /// </summary>
        private void ShowEditFavDlg()
        {
            string key = _tvFavorite.SelectedNode.Name;
            AppCommandArgs commandArgs = new AppCommandArgs();
            commandArgs.AddData("key", key);
            AppCommand command = new AppCommand(ClientStaticDefine.UiControl, MainWindowCommands.FavShowEditDlg, commandArgs);
            _mainWindowController.Send(command);
        }

        /// <summary>
        /// Asks for the selected item to be deleted; the node leaves the tree later, through the
        /// Delete data-change event. SelectedNode must be set.
        /// </summary>
        private void DeleteFavNode()
        {

            AppCommandArgs commandArgs = new AppCommandArgs();
            commandArgs.AddData("key", _tvFavorite.SelectedNode.Name);
            AppCommand command = new AppCommand(ClientStaticDefine.UiControl, FavCommands.DeleteFavItem, commandArgs);
            _clientController.Send(command);
        }

        private string _copyNode;

        
        private void SetTreeNodeStyleForCut(TreeNode node)
        {

        }
        private bool CutTreeNode()
        {
            if (CopyTreeNode())
            {
                SetTreeNodeStyleForCut(_tvFavorite.SelectedNode);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Stores the selected node's key and returns true; returns false when nothing is selected.
        /// </summary>
        private bool CopyTreeNode()
        {
            if (null == _tvFavorite.SelectedNode)
            {
                return false;
            }
            _copyNode = _tvFavorite.SelectedNode.Name;
            return true;
        }

        /// <summary>
        /// Same pattern as ShowEditFavDlg, but opens the property dialog for the selected node.
        /// </summary>
        private void ShowPropertyDlg()
        {
            string key = _tvFavorite.SelectedNode.Name;
            AppCommandArgs commandArgs = new AppCommandArgs();
            commandArgs.AddData("key", key);
            AppCommand command = new AppCommand(ClientStaticDefine.UiControl, MainWindowCommands.FavShowPropertyDlg, commandArgs);
            _mainWindowController.Send(command);
        }

        /// <summary>
        /// Decides whether a dragged node may land at pt, given in tree client coordinates. It
        /// refuses points outside the tree, a drop onto the node itself and a drop onto any of its
        /// descendants, which would put a folder inside itself. A null destNode, meaning empty
        /// space inside the tree, is allowed and stands for the top level.
        /// </summary>
        private  bool IfCanDrop(TreeNode srcNode, TreeNode destNode, Point pt)
        {
            if (!_tvFavorite.ClientRectangle.Contains(pt))
            {
                return false;
            }

            if (null != destNode)
            {
                // Find with searchAllChildren set to true searches the source's whole subtree; a
                // match means the target lies below the source.
                if (srcNode.Name == destNode.Name || srcNode.Nodes.Find(destNode.Name, true).Length > 0)
                {
                    return false;
                }
            }

            return true;
           
        }

        /// <summary>
        /// Applies an Insert, Update or Delete package to a single node. For Insert, favID stays
        /// empty, so nothing is removed; for the other two, nodes with that ID are removed first.
        /// The rebuilt node is then inserted at favItem.Index, either within its parent or at the
        /// top level.
        /// </summary>
        private void RefreshTreeNodeForDataChange(FavDataChangePkg dataPkg)
        {
            _tvFavorite.BeginUpdate();
            try
            {
            string favID = String.Empty;
            
            //新增收藏数据
            FavItem favItem = dataPkg.Value as FavItem;
            if (dataPkg.CommandType!= FavDataChangeCmdType.Insert)
                favID = favItem.ID;
            // An item with a parent goes among that parent's children. The parent node must
            // already exist; otherwise [0] throws and Handle logs the exception.
            if (null != favItem.ParentItem)
            {
                //이 노드가 다른 노드의 하부 파라메터
                TreeNode parentNode = _tvFavorite.Nodes.Find(favItem.ParentItem.ID, true)[0];
                // Find with false searches only the parent's direct children, which is where the
                // item sits.
                foreach (TreeNode node in String.IsNullOrEmpty(favID) ? new TreeNode[0] : parentNode.Nodes.Find(favID, false))
                {
                    node.Remove();  //원래 노드 삭제
                }
                {
                    TreeNode chNode = new TreeNode();
                    BindTreeNode(chNode, favItem);  //새로운 노드 파라메터 설정

                    // Inserting at Index puts the node at the position the data model gives among
                    // its siblings.
                    parentNode.Nodes.Insert(favItem.Index, chNode); //지정된 색인선상입력
                }
            }
            else
            {
                //이 노드가 최상위 노드
                foreach (TreeNode node in String.IsNullOrEmpty(favID) ? new TreeNode[0] : _tvFavorite.Nodes.Find(favID, true))
                {
                    // At the top level, the earlier removal searched the whole tree for the ID.
                    node.Remove();  //원래 노드 삭제
                }
                // A top-level item is reinserted only while it still belongs to a document.
                if (null != favItem.Document)
                {
                    TreeNode chNode = new TreeNode();
                    BindTreeNode(chNode, favItem);  //새로운 노드 파라메터 설정

                    _tvFavorite.Nodes.Insert(favItem.Index, chNode); //지정된 색인선상입력
                }
            }

            }
            finally
            {
                _tvFavorite.EndUpdate();
            }
        }

        /// <summary>
        /// Moves the existing node object to its new parent and position, keeping its subtree, text
        /// and icons. The node must be removed before it is inserted, because a TreeNode can belong
        /// to only one collection at a time.
        /// </summary>
        private void RefreshTreeNodeForMove(FavDataChangePkg dataPkg)
        {
            _tvFavorite.BeginUpdate();
            try
            {
            FavItem favItem = dataPkg.Value as FavItem;
            // The node is looked up by ID across the whole tree, before it is detached.
            TreeNode moveNode = _tvFavorite.Nodes.Find(favItem.ID, true)[0];
            //下面的代码移动了节点
            moveNode.Remove();

            // An item with no parent has moved to the top level.
            if (null == favItem.ParentItem)
            {
                //이 노드는 최상위 노드
                _tvFavorite.Nodes.Insert(favItem.Index, moveNode); //지정된 색인선상입력
            }
            else
            {
                // The new parent must already be in the tree, or [0] throws and Handle logs the
                // exception.
                TreeNode destNode = _tvFavorite.Nodes.Find(favItem.ParentItem.ID, true)[0];
                destNode.Nodes.Insert(favItem.Index, moveNode); //지정된 색인선상입력
            }

            }
            finally
            {
                _tvFavorite.EndUpdate();
            }
        }

       
        #region Event Handlers
        /// <summary>
        /// Completion handler for BindTreeView, with the document under "res". Errors are logged
        /// and not rethrown.
        /// </summary>
        private void OnGetFavDataComplete(Hashtable htRes)
        {
            try
            {
                FavDocument favDoc = htRes["res"] as FavDocument;
                RefreshTreeView(favDoc);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        // Handles the Opening event of the contextMenuTab control.
        // Allows or cancels the display of context menu.
        // @param sender  The source of the event.
        // @param e       A System.ComponentModel.CancelEventArgs that contains the event data.
        private void OnOpeningContextMenuParams(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The menu's top-left screen position is converted to tree coordinates to find the
                // node the menu was opened over; the menu item handlers repeat the same
                // conversion.
                Point tempPoint = _tvFavorite.PointToClient(new Point(_ctxMenuFav.Left, _ctxMenuFav.Top));
                TreeNode selectNode = _tvFavorite.GetNodeAt(tempPoint);
                // Opening over empty space is canceled, so no menu appears there.
                if (null == selectNode)
                {
                    e.Cancel = true;
                    return;
                }

                FavItemType type = GetNodeType(selectNode);

                // A menu built for the same kind is reused. For folders, only the first two labels
                // are refreshed to match the node's state. Example: a menu built over a collapsed
                // folder, later opened over an expanded one, switches items 0 and 1 to Collapse
                // and CollapseAll.
                if (null != _ctxMenuFav.Tag && ((FavItemType)_ctxMenuFav.Tag) == type)
                {
                    if (type == FavItemType.Folder)
                    {
                        if (selectNode.IsExpanded)
                        {
                            _ctxMenuFav.Items[0].Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Collapse");
                            _ctxMenuFav.Items[1].Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_CollapseAll");
                        }
                        else
                        {
                            _ctxMenuFav.Items[0].Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_Expand");
                            _ctxMenuFav.Items[1].Text = ResUtil.GetString(ResEnum.Brinovik3_Client, "Favorite_ExpandAll");
                        }

                    }
                    return;
                }

                // On a kind change or the first opening, the menu is cleared and rebuilt, and its
                // kind is recorded. Initialize builds a folder menu but leaves Tag null, so the
                // first opening still rebuilds it.
                _ctxMenuFav.Items.Clear();

                InitTreeViewContextMenu(selectNode);

                _ctxMenuFav.Tag = type;

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #region Event Handlers for ContextMenuStrip
        // Handles the Click event of the toolStripMenuItemExpand control.
        // @param sender  The source of the event.
        // @param e       An System.EventArgs that contains the event data.
        private void OnToolStripMenuItemExpandClick(Object sender, EventArgs e)
        {
            try
            {
                Point tempPoint = _tvFavorite.PointToClient(new Point(_ctxMenuFav.Left, _ctxMenuFav.Top));
                TreeNode selectNode = _tvFavorite.GetNodeAt(tempPoint);
                if (null == selectNode)
                {
                    return;
                }
                if (selectNode.IsExpanded)
                {
                    // Collapse(true) folds only this folder and keeps its subfolders' expanded
                    // state, so reopening it shows them as they were.
                    selectNode.Collapse(true);
                }
                else
                {
                    selectNode.Expand();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        // Handles the Click event of the toolStripMenuItemExpandAll control.
        // @param sender  The source of the event.
        // @param e       An System.EventArgs that contains the event data.
        private void OnToolStripMenuItemExpandAllClick(Object sender, EventArgs e)
        {
            try
            {
                Point tempPoint = _tvFavorite.PointToClient(new Point(_ctxMenuFav.Left, _ctxMenuFav.Top));
                TreeNode selectNode = _tvFavorite.GetNodeAt(tempPoint);
                if (null == selectNode)
                {
                    return;
                }
                if (selectNode.IsExpanded)
                {
                    // Collapse(false) also collapses every descendant, matching the ExpandAll
                    // branch.
                    selectNode.Collapse(false);
                }
                else
                {
                    selectNode.ExpandAll();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        // Handles the Click event of the toolStripMenuItemOpen control.
        // @param sender  The source of the event.
        // @param e       An System.EventArgs that contains the event data.
        private void OnToolStripMenuItemOpenClick(Object sender, EventArgs e)
        {
            try
            {
                Point tempPoint = _tvFavorite.PointToClient(new Point(_ctxMenuFav.Left, _ctxMenuFav.Top));
                TreeNode selectNode = _tvFavorite.GetNodeAt(tempPoint);
                if (null == selectNode)
                {
                    return;
                }

                // A website opens itself. A folder opens each direct child that is a website and
                // skips subfolders and their contents.
                FavItemType type = GetNodeType(selectNode);
                switch (type)
                {
                    case FavItemType.Website:
                        CreateNewPage(selectNode);
                        break;
                    case FavItemType.Folder:
                        foreach (TreeNode node in selectNode.Nodes)
                        {
                            if (FavItemType.Website == GetNodeType(node))
                            {
                                CreateNewPage(node);
                            }

                        }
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

        //增加到收藏夹
        private void OnAddToFavoriteClick(Object sender, EventArgs e)
        {
            try
            {
                // Serves both the toolbar button and the folder menu's New item. If a node lies
                // under the menu's last position, it becomes the selection whose key the dialog
                // receives.
                Point tempPoint = _tvFavorite.PointToClient(new Point(_ctxMenuFav.Left, _ctxMenuFav.Top));
                TreeNode selectNode = _tvFavorite.GetNodeAt(tempPoint);
                if (null != selectNode)
                {
                    _tvFavorite.SelectedNode = selectNode;
                }
                ShowAddFavDlg();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Asks for confirmation before reading the menu position. If no node is under it, or the
        /// toolbar item was used, the current SelectedNode is deleted.
        /// </summary>
        private void OnToolStripMenuItemDeleteClick(Object sender, EventArgs e)
        {
            try
            {
                IMessageBox messageBox = _uIFactory.CreateMessageBox("msgbox1");
                DialogResult res = messageBox.Show("提示", "您确认要删除此收藏信息吗？", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (DialogResult.OK !=  res)
                {
                    return;
                }
                Point tempPoint = _tvFavorite.PointToClient(new Point(_ctxMenuFav.Left, _ctxMenuFav.Top));
                TreeNode selectNode = _tvFavorite.GetNodeAt(tempPoint);
                if (null != selectNode && !_moreFunc.DropDown.Items.Contains(sender as ToolStripItem))
                {
                    _tvFavorite.SelectedNode = selectNode;
                }

                // Deletes SelectedNode however it was chosen; with nothing selected, the exception
                // is logged below.
                DeleteFavNode();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Starts in-place editing of the node under the menu. LabelEdit is switched on here and
        /// off again in OnTreeViewFavoriteAfterLabelEdit.
        /// </summary>
        private void OnToolStripMenuItemRenameClick(Object sender, EventArgs e)
        {
            try
            {
                Point tempPoint = _tvFavorite.PointToClient(new Point(_ctxMenuFav.Left, _ctxMenuFav.Top));
                TreeNode selectNode = _tvFavorite.GetNodeAt(tempPoint);
                if (null == selectNode)
                {
                    return;
                }
                _tvFavorite.SelectedNode = selectNode;
                _tvFavorite.LabelEdit = true;
                _tvFavorite.SelectedNode.BeginEdit();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// An empty label shows an error and reopens the editor. A null label (edit ended with no
        /// change) falls back to the localized new-folder name. A node with no Name is treated as a
        /// new folder and created under its parent (an empty key means the root); otherwise the
        /// existing item is renamed unless the label is null. The tree text is not changed here and follows the data-change
        /// event.
        /// </summary>
        private void OnTreeViewFavoriteAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {

                // An empty label is refused, and editing restarts on the same node with LabelEdit
                // turned back on.
                if (String.Empty == e.Label)
            {
                IMessageBox messageBox = _uIFactory.CreateMessageBox("msgbox1");
                if (DialogResult.OK == messageBox.Show("提示", "文件夹名称不能为空！", MessageBoxButtons.OK, MessageBoxIcon.Stop))
                {
                        _tvFavorite.LabelEdit = true;
                        e.Node.BeginEdit();
                        return;
                    }
            }
                // Switched off again, so a later click on a label does not start another edit.
                _tvFavorite.LabelEdit = false;

                // Name used when the edit ended without a label, which applies only to the
                // new-folder branch below.
                string name = ResUtil.GetString(ResEnum.Brinovik3_Client, "Rss_NewFolder");
                if (null != e.Label)
                {
                    name = e.Label;
                }
                string srcKey = e.Node.Name;
                // An empty parentKey places the new folder at the top level.
                string parentKey = null == e.Node.Parent ? String.Empty : e.Node.Parent.Name;

                if (string.IsNullOrEmpty(srcKey))
            {
                //创建新文件夹
                AppCommandArgs commandArgs = new AppCommandArgs();
                    commandArgs.AddData("key", parentKey);
                    commandArgs.AddData("favType", "0");
                commandArgs.AddData("name", name);

                AppCommand command = new AppCommand(this, FavCommands.AddFavFolder, commandArgs);
                _clientController.Send(command);
            }
            else if (null != e.Label)
            {
                    //修改favitem名称
                AppCommandArgs commandArgs = new AppCommandArgs();
                    // The rename is sent only when there is a label, so closing an edit on an
                    // existing item without a change sends nothing.
                    commandArgs.AddData("srcKey", srcKey);
                commandArgs.AddData("name", name);

                AppCommand command = new AppCommand(this, FavCommands.EditFavItemName, commandArgs);
                _clientController.Send(command);
            }
                // Ends the edit with cancel set, so the control drops the text that was typed.
                e.Node.EndEdit(true);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnToolStripMenuItemCutClick(Object sender, EventArgs e)
        {
            try
            {
                CutTreeNode();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnToolStripMenuItemCopyClick(Object sender, EventArgs e)
        {
            try
            {
                CopyTreeNode();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnToolStripMenuItemPasteClick(Object sender, EventArgs e)
        {
            
        }

        private void OnToolStripMenuItemPropertyClick(Object sender, EventArgs e)
        {
            try
            {
                Point screenPoint = new Point(_ctxMenuFav.Left, _ctxMenuFav.Top);
                Point tempPoint = _tvFavorite.PointToClient(screenPoint);
                TreeNode selectNode = _tvFavorite.GetNodeAt(tempPoint);
                if (null == selectNode)
                {
                    return;
                }
                _tvFavorite.SelectedNode = selectNode;
                ShowPropertyDlg();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Refresh reloads the whole document rather than a single node.
        /// </summary>
        private void OnToolStripMenuItemRefreshClick(Object sender, EventArgs e)
        {
            try
            {
                BindTreeView();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Serves both the toolbar drop-down and the website menu. Either way it reads the context
        /// menu's last position; a node found there becomes the selection, and otherwise the
        /// current selection is edited.
        /// </summary>
        private void OnToolStripMenuItemEditClick(Object sender, EventArgs e)
        {
            try
            {
                Point tempPoint = _tvFavorite.PointToClient(new Point(_ctxMenuFav.Left, _ctxMenuFav.Top));
                TreeNode selectNode = _tvFavorite.GetNodeAt(tempPoint);
                if (null != selectNode)
                {
                    _tvFavorite.SelectedNode = selectNode;
                }
                ShowEditFavDlg();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Sets the drop-down items just before it shows. Edit and delete need a selection. Export
        /// is enabled when something is selected or the tree has any node. Import is left as it is.
        /// </summary>
        private void OnMoreFuncDropDownOpening(Object sender, EventArgs e)
        {
            try
            {
                if (null == _tvFavorite.SelectedNode)
                {
                    _moreFunc.DropDown.Items[0].Enabled = false;
                    _moreFunc.DropDown.Items[1].Enabled = false;
                    // Example: with no selection and an empty tree, edit, delete and export are
                    // disabled. With no selection and three top-level nodes, export is enabled and
                    // edit and delete stay disabled.
                    if (_tvFavorite.Nodes.Count == 0)
                    {
                        _moreFunc.DropDown.Items[4].Enabled = false;
                    }
                    else
                    {
                        _moreFunc.DropDown.Items[4].Enabled = true;
                    }
                }
                else
                {
                    _moreFunc.DropDown.Items[0].Enabled = true;
                    _moreFunc.DropDown.Items[1].Enabled = true;
                    _moreFunc.DropDown.Items[4].Enabled = true;
                }

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnImportFavoriteClick(Object sender, EventArgs e)
        {
            try
            {
                // Opens the import dialog; no tree state is passed with it.
                AppCommand command = new AppCommand(ClientStaticDefine.UiControl, MainWindowCommands.FavShowImportDlg, AppCommandArgs.Empty);
                _mainWindowController.Send(command);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnExportFavoriteClick(Object sender, EventArgs e)
        {
            try
            {
                // The export request carries an empty set of arguments.
                AppCommandArgs commandArgs = new AppCommandArgs();
                
                AppCommand command = new AppCommand(ClientStaticDefine.UiControl, MainWindowCommands.FavShowExportDlg, commandArgs);
                _mainWindowController.Send(command);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Any mouse button selects the clicked node, so a right-click also moves the selection.
        /// Only the left button then acts: a folder toggles as the Expand menu item does, and a
        /// website opens as a new page.
        /// </summary>
        private void OnFavoriteNodeMouseClick(Object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                _tvFavorite.SelectedNode = e.Node;
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                TreeNode selectedNode = e.Node;
                FavItemType type = GetNodeType(selectedNode);
                switch (type)
                {
                    case FavItemType.Folder:
                        if (selectedNode.IsExpanded)
                        {
                            selectedNode.Collapse(true);
                        }
                        else
                        {
                            selectedNode.Expand();
                        }
                        break;
                    case FavItemType.Website:
                        CreateNewPage(selectedNode);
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

        private void OnTreeViewFavoriteNodeMouseHover(Object sender, TreeNodeMouseHoverEventArgs e)
        {
            try
            {
                // Once any node has been hovered, the tree shows a hand cursor.
                _tvFavorite.Cursor = System.Windows.Forms.Cursors.Hand;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// Starts the drag with the TreeNode itself as data and only Move allowed; DragOver and
        /// DragDrop read it back with GetData(typeof(TreeNode)).
        /// </summary>
        private void OnTreeViewFavoriteItemDrag(Object sender, ItemDragEventArgs e)
        {
            try
            {
                //仅仅允许鼠标左键拖拽
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                _tvFavorite.DoDragDrop((TreeNode)e.Item, DragDropEffects.Move);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnTreeViewFavoriteDragEnter(Object sender, DragEventArgs e)
        {
            try
            {
                // Accepts the drag on entry; DragOver then narrows the effect as the cursor moves.
                e.Effect = e.AllowedEffect;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnTreeViewFavoriteDragOver(Object sender, DragEventArgs e)
        {
            try
            {
                // DragEventArgs gives screen coordinates, so they are converted to tree client
                // coordinates before the hit test.
                Point tempPoint = _tvFavorite.PointToClient(new Point(e.X, e.Y));
                //获取目标节点,如果拖放到空节点上,返回值是null
                TreeNode destNode = _tvFavorite.GetNodeAt(tempPoint);
                // Auto-scroll band of 8 pixels at each edge, one line per DragOver event. Example:
                // with a client height of 300, a Y of 295 gives a distance of 5 and scrolls down,
                // and a Y of 4 scrolls up.
                if (Math.Abs(_tvFavorite.ClientRectangle.Height - tempPoint.Y) < 8)
                {
                    SendMessage(//让TreeView向下滚动
                        _tvFavorite.Handle,
                        WM_VSCROLL,
                        new IntPtr(SB_LINEDOWN),
                        IntPtr.Zero);
                }
                if (Math.Abs(tempPoint.Y) < 8)
                {
                    SendMessage(//让TreeView向上滚动
                        _tvFavorite.Handle,
                        WM_VSCROLL,
                        new IntPtr(SB_LINEUP),
                        IntPtr.Zero);
                }
                // The effect shown under the cursor follows IfCanDrop, so the no-drop cursor
                // appears over the node itself, over its descendants and outside the tree.
                if (IfCanDrop((TreeNode)e.Data.GetData(typeof(TreeNode)), destNode, tempPoint))
                {
                    e.Effect = e.AllowedEffect;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Sends a move request instead of moving the node; the tree changes only when the Move
        /// data-change event reaches RefreshTreeNodeForMove. The check is repeated because the drop
        /// point can differ from the last DragOver.
        /// </summary>
        private void OnTreeViewFavoriteDragDrop(Object sender, DragEventArgs e)
        {
            try
            {
                Point tempPoint = _tvFavorite.PointToClient(new Point(e.X, e.Y));
                //获取目标节点,如果拖放到空节点上,返回值是null
                TreeNode destNode = _tvFavorite.GetNodeAt(tempPoint);
                // The dragged node is the one placed in the data object by
                // OnTreeViewFavoriteItemDrag.
                TreeNode srcNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if (!IfCanDrop(srcNode, destNode, tempPoint))
                {
                    return;
                }

                AppCommandArgs commandArgs = new AppCommandArgs();
                commandArgs.AddData("srcKey", srcNode.Name);
                // Target folder key: empty space means the top level; a website target means its
                // parent folder, or the top level for a top-level site; a folder target means
                // inside that folder. Example: dropping onto a site inside folder "05a1" sends
                // destKey "05a1".
                if (null == destNode)
                {
                    commandArgs.AddData("destKey", String.Empty);
                }
                else
                {
                    if (GetNodeType(destNode) == FavItemType.Website)
                    {
                        if (null == destNode.Parent)
                        {
                            commandArgs.AddData("destKey", String.Empty);
                        }
                        else
                        {
                            commandArgs.AddData("destKey", destNode.Parent.Name);
                        }
                    }
                    else
                    {
                        commandArgs.AddData("destKey", destNode.Name);
                    }
                }
                AppCommand command = new AppCommand(this, FavCommands.MoveFavItem, commandArgs);
                _clientController.Send(command);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion


        #region IEventHandler 成员

        //发生事件的处理
        private void OnFavDataChanged(FavDataChangePkg dataPkg)
        {
            // Dispatches by change type. Insert, Update and Delete share one handler, which tells
            // them apart by whether the ID is removed first. DataInit reloads everything through a
            // new document request.
            switch (dataPkg.CommandType)
            {
                case FavDataChangeCmdType.DataInit:
                    BindTreeView();
                    break;
                case FavDataChangeCmdType.Insert:
                    RefreshTreeNodeForDataChange(dataPkg);  //刷新节点
                    break;
                case FavDataChangeCmdType.Update:
                    RefreshTreeNodeForDataChange(dataPkg);  //刷新节点
                    break;
                case FavDataChangeCmdType.Delete:
                    RefreshTreeNodeForDataChange(dataPkg);  //删除节点
                    break;
                case FavDataChangeCmdType.EditFavItem:
                    // An edit result can be a whole document, which rebuilds the tree, or a single
                    // item, which rebinds only that item's node.
                    if (dataPkg.Value is FavDocument)
                    {
                        RefreshTreeView((FavDocument)dataPkg.Value);
                    }
                    else
                    {
                        RefreshTreeNode((FavItem)dataPkg.Value);
                    }
                    break;
                case FavDataChangeCmdType.Move:
                    RefreshTreeNodeForMove(dataPkg);    //移动节点
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Call this once before use; the order matters. The fields come first because
        /// InitFavSideBar uses the factory, and the controls must exist before
        /// InitTreeViewContextMenu fills _ctxMenuFav. The empty TreeNode has no Name, so a folder
        /// menu is built. Registration happens before the initial load request.
        /// </summary>
        public void Initialize(PrimaryController mainWindowController,
                                IPrimaryController clientController,
                                SolsaVio.IUIFactory factory,
                                VelleRa.ClientConfigrationMgr cfgMgr)
        {
            _mainWindowController = mainWindowController;
            _clientController = clientController;
            _uIFactory = factory;
            _cfgMgr = cfgMgr;
            InitFavSideBar();
            InitTreeViewContextMenu(new TreeNode());
            RegisterEvent();
            BindTreeView();
        }

        /// <summary>
        /// Entry point for registered events; only FavoriteDataChanged is acted on. Any exception
        /// while updating the tree is logged with its message only, and the tree stays as far as
        /// the update got.
        /// </summary>
        public void Handle(AppEvent appEvent)
        {
            try
            {
                switch (appEvent.EventID)
                {
                    case AppEvents.FavoriteDataChanged:
                        // The package travels under "res". A missing or differently typed value
                        // becomes null, and the resulting exception in OnFavDataChanged is logged
                        // below.
                        FavDataChangePkg favData = appEvent.EventArgs.GetData("res") as FavDataChangePkg;
                        OnFavDataChanged(favData);
                        break;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.Message);
            }
        }

        /// <summary>
        /// Unregisters this handler, so no further data-change events reach Handle.
        /// </summary>
        public void Dispose()
        {
            _clientController.UnregisterEventHandler(this);
        }
        #endregion

    }


}
