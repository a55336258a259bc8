/*
 * Builds and shows modal dialogs for importing an OPML file into the RSS subscription tree and for
 * exporting from that tree to an OPML file. Each Show call rebuilds its dialog into the same
 * shared fields, requests the subscription tree through a command, and shows the dialog owned by
 * the current main window. The tree arrives in a completion callback and is rebuilt into the combo
 * box through the UI control, with a node preselected from SelectedKey. OK validates the path,
 * sends an import or export command with the path and the selected tree value, and then closes the
 * dialog. A completion callback shows a success message.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using VelleRa.Common;
using SolsaVio;

namespace SyneVex
{
    public class RssImpExpCtrlr
    {        
        private IPrimaryController _clientController;
        private PrimaryController  _primaryController;

        private IUIFactory _uIFactory;

        private ICompactWindow _importRssDlg;
        private ICompactWindow _exportRssDlg;
        /// <summary>
        /// Holds the one folder icon under "MenuIcons_Favorite_Folder". Every tree node, the root
        /// included, uses that key, so the list is filled in the constructor before any tree is
        /// built.
        /// </summary>
        private ImageList _sideTabImgList = new ImageList();

        /// <summary>
        /// These widget fields are shared by both dialogs and reassigned each time one is built, so
        /// the handlers always act on the controls of the dialog built last.
        /// </summary>
        private IGroupBox _groupboxImpType;
        private ILabel _lblOpml;
        private ITextBox _txtOPMLFolder;
        private IButton _btnSelectOMPLFolder;
        private ILabel _imgInfo;
        private ILabel _lblOPMLDesc;

        private IGroupBox _groupboxExpType;
        private ILabel _lblSelect;
        private IComboBoxTree _comboboxTreeRss;

        private IButton _impOk;
        private IButton _impCancel;
        private IButton _expOk;
        private IButton _expCancel;

        /// <summary>
        /// Name, which is the RSS item ID, of the node to preselect. Empty selects the root. Set it
        /// before showing a dialog, because the selection is applied when the tree data arrives.
        /// </summary>
        private string _selKey = string.Empty;
    
        public string SelectedKey
        {
            get { return _selKey; }
            set { _selKey = value; }
        }

        public RssImpExpCtrlr(IPrimaryController clientController, PrimaryController primaryController, IUIFactory factory)
        {
            _clientController = clientController;
            _primaryController = primaryController;
            _uIFactory = factory;

            _sideTabImgList.Images.Add("MenuIcons_Favorite_Folder", VelleRa.Base.ResUtil.GetImage(VelleRa.Base.ResEnum.Menu, "MenuIcons_Favorite_Folder"));
        }

        /// <summary>
        /// Import layout: the "source" group holds the OPML path box, the browse button and the
        /// description, and the "target" group holds the tree combo whose selection is sent as the
        /// import key. Each call creates a new window and new controls.
        /// </summary>
        private void InitializeComponentForImport()
        {
            _importRssDlg = _uIFactory.CreateCompactWindow("MainWindow_ImportRssDlg");
            _importRssDlg.Text = "导入Rss订阅";

            _groupboxImpType = _uIFactory.CreateGroupBox("ImportRssDlg_GroupboxImpType");
            _groupboxImpType.Text = "数据来源";

            _lblOpml = _uIFactory.CreateLabel("ImportRssDlg_LblOPML");
            _lblOpml.Text = "OPML:";

            _txtOPMLFolder = _uIFactory.CreateTextBox("ImportRssDlg_TxtOPMLPath");
            _txtOPMLFolder.ReadOnly = true;

            _btnSelectOMPLFolder = _uIFactory.CreateButton("ImportRssDlg_BtnSelectOPMLFolder");
            _btnSelectOMPLFolder.UseDefaultStyle = true;
            _btnSelectOMPLFolder.Text = "...";
            // Cancelling the file picker returns an empty string. That clears any path chosen
            // earlier and makes OK show the "choose a file" message.
            _btnSelectOMPLFolder.Click += (sender, e) =>
            {
                _txtOPMLFolder.Text = OpenOpmlFile();
            };

            _imgInfo = _uIFactory.CreateIamgeLabel("ImportRssDlg_LblImgInfo", false);

            _lblOPMLDesc = _uIFactory.CreateLabel("ImportRssDlg_LblOPMLDesc");
            _lblOPMLDesc.AutoSize = false;
            _lblOPMLDesc.Text = "OPML(Outline Processor Markup Language)是一种XML规范的文件格式，主要用来交换RSS订阅。";            

            _groupboxExpType = _uIFactory.CreateGroupBox("ImportRssDlg_GroupboxExpType");
            _groupboxExpType.Text = "数据目标";

            _lblSelect = _uIFactory.CreateLabel("ImportRssDlg_Select");
            _lblSelect.Text = "请选择：";

            _comboboxTreeRss = _uIFactory.CreateComboBoxTree("ImportRssDlg_ComboboxRss");
            _comboboxTreeRss.Imagelist = _sideTabImgList;

            _groupboxImpType.AddChild(_lblOpml);
            _groupboxImpType.AddChild(_txtOPMLFolder);
            _groupboxImpType.AddChild(_btnSelectOMPLFolder);
            _groupboxImpType.AddChild(_imgInfo);
            _groupboxImpType.AddChild(_lblOPMLDesc);

            _groupboxExpType.AddChild(_lblSelect);
            _groupboxExpType.AddChild(_comboboxTreeRss);

            _impOk = _uIFactory.CreateButton("ImportRssDlg_ImpOk");
            _impOk.Text = "确定";
            _impCancel = _uIFactory.CreateButton("ImportRssDlg_ImpCancel");
            _impCancel.Text = "取消";

            _importRssDlg.AddChild(_groupboxImpType);
            _importRssDlg.AddChild(_groupboxExpType);
            _importRssDlg.AddChild(_impOk);
            _importRssDlg.AddChild(_impCancel);

            _importRssDlg.CancelButton = _impCancel;
            _importRssDlg.AcceptButton = _impOk;

            _impOk.Click += new EventHandler(OnImpOkClick);
            _impCancel.Click += new EventHandler(OnImpCancelClick);
            _importRssDlg.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Export reuses the same fields but swaps the groups: the "source" group now holds the
        /// tree combo, and the "target" group holds the path box and the Save As button.
        /// </summary>
        private void InitializeComponentForExport()
        {
            _exportRssDlg = _uIFactory.CreateCompactWindow("MainWindow_ExportRssDlg");
            _exportRssDlg.Text = "导出Rss订阅";

            _groupboxImpType = _uIFactory.CreateGroupBox("ExportRssDlg_GroupboxImpType");
            _groupboxImpType.Text = "数据来源";

            _lblOpml = _uIFactory.CreateLabel("ExportRssDlg_LblOPML");
            _lblOpml.Text = "目  标:";

            _txtOPMLFolder = _uIFactory.CreateTextBox("ExportRssDlg_TxtOPMLPath");
            _txtOPMLFolder.ReadOnly = true;

            _btnSelectOMPLFolder = _uIFactory.CreateButton("ExportRssDlg_BtnSelectOPMLFolder");
            _btnSelectOMPLFolder.UseDefaultStyle = true;
            _btnSelectOMPLFolder.Text = "...";
            _btnSelectOMPLFolder.Click += (sender, e) =>
            {
                _txtOPMLFolder.Text = OpenSaveAs();
            };

            _imgInfo = _uIFactory.CreateIamgeLabel("ExportRssDlg_LblImgInfo", false);

            _lblOPMLDesc = _uIFactory.CreateLabel("ExportRssDlg_LblOPMLDesc");
            _lblOPMLDesc.AutoSize = false;
            _lblOPMLDesc.Text = "请选择放置导出的Rss文件的位置。";

            _groupboxExpType = _uIFactory.CreateGroupBox("ExportRssDlg_GroupboxExpType");
            _groupboxExpType.Text = "数据目标";

            _lblSelect = _uIFactory.CreateLabel("ExportRssDlg_Select");
            _lblSelect.Text = "请选择：";

            _comboboxTreeRss = _uIFactory.CreateComboBoxTree("ExportRssDlg_ComboboxRss");
            _comboboxTreeRss.Imagelist = _sideTabImgList;

            _groupboxExpType.AddChild(_lblOpml);
            _groupboxExpType.AddChild(_txtOPMLFolder);
            _groupboxExpType.AddChild(_btnSelectOMPLFolder);
            _groupboxExpType.AddChild(_imgInfo);
            _groupboxExpType.AddChild(_lblOPMLDesc);

            _groupboxImpType.AddChild(_lblSelect);
            _groupboxImpType.AddChild(_comboboxTreeRss);

            _expOk = _uIFactory.CreateButton("ExportRssDlg_ExpOk");
            _expOk.Text = "确定";
            _expCancel = _uIFactory.CreateButton("ExportRssDlg_ExpCancel");
            _expCancel.Text = "取消";

            _exportRssDlg.AddChild(_groupboxImpType);
            _exportRssDlg.AddChild(_groupboxExpType);
            _exportRssDlg.AddChild(_expOk);
            _exportRssDlg.AddChild(_expCancel);

            _exportRssDlg.CancelButton = _expCancel;
            _exportRssDlg.AcceptButton = _expOk;

            _expOk.Click += new EventHandler(OnExpOkClick);
            _expCancel.Click += new EventHandler(OnExpCancelClick);
            _exportRssDlg.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Returns the picked file name, or an empty string when the dialog is not confirmed with
        /// OK, and callers treat empty as nothing chosen. Filter index 1 preselects the .opml/.xml
        /// filter.
        /// </summary>
        private string OpenOpmlFile()
        {
            string strPath = string.Empty;

            System.Windows.Forms.OpenFileDialog openFileDlg = new System.Windows.Forms.OpenFileDialog();
            openFileDlg.InitialDirectory = "C:\\";
            openFileDlg.Filter = "OPML Files(*.opml,*.xml)|*.opml;*.xml|ALL(*.*)|*.*";
            openFileDlg.FilterIndex = 1;

            if (DialogResult.OK == openFileDlg.ShowDialog())
            {               
                strPath = openFileDlg.FileName;
            }
            
          
            return strPath;
        }

        /// <summary>
        /// Same contract as OpenOpmlFile: it returns an empty string unless the user confirms. The
        /// suggested name is RssSubscribe.opml, and only *.opml is offered.
        /// </summary>
        private string OpenSaveAs()
        {
            string strPath = string.Empty;

            System.Windows.Forms.SaveFileDialog saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            saveFileDlg.Filter = "OPML Files|*.opml";
            saveFileDlg.FileName = "RssSubscribe.opml";

            if (DialogResult.OK == saveFileDlg.ShowDialog())
            {
                strPath = saveFileDlg.FileName;
            }

            return strPath;
        }

        /// <summary>
        /// Looks up by node Name, which BindTreeNode sets to the item ID, searching all levels. It
        /// returns null unless exactly one node matches, so a missing or duplicated ID falls back
        /// to the default selection in RefreshTreeView.
        /// </summary>
        private TreeNode FindTreeNode(string key)
        {
            TreeNode node = null;
            TreeNode[] nodes = _comboboxTreeRss.Nodes.Find(key, true);
            if (nodes.Length == 1)
            {
                node = nodes[0];
            }
            return node;
        }

        /// <summary>
        /// The tree is not filled here. The command's completion handler,
        /// OnGetRssScribeListComplete, receives the result table and passes it on to
        /// RefreshTreeView.
        /// </summary>
        private void BindTreeView()
        {
            AppCommand appCmd = new AppCommand(this, AppCommandList.RssOper_RefreshRssScribeTree, AppCommandArgs.Empty);
            appCmd.SetCompleteSyncHandler(OnGetRssScribeListComplete);

            _clientController.Send(appCmd);
        }

        private delegate void UiInvokeDelegate();
        private void RefreshTreeView(RssDocument rssDoc)
        {
            // The rebuild runs through UiControl.Invoke so that the combo box is touched on that
            // control's thread, whichever thread delivers the completion callback.
            ClientStaticDefine.UiControl.Invoke(new UiInvokeDelegate(
                delegate()
                {
                    _comboboxTreeRss.Nodes.Clear();
                    // The root gets an empty Name, so it can never match a non-empty key in
                    // FindTreeNode.
                    TreeNode rootNode = new TreeNode("Rss");
                    rootNode.Name = string.Empty;
                    rootNode.ImageKey = "MenuIcons_Favorite_Folder";
                    rootNode.SelectedImageKey = "MenuIcons_Favorite_Folder";

                    // Only children of type Item become nodes. Other types, and everything under
                    // them, are left out.
                    foreach (RssItem rssItem in rssDoc.ChildItems)
                    {
                        if (rssItem.ItemType == RssItemType.Item)
                        {
                            BindTreeNode(rootNode, rssItem);
                        }
                    }

                    _comboboxTreeRss.Nodes.Add(rootNode);

                    //默认选中
                    TreeNode selNode = null;
                    
                    if (String.IsNullOrEmpty(_selKey))
                    {
                        selNode = rootNode;
                    }
                    else
                    {
                        selNode = FindTreeNode(_selKey);
                    }

                    // Example: with _selKey "abc" and one node named "abc", that node is selected.
                    // With no match, or with two matches, FindTreeNode gives null and Nodes[0],
                    // the root, is selected instead.
                    if (selNode != null)
                    {
                        _comboboxTreeRss.SelectedNode = selNode;
                    }
                    else
                    {
                        _comboboxTreeRss.SelectedNode = _comboboxTreeRss.Nodes[0];
                    }

                    //全部展开
                    _comboboxTreeRss.ExpandAll();
                }
                )
            );
        }

        /// <summary>
        /// Works depth-first: the node is tagged with its RssItem, and its Item-type children are
        /// attached recursively before it joins its parent. With a null parent it goes to the top
        /// level of the combo tree.
        /// </summary>
        private TreeNode BindTreeNode(TreeNode parentNode, RssItem rssItem)
        {
            TreeNode treeNode = new TreeNode(rssItem.Name);
            treeNode.Name = rssItem.ID;
            treeNode.ImageKey = "MenuIcons_Favorite_Folder";
            treeNode.SelectedImageKey = "MenuIcons_Favorite_Folder";
            treeNode.Tag = rssItem;

            foreach (RssItem subItem in rssItem.ChildItems)
            {
                if (subItem.ItemType == RssItemType.Item)
                {
                    BindTreeNode(treeNode, subItem);
                }
            }            

            if (parentNode == null)
            {
                _comboboxTreeRss.Nodes.Add(treeNode);
            }
            else
            {
                parentNode.Nodes.Add(treeNode);
            }
            return treeNode;
        }

        /// <summary>
        /// BindTreeView must come after the controls are created and before ShowDialog, which
        /// blocks until the dialog closes. The owner is the current main window.
        /// </summary>
        public void ShowImportRssDlg()
        {
            InitializeComponentForImport();
            BindTreeView();
            _importRssDlg.SetTheme();
            _importRssDlg.ShowDialog(SyneVexCtrlr.Instance.CurrentMainWindowCtrlr.MainWindow);
        }
        /// <summary>
        /// Same sequence as import, using the export controls.
        /// </summary>
        public void ShowExportRssDlg()
        {
            InitializeComponentForExport();
            BindTreeView();
            _exportRssDlg.SetTheme();
            _exportRssDlg.ShowDialog(SyneVexCtrlr.Instance.CurrentMainWindowCtrlr.MainWindow);
        }

        /// <summary>
        /// Without a "res" entry the freshly built tree stays empty. Otherwise the entry is taken
        /// as an RssDocument and handed to RefreshTreeView.
        /// </summary>
        private void OnGetRssScribeListComplete(Hashtable htRes)
        {
            if (!htRes.Contains("res")) return;
            RssDocument rssDoc = htRes["res"] as RssDocument;
            RefreshTreeView(rssDoc);
        }

        /// <summary>
        /// An empty path shows a stop message and keeps the dialog open. Otherwise OK is disabled
        /// against a second send, the path and the selected tree value go out under "filePath" and
        /// "key", and the dialog closes right after Send. Errors are logged, and the dialog stays
        /// open.
        /// </summary>
        private void OnImpOkClick(object sender, System.EventArgs e)
        {
            try
            {
                if (string.Empty == _txtOPMLFolder.Text)
                {
                    IMessageBox msgBox = _uIFactory.CreateMessageBox("msgbox1");
                    msgBox.Show("提示", "请选择要导入的OPML文件地址", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                _impOk.Enabled = false;

                AppCommandArgs appCmdArgs = new AppCommandArgs();
                appCmdArgs.AddData("filePath", _txtOPMLFolder.Text);
                appCmdArgs.AddData("key", _comboboxTreeRss.SelectedValue);
                AppCommand appCmd = new AppCommand(this, AppCommandList.RssOper_ImportRssData, appCmdArgs);
                appCmd.SetCompleteSyncHandler(ImportRssDataComplete);

                _clientController.Send(appCmd);

                _importRssDlg.Close();
            }
            catch (Exception err)
            {
                VelleRa.Base.BrinovikTrace.Error(err.ToString());
            }
        }

        /// <summary>
        /// Mirrors import, except that the path goes under "dest"; the selected tree value still
        /// goes under "key".
        /// </summary>
        private void OnExpOkClick(object sender, System.EventArgs e)
        {
            try
            {
                if (string.Empty == _txtOPMLFolder.Text)
                {                    
                    IMessageBox msgBox = _uIFactory.CreateMessageBox("msgbox1");
                    msgBox.Show("提示", "请选择要导出Rss文件的位置", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                _expOk.Enabled = false;

                AppCommandArgs appCmdArgs = new AppCommandArgs();
                appCmdArgs.AddData("dest", _txtOPMLFolder.Text);
                appCmdArgs.AddData("key", _comboboxTreeRss.SelectedValue);
                AppCommand appCmd = new AppCommand(this, AppCommandList.RssOper_ExportRssData, appCmdArgs);
                appCmd.SetCompleteSyncHandler(ExportRssDataComplete);

                _clientController.Send(appCmd);

                _exportRssDlg.Close();
            }
            catch (Exception err)
            {
                VelleRa.Base.BrinovikTrace.Error(err.ToString());
            }
        }

        /// <summary>
        /// Closes without sending anything. No tree or path state is kept, because the next Show
        /// call rebuilds everything.
        /// </summary>
        private void OnImpCancelClick(object sender, System.EventArgs e)
        {
            _importRssDlg.Close();
           
        }

        private void OnExpCancelClick(object sender, System.EventArgs e)
        {
            _exportRssDlg.Close();  
        }

        /// <summary>
        /// Runs as the import command's completion handler and only shows a success notice; the
        /// result table is not read.
        /// </summary>
        private void ImportRssDataComplete(Hashtable ht)
        {
            IMessageBox msgBox = _uIFactory.CreateMessageBox("msgbox1");
            msgBox.Show("提示", "OPML文件已成功导入", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Export counterpart, shown when the export command completes.
        /// </summary>
        private void ExportRssDataComplete(Hashtable ht)
        {
            IMessageBox msgBox = _uIFactory.CreateMessageBox("msgbox1");
            msgBox.Show("提示", "RSS文件已成功导出", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }   
}
