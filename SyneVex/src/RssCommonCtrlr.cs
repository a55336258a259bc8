/*
 * Runs a modal dialog for adding or editing an RSS subscription, where the folder is picked from a
 * tree built from the controller's RSS document. A caller sets IsAdd, RssTitle, RssUrl, RssKey and
 * Discover, then calls ShowAddEditRssDlg. That call builds a new window, copies the title and URL
 * into text boxes and requests the document; its completion handler rebuilds the folder tree on
 * the UI control's thread and selects the node named by RssKey. OK sends an add or edit command
 * whose reply either closes the window or shows an error. A new folder is added to the tree first
 * and sent to the controller only when its label edit ends.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using VelleRa;
using VelleRa.Base;
using SolsaVio;
using VelleRa.Common;

namespace SyneVex
{
    public class RssCommonCtrlr
    {
        private IPrimaryController _clientController;
        private PrimaryController _primaryController;
        private IUIFactory _uIFactory;
        private ICompactWindow _addEditRssDlg;
        private ILabel _lblName;
        private ITextBox _txtName;
        private ILabel _lblUrl;
        private ITextBox _txtUrl;
        private ILabel _lblCreateAt;
        private IButton _createFolder;
        private ITreeView _treeViewRss;
        private ILabel _lblResult;
        private IButton _ok;
        private IButton _cancel;
        /// <summary>
        /// When true, the URL box is locked and an add request is sent with checkRss false.
        /// </summary>
        private bool _discover = false;
        public string RssTitle { get { return _rssTitle; } set { _rssTitle = value; } }
        public string RssUrl { get { return _rssUrl; } set { _rssUrl = value; } }
        public string RssKey { get { return _rssKey; } set { _rssKey = value; } }
        public bool IsAdd { get { return _isAdd; } set { _isAdd = value; } }
        public bool Discover { get { return _discover; } set { _discover = value; } }
        /// <summary>
        /// In add mode, this is the key of the folder to preselect. In edit mode, it is the key of
        /// the item being edited, sent as key in the edit request. Empty selects the root node.
        /// </summary>
        private string _rssKey = string.Empty;
        private string _rssTitle = string.Empty;
        private string _rssUrl = string.Empty;
        private bool _isAdd = true;
        /// <summary>
        /// Holds the single folder icon, whose key every tree node uses for both its normal and its
        /// selected image.
        /// </summary>
        private ImageList _rssImgList = new ImageList();

        public RssCommonCtrlr(IPrimaryController clientController, PrimaryController primaryController, IUIFactory factory)
        {
            _clientController = clientController;
            _primaryController = primaryController;
            _uIFactory = factory;

            _rssImgList.Images.Clear();
            _rssImgList.Images.Add("MenuIcons_Favorite_Folder", ResUtil.GetImage(ResEnum.AppImage, "MenuIcons_Favorite_Folder"));
        }
        private void InitializeComponentForAddEditRssScribe()
        {
            // Every call creates a fresh window and controls, replacing the previous references,
            // and wires all handlers anew.
            _addEditRssDlg = _uIFactory.CreateCompactWindow("MainWindow_AddEditRssDlg");
            // _isAdd is read once while the window is built, so changing IsAdd afterwards leaves the
            // title unchanged.
            if (_isAdd)
                _addEditRssDlg.Text = "添加Rss订阅";
            else
                _addEditRssDlg.Text = "编辑Rss订阅";

            _lblName = _uIFactory.CreateLabel("AddEditRssDlg_LblName"); _lblName.Text = "名称：";
            _txtName = _uIFactory.CreateTextBox("AddEditRssDlg_TxtName");
            _lblUrl = _uIFactory.CreateLabel("AddEditRssDlg_LblUrl"); _lblUrl.Text = "地址：";
            _txtUrl = _uIFactory.CreateTextBox("AddEditRssDlg_TxtUrl");
            _lblCreateAt = _uIFactory.CreateLabel("AddEditRssDlg_LblCreateAt"); _lblCreateAt.Text = "创建在：";
            _createFolder = _uIFactory.CreateButton("AddEditRssDlg_CreateFolder"); _createFolder.Text = "新建文件夹...";
            _treeViewRss = _uIFactory.CreateTreeView("AddEditRssDlg_TreeViewRss");
            // HideSelection false keeps the chosen folder highlighted while the text boxes have
            // focus.
            _treeViewRss.FullRowSelect = true;
            _treeViewRss.ShowLines = false;
            _treeViewRss.HideSelection = false;
            _treeViewRss.ImageList = _rssImgList;
            _lblResult = _uIFactory.CreateLabel("AddEditRssDlg_LblResult"); _lblResult.Text = "";
            _ok = _uIFactory.CreateButton("AddEditRssDlg_Ok"); _ok.Text = "确定";
            _cancel = _uIFactory.CreateButton("AddEditRssDlg_Cancel"); _cancel.Text = "取消";
            _addEditRssDlg.AddChild(_lblName);
            _addEditRssDlg.AddChild(_txtName);
            _addEditRssDlg.AddChild(_lblUrl);
            _addEditRssDlg.AddChild(_txtUrl);
            _addEditRssDlg.AddChild(_lblCreateAt);
            _addEditRssDlg.AddChild(_createFolder);
            _addEditRssDlg.AddChild(_treeViewRss);
            _addEditRssDlg.AddChild(_lblResult);
            _addEditRssDlg.AddChild(_ok);
            _addEditRssDlg.AddChild(_cancel);
            _ok.Click += new EventHandler(OnOkClick);
            _cancel.Click += delegate { _addEditRssDlg.Close(); };
            _createFolder.Click += new EventHandler(OnCreateFolderClick);
            // AfterLabelEdit is where a newly created folder is actually sent to the controller.
            _treeViewRss.AfterLabelEdit += new NodeLabelEditEventHandler(OnTreeViewRssAfterLabelEdit);
            _addEditRssDlg.StartPosition = FormStartPosition.CenterScreen;
            _addEditRssDlg.SetTheme();
        }

        private TreeNode FindTreeNode(string key)
        {
            TreeNode result = null;
            // Find matches on node Name, which holds the RSS item ID, through all levels. Zero
            // matches and more than one match both return null.
            TreeNode[] nodes = _treeViewRss.Nodes.Find(key, true);
            if (nodes.Length == 1)
            {
                result = nodes[0];
            }
            return result;
        }

        /// <summary>
        /// 绑定TreeView
        /// </summary>
        private void BindTreeView()
        {
            // The request completes through OnGetRssScribeListComplete, which receives the
            // document under res.
            AppCommand appCmd = new AppCommand(this, XmlDef.CMD_RssGetDocument, AppCommandArgs.Empty);
            appCmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(OnGetRssScribeListComplete));
            _clientController.Send(appCmd);
        }

        /// <summary>
        /// 刷新TreeView
        /// </summary>
        private void RefreshTreeView(RssDocument rssDoc)
        {
            // All tree work runs inside UiControl.Invoke, so the control is changed on the thread
            // that owns UiControl, whichever thread delivers the document. BeginUpdate and
            // EndUpdate keep the tree from redrawing for each node.
            ClientStaticDefine.UiControl.Invoke(new InvokeDelegate(() =>
            {
                _treeViewRss.BeginUpdate();
                _treeViewRss.Nodes.Clear();

                TreeNode rootNode = new TreeNode("Rss");
                // The root's empty Name is the key sent when a feed or folder is placed under the
                // root.
                rootNode.Name = string.Empty;
                // Only folders are bound, at every level, so feeds never appear in the tree and a
                // feed's key never matches a node.
                foreach (RssItem rssItem in rssDoc.ChildItems)
                {
                    if (rssItem.ItemType == RssItemType.Folder)
                    {
                        BindTreeNode(rootNode, rssItem);
                    }
                }
                _treeViewRss.Nodes.Add(rootNode);

                TreeNode selectedNode = null;
                if (string.IsNullOrEmpty(_rssKey))
                {
                    selectedNode = rootNode;
                }
                else
                {
                    selectedNode = FindTreeNode(_rssKey);
                }

                if (selectedNode != null)
                {
                    selectedNode.Expand();
                    _treeViewRss.SelectedNode = selectedNode;
                    // Edit mode with a key found among the folders: the URL box, the new-folder
                    // button and the tree are all locked, so only the name can be changed.
                    if (!_isAdd)
                    {
                        _txtUrl.Enabled = false;
                        _createFolder.Enabled = false;
                        _treeViewRss.Enabled = false;
                    }
                }
                else
                {
                    // No folder matched RssKey, which in edit mode is the case for a feed. The
                    // root is selected, and the tree and the new-folder button are locked, while
                    // the URL stays editable.
                    _treeViewRss.SelectedNode = rootNode;
                    if (!_isAdd)
                    {
                        _createFolder.Enabled = false;
                        _treeViewRss.Enabled = false;
                    }
                }
                _treeViewRss.EndUpdate();
            }));
        }

        /// <summary>
        /// BindTreeNode
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="rssItem"></param>
        private TreeNode BindTreeNode(TreeNode parentNode, RssItem rssItem)
        {
            // Name carries the item ID that FindTreeNode matches and that is sent as key. Tag
            // keeps the RssItem so OnTreeViewRssAfterLabelEdit can rename it and send it.
            TreeNode rssTreeNode = new TreeNode(rssItem.Name);
            rssTreeNode.Name = rssItem.ID;
            rssTreeNode.ImageKey = "MenuIcons_Favorite_Folder";
            rssTreeNode.SelectedImageKey = "MenuIcons_Favorite_Folder";
            rssTreeNode.Tag = rssItem;

            // Sub-folders are attached before this node joins its parent, so each subtree is
            // complete when it is added. A null parent puts the node at the top level of the tree.
            foreach (RssItem rssSubItem in rssItem.ChildItems)
            {
                if (rssSubItem.ItemType == RssItemType.Folder)
                {
                    BindTreeNode(rssTreeNode, rssSubItem);
                }
            }
            if (parentNode == null)
            {
                _treeViewRss.Nodes.Add(rssTreeNode);
            }
            else
            {
                parentNode.Nodes.Add(rssTreeNode);
            }
            return rssTreeNode;
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // This needs the controls to exist, so it runs after
            // InitializeComponentForAddEditRssScribe. The tree is filled later, when the document
            // request completes.
            _txtName.Text = _rssTitle;
            _txtUrl.Text = _rssUrl;

            if (Discover)
            {
                _txtUrl.Enabled = false;
            }

            BindTreeView();
        }

        /// <summary>
        /// AddRssSubCompleted
        /// </summary>
        /// <param name="htRes"></param>
        private void AddRssSubCompleted(Hashtable htRes)
        {
            if (htRes != null && htRes.Count > 0)
            {
                string strRes = (string)htRes["res"];
                _addEditRssDlg.Close();
            }
        }
        #region Public Interface
        public void ShowAddEditRssDlg()
        {
            // Building, binding and showing happen in this order on every call, so the property
            // values set before the call are the ones shown.
            InitializeComponentForAddEditRssScribe();
            BindData();
            _addEditRssDlg.ShowDialog(SyneVexCtrlr.Instance.CurrentMainWindowCtrlr.MainWindow);
        }
        #endregion

        #region Memeber Event Handle
        private void OnGetRssScribeListComplete(Hashtable htRes)
        {
            // A reply without res leaves the tree empty.
            if (!htRes.Contains("res"))
                return;

            RssDocument rssDoc = htRes["res"] as RssDocument;
            RefreshTreeView(rssDoc);

        }

        private void OnAddRssScribeListComplete(Hashtable htRes)
        {
            // This handler is shared by add and edit. Only the string 1 counts as success and
            // closes the window. Any other value, including none, shows the error text and
            // re-enables OK for another try.
            string strRes = (string)htRes["res"];
            if ("1" != strRes)
            {
                _lblResult.Text = "该地址无法订阅.";
                _ok.Enabled = true;
                return;
            }
            _addEditRssDlg.Close();
        }
        private void OnOkClick(object sender, EventArgs e)
        {
            try
            {
                #region 参数检查
                // Both fields are checked after trimming, so whitespace-only input is rejected. OK
                // is still enabled on this path, because it is disabled only after the check.
                if (string.IsNullOrEmpty(_txtUrl.Text.Trim())
                    || string.IsNullOrEmpty(_txtName.Text.Trim()))
                {
                    IMessageBox esMsgBox = _uIFactory.CreateMessageBox("msgbox1");
                    esMsgBox.Show("提示", "名称或地址不能为空值！", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                #endregion

                // OK stays disabled until OnAddRssScribeListComplete re-enables it or closes the
                // window, so a second request cannot be sent while one is pending.
                _ok.Enabled = false;
                _lblResult.Text = "正在验证RSS feed...";

                if (_isAdd)
                {
                    Uri uriResult;
                    // Only add mode requires an absolute URI. Text without a scheme fails here,
                    // and no command is sent.
                    if (!Uri.TryCreate(_txtUrl.Text.Trim(), UriKind.Absolute, out uriResult))
                    {
                        _ok.Enabled = true;
                        _lblResult.Text = "地址错误，无法订阅";
                        return;
                    }
                    string key = string.Empty;
                    // The selected folder's Name becomes the parent key; selecting the root gives
                    // an empty key.
                    if (_treeViewRss.SelectedNode != null)
                        key = _treeViewRss.SelectedNode.Name;

                    AppCommandArgs args = new AppCommandArgs();
                    args.AddData("title", _txtName.Text.Trim());
                    args.AddData("link", _txtUrl.Text.Trim());
                    args.AddData("key", key);
                    args.AddData("checkRss", !_discover);

                    // The completion handler runs through UiControl, so it can change the dialog's
                    // controls directly.
                    AppCommand appCmd = new AppCommand(VelleRa.Common.ClientStaticDefine.UiControl, XmlDef.CMD_RssAdd, args);
                    appCmd.SetCompleteUIHandler(new AppCommandCompleteDelegate(OnAddRssScribeListComplete), VelleRa.Common.ClientStaticDefine.UiControl);
                    _clientController.Send(appCmd);
                }
                else
                {
                    AppCommandArgs args = new AppCommandArgs();
                    args.AddData("key", _rssKey);
                    args.AddData("newName", _txtName.Text.Trim());
                    args.AddData("newUrl", _txtUrl.Text.Trim());
                    // The feed is checked again only when the trimmed URL differs from the one the
                    // dialog opened with; an unchanged URL sends false.
                    args.AddData("checkRss", _txtUrl.Text.Trim()!=_rssUrl);

                    AppCommand appCmd = new AppCommand(VelleRa.Common.ClientStaticDefine.UiControl, XmlDef.CMD_RssEdit, args);
                    appCmd.SetCompleteUIHandler(new AppCommandCompleteDelegate(OnAddRssScribeListComplete), VelleRa.Common.ClientStaticDefine.UiControl);
                    _clientController.Send(appCmd);
                }
            }
            catch (Exception exc)
            {
                // Any exception re-enables OK so the user can try again.
                _ok.Enabled = true;
                BrinovikTrace.Error(exc.ToString());
            }
        }

        private void OnCreateFolderClick(object sender, EventArgs e)
        {
            try
            {
                // Label editing is switched on just for the new node; OnTreeViewRssAfterLabelEdit
                // switches it off again.
                _treeViewRss.LabelEdit = true;

                RssItem rssItem = new RssDocument().CreateRssItem();
                rssItem.Name = "新建文件夹";
                rssItem.TooltipText = "新建文件夹";
                TreeNode node = _treeViewRss.SelectedNode;
                if (node == null)
                {
                    // With nothing selected, the first top-level node, which is the root, becomes
                    // the parent.
                    node = _treeViewRss.Nodes[0];
                }
                // The new RssItem has its ID already, so this node's Name is the folder's key, the
                // one a feed or subfolder chosen under it is added with.
                TreeNode subNode = BindTreeNode(node, rssItem);
                node.Expand();
                // BeginEdit opens the label for typing, and the folder reaches the controller only
                // when that edit ends.
                subNode.BeginEdit();

            }
            catch (Exception exc)
            {
                BrinovikTrace.Error(exc.ToString());
            }
        }

        private void OnTreeViewRssAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                // An empty label shows an error and, once the message is confirmed with OK,
                // reopens the edit on the same node.
                if (string.Empty == e.Label)
                {
                    IMessageBox esMsgBox = _uIFactory.CreateMessageBox("msgbox1");
                    if (DialogResult.OK == esMsgBox.Show("提示", "文件夹名称不能为空！", MessageBoxButtons.OK, MessageBoxIcon.Error))
                    {
                        _treeViewRss.LabelEdit = true;
                        e.Node.BeginEdit();
                        return;
                    }
                }
                _treeViewRss.LabelEdit = false;

                // A null label, which comes when the edit is cancelled, keeps the default folder
                // name.
                string name = "新建文件夹";
                if (e.Label != null)
                {
                    name = e.Label;
                }
                AppCommandArgs args = new AppCommandArgs();
                RssItem rssItem = e.Node.Tag as RssItem;
                rssItem.Name = name;
                // The parent node's Name is the key of the folder to create under. No completion
                // handler is set, so the tree is not refreshed from the reply.
                args.AddData("key", e.Node.Parent.Name);
                args.AddData("item", rssItem);
                AppCommand appCmd = new AppCommand(this, XmlDef.CMD_RssAdd, args);
                _clientController.Send(appCmd);
                e.Node.EndEdit(true);
            }
            catch (Exception exc)
            {
                BrinovikTrace.Error(exc.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Parameterless delegate that wraps the lambda passed to UiControl.Invoke.
        /// </summary>
        private delegate void InvokeDelegate();
    }
}
