/*
 * Builds and drives the ADSL page of a settings dialog, which holds a list of dial-up accounts
 * with add, remove, edit and set-default buttons, plus two auto-dial check boxes. Load copies
 * accounts and flags from the general settings manager into the controls. Each list item carries
 * its Adsl object in Tag, and the default account is shown in bold with a suffix. The button
 * handlers change that list through one shared AdslUserDialog. Update writes the list, the flags,
 * the chosen network adapter and the default account back. Any user edit sets HasChanged, which
 * raises InputChanged so the owner can react.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VelleRa.GeneralSetting;
using SolsaVio;
using System.Windows.Forms;
using VelleRa.Base;

namespace VelleRa
{
    /// <summary>
    /// Between Load or LoadDefault and Update, the list items themselves, not a separate
    /// collection, are the working copy of the account list.
    /// </summary>
    class AdslSettingUIMgr
    {
        private IUIFactory _factory;

        private GenernalSettingMgr _genernalSettingMgr;
        private ApplySettingMgr _applySettingMgr;
        private CustomSettingMgr _customSettingMgr;
        private ExtensionSettingMgr _extensionSettingMgr;

        private bool _hasChanged;
        private IGroupBox _gbxAdslUserSetting;
        private IGroupBox _gbxAdslDialSetting;
        private IPanel _pnlAdslSetting;
        private IListView _lswAdslUser;
        private IButton _btnAddUser;
        private IButton _btnDelUser;
        private IButton _btnEditUser;
        private IButton _btnSetDefault;
        private ICheckBox _cbxAutoDial;
        private ILabel _lblAdslSetting;
        /// <summary>
        /// The list item currently shown as default. It can still point at an item no longer in the
        /// list after a reload or a removal, so Update checks membership before using it.
        /// </summary>
        private System.Windows.Forms.ListViewItem _defaultUser;
        /// <summary>
        /// Created once in InitForm and reused for every add and edit; the dialog rebuilds its own
        /// window on each ShowDialog.
        /// </summary>
        private AdslUserDialog _adslDialog;
        private ICheckBox _cbxAutoDialAtStart;

        public IPanel AdslSettingPanel
        {
            get { return _pnlAdslSetting; }
        }

        public bool HasChanged
        {
            get
            {
                return _hasChanged;
            }
            // InputChanged fires only on a false-to-true change, so many edits in a row raise it
            // once until something resets HasChanged to false; setting false never raises it.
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

        public event EventHandler InputChanged;

        /// <summary>
        /// Network adapter id picked in the account dialog. Int32.MinValue means none has been
        /// chosen, and Update saves only values of zero or more.
        /// </summary>
        private int _currentNetworkAdapter=Int32.MinValue;




        public AdslSettingUIMgr(IUIFactory factory, GenernalSettingMgr genernalSettingMgr, CustomSettingMgr customSettingMgr, ApplySettingMgr applySettingMgr, ExtensionSettingMgr extensionSettingMgr)
        {
            this._factory = factory;
            this._genernalSettingMgr = genernalSettingMgr;
            this._applySettingMgr = applySettingMgr;
            this._customSettingMgr = customSettingMgr;
            this._extensionSettingMgr = extensionSettingMgr;

            // InitForm must run first because Load fills the controls it creates. The check-box
            // handlers are already wired by then, so Load's own assignments can set HasChanged,
            // which Load resets at its end.
            InitForm();
            
            Load();
        }

        ///<summary>
        ///载入设置
        ///</summary>
        public void Load()
        {
            _lswAdslUser.Items.Clear();

            AdslCollection aCollection = _genernalSettingMgr.AdslUsersInfo;

            foreach (Adsl item in aCollection)
            {
                System.Windows.Forms.ListViewItem lvItem = new System.Windows.Forms.ListViewItem();
                lvItem.Tag = item; ;
                // string.Compare is case-sensitive here, so an account that differs from the last
                // dialed one only in case is not marked default. If no account matches,
                // _defaultUser keeps whatever it held before.
                if (string.Compare(item.Account, _genernalSettingMgr.LastAdslDialAccount) == 0)
                {
                    // SetDefaultItem builds the text from the Tag itself, adding the default
                    // suffix and bold font, so Text is not assigned in this branch.
                    SetDefaultItem(lvItem);
                }
                else
                {
                    lvItem.Text = item.Account;
                    lvItem.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                }
                _lswAdslUser.Items.Add(lvItem);
            }

            _cbxAutoDial.Checked = _genernalSettingMgr.AutoDialUp;
            _cbxAutoDialAtStart.Checked = _genernalSettingMgr.AutoDialUpAtStart;
            // Reloading the stored adapter drops a pending choice from an unsaved edit, along with
            // the other unsaved changes.
            _currentNetworkAdapter = _genernalSettingMgr.CurrentNetWorkAdapter;
            // Clears the flag that the check-box handlers set when the assignments above changed
            // their values.
            HasChanged = false;
            
        }

        /// <summary>
        /// Clears the list before the default accounts are added, and each one added becomes the
        /// default in turn, leaving the last one marked.
        /// </summary>
        public void LoadDefault()
        {
            _lswAdslUser.Items.Clear();
            AdslCollection aCollection = ClientConfigrationMgr.Instance.DefaultSetting.AdslUsersInfo;

            foreach (Adsl item in aCollection)
            {
                System.Windows.Forms.ListViewItem lvItem = new System.Windows.Forms.ListViewItem();
                lvItem.Tag = item;
                lvItem.Text=item.Account;

                SetDefaultItem(lvItem);
                _lswAdslUser.Items.Add(lvItem);
            }

            // The auto-dial boxes are refilled from the current general settings, not from
            // DefaultSetting, and _currentNetworkAdapter is left as it was.
            _cbxAutoDial.Checked = _genernalSettingMgr.AutoDialUp;
            _cbxAutoDialAtStart.Checked = _genernalSettingMgr.AutoDialUpAtStart;
            HasChanged = false;
            
        }

        ///<summary>
        /// 保存设置
        ///</summary>
        public void Update()
        {
 
            //注意Accout有被修改的情况
            AdslCollection adslUserInfo = new AdslCollection();

            // The list order becomes the saved order; an empty list saves an empty collection.
            foreach (System.Windows.Forms.ListViewItem lvItem in _lswAdslUser.Items)
            {
                // The Tags are the Adsl objects that the edit dialog changed in place, so edits
                // made since Load are included.
                adslUserInfo.Add((Adsl)lvItem.Tag);
            }

            _genernalSettingMgr.AdslUsersInfo = adslUserInfo;
            _genernalSettingMgr.AutoDialUp = _cbxAutoDial.Checked;
            _genernalSettingMgr.AutoDialUpAtStart = _cbxAutoDialAtStart.Checked;

            // For example, the initial Int32.MinValue, or a dialog result with no matching
            // adapter, leaves the stored adapter untouched.
            if (_currentNetworkAdapter >= 0) //有合法的网络描述器时保存 无合法网络描述器时不予保存
            {
                _genernalSettingMgr.CurrentNetWorkAdapter = _currentNetworkAdapter;
            }

            // Contains guards against a default item that was deleted or came from an earlier
            // Load; in those cases LastAdslDialAccount keeps its old value.
            if ((_defaultUser != null) && _lswAdslUser.Items.Contains(_defaultUser))  //说明用户设置了默认拨号
            {
                _genernalSettingMgr.LastAdslDialAccount = ((Adsl)_defaultUser.Tag).Account;
            }

        }

        #region 界面初始化
        /// <summary>
        /// Creates every control through the factory by name, nests them in the panel and group
        /// boxes, sets localized texts and wires the handlers. Load depends on all of these already
        /// existing.
        /// </summary>
        void InitForm()
        {
            _lblAdslSetting = _factory.CreateLabel("label-adsl-setting");
            _gbxAdslUserSetting = _factory.CreateGroupBox("group-box-account-setting");
            _gbxAdslDialSetting = _factory.CreateGroupBox("group-box-adsl-auto-dial");
            _pnlAdslSetting = _factory.CreateSettingDlgPanel("panel-adsl-setting");
            _lswAdslUser = _factory.CreateListView("list-view-adsl-user-info");
            _btnAddUser = _factory.CreateButton("button-add-adsl-user");
            _btnDelUser = _factory.CreateButton("button-del-adsl-user");
            _btnEditUser = _factory.CreateButton("button-edit-adsl-user");
            _btnSetDefault = _factory.CreateButton("button-set-adsl-user-default");
            _cbxAutoDial = _factory.CreateCheckBox("check-box-auto-dial");
            _cbxAutoDialAtStart = _factory.CreateCheckBox("check-box-auto-dial-at-start");


            #region 效果
            _pnlAdslSetting.AddChild(_lblAdslSetting);
            _pnlAdslSetting.AddChild(_gbxAdslUserSetting);
            _pnlAdslSetting.AddChild(_gbxAdslDialSetting);

            _gbxAdslUserSetting.AddChild(_lswAdslUser);
            _gbxAdslUserSetting.AddChild(_btnAddUser);
            _gbxAdslUserSetting.AddChild(_btnDelUser);
            _gbxAdslUserSetting.AddChild(_btnEditUser);
            _gbxAdslUserSetting.AddChild(_btnSetDefault);

            _gbxAdslDialSetting.AddChild(_cbxAutoDial);
            _gbxAdslDialSetting.AddChild(_cbxAutoDialAtStart);

            _lblAdslSetting.Text = ResUtil.GetString(ResEnum.Default, "AdslSetting_AdslSetting");
            _btnAddUser.Text = ResUtil.GetString(ResEnum.Default, "AdslSetting_Add");
            _btnDelUser.Text = ResUtil.GetString(ResEnum.Default, "AdslSetting_Remove");
            _btnEditUser.Text = ResUtil.GetString(ResEnum.Default, "AdslSetting_Edit");
            _btnSetDefault.Text = ResUtil.GetString(ResEnum.Default, "AdslSetting_SetDefault");
            _cbxAutoDial.Text = ResUtil.GetString(ResEnum.Default, "AdslSetting_DialWithoutDialog");
            _gbxAdslDialSetting.Text = ResUtil.GetString(ResEnum.Default, "AdslSetting_DialSetting");
            _gbxAdslUserSetting.Text = ResUtil.GetString(ResEnum.Default, "AdslSetting_UserSetting");
            _cbxAutoDialAtStart.Text = ResUtil.GetString(ResEnum.Default, "AdslSetting_AutoDialAtStart");
            _lswAdslUser.View = View.Details;


            // One headerless column, 275 wide, holds the account text. With MultiSelect off,
            // SelectedItems[0] is the only selection the handlers need to read.
            ColumnHeader colHeader = new ColumnHeader();
            colHeader.Width = 275;
            _lswAdslUser.Columns.Add(colHeader);
            _lswAdslUser.HeaderStyle = ColumnHeaderStyle.None;
            _lswAdslUser.FullRowSelect = true;
            _lswAdslUser.MultiSelect = false;
            #endregion
            #region 事件处理
           
            _btnAddUser.Click += new EventHandler(OnbtnAddUserClick);
            _btnDelUser.Click += new EventHandler(OnbtnDelUserClick);
            _btnEditUser.Click += new EventHandler(OnbtnEditUserClick);
            _btnSetDefault.Click += new EventHandler(OnbtnSetDefaultClick);
            _cbxAutoDialAtStart.CheckedChanged += new EventHandler(OncbxAutoDialAtStartCheckedChanged);
            _cbxAutoDial.CheckedChanged += new EventHandler(OncbxAutoDialCheckedChanged);
            #endregion
            _adslDialog = new AdslUserDialog(this._factory);
        }
        #endregion
        #region 事件处理程序
       
        void OncbxAutoDialCheckedChanged(object sender, EventArgs e)
        {
            HasChanged = true;
        }

        void OncbxAutoDialAtStartCheckedChanged(object sender, EventArgs e)
        {
            HasChanged = true;
        }

        /// <summary>
        /// HasChanged is set even when no row is selected, so the click alone marks the page as
        /// changed.
        /// </summary>
        void OnbtnSetDefaultClick(object sender, EventArgs e)
        {
            if (_lswAdslUser.SelectedItems.Count > 0)
            {
                SetDefaultItem(_lswAdslUser.SelectedItems[0]);
            }
            HasChanged = true;
        }

        void OnbtnEditUserClick(object sender, EventArgs e)
        {
            if (_lswAdslUser.SelectedItems.Count > 0)
            {
                // The name list is used only when adding, so null is passed here. The dialog
                // changes this same Adsl object when OK is pressed, and leaves UserInfo null after
                // Cancel or close.
                _adslDialog.ShowDialog((Adsl)_lswAdslUser.SelectedItems[0].Tag, null);
                if (_adslDialog.UserInfo!=null)
                {
                    // The item text is not refreshed, since the dialog keeps the account name
                    // read-only while editing.
                    _lswAdslUser.SelectedItems[0].Tag = _adslDialog.UserInfo;                    
                   
                    #region 网络描述器赋值
                    // A negative value, such as for the PPPoE entry or when there is no adapter
                    // list, keeps the previous adapter choice.
                    if (_adslDialog.CurrentNetWorkAdapter>=0)
                    {
                        _currentNetworkAdapter = _adslDialog.CurrentNetWorkAdapter;
                    }                 
                    #endregion

                    HasChanged = true;
                }
                
            }
        }

        void OnbtnDelUserClick(object sender, EventArgs e)
        {
            if (_lswAdslUser.SelectedItems.Count > 0)
            {
                System.Windows.Forms.ListViewItem itemToDel = _lswAdslUser.SelectedItems[0];
                IMessageBox msgBox = _factory.CreateMessageBox("msgbox1");
                // The confirmation text ends with the account name; only Yes removes the row.
                DialogResult result = msgBox.Show(ResUtil.GetString(ResEnum.Default, "AdslSetting_RemoveUser"), ResUtil.GetString(ResEnum.Default, "AdslSetting_RemoveUserAlert") + ((Adsl)itemToDel.Tag).Account, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                if (result == DialogResult.Yes)
                {
                    _lswAdslUser.Items.Remove(itemToDel);
                    // If the default row was removed and rows remain, the first remaining row
                    // becomes default. Removing the last row leaves _defaultUser pointing at the
                    // removed item, which Update then ignores.
                    if (itemToDel.Equals(_defaultUser) && _lswAdslUser.Items.Count > 0)
                    {
                        SetDefaultItem(_lswAdslUser.Items[0]);
                    }
                    HasChanged = true;
                    _lswAdslUser.Refresh();
                }
            }
        }

        void OnbtnAddUserClick(object sender, EventArgs e)
        {
            // The existing account names go to the dialog so it can reject a new account that
            // duplicates one of them.
            List<string> allAccountName = new List<string>();
            foreach(System.Windows.Forms.ListViewItem item in _lswAdslUser.Items)
            {
                allAccountName.Add( ((Adsl)item.Tag).Account);
            }
           
            
            _adslDialog.ShowDialog(null,allAccountName);
            Adsl userInfo = _adslDialog.UserInfo;
            if (userInfo!=null)
            {
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();
                item.Tag = userInfo;
                item.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                item.Text = userInfo.Account;
                _lswAdslUser.Items.Add(item);

                // The first account added to an empty list becomes default automatically; later
                // ones must be made default with the button.
                if (_lswAdslUser.Items.Count == 1)
                {
                    SetDefaultItem(item);
                }

                #region 网络描述器赋值
                if (_adslDialog.CurrentNetWorkAdapter >= 0)
                {
                    _currentNetworkAdapter = _adslDialog.CurrentNetWorkAdapter;
                }  
                #endregion

                HasChanged = true;
               

                
            }          
        }
        #endregion

        /// <summary>
        /// Unmarks the previous default by restoring its plain account text and regular font, then
        /// marks the given item with the localized default suffix and bold font. Any exception,
        /// such as a Tag that is not an Adsl, is logged; if it is thrown before the last
        /// assignment, _defaultUser stays unchanged.
        /// </summary>
        private void SetDefaultItem(System.Windows.Forms.ListViewItem item)
        {
            try
            {
                if (_defaultUser != null)
                {
                    _defaultUser.Text = ((Adsl)_defaultUser.Tag).Account;
                    _defaultUser.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                }
                item.Text = ((Adsl)item.Tag).Account + ResUtil.GetString(ResEnum.Default, "AdslSetting_DefaultText");
                item.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                _defaultUser = item;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

        }
    }
}
