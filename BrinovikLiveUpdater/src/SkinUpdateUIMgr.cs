/*
 * Builds a settings panel that lists skin updates as checkable rows, with a label and a preview
 * image for the selected row. Assigning UpdateInfo adds one row per skin entry, and each row
 * carries its UpdateDownloadInfo in Tag. Selecting a row shows that entry's description and
 * preview. Checking or unchecking a row recomputes HasSelectUpdate, which raises
 * DownloadSelectChanged only when the value flips. GetUpdateDownloadInfo is meant to run after
 * rows exist: it returns the checked entries and removes rows that are not checked.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VelleRa.Common;
using SolsaVio;

namespace Brinovik.LiveUpdater
{
    class SkinUpdateUIMgr
    {
        IUIFactory _uiFactory;
        
        IListView _lsvUpdateShower;
        ILabel _lblPrepertyShower;
        IPanel _pnlSkinUpdate;
        ILabel _lblSkinUpdateInfo;
        IPictureBox _pbxPerviewImage;

        UpdateInfos _updateInfo;
        bool _hasUpdate;
        bool _hasSelectUpdate;
        string _clientType;
        List<UpdateDownloadInfo> _skinUpdateList;

        /// <summary>
        /// Each assignment adds rows without clearing earlier ones, so setting it twice lists the
        /// same skins twice.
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
            get { return _hasUpdate; }
        }

        public IPanel PnlSkinUpdate
        {
            get { return _pnlSkinUpdate; }
        }

        /// <summary>
        /// Raises DownloadSelectChanged only on an actual change, with null event args, so
        /// listeners cannot rely on the args.
        /// </summary>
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

        /// <summary>
        /// InitForm runs before _clientType is stored, which works because only RefreashUpdateInfo
        /// reads _clientType, and that runs later when UpdateInfo is set.
        /// </summary>
        public SkinUpdateUIMgr(IUIFactory uiFactory, string clientType)
        {
            _uiFactory = uiFactory;
            InitForm();
            _clientType = clientType;
        }

        /// <summary>
        /// Reuses the one _skinUpdateList instance, clearing and refilling it, so a list returned
        /// by an earlier call changes when this is called again.
        /// </summary>
        public List<UpdateDownloadInfo> GetUpdateDownloadInfo()
        {
            _skinUpdateList.Clear();

            foreach (System.Windows.Forms.ListViewItem item in _lsvUpdateShower.Items)
            {
                if (item.Checked == true)
                {
                    // Assumes every row's Tag holds an UpdateDownloadInfo, as RefreashUpdateInfo
                    // sets it.
                    UpdateDownloadInfo updateInfo = (UpdateDownloadInfo)item.Tag;
                    _skinUpdateList.Add(updateInfo);
                }
                else
                {
                    item.Remove();
                }
            }
            return _skinUpdateList;
        }


        /// <summary>
        /// ItemSelectionChanged also fires when a row is deselected, and this handler does not
        /// check e.IsSelected, so the label and preview show whichever row changed last.
        /// </summary>
        private void OnSelectedIndexChanged(Object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e)
        {
            UpdateDownloadInfo updateInfo = (UpdateDownloadInfo)e.Item.Tag;
            _lblPrepertyShower.Text = "描述：\n\n" + updateInfo.Description;
            _pbxPerviewImage.Image = updateInfo.PerviewImage;

            // The preview box starts hidden in InitForm and stays visible once any row has been
            // shown.
            _pbxPerviewImage.Visible = true;
        }

        /// <summary>
        /// Stops at the first checked row. With three rows, checking one sets true, and unchecking
        /// that same row finds none and sets false, so the event fires on each flip.
        /// </summary>
        private void OnlsvUpdateShowerItemChecked(Object sender, System.Windows.Forms.ItemCheckedEventArgs e)
        {
            foreach (System.Windows.Forms.ListViewItem item in _lsvUpdateShower.Items)
            {
                if (item.Checked)
                {
                    HasSelectUpdate = true;
                    return;
                }
            }
            HasSelectUpdate = false;
        }
        

        public event EventHandler DownloadSelectChanged;

        /// <summary>
        /// Five headers match five cells per row: the empty item text under the checkbox column
        /// plus the four sub-items added in RefreashUpdateInfo.
        /// </summary>
        private void InitForm()
        {
            _lsvUpdateShower = _uiFactory.CreateListView("list-view-plug-in-download-list");
            _lblPrepertyShower = _uiFactory.CreateLabel("label-plug-in-download-info");
            _pnlSkinUpdate = _uiFactory.CreateSettingDlgPanel("panel-plug-in-live-update");
            _lblSkinUpdateInfo = _uiFactory.CreateLabel("label-down-plug-in-info");
            _pbxPerviewImage = _uiFactory.CreatePictureBox("picture-box-plug-in-perview");

            _pnlSkinUpdate.AddChild(_lsvUpdateShower);
            _pnlSkinUpdate.AddChild(_lblPrepertyShower);
            _pnlSkinUpdate.AddChild(_lblSkinUpdateInfo);
            _pnlSkinUpdate.AddChild(_pbxPerviewImage);

            _lblSkinUpdateInfo.Text = "客户端皮肤升级";
            // Created here so GetUpdateDownloadInfo can clear it without a null check.
            _skinUpdateList = new List<UpdateDownloadInfo>();
            _lsvUpdateShower.View = System.Windows.Forms.View.Details;
            // The checkboxes drive ItemChecked, which keeps HasSelectUpdate current.
            _lsvUpdateShower.CheckBoxes = true;
            _lsvUpdateShower.FullRowSelect = true;

            System.Windows.Forms.ColumnHeader ch = new System.Windows.Forms.ColumnHeader();
            ch.Text = "选择";
            ch.Width = 37;
            _lsvUpdateShower.Columns.Add(ch);

            ch = new System.Windows.Forms.ColumnHeader();
            ch.Text = "重要度";
            ch.Width = 60;
            _lsvUpdateShower.Columns.Add(ch);

            ch = new System.Windows.Forms.ColumnHeader();
            ch.Text = "名称";
            ch.Width = 115;
            _lsvUpdateShower.Columns.Add(ch);

            ch = new System.Windows.Forms.ColumnHeader();
            ch.Text = "版本";
            ch.Width = 90;
            _lsvUpdateShower.Columns.Add(ch);

            ch = new System.Windows.Forms.ColumnHeader();
            ch.Text = "版本号";
            ch.Width = 60;
            _lsvUpdateShower.Columns.Add(ch);

            _pbxPerviewImage.Visible = false;

            _lsvUpdateShower.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(OnSelectedIndexChanged);
            _lsvUpdateShower.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(OnlsvUpdateShowerItemChecked);
 
        }
        
        /// <summary>
        /// An empty skin list sets _hasUpdate false and adds no rows; otherwise _hasUpdate becomes
        /// true after the rows are added.
        /// </summary>
        private void RefreashUpdateInfo()
        {
            if (_updateInfo.UpdateSkinsInfoList.Count <= 0)
            {
                _hasUpdate = false;
                return;
            }
            UpdateDownloadInfo updateInfo;
            foreach (UpdateSkinsInfo skinUpdateInfo in _updateInfo.UpdateSkinsInfoList)
            {
                // Force is kept in the download info, but the importance column below shows the
                // same fixed text for every row.
                updateInfo = new UpdateDownloadInfo(skinUpdateInfo.Name, skinUpdateInfo.Uri,
                    skinUpdateInfo.Size, UpdateKinds.Skin, skinUpdateInfo.Description, skinUpdateInfo.PreviewImage, skinUpdateInfo.Force);

                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();
                System.Windows.Forms.ListViewItem.ListViewSubItem lvi = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                System.Windows.Forms.ListViewItem.ListViewSubItem lvi1 = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                System.Windows.Forms.ListViewItem.ListViewSubItem lvi2 = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                System.Windows.Forms.ListViewItem.ListViewSubItem lvi3 = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                item.Tag = updateInfo;
                lvi.Text = "推荐升级";
                lvi1.Text = skinUpdateInfo.Name;
                // This text depends only on _clientType, so every row gets the same value in this
                // column.
                lvi2.Text = VelleRa.Base.ResUtil.GetString(VelleRa.Base.ResEnum.GeneralXmlVariablePhrase,
                      _clientType);
                lvi3.Text = skinUpdateInfo.Version;

                // The sub-items follow the ListViewItem's own empty text, which keeps them aligned
                // under the second to fifth headers.
                item.SubItems.Add(lvi);
                item.SubItems.Add(lvi1);
                item.SubItems.Add(lvi2);
                item.SubItems.Add(lvi3);
                _lsvUpdateShower.Items.Add(item);
            }
            _hasUpdate = true;
        }
    }
}
