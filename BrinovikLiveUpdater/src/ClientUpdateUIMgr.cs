/*
 * Builds and runs the client-update tab of a settings dialog: a checkbox list of client updates, a
 * description label and a heading label inside one panel, all created through IUIFactory. Setting
 * UpdateInfo adds one row per UpdateClientInfo, with an UpdateDownloadInfo in each row's Tag.
 * Forced updates are pre-checked and are checked again if the user unchecks them. Check changes
 * keep HasSelectUpdate current and raise DownloadSelectChanged when it flips, and
 * GetUpdateDownloadInfo gathers the checked rows' download infos.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using SolsaVio;
using VelleRa.Common;
using VelleRa.Base;

using System.Windows.Forms;

namespace Brinovik.LiveUpdater
{
    public class ClientUpdateUIMgr
    {
        private IUIFactory _uiFactory;
        private IListView _lsvUpdateShower;
        private ILabel _lblPrepertyShower;
        private IPanel _pnlClientUpdate;
        private ILabel _lblUpdateInfo;
        private UpdateInfos _updateInfo;
        private bool _hasUpdate;
        private bool _hasSelectUpdate;
        /// <summary>
        /// One list instance is reused: every GetUpdateDownloadInfo call clears it, so a result
        /// returned earlier is overwritten by the next call.
        /// </summary>
        private List<UpdateDownloadInfo> _ClientUpdateList;


        public UpdateInfos UpdateInfo
        {
            // The value must not be null, since its UpdateClientInfoList count is read; each set
            // appends rows to those the list already holds.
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

        public IPanel PnlClientUpdate
        {
            get
            {
                return _pnlClientUpdate;
            }
        }

        public bool HasSelectUpdate
        {
            set
            {
                // DownloadSelectChanged is raised only when the value actually changes, so
                // repeated checks with the same outcome raise nothing.
                if (_hasSelectUpdate != value)
                {
                    _hasSelectUpdate = value;
                    if (DownloadSelectChanged != null)
                    {
                        // Handlers receive null event args and must not read them.
                        DownloadSelectChanged(this, null);
                    }
                }
            }
            get
            {
             	return _hasSelectUpdate;
            }
        }

        public event EventHandler DownloadSelectChanged;

        public ClientUpdateUIMgr(IUIFactory uiFactory)
        {
            _uiFactory = uiFactory;
            // Controls are created in the constructor, so the list exists before UpdateInfo is
            // first set.
            InitForm();
        }

        public List<UpdateDownloadInfo> GetUpdateDownloadInfo()
        {
            _ClientUpdateList.Clear();
            UpdateDownloadInfo di;
            foreach (ListViewItem lvItem in _lsvUpdateShower.Items)
            {
                if (lvItem.Checked)
                {
                    di = (UpdateDownloadInfo)lvItem.Tag;
                    _ClientUpdateList.Add(di);
                }
                else
                {
                    // Unchecked rows are removed from the list view as a side effect, so after
                    // this call the view shows only the chosen updates.
                    lvItem.Remove();
                }
            }
            return _ClientUpdateList;
        }

        private void OnSelectedIndexChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Every row carries an UpdateDownloadInfo Tag set when the rows were filled, so the
            // cast holds for the rows this class adds; ItemSelectionChanged fires on both select
            // and deselect, and either one shows that row's description.
            UpdateDownloadInfo ui = (UpdateDownloadInfo)e.Item.Tag;
            _lblPrepertyShower.Text = "描述：\n\n" + ui.Description;
        }

        private void _lsvUpdateShower_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            UpdateDownloadInfo ui = (UpdateDownloadInfo)e.Item.Tag;
            // Setting Checked back to true raises ItemChecked again; on that pass the row is
            // checked, so the loop below finds it and sets HasSelectUpdate to true.
            if (ui.Force)
            {
                e.Item.Checked = true;
            }
            // HasSelectUpdate is true as soon as any row is checked and false only when none are.
            foreach (ListViewItem lvItem in _lsvUpdateShower.Items)
            {
                if (lvItem.Checked)
                {
                    HasSelectUpdate = true;
                    return;
                }
            }
            HasSelectUpdate = false;
        }
        private void InitForm()
        {
            _lsvUpdateShower = _uiFactory.CreateListView("list-view-clent-download-list");
            _lblPrepertyShower = _uiFactory.CreateLabel("label-clent-download-info");
            _pnlClientUpdate = _uiFactory.CreateSettingDlgPanel("panel-client-live-update");
            _lblUpdateInfo = _uiFactory.CreateLabel("label-clent-update-info");
            _ClientUpdateList = new List<UpdateDownloadInfo>();
            _lblUpdateInfo.Text = "客户端主程序升级";
            //初始化表单
            _lsvUpdateShower.View = View.Details;
            //设置listView是否带有checkBox框
            _lsvUpdateShower.CheckBoxes = true;
            //设置是否整行选择
            _lsvUpdateShower.FullRowSelect = true;

            //表单标题选择（CheckBox）
            ColumnHeader ch;

            // Five columns: the check box, importance, name, version description and version
            // number, matching the order in which sub-items are added to each row.
            ch = new ColumnHeader();
            ch.Text = "选择";
            ch.Width = 37;
            _lsvUpdateShower.Columns.Add(ch);

            //表单标题重要度
            ch = new ColumnHeader();
            ch.Text = "重要度";
            ch.Width = 60;
            _lsvUpdateShower.Columns.Add(ch);

            //表单标题名称
            ch = new ColumnHeader();
            ch.Text = "名称";
            ch.Width = 115;
            _lsvUpdateShower.Columns.Add(ch);



            //表单标题版本描述
            ch = new ColumnHeader();
            ch.Text = "版本";
            ch.Width = 90;
            _lsvUpdateShower.Columns.Add(ch);

            //表单标题版本
            ch = new ColumnHeader();
            ch.Text = "版本号";
            ch.Width = 60;
            _lsvUpdateShower.Columns.Add(ch);

            //添加到升级下载面板上
            _pnlClientUpdate.AddChild(_lsvUpdateShower);
            _pnlClientUpdate.AddChild(_lblPrepertyShower);
            _pnlClientUpdate.AddChild(_lblUpdateInfo);
            _lsvUpdateShower.ItemSelectionChanged += OnSelectedIndexChanged;
            _lsvUpdateShower.ItemChecked += _lsvUpdateShower_ItemChecked;
        }

        private void RefreashUpdateInfo()
        {
            // An empty update list leaves the view unchanged and reports no update.
            if(_updateInfo.UpdateClientInfoList.Count <= 0)
            {
                _hasUpdate = false;
                return;
            }
            UpdateDownloadInfo di;
            ListViewItem lvItem;
            ListViewItem.ListViewSubItem lsvSubMand;
            ListViewItem.ListViewSubItem lsvSubClientName;
            ListViewItem.ListViewSubItem lsvSubVersionDesc;
            ListViewItem.ListViewSubItem lsvSubVersion;
            foreach (UpdateClientInfo uci in _updateInfo.UpdateClientInfoList)
            {
                di = new UpdateDownloadInfo(uci.Name, uci.Uri, uci.Size, UpdateKinds.Client, uci.Description, null, uci.Force);
                lvItem = new ListViewItem();
                lsvSubMand = new ListViewItem.ListViewSubItem();
                lsvSubClientName = new ListViewItem.ListViewSubItem();
                lsvSubVersionDesc = new ListViewItem.ListViewSubItem();
                lsvSubVersion = new ListViewItem.ListViewSubItem();
                lvItem.Tag = di;
                if (uci.Force)
                {
                    lsvSubMand.Text = "非常重要";
                    lvItem.ForeColor = System.Drawing.Color.Red;
                    lvItem.Checked = true;
                }
                else
                {
                    lsvSubMand.Text = "推荐可选";
                }
                lsvSubClientName.Text = uci.Name;
                lsvSubVersionDesc.Text = uci.VersionDescription;
                lsvSubVersion.Text = uci.Version;
                // A new ListViewItem already has one empty sub-item for the check-box column;
                // these four adds bring it to five, one per column.
                lvItem.SubItems.Add(lsvSubMand);
                lvItem.SubItems.Add(lsvSubClientName);
                lvItem.SubItems.Add(lsvSubVersionDesc);
                lvItem.SubItems.Add(lsvSubVersion);
                _lsvUpdateShower.Items.Add(lvItem);
            }
            // Set once at least one row has been added.
            _hasUpdate = true;
        }
    }
}
