using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.BaseData;
using VelleRa.GeneralSetting;
using SolsaVio;
using VelleRa.NetWorkEx;

namespace VelleRa
{
    /// <summary>
    /// Modal editor for one dial-up account, reused for both add and edit; UserInfo is null after
    /// an add that was cancelled before any connect attempt, and set otherwise.
    /// </summary>
    class AdslUserDialog
    {
        private IUIFactory _factory;
        private IDialog _genericBaseSettingDlg;

        private Adsl _userInfo;
        ///<summary>
        /// 编辑后的用户信息
        ///</summary>
        public Adsl UserInfo
        {
            get { return _userInfo; }
        }

        /// <summary>
        /// Stays int.MinValue until the dialog loads or confirms; load of a new account sets -2, OK
        /// or a connect sets -1 for "detect" or the current interface index, so callers treat only
        /// values &gt;= 0 as a real adapter.
        /// </summary>
        private int _currentNetworkAdapter = int.MinValue;

        /// <summary>
        /// 当前网络的描述Guid
        /// </summary>
        public int CurrentNetWorkAdapter
        {
            get { return _currentNetworkAdapter; }
           
        }

        private ITextBox _xtbUserName;
        private ITextBox _xtbPassword;
        private ICheckBox _cbxKeepPassword;
        private ICheckBox _cbxKeepNetLink;
        private ILabel _lblUserName;
        private ILabel _lblPassword;
        private ILabel _lblIdleCheckTime;
        private ILabel _lblLineDetTime;
        private IPanel _pnlAdslUserSetting;
        private IButton _btnLink;
        private IButton _btnDactLink;
        private IButton _btnOk;
        private IButton _btnCancel;
        


        /// <summary>
        /// True when ShowDialog received an existing account; it decides whether typing in the name
        /// box counts as adding a new account.
        /// </summary>
        private bool _isEdit;
        private bool _hasPassword;

        /// <summary>
        /// Set while the account in the fields has not yet been pushed into _userInfo; connect and
        /// disconnect copy the fields across once and then clear it.
        /// </summary>
        private bool _isAddNew = false;
        private IRadioButton _rbnUseCurrentNetAdapter;
        private IRadioButton _rbnDetectAndSet;

        /// <summary>
        /// Names checked for duplicates on OK; edits pass null, so the list kept from the previous
        /// call is reused.
        /// </summary>
        private List<string> _allAccountName = new List<string>();



        public AdslUserDialog(IUIFactory factory)
        {
            _factory = factory;
            InitForm();
            UpdateUITranslation();
        }

        private void InitForm()
        {
            _genericBaseSettingDlg = _factory.CreateDialog("genericBaseSettingDlg");
            _genericBaseSettingDlg.TopMost = true;
            _genericBaseSettingDlg.MaximizeBox = false;
            _genericBaseSettingDlg.MinimizeBox = false;
            _genericBaseSettingDlg.StartPosition = FormStartPosition.CenterParent;
            ((IFormControl)_genericBaseSettingDlg).ClientSize = new System.Drawing.Size(419, 360);
            if (_genericBaseSettingDlg is IForm)
            {
                ((IFormControl)_genericBaseSettingDlg).MinimumSize = new System.Drawing.Size(442, 360);
            }
            _lblUserName = _factory.CreateLabel("label-user-name-1");
            _lblPassword = _factory.CreateLabel("label-password--2");
            _xtbUserName = _factory.CreateTextBox("text-box-user-name-3");
            _xtbPassword = _factory.CreateTextBox("text-box-password--4");
            _cbxKeepPassword = _factory.CreateCheckBox("check-box-keep-password-5");
            _cbxKeepNetLink = _factory.CreateCheckBox("check-box-keep-connect-status-6");
            _btnLink = _factory.CreateButton("button-link-8");
            _btnDactLink = _factory.CreateButton("button-dir-link-9");
            _btnOk = _factory.CreateButton("button-ok");
            _btnCancel = _factory.CreateButton("button-cancel-7");
            _rbnUseCurrentNetAdapter = _factory.CreateRadioButton("rbn-use-current-net-adapter");
            _rbnDetectAndSet = _factory.CreateRadioButton("rbn-detect-and-set");
            _lblIdleCheckTime = _factory.CreateLabel("lbl-startup-check");
            _lblLineDetTime = _factory.CreateLabel("lbl-runing-check");
            _pnlAdslUserSetting = _factory.CreateSettingDlgPanel("panel-mask");

            _lblUserName.AutoSize = true;
            _lblPassword.AutoSize = true;
            // The OK button is the accept button, so Enter runs the same validation as clicking
            // OK.
            _genericBaseSettingDlg.AcceptButton = (IButton)(_btnOk);
            _genericBaseSettingDlg.CancelButton = (IButton)(_btnCancel);
            _xtbPassword.PasswordChar = '*';
            _lblUserName.AutoSize = true;
            _lblPassword.AutoSize = true;
            _cbxKeepPassword.AutoSize = true;
            _cbxKeepNetLink.AutoSize = true;
            ((IControl)_btnOk).Text = ResUtil.GetString(ResEnum.Default, "Common_ok");
            ((IControl)_btnCancel).Text = ResUtil.GetString(ResEnum.Default, "Common_cacel");
            ((IControl)_btnLink).Text = ResUtil.GetString(ResEnum.Default, "AdslSetting_Connect");
            ((IControl)_btnDactLink).Text = ResUtil.GetString(ResEnum.Default, "AdslSetting_Disconnect");
            ((IControl)_rbnUseCurrentNetAdapter).Text = ResUtil.GetString(ResEnum.Default, "AdslSetting_UsedCurrentNetAdaption");
            ((IControl)_rbnDetectAndSet).Text = ResUtil.GetString(ResEnum.Default, "AdslSetting_DetectAutomaticlly");
                    
            _genericBaseSettingDlg.AddChild((IControl)_pnlAdslUserSetting);
            _pnlAdslUserSetting.AddChild((IControl)_lblUserName);
            _pnlAdslUserSetting.AddChild((IControl)_lblPassword);
            _pnlAdslUserSetting.AddChild((IControl)_xtbUserName);
            _pnlAdslUserSetting.AddChild((IControl)_xtbPassword);
            _pnlAdslUserSetting.AddChild((IControl)_cbxKeepPassword);
            _pnlAdslUserSetting.AddChild((IControl)_cbxKeepNetLink);
            _pnlAdslUserSetting.AddChild((IControl)_btnLink);
            _pnlAdslUserSetting.AddChild((IControl)_btnDactLink);
            _pnlAdslUserSetting.AddChild((IControl)_btnOk);
            _pnlAdslUserSetting.AddChild((IControl)_btnCancel);
            _pnlAdslUserSetting.AddChild((IControl)_rbnUseCurrentNetAdapter);
            _pnlAdslUserSetting.AddChild((IControl)_rbnDetectAndSet);
            _pnlAdslUserSetting.AddChild((IControl)_lblIdleCheckTime);
            _pnlAdslUserSetting.AddChild((IControl)_lblLineDetTime);

            _xtbUserName.TextChanged += new EventHandler(OnUserNameTextChanged);
            _xtbPassword.TextChanged += new EventHandler(OnPasswordTextChanged);
 
            // Event handlers
            ((IControl)_btnLink).Click += new EventHandler(OnbtnLinkClick);
            ((IControl)_btnDactLink).Click += new EventHandler(OnbtnDactLinkClick);
            ((IControl)_btnOk).Click += new System.EventHandler(OnbtnOkClick);
            ((IControl)_btnCancel).Click += new EventHandler(OnbtnCancelClick);
            // Load runs after ShowDialog has filled the fields, so the add-mode reset in the
            // handler only clears a new account's fields.
            _genericBaseSettingDlg.Load += new EventHandler(OnAdslUserDialogLoad);          

        }

        
        void OnbtnCancelClick(object sender, EventArgs e)
        {
            _genericBaseSettingDlg.DialogResult = DialogResult.Cancel;
        }

        void OnbtnOkClick(object sender, EventArgs e)
        {

            // An all-blank name is rejected here, but the name kept below is the untrimmed text.
            if (_xtbUserName.Text.Trim() == "")
            {
                BrinovikMessageBox.ShowError(ResUtil.GetString(ResEnum.Default, "AdslSetting_NameNotBeEmpty"));
                return;
            }
            else if (!CheckValidNetUserName(_xtbUserName.Text))
            {
                BrinovikMessageBox.ShowError(ResUtil.GetString(ResEnum.Default, "AdslSetting_NameContainSpecial"));
                return;
            }

            // A saved password must not be empty; without the check box the password is discarded
            // below.
            if (_cbxKeepPassword.Checked && _xtbPassword.Text.Length == 0)
            {
                BrinovikMessageBox.ShowError(ResUtil.GetString(ResEnum.Default, "AdslSetting_PasswordNotEmpty"));
                return;
            }

            //这是新增的帐号则需要检查一下
            if (!_isEdit)
            {
                Adsl tmpAdslObj = ((object)_userInfo == null) ? new Adsl(0, 0, 0) : _userInfo;
                // This duplicate check is case-sensitive, unlike the rename test in the edit
                // branch.
                if (_allAccountName.Contains(_xtbUserName.Text))
                {
                    BrinovikMessageBox.ShowError(ResUtil.GetString(ResEnum.Default, "AdslSetting_NameExists"));
                    return;
                }

                tmpAdslObj.Account = _xtbUserName.Text;
                _userInfo = tmpAdslObj;
            }
            else  //说明是编辑过程
            {
                // The comparison ignores case, so changing only the letter case of the name is not
                // saved.
                if ((string.Compare(_userInfo.Account, _xtbUserName.Text, true) != 0))
                { // 检验一下是不是改动了username
                    if (_allAccountName.Contains(_xtbUserName.Text))
                    {
                        BrinovikMessageBox.ShowError(ResUtil.GetString(ResEnum.Default, "AdslSetting_NameExists"));
                        return;
                    }
                    _userInfo.Account = _xtbUserName.Text;
                }
            }
            XString password;
            if (_cbxKeepPassword.Checked)
            {
                password = _xtbPassword.Text;
            }
            else
            {
                password = string.Empty;
            }

            // With "keep password" unchecked an empty password is stored, so the account asks
            // again when dialled.
            _userInfo.Password = (XString)password;

            _userInfo.AccountCache = _cbxKeepPassword.Checked;
            _userInfo.HoldLine = _cbxKeepNetLink.Checked;

            // -1 means "detect automatically"; the interface index is only captured while the
            // current-adapter option is chosen.
            _currentNetworkAdapter = _rbnUseCurrentNetAdapter.Checked ? NetHelper.GetCurrentInterfaceIndex() : -1;

            _genericBaseSettingDlg.DialogResult = DialogResult.OK;

           
        }

        /// <summary>
        /// Both buttons stay disabled until OnAdslNotify reports a status; a new account is built
        /// from the fields first, because dialling needs an Adsl object.
        /// </summary>
        void OnbtnLinkClick(object sender, EventArgs e)
        {
            _btnLink.Enabled = false;
            _btnDactLink.Enabled = false;

            if (_isAddNew == true)
            {
                if ((_userInfo == null))
                {
                    // A connect on a new account creates _userInfo, so the settings page sees a
                    // non-null UserInfo even if the dialog is then cancelled.
                    _userInfo = new Adsl(0, 0, 0);
                }

                _userInfo.Account = _xtbUserName.Text.Trim();
                _userInfo.Password = _xtbPassword.Text;
                _userInfo.AccountCache = _cbxKeepPassword.Checked;
                _userInfo.HoldLine = _cbxKeepNetLink.Checked;

                _currentNetworkAdapter = _rbnUseCurrentNetAdapter.Checked ? NetHelper.GetCurrentInterfaceIndex() : -1;

                _isAddNew = false;

            }

            ADSLDialMgr dialMgr;

            dialMgr = new ADSLDialMgr(_userInfo, _currentNetworkAdapter);
            dialMgr.AdslNotify += OnAdslNotify;

            dialMgr.Dial();

           
        }

        /// <summary>
        /// Any status other than OK is treated as disconnected and unlocks the fields for editing.
        /// </summary>
        private void OnAdslNotify(Object obj, AdslNotifyEventArgs e)
        {
            ADSLStatus status = e.Status;
            switch(status)
            {

                case ADSLStatus.ADSLSTATUS_OK:
                    _btnLink.Enabled = false;
                    _btnDactLink.Enabled = true;

                    _xtbUserName.ReadOnly = true;
                    _xtbPassword.ReadOnly = true;
                    _cbxKeepPassword.Enabled = false;
                    _cbxKeepNetLink.Enabled = false;

                    break;
                default:
                    _btnLink.Enabled = true;
                    _btnDactLink.Enabled = false;
                    _xtbUserName.ReadOnly = false;
                    _xtbPassword.ReadOnly = false;
                    _cbxKeepPassword.Enabled = true;
                    _cbxKeepNetLink.Enabled = true;
                    break;
                 
            }
        }

        /// <summary>
        /// Mirrors the connect handler so that a disconnect on an unsaved new account still has an
        /// account object to work with.
        /// </summary>
        void OnbtnDactLinkClick(object sender, EventArgs e)
        {
            _btnLink.Enabled = false;
            _btnDactLink.Enabled = false;

            if (_isAddNew == true)
            {
                if ((_userInfo == null))
                {
                    _userInfo = new Adsl(0,0,0);
                }

                _userInfo.Account = _xtbUserName.Text.Trim();
                _userInfo.Password = _xtbPassword.Text;
                _userInfo.AccountCache = _cbxKeepPassword.Checked;
                _userInfo.HoldLine = _cbxKeepNetLink.Checked;

                _currentNetworkAdapter = _rbnUseCurrentNetAdapter.Checked ? NetHelper.GetCurrentInterfaceIndex() : -1;

                _isAddNew = false;

            }

            ADSLDialMgr dialMgr;

            dialMgr = new ADSLDialMgr(_userInfo, _currentNetworkAdapter);
            dialMgr.AdslNotify += OnAdslNotify;

            dialMgr.Disconnect();

        }

        void OnPasswordTextChanged(object sender, EventArgs e)
        {
            _hasPassword=(_xtbPassword.Text!=string.Empty);
        }

        void OnUserNameTextChanged(object sender, EventArgs e)
        {
            // Only in add mode does typing a name mark the fields as not yet applied.
            if (_isEdit==false)
            {
                _isAddNew = true; //修改了帐号文本则表明是添加新账户的行为
              
            }
        }

        void OnAdslUserDialogLoad(object sender, EventArgs e)
        {
            if (!_isEdit)
            {
                //对话框的可编辑状态
                SetIPhoneDialDialogUIEditedState(true);
                _xtbUserName.Text = string.Empty;
                _cbxKeepPassword.Checked = false;
                _xtbPassword.Text = string.Empty;
                _cbxKeepNetLink.Checked = false;
                _btnLink.Enabled = true;
                _btnDactLink.Enabled = false;

                // -2 marks "not yet chosen" for a new account, apart from -1, which means detect.
                _currentNetworkAdapter = -2;

                if (CustomConfig.StandAlone)
                {
                    _rbnUseCurrentNetAdapter.Checked = true;
                }
                else
                {
                    _rbnDetectAndSet.Checked = true;
                }               

            }
            else
            {
                //对话框的可编辑状态
                SetIPhoneDialDialogUIEditedState(false);
            }
            // The buttons follow the real connection state, which overrides the defaults set
            // above; in add mode _userInfo may still be null here.
            ADSLDialMgr _dialMgr = new ADSLDialMgr(_userInfo);
            if (_dialMgr.IsConnected())
            {
                _btnLink.Enabled = false;
                _btnDactLink.Enabled = true;
            }
            else
            {
                _btnLink.Enabled = true;
                _btnDactLink.Enabled = false;
            }
        }


        /// <summary>
        /// 启用或者关闭控件按钮
        /// </summary>
        /// <param name="hasEdit"></param>
        private void SetIPhoneDialDialogUIEditedState(bool hasEdit)
        {
            _xtbUserName.Enabled = hasEdit;
            _cbxKeepPassword.Enabled = hasEdit;
            _cbxKeepNetLink.Enabled = hasEdit;
            _rbnDetectAndSet.Enabled = hasEdit; 
            _rbnUseCurrentNetAdapter.Enabled = hasEdit;
            _xtbPassword.Enabled = hasEdit;
        }

        /// <summary>
        /// Blocks until closed. A null userInfo opens add mode; for edits the same Adsl instance is
        /// changed in place.
        /// </summary>
        public void ShowDialog(Adsl userInfo,List<string> allAccountName)
        {
            _userInfo =userInfo;
            if((allAccountName !=null)){
                _allAccountName = allAccountName;
            }
            if ((userInfo != null))
            {
                _xtbUserName.Text = userInfo.Account;
                _cbxKeepPassword.Checked = userInfo.AccountCache;

                // An empty stored password leaves the box as it is; this instance is reused, so on
                // an edit the box may still show text from an earlier use.
                if ((string.Compare(userInfo.Password, "", true) != 0))
                {
                    _xtbPassword.Text = userInfo.Password;
                    _hasPassword = true;

                }

                _cbxKeepNetLink.Checked = userInfo.HoldLine;

                _isEdit = true;
                _isAddNew = false;
            }
            else
            {
                
                _isEdit = false;
                _isAddNew = true;
               
            }
            _genericBaseSettingDlg.ShowDialog();           

        }


        /// <summary>
        /// 检查adsl用户名的合法性 不能带<,>,[,]字符
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        private bool CheckValidNetUserName(string userName)
        {
            // Names containing '<', '>', '[' or ']' are rejected; all other characters, including
            // spaces, are allowed.
            int i = userName.IndexOfAny(new char[] { '<', '>', '[', ']' });
            if (i >= 0)
            {
                return false;
            }
            return true;
        }

        ///<summary>
        /// 更新UI翻译
        ///</summary>
        public void UpdateUITranslation()
        { 
           

        }

        
    }
}
