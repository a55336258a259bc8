/*
 * Builds the settings panel that lists the client's external tools and lets the user add, delete,
 * rename and re-icon them. Each list row keeps its OutSideTool in Tag, shows the tool name in the
 * second column, and shows an icon from SmallImageList keyed by the tool's name. Load and
 * LoadDefault fill the rows from a collection ordered by each tool's Index. The button handlers
 * edit the rows, set HasChanged (which raises InputChanged), and raise OutSideToolsChanged or
 * AddOutsideTools. Update and GetCurrentOutsideTools turn the rows back into a collection numbered
 * by row position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using SolsaVio;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.ExtensionSetting;


namespace VelleRa
{   
    /// <summary>
    /// 工具栏项设置模块管理器
    /// </summary>
    class ToolsSettingUIMgr
    {
        #region 私有变量

        /// <summary>
        /// 界面工厂
        /// </summary>
        private IUIFactory _factory;

        /// <summary>
        /// 常规设置管理器
        /// </summary>
        private GenernalSettingMgr _genernalSettingMgr;

        /// <summary>
        /// 应用程序设置管理器
        /// </summary>
        private ApplySettingMgr _applySettingMgr;

        /// <summary>
        /// 自定义设置管理器
        /// </summary>
        private CustomSettingMgr _customSettingMgr;

        /// <summary>
        /// 拓展设置管理器
        /// </summary>
        private ExtensionSettingMgr _extensionSettingMgr;

        /// <summary>
        /// 修改图标对话框
        /// </summary>
        private ChangeToolIconDialog _changeImageDialog;

        /// <summary>
        /// 修改名称对话框
        /// </summary>
        private ChangeToolNameDialog _changeToolNameDialog;

        /// <summary>
        /// 打开文件对话框
        /// </summary>
        private System.Windows.Forms.OpenFileDialog _opdlOpenFile;

        /// <summary>
        /// 工具栏列表的label
        /// </summary>
        private ILabel _lblToolsCtrl;

        /// <summary>
        /// 工具栏列表
        /// </summary>
        private IListView _lswToolsList;

        /// <summary>
        /// 添加按钮
        /// </summary>
        private IButton _btnAddTool;

        /// <summary>
        /// 删除按钮
        /// </summary>
        private IButton _btnDelTool;

        /// <summary>
        /// 修改图标按钮
        /// </summary>
        private IButton _btnChangeImage;

        /// <summary>
        /// 重命名按钮
        /// </summary>
        private IButton _btnRename;

        /// <summary>
        /// 工具栏设置层
        /// </summary>
        private IPanel _pnlToolsSetting;

        /// <summary>
        /// 设置是否变化
        /// </summary>
        private bool _hasChanged;
        #endregion

        #region Property
        /// <summary>
        /// 获取面板
        /// </summary>
        public IPanel PnlToolsSetting
        {
            get { return _pnlToolsSetting; }
        }

        /// <summary>
        /// InputChanged is raised only when the value changes from false to true; repeated true
        /// assignments or a reset to false raise nothing, so listeners get one notification until
        /// the flag is set back to false.
        /// </summary>
        public bool HasChanged
        {
            get { return _hasChanged; }
            set
            {
                if (_hasChanged != value)
                {
                    _hasChanged = value;
                    if (_hasChanged && InputChanged != null)
                    {
                        InputChanged(this, new EventArgs());
                    }
                }
            }
        }        
        #endregion

        #region Event
        /// <summary>
        /// 是否有用户操作进来
        /// </summary>
        public event EventHandler InputChanged;

        /// <summary>
        /// 外部工具修改事件
        /// </summary>
        public event EventHandler OutSideToolsChanged;

        /// <summary>
        /// 添加外部工具事件
        /// </summary>
        public event EventHandler<AddOutSideToolEventArgs> AddOutsideTools;
        #endregion

        #region 构造方法
        /// <summary>
        /// 工具栏项设置模块管理器构造方法
        /// </summary>
        /// <param name="factory">界面工厂</param>
        /// <param name="genernalSettingMgr">常规设置管理器</param>
        /// <param name="customSettingMgr">自定义设置管理器</param>
        /// <param name="applySettingMgr">应用程序设置管理器</param>
        public ToolsSettingUIMgr(IUIFactory factory, GenernalSettingMgr genernalSettingMgr,
            CustomSettingMgr customSettingMgr, ApplySettingMgr applySettingMgr,
            ExtensionSettingMgr extensionSettingMgr)
        {
            _factory = factory;
            _genernalSettingMgr = genernalSettingMgr;
            _applySettingMgr = applySettingMgr;
            _customSettingMgr = customSettingMgr;
            _extensionSettingMgr = extensionSettingMgr;

            //初始化
            this.InitForm();

            //加载界面状态
            this.Load();

            // The flag starts false and Load does not touch it, so this raises no InputChanged; it
            // fixes a clean state after the initial fill.
            this.HasChanged = false;
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 内部载入方法
        /// </summary>
        public void Load()
        {
            //给工具栏项列表增加items
            //其值为遍历“OutSideToolCollection”集合，按各项Index值依次添加
            OutSideToolCollection tempCollection = _extensionSettingMgr.ClientToolsList;
            // Rows are rebuilt from scratch on every call.
            _lswToolsList.Items.Clear();

            // The outer loop walks positions 0 to Count-1, and the inner loop finds the first tool
            // whose Index equals that position, so rows follow Index rather than collection order.
            // Example: tools stored as B (Index 1), A (Index 0), C (Index 2) appear as A, B, C. A
            // tool whose Index is outside that range is not shown, and for a repeated Index only
            // the first match appears.
            for (int i = 0; i < tempCollection.Count; i++)
            {
                foreach (OutSideTool temp in tempCollection)
                {
                    if (temp.Index == i)
                    {
                        // The icon is keyed by the tool's name, so the ImageKey set below finds it
                        // by name rather than by position in the image list.
                        _lswToolsList.SmallImageList.Images.Add(temp.Name, ResUtil.GetFileIcon(temp.ImagePath));
                        System.Windows.Forms.ListViewItem tempListViewItem = new System.Windows.Forms.ListViewItem();
                        // A new ListViewItem already has itself as SubItems[0], which fills the
                        // first (icon) column with empty text; the name goes into SubItems[1], the
                        // second column, which rename reads and writes.
                        System.Windows.Forms.ListViewItem.ListViewSubItem tempSubItem = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                        tempSubItem.Text = temp.Name;
                        tempListViewItem.SubItems.Add(tempSubItem);
                        tempListViewItem.ImageKey = temp.Name;
                        // Tag holds the tool, which Update, GetCurrentOutsideTools and the edit
                        // handlers read back by casting to OutSideTool.
                        tempListViewItem.Tag = temp;

                        _lswToolsList.Items.Add(tempListViewItem);
                        break;
                    }
                }
            }

            // The handler ignores its arguments, so passing nulls just re-evaluates the buttons;
            // freshly built rows are unselected, so delete, rename and change-icon end up
            // disabled.
            this.OnlswToolsListItemSelectionChanged(null, null);
        }
        
        /// <summary>
        /// 载入默认状态
        /// </summary>
        public void LoadDefault()
        {
            //给工具栏项列表增加items
            //其值为遍历“OutSideToolCollection”集合，按各项Index值依次添加
            OutSideToolCollection tempCollection = ClientConfigrationMgr.Instance.DefaultSetting.ClientToolsList;
            // Builds the rows the same way as Load, but from the default settings. Neither the
            // extension manager's list nor HasChanged is altered here, so the defaults take effect
            // only when Update later writes the rows back.
            _lswToolsList.Items.Clear();

            // Ordering works as in Load: position i shows the first tool whose Index is i.
            for (int i = 0; i < tempCollection.Count; i++)
            {
                foreach (OutSideTool temp in tempCollection)
                {
                    if (temp.Index == i)
                    {
                        _lswToolsList.SmallImageList.Images.Add(temp.Name, ResUtil.GetFileIcon(temp.ImagePath));
                        System.Windows.Forms.ListViewItem tempListViewItem = new System.Windows.Forms.ListViewItem();
                        System.Windows.Forms.ListViewItem.ListViewSubItem tempSubItem = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                        tempSubItem.Text = temp.Name;
                        tempListViewItem.SubItems.Add(tempSubItem);
                        tempListViewItem.ImageKey = temp.Name;
                        tempListViewItem.Tag = temp;

                        _lswToolsList.Items.Add(tempListViewItem);
                        break;
                    }
                }
            }

            this.OnlswToolsListItemSelectionChanged(null, null);
        }

        /// <summary>
        /// 更新设置管理器
        /// </summary>
        public void Update()
        {
            try
            {
                // A fresh collection is filled and then assigned as a whole, so the manager
                // receives the rows' current order in one step.
                OutSideToolCollection tempOutSideToolCollection = new OutSideToolCollection();

                for (int i = 0; i < _lswToolsList.Items.Count; i++)
                {
                    // Rows without a Tag are skipped; every row this class creates has one.
                    if (_lswToolsList.Items[i].Tag != null)
                    {
                        OutSideTool tempOutSideTime = (OutSideTool)_lswToolsList.Items[i].Tag;
                        // Index is overwritten with the row position, so additions and deletions
                        // are renumbered. Example: after deleting the middle row of A, B, C, the
                        // saved tools are A with Index 0 and C with Index 1.
                        tempOutSideTime.Index = i;
                        tempOutSideToolCollection.Add(tempOutSideTime);
                    }
                }

                _extensionSettingMgr.ClientToolsList = tempOutSideToolCollection;

            }
            catch (Exception ex)
            {
                // On failure the assignment above is skipped and the error is only logged.
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 获取当前工具列表集合
        /// </summary>
        public OutSideToolCollection GetCurrentOutsideTools()
        {
            // Builds the same row-ordered collection as Update, with Index set to each row's
            // position, but returns it instead of storing it in the extension manager; unlike
            // Update, exceptions reach the caller.
            OutSideToolCollection tempOutSideToolCollection = new OutSideToolCollection();

            for (int i = 0; i < _lswToolsList.Items.Count; i++)
            {
                if (_lswToolsList.Items[i].Tag != null)
                {
                    OutSideTool tempOutSideTime = (OutSideTool)_lswToolsList.Items[i].Tag;
                    tempOutSideTime.Index = i;
                    tempOutSideToolCollection.Add(tempOutSideTime);
                }
            }

            return tempOutSideToolCollection;

        }
        #endregion

        #region 私有事件

        /// <summary>
        /// 确认打开选择文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnopdlOpenFileFileOk(object sender, CancelEventArgs e)
        {
            try
            {
                // FileOk is raised only after the user confirms a file, so cancelling the add
                // dialog creates nothing.
                System.Windows.Forms.ListViewItem tempListViewItem =new System.Windows.Forms.ListViewItem();
                OutSideTool tempOutSideTime = new OutSideTool();                

                // The display name is the file name without its extension; for example, a chosen
                // file tool.exe gives a tool named tool. The full path is both program and icon
                // source, and a new GUID string becomes the tool's Id.
                tempOutSideTime.Name = System.IO.Path.GetFileNameWithoutExtension(_opdlOpenFile.SafeFileName);                
                tempOutSideTime.ProgramPath = _opdlOpenFile.FileName;
                tempOutSideTime.ImagePath = _opdlOpenFile.FileName;
                tempOutSideTime.Id = Guid.NewGuid().ToString();

                tempListViewItem.Tag = tempOutSideTime;

                // The icon is keyed by name as in Load, so a tool named like an existing one
                // shares its image key.
                _lswToolsList.SmallImageList.Images.Add(tempOutSideTime.Name, ResUtil.GetFileIcon(tempOutSideTime.ImagePath));
                tempListViewItem.ImageKey = tempOutSideTime.Name;

                System.Windows.Forms.ListViewItem.ListViewSubItem tempListViewSubItem = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                tempListViewSubItem.Text = tempOutSideTime.Name;
                tempListViewItem.SubItems.Add(tempListViewSubItem);
                _lswToolsList.Items.Add(tempListViewItem);

                // The row is added before HasChanged is set, so InputChanged listeners already see
                // the new tool in the list.
                this.HasChanged = true;

                _lswToolsList.Focus();

                // An addition raises only AddOutsideTools, not OutSideToolsChanged; UserId carries
                // the new tool's Id.
                if (AddOutsideTools != null)
                {
                    AddOutSideToolEventArgs tempArgs = new AddOutSideToolEventArgs();
                    tempArgs.ToolName = tempOutSideTime.Name;
                    tempArgs.UserId = tempOutSideTime.Id;

                    AddOutsideTools(this, tempArgs);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 点击修改图标按钮，出现修改图标对话框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnbtnChangeImageClick(object sender, EventArgs e)
        {
            try
            {
                // A new dialog is built on every click. The button is enabled only while a row is
                // selected, which the SelectedItems[0] lookups below rely on.
                _changeImageDialog = new ChangeToolIconDialog(_factory);

                _changeImageDialog.ShowDialog();

                // Null means OK without choosing an icon, and empty means cancel or close; either
                // leaves the tool unchanged, though HasChanged is still set further down.
                if (!string.IsNullOrEmpty(_changeImageDialog.CheckedImagePath))
                {
                    OutSideTool tempTool = (OutSideTool)_lswToolsList.SelectedItems[0].Tag;

                    tempTool.ImagePath = _changeImageDialog.CheckedImagePath;

                    _lswToolsList.SelectedItems[0].Tag = tempTool;

                    // The old image under this name is removed before the new one is added, so the
                    // name key resolves to the new icon.
                    if (_lswToolsList.SmallImageList.Images.ContainsKey(tempTool.Name))
                    {
                        _lswToolsList.SmallImageList.Images.RemoveByKey(tempTool.Name);
                    }

                    _lswToolsList.SmallImageList.Images.Add(tempTool.Name,ResUtil.GetFileIcon(tempTool.ImagePath));

                    // Every row's ImageKey is reassigned from its tool's name after the image list
                    // changed, so each row binds again to the image now stored under its key;
                    // every Tag must be an OutSideTool here.
                    foreach (System.Windows.Forms.ListViewItem temp in _lswToolsList.Items)
                    {
                        temp.ImageKey = ((OutSideTool)temp.Tag).Name;
                    }

                }

                _changeImageDialog = null;

                // HasChanged is set whether or not an icon was picked.
                this.HasChanged = true;

                _lswToolsList.Focus();

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 点击添加按钮，出现选择打开文件对话框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnbtnAddToolClick(object sender, EventArgs e)
        {
            try
            {
                // The result is not used here; the new row is built in OnopdlOpenFileFileOk, which
                // the dialog raises when a file is confirmed.
                _opdlOpenFile.ShowDialog();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 点击删除按钮，删除集合中选择项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnbtnDelToolClick(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, only the refresh and focus below run.
                if (_lswToolsList.SelectedItems.Count == 1)
                {
                    // The row's position is taken before removal so that a neighbouring row can be
                    // selected afterwards.
                    int tempIndex = _lswToolsList.Items.IndexOf(_lswToolsList.SelectedItems[0]);

                    _lswToolsList.Items.Remove(_lswToolsList.SelectedItems[0]);
                    this.HasChanged = true;
                    // Selection moves to the previous row when the last row was deleted, otherwise
                    // to the row that slid into the same position. Example: with rows A, B, C,
                    // deleting C (position 2) leaves 2 rows and selects B; deleting A (position 0)
                    // selects B, now at position 0; deleting the only row selects nothing.
                    if (tempIndex > 0 && _lswToolsList.Items.Count == tempIndex)
                    {
                        _lswToolsList.Items[tempIndex - 1].Selected = true;
                    }
                    else if (_lswToolsList.Items.Count > tempIndex)
                    {
                        _lswToolsList.Items[tempIndex].Selected = true;
                    }
                    else if (_lswToolsList.Items.Count > 0)
                    {
                        _lswToolsList.Items[0].Selected = true;
                    }

                    // Listeners hear of the removal here, but Update must still be called to write
                    // the list to the extension manager.
                    if (OutSideToolsChanged != null)
                    {
                        OutSideToolsChanged(this, new EventArgs());
                    }
                }
                _lswToolsList.Refresh();

                _lswToolsList.Focus();

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 点击修改名称按钮，出现修改名称对话框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnbtnRenameClick(object sender, EventArgs e)
        {
            try
            {
                // The dialog is pre-filled from SubItems[1], the column that holds the tool name.
                _changeToolNameDialog = new ChangeToolNameDialog(_factory);
                _changeToolNameDialog.NewName = _lswToolsList.SelectedItems[0].SubItems[1].Text;
                _changeToolNameDialog.ShowDialog();

                // An empty NewName means cancel or a cleared box and leaves the tool unchanged;
                // HasChanged is set below either way.
                if (!string.IsNullOrEmpty(_changeToolNameDialog.NewName))
                {
                    OutSideTool tempTool = (OutSideTool)_lswToolsList.SelectedItems[0].Tag;

                    tempTool.Name = _changeToolNameDialog.NewName;

                    _lswToolsList.SelectedItems[0].Tag = tempTool;

                    // Only the tool's Name and the name column change; the row's ImageKey and the
                    // image list keep the old name, so the icon is still found under that key.
                    _lswToolsList.SelectedItems[0].SubItems[1].Text = _changeToolNameDialog.NewName;

                    if (OutSideToolsChanged != null)
                    {
                        OutSideToolsChanged(this, new EventArgs());
                    }

                }

                _changeImageDialog = null;

                this.HasChanged = true;

                _lswToolsList.Focus();

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

        }

        /// <summary>
        /// 当选择项改变，删除，修改名称，修改图标按钮触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnlswToolsListItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            try
            {
                // sender and e are never read, which lets Load and LoadDefault call this with
                // nulls. The three row-editing buttons are enabled only while a row is selected,
                // which keeps their SelectedItems[0] accesses off an empty selection.
                if (_lswToolsList.SelectedItems.Count < 1)
                {
                    _btnDelTool.Enabled = false;
                    _btnRename.Enabled = false;
                    _btnChangeImage.Enabled = false;
                }
                else
                {
                    _btnDelTool.Enabled = true;
                    _btnRename.Enabled = true;
                    _btnChangeImage.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 初始化窗体
        /// </summary>
        private void InitForm()
        {
            #region 定义界面控件
            // Controls come from the factory by string key and are placed on the panel exposed as
            // PnlToolsSetting.
            _pnlToolsSetting = _factory.CreateSettingDlgPanel("panel-tools-setting");
            _lblToolsCtrl = _factory.CreateLabel("label-tools-control");
            _lswToolsList = _factory.CreateListView("list-view-tools-list");
            _btnAddTool = _factory.CreateButton("button-add-tools");
            _btnDelTool = _factory.CreateButton("button-del-tools");
            _btnChangeImage = _factory.CreateButton("button-change-tools-image");
            _btnRename = _factory.CreateButton("button-remane-tools");
            #endregion

            #region 创建界面以及控件的初始属性
            //将控件加入到相应层中
            _pnlToolsSetting.AddChild(_lblToolsCtrl as IControl);
            _pnlToolsSetting.AddChild(_lswToolsList as IControl);
            _pnlToolsSetting.AddChild(_btnAddTool as IControl);
            _pnlToolsSetting.AddChild(_btnDelTool as IControl);
            _pnlToolsSetting.AddChild(_btnChangeImage as IControl);
            _pnlToolsSetting.AddChild(_btnRename as IControl);

            _btnAddTool.UseDefaultStyle = true;
            _btnAddTool.Click += new EventHandler(OnbtnAddToolClick);
            _btnChangeImage.UseDefaultStyle = true;
            _btnChangeImage.Click += new EventHandler(OnbtnChangeImageClick);
            _btnDelTool.UseDefaultStyle = true;
            _btnDelTool.Click += new EventHandler(OnbtnDelToolClick);
            _btnRename.UseDefaultStyle = true;
            _btnRename.Click += new EventHandler(OnbtnRenameClick);

            //初始化打开文件对话框
            _opdlOpenFile = new OpenFileDialog();
            // With DereferenceLinks off, picking a shortcut returns the shortcut file itself,
            // which then becomes the new tool's program and icon path.
            _opdlOpenFile.DereferenceLinks = false;
            _opdlOpenFile.FileOk += new CancelEventHandler(OnopdlOpenFileFileOk);

            //设置被选择项被修改时试图
            _lswToolsList.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(OnlswToolsListItemSelectionChanged);

            // Single selection is what lets the handlers treat SelectedItems[0] as the row to
            // edit.
            _lswToolsList.MultiSelect = false;

            //初始化标签和按钮上文字
            _lblToolsCtrl.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_ToolsManager");
            _btnAddTool.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_AddTools");
            _btnDelTool.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_RemoveTools");
            _btnChangeImage.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_ChangeImage");
            _btnRename.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_Rename");

            //初始化列表控件
            _lswToolsList.HideSelection = false;
            // Details view with full-row selection shows two columns: the first holds the item's
            // own empty text and its small icon, and the second holds the tool name from
            // SubItems[1].
            _lswToolsList.View = View.Details;
            _lswToolsList.FullRowSelect = true;
            _lswToolsList.CheckBoxes = false;
            // This image list must exist before Load runs, since Load and the handlers add icons
            // to it by tool name; the constructor calls InitForm before Load.
            _lswToolsList.SmallImageList = new ImageList();
            ColumnHeader tempColumn = new ColumnHeader();
            tempColumn.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_Icon");
            tempColumn.Width = 130;
            _lswToolsList.Columns.Add(tempColumn);
            tempColumn = new ColumnHeader();
            tempColumn = new ColumnHeader();
            tempColumn.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_Name");
            tempColumn.Width = 298;
            _lswToolsList.Columns.Add(tempColumn);
            #endregion
        }
        #endregion
    }
}
