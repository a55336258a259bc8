/*
 * Builds and drives a compact window where the signed-in user views and edits account details,
 * which are grouped into basic, detail and topic panels and switched by three radio buttons. The
 * constructor creates the controls, fills in their text, disables navigation and sends a
 * get-account-info command. The reply handler marshals to the window's thread, fills the fields,
 * re-enables the form and only then attaches change handlers, so loading the values does not count
 * as an edit. Apply and OK snapshot the fields into _userInfor and send an update command. The
 * update reply then writes the snapshot to local config and shows a result box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using VelleRa;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;
using Brinovik.Platform.Share.GaldeVel;
using Brinovik.Platform.Share.GaldeVel.GetAccountInfo.Response;
using Brinovik.Platform.Share.GaldeVel.UpdateAccount.Request;
using VelleRa.UserStatusManager.Config;
using Config = VelleRa.UserStatusManager.Config;

namespace VelleRa
{
  /// <summary>
  /// Wraps the factory-built window instead of deriving from a form, so callers use ShowDlg,
  /// ActiveDlg and the DialogClosing event.
  /// </summary>
  internal class UserInfoModifyForm
  {
    #region Members

    /// <summary>
    /// Sends both the account-info request and the update request to the server.
    /// </summary>
    private PrimaryController _clientController;
    /// <summary>
    /// Creates every control from a string key, so the key strings in InitializeComponent decide
    /// which themed control is returned.
    /// </summary>
    private IUIFactory _iUIFactory;

    /// <summary>
    /// The window that hosts everything. InvokeRequired and BeginInvoke on it move server replies
    /// onto the UI thread.
    /// </summary>
    private ICompactWindow _userInfoModifyForm;

    private IPanel _panelSelect;
    private IRadioButton _radioBasic;
    private IRadioButton _radioDetail;
    private IRadioButton _radioTopic;
    
    private IGroupBox _groupBoxBasic;
    private ILabel _labelUserName;
    private ILabel _labelNickName;
    private ILabel _labelEmail;
    private ILabel _labelPassWordOld;
    private ILabel _labelPassWordNew;
    private ILabel _labelPswAffirm;
    private ITextBox _textBoxUserAccount;
    private ITextBox _textBoxNickName;
    private ITextBox _textBoxEmail;
    private ITextBox _textBoxPassWordO;
    private ITextBox _textBoxPassWordC;
    private ITextBox _textBoxPswAffirm;
    /// <summary>
    /// Redrawn from the new-password text and the account name on every keystroke in
    /// OnTxtNewPasswordTextChanged.
    /// </summary>
    private IPassWordStrengh _passwordStrengh;
    private ILinkLabel _lnkRetrievePsw;
    private ICheckBox _chkSavePsw;
    private ICheckBox _chkAutoLogon;
    private IButton _btnModifyPsw;

    private IGroupBox _groupBoxDetail;
    private ILabel _lblRealName;
    private ILabel _lblGender;
    private ILabel _lblNationality;
    private ILabel _lblProvince;
    private ILabel _lblPasswordQuestion;
    private ILabel _lblPasswordAnswer;
    private ILabel _lblIdCardNo;
    private ILabel _lblPostAddress;
    private ILabel _lblPostalcode;
    private ILabel _lblMobileNo;
    private ILabel _lblPhoneNo;
    private ILabel _lblBirthday;
    private ILabel _lblMsn;
    private ILabel _lblHomePage;
    private ILabel _lblQQ;
    private ILabel _lblOccupation;
    private ILabel _lblEduDegree;
    private ITextBox _txtRealNameInfo;
    private IRadioButton _rdiMale;
    private IRadioButton _rdiFamale;
    private ITextBox _txtNationalityInfo;
    private ITextBox _txtProvinceInfo;
    private ITextBox _txtPasswordQuestionInfo;
    private ITextBox _txtPasswordAnswerInfo;
    private ITextBox _txtIdCardNoInfo;
    private ITextBox _txtPostAddressInfo;
    private ITextBox _txtPostalcodeInfo;
    private ITextBox _txtMobileNoInfo;
    /// <summary>
    /// Holds the part of the phone number before the dash, while _txtPhoneNoInfo holds the part
    /// after it. SetUserInfo splits the stored number between the two and AddData joins them again.
    /// </summary>
    private ITextBox _txtPhoneNo;
    private ITextBox _txtPhoneNoInfo;
    private IDateTimePicker _pckBirthdayInfo;
    private ITextBox _txtMsnInfo;
    private ITextBox _txtHomePageInfo;
    private ITextBox _txtQQInfo;
    private ITextBox _txtOccupationInfo;
    private ITextBox _txtEduDegreeInfo;

    private IGroupBox _groupBoxTopic;
    /// <summary>
    /// Topics that are available but not chosen. Its items move to and from _lstCurrentTopic
    /// through the Add and Delete buttons.
    /// </summary>
    private IListView _lstAllTopic;
    /// <summary>
    /// Topics the user has chosen. GenerateTopicCode reads its item texts in order to build the
    /// topic string that is sent.
    /// </summary>
    private IListView _lstCurrentTopic;
    private ILabel _labelTopic;
    private IButton _btnAdd;
    private IButton _btnDelete;

    private ILabel _lblMsg;
    private IButton _btnApply;
    private IButton _btnOK;
    private IButton _btnCancel;
    /// <summary>
    /// Snapshot of the form built by AddData. ModifyDetail reads it to fill the request, and
    /// UpdateComplete saves it to local config once the server accepts.
    /// </summary>
    private Config.User _userInfor = new Config.User();
    /// <summary>
    /// Set to false before a send and to true after ModifyDetail has handed the command to the
    /// controller. UpdateComplete uses it to choose between saving the whole snapshot and saving
    /// only the basic login settings.
    /// </summary>
    private bool _succeed;

    /// <summary>
    /// Set only by OnControlChanged. Nothing in this class clears it after an update is sent.
    /// </summary>
    private bool _hasChanged;


    /// <summary>
    /// Raised from OnDialogClosed after the window closes, so an owner can drop its reference to
    /// this form.
    /// </summary>
    public event EventHandler DialogClosing;
    #endregion

    #region Constructor
    /// <summary>
    /// constructor
    /// </summary>
    public UserInfoModifyForm()
    {
      // Both services come from the shared status manager singleton. They must be in place before
      // InitializeComponent, because that method needs the factory.
      _clientController = UserStatusMgr.Instance.ClientController;
      _iUIFactory = UserStatusMgr.Instance.IUIFactory;

      // Order matters: the controls must exist before InitializeUI sets their text, and before
      // InitializeData disables them and sends the request.
      InitializeComponent();
      InitializeUI();
      InitializeData();
    }
    #endregion


    #region Callback from UI

    /// <summary>
    /// Apply user information changes
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event args</param>
    private void OnBtnApplyClick(object sender, EventArgs e)
    {
      // Apply is disabled at once so it cannot be clicked twice. OnControlChanged turns it back on
      // after any later edit.
      try
      {
        _btnApply.Enabled = false;
        UpdateUserInfo();
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }

    }

    private void OnBtnCancelClick (object sender, EventArgs e)
    {
      try
      {
       
        // Only closes the window. Edits that have not been applied are dropped, and the Closed
        // event still raises DialogClosing.
        _userInfoModifyForm.Close();
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }
    }

    private void OnBtnOkClick(object sender, EventArgs e)
    {
      try
      {
        // The update command is sent and the window closes without waiting for the reply. The
        // success or failure box comes later from UpdateComplete.
        _btnOK.Enabled = false;
        UpdateUserInfo();
        _userInfoModifyForm.Close();
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }

     
    }

    private void OnBtnDeleteClick(object sender, EventArgs e)
    {
      try
      {
        // MultiSelect is false on both lists, so at most one item can be selected and index 0 is
        // that item.
        if (_lstCurrentTopic.SelectedItems.Count == 0)
        {
          return;
        }
        ListViewItem item = _lstCurrentTopic.SelectedItems[0];
        // The item is removed before it is added, because a ListViewItem can belong to only one
        // list at a time. The moved item goes to the end of the other list and is selected there.
        _lstCurrentTopic.Items.Remove(item);
        _lstAllTopic.Items.Add(item);
        // Selecting the item raises SelectedIndexChanged on the target list, and
        // OnLstAllSelectedChanged then clears the selection in the list the item came from.
        _lstAllTopic.Items[_lstAllTopic.Items.Count - 1].Selected = true;
        _lstAllTopic.Focus();
        // Moving a topic counts as an edit, so the next Apply or OK sends the update.
        OnControlChanged(sender, e);
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }
      
    }

    private void OnBtnAddClick(object sender, EventArgs e)
    {
      try
      {
        if (_lstAllTopic.SelectedItems.Count == 0)
        {
          return;
        }
        ListViewItem item = _lstAllTopic.SelectedItems[0];
        _lstAllTopic.Items.Remove(item);
        _lstCurrentTopic.Items.Add(item);
        _lstCurrentTopic.Items[_lstCurrentTopic.Items.Count - 1].Selected = true;
        _lstCurrentTopic.Focus();
        OnControlChanged(sender, e);
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }
     
    }

    private void OnRadioTopicClick(object sender, EventArgs e)
    {
      try
      {
        // The three group boxes share the same area, so each radio handler shows one box and hides
        // the other two.
        _groupBoxBasic.Hide();
        _groupBoxDetail.Hide();
        _groupBoxTopic.Show();
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }
     
    }

    private void OnRadioDetailClick(object sender, EventArgs e)
    {
      try
      {
        _groupBoxBasic.Hide();
        _groupBoxDetail.Show();
        _groupBoxTopic.Hide();
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }

    }

    private void OnRadioBaseicClick(object sender, EventArgs e)
    {
      try
      {
        _groupBoxBasic.Show();
        _groupBoxDetail.Hide();
        _groupBoxTopic.Hide();
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }

    }

    private void OnLnkRetrieveClick(object sender, EventArgs e)
    {
      try
      {
        UserStatusMgr.Instance.RetrievePsw();
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }
    }

    /// <summary>
    /// Attached to the field change events only at the end of SetUserInfo, and also called directly
    /// by the topic buttons.
    /// </summary>
    private void OnControlChanged (object sender, EventArgs e)
    {
      try
      {
        _btnApply.Enabled = true;
        _hasChanged = true;
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }


    }

    private void OnDialogClosed(object sender, EventArgs e)
    {
      try
      {
        // The null check skips raising the event when no owner has subscribed.
        if (DialogClosing != null)
        {
          DialogClosing(this, EventArgs.Empty);
        }
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }

    }

    private void OnTxtNewPasswordTextChanged(object sender, EventArgs e)
    {
      try
      {
        // The account name is passed as well as the password, so the strength meter can take the
        // user name into account.
        _passwordStrengh.ShowStrengh(_textBoxPassWordC.Text, _textBoxUserAccount.Text);
        // The confirm box is enabled once the new password has more than 6 characters, for example
        // 7. It starts disabled in InitializeComponent.
        if (_textBoxPassWordC.Text.Length > 6)
        {
          _textBoxPswAffirm.Enabled = true;
        }
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }
    }

    /// <summary>
    /// Called with the account-info reply, which may come on a worker thread. When it does,
    /// SetUserInfo is queued onto the window's thread with BeginInvoke. Otherwise SetUserInfo runs
    /// directly.
    /// </summary>
    private void OnGetWorkerDoWork(Hashtable hash)
    {
      try
      {
        if (!_userInfoModifyForm.InvokeRequired)
        {
          SetUserInfo(hash);
        }
        else
        {
          GetCompleteDelegate invoke = SetUserInfo;
          _userInfoModifyForm.BeginInvoke(invoke, new object[] {hash});
        }
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }
     
    }

    /// <summary>
    /// Completion handler for the update command. It takes only the "code" entry and hands it to
    /// UpdateComplete on the window's thread.
    /// </summary>
    private void OnUpdateWorkerDoWork (Hashtable hash)
    {
      try
      {
        string code = hash["code"] as string;
        if (!_userInfoModifyForm.InvokeRequired)
        {
          UpdateComplete(code);
        }
        else
        {
          UpdateCompleteDelegate invoke = UpdateComplete;
          _userInfoModifyForm.BeginInvoke(invoke, new object[] { code });
        }
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }
    }

    private void OnModifyWorkerDoWork(Hashtable hash)
    {
      try
      {
        string code = hash["code"] as string;
        // Any code other than "200" returns at once, before touching the UI. The comparison
        // ignores case.
        if (!code.Equals("200", StringComparison.OrdinalIgnoreCase))
        {
          return;
        }
        if (!_userInfoModifyForm.InvokeRequired)
        {
          ModifyDetail();
        }
        else
        {
          ModifyCompleteDelegate invoke = ModifyDetail;
          _userInfoModifyForm.BeginInvoke(invoke);
        }
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }
    }
    #endregion

    #region InitializeComponent

    /// <summary>
    /// Creates every control through the factory by key, sets list modes, tab order and password
    /// masking, wires the click and selection handlers and nests the controls in their panels. The
    /// detail and topic boxes are hidden here, so only the basic box is visible at first. The field
    /// change handlers are not attached here; SetUserInfo attaches them.
    /// </summary>
    private void InitializeComponent()
    {
      //----------------------------------------------
      // Create UI
      //----------------------------------------------
      _userInfoModifyForm = _iUIFactory.CreateCompactWindow("compact-win-modify");
      _panelSelect = _iUIFactory.CreatePanel("panel-select");
      _radioBasic = _iUIFactory.CreateRadioButton("radiobutton-basic");
      _radioDetail = _iUIFactory.CreateRadioButton("radiobutton-detail");
      _radioTopic = _iUIFactory.CreateRadioButton("radiobutton-topic");

      _groupBoxBasic = _iUIFactory.CreateGroupBox("groupbox-basic");
      _labelEmail = _iUIFactory.CreateLabel("label-email");
      _labelUserName = _iUIFactory.CreateLabel("label-name");
      _labelPswAffirm = _iUIFactory.CreateLabel("label-confirm");
      _labelPassWordOld = _iUIFactory.CreateLabel("label-password-o");
      _labelPassWordNew = _iUIFactory.CreateLabel("label-password-c");
      
      _textBoxUserAccount = _iUIFactory.CreateTextBox("textbox-name");
      _textBoxPassWordO = _iUIFactory.CreateTextBox("textbox-password-o");
      _textBoxPassWordC = _iUIFactory.CreateTextBox("textbox-password-c");
      _textBoxPswAffirm = _iUIFactory.CreateTextBox("textbox-confirm");
      _textBoxEmail = _iUIFactory.CreateTextBox("textbox-email");

      _passwordStrengh = _iUIFactory.CreatePassWordStrengh("password-strengh");
      _lnkRetrievePsw = _iUIFactory.CreateLinkLabel("linklabel-retrieve");
      _chkSavePsw = _iUIFactory.CreateCheckBox("checkbox-save-psw");
      _chkAutoLogon = _iUIFactory.CreateCheckBox("checkbox-auto-logon");
      _btnModifyPsw = _iUIFactory.CreateButton("button-modify-psw");
      
      _groupBoxDetail = _iUIFactory.CreateGroupBox("groupbox-detail");
      _lblRealName = _iUIFactory.CreateLabel("label-1");
      _lblGender = _iUIFactory.CreateLabel("label-2");
      _lblNationality = _iUIFactory.CreateLabel("label-3");
      _lblProvince = _iUIFactory.CreateLabel("label-4");
      _lblPasswordQuestion = _iUIFactory.CreateLabel("label-5");
      _lblPasswordAnswer = _iUIFactory.CreateLabel("label-6");
      _lblIdCardNo = _iUIFactory.CreateLabel("label-7");
      _lblPostAddress = _iUIFactory.CreateLabel("label-8");
      _lblPostalcode = _iUIFactory.CreateLabel("label-9");
      _labelNickName = _iUIFactory.CreateLabel("label-10");
      _lblMobileNo = _iUIFactory.CreateLabel("label-11");
      _lblPhoneNo = _iUIFactory.CreateLabel("label-12");
      _lblBirthday = _iUIFactory.CreateLabel("label-13");
      _lblMsn = _iUIFactory.CreateLabel("label-14");
      _lblHomePage = _iUIFactory.CreateLabel("label-15");
      _lblQQ = _iUIFactory.CreateLabel("label-16");
      _lblOccupation = _iUIFactory.CreateLabel("label-17");
      _lblEduDegree = _iUIFactory.CreateLabel("label-18");

      _txtRealNameInfo = _iUIFactory.CreateTextBox("textbox-1");
      _rdiMale = _iUIFactory.CreateRadioButton("radio-male");
      _rdiFamale = _iUIFactory.CreateRadioButton("radio-famale");
      _txtNationalityInfo = _iUIFactory.CreateTextBox("textbox-3");
      _txtProvinceInfo = _iUIFactory.CreateTextBox("textbox-4");
      _txtPasswordQuestionInfo = _iUIFactory.CreateTextBox("textbox-5");
      _txtPasswordAnswerInfo = _iUIFactory.CreateTextBox("textbox-6");
      _txtIdCardNoInfo = _iUIFactory.CreateTextBox("textbox-7");
      _txtPostAddressInfo = _iUIFactory.CreateTextBox("textbox-8");
      _txtPostalcodeInfo = _iUIFactory.CreateTextBox("textbox-9");
      _textBoxNickName = _iUIFactory.CreateTextBox("textbox-10");
      _txtMobileNoInfo = _iUIFactory.CreateTextBox("textbox-11");
      _txtPhoneNo = _iUIFactory.CreateTextBox("textbox-12-1");
      _txtPhoneNoInfo = _iUIFactory.CreateTextBox("textbox-12");
      _pckBirthdayInfo = _iUIFactory.CreateDateTimePicker("textbox-13");
      _txtMsnInfo = _iUIFactory.CreateTextBox("textbox-14");
      _txtHomePageInfo = _iUIFactory.CreateTextBox("textbox-15");
      _txtQQInfo = _iUIFactory.CreateTextBox("textbox-16");
      _txtOccupationInfo = _iUIFactory.CreateTextBox("textbox-17");
      _txtEduDegreeInfo = _iUIFactory.CreateTextBox("textbox-18");

      _groupBoxTopic = _iUIFactory.CreateGroupBox("groupbox-topic");
      _lstAllTopic = _iUIFactory.CreateListView("listview-all");
      _lstCurrentTopic = _iUIFactory.CreateListView("listview-current");
      _btnAdd = _iUIFactory.CreateButton("button-add");
      _btnDelete = _iUIFactory.CreateButton("button-delete");
      _labelTopic = _iUIFactory.CreateLabel("label-topic");

      _lblMsg = _iUIFactory.CreateLabel("label-msg");
      _btnOK = _iUIFactory.CreateButton("button-ok");
      _btnCancel = _iUIFactory.CreateButton("button-cancel");
      _btnApply = _iUIFactory.CreateButton("button-apply");

      _lstAllTopic.View = View.List;
      _lstCurrentTopic.View = View.List;
      _lstCurrentTopic.MultiSelect = false;
      _lstAllTopic.MultiSelect = false;
      _lstAllTopic.SelectedIndexChanged += OnLstAllSelectedChanged;
      _lstCurrentTopic.SelectedIndexChanged += OnLstCurrentSelectedChanged;

      _panelSelect.AddChild(_radioBasic);
      _panelSelect.AddChild(_radioDetail);
      _panelSelect.AddChild(_radioTopic);

      _radioBasic.Click += OnRadioBaseicClick;
      _radioDetail.Click += OnRadioDetailClick;
      _radioTopic.Click += OnRadioTopicClick;

      _btnAdd.TabIndex = 16;
      _btnAdd.Click += OnBtnAddClick;

      _btnDelete.TabIndex = 17;
      _btnDelete.Click += OnBtnDeleteClick;

      _btnOK.TabIndex = 16;
      _btnOK.Click += OnBtnOkClick;

      _btnCancel.TabIndex = 17;
      _btnCancel.Click += OnBtnCancelClick;

      _btnApply.TabIndex = 16;
      _btnApply.Click += OnBtnApplyClick;
      _btnApply.Enabled = false;

      _rdiMale.Checked = true;
      
      _textBoxPassWordC.TextChanged += OnTxtNewPasswordTextChanged;
      _textBoxPswAffirm.Enabled = false;


      _textBoxPassWordC.UseSystemPasswordChar = true;
      _textBoxPassWordO.UseSystemPasswordChar = true;
      _textBoxPswAffirm.UseSystemPasswordChar = true;

      _btnModifyPsw.Click += OnBtnModifyPswClick;

      _groupBoxBasic.AddChild(_lblMsg);
      _groupBoxBasic.AddChild(_labelEmail);
      _groupBoxBasic.AddChild(_labelUserName);
      _groupBoxBasic.AddChild(_textBoxUserAccount);
      _groupBoxBasic.AddChild(_textBoxEmail);
      _groupBoxBasic.AddChild(_chkSavePsw);
      _groupBoxBasic.AddChild(_chkAutoLogon);
      _groupBoxBasic.AddChild(_btnModifyPsw);
      _groupBoxBasic.TabIndex = 20;

      _groupBoxDetail.AddChild(_txtRealNameInfo);
      _groupBoxDetail.AddChild(_textBoxNickName);
      _groupBoxDetail.AddChild(_pckBirthdayInfo);
      _groupBoxDetail.AddChild(_rdiMale);
      _groupBoxDetail.AddChild(_rdiFamale);
      _groupBoxDetail.AddChild(_txtOccupationInfo);
      _groupBoxDetail.AddChild(_txtEduDegreeInfo);
      _groupBoxDetail.AddChild(_txtNationalityInfo);
      _groupBoxDetail.AddChild(_txtProvinceInfo);
      _groupBoxDetail.AddChild(_txtIdCardNoInfo);
      _groupBoxDetail.AddChild(_txtQQInfo);
      _groupBoxDetail.AddChild(_txtMsnInfo);
      _groupBoxDetail.AddChild(_txtHomePageInfo);
      _groupBoxDetail.AddChild(_txtPhoneNo);
      _groupBoxDetail.AddChild(_txtPhoneNoInfo);
      _groupBoxDetail.AddChild(_txtMobileNoInfo);
      _groupBoxDetail.AddChild(_txtPostAddressInfo);
      _groupBoxDetail.AddChild(_txtPostalcodeInfo);
      _groupBoxDetail.AddChild(_lblMobileNo);
      _groupBoxDetail.AddChild(_lblNationality);
      _groupBoxDetail.AddChild(_lblOccupation);
      _groupBoxDetail.AddChild(_lblMsn);
      _groupBoxDetail.AddChild(_lblPhoneNo);
      _groupBoxDetail.AddChild(_lblPostAddress);
      _groupBoxDetail.AddChild(_lblPostalcode);
      _groupBoxDetail.AddChild(_labelNickName);
      _groupBoxDetail.AddChild(_lblProvince);
      _groupBoxDetail.AddChild(_lblQQ);
      _groupBoxDetail.AddChild(_lblRealName);
      _groupBoxDetail.AddChild(_lblEduDegree);
      _groupBoxDetail.AddChild(_lblGender);
      _groupBoxDetail.AddChild(_lblHomePage);
      _groupBoxDetail.AddChild(_lblIdCardNo);
      _groupBoxDetail.AddChild(_lblBirthday);
      _groupBoxDetail.Hide();

      _groupBoxTopic.AddChild(_labelTopic);
      _groupBoxTopic.AddChild(_btnAdd);
      _groupBoxTopic.AddChild(_btnDelete);
      _groupBoxTopic.AddChild(_lstAllTopic);
      _groupBoxTopic.AddChild(_lstCurrentTopic);
      _groupBoxTopic.Hide();

      _userInfoModifyForm.AddChild(_panelSelect);
      _userInfoModifyForm.AddChild(_groupBoxBasic);
      _userInfoModifyForm.AddChild(_btnOK);
      _userInfoModifyForm.AddChild(_btnCancel);
      _userInfoModifyForm.AddChild(_btnApply);
      _userInfoModifyForm.AddChild(_groupBoxDetail);
      _userInfoModifyForm.AddChild(_groupBoxTopic);

      _userInfoModifyForm.Closed += OnDialogClosed;
      _userInfoModifyForm.TopMost = true;
      _userInfoModifyForm.SetTheme();
    }

    /// <summary>
    /// Opens the separate password dialog. This form does not read back anything from it.
    /// </summary>
    private void OnBtnModifyPswClick(object sender, EventArgs e)
    {
      try
      {
        ModifyPswDlg modifyPswForm = new ModifyPswDlg();
        modifyPswForm.ShowDlg();
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }

    }
    /// <summary>
    /// The two selection handlers clear each other's list, so at most one list holds a selection
    /// and the Add and Delete buttons each act on their own side only.
    /// </summary>
    private void OnLstCurrentSelectedChanged (object sender, EventArgs e)
    {
      try
      {
        _lstAllTopic.SelectedItems.Clear();
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }
    }
    private void OnLstAllSelectedChanged(object sender, EventArgs e)
    {
      try
      {
        _lstCurrentTopic.SelectedItems.Clear();
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }
    }
    #endregion

    #region InitializeUI

    /// <summary>
    /// apply resource
    /// </summary>
    private void InitializeUI()
    {
      // Every caption except the password button's comes from the UI string resources. That one
      // caption is a literal.
      _radioBasic.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_UserInfo");
      _radioDetail.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Detail");
      _radioTopic.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Attention");
      _labelUserName.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Account");
      _labelNickName.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_NickName");
      _labelEmail.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Email");
      _labelPassWordOld.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Password");
      _labelPassWordNew.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "Modify_NewPassword");
      _labelPswAffirm.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Confirm");
      _labelTopic.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Topic");

      _lblRealName.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_RealName");
      _lblGender.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Gender");
      _lblNationality.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Nationality");
      _lblProvince.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Province");
      _lblPasswordQuestion.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Question");
      _lblPasswordAnswer.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Anwser");
      _lblIdCardNo.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Id");
      _lblPostAddress.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_PostAddress");
      _lblPostalcode.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_PostNo");
      _lblMobileNo.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_MobilePhone");
      _lblPhoneNo.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Phone");
      _lblBirthday.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Birthday");
      _lblMsn.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_MSN");
      _lblHomePage.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_HomePage");
      _lblQQ.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_QQ");
      _lblOccupation.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Occupation");
      _lblEduDegree.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_EduDegree");
      _rdiMale.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Male");
      _rdiFamale.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Female");
      
      _btnModifyPsw.Text = "修改密码";
      _lnkRetrievePsw.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "Modify_Retrieve");
      _chkAutoLogon.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "Modify_AutoLogon");
      _chkSavePsw.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "Modify_SavePassword");

      _btnAdd.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Add");
      _btnDelete.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "UserInfo_Delete");

      _btnApply.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "Modify_Apply");
      _btnOK.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "Modify_Modify");
      _btnCancel.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "Modify_Cancel");
      _userInfoModifyForm.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "Modify_Title");

      // The account name shows the current user and is read-only, as is the email. Both are filled
      // in later or shown for display only.
      _textBoxUserAccount.Text = UserStatusMgr.Instance.CurrentUserName;
      _textBoxUserAccount.Enabled = false;
      _textBoxEmail.Enabled = false;

      _groupBoxBasic.Show();
      _radioBasic.Checked = true;

      // Only the values of the care-information dictionary are added as item text. SetUserInfo
      // later removes from this list every topic whose text matches one the user already has.
      foreach (KeyValuePair<string, string> dic in ClientConfigrationMgr.Instance.ClientSettingMgr.UserCareInformation)
      {
        _lstAllTopic.Items.Add(dic.Value);
      }
    }
    #endregion

    #region Public Method

    /// <summary>
    /// show user information modify form
    /// </summary>
    public void ShowDlg()
    {
      // Shows the window without blocking, so control returns to the caller at once.
      _userInfoModifyForm.Show();
    }

    /// <summary>
    /// active form
    /// </summary>
    public void ActiveDlg()
    {
      // Lets a caller that already holds this form bring its window back to the front instead of
      // opening a second one.
      _userInfoModifyForm.BringToFront();
      _userInfoModifyForm.Activate();

    }
    #endregion

    #region private Method

    /// <summary>
    /// initialize data
    /// </summary>
    private void InitializeData()
    {

      // Tabs, Apply and OK stay disabled until SetUserInfo gets a successful reply. On a failed
      // reply they stay disabled and only Cancel is usable.
      _radioBasic.Enabled = false;
      _radioDetail.Enabled = false;
      _radioTopic.Enabled = false;
      _panelSelect.Enabled = false;
      _btnApply.Enabled = false;
      _btnOK.Enabled = false;

      _lblMsg.Text = ResUtil.GetString(ResEnum.VelleRaStatusManagerUIString, "Modify_Msg");

      // The save-password and auto-logon boxes come from local config for the current user, not
      // from the server reply.
      Config.UserBasic userBasic = UserStatusMgr.Instance.ConfigMgr.GetUserInfo(UserStatusMgr.Instance.CurrentUserName).UserBasic;
      this._chkAutoLogon.Checked = userBasic.AutoLogon;
      this._chkSavePsw.Checked = userBasic.SavePsw;
      

      string productVersion = UserStatusMgr.Instance.CurrentVersion;
      if (productVersion == null)
      {
        // A missing version is sent as an empty string rather than null.
        productVersion = string.Empty;
      }

      //----------------------------------------------
      //request server to get user information
      //----------------------------------------------
      AppCommandArgs hash = new AppCommandArgs();
      hash.AddData("version", productVersion);
      AppCommand cmd = new AppCommand(this, AppCommandID.cmdGetAccountInfo, hash);
      // The completion handler is attached to the command after it has been passed to the
      // controller.
      _clientController.Send(cmd);

      cmd.SetCompleteSyncHandler(OnGetWorkerDoWork);
    }

    /// <summary>
    /// Set user information
    /// </summary>
    private void SetUserInfo(Hashtable hash)
    {
      // Runs on the UI thread. It reads "code" and, when the code is "200", reads the Result in
      // "res".
      try
      {
        string errCode = hash["code"] as string;
        // A failed lookup shows the mapped error text and returns before any handler is attached,
        // so the form stays read-only.
        if (!errCode.Equals("200", StringComparison.OrdinalIgnoreCase))
        {
          IMessageBox msgBox = _iUIFactory.CreateMessageBox("msgbox1");
          msgBox.Show("获取用户信息失败", ResUtil.GetErrorMessage(errCode), MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        Result result = hash["res"] as Result;

        _textBoxEmail.Text = result.UserAccount.Email;
        _textBoxNickName.Text = result.UserAccount.NickName;
        _txtEduDegreeInfo.Text = result.UserAccount.EduDegree;
        _txtHomePageInfo.Text = result.UserAccount.HomePage;
        _txtIdCardNoInfo.Text = result.UserAccount.IdCardNo;
        _txtMobileNoInfo.Text = result.UserAccount.MobileNo;
        _txtMsnInfo.Text = result.UserAccount.Msn;
        _txtNationalityInfo.Text = result.UserAccount.Nationality;
        _txtOccupationInfo.Text = result.UserAccount.Occupation;
        // The female radio is checked only when Gender equals the same literal that AddData writes
        // for female. Any other value leaves male checked, as set in InitializeComponent.
        _rdiFamale.Checked = result.UserAccount.Gender == "女";
        // This sentinel birthday string is shown as an empty picker instead of as a date.
        if (result.UserAccount.Birthday == "9999-12-31")
        {
          _pckBirthdayInfo.Text = string.Empty;
        }
        else
        {
          _pckBirthdayInfo.Text = result.UserAccount.Birthday;
        }
        
        string tel = result.UserAccount.PhoneNo;
        // A number such as "010-1234" splits into "010" for the prefix box and "1234" for the
        // number box. A number without a dash goes entirely into the number box.
        if (tel.Contains("-"))
        {
          string[] sArry = result.UserAccount.PhoneNo.Split(new Char[]{'-'} );
          _txtPhoneNo.Text = sArry[0];
          _txtPhoneNoInfo.Text = sArry[1];

        }
        else
        {
          _txtPhoneNoInfo.Text = tel;
        }
        
        _txtPostAddressInfo.Text = result.UserAccount.PostAddress;
        _txtPostalcodeInfo.Text = result.UserAccount.Postalcode;
        _txtProvinceInfo.Text = result.UserAccount.Province;
        _txtQQInfo.Text = result.UserAccount.Qq;
        _txtRealNameInfo.Text = result.UserAccount.RealName;

        string topic = result.UserAccount.Topic;
        // Topics come as one '#'-separated string. For "A#B", "A" and "B" are each added to the
        // current list and removed from the all-topics list by exact text match.
        string[] arr = topic.Split('#');
        foreach (string str in arr)
        {
          _lstCurrentTopic.Items.Add(str);

          foreach (ListViewItem item in _lstAllTopic.Items)
          {
            if (item.Text == str)
            {
              _lstAllTopic.Items.Remove(item);
            }
          }
        }

        _radioBasic.Enabled = true;
        _radioDetail.Enabled = true;
        _radioTopic.Enabled = true;
        _panelSelect.Enabled = true;
        _btnApply.Enabled = true;
        _btnCancel.Enabled = true;
        _btnOK.Enabled = true;

        _lblMsg.Text = string.Empty;

        // The change handlers are attached only after every field has been filled, so the
        // assignments above do not set _hasChanged.
        _chkAutoLogon.CheckedChanged += OnControlChanged;
        _chkSavePsw.CheckedChanged += OnControlChanged;
        _rdiFamale.CheckedChanged += OnControlChanged;
        _rdiMale.CheckedChanged += OnControlChanged;
        _textBoxEmail.TextChanged += OnControlChanged;
        _textBoxNickName.TextChanged += OnControlChanged;
        _textBoxPassWordC.TextChanged += OnControlChanged;
        _textBoxPassWordO.TextChanged += OnControlChanged;
        _textBoxPswAffirm.TextChanged += OnControlChanged;
        _textBoxUserAccount.TextChanged += OnControlChanged;
        _pckBirthdayInfo.TextChanged += OnControlChanged;
        _txtEduDegreeInfo.TextChanged += OnControlChanged;
        _txtHomePageInfo.TextChanged += OnControlChanged;
        _txtIdCardNoInfo.TextChanged += OnControlChanged;
        _txtMobileNoInfo.TextChanged += OnControlChanged;
        _txtMsnInfo.TextChanged += OnControlChanged;
        _txtNationalityInfo.TextChanged += OnControlChanged;
        _txtOccupationInfo.TextChanged += OnControlChanged;
        _txtPasswordAnswerInfo.TextChanged += OnControlChanged;
        _txtPasswordQuestionInfo.TextChanged += OnControlChanged;
        _txtPhoneNo.TextChanged += OnControlChanged;
        _txtPhoneNoInfo.TextChanged += OnControlChanged;
        _txtPostAddressInfo.TextChanged += OnControlChanged;
        _txtPostalcodeInfo.TextChanged += OnControlChanged;
        _txtProvinceInfo.TextChanged += OnControlChanged;
        _txtQQInfo.TextChanged += OnControlChanged;
        _txtRealNameInfo.TextChanged += OnControlChanged;

        _lnkRetrievePsw.Click += OnLnkRetrieveClick;
      }
      catch (Exception ex)
      {
        BrinovikTrace.Error(ex.ToString());
      }
     
    }

    /// <summary>
    /// collect user information from the controls
    /// </summary>
    private void AddData()
    {
      // Rebuilds the snapshot from scratch on each call. The basic part takes the name and
      // password from the status manager and the two check boxes. The detail part takes the
      // on-screen fields, with gender stored as one of two literals.
      string male = string.Empty;
      _userInfor.UserDetail = new UserDetail();
      _userInfor.UserBasic = new UserBasic();
      if (_rdiMale.Checked)
      {
        male = "男";
      }
      else
      {
        male = "女";
      }
      _userInfor.UserBasic.Name = UserStatusMgr.Instance.CurrentUserName;
      _userInfor.UserBasic.Password = UserStatusMgr.Instance.CurrentPassword;
      _userInfor.UserBasic.SavePsw = this._chkSavePsw.Checked;
      _userInfor.UserBasic.AutoLogon = this._chkAutoLogon.Checked;
      _userInfor.UserDetail.NickName = _textBoxNickName.Text;
      _userInfor.UserDetail.Birthday = _pckBirthdayInfo.Text;
      _userInfor.UserDetail.EduDegree = _txtEduDegreeInfo.Text;
      _userInfor.UserDetail.Gender = male;
      _userInfor.UserDetail.HomePage = _txtHomePageInfo.Text;
      _userInfor.UserDetail.IdCardNo = _txtIdCardNoInfo.Text;
      _userInfor.UserDetail.MobileNo = _txtMobileNoInfo.Text;
      _userInfor.UserDetail.Msn = _txtMsnInfo.Text;
      _userInfor.UserDetail.Nationality = _txtNationalityInfo.Text;
      _userInfor.UserDetail.Occupation = _txtOccupationInfo.Text;
      // Always joins the two phone boxes with a dash, so an empty prefix with "1234" gives
      // "-1234".
      _userInfor.UserDetail.PhoneNo = _txtPhoneNo.Text + "-" + _txtPhoneNoInfo.Text;
      _userInfor.UserDetail.PostAddress = _txtPostAddressInfo.Text;
      _userInfor.UserDetail.Postalcode = _txtPostalcodeInfo.Text;
      _userInfor.UserDetail.Province = _txtProvinceInfo.Text;
      _userInfor.UserDetail.Qq = _txtQQInfo.Text;
      _userInfor.UserDetail.RealName = _txtRealNameInfo.Text;
      
    }

    /// <summary>
    /// Entry point for both Apply and OK. It marks the send as not yet done, snapshots the fields
    /// and builds and sends the request.
    /// </summary>
    private void UpdateUserInfo()
    {
      // Nothing is sent unless a watched control changed after loading. Moving topics between the
      // lists also sets this flag.
      if (!_hasChanged)
      {
        return;
      }
      _succeed = false;

      AddData();
      ModifyDetail();
    }


    /// <summary>
    /// modify user detail information
    /// </summary>
    private void ModifyDetail()
    {
      //==================================================================================
      //修改资料
      //==================================================================================
      Brinovik.Platform.Share.GaldeVel.UpdateAccount.Request.Request req = new Brinovik.Platform.Share.GaldeVel.UpdateAccount.Request.Request();
      // Copies every detail field from the snapshot into a fresh request. Topic comes from the
      // current list and not from the snapshot.
      req.UserAccount = new Brinovik.Platform.Share.GaldeVel.UpdateAccount.Request.UserAccount();
      req.UserAccount.Birthday = _userInfor.UserDetail.Birthday;
      req.UserAccount.EduDegree = _userInfor.UserDetail.EduDegree;
      req.UserAccount.Gender = _userInfor.UserDetail.Gender;
      req.UserAccount.HomePage = _userInfor.UserDetail.HomePage;
      req.UserAccount.IdCardNo = _userInfor.UserDetail.IdCardNo;
      req.UserAccount.MobileNo = _userInfor.UserDetail.MobileNo;
      req.UserAccount.Msn = _userInfor.UserDetail.Msn;
      req.UserAccount.Nationality = _userInfor.UserDetail.Nationality;
      req.UserAccount.NickName = _userInfor.UserDetail.NickName;
      req.UserAccount.Occupation = _userInfor.UserDetail.Occupation;
      req.UserAccount.PhoneNo = _userInfor.UserDetail.PhoneNo;
      req.UserAccount.PostAddress = _userInfor.UserDetail.PostAddress;
      req.UserAccount.Postalcode = _userInfor.UserDetail.Postalcode;
      req.UserAccount.Province = _userInfor.UserDetail.Province;
      req.UserAccount.Qq = _userInfor.UserDetail.Qq;
      req.UserAccount.RealName = _userInfor.UserDetail.RealName;
      req.UserAccount.Topic = GenerateTopicCode();

      AppCommandArgs args = new AppCommandArgs();
      args.AddData("request", req);
      AppCommand cmdUpdateInfo = new AppCommand(this, AppCommandID.UpdateAccount, args);
      // Registers OnUpdateWorkerDoWork as the async completion handler before the command is sent.
      cmdUpdateInfo.SetCompleteAsyncHandler(OnUpdateWorkerDoWork);
      _clientController.Send(cmdUpdateInfo);

      // Set only after Send returns, so an exception thrown while building or sending leaves it
      // false.
      _succeed = true;
    }

    /// <summary>
    /// Joins the current topics with '#' and trims the outer separators. For example "A" and "B"
    /// give "A#B#", which trims to "A#B".
    /// </summary>
    private string GenerateTopicCode()
    {
      string result = string.Empty;
      foreach (ListViewItem item in _lstCurrentTopic.Items)
      {
        string temp = item.Text;
        result = result + temp + "#";
      }

      result = result.TrimStart('#').TrimEnd('#');
      // An empty topic list is sent as a single "#" rather than as an empty string.
      if (result == string.Empty)
      {
        result = "#";
      }
      return result;
    }

    /// <summary>
    /// Runs on the UI thread with the update's result code. Local config is written only when the
    /// code is "200".
    /// </summary>
    private void UpdateComplete(string result)
    {
      IMessageBox msgbox = _iUIFactory.CreateMessageBox("msgbox1");
      if (result.Equals("200", StringComparison.OrdinalIgnoreCase))
      {
        if (_succeed)
        {
          // When the request was fully sent, the whole snapshot, detail and basic, is merged into
          // the config and saved.
          UserStatusMgr.Instance.ConfigMgr.UpdateUserInfo(_userInfor);
          UserStatusMgr.Instance.ConfigMgr.Save();
        }
        else
        {
          // Otherwise only the name, password and the two login flags are written.
          UserStatusMgr.Instance.ConfigMgr.UpdateUserInfo(UserStatusMgr.Instance.CurrentUserName,
            this._userInfor.UserBasic.Password, this._userInfor.UserBasic.SavePsw, this._userInfor.UserBasic.AutoLogon);
          UserStatusMgr.Instance.ConfigMgr.Save();
        }
        msgbox.Show("用户信息修改成功", "用户信息修改成功", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        
      }
      else
      {
        // The error box text comes from the resource lookup of the returned code.
        msgbox.Show("用户信息修改失败", ResUtil.GetErrorMessage(result), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

    }
    #endregion

    #region delegate define
    /// <summary>
    /// The delegate types let BeginInvoke take the three completion methods with their parameter
    /// lists.
    /// </summary>
    private delegate void GetCompleteDelegate(Hashtable hash);
    private delegate void ModifyCompleteDelegate();
    private delegate void UpdateCompleteDelegate (string str);


    #endregion

  }
}
