using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelleRa.Common;
using SolsaVio;

namespace Brinovik.LiveUpdater
{
    /// <summary>
    /// Builds the software update panel: a checkable list of software and a description label, and
    /// tracks whether any software is checked.
    /// </summary>
    class SoftwareUpdateUIMgr
    {
        private IUIFactory _uiFactory;
        private IListView _lsvUpdateShower;
        private ILabel _lblPrepertyShower;
        private ILabel _lblSoftwareUpdateInfo;
        private IPanel _pnlSoftwareUpdate;
        private UpdateInfos _updateInfo;
        private bool _hasUpdate;
        private bool _hasSelectUpdate;
        private List<UpdateDownloadInfo> _softwareUpdateList;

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
            get { return _hasUpdate; }
        }

        public IPanel PnlSoftwareUpdate
        {
            get { return _pnlSoftwareUpdate; }
        }

        public bool HasSelectUpdate
        {
            get { return _hasSelectUpdate; }
            set
            {
                if (_hasSelectUpdate != value)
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

        public SoftwareUpdateUIMgr(IUIFactory uiFactory)
        {
            _uiFactory = uiFactory;
            InitForm();
        }

        /// <summary>
        /// The checked software; unchecked rows are removed from the list, as in the other panels.
        /// </summary>
        public List<UpdateDownloadInfo> GetUpdateDownloadInfo()
        {
            _softwareUpdateList.Clear();
            foreach (ListViewItem lvi in _lsvUpdateShower.Items)
            {
                if (lvi.Checked)
                {
                    _softwareUpdateList.Add((UpdateDownloadInfo)lvi.Tag);
                }
                else
                {
                    lvi.Remove();
                }
            }
            return _softwareUpdateList;
        }

        private void OnSelectedIndexChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            UpdateDownloadInfo information = (UpdateDownloadInfo)e.Item.Tag;
            _lblPrepertyShower.Text = "描述：\n\n" + information.Description;
        }

        private void OnlsvUpdateShowerItemChecked(object sender, ItemCheckedEventArgs e)
        {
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
            _lsvUpdateShower = _uiFactory.CreateListView("list-view-software-update-list");
            _lblPrepertyShower = _uiFactory.CreateLabel("label-software-update-info");
            _pnlSoftwareUpdate = _uiFactory.CreateSettingDlgPanel("panel-software-update");
            _lblSoftwareUpdateInfo = _uiFactory.CreateLabel("label-software-update-title");

            _pnlSoftwareUpdate.AddChild(_lsvUpdateShower);
            _pnlSoftwareUpdate.AddChild(_lblPrepertyShower);
            _pnlSoftwareUpdate.AddChild(_lblSoftwareUpdateInfo);

            _lblSoftwareUpdateInfo.Text = "推荐软件";
            _softwareUpdateList = new List<UpdateDownloadInfo>();
            _lsvUpdateShower.View = View.Details;
            _lsvUpdateShower.CheckBoxes = true;
            _lsvUpdateShower.FullRowSelect = true;

            ColumnHeader column = new ColumnHeader();
            column.Text = "选择";
            column.Width = 37;
            _lsvUpdateShower.Columns.Add(column);

            column = new ColumnHeader();
            column.Text = "名称";
            column.Width = 175;
            _lsvUpdateShower.Columns.Add(column);

            column = new ColumnHeader();
            column.Text = "版本号";
            column.Width = 90;
            _lsvUpdateShower.Columns.Add(column);

            column = new ColumnHeader();
            column.Text = "提供商";
            column.Width = 60;
            _lsvUpdateShower.Columns.Add(column);

            _lsvUpdateShower.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(OnSelectedIndexChanged);
            _lsvUpdateShower.ItemChecked += new ItemCheckedEventHandler(OnlsvUpdateShowerItemChecked);
        }

        private void RefreashUpdateInfo()
        {
            if (_updateInfo.UpdateSoftwareInfoList.Count <= 0)
            {
                _hasUpdate = false;
                return;
            }
            foreach (UpdateSoftwareInfo software in _updateInfo.UpdateSoftwareInfoList)
            {
                // Software is never mandatory.
                UpdateDownloadInfo downloadInfo = new UpdateDownloadInfo(software.Name, software.Uri, software.Size,
                    UpdateKinds.Software, software.Description, null, false);
                ListViewItem lvi = new ListViewItem();
                lvi.Tag = downloadInfo;
                lvi.SubItems.Add(software.Name);
                lvi.SubItems.Add(software.Version);
                lvi.SubItems.Add(software.Supplier);
                _lsvUpdateShower.Items.Add(lvi);
            }
            _hasUpdate = true;
        }
    }
}
