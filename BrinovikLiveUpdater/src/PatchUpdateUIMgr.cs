/*
 * Builds a settings panel that lists downloadable client patches in a checkbox list view and turns
 * the user's ticks into download entries. The constructor creates and lays out the controls, and
 * assigning UpdateInfo adds one row per patch, each tagged with an UpdateDownloadInfo. Ticking
 * rows keeps forced patches ticked and raises DownloadSelectChanged when the any-row-ticked state
 * flips. GetUpdateDownloadInfo then collects the ticked entries, and selecting a row shows its
 * description in the side label.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using VelleRa.Common;
using VelleRa.Base;
using SolsaVio;



namespace Brinovik.LiveUpdater
{
    class PatchUpdateUIMgr
    {
        private IUIFactory _uiFactory;
        private IListView _lsvUpdateShower;
        private ILabel _lblPrepertyShower;
        private ILabel _lblPatchDownloadInfo;
        private IPanel _pnlPatchUpdate;
        private UpdateInfos _updateInfo;
        private string _clientType;
        private bool _hasUpdate;
        private bool _hasSelectUpdate;
        private List<UpdateDownloadInfo> _PatchUpdateList;

        /// <summary>
        /// Each assignment at once adds one row per patch through RefreashUpdateInfo, after any
        /// rows already shown. The value and its patch list must not be null.
        /// </summary>
        public UpdateInfos UpdateInfo
        {
            set
            {
                _updateInfo = value;
                RefreashUpdateInfo();
            }
        }

        public bool HasUpdate
        {
            get
            {
                return _hasUpdate;
            }
        }

        public IPanel PnlPatchUpdate
        {
            get
            {
                return _pnlPatchUpdate;
            }
        }
        /// <summary>
        /// The event fires only when the value actually changes, and with null event data. For
        /// example, ticking a second row while one is already ticked sets true again and raises
        /// nothing.
        /// </summary>
        public bool HasSelectUpdate
        {
            get
            {
                return _hasSelectUpdate;
            }
            set
            {
                if (_hasSelectUpdate == value)
                {
                    return;
                }
                else
                {
                    _hasSelectUpdate = value;
                    if (DownloadSelectChanged != null)
                    {
                        DownloadSelectChanged(this, null);
                    }
                }
            }
        }

        public event EventHandler DownloadSelectChanged;

        public PatchUpdateUIMgr(IUIFactory uiFactory, string clientType)
        {
            _uiFactory = uiFactory;
            InitForm();
            _clientType = clientType;
        }

        /// <summary>
        /// Returns the same list instance on every call, cleared and refilled with the tagged
        /// entries of ticked rows in list order, and removes unticked rows from the view. For
        /// example, rows A ticked, B unticked and C ticked give [A, C] and leave only A and C
        /// shown.
        /// </summary>
        public List<UpdateDownloadInfo> GetUpdateDownloadInfo()
        {
            _PatchUpdateList.Clear();
            foreach (ListViewItem lvi in _lsvUpdateShower.Items)
            {
                if (lvi.Checked)
                {
                    UpdateDownloadInfo updateDownloadInfo = (UpdateDownloadInfo)lvi.Tag;
                    _PatchUpdateList.Add(updateDownloadInfo);
                }
                else
                {
                    lvi.Remove();
                }
            }
            return _PatchUpdateList;
        }

        /// <summary>
        /// ItemSelectionChanged fires on deselection too, so the label shows the description of
        /// whichever row changed last.
        /// </summary>
        private void OnSelectedIndexChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            UpdateDownloadInfo information = (UpdateDownloadInfo)e.Item.Tag;
            _lblPrepertyShower.Text = "描述：\n\n" + information.Description;
        }

        private void OnlsvUpdateShowerItemChecked(object sender, ItemCheckedEventArgs e)
        {
            UpdateDownloadInfo information = (UpdateDownloadInfo)e.Item.Tag;
            // Forced patches cannot be unticked, because the box is set back at once. That raises
            // ItemChecked again for the same row before the scan below runs.
            if (information.Force) 
            {
                e.Item.Checked = true;
            }

            // HasSelectUpdate becomes true as soon as any row is ticked, and false only when none
            // is.
            foreach (ListViewItem lvi in _lsvUpdateShower.Items)
            {
                if (lvi.Checked)
                {
                    HasSelectUpdate = true;
                    return;
                }
            }
            HasSelectUpdate = false;
        }

        private void InitForm()
        {
            _lsvUpdateShower = _uiFactory.CreateListView("list-view-patch-download-list");
            _lblPrepertyShower = _uiFactory.CreateLabel("label-patch-download-info");
            _pnlPatchUpdate = _uiFactory.CreateSettingDlgPanel("panel-patch-live-update");
            _lblPatchDownloadInfo = _uiFactory.CreateLabel("label-download-patch-info");

            _pnlPatchUpdate.AddChild(_lsvUpdateShower);
            _pnlPatchUpdate.AddChild(_lblPrepertyShower);
            _pnlPatchUpdate.AddChild(_lblPatchDownloadInfo);

            _lblPatchDownloadInfo.Text = "客户端补丁升级";
            _PatchUpdateList = new List<UpdateDownloadInfo>();

            // The first column holds only the checkbox, since rows get an empty main text, and
            // each row's four sub-items fill the second to fifth columns.
            _lsvUpdateShower.View = View.Details;
            _lsvUpdateShower.CheckBoxes = true;
            _lsvUpdateShower.FullRowSelect = true;

            // There are five columns, 37 + 60 + 115 + 90 + 60 = 362 pixels wide in total, in the
            // same order as the sub-items added per row.
            ColumnHeader column;
            column = new ColumnHeader();
            column.Text = "选择";
            column.Width = 37;
            _lsvUpdateShower.Columns.Add(column);

            column = new ColumnHeader();
            column.Text = "重要度";
            column.Width = 60;
            _lsvUpdateShower.Columns.Add(column);

            column = new ColumnHeader();
            column.Text = "名称";
            column.Width = 115;
            _lsvUpdateShower.Columns.Add(column);

            column = new ColumnHeader();
            column.Text = "版本";
            column.Width = 90;
            _lsvUpdateShower.Columns.Add(column);

            column = new ColumnHeader();
            column.Text = "版本号";
            column.Width = 60;
            _lsvUpdateShower.Columns.Add(column);

            _lsvUpdateShower.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(OnSelectedIndexChanged);
            _lsvUpdateShower.ItemChecked += new ItemCheckedEventHandler(OnlsvUpdateShowerItemChecked);
        }

        private void RefreashUpdateInfo()
        {
            // With no patches, no rows are added and HasUpdate is false.
            if (_updateInfo.UpdatePatchInfoList.Count <= 0)
            {
                _hasUpdate = false;
                return;
            }

            foreach (UpdatePatchInfo updatePatch in _updateInfo.UpdatePatchInfoList)
            {
                UpdateDownloadInfo downloadInfo = new UpdateDownloadInfo
                    (
                    updatePatch.Name,
                    updatePatch.Uri,
                    updatePatch.Size,
                    UpdateKinds.Patch,
                    updatePatch.Description,
                    null,
                    updatePatch.Force
                    );


                ListViewItem lvi = new ListViewItem();
                ListViewItem.ListViewSubItem lvsiForce = new ListViewItem.ListViewSubItem();
                ListViewItem.ListViewSubItem lvsiName = new ListViewItem.ListViewSubItem();
                ListViewItem.ListViewSubItem lvsiKind = new ListViewItem.ListViewSubItem();
                ListViewItem.ListViewSubItem lvsiVersion = new ListViewItem.ListViewSubItem();

                lvi.Tag = downloadInfo;
                
                // Forced patches are shown in red and pre-ticked, and the ItemChecked handler then
                // keeps them ticked.
                if (updatePatch.Force)
                {
                    lvsiForce.Text = "非常重要";
                    lvi.ForeColor = System.Drawing.Color.Red;
                    lvi.Checked = true;
                }
                else 
                {
                    lvsiForce.Text = "推荐升级";
                }
                
                lvsiName.Text = updatePatch.Name;
                // The kind text comes from the resources by client type, so it is the same for
                // every row.
                lvsiKind.Text = ResUtil.GetString(ResEnum.PatchUpdateListViewKind, _clientType);
                lvsiVersion.Text = updatePatch.Version;

                lvi.SubItems.Add(lvsiForce);
                lvi.SubItems.Add(lvsiName);
                lvi.SubItems.Add(lvsiKind);
                lvi.SubItems.Add(lvsiVersion);

                _lsvUpdateShower.Items.Add(lvi);
            }

            _hasUpdate = true;
        }
    }
}
