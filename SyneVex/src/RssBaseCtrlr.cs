/*
 * Builds and runs the RSS side tab: a panel holding a tool strip and a tree of RSS items, plus a
 * context menu that is rebuilt for each node it opens on. After construction with the vertical tab
 * controller, Initialize must run once. It builds the controls, registers for RssSideBarChange
 * events and requests the current RSS document, whose completion handler fills the tree on the UI
 * thread. Most user actions send AppCommands to the client or main-window controller instead of
 * changing the tree themselves, and the resulting changes come back through Handle, which adds,
 * updates, removes or moves nodes. Each node keeps the RssItem ID in TreeNode.Name and the RssItem
 * in Tag, and lookups and command keys rely on that pairing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Runtime.InteropServices;

using VelleRa;
using SolsaVio;
using VelleRa.Common;
using VelleRa.Base;

namespace SyneVex
{
    /// <summary>
    /// Implements IEventHandler so the client controller can deliver RssSideBarChange events to
    /// Handle, and IDisposable so Dispose can unregister it again.
    /// </summary>
    class RssBaseCtrlr : IEventHandler, IDisposable
    {
        /// <summary>
        /// Win32 SendMessage through the ANSI entry point. Within this class the drag-over handler
        /// uses it to send WM_VSCROLL to the tree's window handle, scrolling one line per call
        /// while an item is dragged near an edge.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public extern static int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Standard Win32 vertical-scroll message; its wParam picks the action, here one of the two
        /// SB_ codes below, which scroll one line up or down.
        /// </summary>
        private const int WM_VSCROLL = 0x0115;
        private const int SB_LINEUP = 0;
        private const int SB_LINEDOWN = 1;

        #region Private Member

        /// <summary>
        /// Target for data-side commands: event registration, loading the RSS document, renames,
        /// deletes, moves and the settings dialog all go through it.
        /// </summary>
        private IPrimaryController _clientController;
        /// <summary>
        /// Target for main-window commands: navigation, reading the current page's feed info, the
        /// edit dialog, import, export and the property dialog.
        /// </summary>
        private PrimaryController _mainWindowController;
        /// <summary>
        /// Creates every control and message box in this class, so it must be set before
        /// InitRssSideBar runs.
        /// </summary>
        private IUIFactory _uIFactory;

        /// <summary>
        /// Created in InitRssSideBar and null until Initialize has run.
        /// </summary>
        private IPanel _rssPanel = null;
        private IToolStrip _toolStripRss = null; 

        private IToolStripDropDownButton _add = null;              //添加
        private IToolStripButton _addRss = null;                  //添加下拉菜单按钮
        private IToolStripButton _editRss = null;                 //编辑下拉菜单按钮
        private IToolStripButton _deleteRss = null;               //删除下拉菜单按钮

        private IToolStripDropDownButton _moreFunc = null;         //更多功能
        private IToolStripMenuItem _refreshRss = null;
        private IToolStripSeparator _seperator1 = null;
        private IToolStripMenuItem _importRss = null;              //导入RSS
        private IToolStripMenuItem _exportRss = null;              //导出RSS
        private IToolStripMenuItem _configRss = null;              //配置

        private IContextMenuStrip _contextMenuStripRss = null;     // 上下文菜单       

        /// <summary>
        /// OnToolStripMenuItemOpenClick compares its Text to decide between opening one feed and
        /// opening all feeds of a folder. The field therefore has to hold the item from the menu
        /// most recently built by the Opening handler.
        /// </summary>
        private IToolStripMenuItem _toolStripMenuItemOpen = null;
        private IToolStripMenuItem _toolStripMenuItemAdd = null;
        private IToolStripMenuItem _toolStripMenuItemEdit = null;
        private IToolStripMenuItem _toolStripMenuItemDelete = null;
        private IToolStripMenuItem _toolStripMenuItemRefresh = null;
        private IToolStripMenuItem _toolStripMenuItemProperty = null;
        private IToolStripItem _toolStripMenuItemSeperator1 = null;
        private IToolStripLabel _closeRss = null;

        /// <summary>
        /// Each node's Name is the RssItem ID and its Tag the RssItem; FindTreeNode, IfCanDrop and
        /// every key sent in a command are read from these.
        /// </summary>
        private ITreeView _treeViewRss = null; 
        /// <summary>
        /// Supplies SideTabImgList, which provides the tree's icons and receives any site logos
        /// fetched for nodes.
        /// </summary>
        private VerticalTabCtrlr _vtc = null;
        private ClientConfigrationMgr _cfgMgr;

        #endregion

        /// <summary>
        /// Null until Initialize has built the panel.
        /// </summary>
        public IPanel RssPanel
        {
            get {
                return _rssPanel;
            }
        }

        /// <summary>
        /// Builds the context menu with Open, New Folder, Add, Edit, Delete, Rename, Property and
        /// Refresh items and wires their clicks. The Opening handler attached at the end clears and
        /// refills the strip for the node under the menu before it appears, and the layout here
        /// matches the one it builds for a URL node.
        /// </summary>
        private void InitContextMenu()
        {
            _contextMenuStripRss = _uIFactory.CreateContextMenuStrip("RssSideTab_ContextMenuStripFavorite");

            _toolStripMenuItemOpen = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripOpen");
            _toolStripMenuItemOpen.Text = ResUtil.GetString(ResEnum.Client, "Favorite_Open");
            _contextMenuStripRss.Items.Add(_toolStripMenuItemOpen.Item);
            _toolStripMenuItemOpen.Click += OnToolStripMenuItemOpenClick;

            IToolStripMenuItem _toolStripMenuItemNewFolder = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripAddFolder");
            _toolStripMenuItemNewFolder.Text = ResUtil.GetString(ResEnum.Client, "Rss_NewFolder"); 
            _toolStripMenuItemNewFolder.Click += OnNewFolderClick;
            _contextMenuStripRss.Items.Add(_toolStripMenuItemNewFolder.Item);

            IToolStripSeparator _toolStripMenuItemSeperator2 = _uIFactory.CreateToolStripSeparator("RssSideTab_ToolStripSeperator2");
            _contextMenuStripRss.Items.Add(_toolStripMenuItemSeperator2.Item);

            _toolStripMenuItemAdd = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripAdd");
            _toolStripMenuItemAdd.Text = ResUtil.GetString(ResEnum.Client, "Rss_Add");
            _contextMenuStripRss.Items.Add(_toolStripMenuItemAdd.Item);
            _toolStripMenuItemAdd.Click += OnAddToRssClick;

            _toolStripMenuItemEdit = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripEdit");
            _toolStripMenuItemEdit.Text = ResUtil.GetString(ResEnum.Client, "Favorite_Edit");
            _contextMenuStripRss.Items.Add(_toolStripMenuItemEdit.Item);
            _toolStripMenuItemEdit.Click += OnToolStripMenuItemEditClick;

            _toolStripMenuItemDelete = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripDelete");
            _toolStripMenuItemDelete.Text = ResUtil.GetString(ResEnum.Client, "Favorite_Delete");
            _contextMenuStripRss.Items.Add(_toolStripMenuItemDelete.Item);
            _toolStripMenuItemDelete.Click += OnToolStripMenuItemDeleteClick;

            _toolStripMenuItemSeperator1 = _uIFactory.CreateToolStripSeparator("RssSideTab_ToolStripSeperator1");
            _contextMenuStripRss.Items.Add(_toolStripMenuItemSeperator1.Item);

            IToolStripMenuItem _toolStripMenuItemRename = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripAddFolder");
            _toolStripMenuItemRename.Text = ResUtil.GetString(ResEnum.Client, "Rss_Rename");
            _toolStripMenuItemRename.Click += OnMenuRenameClick;
            _contextMenuStripRss.Items.Add(_toolStripMenuItemRename.Item);

            _toolStripMenuItemProperty = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripProperty");
            _toolStripMenuItemProperty.Text = ResUtil.GetString(ResEnum.Client, "Favorite_Property");
            _contextMenuStripRss.Items.Add(_toolStripMenuItemProperty.Item);
            _toolStripMenuItemProperty.Click += OnToolStripMenuItemPropertyClick;

            _toolStripMenuItemRefresh = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripRefresh");
            _toolStripMenuItemRefresh.Text = ResUtil.GetString(ResEnum.Client, "Favorite_Refresh");
            _contextMenuStripRss.Items.Add(_toolStripMenuItemRefresh.Item);
            _toolStripMenuItemRefresh.Click += OnToolStripMenuItemRefreshClick;

            // Opening decides each time whether the menu appears at all and which Open label it
            // carries.
            _contextMenuStripRss.Opening += OnOpeningContextMenuParams;
        }

        //初始化RSS侧栏
        private void InitRssSideBar()
        {
            // Any failure while building is logged and swallowed. That leaves the side bar partly
            // built, and Initialize still goes on to register events and bind the tree.
            try
            {
                _rssPanel = _uIFactory.CreatePanel("RssSideTab_Panel");

                _toolStripRss = _uIFactory.CreateSideTabToolStrip("RssSideTab_ToolStrip");

                _add = _uIFactory.CreateToolStripDropDownButton("RssSideTab_Add");
                _add.Text = ResUtil.GetString(ResEnum.Client, "Rss_Add");
                _addRss = _uIFactory.CreateToolStripButton("RssSideTab_AddRss");
                _addRss.Text = ResUtil.GetString(ResEnum.Client, "Rss_Add");
                _editRss = _uIFactory.CreateToolStripButton("RssSideTab_EditRss");
                _editRss.Text = ResUtil.GetString(ResEnum.Client, "Rss_Edit");
                _deleteRss = _uIFactory.CreateToolStripButton("RssSideTab_DeleteRss");
                _deleteRss.Text = ResUtil.GetString(ResEnum.Client, "Rss_Delete");
                // The edit and delete buttons exist only as entries of this drop-down; the add
                // button also goes onto the strip directly below.
                _add.DropDownItems.Add(_addRss.Item);
                _add.DropDownItems.Add(_editRss.Item);
                _add.DropDownItems.Add(_deleteRss.Item);

                _moreFunc = _uIFactory.CreateToolStripDropDownButton("RssSideTab_MoreFunc");
                _moreFunc.Text = ResUtil.GetString(ResEnum.Client, "Rss_MoreFunc");
                _importRss = _uIFactory.CreateToolStripMenuItem("RssSideTab_ImportRss");
                _importRss.Text = ResUtil.GetString(ResEnum.Client, "Rss_Import");
                _importRss.Width = 60;

                _exportRss = _uIFactory.CreateToolStripMenuItem("RssSideTab_ExportRss");
                _exportRss.Text = ResUtil.GetString(ResEnum.Client, "Rss_Export");
                _exportRss.Width = 60;

                _seperator1 = _uIFactory.CreateToolStripSeparator("RssSideTab_Seperator1");
                _seperator1.Width = 60;

                _refreshRss = _uIFactory.CreateToolStripMenuItem("RssSideTab_RefreshRss");
                _refreshRss.Text = ResUtil.GetString(ResEnum.Client, "Rss_Refresh");
                _refreshRss.Width = 60;

                _configRss = _uIFactory.CreateToolStripMenuItem("RssSideTab_ConfigRss");
                _configRss.Text = ResUtil.GetString(ResEnum.Client, "Rss_Config");
                _configRss.Width = 60;

                _moreFunc.DropDownItems.Add(_importRss.Item);
                _moreFunc.DropDownItems.Add(_exportRss.Item);
                _moreFunc.DropDownItems.Add(_seperator1.Item);
                _moreFunc.DropDownItems.Add(_refreshRss.Item);
                _moreFunc.DropDownItems.Add(_configRss.Item);

                _closeRss = _uIFactory.CreateToolStripLabel("RssSideTab_CloseRss");

                // The strip shows the add button, the More drop-down and the close label, in that
                // order.
                _toolStripRss.Items.Add(_addRss.Item);
                _toolStripRss.Items.Add(_moreFunc.Item);
                _toolStripRss.Items.Add(_closeRss.Item);

                _treeViewRss = _uIFactory.CreateTreeView("RssSideTab_TreeViewRss");
                // Lines and plus/minus glyphs are hidden, so folders are expanded and collapsed by
                // the left-click handler instead; AllowDrop enables the drag handlers wired below.
                _treeViewRss.ShowLines = false;
                _treeViewRss.ShowPlusMinus = false;
                _treeViewRss.FullRowSelect = true;
                _treeViewRss.HotTracking = true;
                _treeViewRss.AllowDrop = true;
                _treeViewRss.ImageList = _vtc.SideTabImgList;

                // Runs before the menu is assigned to the tree, so the strip exists by then.
                InitContextMenu();

                _treeViewRss.ContextMenuStrip = _contextMenuStripRss;

                _rssPanel.AddChild(_treeViewRss);
                _rssPanel.AddChild(_toolStripRss);
               
                // The toolbar add button shares OnAddToRssClick with the context-menu Add item.
                _addRss.Click += OnAddToRssClick;
                _importRss.Click += OnImportRssClick;
                _moreFunc.DropDownOpening += OnMoreFuncDropDownOpening;
                _configRss.Click += OnConfigRssClick;
                _exportRss.Click += OnExportRssClick;
                _treeViewRss.NodeMouseClick += OnRssNodeMouseClick;
                _treeViewRss.AfterLabelEdit += OnTreeViewRssAfterLabelEdit;
                _treeViewRss.DragEnter += OnTreeViewRssDragEnter;
                _treeViewRss.ItemDrag += OnTreeViewRssItemDrag;
                _treeViewRss.DragOver += OnTreeViewRssDragOver;
                _treeViewRss.DragDrop += OnTreeViewRssDragDrop;

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Runs when an in-place edit of a node label ends, started by Rename, New Folder or a
        /// retry here. An empty label shows an error box and restarts editing on the same node.
        /// Otherwise label editing is switched off, the RssItem in Tag takes the new name, and a
        /// RssSideBarChange command carries it with its parent's ID to the client controller.
        /// </summary>
        private void OnTreeViewRssAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                // e.Label is null when the label was left unchanged or the edit was cancelled, and
                // string.Empty when the text was cleared; only the second is rejected here.
                if (string.Empty == e.Label)
                {
                    IMessageBox msgBox = _uIFactory.CreateMessageBox("msgbox1");
                    DialogResult result = msgBox.Show("提示", "文件夹名称不能为空！", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (DialogResult.OK == result)
                    {
                        // BeginEdit requires LabelEdit to be true, so editing is enabled again
                        // before the retry.
                        _treeViewRss.LabelEdit = true;
                        e.Node.BeginEdit();
                        return;
                    }
                }
                // Switching editing off means a plain click on a selected label will not start an
                // edit; only Rename, New Folder and the retry above enable it.
                _treeViewRss.LabelEdit = false;

                string title = (e.Node.Tag as RssItem).Name;
                // If the edit was cancelled, the item keeps its current name. A fresh folder
                // created through the menu already carries the default new-folder name and still
                // gets sent this way.
                if (e.Label != null)
                {
                    title = e.Label;
                }
                AppCommandArgs args = new AppCommandArgs();
                // The RssItem in Tag is renamed in place before the command is sent, so the Tag
                // already carries the new name whatever the receiver does with it.
                RssItem item = e.Node.Tag as RssItem;
                item.Name = title;
                // A root-level node sends an empty key as its parent. Example: renaming a feed
                // under folder node "F1" sends key "F1" together with the renamed item.
                args.AddData("key", e.Node.Parent == null ? string.Empty : e.Node.Parent.Name);
                args.AddData("item", item);
                AppCommand cmd = new AppCommand(this, ClientAppCommandDef.RssSideBarChange, args);
                _clientController.Send(cmd);
                e.Node.EndEdit(true);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Only stores the tab controller; nothing here works until Initialize runs.
        /// </summary>
        public RssBaseCtrlr(VerticalTabCtrlr vtc)
        {
            _vtc = vtc;
        }

        /// <summary>
        /// Order matters. The fields must be set before InitRssSideBar uses the factory and image
        /// list, RegisterEvent needs the client controller, and BindTreeView fills a tree that must
        /// already exist. Errors here are logged by message only.
        /// </summary>
        public void Initialize(PrimaryController mainWindowController, IPrimaryController clientController, IUIFactory factory, ClientConfigrationMgr cfgMgr)
        {
            try
            {
                _mainWindowController = mainWindowController;
                _clientController = clientController;
                _uIFactory = factory;
                _cfgMgr = cfgMgr;

                InitRssSideBar();

                RegisterEvent();

                BindTreeView();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.Message);
            }
        }

        /// <summary>
        /// Subscribes this instance for RssSideBarChange only, passing the UI control along with
        /// it; Dispose undoes the registration.
        /// </summary>
        private void RegisterEvent()
        {
            _clientController.RegisterEventUIHandler(new uint[]{
                ClientEventEnum.RssSideBarChange
            }, this, ClientStaticDefine.UiControl);
        }

        // 绑定RSS订阅订阅树状图
        private void BindTreeView()
        {
            // Asks the client controller for the RSS document, and the result arrives in
            // OnGetRssScribeListComplete as a Hashtable. Used both at start-up and by the Refresh
            // menu item.
            AppCommand cmd = new AppCommand(this, ClientAppCommandDef.EvtChkFavoitesTreeExisted, AppCommandArgs.Empty);
            cmd.SetCompleteSyncHandler(OnGetRssScribeListComplete);
            _clientController.Send(cmd);
        }

        /// <summary>
        /// Marshals the rebuild onto the UI control's thread with BeginInvoke, so it returns before
        /// the tree changes. Clearing first makes a reload replace the tree instead of appending to
        /// it, and BeginUpdate/EndUpdate hold off repainting until every node is added.
        /// </summary>
        private void RefreshTreeView(RssDocument rssDoc)
        {
            ClientStaticDefine.UiControl.BeginInvoke((MethodInvoker)delegate()
            {
                _treeViewRss.BeginUpdate();
                _treeViewRss.Nodes.Clear();
                foreach (RssItem item in rssDoc.ChildItems)
                {
                    BindTreeNode(null, item);
                }
                _treeViewRss.EndUpdate();
            });
        }

        /// <summary>
        /// Builds a node for rssItem and, recursively, for all of its children. It then attaches
        /// the node under parentNode, or at the root when parentNode is null, and returns it.
        /// Children are added before the node itself is attached, so the subtree is complete when
        /// it enters the tree.
        /// </summary>
        private TreeNode BindTreeNode(TreeNode parentNode, RssItem rssItem)
        {
            TreeNode subNode = new TreeNode(rssItem.Name);
            subNode.Name = rssItem.ID;
            subNode.ToolTipText = rssItem.TooltipText;
            if (string.IsNullOrEmpty(rssItem.Url))
            {
                subNode.ImageKey = "MenuIcons_Favorite_Folder";
                subNode.SelectedImageKey = "MenuIcons_Favorite_Folder";
            }
            else
            {
                Uri uri = null;
                // TryCreate leaves uri null when the string cannot be parsed, which the null check
                // below handles.
                Uri.TryCreate(rssItem.Url, UriKind.RelativeOrAbsolute, out uri);
                subNode.ImageKey = "app";
                subNode.SelectedImageKey = "app";
                if (null != uri && uri.IsAbsoluteUri)
                {
                    if (_vtc.SideTabImgList.Images.ContainsKey(uri.Host))
                    {
                        subNode.ImageKey = uri.Host;
                        subNode.SelectedImageKey = uri.Host;
                    }
                    else
                    {
                        GetWebSiteLogo(subNode, uri.Host);
                    }
                }
            }

            subNode.Tag = rssItem;
            foreach (RssItem item in rssItem.ChildItems)
            {
                BindTreeNode(subNode, item);
            }

            if (parentNode == null)
            {
                _treeViewRss.Nodes.Add(subNode);
            }
            else
            {
                parentNode.Nodes.Add(subNode);
            }
            return subNode;
        }

        /// <summary>
        /// Updates an existing or fresh node from rssItem and moves it to position rssItem.Index
        /// under the node of rssItem.ParentItem, or among the roots when ParentItem is null. Unlike
        /// BindTreeNode it does not rebuild children, so an existing node keeps its subtree.
        /// </summary>
        private void RefreshTreeNode(TreeNode node, RssItem rssItem)
        {
            node.Name = rssItem.ID;
            node.Text = rssItem.Name;
            node.ToolTipText = rssItem.TooltipText;

            if (string.IsNullOrEmpty(rssItem.Url))
            {
                node.ImageKey = "MenuIcons_Favorite_Folder";
                node.SelectedImageKey = "MenuIcons_Favorite_Folder";
            }
            else
            {
                Uri uri = null;
                Uri.TryCreate(rssItem.Url, UriKind.RelativeOrAbsolute, out uri);
                node.ImageKey = "app";
                node.SelectedImageKey = "app";
                if (null != uri && uri.IsAbsoluteUri)
                {
                    if (_vtc.SideTabImgList.Images.ContainsKey(uri.Host))
                    {
                        node.ImageKey = uri.Host;
                        node.SelectedImageKey = uri.Host;
                    }
                    else
                    {
                        GetWebSiteLogo(node, uri.Host);
                    }
                }
            }
            node.Tag = rssItem;
            // Detaching first is needed because a node still in a tree cannot be inserted into
            // another collection.
            node.Remove();

            if (null == rssItem.ParentItem)
            {
                _treeViewRss.Nodes.Insert(rssItem.Index, node);
            }
            else
            {
                // The parent is looked up by ID. If it is not found exactly once, the Insert call
                // throws and the caller's catch logs it.
                TreeNode parentNode = FindTreeNode(rssItem.ParentItem);
                parentNode.Nodes.Insert(rssItem.Index, node);
            }

        }

        /// <summary>
        /// Applies a site logo to node under the key host. A logo returned at once is used
        /// immediately, while the delegate handles one delivered later through the callback and
        /// ignores a null logo. Either way the image is added to the shared list only when the key
        /// is absent, so repeated hosts share one entry.
        /// </summary>
        private void GetWebSiteLogo(TreeNode node,string host)
        {
            GetWebSiteLogoImageDelegate deleHandler = new GetWebSiteLogoImageDelegate(delegate(string webHost, Image webLogo)
            {
                if (webLogo == null)
                {
                    return;
                }
                node.ImageKey = host;
                node.SelectedImageKey = host;
                if (!_vtc.SideTabImgList.Images.ContainsKey(host))
                {
                    _vtc.SideTabImgList.Images.Add(webHost, webLogo);
                }
            });

            //获得LOGO
            Image image = ResUtil.GetWebSiteLogoImage(host, deleHandler.Invoke);
            // A null return leaves the "app" icon set by the caller until the callback, if it
            // fires, supplies an image.
            if (image != null)
            {
                node.ImageKey = host;
                node.SelectedImageKey = host;
                if (!_vtc.SideTabImgList.Images.ContainsKey(host))
                {
                    _vtc.SideTabImgList.Images.Add(host, image);
                }
            }
        }

        private void OpenRssSubscribe(string title, string url)
        {
            AppCommandArgs args = new AppCommandArgs();
            string navUrl = "feed" + url.Substring(url.IndexOf(':'));
            args.AddData("title", title);
            args.AddData("url", navUrl);
            AppCommand cmdNav = new AppCommand(this, ClientAppCommandDef.MainWindowNavigate, args);
            _mainWindowController.Send(cmdNav);
        }

        /// <summary>
        /// Searches the whole tree for item.ID.
        /// </summary>
        private TreeNode FindTreeNode(RssItem item)
        {
            return FindTreeNode(null, item);
        }
        
        /// <summary>
        /// Find with searchAllChildren true matches node Name at any depth below the start. A node
        /// is returned only when exactly one matches; no match and duplicate IDs both give null,
        /// which callers must allow for.
        /// </summary>
        private TreeNode FindTreeNode(TreeNode node, RssItem item)
        {
            TreeNode result = null;

            TreeNode[] nodes = null;
            if (node == null)
            {
                nodes = _treeViewRss.Nodes.Find(item.ID, true);
            }
            else
            {
                nodes = node.Nodes.Find(item.ID, true);
            }

            if (1 == nodes.Length)
            {
                result = nodes[0];
            }

            return result;
        }

        /// <summary>
        /// Rejects drops outside the tree's client area, onto the dragged node itself, or onto any
        /// node inside the dragged node's subtree, which would make a folder its own descendant. A
        /// null destNode means empty space in the tree and is allowed. Example: dragging folder A,
        /// which contains B, onto B finds B's name under A and returns false.
        /// </summary>
        private bool IfCanDrop(TreeNode srcNode, TreeNode destNode, Point pt)
        {
            if (!_treeViewRss.ClientRectangle.Contains(pt))
            {
                return false;
            }

            if (destNode != null)
            {
                // The recursive Find covers the whole dragged subtree, so a drop onto a grandchild
                // is refused as well.
                if (srcNode.Name == destNode.Name
                    || srcNode.Nodes.Find(destNode.Name, true).Length != 0)
                {
                    return false;
                }
            }
            return true;
        }

        #region UI事件处理

        // 获得RSS订阅列表处理
        private void OnGetRssScribeListComplete(Hashtable htRes)
        {
            // A result without a "res" entry leaves the current tree as it is.
            if (!htRes.Contains("res"))
            {
                return;
            }
            RssDocument rssDocument = htRes["res"] as RssDocument;
            RefreshTreeView(rssDocument);
        }

        // 树状图左键点击
        private void OnRssNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // The node is selected for every mouse button. A right-click therefore selects the
                // node that the context menu's Open, Edit, Delete and Property handlers later read
                // from SelectedNode.
                _treeViewRss.SelectedNode = e.Node;
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                RssItem item = e.Node.Tag as RssItem;
                // A folder click toggles expansion only when it has children, because the
                // plus/minus glyphs are hidden; any other item type opens its feed.
                if (RssItemType.Folder == item.ItemType)
                {
                    if (e.Node.Nodes.Count > 0)
                    {
                        if (e.Node.IsExpanded)
                        {
                            e.Node.Collapse();
                        }
                        else
                        {
                            e.Node.Expand();
                        }
                    }
                }
                else
                {
                    OpenRssSubscribe(item.Name, item.Url);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Shared by the toolbar add button and the context-menu Add item. It first asks the main
        /// window for the current page's info and reads the data back from the same command object
        /// after Send returns, so that Send must complete before returning. It then opens the edit
        /// dialog with flag true, where the edit handler sends false. The key is the selected
        /// node's ID, or empty when nothing is selected.
        /// </summary>
        private void OnAddToRssClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, ClientAppCommandDef.MainWindowGetRssInfo, AppCommandArgs.Empty);
                _mainWindowController.Send(cmd);

                PageInformation info = (PageInformation)cmd.GetData("pageinfo");
                string url = info.PageUrl;
                if (url.IndexOf("feed") == 0)
                {
                    url = "http" + url.Substring(4);
                }

                AppCommandArgs args = new AppCommandArgs();
                string key = string.Empty;
                if (_treeViewRss.SelectedNode != null)
                {
                    key = _treeViewRss.SelectedNode.Name;
                }
                args.AddData("title", info.PageTitle);
                args.AddData("url", url);
                args.AddData("key", key);
                args.AddData("flag", true);
                AppCommand cmd2 = new AppCommand(this, ClientAppCommandDef.EditRssItem, args);
                _mainWindowController.Send(cmd2);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnImportRssClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, ClientAppCommandDef.ImportRss, AppCommandArgs.Empty);
                _mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnExportRssClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, ClientAppCommandDef.ExportRss, AppCommandArgs.Empty);
                _mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Opens the settings dialog at its RSS page through the client controller, whereas import
        /// and export go to the main window.
        /// </summary>
        private void OnConfigRssClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("page", ConfigSettingDialogPage.RssPage);
                AppCommand cmd2 = new AppCommand(this, ClientAppCommandDef.ConfigSetting, args);
                _clientController.Send(cmd2);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Hit-tests the pointer to decide whether the tree has a context menu: none over empty
        /// space, the RSS menu over a node.
        /// </summary>
        private void OnTreeViewRssMouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                TreeViewHitTestInfo info = _treeViewRss.HitTest(new Point(e.X, e.Y));
                if (info.Node == null)
                {
                    _treeViewRss.ContextMenuStrip = null;
                }
                else
                {
                    _treeViewRss.ContextMenuStrip = _contextMenuStripRss;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Finds the node under the menu's top-left corner and cancels the menu over empty space.
        /// Otherwise it clears the strip and refills it by item type. A URL node gets
        /// "Favorite_Open" as the Open label and a folder gets "Favorite_OpenAll", with the other
        /// items the same for both. New item objects are created on every opening, and the fields
        /// point at the newest ones.
        /// </summary>
        private void OnOpeningContextMenuParams(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The menu's Left and Top are screen coordinates; PointToClient maps them onto the
                // tree so GetNodeAt can hit-test.
                Point pt = _treeViewRss.PointToClient(new Point(_contextMenuStripRss.Left, _contextMenuStripRss.Top));
                TreeNode selNode = _treeViewRss.GetNodeAt(pt);
                if (selNode == null)
                {
                    e.Cancel = true;
                    return;
                }
                _contextMenuStripRss.Items.Clear();
                RssItem item = selNode.Tag as RssItem;
                // An item type other than Url or Folder leaves the strip empty after the Clear
                // above.
                if (RssItemType.Url == item.ItemType)
                {
                    _toolStripMenuItemOpen = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripOpen");
                    _toolStripMenuItemOpen.Text = ResUtil.GetString(ResEnum.Client, "Favorite_Open");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemOpen.Item);
                    _toolStripMenuItemOpen.Click += OnToolStripMenuItemOpenClick;

                    IToolStripMenuItem _toolStripMenuItemNewFolder = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripAddFolder");
                    _toolStripMenuItemNewFolder.Text = ResUtil.GetString(ResEnum.Client, "Rss_NewFolder");
                    _toolStripMenuItemNewFolder.Click += OnNewFolderClick;
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemNewFolder.Item);

                    IToolStripSeparator _toolStripMenuItemSeperator2 = _uIFactory.CreateToolStripSeparator("RssSideTab_ToolStripSeperator2");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemSeperator2.Item);

                    _toolStripMenuItemAdd = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripAdd");
                    _toolStripMenuItemAdd.Text = ResUtil.GetString(ResEnum.Client, "Rss_Add");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemAdd.Item);
                    _toolStripMenuItemAdd.Click += OnAddToRssClick;

                    _toolStripMenuItemEdit = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripEdit");
                    _toolStripMenuItemEdit.Text = ResUtil.GetString(ResEnum.Client, "Favorite_Edit");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemEdit.Item);
                    _toolStripMenuItemEdit.Click += OnToolStripMenuItemEditClick;

                    _toolStripMenuItemDelete = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripDelete");
                    _toolStripMenuItemDelete.Text = ResUtil.GetString(ResEnum.Client, "Favorite_Delete");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemDelete.Item);
                    _toolStripMenuItemDelete.Click += OnToolStripMenuItemDeleteClick;

                    _toolStripMenuItemSeperator1 = _uIFactory.CreateToolStripSeparator("RssSideTab_ToolStripSeperator1");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemSeperator1.Item);

                    IToolStripMenuItem _toolStripMenuItemRename = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripAddFolder");
                    _toolStripMenuItemRename.Text = ResUtil.GetString(ResEnum.Client, "Rss_Rename");
                    _toolStripMenuItemRename.Click += OnMenuRenameClick;
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemRename.Item);

                    _toolStripMenuItemProperty = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripProperty");
                    _toolStripMenuItemProperty.Text = ResUtil.GetString(ResEnum.Client, "Favorite_Property");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemProperty.Item);
                    _toolStripMenuItemProperty.Click += OnToolStripMenuItemPropertyClick;

                    _toolStripMenuItemRefresh = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripRefresh");
                    _toolStripMenuItemRefresh.Text = ResUtil.GetString(ResEnum.Client, "Favorite_Refresh");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemRefresh.Item);
                    _toolStripMenuItemRefresh.Click += OnToolStripMenuItemRefreshClick;
                }
                else if (RssItemType.Folder == item.ItemType)
                {
                    _toolStripMenuItemOpen = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripOpen");
                    _toolStripMenuItemOpen.Text = ResUtil.GetString(ResEnum.Client, "Favorite_OpenAll");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemOpen.Item);
                    _toolStripMenuItemOpen.Click += OnToolStripMenuItemOpenClick;

                    IToolStripMenuItem _toolStripMenuItemNewFolder = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripAddFolder");
                    _toolStripMenuItemNewFolder.Text = ResUtil.GetString(ResEnum.Client, "Rss_NewFolder");
                    _toolStripMenuItemNewFolder.Click += OnNewFolderClick;
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemNewFolder.Item);

                    IToolStripSeparator _toolStripMenuItemSeperator2 = _uIFactory.CreateToolStripSeparator("RssSideTab_ToolStripSeperator2");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemSeperator2.Item);

                    _toolStripMenuItemAdd = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripAdd");
                    _toolStripMenuItemAdd.Text = ResUtil.GetString(ResEnum.Client, "Rss_Add");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemAdd.Item);
                    _toolStripMenuItemAdd.Click += OnAddToRssClick;

                    _toolStripMenuItemEdit = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripEdit");
                    _toolStripMenuItemEdit.Text = ResUtil.GetString(ResEnum.Client, "Favorite_Edit");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemEdit.Item);
                    _toolStripMenuItemEdit.Click += OnToolStripMenuItemEditClick;

                    _toolStripMenuItemDelete = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripDelete");
                    _toolStripMenuItemDelete.Text = ResUtil.GetString(ResEnum.Client, "Favorite_Delete");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemDelete.Item);
                    _toolStripMenuItemDelete.Click += OnToolStripMenuItemDeleteClick;

                    _toolStripMenuItemSeperator1 = _uIFactory.CreateToolStripSeparator("RssSideTab_ToolStripSeperator1");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemSeperator1.Item);

                    IToolStripMenuItem _toolStripMenuItemRename = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripAddFolder");
                    _toolStripMenuItemRename.Text = ResUtil.GetString(ResEnum.Client, "Rss_Rename");
                    _toolStripMenuItemRename.Click += OnMenuRenameClick;
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemRename.Item);

                    _toolStripMenuItemProperty = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripProperty");
                    _toolStripMenuItemProperty.Text = ResUtil.GetString(ResEnum.Client, "Favorite_Property");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemProperty.Item);
                    _toolStripMenuItemProperty.Click += OnToolStripMenuItemPropertyClick;

                    _toolStripMenuItemRefresh = _uIFactory.CreateToolStripMenuItem("RssSideTab_ToolStripRefresh");
                    _toolStripMenuItemRefresh.Text = ResUtil.GetString(ResEnum.Client, "Favorite_Refresh");
                    _contextMenuStripRss.Items.Add(_toolStripMenuItemRefresh.Item);
                    _toolStripMenuItemRefresh.Click += OnToolStripMenuItemRefreshClick;
                }

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Starts an in-place rename on the node under the menu's position rather than on
        /// SelectedNode; OnTreeViewRssAfterLabelEdit handles the result. LabelEdit must be true
        /// before BeginEdit.
        /// </summary>
        private void OnMenuRenameClick(object sender, EventArgs e)
        {
            Point pt = _treeViewRss.PointToClient(new Point(_contextMenuStripRss.Left, _contextMenuStripRss.Top));
            TreeNode selNode = _treeViewRss.GetNodeAt(pt);
            if (selNode == null)
            {
                return;
            }
            _treeViewRss.LabelEdit = true;
            selNode.BeginEdit();
        }

        /// <summary>
        /// Adds a local node for a new RssItem with the default new-folder name and opens it for
        /// renaming; nothing is sent until the label edit ends. A folder receives the new node as
        /// its last child and is expanded so the node is visible. For a feed the node goes beside
        /// it in the same parent, or among the roots when the feed has no parent.
        /// </summary>
        private void OnNewFolderClick(object sender, EventArgs e)
        {
            Point pt = _treeViewRss.PointToClient(new Point(_contextMenuStripRss.Left, _contextMenuStripRss.Top));
            TreeNode selNode = _treeViewRss.GetNodeAt(pt);
            if (selNode == null)
            {
                return;
            }
            RssItem parentRssItem = selNode.Tag as RssItem;
            string title = ResUtil.GetString(ResEnum.Client, "Rss_NewFolder");
            RssItem item = new RssItem();
            item.Name = title;
            TreeNode tmpNode = null;
            if (RssItemType.Folder == parentRssItem.ItemType)
            {
                tmpNode = BindTreeNode(selNode, item);
                selNode.Expand();
            }
            else
            {
                tmpNode = BindTreeNode(selNode.Parent, item);
            }
            _treeViewRss.LabelEdit = true;
            tmpNode.BeginEdit();
        }

        /// <summary>
        /// Works on SelectedNode, which the mouse-click handler sets for right-clicks too. The
        /// label set when the menu opened tells the cases apart. "Favorite_Open" opens the one
        /// feed; otherwise each direct child of type Url is opened, and feeds inside sub-folders
        /// are not.
        /// </summary>
        private void OnToolStripMenuItemOpenClick(object sender, EventArgs e)
        {
            TreeNode node = _treeViewRss.SelectedNode;
            if (node == null)
            {
                return;
            }
            RssItem item = node.Tag as RssItem;

            if (_toolStripMenuItemOpen.Text == ResUtil.GetString(ResEnum.Client, "Favorite_Open"))
            {
                OpenRssSubscribe(item.Name, item.Url);
                return;
            }

            foreach (TreeNode subNode in node.Nodes)
            {
                RssItem rssItemSub = subNode.Tag as RssItem;
                if (RssItemType.Url == rssItemSub.ItemType)
                {
                    OpenRssSubscribe(rssItemSub.Name, rssItemSub.Url);
                }
            }
        }

        /// <summary>
        /// Opens the edit dialog for the selected node with its text, URL and ID, and flag false,
        /// through the main-window controller.
        /// </summary>
        private void OnToolStripMenuItemEditClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                string key = string.Empty;
                if (_treeViewRss.SelectedNode != null)
                {
                    key = _treeViewRss.SelectedNode.Name;
                }
                args.AddData("title", _treeViewRss.SelectedNode.Text);
                args.AddData("url", ((RssItem)_treeViewRss.SelectedNode.Tag).Url);
                args.AddData("key", key);
                args.AddData("flag", false);
                AppCommand cmd2 = new AppCommand(this, ClientAppCommandDef.EditRssItem, args);
                _mainWindowController.Send(cmd2);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Asks for confirmation with an OK/Cancel box, then sends DelRssItem with the selected
        /// node's ID. The node itself is removed only when the Del change comes back through
        /// Handle.
        /// </summary>
        private void OnToolStripMenuItemDeleteClick(object sender, EventArgs e)
        {
            try
            {
                IMessageBox msgBox = _uIFactory.CreateMessageBox("msgbox1");
                DialogResult result = msgBox.Show("提示", "您确认要删除此RSS订阅信息吗？", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                if (DialogResult.OK != result)
                {
                    return;
                }
                TreeNode node = _treeViewRss.SelectedNode;
                if (node == null)
                {
                    return;
                }
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("key", node.Name);
                AppCommand cmd = new AppCommand(this, ClientAppCommandDef.DelRssItem, args);
                _clientController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Shows the property dialog for the selected item; a folder sends a fixed folder label as
        /// its link instead of a URL.
        /// </summary>
        private void OnToolStripMenuItemPropertyClick(object sender, EventArgs e)
        {
            try
            {
                TreeNode node = _treeViewRss.SelectedNode;
                if (node == null)
                {
                    return;
                }
                RssItem item = node.Tag as RssItem;
                AppCommandArgs cmdArgs = new AppCommandArgs();
                cmdArgs.AddData("title", item.Name);
                cmdArgs.AddData("createTime", item.CreateDate);
                cmdArgs.AddData("updateTime", item.CreateDate);
                cmdArgs.AddData("visitedTimes", "0");
                if (item.ItemType == RssItemType.Folder)
                {
                    cmdArgs.AddData("link", "文件夹");
                }
                else
                {
                    cmdArgs.AddData("link", item.Url);
                }
                AppCommand cmd = new AppCommand(this, ClientAppCommandDef.FavoriteProperty, cmdArgs);
                _mainWindowController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Reloads the whole tree through the client controller instead of refreshing one node.
        /// </summary>
        private void OnToolStripMenuItemRefreshClick(object sender, EventArgs e)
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

        /// <summary>
        /// Export and refresh are enabled only while the tree has at least one root node. The check
        /// runs each time the drop-down opens, so it follows the current tree.
        /// </summary>
        private void OnMoreFuncDropDownOpening(object sender, EventArgs e)
        {
            try
            {
                if (_treeViewRss.Nodes.Count == 0)
                {
                    _exportRss.Enabled = false;
                    _refreshRss.Enabled = false;
                }
                else
                {
                    _exportRss.Enabled = true;
                    _refreshRss.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }      

        /// <summary>
        /// Accepts whatever effect the drag source allows as soon as the pointer enters; DragOver
        /// narrows it for each position.
        /// </summary>
        private void OnTreeViewRssDragEnter(object sender, DragEventArgs e) 
        {
            e.Effect = e.AllowedEffect;
        }

        /// <summary>
        /// Drags the TreeNode itself as data, with Move as the only allowed effect; DragOver and
        /// DragDrop read it back with GetData(typeof(TreeNode)).
        /// </summary>
        private void OnTreeViewRssItemDrag(object sender, ItemDragEventArgs e) 
        {
            _treeViewRss.DoDragDrop(e.Item, DragDropEffects.Move);//开始拖拽操作
        }

        /// <summary>
        /// Runs repeatedly during a drag. It scrolls one line when the pointer is within 8 pixels
        /// of the bottom or top edge and allows the move only where IfCanDrop agrees.
        /// </summary>
        private void OnTreeViewRssDragOver(object sender, DragEventArgs e) 
        {

            Point targetPoint = _treeViewRss.PointToClient(new Point(e.X, e.Y));
            TreeNode targetNode = _treeViewRss.GetNodeAt(targetPoint);//取得鼠标焦点处的节点

            // Example: with a client height of 300, a pointer at Y 295 gives |300-295| = 5 < 8 and
            // scrolls down, and Y 4 scrolls up. Because of Math.Abs, a point just outside such as
            // Y 305 or -3 also scrolls, though IfCanDrop then refuses the drop.
            if (Math.Abs(_treeViewRss.ClientRectangle.Height - targetPoint.Y) < 8)
            {
                SendMessage(_treeViewRss.Handle, WM_VSCROLL, ((IntPtr)SB_LINEDOWN), IntPtr.Zero);
            }

            if (Math.Abs(targetPoint.Y) < 8)
            {
                SendMessage(_treeViewRss.Handle, WM_VSCROLL, ((IntPtr)SB_LINEUP), IntPtr.Zero);
            }

            if (IfCanDrop((TreeNode)e.Data.GetData(typeof(TreeNode)), targetNode, targetPoint))
            {
                e.Effect = e.AllowedEffect;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }

        }

        /// <summary>
        /// Checks the drop again, then asks the client controller to move the item. The tree is not
        /// changed here but when the Move change arrives through Handle. An empty dest string is
        /// sent when the destination is empty space or a root-level feed.
        /// </summary>
        public void OnTreeViewRssDragDrop(object sender, DragEventArgs e) 
        {
            try
            {
                TreeNode sourceNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                ITreeView tree = (ITreeView)sender;
                Point pt = tree.PointToClient(new Point(e.X, e.Y));
                TreeNode destinationNode = tree.GetNodeAt(pt);

                if (!IfCanDrop(sourceNode, destinationNode, pt))
                {
                    return;
                }
                // Dropping onto a feed retargets to the feed's parent, so the item lands beside
                // the feed rather than under it.
                if ((destinationNode != null) && ((RssItem)destinationNode.Tag).ItemType == RssItemType.Url)
                {//目标结点是URL时，状况处理
                    destinationNode = destinationNode.Parent;
                }

                AppCommandArgs args = new AppCommandArgs();
                args.AddData("source", sourceNode.Name);
                args.AddData("dest", destinationNode==null?string.Empty:destinationNode.Name);

                AppCommand cmd = new AppCommand(this, ClientAppCommandDef.MoveRssItem, args);
                _clientController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Applies one change package from Handle to the tree. Reload and Import rebuild it from
        /// the document in Value. AddSub places the item in Value, Update refreshes target's node
        /// in place and position, and Del removes it. Export binds each item of the Value list
        /// under target's node or at the root. Move detaches target's node and reinserts it at
        /// target.Index under the node of the item in Value, or at the root when Value is null. In
        /// Update, Del and Move a lookup that finds nothing throws and is only logged.
        /// </summary>
        private void OnRssDataChanged(RssDataChangePkg dataPkg)
        {
            try
            {
                TreeNode destNode = null;
                RssItem target = dataPkg.OperItem;
                switch (dataPkg.CommandType)
                {
                    case RssDataChangeCmdType.Reload:
                    case RssDataChangeCmdType.Import:
                        RssDocument doc = dataPkg.Value as RssDocument;
                        RefreshTreeView(doc);
                        break;
                    case RssDataChangeCmdType.AddSub:

                        RssItem item = dataPkg.Value as RssItem;
                        if (null != target)
                        {
                            destNode = FindTreeNode(target);
                        }
                        // The node's position comes from item.ParentItem and item.Index inside
                        // RefreshTreeNode; target is used here only to expand its node afterwards.
                        TreeNode srcNode = FindTreeNode(item);
                        if (srcNode == null)
                        {
                            // With no existing node for the ID, a fresh node is filled and
                            // inserted; an existing one is updated and repositioned instead of
                            // duplicated.
                            RefreshTreeNode(new TreeNode(), item);
                        }
                        else
                        {
                            RefreshTreeNode(srcNode, item);
                        }
                        if (destNode != null)
                        {
                            destNode.Expand();
                        }
                        break;
                    case RssDataChangeCmdType.Update:
                        destNode = FindTreeNode(target);
                        RefreshTreeNode(destNode, target);
                        break;
                    case RssDataChangeCmdType.Del:
                        destNode = FindTreeNode(target);
                        destNode.Remove();
                        break;
                    case RssDataChangeCmdType.Export:
                        if (null != target)
                        {
                            destNode = FindTreeNode(target);
                        }
                        List<RssItem> items = dataPkg.Value as List<RssItem>;
                        foreach (RssItem subItem in items)
                        {
                            // BindTreeNode with a null destNode adds at the root, so an absent or
                            // unmatched target puts the items there.
                            BindTreeNode(destNode, subItem);
                        }
                        break;
                    case RssDataChangeCmdType.Move:

                        if (null != target)
                        {
                            destNode = FindTreeNode(target);
                            // Removing first is required because a node still in a tree cannot be
                            // inserted elsewhere; target.Index is the position inside the new
                            // parent.
                            destNode.Remove();
                            if (null != dataPkg.Value)
                            {
                                TreeNode tmpNode = FindTreeNode(dataPkg.Value as RssItem);
                                tmpNode.Nodes.Insert(target.Index, destNode);
                            }
                            else
                            {
                                _treeViewRss.Nodes.Insert(target.Index, destNode);
                            }
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #region IEventHandler 成员

        /// <summary>
        /// Acts only on RssSideBarChange and takes the package from the "res" entry. A missing or
        /// differently typed entry yields null, and the exception that causes in OnRssDataChanged
        /// is logged there.
        /// </summary>
        public void Handle(AppEvent appEvent)
        {
            try
            {
                if (appEvent.EventID == ClientEventEnum.RssSideBarChange)
                {
                        RssDataChangePkg pkg = appEvent.EventArgs.GetData("res") as RssDataChangePkg;
                        OnRssDataChanged(pkg);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Unregisters from the client controller so Handle is no longer called; it does not
        /// dispose the controls created here. It needs Initialize to have run, because
        /// _clientController is set only there.
        /// </summary>
        public void Dispose()
        {
            _clientController.UnregisterEventHandler(this);
        }

    }
}
