/*
 * Runs the dial-up login window. It builds the window's controls through the UI factory and fills
 * the account, password and option boxes from stored settings. When the user dials, it hands the
 * credentials to the shared dial connection and a status controller. The status dialog's result
 * decides what happens next: cancel does nothing, and failure shows the login window again. On
 * success, the account, the password choice and the dial type are saved to settings, and UI events
 * are raised. The _dialClientDlg field is the shared state: null means the window must be rebuilt
 * and reloaded. The checkbox handlers keep auto-dial from being on while save-password is off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelleRa.Base;
using SolsaVio;
using VelleRa.Common;
using VelleRa.GeneralSetting;

namespace VelleRa
{
    public class DialClientCtrlr
    {
        #region Member
        /// <summary>
        /// Created on the first dial and reused for every later attempt, though CreateStatusDlg is
        /// still called before each connect.
        /// </summary>
        private DialStatusCtrlr _dialStatusCtrlr;

        /// <summary>
        /// Null until CreateDialDlg runs, and null again after Cancel or the Closing handler;
        /// ShowDialDialog uses null to decide whether to rebuild and reload the window.
        /// </summary>
        private ICompactWindow _dialClientDlg = null;
        private ILabel _pictureLabel;
        private IGroupBox _groupBox1;
        private ICheckBox _chkAutoDial;
        private ICheckBox _chkSavePwd;

        private ITextBox _txtUserPwd;
        private IComboBox _txtUserAccount;
        private ILabel _labelUserName;
        private ILabel _labelUserPass;
        private IButton _btnDial;
        private IButton _btnCancel;
        private IButton _btnProperty;

        private ILabel _labelDialType;    //拨号方式标签
        private ILabel _labelNetDevice;   //网络适配器标签
        /// <summary>
        /// Its items are AdslType names, and its text drives the adapter list, the Enum.Parse in
        /// OnDialClick and the SwichType saved for the account.
        /// </summary>
        private IComboBox _cbDialType;
        private IComboBox _cbNetDevice;

        private IMessageBox _messageBox;
        /// <summary>
        /// Taken once from the NetworkMgr singleton when this controller is constructed; every
        /// control and the message box in CreateDialDlg come from it.
        /// </summary>
        private IUIFactory _uIFactory = NetworkMgr.Instance.IUIFactory;
        #endregion
        #region Constructor
        /// <summary>
		/// 构造函数
		/// </summary>
		public DialClientCtrlr()
		{
		}
		#endregion
		#region Interface

		public void ShowDialDialog()
        {
            // Builds the window and loads its fields only when no window exists; a window that was
            // merely hidden, as BeginDial does before dialing, is shown again with whatever the
            // user had typed.
            if( _dialClientDlg == null )
            {
                //create dialclient dialog
                CreateDialDlg();
                
                // Defaults used if the settings reads below throw: both options off and no
                // password.
                bool _bSavePassword = false;
                bool _bAutoDail = false;
                string _account = ClientConfigrationMgr.Instance.GenernalSettingMgr.LastAdslDialAccount;
                string _pass = string.Empty;
                // Index of the last-used account in the stored list; BeginDial treats -1 as not
                // found.
                int index = NetworkMgr.Instance.DialConnectionMgr.FindAdslAccountIndex(_account);
                // Any exception from these reads is logged and the defaults stay, so the window
                // still opens with the account name filled in.
                try
                {
                    _bSavePassword = ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo[index].SavePassword;
                    _bAutoDail = ClientConfigrationMgr.Instance.GenernalSettingMgr.AutoDialUp;
                    _pass = ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo[index].Password;
                }
                catch(Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }

                // Runs after the InitTxt call inside CreateDialDlg, so these stored values
                // override what InitTxt set; checking auto-dial also checks save-password through
                // OnAutoDialCheckedChanged.
                SetOption(_bSavePassword, _bAutoDail);

                // The password is shown when either option is on, since auto-dial needs it to
                // connect; otherwise the field is left empty.
                if (_bSavePassword || _bAutoDail)
                {
                    SetAccountAndPassword(_account, _pass);
                }
                else
                {
                    SetAccountAndPassword(_account, string.Empty);
                }
            }
            // Recentres on every call, then TopMost keeps the window above other windows.
            SetCenterScreen();
            _dialClientDlg.Show();
            _dialClientDlg.Activate();
            _dialClientDlg.BringToFront();
            _dialClientDlg.TopMost = true;
        }
        public void SetAccountAndPassword(string account, string pass)
        {  
            // Order matters: OnAccountTextChanged clears the password whenever the account text
            // changes, so the password has to be written after the account.
            _txtUserAccount.Text = account;
            _txtUserPwd.Text = pass;
        }
        public void SetOption(bool savePassword, bool autoDial)
        {
            _chkSavePwd.Checked = savePassword;
            _chkAutoDial.Checked = autoDial;
        }
        /// <summary>
        /// Runs the same connect sequence as BeginDial with caller-supplied credentials, without
        /// reading the window or saving settings; a failed attempt opens the login window so the
        /// user can retry.
        /// </summary>
        public void AutoDial(string account, string pass)
        {
            // The connection object is shared through DialConnectionMgr, so the credentials set
            // here are what BeginConnect uses.
            IDialConnection conn = NetworkMgr.Instance.DialConnectionMgr.IConnection;
            conn.Account = account;
            conn.Password = pass;

            if (_dialStatusCtrlr == null)
            {
                _dialStatusCtrlr = new DialStatusCtrlr();
            }
            _dialStatusCtrlr.CreateStatusDlg();
            _dialStatusCtrlr.BeginConnect();
            // ShowStatusDialog returns the status dialog's result: None means the user cancelled,
            // Yes means connected, and any other result counts as a failure.
            DialogResult result = _dialStatusCtrlr.ShowStatusDialog();
            
            if (result == DialogResult.None) //用户取消
            {
                return;
            }
            else if (result == DialogResult.Yes)
            {
                // Success
                NetworkMgr.Instance.DialConnectionMgr.DialSuccessTime = DateTime.Now;

                // Success notifies the UI layer: one event shows the global dialog, and the other
                // tells the top bar its values changed.
                NetworkMgr.Instance.PrimaryCtrlr.Raise( new AppEvent( ClientStaticDefine.UiControl, ClientControlEvtDef.GLOBAL_DLG_SHOW, AppEventArgs.Empty ) );
                NetworkMgr.Instance.PrimaryCtrlr.Raise( new AppEvent( ClientStaticDefine.UiControl, TopBar.VariableChanged, AppEventArgs.Empty ) );
            }
            else
            {
                // Failed
                ShowDialDialog();
            }            
        }

        /// <summary>
        /// 开始拔号上网
        /// </summary>
        public void BeginDial()
		{
            // Credentials are copied from the window before it is hidden; the dialog object stays
            // alive so a failed attempt can show it again with the same input.
            IDialConnection conn = NetworkMgr.Instance.DialConnectionMgr.IConnection;
            conn.Account = _txtUserAccount.Text;
            conn.Password = _txtUserPwd.Text;
            
            if( _dialClientDlg != null && _dialClientDlg.Visible == true)
            {
                _dialClientDlg.Hide();
            }
            if (_dialStatusCtrlr == null)
            {
                _dialStatusCtrlr = new DialStatusCtrlr();
            }
            // A new status dialog is created for each attempt, even though the controller is
            // reused.
            _dialStatusCtrlr.CreateStatusDlg();
            _dialStatusCtrlr.BeginConnect();
            // On failure ShowDialDialog re-shows the hidden window instead of rebuilding it,
            // because _dialClientDlg is still set.
            DialogResult result = _dialStatusCtrlr.ShowStatusDialog();
            
            if (result == DialogResult.None) //用户取消
            {
                return;
            }
            else if (result == DialogResult.Yes)
            {
                // Success
                {
                    NetworkMgr.Instance.DialConnectionMgr.DialSuccessTime = DateTime.Now;

                    // Settings are updated only after a successful connect, so a failed attempt
                    // never changes the stored entries.
                    ClientConfigrationMgr.Instance.GenernalSettingMgr.LastAdslDialAccount = conn.Account;

                    // Copies the stored list into a new collection, edits the copy and assigns it
                    // back before Save, so the settings object receives a whole new collection.
                    AdslCollection _adslUsersInfo = new AdslCollection();

                    _adslUsersInfo.AddRange(ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo);

                    // The auto-dial flag is one global setting, not stored per account.
                    if (_chkAutoDial.Checked)
                    {
                        ClientConfigrationMgr.Instance.GenernalSettingMgr.AutoDialUp = true;
                    }
                    else
                    {
                        ClientConfigrationMgr.Instance.GenernalSettingMgr.AutoDialUp = false;
                    }
                    // An existing account has its entry updated in place; a new account is
                    // appended as a fresh Adsl entry.
                    int index = NetworkMgr.Instance.DialConnectionMgr.FindAdslAccountIndex(conn.Account);
                    if (index != -1)
                    {
                        // If save-password is cleared, the stored password is emptied and the flag
                        // is reset.
                        if (_chkSavePwd.Checked)
                        {
                            _adslUsersInfo[index].Password = conn.Password;
                            _adslUsersInfo[index].SavePassword = true;
                        }
                        else
                        {
                            _adslUsersInfo[index].SavePassword = false;
                            _adslUsersInfo[index].Password = string.Empty;
                        }

                        //如果这台拔号设备支持，保存此用户的拔号类型
                        _adslUsersInfo[index].SwichType = String.Compare(AdslType.ADSL.ToString(), _cbDialType.Text, true) == 0 ? AdslType.ADSL.ToString() : AdslType.DHCP.ToString();
                    }
                    else
                    {
                        // For a new account the password is kept only when save-password is
                        // checked. The dial type is stored as ADSL if the combo text equals the
                        // ADSL name ignoring case (e.g. "adsl"), and any other text is stored as
                        // DHCP; the same rule applies to existing entries.
                        Adsl _adsl = new Adsl();

                        _adsl.Account = conn.Account;
                        _adsl.SavePassword = _chkSavePwd.Checked;
                        _adsl.Password = _adsl.SavePassword ? conn.Password : string.Empty;

                         //如果这台拔号设备支持，保存此用户的拔号类型
                         _adsl.SwichType = String.Compare(AdslType.ADSL.ToString(), _cbDialType.Text, true) == 0 ? AdslType.ADSL.ToString() : AdslType.DHCP.ToString();

                        _adslUsersInfo.Add(_adsl);
                    }

                    // Assigning the collection and then calling Save persists the change; InitTxt
                    // afterwards reloads the account list from the saved collection.
                    ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo = _adslUsersInfo;
                    ClientConfigrationMgr.Instance.GenernalSettingMgr.Save();

                    InitTxt();

                    NetworkMgr.Instance.PrimaryCtrlr.Raise( new AppEvent( ClientStaticDefine.UiControl, ClientControlEvtDef.GLOBAL_DLG_SHOW, AppEventArgs.Empty ) );
                    NetworkMgr.Instance.PrimaryCtrlr.Raise( new AppEvent( ClientStaticDefine.UiControl, TopBar.VariableChanged, AppEventArgs.Empty ) );

                    // The handler registered on Closing in CreateDialDlg disposes the window and
                    // clears the field.
                    _dialClientDlg.Close();
                }
            }
            else
            {
                // Failed
                ShowDialDialog();
            }  
		}


		#endregion
        #region Event handler
        /// <summary>
		/// 属性按钮的单击
		/// </summary>
		void OnPropertyClick(object sender, EventArgs e)
		{
            // Opens the configuration dialog on its network page by sending a command to the
            // primary controller; failures are logged.
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                args.AddData( "page", ConfigSettingDialogPage.Network );
                AppCommand cmd = new AppCommand( null, ClientControlCmdDef.CONFIG_USER_SETTING, args );
                NetworkMgr.Instance.PrimaryCtrlr.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}
        /// <summary>
        /// 连接按钮单击
        /// </summary>
        void OnDialClick(object sender, EventArgs e)
        {
            try
            {
                // Both account and password must be non-empty; otherwise an error box is shown and
                // nothing is dialed.
                if ( this._txtUserAccount.Text == string.Empty || this._txtUserPwd.Text == string.Empty)
                {
                    _messageBox.Show("错误", ResUtil.GetString(ResEnum.TABLE_NetworkManage, "ErrorMessageBox"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // A false CheckIdle aborts here without showing a message.
                if ( !NetworkMgr.Instance.DialConnectionMgr.CheckIdle() )
                {
                    return;
                }

                // The dial-type items are AdslType names, so either entry parses. InitConn must
                // run before BeginDial so that the shared connection matches the chosen type.
                AdslType _type = (AdslType)Enum.Parse(typeof(AdslType), _cbDialType.Text);

                NetworkMgr.Instance.DialConnectionMgr.InitConn(_type);

                BeginDial();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 取消按钮单击
        /// </summary>
        void OnCancelClick(object sender, EventArgs e)
        {
            try
            {
                // Clearing the field makes the next ShowDialDialog build and load a new window.
                _dialClientDlg.Close();
                _dialClientDlg = null;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 对话框响应回车
        /// </summary>
        void OnUserKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter in the account box, the only control this handler is attached to, acts
                // like the Dial button, including its checks.
                if (e.KeyCode == Keys.Enter)
                {
                    OnDialClick(sender, e);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        void OnClientShown(object sender, EventArgs e)
		{
            try
            {
                // The Property button is enabled only when a RAS entry with the localized
                // connection name exists.
                string strConn = ResUtil.GetString(ResEnum.TABLE_NetworkManage, "ConnectionName");
                _btnProperty.Enabled = RasConnection.ExistEntry(strConn);

                // Tab order is set again each time the window is shown, using the same values as
                // CreateDialDlg.
                _txtUserAccount.TabIndex = 0;
                _txtUserPwd.TabIndex = 1;
                _chkSavePwd.TabIndex = 2;
                _chkAutoDial.TabIndex = 3;
                _btnDial.TabIndex = 4;
                _btnCancel.TabIndex = 5;
                _btnProperty.TabIndex = 6;

                // 在对话框显示时，顺序敲击键盘，根据控制顺序第一个才获得焦点
                _txtUserAccount.Focus();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        /// <summary>
        /// These two handlers keep the rule that auto-dial implies save-password. Each sets the
        /// other box only to a value that box's handler ignores, so they never trigger each other
        /// in a loop.
        /// </summary>
        void OnSavePwdCheckedChanged(object sender, EventArgs e)
        {
            if (_chkSavePwd.Checked == false) //如果取消密码保存，而此时恰好设置了自动拔号，则把自动拔号功能也清除
            {
                _chkAutoDial.Checked = false;
            }
        }

        void OnAutoDialCheckedChanged(object sender, EventArgs e)
        {
            if (_chkAutoDial.Checked == true)//如果自动拔号恰好设置了，则后台密码保存肯定被勾上
            {
                _chkSavePwd.Checked = true;
            }
        }

        void OnAccountSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The global auto-dial flag is applied first, and when it is on,
                // OnAutoDialCheckedChanged forces save-password on; otherwise save-password comes
                // from the picked account's entry.
                string _userName = _txtUserAccount.Text;

                int index = NetworkMgr.Instance.DialConnectionMgr.FindAdslAccountIndex(_userName);

                _chkAutoDial.Checked = ClientConfigrationMgr.Instance.GenernalSettingMgr.AutoDialUp;
                if (_chkAutoDial.Checked == false)
                {
                    _chkSavePwd.Checked = ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo[index].SavePassword;
                }
                // The stored password is filled in only when save-password ends up checked;
                // exceptions from the lookup are logged.
                if (_chkSavePwd.Checked == true)
                {
                    _txtUserPwd.Text = ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo[index].Password;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 显示拔号帐号
        /// </summary>
        void OnAccountDropDown(object sender, EventArgs e)
        {
            try
            {
                // The list is rebuilt from settings each time it opens, so accounts saved by
                // BeginDial appear without reopening the window.
                AdslCollection _adslUsersInfo = ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo;

                _txtUserAccount.Items.Clear();
                for (int i = 0; i < _adslUsersInfo.Count; ++i)
                {
                    _txtUserAccount.Items.Add(_adslUsersInfo[i].Account);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 拔号账号改变
        /// </summary>
        void OnAccountTextChanged(object sender, EventArgs e)
        {
            try
            {
                // Any account change, typed or set by code, wipes the password, so one account's
                // password is not left under another name; callers set the password afterwards.
                _txtUserPwd.Text = string.Empty; 
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 对话框Closing事件
        /// </summary>
		void OnDialClientDlgClosing(object sender, CancelEventArgs e)
		{
            try
            {
                // Disposing and nulling here makes ShowDialDialog rebuild everything on its next
                // call.
                _dialClientDlg.Dispose();
                _dialClientDlg = null;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        /// <summary>
        /// 网络适配器设备改变
        /// </summary>
        void OnNetDeviceSelectedIndexChanged(object sender, EventArgs e)
        {
            // Finds the adapter whose name equals the selected text, ignoring case, and stores its
            // key. The first match wins, and no match leaves the current adapter unchanged.
            // Example: adapters {2:"Eth0"} and the selection "eth0" give CurrentNetWorkAdapter =
            // 2.
            string strValue = this._cbNetDevice.Text;
            int index = -1;
            Dictionary<int, string> _netAdapters = ClientConfigrationMgr.Instance.GenernalSettingMgr.NetworkAdapters;

            foreach (KeyValuePair<int, string> _item in _netAdapters)
            {
                if (String.Compare( strValue, _item.Value, true ) != 0 )
                {
                    continue;
                }
                index = _item.Key;
                break;
            }

            if ( index != -1)
            {
                ClientConfigrationMgr.Instance.GenernalSettingMgr.CurrentNetWorkAdapter = index;
            }
        }

        /// <summary>
        /// 拔号方式类型改变
        /// </summary>
        void OnDialTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            //更新网络适配器
            AddNetDeviceAdaptor();
        }
        #endregion
        #region private helper function

        delegate void _anonymousDelegate();

        /// <summary>
        /// Creates the window and each control through the factory by resource key, wires the
        /// handlers, loads stored accounts, attaches the controls and applies the theme; an
        /// exception is logged and leaves the fields after it unset.
        /// </summary>
        private void CreateDialDlg()
        {
            try
            {
                //对话框属性设置
                _dialClientDlg = _uIFactory.CreateCompactWindow("DailClientDlg");
                _dialClientDlg.Closing += new CancelEventHandler(OnDialClientDlgClosing);
                _dialClientDlg.ShowInTaskbar = true;
                _dialClientDlg.StartPosition = FormStartPosition.CenterScreen;
                //-----控件

                _pictureLabel = _uIFactory.CreateLabel("DailClientDlg_PictureLabel");
                _pictureLabel.AutoSize = false;
                _pictureLabel.BackgroundImage = ResUtil.GetImage(ResEnum.TABLE_NetworkManage, "DialClient");

                _groupBox1 = _uIFactory.CreateGroupBox("DailClientDlg_GroupBox");

                _chkAutoDial = _uIFactory.CreateCheckBox("DailClientDlg_AutoDial");

                _chkAutoDial.Text = ResUtil.GetString(ResEnum.TABLE_NetworkManage, "DialClient_AutoDial");
                _chkAutoDial.CheckedChanged += new EventHandler(OnAutoDialCheckedChanged);
                _chkAutoDial.TabIndex = 3;
                _chkAutoDial.TabStop = true;

                _chkSavePwd = _uIFactory.CreateCheckBox("DailClientDlg_SavePwd");

                _chkSavePwd.Text = ResUtil.GetString(ResEnum.TABLE_NetworkManage, "DialClient_SavePassword");
                _chkSavePwd.CheckedChanged += new EventHandler(OnSavePwdCheckedChanged);
                _chkSavePwd.TabIndex = 2;
                _chkSavePwd.TabStop = true;

                _txtUserAccount = _uIFactory.CreateComboBox("DailClientDlg_Account");

                _txtUserAccount.KeyDown += new KeyEventHandler(OnUserKeyDown);
                _txtUserAccount.SelectedIndexChanged += new EventHandler(OnAccountSelectedIndexChanged);
                _txtUserAccount.DropDown += new EventHandler(OnAccountDropDown);
                _txtUserAccount.TextChanged += new EventHandler(OnAccountTextChanged);
                _txtUserAccount.TabIndex = 0;

                _txtUserPwd = _uIFactory.CreateTextBox("DailClientDlg_UserPwd");

                _txtUserPwd.UseSystemPasswordChar = true;
                _txtUserPwd.TabIndex = 1;
                _txtUserPwd.TabStop = true;


                _labelUserName = _uIFactory.CreateLabel("DailClientDlg_UserName");

                _labelUserName.Text = ResUtil.GetString(ResEnum.TABLE_NetworkManage, "DialClient_UserName");

                _labelUserPass = _uIFactory.CreateLabel("DailClientDlg_UserPass");

                _labelUserPass.Text = ResUtil.GetString(ResEnum.TABLE_NetworkManage, "DialClient_Password");

                _labelDialType = _uIFactory.CreateLabel("DailClientDlg_LblDialType");

                _labelDialType.Text = ResUtil.GetString(ResEnum.TABLE_NetworkManage, "DialClient_DialType");

                _labelNetDevice = _uIFactory.CreateLabel("DailClientDlg_LblNetDevice");

                _labelNetDevice.Text = ResUtil.GetString(ResEnum.TABLE_NetworkManage, "DialClient_NetType");

                _cbDialType = _uIFactory.CreateComboBox("DailClientDlg_CbDialType");
                _cbDialType.DropDownStyle = ComboBoxStyle.DropDownList;
                _cbDialType.TabIndex = 7;
                _cbDialType.SelectedIndexChanged += new EventHandler(OnDialTypeSelectedIndexChanged);

                _cbNetDevice = _uIFactory.CreateComboBox("DailClientDlg_CbNetDevice");
                _cbNetDevice.DropDownStyle = ComboBoxStyle.DropDownList;
                _cbNetDevice.TabIndex = 8;
                _cbNetDevice.SelectedIndexChanged += new EventHandler(OnNetDeviceSelectedIndexChanged);

                _btnDial = _uIFactory.CreateButton("DailClientDlg_ButtonDial");

                _btnDial.Text = ResUtil.GetString(ResEnum.TABLE_NetworkManage, "DialClient_Connection");
                _btnDial.Click += new EventHandler(OnDialClick);
                _btnDial.TabIndex = 4;
                _btnDial.TabStop = true;

                _btnCancel = _uIFactory.CreateButton("DailClientDlg_ButtonCancel");

                _btnCancel.Text = ResUtil.GetString(ResEnum.TABLE_NetworkManage, "DialClient_Cancel");
                _btnCancel.Click += new EventHandler(OnCancelClick);
                _btnCancel.TabIndex = 5;
                _btnCancel.TabStop = true;

                _btnProperty = _uIFactory.CreateButton("DailClientDlg_Property");

                _btnProperty.Text = ResUtil.GetString(ResEnum.TABLE_NetworkManage, "DialClient_Property");
                _btnProperty.Click += new EventHandler(OnPropertyClick);
                _btnProperty.TabIndex = 6;
                _btnProperty.TabStop = true;

                _dialClientDlg.Text = ResUtil.GetString(ResEnum.TABLE_NetworkManage, "DialClient_Dial");

                _dialClientDlg.Shown += new EventHandler(OnClientShown);

                // Runs before ShowDialDialog sets the option boxes, so ShowDialDialog's later
                // calls decide the final account, password and options.
                InitTxt();

                _dialClientDlg.CancelButton = _btnCancel;

                _dialClientDlg.AddChild(_btnProperty);
                _dialClientDlg.AddChild(_btnCancel);
                _dialClientDlg.AddChild(_btnDial);
                _dialClientDlg.AddChild(_chkAutoDial);
                _dialClientDlg.AddChild(_chkSavePwd);
                _dialClientDlg.AddChild(_txtUserPwd);
                _dialClientDlg.AddChild(_txtUserAccount);
                _dialClientDlg.AddChild(_labelUserName);
                _dialClientDlg.AddChild(_labelUserPass);
                _dialClientDlg.AddChild(_labelDialType);
                _dialClientDlg.AddChild(_labelNetDevice);
                _dialClientDlg.AddChild(_cbDialType);
                _dialClientDlg.AddChild(_cbNetDevice);
                _dialClientDlg.AddChild(_pictureLabel);
                _dialClientDlg.SetTheme();

                // Comes after the controls are attached because it may hide the dial-type and
                // adapter rows and shrink the window.
                InitDialType();

                _messageBox = _uIFactory.CreateMessageBox("msgbox1");
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void InitTxt()
        {
            // Refills the account list and selects the last-used account, loading its password
            // only when auto-dial or save-password is checked.
            AdslCollection _adslUsersInfo = ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo;

            _txtUserAccount.Items.Clear();
            for (int i = 0; i < _adslUsersInfo.Count; ++i)
            {
                _txtUserAccount.Items.Add(_adslUsersInfo[i].Account);
            }
            string _Account = ClientConfigrationMgr.Instance.GenernalSettingMgr.LastAdslDialAccount;
            int index = NetworkMgr.Instance.DialConnectionMgr.FindAdslAccountIndex(_Account);
            // An unknown last account falls back to entry 0, and the Count checks below avoid
            // indexing an empty list.
            if (index == -1) index = 0;

            // Setting the text clears the password through OnAccountTextChanged, so the password
            // is assigned after it.
            _txtUserAccount.Text = _Account;
            if (_chkAutoDial.Checked == true)
            {
                if (_adslUsersInfo.Count > 0)
                {
                    _txtUserPwd.Text = ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo[index].Password;
                }

                // Auto-dial forces save-password on and skips the branch below.
                _chkSavePwd.Checked = true;
                return;
            }

            if (_chkSavePwd.Checked == true)
            {
                if (_adslUsersInfo.Count > 0)
                {
                    _txtUserPwd.Text = ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo[index].Password;
                }
            }
            else
            {
                _txtUserPwd.Text = "";
            }
        }

        /// <summary>
        /// 初始化拔号方式
        /// </summary>
        private void InitDialType()
        {
            // DHCP support decides which dial types are offered and whether the type and adapter
            // rows are shown.
            bool _bSortSupportDhcp = ClientConfigrationMgr.Instance.ClientSettingMgr.SuppostDhcp;

            //初始化拔号方式

            _cbDialType.Items.Add(AdslType.ADSL.ToString());

            // With DHCP supported the list is ADSL, DHCP and DHCP is preselected; otherwise only
            // ADSL is offered.
            if (_bSortSupportDhcp == true)
            {
                _cbDialType.Items.Add(AdslType.DHCP.ToString());
                _cbDialType.SelectedIndex = 1;
            }
            else
            {
                _cbDialType.SelectedIndex = 0;

            }

            // Fills the adapter list for the selected type; this also runs from
            // OnDialTypeSelectedIndexChanged when the user changes the type.
            AddNetDeviceAdaptor();

            //如果不支持，不显示这两个控制
            if (_bSortSupportDhcp == false)
            {
                // These four controls only matter when DHCP can be chosen.
                this._cbDialType.Visible = false;
                this._cbNetDevice.Visible = false;
                this._labelDialType.Visible = false;
                this._labelNetDevice.Visible = false;

                ICompactWindow _window = this._dialClientDlg;
                //将空间向上移动60
                _window.Height = _window.Height - 60;
            }
        }

        /// <summary>
        /// 初始化选定的拔号方式下可使用的网络适配设备
        /// </summary>
        private void AddNetDeviceAdaptor()
        {
            // ADSL gets one entry, the localized dial device name; any other type lists every
            // adapter name from settings. The first item is then selected.
            _cbNetDevice.Items.Clear();

            Dictionary<int, string> _netAdapters = ClientConfigrationMgr.Instance.GenernalSettingMgr.NetworkAdapters;
            //如果拔号方式在系统的所有的网络适配器设备中有对应的网络适配器,添加此适配器,否则
            //此方式只能只用拔号设备

            if (String.Compare(_cbDialType.Text, AdslType.ADSL.ToString(), true) == 0)
            {
                _cbNetDevice.Items.Add(ResUtil.GetString(ResEnum.TABLE_NetworkManage, "DeviceName"));
            }
            else
            {
                foreach (KeyValuePair<int, string> _item in _netAdapters)
                {
                    _cbNetDevice.Items.Add(_item.Value);
                }
            }

            _cbNetDevice.SelectedIndex = 0;
        }

        /// <summary>
        /// 设置本对话框正中央显示
        /// </summary>
        private void SetCenterScreen()
        {
            // Applies only when the start position is CenterScreen, and centres on the primary
            // screen's bounds. Example: a 1920×1080 screen and a 400×300 window give x=760, y=390.
            if (_dialClientDlg.StartPosition == FormStartPosition.CenterScreen)
            {
                Rectangle area = Screen.PrimaryScreen.Bounds;
                int x = (area.Width - _dialClientDlg.Width) / 2;
                int y = (area.Height - _dialClientDlg.Height) / 2;
                _dialClientDlg.Location = new Point(x, y);
            }
        }
        #endregion
    }
}
