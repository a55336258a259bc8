/*
 * Edits a table of URL aliases, each a name paired with an address, shown in a two-column grid on
 * a settings page. Load or LoadDefault replaces the grid rows with the stored or default list.
 * Update builds a new collection from the rows and assigns it to the extension manager, dropping
 * incomplete rows and repeated names. The Add button refuses to add a row while two rows share a
 * name and otherwise appends a row ready for typing; the delete button removes selected rows, or
 * the rows of selected cells. Starting a cell edit or removing a row sets the dirty flag, which
 * raises InputChanged on its first change to true.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SolsaVio;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.ExtensionSetting;

namespace VelleRa
{
    class UrlPakeSettingUIMgr
    {
        #region 素材

        IUIFactory _factory;
        /// <summary>
        /// Only the extension manager is read or written by this page.
        /// </summary>
        GenernalSettingMgr _genernalSettingMgr;
        ApplySettingMgr _applySettingMgr;
        CustomSettingMgr _customSettingMgr;
        ExtensionSettingMgr _extensionSettingMgr;

        #endregion

        #region 属性
        /// <summary>
        /// 设置页面是否修改
        /// </summary>
        private bool _hasChanged = false;
        /// <summary>
        /// Fires InputChanged only when moving from false to true; a repeated true or a reset to
        /// false is silent.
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
                        InputChanged(this, new EventArgs());
                }
            }
        }
        public event EventHandler InputChanged;
        #region UI

        /// <summary>
        /// Column 0 holds the alias name and column 1 the address; Load, Update and CheckAlias all
        /// address cells by these indices.
        /// </summary>
        IDataGridView _dgvAddressAlias;
        ILabel _lblCustomUrlPake;
        IButton _btnAdd;
        IButton _btnDel;
        IPanel _pnlUrlPake;
     
        public IPanel PnlUrlPake
        {
            get { return _pnlUrlPake; }
        }
        #endregion
        #endregion

        #region 初始化设置

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="factory">ui工厂</param>
        public UrlPakeSettingUIMgr(IUIFactory factory, GenernalSettingMgr genernalSettingMgr, CustomSettingMgr customSettingMgr, ApplySettingMgr applySettingMgr, ExtensionSettingMgr extensionSettingMgr)
        {
            _factory = factory;

            _genernalSettingMgr = genernalSettingMgr;
            _applySettingMgr = applySettingMgr;
            _customSettingMgr = customSettingMgr;
            _extensionSettingMgr = extensionSettingMgr;

            InitForm();
            Load();
            // Cleared after Load so that a freshly built page counts as unchanged.
            HasChanged = false;
        }

        /// <summary>
        /// Replaces the grid's rows with one row per stored alias, column 0 the name and column 1
        /// the address.
        /// </summary>
        public void Load()
        {
            PakeCollection pakeList = _extensionSettingMgr.UrlNickName;

                int rowIndex = 0;
                DataGridViewRow dgvr = null;

                try
                {
                    // Clearing first keeps a repeated Load from stacking rows. If an exception
                    // stops the loop, the rows added so far stay and the error is logged.
                    _dgvAddressAlias.Rows.Clear();
                    foreach (Pake item in pakeList)
                    {
                        // Rows.Add returns the new row's index, which is then used to reach its
                        // cells.
                        rowIndex = _dgvAddressAlias.Rows.Add();
                        dgvr = _dgvAddressAlias.Rows[rowIndex];

                        dgvr.Cells[0].Value = item.Name;
                        dgvr.Cells[1].Value = item.Value;
                    }
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
            }

        /// <summary>
        /// Fills the grid as Load does, from the default settings, in place of the rows already
        /// shown.
        /// </summary>
        public void LoadDefault()
        {
             // HasChanged is not touched, so the caller decides whether loading defaults counts as
             // an edit.
             PakeCollection pakeList = ClientConfigrationMgr.Instance.DefaultSetting.UrlNickName;
                int rowIndex = 0;
                DataGridViewRow dgvr = null;

                try
                {
                    _dgvAddressAlias.Rows.Clear();
                    foreach (Pake item in pakeList)
                    {
                        rowIndex = _dgvAddressAlias.Rows.Add();
                        dgvr = _dgvAddressAlias.Rows[rowIndex];

                        dgvr.Cells[0].Value = item.Name;
                        dgvr.Cells[1].Value = item.Value;
                    }
                }
                catch (Exception ex)
                {
                   BrinovikTrace.Error(ex.ToString());
                }
        }


        /// <summary>
        /// Replaces the stored list only after every row has been read. If reading fails, the error
        /// is logged and the stored list stays as before.
        /// </summary>
        public void Update()
        {
         
            try
            {
                PakeCollection pkeCollection = new PakeCollection();

                List<string> counterAlias = new List<string>();

                Pake pake = null;

                foreach (DataGridViewRow dgvr in _dgvAddressAlias.Rows)
                {
                    // A row is kept only when both cells are non-empty and its name has not
                    // appeared yet. Names are compared exactly here, with case and spaces
                    // significant, unlike CheckAlias. Rows (home,a), (home,b), (Home,c), (x,empty)
                    // give home→a and Home→c.
                    if (dgvr.Cells[0].Value != null && dgvr.Cells[1].Value != null &&
                            !string.IsNullOrEmpty(dgvr.Cells[0].Value.ToString()) &&
                            !string.IsNullOrEmpty(dgvr.Cells[1].Value.ToString()) &&
                            !counterAlias.Contains(dgvr.Cells[0].Value.ToString()))
                    {
                        pake = new Pake();
                        pake.Name = dgvr.Cells[0].Value.ToString();
                        pake.Value = dgvr.Cells[1].Value.ToString();

                        // Recording the name makes later rows with the same name fail the check
                        // above.
                        counterAlias.Add(dgvr.Cells[0].Value.ToString());

                        pkeCollection.Add(pake);
                    }
                }

                _extensionSettingMgr.UrlNickName = pkeCollection;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion
        #region 操作

        private void OnControlsTextChanged(object sender, EventArgs e)
        {
            try
            {
                HasChanged = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// With whole rows selected, it removes each one except the grid's new-row placeholder.
        /// Otherwise it removes the row under each selected cell whose row index is not negative.
        /// Each removal sets HasChanged, and errors are logged rather than thrown.
        /// </summary>
        private void OnbtnDelClick(object sender, EventArgs e)
        {
            try
            {
                if (_dgvAddressAlias.SelectedRows.Count > 0)
                {
                    foreach (DataGridViewRow dgvr in _dgvAddressAlias.SelectedRows)
                    {
                        if (!dgvr.IsNewRow)
                        {
                            _dgvAddressAlias.Rows.Remove(dgvr);
                            HasChanged = true;
                        }
                    }
                }
                else
                {
                    try
                    {
                        foreach (DataGridViewCell item in _dgvAddressAlias.SelectedCells)
                        {
                            int index = item.RowIndex;

                            if (index >= 0)
                            {
                                _dgvAddressAlias.Rows.RemoveAt(index);
                                HasChanged = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        BrinovikTrace.Error(ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// While any two names match, no row is added: an error box is shown and the name cell of
        /// the later duplicate row is selected.
        /// </summary>
        private void OnbtnAddClick(object sender, EventArgs e)
        {
            try
            {
                int rowIndex = CheckAlias(_dgvAddressAlias);

                if (rowIndex != -1)
                {
                    IMessageBox msgbox1 = _factory.CreateMessageBox("msgbox1");

                    msgbox1.Show(
                        ResUtil.GetString(ResEnum.Config, "UrlPakeSetting_MoreTimesDefine"),
                        ResUtil.GetString(ResEnum.Config, "UrlPakeSetting_MoreTimesDefineAlert"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    _dgvAddressAlias.Rows[rowIndex].Cells[0].Selected = true;
                }
                else
                {
                    int index = _dgvAddressAlias.Rows.Add();
                    _dgvAddressAlias.Rows[index].Cells[1].Value = "http://";
                    _dgvAddressAlias.CurrentCell = _dgvAddressAlias.Rows[index].Cells[0];

                    _dgvAddressAlias.BeginEdit(false);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

        }

        /// <summary>
        /// Marks the page dirty as soon as an edit starts, whether or not the value ends up
        /// changed; the edit is never cancelled here.
        /// </summary>
        private void OndgvAddressAliasCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            this.HasChanged = true;
        }
        #endregion
        #region 私有辅助

        /// <summary>
        /// UI初始化
        /// </summary>
        private void InitForm()
        {
            // The alias column is added before the address column, which fixes the cell indices
            // used everywhere else.
            DataGridViewTextBoxColumn alias = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn url = new DataGridViewTextBoxColumn();

            alias.HeaderText = ResUtil.GetString(ResEnum.Config, "UrlPakeSetting_Pake");
            alias.Name = "_alias";
            url.HeaderText = ResUtil.GetString(ResEnum.Config, "UrlPakeSetting_Url");
            url.Name = "_url";

            _lblCustomUrlPake = _factory.CreateLabel("label-custom-url-pake");
            _btnAdd = _factory.CreateButton("button-add-url-pake");
            _btnDel = _factory.CreateButton("button-del-url-pake");
            _pnlUrlPake = _factory.CreateSettingDlgPanel("panel-url-pake-setting");
            _dgvAddressAlias = _factory.CreateDataGridView("data-grid-view-url-pake");
            _dgvAddressAlias.RowHeadersVisible = false;

            _pnlUrlPake.AddChild(_lblCustomUrlPake);
            _pnlUrlPake.AddChild(_btnAdd);
            _pnlUrlPake.AddChild(_btnDel);
            _pnlUrlPake.AddChild(_dgvAddressAlias);

            ((System.ComponentModel.ISupportInitialize)(_dgvAddressAlias)).BeginInit();
            // Columns and grid options are set between BeginInit and EndInit, the
            // ISupportInitialize pattern for batched setup.
            _dgvAddressAlias.Columns.AddRange(new DataGridViewColumn[] { alias, url });
       
            _lblCustomUrlPake.Text = ResUtil.GetString(ResEnum.Config, "UrlPakeSetting_CustomUrlPakeName");
            _btnAdd.Text = ResUtil.GetString(ResEnum.Config, "UrlPakeSetting_Add");
            _btnAdd.UseDefaultStyle = true;

            _btnDel.Text = ResUtil.GetString(ResEnum.Config, "UrlPakeSetting_Rename");
            _btnDel.UseDefaultStyle = true;

            _dgvAddressAlias.AllowDrop = false;
            // Users cannot add or delete rows through the grid itself. Rows change only through
            // the buttons, Load and LoadDefault.
            _dgvAddressAlias.AllowUserToAddRows = false;
            _dgvAddressAlias.AllowUserToDeleteRows = false;
            _dgvAddressAlias.AllowUserToResizeColumns = false;
            _dgvAddressAlias.AllowUserToResizeRows = false;

            // The address column fills the width left after the 150-pixel alias column.
            _dgvAddressAlias.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            _dgvAddressAlias.AllowUserToAddRows = false;
            _dgvAddressAlias.AllowUserToDeleteRows = false;
            _dgvAddressAlias.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            _dgvAddressAlias.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _dgvAddressAlias.Columns[0].Width = 150;

            _btnAdd.Click += new EventHandler(OnbtnAddClick);
            _btnDel.Click += new EventHandler(OnbtnDelClick);

            _dgvAddressAlias.CellBeginEdit += new DataGridViewCellCancelEventHandler(OndgvAddressAliasCellBeginEdit);
            ((System.ComponentModel.ISupportInitialize)(_dgvAddressAlias)).EndInit();
        }

        /// <summary>
        /// Compares every pair of rows by name, trimmed and ignoring case, skipping null names. It
        /// returns the later row of the first matching pair, or -1 when all names differ or there
        /// are fewer than two rows. For names " Home", "news", "home " the pair (0,2) matches, so 2
        /// is returned.
        /// </summary>
        private int CheckAlias(IDataGridView dgv)
        {
            for (int i = 0; i < dgv.Rows.Count - 1; i++)
            {
                for (int j = i + 1; j < dgv.Rows.Count; j++)
                {
                    if (dgv.Rows[i].Cells[0].Value != null && dgv.Rows[j].Cells[0].Value != null &&
                        dgv.Rows[i].Cells[0].Value.ToString().Trim().Equals(dgv.Rows[j].Cells[0].Value.ToString().Trim(), StringComparison.OrdinalIgnoreCase))
                        return j;
                }
            }

            return -1;
        }


        #endregion
    }
}
