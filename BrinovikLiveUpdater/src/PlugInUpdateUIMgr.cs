using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelleRa.Common;
using SolsaVio;

namespace Brinovik.LiveUpdater
{
    /// <summary>
    /// Builds the plug-in update panel: a checkable list of plug-ins and a description label, and
    /// tracks whether any plug-in is checked.
    /// </summary>
    class PlugInUpdateUIMgr
    {
        private IUIFactory _uiFactory;
        private IListView _lsvUpdateShower;
        private ILabel _lblPrepertyShower;
        private ILabel _lblPlugInUpdateInfo;
        private IPanel _pnlPlugInUpdate;
        private UpdateInfos _updateInfo;
        private bool _hasUpdate;
        private bool _hasSelectUpdate;
        private List<UpdateDownloadInfo> _plugInUpdateList;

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

        public IPanel PnlPlugInUpdate
        {
            get { return _pnlPlugInUpdate; }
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

        public PlugInUpdateUIMgr(IUIFactory uiFactory)
        {
            _uiFactory = uiFactory;
            InitForm();
        }

        /// <summary>
        /// The checked plug-ins; unchecked rows are removed from the list, as in the other panels.
        /// </summary>
        public List<UpdateDownloadInfo> GetUpdateDownloadInfo()
        {
            _plugInUpdateList.Clear();
            foreach (ListViewItem lvi in _lsvUpdateShower.Items)
            {
                if (lvi.Checked)
                {
                    _plugInUpdateList.Add((UpdateDownloadInfo)lvi.Tag);
                }
                else
                {
                    lvi.Remove();
                }
            }
            return _plugInUpdateList;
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
            _lsvUpdateShower = _uiFactory.CreateListView("list-view-plug-in-update-list");
            _lblPrepertyShower = _uiFactory.CreateLabel("label-plug-in-update-info");
            _pnlPlugInUpdate = _uiFactory.CreateSettingDlgPanel("panel-plug-in-update");
            _lblPlugInUpdateInfo = _uiFactory.CreateLabel("label-plug-in-update-title");

            _pnlPlugInUpdate.AddChild(_lsvUpdateShower);
            _pnlPlugInUpdate.AddChild(_lblPrepertyShower);
            _pnlPlugInUpdate.AddChild(_lblPlugInUpdateInfo);

            _lblPlugInUpdateInfo.Text = "客户端插件升级";
            _plugInUpdateList = new List<UpdateDownloadInfo>();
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
            column.Text = "大小";
            column.Width = 60;
            _lsvUpdateShower.Columns.Add(column);

            _lsvUpdateShower.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(OnSelectedIndexChanged);
            _lsvUpdateShower.ItemChecked += new ItemCheckedEventHandler(OnlsvUpdateShowerItemChecked);
        }

        private void RefreashUpdateInfo()
        {
            if (_updateInfo.UpdatePlugInInfoList.Count <= 0)
            {
                _hasUpdate = false;
                return;
            }
            foreach (UpdatePlugInInfo plugIn in _updateInfo.UpdatePlugInInfoList)
            {
                // Plug-ins are never mandatory.
                UpdateDownloadInfo downloadInfo = new UpdateDownloadInfo(plugIn.Name, plugIn.Uri, plugIn.Size,
                    UpdateKinds.PlugIn, plugIn.Description, null, false);
                ListViewItem lvi = new ListViewItem();
                lvi.Tag = downloadInfo;
                lvi.SubItems.Add(plugIn.Name);
                lvi.SubItems.Add(plugIn.Version);
                lvi.SubItems.Add(plugIn.Size);
                _lsvUpdateShower.Items.Add(lvi);
            }
            _hasUpdate = true;
        }
    }
}
