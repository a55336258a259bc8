/*
 * Builds and runs the shortcut-key page of the settings dialog: a grid of key and function rows
 * with Add, Remove and Get-default links, backed by ApplySettingMgr. The constructor builds the
 * controls, fills the grid from the current ShortCutKeyList and then clears HasChanged. After
 * that, edits change only the grid, and the first change raises InputChanged. Editing a key cell
 * opens CheckInputDialog with a freshly built map of taken keys. Update later turns each complete
 * row back into a KeyCollection that replaces ShortCutKeyList. Rows keep display text in cell 0's
 * Value, the raw key string in cell 0's Tag, and a bool in the row Tag that blocks editing and
 * removal when true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using VelleRa.Base;
using VelleRa.ApplySetting;
using SolsaVio;
using VelleRa.ClientSetting;

namespace VelleRa
{
    /// <summary>
    /// 快捷键设置用户界面管理
    /// </summary>
    internal class ShortCutKeySettingUIMgr
    {
        #region 字段

        private IUIFactory _factory;

        private GenernalSettingMgr _genernalSettingMgr;
        /// <summary>
        /// Supplies the list that Load shows, parses key strings for ShowKeyText, and receives the
        /// rebuilt list from Update.
        /// </summary>
        private ApplySettingMgr _applySettingMgr;
        private CustomSettingMgr _customSettingMgr;
        private ExtensionSettingMgr _extensionSettingMgr;
        
        /// <summary>
        /// 快捷键设置面板
        /// </summary>
        private IPanel _pnlShortCutKeySetting;
        /// <summary>
        /// 自定义快捷方式列表视图
        /// </summary>
        private IDataGridView _dgvShortCutKey;
        /// <summary>
        /// 下方标签
        /// </summary>
        private ILabel _lblCustomShortCutKey;

        /// <summary>
        /// 快捷方式已经使用
        /// </summary>
        private Dictionary<string, string> _usedKey;

        /// <summary>
        /// 添加
        /// </summary>
        private ILinkLabel _lklAddItem;
        /// <summary>
        /// 获取默认
        /// </summary>
        private ILinkLabel _lklGetDefault;
        /// <summary>
        /// 删除
        /// </summary>
        private ILinkLabel _lklRemoveItem;

        /// <summary>
        /// 快捷键列
        /// </summary>
        private DataGridViewTextBoxColumn _keyTextbox;
        /// <summary>
        /// 功能列表
        /// </summary>
        private DataGridViewComboBoxColumn _functionComboBox;
        /// <summary>
        /// 按键检查对话框
        /// </summary>
        private CheckInputDialog _checkDlg;

        /// <summary>
        /// Backing field for HasChanged; Update writes nothing while it is false.
        /// </summary>
        private bool _hasChanged = false;
        /// <summary>
        /// 设置内容改变事件
        /// </summary>
        public event EventHandler InputChanged;
        #endregion

        #region 属性
        /// <summary>
        /// 设置面板
        /// </summary>
        public IPanel PnlShortCutKeySetting
        {
            get { return _pnlShortCutKeySetting; }
        }
        /// <summary>
        /// 设置是否改变了
        /// </summary>
        public bool HasChanged
        {
            get { return _hasChanged; }
            set
            {
                // Only a change of value has any effect, and only a change from false to true
                // raises InputChanged. Setting true again, or setting false, raises nothing.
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

        #region 方法

        #region 初始化
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="factory"></param>
        /// <param name="genernalSettingMgr"></param>
        /// <param name="customSettingMgr"></param>
        /// <param name="applySettingMgr"></param>
        /// <param name="extensionSettingMgr"></param>
        public ShortCutKeySettingUIMgr(IUIFactory factory, GenernalSettingMgr genernalSettingMgr, 
            CustomSettingMgr customSettingMgr, ApplySettingMgr applySettingMgr, ExtensionSettingMgr extensionSettingMgr)
        {
            _factory = factory;
            _genernalSettingMgr = genernalSettingMgr;
            _applySettingMgr = applySettingMgr;
            _customSettingMgr = customSettingMgr;
            _extensionSettingMgr = extensionSettingMgr;

            // The order matters. The grid and its columns must exist before Load adds rows, and
            // the HasChanged reset comes last. Because the field already starts false, the
            // constructor never raises InputChanged.
            InitForm();
            Load();
            HasChanged = false;
        }
        #endregion

        #region 载入
        /// <summary>
        /// 载入快捷键配置信息
        /// </summary>
        public void Load()
        {
            // 按快捷键列表
            foreach (Key key in _applySettingMgr.ShortCutKeyList)
            {
                // A function whose resource string is missing or empty gets no row. Update
                // rebuilds the list only from grid rows, so after a change it would not write that
                // function back.
                string funcName = ResUtil.GetString(ResEnum.Default, "ShortCutKey_" + key.Value);
                if (!string.IsNullOrEmpty(funcName))
                {
                    // Rows are appended to whatever is already in the grid; the constructor calls
                    // this on an empty grid.
                    int location = _dgvShortCutKey.Rows.Add();
                    DataGridViewRow row = _dgvShortCutKey.Rows[location];
                    string text = ShowKeyText(key.Name);
                    if (!string.IsNullOrEmpty(text))
                    {
                        // A false row Tag lets the row be edited and removed. Cells[0].Tag keeps
                        // the raw key string used by Update and the used-key map, while Value
                        // holds only the display text.
                        row.Tag = false;
                        row.Cells[0].Value = text;
                        row.Cells[0].Tag = key.Name;
                        row.Cells[1].Value = funcName;
                    }
                }
            }
        }
        /// <summary>
        /// 载入默认设置列表
        /// </summary>
        public void LoadDefault()
        {
            // Unlike Load, this clears the grid first, keeps rows whose function has no resource
            // string, and does not set HasChanged. It reads DefaultSetting.ShortCutKeyList, not
            // the ClientSettingMgr defaults used by the Get-default link.
            _dgvShortCutKey.Rows.Clear();
            foreach (Key key in ClientConfigrationMgr.Instance.DefaultSetting.ShortCutKeyList)
            {
                int location = _dgvShortCutKey.Rows.Add();
                DataGridViewRow row = _dgvShortCutKey.Rows[location];
                string text = ShowKeyText(key.Name);
                if (!string.IsNullOrEmpty(text))
                {
                    row.Tag = false;
                    row.Cells[0].Value = text;
                    row.Cells[0].Tag = key.Name;
                    row.Cells[1].Value = ResUtil.GetString(ResEnum.Default, "ShortCutKey_" + key.Value);
                }
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 应用
        /// </summary>
        public void Update()
        {
            try
            {
                // Returns without writing unless HasChanged was set to true after the constructor
                // reset it, so an untouched page leaves ShortCutKeyList as it was loaded.
                if (!_hasChanged)
                {
                    return;
                }
                KeyCollection keyList = new KeyCollection();
                foreach (DataGridViewRow row in _dgvShortCutKey.Rows)
                {
                    // Rows with no display text or no function are skipped. An example is a row
                    // from the Add link whose key was never chosen, because it was added with ""
                    // in cell 0.
                    if (row.Cells[0].Value != null && row.Cells[1].Value != null &&  !string.IsNullOrEmpty(row.Cells[0].Value.ToString()))
                    {
                        Key key = new Key();
                        key.Name = (string)row.Cells[0].Tag;
                        // Stores the enum name that GetFunctionName finds from the localized
                        // display text, not the text itself; the value is null when no name
                        // matches.
                        key.Value = GetFunctionName(row.Cells[1].Value.ToString());
                        keyList.Add(key);
                    }
                }
                // The whole list is replaced, so rows removed from the grid also disappear from
                // the setting.
                _applySettingMgr.ShortCutKeyList = keyList;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region UI事件

        /// <summary>
        /// 移除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnlklRemoveItemClick(object sender, EventArgs e)
        {
            try
            {
                // If the first selected row has a true Tag, the click does nothing at all, even
                // when other selected rows are unlocked.
                if (_dgvShortCutKey.SelectedRows.Count > 0 && (bool)_dgvShortCutKey.SelectedRows[0].Tag)
                {
                    return;
                }
                // InitForm sets FullRowSelect, so a selection normally appears in SelectedRows;
                // the else branch handles a selection reported only as cells.
                if (_dgvShortCutKey.SelectedRows.Count > 0)
                {
                    foreach (DataGridViewRow item in _dgvShortCutKey.SelectedRows)
                    {
                        // The grid's new-row placeholder cannot be removed, so it is skipped.
                        if (!item.IsNewRow)
                            _dgvShortCutKey.Rows.Remove(item);
                    }
                }
                else
                {
                    foreach (DataGridViewCell item in _dgvShortCutKey.SelectedCells)
                    {
                        int location = item.RowIndex;
                        // Rows whose Tag is true are kept; only the rows of unlocked selected
                        // cells are removed.
                        if (!((bool)_dgvShortCutKey.Rows[location].Tag) && location >= 0)
                        {
                            _dgvShortCutKey.Rows.RemoveAt(location);
                        }
                    }
                }
                // Set even when nothing was actually removed, for example with an empty selection.
                HasChanged = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 获得默认按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnlklGetDefaultClick(object sender, EventArgs e)
        {
            try
            {
                // Discards every current row, including user-added ones, and rebuilds from
                // ClientSettingMgr.DefaultShortCutKey, whose items expose KeyName and KeyValue
                // rather than Name and Value.
                _dgvShortCutKey.Rows.Clear();
                DefaultShortKeyCollection keyList = ClientConfigrationMgr.Instance.ClientSettingMgr.DefaultShortCutKey;
                foreach (DefaultShortKey key in keyList)
                {
                    int location = _dgvShortCutKey.Rows.Add();
                    DataGridViewRow row = _dgvShortCutKey.Rows[location];
                    string text = ShowKeyText(key.KeyName);
                    if (!string.IsNullOrEmpty(text))
                    {
                        row.Cells[0].Value = text;
                        row.Cells[0].Tag = key.KeyName;
                        row.Tag = false;
                        row.Cells[1].Value = ResUtil.GetString(ResEnum.Default, "ShortCutKey_" + key.KeyValue);
                    }
                }
                HasChanged = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 接收到添加按钮点击信号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnlklAddItemClick(object sender, EventArgs e)
        {

            try
            {
                // The new row is selected and put into edit mode, which raises CellBeginEdit on
                // column 0 and opens the key dialog at once. Its Tag must be set before BeginEdit
                // because that handler casts the row Tag to bool; HasChanged is set there too.
                int location = _dgvShortCutKey.Rows.Add("");
                _dgvShortCutKey.CurrentCell = _dgvShortCutKey.Rows[location].Cells[0];
                _dgvShortCutKey.Rows[location].Tag = false;
                _dgvShortCutKey.BeginEdit(false);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 检查双击自定义的快捷方式时的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OndgvShortCutKeyCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                // A true row Tag locks the row, so neither the key cell nor the function cell can
                // be edited.
                if (((bool)_dgvShortCutKey.Rows[e.RowIndex].Tag))
                {
                    e.Cancel = true;
                    return;
                }
                // Key cells are never edited as text: this branch shows the dialog and then
                // cancels the edit. Function cells in column 1 skip the branch and edit normally
                // as a combo box.
                if (e.ColumnIndex == 0)
                {
                    // The map is rebuilt on every key edit, so it reflects rows added, removed or
                    // changed since the last one. An entry is added only when its key is absent,
                    // so the first source wins: system shortcuts first, then Ctrl+1 to Ctrl+9,
                    // then grid rows.
                    _usedKey.Clear();
                    foreach (KeyValuePair<string, string> key in ClientConfigrationMgr.Instance.DefaultSetting.SystemShortCutKeyList)
                    {
                        if (!_usedKey.ContainsKey(key.Key))
                        {
                            _usedKey.Add(key.Key, key.Value);
                        }
                    }
                    //CTRL+1至CTRL+9为浏览器页面快捷键
                    for (int i = 1; i < 10; i++)
                    {
                        // i from 1 to 9 gives codes 49 to 57, which GetShortCutKeyName labels "1"
                        // to "9", so the reserved keys run from "1+0+0+49" to "1+0+0+57".
                        string key = "1+0+0+" + (48 + i).ToString();
                        if (!_usedKey.ContainsKey(key))
                        {
                            _usedKey.Add("1+0+0+" + (48 + i).ToString(),
                                ResUtil.GetString(ResEnum.Default, "ShortCutKey_BrowserShortCutKey"));
                        }
                    }
                    // Every row goes into the map, including the one being edited. Pressing the
                    // edited row's current key again is therefore reported as taken, labelled with
                    // that row's own function.
                    foreach (DataGridViewRow row in _dgvShortCutKey.Rows)
                    {
                        string shortCut = (string)row.Cells[0].Tag;
                        string function;
                        if (row.Cells[1].Value == null)
                        {
                            // A row that has a key but no function yet still reserves its key,
                            // labelled with the WaitDefinition text.
                            function = ResUtil.GetString(ResEnum.Default, "ShortCutKey_WaitDefinition");
                        }
                        else
                        {
                            function = row.Cells[1].Value.ToString();
                        }
                        // Rows with no key string contribute nothing. These include rows just
                        // added, and rows whose text ShowKeyText could not build, which were left
                        // without a Tag.
                        if (!string.IsNullOrEmpty(shortCut) && !_usedKey.ContainsKey(shortCut))
                        {
                            _usedKey.Add(shortCut, function);
                        }
                    }
                    //有些时候系统默认快捷方式，如果不在列表里面需要补充
                    foreach (KeyValuePair<string, string> key in ClientConfigrationMgr.Instance.DefaultSetting.SystemShortCutKeyList)
                    {
                        string keyValue = ResUtil.GetString(ResEnum.Default, "ShortCutKey_" + key.Value);
                        if (string.IsNullOrEmpty(keyValue))
                        {
                            if (!_usedKey.ContainsKey(key.Key))
                            {
                                _usedKey.Add(key.Key, keyValue);
                            }
                        }
                    }
                    // KeyValue is read as soon as this call returns; it is empty after Cancel or
                    // after a close without OK.
                    _checkDlg.ShowDialog(_usedKey);
                    // Cancelling stops the grid from opening a text editor, so the key cell
                    // changes only through the dialog result below.
                    e.Cancel = true;
                    if (!string.IsNullOrEmpty(_checkDlg.KeyValue))
                    {
                        // Tag gets the raw key string and Value gets its display text from
                        // ShowKeyText. On an empty result the cell keeps its previous key.
                        _dgvShortCutKey.Rows[e.RowIndex].Cells[0].Tag = _checkDlg.KeyValue;
                        _dgvShortCutKey.Rows[e.RowIndex].Cells[0].Value = ShowKeyText(_checkDlg.KeyValue);
                        _dgvShortCutKey.Refresh();
                    }
                }
                // Set whenever an edit starts on an unlocked row, even when the key dialog was
                // cancelled or only a function combo was opened.
                HasChanged = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 数据错误
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridViewDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            try
            {
                // Raised, for example, when a function cell holds text that is not among the combo
                // column's Items; the handler only sets Cancel.
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region Private方法
        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitForm()
        {
            //初始化控件
            _keyTextbox = new DataGridViewTextBoxColumn();
            // The combo items are localized function names, and GetFunctionName maps them back to
            // enum names for Update.
            _functionComboBox = new DataGridViewComboBoxColumn();
            // 功能列表为只读
            _functionComboBox.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            // 已占用的快捷方式列表
            _usedKey = new Dictionary<string, string>();
            _keyTextbox.HeaderText = ResUtil.GetString(ResEnum.Default, "ShortCutKey_ShortCutKeyName");
            _keyTextbox.Name = "_key";
            _functionComboBox.HeaderText = ResUtil.GetString(ResEnum.Default, "ShortCutKey_Function");
            _functionComboBox.Name = "_url";
            _lblCustomShortCutKey = _factory.CreateLabel("label-custom-short-cut-key");
            _lklAddItem = _factory.CreateLinkLabel("link-label-add-item");
            _lklGetDefault = _factory.CreateLinkLabel("link-label-get-default");
            _lklRemoveItem = _factory.CreateLinkLabel("link-label-remove-item");
            _pnlShortCutKeySetting = _factory.CreateSettingDlgPanel("panel-short-cut-key-setting");
            // 检查对话框
            _checkDlg = new CheckInputDialog(_factory);
            _dgvShortCutKey = _factory.CreateDataGridView("data-grid-url-pake");
            _dgvShortCutKey.RowHeadersVisible = false;
            // FullRowSelect makes SelectedRows the usual path in OnlklRemoveItemClick.
            _dgvShortCutKey.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            //设置语言
            _lblCustomShortCutKey.Text = ResUtil.GetString(ResEnum.Default, "ShortCutKey_AutoDefinition");
            _lklAddItem.Text = ResUtil.GetString(ResEnum.Default, "ShortCutKey_AddShortCutKey");
            _lklGetDefault.Text = ResUtil.GetString(ResEnum.Default, "ShortCutKey_GetDefault");
            _lklRemoveItem.Text = ResUtil.GetString(ResEnum.Default, "ShortCutKey_RemoveShortCutKey");

            //将各个控件加入面板
            _pnlShortCutKeySetting.AddChild(_lblCustomShortCutKey);
            _pnlShortCutKeySetting.AddChild(_lklAddItem);
            _pnlShortCutKeySetting.AddChild(_lklRemoveItem);
            _pnlShortCutKeySetting.AddChild(_lklGetDefault);
            _pnlShortCutKeySetting.AddChild(_dgvShortCutKey);

            //添加快捷方式表格的列，快捷方式+功能
            ((System.ComponentModel.ISupportInitialize)(_dgvShortCutKey)).BeginInit();
            // Column 0 is the key text and column 1 the function combo; every handler here indexes
            // cells by these positions.
            _dgvShortCutKey.Columns.AddRange(new DataGridViewColumn[] { 
					_keyTextbox,
					_functionComboBox});

            // Only enum names with a non-empty resource string become choices, the same filter
            // Load applies when it shows rows.
            string[] functionList = Enum.GetNames(typeof(ShortCutKeyFunction));
            foreach (string function in functionList)
            {
                string temp = ResUtil.GetString(ResEnum.Default, "ShortCutKey_" + function);
                if (!string.IsNullOrEmpty(temp))
                {
                    _functionComboBox.Items.Add(temp);
                }
            }

            _dgvShortCutKey.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Users cannot add or delete rows directly, so rows come only from Load, LoadDefault
            // and the link handlers.
            _dgvShortCutKey.AllowUserToAddRows = false;
            _dgvShortCutKey.AllowUserToDeleteRows = false;
            _dgvShortCutKey.AllowDrop = false;
            _dgvShortCutKey.AllowUserToResizeColumns = false;
            _dgvShortCutKey.AllowUserToResizeRows = false;
            _dgvShortCutKey.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            _dgvShortCutKey.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;



            #region 绑定事件
            _dgvShortCutKey.CellBeginEdit += OndgvShortCutKeyCellBeginEdit;
            // A column's DataGridView is set only after the column has been added to a grid, so
            // this binding must stay after the AddRange above.
            _functionComboBox.DataGridView.DataError += DataGridViewDataError;
            #endregion

            //设置控件宽度
            _dgvShortCutKey.Columns[0].Width = 150;

            #region 绑定事件
            _lklAddItem.Click += OnlklAddItemClick;
            _lklGetDefault.Click += OnlklGetDefaultClick;
            _lklRemoveItem.Click += OnlklRemoveItemClick;
            #endregion
            ((System.ComponentModel.ISupportInitialize)(_dgvShortCutKey)).EndInit();
        }
        /// <summary>
        /// Reverses the combo-item mapping. It returns the first enum name whose resource string
        /// equals the cell text under a case-sensitive, culture-sensitive string.Compare, or null
        /// when none matches.
        /// </summary>
        private string GetFunctionName(string function)
        {
            string[] functionList = Enum.GetNames(typeof(ShortCutKeyFunction));
            foreach (string item in functionList)
            {
                if (string.Compare(ResUtil.GetString(ResEnum.Default, "ShortCutKey_" + item), function) == 0)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 显示快捷键列表里快捷键的文本
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        private string ShowKeyText(string keyData)
        {
            // CheckShortCutKey parses the stored key string. When it returns null this method
            // returns null too, and the callers then leave the row's cells unset.
            ClientShortCutKey cKey = _applySettingMgr.CheckShortCutKey(keyData);
            if (cKey != null)
            {
                string keyText = string.Empty;
                if (cKey.HasControlKey)
                {
                    keyText = keyText + "Ctrl" + " + ";
                }
                if (cKey.HasAltKey)
                {
                    keyText = keyText + "Alt" + " + ";
                }
                if (cKey.HasShiftKey)
                {
                    keyText = keyText + "Shift" + " + ";
                }
                // A KeyValue of 0 means modifiers only, so the text ends in " + ". For example,
                // Ctrl with KeyValue 65 gives "Ctrl + A" through the Keys enum name.
                if (cKey.KeyValue != 0)
                {
                    keyText = keyText + GetShortCutKeyName(cKey.KeyValue);
                }
                return keyText;
            }
            return null;
        }
        /// <summary>
        /// 根据数据得到按键的名称
        /// </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        private string GetShortCutKeyName(int keyValue)
        {
            // Uses the same codes as CheckInputDialog's method of this name, but numpad digits and
            // arrows come from resource strings. For example, 97 gives the LittleKeyBorad text
            // followed by "1".
            switch (keyValue)
            {
                case 27:
                    return "ESC";
                case 8:
                    return "BackSpace";
                case 187:
                    return "=";
                case 189:
                    return "-";
                case 48:
                    return "0";
                case 49:
                    return "1";
                case 50:
                    return "2";
                case 51:
                    return "3";
                case 52:
                    return "4";
                case 53:
                    return "5";
                case 54:
                    return "6";
                case 55:
                    return "7";
                case 56:
                    return "8";
                case 57:
                    return "9";
                case 96:
                    return ResUtil.GetString(ResEnum.Default, "ShortCutKey_LittleKeyBorad") + "0";
                case 97:
                    return ResUtil.GetString(ResEnum.Default, "ShortCutKey_LittleKeyBorad") + "1";
                case 98:
                    return ResUtil.GetString(ResEnum.Default, "ShortCutKey_LittleKeyBorad") + "2";
                case 99:
                    return ResUtil.GetString(ResEnum.Default, "ShortCutKey_LittleKeyBorad") + "3";
                case 100:
                    return ResUtil.GetString(ResEnum.Default, "ShortCutKey_LittleKeyBorad") + "4";
                case 101:
                    return ResUtil.GetString(ResEnum.Default, "ShortCutKey_LittleKeyBorad") + "5";
                case 102:
                    return ResUtil.GetString(ResEnum.Default, "ShortCutKey_LittleKeyBorad") + "6";
                case 103:
                    return ResUtil.GetString(ResEnum.Default, "ShortCutKey_LittleKeyBorad") + "7";
                case 104:
                    return ResUtil.GetString(ResEnum.Default, "ShortCutKey_LittleKeyBorad") + "8";
                case 105:
                    return ResUtil.GetString(ResEnum.Default, "ShortCutKey_LittleKeyBorad") + "9";
                case 38:
                    return ResUtil.GetString(ResEnum.Default, "ShortCutKey_Up");
                case 40:
                    return ResUtil.GetString(ResEnum.Default, "ShortCutKey_Down");
                case 37:
                    return ResUtil.GetString(ResEnum.Default, "ShortCutKey_Left");
                case 39:
                    return ResUtil.GetString(ResEnum.Default, "ShortCutKey_Right");
                default:
                    return ((Keys)keyValue).ToString();
            }
        }
        #endregion

        #endregion
    }
}
