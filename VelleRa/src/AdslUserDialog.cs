/*
 * Shows a modal window for adding or editing one ADSL account. ShowDialog rebuilds every control
 * through InitForm, fills them from the given Adsl (or from a new one when none is passed), lists
 * the dial types and shows the window. OK copies the inputs into that Adsl, validates it and
 * closes the window only when the input is valid. Cancel or the close button sets UserInfo to
 * null. After ShowDialog returns, the caller reads UserInfo and CurrentNetWorkAdapter to learn the
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.GeneralSetting;
using SolsaVio;

namespace VelleRa
{
	internal class AdslUserDialog
	{
		/// <summary>
		/// In edit mode this is the caller's own object, so OK changes it in place.
		/// </summary>
		Adsl _userInfo;
		IUIFactory _factory;
		ICompactWindow  _cpwUserDialog;
		
		IGroupBox _gbxUserInfo;
		ILabel _lblDialType;
		ILabel _lblUserName;
		ILabel _lblPassword;
		ITextBox _tbxUserName;
		ITextBox _tbxPassword;
		IComboBox _cbxDialType;
		ICheckBox _cbxSavePassword;
		ILabel _lblNicType;
		ILabel _lblVisualNicName;
		IComboBox _cbxNicType;
		IButton _btnOK;
		IButton _btnCancel;
		
		/// <summary>
		/// Map from adapter id to adapter name, filled in InitForm only when DHCP is supported;
		/// otherwise it keeps its earlier value, which is initially null.
		/// </summary>
		Dictionary<int, string> _networkAdapters;
		bool _isAddUser;
		/// <summary>
		/// Account names already in use, checked only when adding.
		/// </summary>
		List<string> _userNames;

		public Adsl UserInfo
		{
			get
			{
				return _userInfo;
			}
		}

		public int CurrentNetWorkAdapter
		{
			get
			{
				// Maps the selected adapter name back to its id. It yields int.MinValue when there
				// is no adapter map, or when the text, such as the PPPoE label entry, matches no
				// adapter.
				return GetNetworkAdapterID(_cbxNicType.Text);
			}
		}

		public AdslUserDialog(IUIFactory factory)
		{
			_factory = factory;
		}

		public void ShowDialog(Adsl userInfo, List<string> userNames)
		{
			// The mode and the name list are reset on each call, since one dialog instance serves
			// both adding and editing.
			_isAddUser = false;
			_userNames = userNames;
			InitForm();
			_userInfo = userInfo;
			if (_userInfo == null)
			{
				_userInfo = new Adsl();
				_isAddUser = true;
			}
			_tbxUserName.Text = _userInfo.Account;
			// A stored password is shown only if it was saved; otherwise the box starts empty.
			if (_userInfo.SavePassword)
			{
				_tbxPassword.Text = _userInfo.Password;
			}
			else
			{
				_tbxPassword.Text = string.Empty;
			}
			_cbxSavePassword.Checked = _userInfo.SavePassword;
			
			string[] names = Enum.GetNames(typeof(AdslType));
			// Without DHCP support, the adapter combo box is hidden and the fixed PPPoE label is
			// shown instead.
			if (!ClientConfigrationMgr.Instance.ClientSettingMgr.SuppostDhcp)
			{
				_lblVisualNicName.Visible = true;
				_cbxNicType.Visible = false;
			}
			else
			{
				_lblVisualNicName.Visible = false;
				_cbxNicType.Visible = true;
			}
			foreach (string name in names)
			{
				// AdslType names each type more than once (the dialer's names too); only the name
				// the type's ToString gives, the one compared below and by the dialer, is listed.
				if (name != Enum.Parse(typeof(AdslType), name).ToString())
				{
					continue;
				}
				//IPoESupport Is config manager indicated
				if (!ClientConfigrationMgr.Instance.ClientSettingMgr.SuppostDhcp && name == AdslType.IPoE.ToString())
				{
					continue;
				}
				_cbxDialType.Items.Add(name);
				// Setting SelectedItem fires the dial-type handler, which fills the adapter combo
				// box for that type.
				if (_userInfo.SwichType == name)
				{
					_cbxDialType.SelectedItem = name;
				}
			}
			// An account with no SwichType or an unknown one, such as a new account, falls back to
			// the first listed type.
			if (_cbxDialType.SelectedItem == null)
			{
				_cbxDialType.SelectedIndex = 0;
			}
			//If is in edit the user info, then user name can't be changed
			if (!_isAddUser) 
			{
				_tbxUserName.Enabled = false;
			}
			_cpwUserDialog.ShowDialog();
		}
		
		/// <summary>
		/// Creates a fresh window and fresh controls on each call, so the handlers below attach to
		/// new controls and none carry over from a window disposed earlier.
		/// </summary>
		private void InitForm()
		{			
			_cpwUserDialog = _factory.CreateCompactWindow("compact-window-adsl-user-info-dialog");
			_lblNicType = _factory.CreateLabel("label-network-interface-ctrller-type");
			_cbxNicType = _factory.CreateComboBox("combo-box-network-interface-ctrller-type");
			_lblVisualNicName = _factory.CreateLabel("label-visual-nic-name");
			_gbxUserInfo = _factory.CreateGroupBox("group-box-adsl-info");
			_lblDialType = _factory.CreateLabel("label-dial-type");
			_lblUserName = _factory.CreateLabel("label-account-name");
			_lblPassword = _factory.CreateLabel("label-account-password");
			_tbxUserName = _factory.CreateTextBox("text-box-account-name");
			_tbxPassword = _factory.CreateTextBox("text-box-account-password");
			_cbxDialType = _factory.CreateComboBox("combo-box-dial-type");
			_cbxSavePassword = _factory.CreateCheckBox("check-box-save-password");
			_btnOK = _factory.CreateButton("button-adsl-info-ok");
			_btnCancel = _factory.CreateButton("button-adsl-info-cancel");

			_gbxUserInfo.AddChild(_lblDialType);
			_gbxUserInfo.AddChild(_lblUserName);
			_gbxUserInfo.AddChild(_lblPassword);
			_gbxUserInfo.AddChild(_tbxUserName);
			_gbxUserInfo.AddChild(_tbxPassword);
			_gbxUserInfo.AddChild(_cbxDialType);
			_gbxUserInfo.AddChild(_lblNicType);
			_gbxUserInfo.AddChild(_cbxNicType);
			_gbxUserInfo.AddChild(_lblVisualNicName);
			_gbxUserInfo.AddChild(_cbxSavePassword);

			_cpwUserDialog.AddChild(_gbxUserInfo);
			_cpwUserDialog.AddChild(_btnOK);
			_cpwUserDialog.AddChild(_btnCancel);

			_lblDialType.Text = ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_DialType");
			_lblPassword.Text = ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_Password");
			_lblUserName.Text = ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_Account");
			_cbxSavePassword.Text  = ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_SavePassword");
			_btnCancel.Text = ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_Cancel");
			_btnOK.Text = ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_Ok");
			_lblNicType.Text = ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_NetworkAdapterType");
			_lblVisualNicName.Text = ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_PPPoEAdapter");
			_cpwUserDialog.Text = ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_AdslUserSetting");
			
			_tbxPassword.PasswordChar = '*';
			_cbxDialType.DropDownStyle = ComboBoxStyle.DropDownList;
			_cbxNicType.DropDownStyle = ComboBoxStyle.DropDownList;
			_cpwUserDialog.TopMost = true;
			if (ClientConfigrationMgr.Instance.ClientSettingMgr.SuppostDhcp)
			{
				_networkAdapters = ClientConfigrationMgr.Instance.GenernalSettingMgr.NetworkAdapters;
			}
			_cpwUserDialog.CancelButton = _btnCancel;
			_cpwUserDialog.AcceptButton = _btnOK;
			_cpwUserDialog.SetTheme();
			
			_btnOK.Click += OnbtnOKClick;
			_btnCancel.Click  += OnbtnCancelClick;
			_cpwUserDialog.CloseButtonClicked += OncpwUserDialogCloseButtonClicked;
			_cbxDialType.SelectedIndexChanged += OncbxDialTypeSelectedIndexChanged;
		}

		/// <summary>
		/// Case-insensitive search over the adapter names, returning the first matching id or
		/// int.MinValue.
		/// </summary>
		private int GetNetworkAdapterID(string name)
		{
			if (_networkAdapters == null)
			{
				return int.MinValue;
			}
			foreach (KeyValuePair<int, string> p in _networkAdapters)
			{
				if (string.Equals(name, p.Value, StringComparison.OrdinalIgnoreCase))
				{
					return p.Key;
				}
			}
			return int.MinValue;
		}

		/// <summary>
		/// PPPoE gets one entry holding the PPPoE label text, which maps to no adapter id. IPoE
		/// lists every adapter and preselects the one stored in the general settings, or else the
		/// first. IPoE is offered only when DHCP is supported, which is also when _networkAdapters
		/// is set. Other types leave the list unchanged.
		/// </summary>
		private void OncbxDialTypeSelectedIndexChanged(object sender, EventArgs e)
		{
			if (string.Equals(_cbxDialType.SelectedItem.ToString(), AdslType.Pppoe.ToString()))
			{
				_cbxNicType.Items.Clear();
				_cbxNicType.Items.Add(_lblVisualNicName.Text);
				_cbxNicType.SelectedIndex = 0;
			}
			else if (string.Equals(_cbxDialType.SelectedItem.ToString(), AdslType.IPoE.ToString())) 
			{
				_cbxNicType.Items.Clear();
				foreach (KeyValuePair<int, string> pair in _networkAdapters)
				{
					_cbxNicType.Items.Add(pair.Value);
					if (object.Equals(pair.Key, ClientConfigrationMgr.Instance.GenernalSettingMgr.CurrentNetWorkAdapter))
					{
						_cbxNicType.SelectedItem = pair.Value;
					}
				}
				if (_cbxNicType.SelectedItem == null)
				{
					if (_cbxNicType.Items.Count > 0)
					{
						_cbxNicType.SelectedIndex = 0;
					}
				}
			}
		}

		private void OncpwUserDialogCloseButtonClicked(object sender, EventArgs e)
		{
			OnbtnCancelClick(null, null);
		}
		
		/// <summary>
		/// A null UserInfo tells the caller that nothing was accepted; Dispose closes the modal
		/// window.
		/// </summary>
		private void OnbtnCancelClick(object sender, EventArgs e)
		{
			_userInfo = null;
			_cpwUserDialog.Dispose();
		}
		
		void OnbtnOKClick(object sender, EventArgs e)
		{
			// The inputs are written to the Adsl before validation; an empty password box keeps
			// the existing password.
			_userInfo.Account = _tbxUserName.Text;
			if (!string.IsNullOrEmpty(_tbxPassword.Text))
			{
				_userInfo.Password = _tbxPassword.Text;
			}
			_userInfo.SavePassword = _cbxSavePassword.Checked;
			_userInfo.SwichType = _cbxDialType.SelectedItem.ToString();
			
			string errMsg = CheckUserName();
			// New accounts are checked for duplicates first and then for format; edits are checked
			// only for format. On any failure a message is shown and the window stays open.
			if (_isAddUser)
			{
				if (CheckUserNameIsNew())
				{
					if (string.IsNullOrEmpty(errMsg))
					{
						_cpwUserDialog.Dispose();
					}
					else
					{
						IMessageBox msgbox = _factory.CreateMessageBox("msgbox1");
						msgbox.Show(ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_AccountDisable"), 
						            ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_AccountDisableAlert") + errMsg,
						            MessageBoxButtons.OK, MessageBoxIcon.Error);
						_lblUserName.Focus();
					}
				}
				else
				{
					IMessageBox msgbox = _factory.CreateMessageBox("msgbox1");
					msgbox.Show(ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_AccountDisable"),
					            ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_AccountDisableAlert2"),
					            MessageBoxButtons.OK, MessageBoxIcon.Error);
					_lblUserName.Focus();
				}
			}
			else
			{
				if (string.IsNullOrEmpty(errMsg))
				{
					_cpwUserDialog.Dispose();
				}
				else
				{
					IMessageBox msgbox = _factory.CreateMessageBox("msgbox1");
					msgbox.Show(ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_AccountDisable"), 
					            ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_AccountDisableAlert") + errMsg,
					            MessageBoxButtons.OK, MessageBoxIcon.Error);
					_lblUserName.Focus();
				}
			}
		}
		
		/// <summary>
		/// Returns null when the account is valid, or else the localized reason. A valid account
		/// has 1 to 100 characters, using only ASCII letters, digits and underscore; for example,
		/// user_01 passes, while user.01 or an accented letter fails.
		/// </summary>
		private string CheckUserName()
		{
			string account = _userInfo.Account;
			if (string.IsNullOrEmpty(account))
			{
				return ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_AccountCannotEmpty");
			}
			if (account.Length > 100)
			{
				return ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_AccountTooLong");
			}
			
			bool isContain = false;
			foreach (char c in account.ToCharArray())
			{
				if ((c >= 'A' && c <= 'Z') 
				    || (c >= 'a' && c <= 'z') 
				    || (c == '_') 
				    || (c >= '0' && c <= '9'))
				{
					continue;
				}
				isContain = true;
				break;
			}
			if (isContain)
			{
				return ResUtil.GetString(ResEnum.Text, "AdslSettingEdit_AccountContainErrorWord");
			}
			return null;
		}

		private bool CheckUserNameIsNew()
		{
			if (_isAddUser)
			{
				// Contains is an exact, case-sensitive match, so User1 counts as new when user1
				// already exists.
				if (_userNames.Contains(_userInfo.Account))
				{
					return false;
				}
			}
			return true;
		}
	}
}
