/*
 * Lets the user pick an image file as a new icon for a tool. The constructor builds the window and
 * its controls through the UI factory. The search button opens a file dialog and adds the chosen
 * file to a large-icon list, and selecting a list entry records that file's path. After ShowDialog
 * returns, the caller reads CheckedImagePath. Cancel and the window's close button clear it to
 * empty, while OK leaves the last selected path in place.
 */
using System;
using System.Text;
using SolsaVio;
using System.Windows.Forms;
using VelleRa.Base;

namespace VelleRa
{
    /// <summary>
    /// 修改工具栏项图标管理器
    /// </summary>
    class ChangeToolIconDialog
    {
        #region 私有变量

        /// <summary>
        /// 主界面层
        /// </summary>
        private ICompactWindow _cpwChangeToolIconDialog;

        /// <summary>
        /// 搜索图标标签
        /// </summary>
        private ILabel _lblSearchImage;

        /// <summary>
        /// 查找图标标签
        /// </summary>
        private ILabel _lblFindImage;

        /// <summary>
        /// 文件路径
        /// </summary>
        private ITextBox _tbxFilePath;

        /// <summary>
        /// 查找文件路径按钮
        /// </summary>
        private IButton _btnSearch;

        /// <summary>
        /// 确认按钮
        /// </summary>
        private IButton _btnOk;

        /// <summary>
        /// 取消按钮
        /// </summary>
        private IButton _btnCancel;

        /// <summary>
        /// 打开文件对话框
        /// </summary>
        private System.Windows.Forms.OpenFileDialog _opfdSearchImage;

        /// <summary>
        /// 显示列表
        /// </summary>
        private IListView _lsvIconShower;

        /// <summary>
        /// 选择图片路径
        /// </summary>
        private string _checkedImagePath;

        /// <summary>
        /// UI工厂
        /// </summary>
        private IUIFactory _factory;
        #endregion

        #region 构造方法
        /// <summary>
        /// 修改工具栏项图标管理器构造方法
        /// </summary>
        /// <param name="factory">UI工厂</param>
        public ChangeToolIconDialog(IUIFactory factory)
        {
            // The factory must be stored before InitForm, which creates every control through it;
            // every control field stays null until InitForm has run.
            _factory = factory;
            this.InitForm();
        }
        #endregion

        #region Property
        /// <summary>
        /// 获取主界面层
        /// </summary>
        public ICompactWindow CpwChangeToolIconDialog
        {
            get { return _cpwChangeToolIconDialog; }
        }

        /// <summary>
        /// 获取被选择图片路径
        /// </summary>
        public string CheckedImagePath
        {
            // Null until a list entry is selected, empty after cancel or window close, otherwise
            // the path of the last single selected entry; ToolsSettingUIMgr treats null or empty
            // as no change.
            get { return _checkedImagePath; }
        }
        #endregion

        #region 私有事件

        /// <summary>
        /// 点击搜索按钮，打开对话框出现搜索图片界面
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        void OnbtnSearchClick(object sender, EventArgs e)
        {
            try
            {
                // The dialog's result is not read; the lines below use FileName as the dialog
                // leaves it.
                _opfdSearchImage.ShowDialog();

                _tbxFilePath.Text = _opfdSearchImage.FileName;
                // Each image is keyed by its full path, the same string later used as the item's
                // Name and ImageKey, so the item finds its picture through that key.
                _lsvIconShower.LargeImageList.Images.Add(_opfdSearchImage.FileName,ResUtil.GetFileImage(_opfdSearchImage.FileName));

                // If an entry for this path already exists, the method returns here: the image was
                // added above, but no second item is created and the selection is not moved.
                foreach (ListViewItem temp in _lsvIconShower.Items)
                {
                    if (temp.ImageKey == _opfdSearchImage.FileName)
                    {
                        return;
                    }
                }

                // Name carries the path that the selection handler copies into CheckedImagePath,
                // while ImageKey links the item to the image added above.
                ListViewItem tempItem = new ListViewItem();
                tempItem.Name = _opfdSearchImage.FileName;
                tempItem.ImageKey = _opfdSearchImage.FileName;
                _lsvIconShower.Items.Add(tempItem);
                // Selecting the new item raises ItemSelectionChanged, and that handler records
                // this path as the checked image, so no separate assignment is needed here.
                tempItem.Selected = true;

                _lsvIconShower.Focus();
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so the dialog stays open and usable.
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 点击取消按钮，关闭对话框界面
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        void OnbtnCancelClick(object sender, EventArgs e)
        {
            try
            {
                // Clearing the path tells the caller the dialog was cancelled; ToolsSettingUIMgr
                // skips the icon change when CheckedImagePath is empty.
                _checkedImagePath = string.Empty;

                _cpwChangeToolIconDialog.Close();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 点击确认按钮，关闭对话框界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnbtnOkClick(object sender, EventArgs e)
        {
            try
            {
                // OK only closes the window, because the chosen path was already stored by the
                // selection handler; confirming without ever selecting an entry leaves
                // CheckedImagePath null.
                _cpwChangeToolIconDialog.Close();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 列表中选择项改变，改变文件路径，列表选择项此时只能选择一项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnlsvIconShowerItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            try
            {
                // Only a single selection is taken; events raised while no item is selected, such
                // as a deselection, leave the recorded path unchanged.
                if (_lsvIconShower.SelectedItems.Count == 1)
                {
                    // The item's Name holds the full file path set when the entry was added.
                    _checkedImagePath = _lsvIconShower.SelectedItems[0].Name;
                    _tbxFilePath.Text = _lsvIconShower.SelectedItems[0].Name;
                }

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        void OnCloseButtonClicked(object sender, EventArgs e)
        {
            // The window's own close button is handled exactly like cancel, so closing that way
            // also clears CheckedImagePath.
            this.OnbtnCancelClick(null, null);
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 显示主界面
        /// </summary>
        public void ShowDialog()
        {
            // Callers read CheckedImagePath after this returns, as ToolsSettingUIMgr's change-icon
            // handler does.
            _cpwChangeToolIconDialog.ShowDialog();
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// 初始化窗体
        /// </summary>
        private void InitForm()
        {
            #region 定义界面控件
            // Every control except the standard OpenFileDialog comes from the factory under a
            // string key.
            _cpwChangeToolIconDialog = _factory.CreateCompactWindow("compact-window-tools-setting-change-image");
            _lblSearchImage = _factory.CreateLabel("label-search-icon");
            _lblFindImage = _factory.CreateLabel("label-select-icon");
            _tbxFilePath = _factory.CreateTextBox("text-box-icon-path");
            _btnSearch = _factory.CreateButton("button-search-path");
            _btnOk = _factory.CreateButton("button-ok");
            _btnCancel = _factory.CreateButton("button-cancel");
            _lsvIconShower = _factory.CreateListView("list-view-select-icon");
            _opfdSearchImage = new OpenFileDialog();
            #endregion

            #region 创建界面以及控件的初始属性

            // Large-icon view with its own ImageList lets the search handler add pictures under
            // path keys; single selection keeps SelectedItems to at most one entry, which the
            // selection handler relies on.
            _lsvIconShower.View = View.LargeIcon;
            _lsvIconShower.LargeImageList = new ImageList();
            _lsvIconShower.MultiSelect = false;
            // TopMost keeps the picker above ordinary windows while it is open.
            _cpwChangeToolIconDialog.TopMost = true;
            _cpwChangeToolIconDialog.Text = ResUtil.GetString(ResEnum.UICompment,"ToolsSetting_SearchIcon");
            _lblFindImage.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_SearchIconFromFile");
            _lblSearchImage.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_SearchIconFromList");
            _btnCancel.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_Cancel");
            _btnOk.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_OK");
            _btnSearch.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_Search"); 
            _cpwChangeToolIconDialog.AddChild(_lblSearchImage as IControl);
            _cpwChangeToolIconDialog.AddChild(_lblFindImage as IControl);
            _cpwChangeToolIconDialog.AddChild(_tbxFilePath as IControl);
            _cpwChangeToolIconDialog.AddChild(_btnSearch as IControl);
            _cpwChangeToolIconDialog.AddChild(_btnOk as IControl);
            _cpwChangeToolIconDialog.AddChild(_btnCancel as IControl);
            _cpwChangeToolIconDialog.AddChild(_lsvIconShower as IControl);

            _cpwChangeToolIconDialog.SetTheme();

            _btnOk.Click += new EventHandler(OnbtnOkClick);
            _btnCancel.Click += new EventHandler(OnbtnCancelClick);
            _btnSearch.Click += new EventHandler(OnbtnSearchClick);
            _cpwChangeToolIconDialog.CloseButtonClicked += new EventHandler(OnCloseButtonClicked);
            _lsvIconShower.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(OnlsvIconShowerItemSelectionChanged);
            #endregion

        }
        #endregion
    }
}
