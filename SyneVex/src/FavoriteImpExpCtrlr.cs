/*
 * Builds and shows two modal dialogs, one to import favorites and one to export them, and turns
 * the user's choices into AppCommand messages sent through the client controller. Each Show method
 * asks the UI factory for its controls anew, binds the OK and cancel handlers through
 * BindEventHandler, then blocks in ShowDialog over the current main window. Import picks one of
 * three sources by radio button and sends kFavImport with string-keyed arguments. Export first
 * requests the favorites document, fills a folder-only tree when OnGetFavDataComplete runs, then
 * sends kFavExport with the chosen source and a destination path. Key, set before export is shown,
 * decides which folder starts selected.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;

namespace SyneVex
{
    class FavoriteImpExpCtrlr
    {
        #region 字段
        /// <summary>
        /// Every list, import and export request goes out through this controller's Send.
        /// </summary>
        private IPrimaryController _clientController;
        private PrimaryController _primaryController;
        private IUIFactory _uIFactory;
        /// <summary>
        /// Reassigned on each ShowImportFavDlg call; the import and cancel handlers close whichever
        /// instance is current.
        /// </summary>
        private ICompactWindow _importFavoriteDlg;
        private ICompactWindow _exportFavoriteDlg;
        private IGroupBox _groupboxImpType;
        private IRadioButton _ieType;
        /// <summary>
        /// _txtIEFolder and _txtSpecificFolder are shared by both dialogs: whichever Show method
        /// ran last assigns them, and the handlers read the text of those latest controls.
        /// </summary>
        private ITextBox _txtIEFolder;
        private IRadioButton _folderType;
        private ITextBox _txtSpecificFolder;
        private IButton _btnSelectSpecificFolder;
        private ICheckBox _cbContainSubFolder;
        private IRadioButton _urlFileType;
        private ITextBox _txtUrlFile;
        private IButton _btnSelectUrlFile;
        private ICheckBox _cbEmptyFavFolderOnImp;
        private IButton _impOk;
        private IButton _impCancel;
        private IGroupBox _groupboxDataSrc;
        private ILabel _lblSelect;
        /// <summary>
        /// Export folder tree; each node's Name holds a favorite item ID, which is what Nodes.Find
        /// matches in RefreshTreeView.
        /// </summary>
        private IComboBoxTree _comboTreeFav;
        private IGroupBox _groupboxDataDest;
        private IRadioButton _expIEType;
        private IRadioButton _expFolderType;
        private IButton _btnSelectFolder;
        private IButton _expOk;
        private IButton _expCancel;
        /// <summary>
        /// Holds the one folder icon under the key that every tree node uses for ImageKey and
        /// SelectedImageKey.
        /// </summary>
        private ImageList _sideTabImgList;
        #endregion

        #region 构造函数
        public FavoriteImpExpCtrlr(IPrimaryController clientController, PrimaryController primaryController, IUIFactory factory)
        {
            // The constructor only stores dependencies; no control exists until a Show method
            // runs.
            this._clientController = clientController;
            this._primaryController = primaryController;
            this._uIFactory = factory;
        }
        #endregion

        #region 属性
        /// <summary>
        /// ID of a favorite item used to preselect a folder in the export tree; empty leaves the
        /// root selected.
        /// </summary>
        private string _key = string.Empty;
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }
        #endregion

        #region 绑定事件处理
        /// <summary>
        /// Sends kFavorGetList with empty arguments; the tree is filled later by
        /// OnGetFavDataComplete, not by this call.
        /// </summary>
        private void BindTreeView()
        {
            AppCommandArgs argsGetFavDoc = AppCommandArgs.Empty;
            AppCommand cmdGetFavDoc = new AppCommand(ClientStaticDefine.UiControl, AppCommandID.kFavorGetList, argsGetFavDoc);
            // Registered before Send, so the handler is in place when the command goes out.
            cmdGetFavDoc.SetCompleteUIHandler(new AppCommandCompleteDelegate(OnGetFavDataComplete), ClientStaticDefine.UiControl);
            this._clientController.Send(cmdGetFavDoc);
        }

        /// <summary>
        /// Rebuilds the whole tree from favDoc: a root with empty Name, under it only folder items,
        /// recursively, so data items never become nodes. It then picks the selected node from Key,
        /// falling back to the root.
        /// </summary>
        private void RefreshTreeView(FavDocument favDoc)
        {
            this._comboTreeFav.Nodes.Clear();

            //初始化根节点
            TreeNode rootNode = new TreeNode();
            // The empty Name marks the root; an empty key never reaches Nodes.Find, so the default
            // root selection stands.
            rootNode.Name = string.Empty;
            rootNode.Text = "收藏夹";
            rootNode.ImageKey = "MenuIcons_Favorite_Folder";
            rootNode.SelectedImageKey = "MenuIcons_Favorite_Folder";

            //遍历绑定文件夹节点
            foreach (FavItem item in favDoc.ChildItems.FavFolders)
            {
                TreeNode childNode = new TreeNode();
                BindTreeNode(childNode, item);
                rootNode.Nodes.Add(childNode);
            }

            this._comboTreeFav.Nodes.Add(rootNode);

            // Default selection, kept when Key is empty, maps to the root, or is not found among
            // the nodes.
            TreeNode selectedNode = this._comboTreeFav.Nodes[0];

            if (!string.IsNullOrEmpty(_key))
            {
                string key = this._key;
                FavItem selectedItem = favDoc.Find(this._key);
                //选中节点只能为收藏夹，不能是收藏项
                if (selectedItem.ItemType == FavItemType.Data)
                {
                    if (selectedItem.ParentItem == null)
                    {
                        key = string.Empty;
                    }
                    else
                    {
                        key = selectedItem.ParentItem.ID;
                    }
                }
                
                // The true argument searches every level below the root by node Name; the first
                // match wins.
                TreeNode[] findItems = key.Length > 0 ? this._comboTreeFav.Nodes.Find(key, true) : new TreeNode[0];
                if (findItems.Length > 0)
                {
                    selectedNode = findItems[0];
                }
            }

            // All levels are expanded before the selection is set.
            this._comboTreeFav.ExpandAll();
            this._comboTreeFav.SelectedNode = selectedNode;
        }

        /// <summary>
        /// Recursively copies a folder item and its subfolders onto node: Name carries the ID for
        /// lookups, Text the display name. Existing children are cleared first so a reused node is
        /// rebuilt, not appended to; recursion depth equals folder nesting depth.
        /// </summary>
        private void BindTreeNode(TreeNode node, FavItem item)
        {
            node.Nodes.Clear();
            node.Text = item.Name;
            node.Name = item.ID;
            node.ImageKey = "MenuIcons_Favorite_Folder";
            node.SelectedImageKey = "MenuIcons_Favorite_Folder";

            foreach (FavItem childItem in item.ChildItems.FavFolders)
            {
                TreeNode childNode = new TreeNode();
                BindTreeNode(childNode, childItem);
                node.Nodes.Add(childNode);
            }
        }
        #endregion

        #region 界面事件
        /// <summary>
        /// 显示导入收藏窗口
        /// </summary>
        public void ShowImportFavDlg()
        {
            // The dialog and every control are requested anew on each call, so the fields and the
            // handlers attached below belong to this opening only.
            this._importFavoriteDlg = this._uIFactory.CreateCompactWindow("MainWindow_ImportFavoriteDlg");
            this._importFavoriteDlg.Text = "导入收藏";

            //导入类型
            this._groupboxImpType = this._uIFactory.CreateGroupBox("ImportFavDlg_GroupboxImpType");
            this._groupboxImpType.Text = "导入类型";
            //ie收藏类型
            this._ieType = this._uIFactory.CreateRadioButton("ImportFavDlg_IEType");
            this._ieType.Text = "从 IE收藏夹 导入";
            // IE is the default source; with the direct OnImportTypeChange call below, the dialog
            // opens with both browse buttons and the subfolder box disabled.
            this._ieType.Checked = true;
            // All three radio buttons share one handler that recomputes the enabled states from
            // whichever button is checked.
            this._ieType.CheckedChanged += new EventHandler(this.OnImportTypeChange);

            this._txtIEFolder = this._uIFactory.CreateTextBox("ImportFavDlg_TxtIEPath");
            // Filled and read-only: the IE import sends this text unchanged as filePath.
            this._txtIEFolder.Text = Environment.GetFolderPath(System.Environment.SpecialFolder.Favorites);
            this._txtIEFolder.ReadOnly = true;

            //文件夹类型
            this._folderType = this._uIFactory.CreateRadioButton("ImportFavDlg_FolderType");
            this._folderType.Text = "从 文件夹 导入";
            this._folderType.CheckedChanged += new EventHandler(this.OnImportTypeChange);

            this._txtSpecificFolder = this._uIFactory.CreateTextBox("ImportFavDlg_TxtSpecificFolder");
            this._txtSpecificFolder.ReadOnly = true;

            this._btnSelectSpecificFolder = this._uIFactory.CreateButton("ImportFavDlg_BtnSelectSpecificFolder");
            this._btnSelectSpecificFolder.UseDefaultStyle = true;
            this._btnSelectSpecificFolder.Text = "...";
            this._btnSelectSpecificFolder.Click += delegate(object sender, EventArgs e)
            {
                // OpenFolder(false) hides the new-folder button; whatever path comes back, even an
                // empty one, replaces the text, and empty text later stops the import with a
                // message.
                this._txtSpecificFolder.Text = OpenFolder(false);
            };

            this._cbContainSubFolder = this._uIFactory.CreateCheckBox("ImportFavDlg_CbContainSubFolder");
            this._cbContainSubFolder.Text = "包含子文件夹";

            //URL文件类型
            this._urlFileType = this._uIFactory.CreateRadioButton("ImportFavDlg_UrlFileType");
            this._urlFileType.Text = "从 URL文件 导入";
            this._urlFileType.CheckedChanged += new EventHandler(this.OnImportTypeChange);

            this._txtUrlFile = this._uIFactory.CreateTextBox("ImportFavDlg_TxtUrlFile");
            this._txtUrlFile.ReadOnly = true;

            this._btnSelectUrlFile = this._uIFactory.CreateButton("ImportFavDlg_BtnSelectUrlFile");
            this._btnSelectUrlFile.UseDefaultStyle = true;
            this._btnSelectUrlFile.Text = "...";
            this._btnSelectUrlFile.Click += delegate(object sender, EventArgs e)
            {
                // An empty result from a cancelled file dialog clears the text, which
                // ImportDataFromUrlFile then rejects.
                this._txtUrlFile.Text = OpenUrlFile();
            };

            this._groupboxImpType.AddChild(this._ieType);
            this._groupboxImpType.AddChild(this._txtIEFolder);
            this._groupboxImpType.AddChild(this._folderType);
            this._groupboxImpType.AddChild(this._txtSpecificFolder);
            this._groupboxImpType.AddChild(this._btnSelectSpecificFolder);
            this._groupboxImpType.AddChild(this._urlFileType);
            this._groupboxImpType.AddChild(this._txtUrlFile);
            this._groupboxImpType.AddChild(this._cbContainSubFolder);
            this._groupboxImpType.AddChild(this._btnSelectUrlFile);


            //导入前先清空文件夹
            this._cbEmptyFavFolderOnImp = this._uIFactory.CreateCheckBox("ImportFavDlg__CbEmptyFavFolderOnImp");
            this._cbEmptyFavFolderOnImp.Text = "导入时清空现有的收藏夹内容";

            //确定按钮
            this._impOk = this._uIFactory.CreateButton("ImportFavDlg_ImpOk");
            this._impOk.Text = "确定";

            //取消按钮
            this._impCancel = this._uIFactory.CreateButton("ImportFavDlg_ImpCancel");
            this._impCancel.Text = "取消";

            //add to dlg
            this._importFavoriteDlg.AddChild(this._groupboxImpType);
            this._importFavoriteDlg.AddChild(this._cbEmptyFavFolderOnImp);
            this._importFavoriteDlg.AddChild(this._impOk);
            this._importFavoriteDlg.AddChild(this._impCancel);

            // Escape maps to the cancel button and Enter to OK, so both keys reach the click
            // handlers bound next.
            this._importFavoriteDlg.CancelButton = this._impCancel;
            this._importFavoriteDlg.AcceptButton = this._impOk;

            //绑定事件
            this.BindEventHandler(true);
            // Called by hand because _ieType.Checked was set before its handler was attached and
            // before the other controls existed; this applies the initial enabled states.
            this.OnImportTypeChange(this, EventArgs.Empty);
            this._importFavoriteDlg.StartPosition = FormStartPosition.CenterScreen;
            this._importFavoriteDlg.SetTheme();
            // Blocks until the dialog closes, which happens after a command is sent or on cancel.
            this._importFavoriteDlg.ShowDialog(SyneVexCtrlr.Instance.CurrentMainWindowCtrlr.MainWindow);

        }

        /// <summary>
        /// 显示导出收藏窗口
        /// </summary>
        public void ShowExportFavDlg()
        {
            // As with import, the whole dialog is requested anew on each call.
            this._exportFavoriteDlg = this._uIFactory.CreateCompactWindow("MainWindow_ExportFavoriteDlg");
            this._exportFavoriteDlg.Text = "导出收藏";

            //数据来源
            this._groupboxDataSrc = this._uIFactory.CreateGroupBox("ExportFavDlg_GroupboxDataSrc");
            this._groupboxDataSrc.Text = "数据来源";

            this._lblSelect = this._uIFactory.CreateLabel("ExportFavDlg_LblSelect");
            this._lblSelect.Text = "请选择：";

            // Stays empty until the favorites reply reaches RefreshTreeView.
            this._comboTreeFav = this._uIFactory.CreateComboBoxTree("ExportFavDlg_SelectFavFolder");
            
            this._groupboxDataSrc.AddChild(this._lblSelect);
            this._groupboxDataSrc.AddChild(this._comboTreeFav);

            //数据目标
            this._groupboxDataDest = this._uIFactory.CreateGroupBox("ExportFavDlg_GroupboxDataDest");
            this._groupboxDataDest.Text = "数据目标";
            //ie收藏类型
            this._expIEType = this._uIFactory.CreateRadioButton("ExportFavDlg_ExpIEType");
            this._expIEType.Text = "导出到 IE 收藏夹";
            this._expIEType.Checked = true;

            this._txtIEFolder = this._uIFactory.CreateTextBox("ExportFavDlg_TxtIEType");
            // The trailing backslash is added here and this text is sent unchanged as destPath;
            // the import dialog's IE path has none.
            this._txtIEFolder.Text = Environment.GetFolderPath(System.Environment.SpecialFolder.Favorites) + "\\";
            this._txtIEFolder.ReadOnly = true;

            //文件夹类型
            this._expFolderType = this._uIFactory.CreateRadioButton("ExportFavDlg_ExpFolderType");
            this._expFolderType.Text = "导出到 文件夹";

            this._txtSpecificFolder = this._uIFactory.CreateTextBox("ExportFavDlg_TxtSpecificFolder");
            this._txtSpecificFolder.ReadOnly = true;

            this._btnSelectFolder = this._uIFactory.CreateButton("ExportFavDlg_BtnSelectFolder");
            this._btnSelectFolder.UseDefaultStyle = true;
            this._btnSelectFolder.Text = "...";
            // Disabled because IE is the default target; the CheckedChanged handler below switches
            // it.
            this._btnSelectFolder.Enabled = false;

            this._btnSelectFolder.Click += delegate(object sender, EventArgs e)
            {
                this._txtSpecificFolder.Text = OpenFolder(true);
            };

            this._groupboxDataDest.AddChild(this._expIEType);
            this._groupboxDataDest.AddChild(this._txtIEFolder);
            this._groupboxDataDest.AddChild(this._expFolderType);
            this._groupboxDataDest.AddChild(this._txtSpecificFolder);
            this._groupboxDataDest.AddChild(this._btnSelectFolder);


            //确定按钮
            this._expOk = this._uIFactory.CreateButton("ExportFavDlg_ExpOk");
            this._expOk.Text = "确定";

            //取消按钮
            this._expCancel = this._uIFactory.CreateButton("ExportFavDlg_ExpCancel");
            this._expCancel.Text = "取消";

            this._exportFavoriteDlg.AddChild(this._groupboxDataSrc);
            this._exportFavoriteDlg.AddChild(this._groupboxDataDest);
            this._exportFavoriteDlg.AddChild(this._expOk);
            this._exportFavoriteDlg.AddChild(this._expCancel);

            this._exportFavoriteDlg.CancelButton = this._expCancel;
            this._exportFavoriteDlg.AcceptButton = this._expOk;

            //绑定事件
            this.BindEventHandler(false);

            // Runs when the IE option is checked or unchecked: checking it clears the chosen
            // folder text and disables browsing, unchecking enables browsing.
            this._expIEType.CheckedChanged += delegate(object sender, EventArgs e)
            {
                if (this._expIEType.Checked)
                {
                    this._txtSpecificFolder.Text = string.Empty;
                    this._btnSelectFolder.Enabled = false;
                }
                else
                {
                    this._btnSelectFolder.Enabled = true;
                }
            };


            // Sets the icon list and starts the list request; the tree is filled when
            // OnGetFavDataComplete runs.
            this.InitExportData();
            this._exportFavoriteDlg.StartPosition = FormStartPosition.CenterScreen;
            this._exportFavoriteDlg.SetTheme();
            this._exportFavoriteDlg.ShowDialog(SyneVexCtrlr.Instance.CurrentMainWindowCtrlr.MainWindow);

        }

        /// <summary>
        /// Completion handler for kFavorGetList; the document is read from key "res". If that value
        /// is missing or not a FavDocument, favDoc is null, RefreshTreeView throws after clearing
        /// the nodes, and the exception is logged with the tree left empty.
        /// </summary>
        private void OnGetFavDataComplete(Hashtable htRes)
        {
            try
            {
                FavDocument favDoc = htRes["res"] as FavDocument;
                this.RefreshTreeView(favDoc);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 导入菜单收藏功能
        /// <summary>
        /// Dispatches on the checked radio button, with the URL import as the fallback when neither
        /// IE nor folder is checked. An exception is logged and the dialog stays open, since Close
        /// comes only at the end of each import method.
        /// </summary>
        private void OnImpOkClick(Object sender, EventArgs e)
        {
            try
            {
                if (this._ieType.Checked == true)
                {
                    ImportDataFromIEFav();
                }
                else if (this._folderType.Checked == true)
                {
                    ImportDataFromFolder();
                }
                else
                    this.ImportDataFromUrlFile();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void ImportDataFromIEFav()
        {
            AppCommandArgs argsImport = new AppCommandArgs();
            argsImport.AddData("impType", "0"); //0为从ie中导入
            argsImport.AddData("filePath", this._txtIEFolder.Text);
            // "1" when the clear-before-import box is checked, otherwise "0"; all three import
            // paths encode it the same way.
            argsImport.AddData("emptyFav", this._cbEmptyFavFolderOnImp.Checked == true ? "1" : "0");
            AppCommand cmdImp = new AppCommand(this, AppCommandID.kFavImport, argsImport);
            this._clientController.Send(cmdImp);

            // Closes right after Send; the dialog does not wait for an import result.
            this._importFavoriteDlg.Close();
        }

        private void ImportDataFromFolder()
        {
            //文件夹路径为空，提示用户
            if (string.Empty == this._txtSpecificFolder.Text)
            {
                // With no folder chosen, a message is shown and the method returns without
                // closing, so the user can still pick one.
                IMessageBox dlg = this._uIFactory.CreateMessageBox("msgbox1");
                dlg.Show("系统提示", "请选择要导入的文件夹地址。", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            AppCommandArgs argsImport = new AppCommandArgs();
            // Same impType "0" as the IE import; this request differs by the added
            // containSubFolder flag and its own filePath.
            argsImport.AddData("impType", "0");
            // Passed as a bool, while emptyFav is passed as the string "1" or "0".
            argsImport.AddData("containSubFolder", this._cbContainSubFolder.Checked);
            argsImport.AddData("filePath", this._txtSpecificFolder.Text);
            argsImport.AddData("emptyFav", this._cbEmptyFavFolderOnImp.Checked == true ? "1" : "0");
            AppCommand cmdImp = new AppCommand(this, AppCommandID.kFavImport, argsImport);
            this._clientController.Send(cmdImp);

            this._importFavoriteDlg.Close();
        }

        /// <summary>
        /// 从IE收藏夹中的URL文件导入
        /// </summary>
        private void ImportDataFromUrlFile()
        {
            //URL文件为空，提示用户
            if (string.Empty == this._txtUrlFile.Text)
            {
                IMessageBox dlg = this._uIFactory.CreateMessageBox("msgbox1");
                dlg.Show("系统提示", "请选择要导入的URL文件地址。", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            AppCommandArgs argsImport = new AppCommandArgs();
            // impType "1" is sent only for a single URL file.
            argsImport.AddData("impType", "1");
            argsImport.AddData("filePath", this._txtUrlFile.Text);
            argsImport.AddData("emptyFav", this._cbEmptyFavFolderOnImp.Checked == true ? "1" : "0");
            AppCommand cmdImp = new AppCommand(this, AppCommandID.kFavImport, argsImport);
            this._clientController.Send(cmdImp);

            this._importFavoriteDlg.Close();
        }

        #endregion

        #region 导出菜单收藏功能

        /// <summary>
        /// Checks the source, then the target, then sends kFavExport and closes; each failed check
        /// shows a message and returns with the dialog still open.
        /// </summary>
        private void OnExpOkClick(Object sender, EventArgs e)
        {
            try
            {
                //没有选择要导出的数据来源，提示用户
                if (string.Empty == this._comboTreeFav.Text)
                {
                    IMessageBox dlg = this._uIFactory.CreateMessageBox("msgbox1");
                    dlg.Show("系统提示", "请先选择收藏数据来源。", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                AppCommandArgs argsExp = new AppCommandArgs();

                // Added before the target branch, so both branches send the same srcKey.
                argsExp.AddData("srcKey", this._comboTreeFav.SelectedValue);

                if (this._expIEType.Checked)
                {
                    // The IE target sends the prefilled favorites path, trailing backslash
                    // included.
                    argsExp.AddData("destPath", this._txtIEFolder.Text);
                    AppCommand cmdExp = new AppCommand(this, AppCommandID.kFavExport, argsExp);
                    this._clientController.Send(cmdExp);
                }
                else
                {
                    //数据目标地址过滤
                    if (string.Empty == this._txtSpecificFolder.Text)
                    {
                        IMessageBox dlg = this._uIFactory.CreateMessageBox("msgbox1");
                        dlg.Show("系统提示", "请选择要导出的文件夹地址。", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Reached only with a non-empty folder path.
                    argsExp.AddData("destPath", this._txtSpecificFolder.Text);
                    AppCommand cmdExp = new AppCommand(this, AppCommandID.kFavExport, argsExp);
                    this._clientController.Send(cmdExp);
                }

                // Closes after either branch has sent its command.
                this._exportFavoriteDlg.Close();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        private void OnImpCancelClick(Object sender, EventArgs e)
        {
            // Closes without sending any command.
            this._importFavoriteDlg.Close();
        }

        private void OnExpCancelClick(Object sender, EventArgs e)
        {
            this._exportFavoriteDlg.Close();
        }

        /// <summary>
        /// 点击导入类型改变事件
        /// </summary>
        private void OnImportTypeChange(Object sender, EventArgs e)
        {
            // All three are disabled first, and only the controls for the checked source are then
            // enabled; with IE checked nothing is enabled.
            this._cbContainSubFolder.Enabled = false;
            this._btnSelectSpecificFolder.Enabled = false;
            this._btnSelectUrlFile.Enabled = false;

            //选中文件夹输入,cbContainSubFolder才生效
            if (this._folderType.Checked)
            {
                this._cbContainSubFolder.Enabled = true;
                this._btnSelectSpecificFolder.Enabled = true;

            }
            else if (this._urlFileType.Checked)
            {
                this._btnSelectUrlFile.Enabled = true;
            }
        }

        #region 辅助方法
        /// <summary>
        /// 绑定界面事件处理
        /// </summary>
        /// <param name="isImport">true:导入操作，false:导出操作</param>
        private void BindEventHandler(bool isImport)
        {
            // Binds only the pair for the dialog just built; the other dialog's buttons may not
            // exist yet.
            if (isImport)
            {
                this._impOk.Click += new EventHandler(this.OnImpOkClick);
                this._impCancel.Click += new EventHandler(this.OnImpCancelClick);
            }
            else
            {
                this._expOk.Click += new EventHandler(this.OnExpOkClick);
                this._expCancel.Click += new EventHandler(this.OnExpCancelClick);
            }
        }

        private void InitExportData()
        {
            //换成我的电脑-文件夹图标
            this._sideTabImgList = new ImageList();
            // Registered under the same key that RefreshTreeView and BindTreeNode give every node.
            this._sideTabImgList.Images.Add("MenuIcons_Favorite_Folder", ResUtil.GetImage(ResEnum.Default, "MenuIcons_Favorite_Folder"));
            this._comboTreeFav.Imagelist = this._sideTabImgList;

            //清空treeview
            if (this._comboTreeFav.Nodes.Count > 0)
            {
                // Clears any nodes before the list request, so the tree is rebuilt from the reply
                // alone.
                this._comboTreeFav.Nodes.Clear();
            }

            //显示收藏夹目录
            this.BindTreeView();
        }


        /// <summary>
        /// Returns FileName whatever ShowDialog returns, so a cancel yields the empty default. The
        /// filter offers only .url files, and browsing starts at a fixed drive root.
        /// </summary>
        private string OpenUrlFile()
        {
            OpenFileDialog filOpen = new OpenFileDialog();
            filOpen.InitialDirectory = @"C:\";
            filOpen.Filter = "URL Files|*.url";
            filOpen.FilterIndex = 2;
            filOpen.ShowDialog();

            return filOpen.FileName;
        }

        /// <summary>
        /// showCreateNew is false for import and true for export, so only export lets the user
        /// create a target folder. Browsing starts at the desktop, and SelectedPath is returned
        /// whatever ShowDialog returns.
        /// </summary>
        private string OpenFolder(bool showCreateNew)
        {
            FolderBrowserDialog folOpen = new FolderBrowserDialog();
            folOpen.ShowNewFolderButton = showCreateNew;
            folOpen.RootFolder = Environment.SpecialFolder.Desktop;
            folOpen.ShowDialog();
            return folOpen.SelectedPath;
        }
        #endregion
    }

}
