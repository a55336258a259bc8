/*
 * Shows the modal favorites dialogs: a read-only property window, and an add/edit window with a
 * tree of favorite folders where new folders can be created inline. Favorite data comes from
 * commands sent through the client controller. Property data is read from the command right after
 * Send returns, while the folder list arrives through a completion handler that rebuilds the tree.
 * Key, set by the caller before a dialog is shown, names the item being shown or edited, or in add
 * mode the folder to preselect. _isAdd picks add or edit behaviour, and _fields replaces the
 * looked-up property data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using VelleRa.Common;
using VelleRa.Base;
using SolsaVio;

namespace SyneVex
{
    public class FavoriteCommonCtrlr
    {
        #region 基本变量
        private VelleRa.Common.IPrimaryController _clientController;
        private VelleRa.Common.PrimaryController _primaryController;
        private SolsaVio.IUIFactory _uIFactory;
        #endregion

        #region UI变量
        //添加编辑收藏夹窗口
        private ICompactWindow _addEditFavDlg;
        private ILabel _lblName;
        private ITextBox _txtName;
        private ILabel _lblUrl;
        private ITextBox _txtUrl;
        private ILabel _lblCreateAt;
        private IButton _createFolder;
        private ITreeView _tvFavorite;
        private IButton _ok;
        private IButton _cancel;

        //属性窗口UI变量
        private ICompactWindow _favPropertyDlg;
        private ILabel _labTitle;
        private ITextBox _txtTitleValue;
        private ILabel _labCreateTime;
        private ILabel _labCreateTimeValue;
        private ILabel _labLastVisitedTime;
        private ILabel _labLastVisitedTimeValue;
        private ILabel _labUpdateTime;
        private ILabel _labUpdateTimeValue;
        private ILabel _labLink;
        private ITextBox _txtLinkValue;
        private IButton _btnFavPropertyOk;

        //收藏条图片集合
        private ImageList _favImgList;
        #endregion

        #region 属性
        private string _key;
        public string Key
        {
            get
            {
                return this._key;
            }
            set
            {
                this._key = value;
            }
        }
        #endregion

        #region 构造
        public FavoriteCommonCtrlr(VelleRa.Common.IPrimaryController clientController
            , VelleRa.Common.PrimaryController primaryController
            , SolsaVio.IUIFactory factory)
        {
            this._clientController = clientController;
            this._primaryController = primaryController;
            this._uIFactory = factory;

            // One shared image list holds the folder icon under the key that every tree node, the
            // root included, uses for ImageKey and SelectedImageKey.
            this._favImgList = new ImageList();
            this._favImgList.Images.Add("MenuIcons_Favorite_Folder"
                , VelleRa.Base.ResUtil.GetImage(VelleRa.Base.ResEnum.StartLogoResources, "MenuIcons_Favorite_Folder"));
        }
        #endregion

        #region 初始化方法 -----属性 -----
        /// <summary>
        /// 初始化属性窗口
        /// </summary>
        private void InitFavPropertyDlg()
        {
            // Builds a fresh property window on every call, fills it through BindPropertyData and
            // shows it modally over the current main window, so the call returns only after the
            // window closes.
            _favPropertyDlg = _uIFactory.CreateCompactWindow("compact-favorite-property");
            _labTitle = _uIFactory.CreateLabel("label-title");
            _txtTitleValue = _uIFactory.CreateTextBox("textbox-title-value");
            _labCreateTime = _uIFactory.CreateLabel("label-createtime");
            _labCreateTimeValue = _uIFactory.CreateLabel("label-createtime-value");
            _labLastVisitedTime = _uIFactory.CreateLabel("label-lastvisitedtime");
            _labLastVisitedTimeValue = _uIFactory.CreateLabel("label-lastvisitedtime-value");
            _labUpdateTime = _uIFactory.CreateLabel("label-updatetime");
            _labUpdateTimeValue = _uIFactory.CreateLabel("label-updatetime-value");
            _labLink = _uIFactory.CreateLabel("label-link");
            _txtLinkValue = _uIFactory.CreateTextBox("textbox-link-value");
            _btnFavPropertyOk = _uIFactory.CreateButton("button-history-ok");

            _labTitle.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.ResourceChengdu, "History_Property_Title");
            _labCreateTime.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.ResourceChengdu, "History_Property_CreateTime");
            _labLastVisitedTime.Text = "访问次数";
            _labUpdateTime.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.ResourceChengdu, "History_Property_UpdateTime");
            _labLink.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.ResourceChengdu, "History_Property_Link");
            _btnFavPropertyOk.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.ResourceChengdu, "History_ButtonOK");
            _btnFavPropertyOk.Click += new EventHandler(

                 delegate(object sender, EventArgs e)
                 {
                     _favPropertyDlg.Close();
                 }
                 );

            _favPropertyDlg.AddChild(_labTitle);
            _favPropertyDlg.AddChild(_txtTitleValue);
            _favPropertyDlg.AddChild(_labCreateTime);
            _favPropertyDlg.AddChild(_labCreateTimeValue);
            _favPropertyDlg.AddChild(_labLastVisitedTime);
            _favPropertyDlg.AddChild(_labLastVisitedTimeValue);
            _favPropertyDlg.AddChild(_labUpdateTime);
            _favPropertyDlg.AddChild(_labUpdateTimeValue);
            _favPropertyDlg.AddChild(_labLink);
            _favPropertyDlg.AddChild(_txtLinkValue);
            _favPropertyDlg.AddChild(_btnFavPropertyOk);

            _favPropertyDlg.SetTheme();

            _favPropertyDlg.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.ResourceChengdu, "Favorite_Property");
            _favPropertyDlg.StartPosition = FormStartPosition.CenterScreen;
            // OK is both the accept and the cancel button, so the window has one way out, and its
            // click handler closes the window.
            _favPropertyDlg.CancelButton = _btnFavPropertyOk;
            _favPropertyDlg.AcceptButton = _btnFavPropertyOk;

            // Title and link are read-only because the window only displays data; nothing here
            // writes the values back.
            this._txtLinkValue.ReadOnly = true;
            this._txtTitleValue.ReadOnly = true;
            this.BindPropertyData();
            _favPropertyDlg.ShowDialog(SyneVexCtrlr.Instance.CurrentMainWindowCtrlr.MainWindow);
        }
        #endregion

        #region 初始化方法 -----添加编辑收藏夹窗口 -----
        private void InitAddFavDlg()
        {
        }

        private void InitEditFavDlg()
        {
        }
        #endregion

        #region 方法
        /// <summary>
        /// 绑定属性数据
        /// </summary>
        private void BindPropertyData()
        {
            // The fields the RSS side tab sends are shown as they are.
            if (_fields != null)
            {
                // A null value leaves its box empty rather than failing.
                _txtTitleValue.Text = Convert.ToString(_fields.GetData("title"));
                _labCreateTimeValue.Text = Convert.ToString(_fields.GetData("createTime"));
                _labUpdateTimeValue.Text = Convert.ToString(_fields.GetData("updateTime"));
                _labLastVisitedTimeValue.Text = Convert.ToString(_fields.GetData("visitedTimes"));
                _txtLinkValue.Text = Convert.ToString(_fields.GetData("link"));
                // Returning here skips the favorites lookup. Because _fields is never cleared,
                // later calls to either ShowPropertyDlg overload keep showing these same fields.
                return;
            }
            // Otherwise the item named by Key is fetched with kFavGetData. The result is read from
            // the same command's "res" entry right after Send, so this path depends on Send having
            // filled it by then.
            VelleRa.Common.AppCommandArgs args = new VelleRa.Common.AppCommandArgs();
            args.AddData("key", _key);

            VelleRa.Common.AppCommand ac = new VelleRa.Common.AppCommand(this, AppCommandID.kFavGetData, args);
            _clientController.Send(ac);

            VelleRa.Common.FavItem item = (VelleRa.Common.FavItem)ac.GetData("res");
            switch (item.ItemType)
            {
                case VelleRa.Common.FavItemType.Url:
                    _txtTitleValue.Text = item.Name;
                    _labCreateTimeValue.Text = item.CreateDate;
                    _labUpdateTimeValue.Text = item.LastVisitedDate;
                    // A visit count of zero is shown as the text for unknown rather than 0; for
                    // example, 3 shows "3" and 0 shows the unknown text.
                    _labLastVisitedTimeValue.Text = item.VisitedTimes == 0 ? "未知" : item.VisitedTimes.ToString();
                    _txtLinkValue.Text = item.Url;
                    break;
                // Folders fill only the name and creation date; the other values stay empty
                // because the window is newly built on each call.
                case VelleRa.Common.FavItemType.Folder:
                    _txtTitleValue.Text = item.Name;
                    _labCreateTimeValue.Text = item.CreateDate;
                    break;
            }
        }

        /// <summary>
        /// 绑定TreeView
        /// </summary>
        private void BindTreeView()
        {
            // The reply goes to OnGetFavDataComplete, registered for the UI control, which
            // rebuilds the tree; this method itself adds no nodes.
            VelleRa.Common.AppCommand ac = new VelleRa.Common.AppCommand(VelleRa.Common.ClientStaticDefine.UiControl
                , AppCommandID.kFavorGetList, VelleRa.Common.AppCommandArgs.Empty);
            ac.SetCompleteUIHandler(new VelleRa.Common.AppCommandCompleteDelegate(this.OnGetFavDataComplete), ClientStaticDefine.UiControl);
            _clientController.Send(ac);
        }

        /// <summary>
        /// 刷新TreeView
        /// </summary>
        /// <param name="favDoc"></param>
        private void RefreshTreeView(FavDocument favDoc)
        {
            _tvFavorite.BeginUpdate();
            _tvFavorite.Nodes.Clear();

            TreeNode rootNode = new TreeNode();
            // The root's Name is empty, matching the empty key sent for a parentless node when a
            // folder is created, so choosing the root targets the top level.
            rootNode.Name = string.Empty;
            rootNode.Text = "收藏夹";
            rootNode.ImageKey = "MenuIcons_Favorite_Folder";
            rootNode.SelectedImageKey = "MenuIcons_Favorite_Folder";
            _tvFavorite.Nodes.Add(rootNode);

            TreeNode currNode;
            // Only folders are placed in the tree, each under the single root; BindTreeNode adds
            // their subfolders recursively.
            foreach (FavItem item in favDoc.ChildItems.FavFolders)
            {
                currNode = new TreeNode();

                BindTreeNode(currNode, item);

                rootNode.Nodes.Add(currNode);
            }

            _tvFavorite.EndUpdate();
            TreeNode node = _tvFavorite.Nodes[0];
            // With no Key the root stays selected. In add mode Key is searched directly as a
            // folder ID. In edit mode a URL item selects its parent folder, or the root when it
            // has none, while a folder item selects itself and disables the address box.
            if (!string.IsNullOrEmpty(_key))
            {
                string searchKey = _key;
                if (!this._isAdd)
                {
                    FavItem favItem = favDoc.Find(_key);
                    if (favItem.ItemType == FavItemType.Url)
                    {
                        searchKey = favItem.ParentItem == null ? string.Empty : favItem.ParentItem.ID;
                    }
                    else
                    {
                        this._txtUrl.Enabled = false;
                    }
                }

                // Find searches node Names, which hold item IDs, through all levels. For example,
                // editing a URL whose parent folder has ID "F1" selects and expands that folder
                // node. An empty key or no match keeps the root.
                TreeNode[] nodes = searchKey.Length > 0 ? _tvFavorite.Nodes.Find(searchKey, true) : new TreeNode[0];
                if (nodes.Length > 0)
                {
                    node = nodes[0];
                }
            }

            _tvFavorite.SelectedNode = node;
            node.Expand();
        }

        /// <summary>
        /// TreeNode数据绑定
        /// </summary>
        /// <param name="node"></param>
        /// <param name="item"></param>
        private void BindTreeNode(TreeNode node, FavItem item)
        {
            // Existing children are cleared first so binding a node again does not duplicate
            // subfolders. Name carries the item ID that RefreshTreeView searches and that the OK
            // handler sends as a key.
            node.Nodes.Clear();

            node.Text = item.Name;
            node.Name = item.ID;
            node.ImageKey = "MenuIcons_Favorite_Folder";
            node.SelectedImageKey = "MenuIcons_Favorite_Folder";

            TreeNode n;
            foreach (FavItem subItem in item.ChildItems.FavFolders)
            {
                n = new TreeNode();

                BindTreeNode(n, subItem);
                node.Nodes.Add(n);
            }
        }
        #endregion

        #region ui 完成时用到的方法
        /// <summary>
        /// 获取收藏夹数据完成之后进行的回调
        /// </summary>
        /// <param name="htRes"></param>
        private void OnGetFavDataComplete(System.Collections.Hashtable htRes)
        {
            try
            {
                // The document is read from the "res" entry; any failure while reading it or
                // rebuilding the tree is logged instead of propagated.
                FavDocument favDoc = htRes["res"] as FavDocument;
                RefreshTreeView(favDoc);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 外部的公开引用方法
        /// <summary>
        /// 显示属性窗口
        /// </summary>
        public void ShowPropertyDlg()
        {
            this.InitFavPropertyDlg();
        }

        /// <summary>
        /// 显示属性窗口: title, createTime, updateTime, visitedTimes and link given (an RSS item's).
        /// </summary>
        public void ShowPropertyDlg(AppCommandArgs fields)
        {
            // The fields are stored before the window is built, so BindPropertyData shows them
            // instead of looking up Key.
            _fields = fields;
            this.InitFavPropertyDlg();
        }
        private AppCommandArgs _fields;

        /// <summary>
        /// Set by ShowAddEditFavDlg and read later by RefreshTreeView and OnOkClick, so it must
        /// describe the dialog that is currently open.
        /// </summary>
        private bool _isAdd = false;
        /// <summary>
        /// 显示添加编辑收藏夹窗口
        /// </summary>
        public void ShowAddEditFavDlg(string name, string url, bool isAdd)
        {
            // Each call creates a new window and new controls and attaches handlers to them, so
            // handlers do not accumulate on controls from an earlier call.
            this._isAdd = isAdd;

            _addEditFavDlg = _uIFactory.CreateCompactWindow("MainWindow_AddEditFavDlg");
            if (isAdd)
            {
                _addEditFavDlg.Text = "添加收藏";
            }
            else
            {
                _addEditFavDlg.Text = "编辑收藏";
            }

            _lblName = _uIFactory.CreateLabel("AddEditFavDlg_LblName");
            _lblName.Text = "名称：";

            _txtName = _uIFactory.CreateTextBox("AddEditFavDlg_TxtName");

            _lblUrl = _uIFactory.CreateLabel("AddEditFavDlg_LblUrl");
            _lblUrl.Text = "地址：";

            _txtUrl = _uIFactory.CreateTextBox("AddEditFavDlg_TxtUrl");

            _lblCreateAt = _uIFactory.CreateLabel("AddEditFavDlg_LblCreateAt");
            _lblCreateAt.Text = "创建在：";

            _createFolder = _uIFactory.CreateButton("AddEditFavDlg_CreateFolder");
            _createFolder.UseDefaultStyle = true;
            _createFolder.Text = "新建文件夹...";

            _tvFavorite = _uIFactory.CreateTreeView("AddEditFavDlg_TreeViewFavorite");
            _tvFavorite.FullRowSelect = true;
            _tvFavorite.ShowLines = false;
            _tvFavorite.HideSelection = false;
            _tvFavorite.ImageList = _favImgList;

            _ok = _uIFactory.CreateButton("AddEditFavDlg_Ok");
            _ok.Text = "确定";

            _cancel = _uIFactory.CreateButton("AddEditFavDlg_Cancel");
            _cancel.Text = "取消";

            _addEditFavDlg.AddChild(_lblName);
            _addEditFavDlg.AddChild(_txtName);
            _addEditFavDlg.AddChild(_lblUrl);
            _addEditFavDlg.AddChild(_txtUrl);
            _addEditFavDlg.AddChild(_lblCreateAt);
            _addEditFavDlg.AddChild(_createFolder);
            _addEditFavDlg.AddChild(_tvFavorite);
            _addEditFavDlg.AddChild(_ok);
            _addEditFavDlg.AddChild(_cancel);

            _addEditFavDlg.CancelButton = _cancel;
            _addEditFavDlg.AcceptButton = _ok;

            //注册事件
            _ok.Click += new EventHandler(OnOkClick);
            _cancel.Click += new EventHandler(

                delegate(object sender, EventArgs e)
                 {
                     _addEditFavDlg.Close();
                 }
                );

            _createFolder.Click += new EventHandler(OnCreateFolderClick);
            _tvFavorite.AfterLabelEdit += new NodeLabelEditEventHandler(OnTreeViewFavoriteAfterLabelEdit);

            // BindTreeView only requests the folder list. The tree fills when the completion
            // handler runs, and when a folder is being edited that handler may disable the address
            // box after its text is set here.
            BindTreeView();
            this._txtName.Text = name;
            this._txtUrl.Text = url;

            _addEditFavDlg.StartPosition = FormStartPosition.CenterScreen;
            _addEditFavDlg.SetTheme();
            _addEditFavDlg.ShowDialog(SyneVexCtrlr.Instance.CurrentMainWindowCtrlr.MainWindow);
        }

        /// <summary>
        /// “确认” 按钮事件
        /// </summary>
        private void OnOkClick(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected the root is used, so the target is the top level.
                TreeNode node = _tvFavorite.SelectedNode;
                if (node == null)
                {
                    node = _tvFavorite.Nodes[0];
                }

                if (_isAdd)
                {
                    AppCommandArgs args = new AppCommandArgs();
                    // The selected folder's Name is the parent key of the new entry. favType "1"
                    // is sent together with a url here, while folder creation sends "0".
                    args.AddData("key", node.Name);
                    args.AddData("favType", "1");
                    args.AddData("name", _txtName.Text);
                    args.AddData("url", _txtUrl.Text);

                    bool exist = false;
                    // The tree holds only folders, so this compares the new name by exact text
                    // with the selected folder's direct subfolders; a clash shows an error and
                    // keeps the window open.
                    foreach (TreeNode n in node.Nodes)
                    {
                        if (n.Text == _txtName.Text)
                        {
                            exist = true;
                            break;
                        }
                    }
                    if (exist)
                    {
                        IMessageBox msg = this._uIFactory.CreateMessageBox("msgbox1");
                        msg.Show("系统提示", "您创建的文件已存在，请重新创建！", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    AppCommand ac = new AppCommand(this, AppCommandID.kFavAdd, args);
                    _clientController.Send(ac);
                }
                else
                {
                    AppCommandArgs args = new AppCommandArgs();
                    args.AddData("srcKey", _key);
                    args.AddData("name", _txtName.Text);
                    args.AddData("url", _txtUrl.Text);
                    // If the selected node is the edited item itself, as when editing a folder
                    // that RefreshTreeView preselected, the destination is its parent; for
                    // example, folder F2 under F1 sends destKey F1, while picking F3 sends F3. A
                    // selected root has no parent and sends its own empty name.
                    args.AddData("destKey", node.Name == _key && node.Parent != null ? node.Parent.Name : node.Name);

                    AppCommand ac = new AppCommand(this, AppCommandID.kFavEdit, args);
                    _clientController.Send(ac);
                }
                // The window closes only after the command is sent; if anything throws, the error
                // is logged and the window stays open.
                _addEditFavDlg.Close();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 创建新文件夹
        /// </summary>
        private void OnCreateFolderClick(object sender, EventArgs e)
        {
            try
            {
                string name = "新建文件夹";
                // Label editing is switched on just before the new node is edited and off again in
                // the after-edit handler, so existing nodes cannot be renamed at other times.
                _tvFavorite.LabelEdit = true;

                TreeNode newNode = null;
                // Without a selection the default-named node is added at the top level beside the
                // root; otherwise it goes under the selected folder, which is expanded so the node
                // is visible for editing.
                if (this._tvFavorite.SelectedNode == null)
                {
                    newNode = this._tvFavorite.Nodes.Add(name);
                }
                else
                {
                    newNode = this._tvFavorite.SelectedNode.Nodes.Add(name);
                    this._tvFavorite.SelectedNode.Expand();
                }
                newNode.BeginEdit();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 创建文本框的一个事件
        /// </summary>
        private void OnTreeViewFavoriteAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                this._tvFavorite.LabelEdit = false;
                // Label is null when the edit is cancelled and may be empty; both cases fall back
                // to the default name.
                string label = string.IsNullOrEmpty(e.Label) ? "新建文件夹" : e.Label;
                e.Node.Text = label;

                bool exist = false;
                // Siblings are compared by exact text, skipping the node itself. For example,
                // naming a new folder "A" beside an existing "A" removes the new node and shows an
                // error instead of sending a command.
                foreach (TreeNode n in e.Node.Parent.Nodes)
                {
                    if (n.Text == label && n != e.Node)
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist)
                {
                    this._tvFavorite.Nodes.Remove(e.Node);
                    IMessageBox msg = this._uIFactory.CreateMessageBox("msgbox1");
                    msg.Show("系统提示", "您创建的文件夹已存在，请重新创建！", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                TreeNode node = e.Node;

                AppCommandArgs args = new AppCommandArgs();
                //直接向内存添加一个folder
                args.AddData("key", node.Parent == null ? string.Empty : node.Parent.Name);
                args.AddData("favType", "0");
                args.AddData("name", label);
                AppCommand ac = new AppCommand(ClientStaticDefine.UiControl, AppCommandID.kFavAdd, args);
                // The completion handler reloads the folder list, which replaces the typed-in node
                // with one built from the returned document.
                ac.SetCompleteUIHandler(new AppCommandCompleteDelegate(this.OnAddFolderComplete), ClientStaticDefine.UiControl);
                
                _clientController.Send(ac);
                // OK stays disabled until that reload finishes, so an entry cannot be saved
                // against a tree whose new folder node has no ID yet.
                this._ok.Enabled = false;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnAddFolderComplete(System.Collections.Hashtable htRes)
        {
            // Rebuilding from a fresh list also re-runs the Key-based selection, so the selection
            // returns to the preselected folder rather than the new one.
            BindTreeView();
            this._ok.Enabled = true;
        }
        #endregion
    }
}
