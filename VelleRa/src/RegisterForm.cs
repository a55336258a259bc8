/*
 * Runs a user registration dialog whose window and controls all come from an IUIFactory.
 * InitializeComponent creates, nests and wires the controls, and InitializeUI fills in texts and
 * choices and requests the first verification image. Field edits run format checks and record the
 * results in the _succeed* flags, and CheckRegisterBtnIsEnable turns those flags into the register
 * button's enabled state. The account check and the registration go to the server as AppCommand
 * objects through PrimaryController. Their replies arrive in Hashtable callbacks, which post the
 * UI updates to the window's thread with BeginInvoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using VelleRa.Common;
using SolsaVio;
using VelleRa.ClientSetting;
using VelleRa.Base;

namespace VelleRa
{
    /// <summary>
    /// This class is not a Form itself. It wraps the ICompactWindow held in _registerForm, so
    /// callers use ShowDlg, ActiveDlg and DialogClosing instead of Form members.
    /// </summary>
    class RegisterForm
    {
        /// <summary>
        /// Raised by two handlers, each with this object as sender: OnFormClosing, attached to
        /// Closed, passes EventArgs.Empty, and OnRegisterDialogFormClosed, attached to FormClosed,
        /// passes the FormClosedEventArgs.
        /// </summary>
        public event EventHandler DialogClosing;

        #region 全局变量
        /// <summary>
        /// OnButtonSwitchClick toggles the window between this height and HeightMin. UpdateUI
        /// treats any height other than HeightMin as the expanded layout and shows the detail and
        /// topic group boxes.
        /// </summary>
        const int HeightMax = 570;
        /// <summary>
        /// InitializeUI sets this collapsed height, so the dialog opens showing only the basic
        /// account fields.
        /// </summary>
        const int HeightMin = 310;
        /// <summary>
        /// Caption of the switch button while the window is expanded; it offers the way back to the
        /// short form.
        /// </summary>
        const string TextMax = "简易注册";
        /// <summary>
        /// Caption of the switch button while the window is collapsed. The detail tab page also
        /// uses it as its title.
        /// </summary>
        const string TextMin = "更多信息";

        /// <summary>
        /// Creates every control, the window and the message boxes. The constructor takes it from
        /// UserStatusMgr before InitializeComponent needs it.
        /// </summary>
        IUIFactory _iUIFactory;

        /// <summary>
        /// Every server request in this class goes out through this controller as an AppCommand:
        /// verification images, account checks and the registration itself.
        /// </summary>
        PrimaryController _clientController;

        #region 创建界面控件

        /// 创建基本窗体
        ICompactWindow _registerForm;

        /// 创建用户基本信息的Group控件
        IGroupBox _groupBoxUserInfo;

        /// 创建账户的标签
        ILabel _labelUserName;

        ///创建邮箱的标签
        ILabel _labelEmail;

        /// 创建密码的标签
        ILabel _labelPassWord;

        /// 创建确认密码的标签
        ILabel _labelPswConfirm;

        /// 创建验证文本的标签
        ILabel _labelValidate;

        /// 创建用户名的文本框
        ITextBox _textBoxUserAccount;

        /// 创建邮箱的文本框
        ITextBox _textBoxEmail;

        /// 创建密码的文本框
        ITextBox _textBoxPassWord;

        /// 创建确认密码的文本框
        ITextBox _textBoxPswAffirm;

        /// 创建结果验证的文本框
        ITextBox _textBoxValidate;

        /// 创建验证码显示控件
        IPictureBox _pictureValidate;

        /// 创建表示帐号验证是否成功符号的PictureBox控件
        IPictureBox _picturePrmUser;

        /// 创建表示密码验证是否成功符号的PictureBox控件
        IPictureBox _picturePrmPassword;

        /// 创建表示验证码验证是否成功符号的PictureBox控件
        IPictureBox _picturePrmValidate;

        /// 创建表示邮件验证是否成功符号的PictureBox控件
        IPictureBox _picturePrmEmail;

        /// 创建表示密码安全回答是否设置成功的PictureBox控件
        IPictureBox _picturePrmPswAns;

        /// 创建表示密码安全提示问题是否设置成功的PictureBox控件
        IPictureBox _picturePrmPswQus;

        /// 创建表示帐号通过注册服务器检测后的信息显示的标签
        ILabel _labelPrmUser;

        /// 创建表示验证码是否正确的标签
        ILabel _labelPrmValidate;

        /// 创建表示确认密码是否正确的标签
        ILabel _labelPrmPswAffirm;

        /// 创建一个刷新验证码的按钮
        ILinkLabel _linkLabelChange;


        /// 创建密码强度显示控件
        IPassWordStrengh _passwordStrengh;

        /// 创建选择板
        ITabControl _tabSwitch;

        /// 创建更多信息板
        ITabPage _pageDetail;

        /// 创建关心话题板
        ITabPage _pageTopic;

        /// 创建用户详细信息的Group控件
        IGroupBox _groupBoxDetail;

        /// 真实姓名的标签
        ILabel _lblRealName;

        /// 用户昵称的标签
        ILabel _labelNickName;

        /// 性别的标签
        ILabel _lblGender;

        /// 国籍的标签
        ILabel _lblNationality;

        /// 省份的标签
        ILabel _lblProvince;

        /// 密码提示问题
        ILabel _lblPasswordQuestion;

        /// 密码的安全回答
        ILabel _lblPasswordAnswer;

        /// 身份证的标签
        ILabel _lblIdCardNo;

        /// 邮寄地址的标签
        ILabel _lblPostAddress;

        /// 邮政编码的标签
        ILabel _lblPostalcode;

        /// 手机的标签
        ILabel _lblMobileNo;

        /// 电话的标签
        ILabel _lblPhoneNo;

        /// 出生年月的标签
        ILabel _lblBirthday;

        /// MSN的标签
        ILabel _lblMsn;

        /// 个人主页的标签
        ILabel _lblHomePage;

        /// QQ的标签
        ILabel _lblQQ;

        /// 职业的标签
        ILabel _lblOccupation;

        /// 学历的标签
        ILabel _lblEduDegree;

        /// 创建真实姓名的文本框
        ITextBox _txtRealNameInfo;

        /// 创建用户昵称的文本框
        ITextBox _textBoxNickName;

        /// 创建男的单选按钮
        IRadioButton _rdiMale;

        /// 创建女的单选按钮
        IRadioButton _rdiFamale;

        /// 创建国籍的文本框
        ITextBox _txtNationalityInfo;

        /// 创建省份的文本框
        ITextBox _txtProvinceInfo;

        /// 创建密码帮助问题的下拉框
        IComboBox _cmbPasswordQuestionInfo;

        /// 创建密码安全回答的文本框
        ITextBox _txtPasswordAnswerInfo;

        /// 创建身份证的文本框
        ITextBox _txtIdCardNoInfo;

        /// 创建邮寄地址的文本框
        ITextBox _txtPostAddressInfo;

        /// 创建邮政编码的文本框
        ITextBox _txtPostalcodeInfo;

        /// 创建手机的文本框
        ITextBox _txtMobileNoInfo;

        /// 创建电话区号的文本框
        ITextBox _txtPhoneNo;

        /// 创建电话的文本框
        ITextBox _txtPhoneNoInfo;

        /// 创建出生日期的日期选择控件
        IDateTimePicker _pckBirthdayInfo;

        /// 创建MSN的文本框
        ITextBox _txtMsnInfo;

        /// 创建HOMEPAGE的文本框
        ITextBox _txtHomePageInfo;

        /// 创建QQ的文本框
        ITextBox _txtQQInfo;

        /// 创建职业的文本框
        ITextBox _txtOccupationInfo;

        /// 创建学历的文本框
        ITextBox _txtEduDegreeInfo;

        /// 创建关注话题的Group控件
        IGroupBox _groupBoxAttention;

        /// 全部可供选择的话题的listview
        IListView _lstAllTopic;

        /// 已经选择话题的listview
        IListView _lstCurrentTopic;

        /// 关心话题的标签
        ILabel _labelTopic;

        /// 添加按钮
        IButton _btnAdd;

        /// 删除按钮
        IButton _btnDelete;

        /// 创建用户注册面板
        IPanel _panelSwitch;

        /// 是否接受协议按钮
        ICheckBox _chkReady;

        /// 查看注册协议
        ILinkLabel _lnklblProtocol;

        /// 切换按钮
        IButton _btbSwitch;

        /// 注册按钮
        IButton _btnOK;

        /// 取消按钮
        IButton _btnCancel;

        /// 提示框
        ToolTip _tip = null;
        #endregion

        #region 检查填写是否正确的属性

        /// 表示用户账号是否填写正确
        bool _succeedUserName = false;

        /// 表示用户密码是否填写正确
        bool _succeedPassword = false;

        /// 表示用户Email是否填写正确
        bool _succeedEmail = false;

        /// 表示用户是否勾选『接受注册协议』
        bool _succeedReady = false;

        /// 表示用户填写的密码安全回答是否正确
        bool _succeedAnswer = false;

        /// 表示用户选择的密码安全问题是否正确
        bool _succeedQuestion = false;

        #endregion

        #region 注册时需使用的变量

        /// 提交的用户信息用的变量
        private UserStatusManager.Config.User _userInfor = new UserStatusManager.Config.User();

        private string _checkCode = string.Empty;

        #endregion

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public RegisterForm()
        {
            // The controller and factory must be set first. InitializeComponent builds every
            // control through the factory, and InitializeUI sends a command through the
            // controller.
            _clientController = UserStatusMgr.Instance.ClientController;

            _iUIFactory = UserStatusMgr.Instance.IUIFactory;

            // Must run before InitializeUI, which sets texts and items on the controls created
            // here.
            InitializeComponent();

            InitializeUI();

            // Subscribed after InitializeComponent so the handler attaches to the window it
            // created. The handler relays the close to DialogClosing.
            _registerForm.Closed += new EventHandler(OnFormClosing);
        }

        #endregion

        #region Form事件

        /// <summary>
        /// 窗体关闭
        /// </summary>
        void OnFormClosing(object sender, EventArgs e)
        {
            // Exceptions thrown by DialogClosing subscribers are caught and logged, so they do not
            // propagate out of the window's close.
            try
            {
                // The event is null when nobody has subscribed, and invoking it then would throw.
                if (DialogClosing != null)
                {
                    DialogClosing(this, EventArgs.Empty);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region 界面事件

        /// <summary>
        /// 密码输入完毕后
        /// </summary>
        void OnTextBoxPasswordLeave(object sender, EventArgs e)
        {
            // Full validation runs only when focus leaves the box. The per-keystroke handler skips
            // the length check, so partial typing is not flagged as too short.
            try
            {
                // An empty box is not checked when focus leaves. The missing password is reported
                // by CheckEnable when the user submits.
                if (_textBoxPassWord.Text != string.Empty)
                {
                    // The length must be 6 to 32 characters. On failure CheckStringFormat clears
                    // _succeedPassword through ref and shows a cross, and this handler returns
                    // without refreshing the button.
                    if (!CheckStringFormat(_textBoxPassWord,
                        _labelPrmPswAffirm,
                        _picturePrmPassword,
                        "您的密码长度不足6位",
                        "您的密码长度大于32位",
                        "请您输入密码",
                        ref _succeedPassword))
                        return;
                    // CheckIllegalChar receives its flag by value, so the caller clears
                    // _succeedPassword itself and then refreshes the button.
                    if (!CheckIllegalChar(_textBoxPassWord,
                        _labelPrmPswAffirm,
                        _picturePrmPassword,
                        _succeedPassword))
                    {
                        _succeedPassword = false;
                        CheckRegisterBtnIsEnable();
                        return;
                    }

                    // With show false, a mismatch with the confirmation only clears
                    // _succeedPassword and shows no message, because the confirmation may not be
                    // typed yet.
                    CheckUserPassword(false);

                    CheckRegisterBtnIsEnable();
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 输入密码时
        /// </summary>
        void OnTextBoxPassWordTextChanged(object sender, EventArgs e)
        {
            try
            {
                // Each keystroke first removes the previous verdict, so an old tick or message
                // does not stay on screen.
                _picturePrmPassword.Image = null;
                _labelPrmPswAffirm.Text = string.Empty;
                // Characters are checked on every change, but length is not; that check waits for
                // OnTextBoxPasswordLeave.
                if (!CheckIllegalChar(_textBoxPassWord,
                    _labelPrmPswAffirm,
                    _picturePrmPassword,
                    _succeedPassword))
                {
                    _succeedPassword = false;
                    CheckRegisterBtnIsEnable();
                    return;
                }

                String password = _textBoxPassWord.Text.Trim();
                String confirm = _textBoxPswAffirm.Text.Trim();
                // The confirmation box is enabled only once the trimmed password has at least 6
                // characters. For example, "abc12" keeps it disabled and "abc123" enables it;
                // focus is then returned to the password box.
                if (password != string.Empty && password.Length >= 6)
                {
                    _textBoxPswAffirm.Enabled = true;
                    _textBoxPassWord.Focus();
                }
                else
                {
                    _textBoxPswAffirm.Enabled = false;
                }

                // The strength display rates the password together with the current account text,
                // passed as the second argument.
                _passwordStrengh.ShowStrengh(password, _textBoxUserAccount.Text);

                // Re-checks the match with the confirmation without showing a message. A change to
                // the password can therefore both set and clear _succeedPassword.
                CheckUserPassword(false);
                CheckRegisterBtnIsEnable();
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 确认密码输入完毕后
        /// </summary>
        void OnTextBoxAffirmLeave(object sender, EventArgs e)
        {
            try
            {
                // Mirrors OnTextBoxPasswordLeave for the confirmation box. Both share the same
                // prompt label, the same picture and the _succeedPassword flag.
                if (_textBoxPswAffirm.Text != string.Empty)
                {
                    if (!CheckStringFormat(_textBoxPswAffirm,
                        _labelPrmPswAffirm,
                        _picturePrmPassword,
                        "您的密码长度不足6位",
                        "您的密码长度大于32位",
                        "请您输入密码",
                        ref _succeedPassword))
                        return;
                    if (!CheckIllegalChar(_textBoxPswAffirm,
                        _labelPrmPswAffirm,
                        _picturePrmPassword,
                        _succeedPassword))
                    {
                        _succeedPassword = false;
                        CheckRegisterBtnIsEnable();
                        return;
                    }

                    // show is true here: leaving the confirmation box is the point where a
                    // mismatch is reported on screen.
                    CheckUserPassword(true);

                    CheckRegisterBtnIsEnable();
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 输入确认密码时
        /// </summary>
        void OnTextBoxAffirmTextChanged(object sender, EventArgs e)
        {
            try
            {
                // Both boxes share this indicator, so typing in the confirmation also hides a
                // verdict that was shown for the password box.
                _picturePrmPassword.Image = null;
                _labelPrmPswAffirm.Text = string.Empty;
                if (!CheckIllegalChar(_textBoxPswAffirm,
                    _labelPrmPswAffirm,
                    _picturePrmPassword,
                    _succeedPassword))
                {
                    _succeedPassword = false;
                    CheckRegisterBtnIsEnable();
                    return;
                }

                // Re-checks without a message, so the tick appears as soon as both boxes hold the
                // same non-blank text.
                CheckUserPassword(false);
                CheckRegisterBtnIsEnable();
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 当用户名输入完毕后
        /// </summary>
        void OnTextBoxUserNameLeave(object sender, EventArgs e)
        {
            try
            {
                string userAccount = _textBoxUserAccount.Text;

                if (userAccount != string.Empty)
                {
                    // The checks run in order: first letter, then length 6 to 32, then characters.
                    // Each failure writes its own message to _labelPrmUser and stops, so only the
                    // first problem is shown.
                    if (!CheckLetterStart(_textBoxUserAccount.Text))
                        return;

                    if (!CheckStringFormat(_textBoxUserAccount,
                        _labelPrmUser,
                        _picturePrmUser,
                        "您的帐号不足6位",
                        "您的帐号大于32位",
                        "请您输入帐号",
                        ref _succeedUserName))
                        return;

                    if (!CheckIllegalChar(_textBoxUserAccount,
                        _labelPrmUser,
                        _picturePrmUser, _succeedUserName))
                        return;

                    // The account is sent to the server only after all local checks pass. This
                    // waiting text stays until CheckCompleted replaces it.
                    _labelPrmUser.Text = "正在检查用户名有效性，请稍后...";
                    // The check is asynchronous. The server's reply reaches OnCheckWorkerDoWork
                    // and is applied on the UI thread by CheckCompleted.
                    CheckAccount(userAccount);

                    CheckRegisterBtnIsEnable();
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 当用户名改变后
        /// </summary>
        void OnTextBoxUserNameTextChanged(object sender, EventArgs e)
        {
            try
            {
                // Any edit cancels an earlier server confirmation, so the name must be checked
                // again when focus leaves before it counts.
                _picturePrmUser.Image = null;
                _labelPrmUser.Text = string.Empty;
                _succeedUserName = false;

                // Only quick local checks run per keystroke; the length and availability checks
                // wait until focus leaves the box.
                if (!CheckLetterStart(_textBoxUserAccount.Text))
                    return;

                if (!CheckIllegalChar(_textBoxUserAccount,
                    _labelPrmUser,
                    _picturePrmUser, _succeedUserName))
                    return;

                // _succeedUserName was just cleared, so this call always leaves the register
                // button disabled.
                CheckRegisterBtnIsEnable();
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 当邮箱地址输入完毕后
        /// </summary>
        void OnTextBoxEmailLeave(object sender, EventArgs e)
        {
            try
            {

                string pattern = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

                string email = _textBoxEmail.Text;
                // Empty input is not marked here; CheckEnable reports a missing address when the
                // user submits.
                if (email != string.Empty)
                {

                    // A mismatch returns before the button refresh. The button is already
                    // disabled, because the last text change cleared _succeedEmail.
                    if (!System.Text.RegularExpressions.Regex.IsMatch(email, pattern))
                    {
                        _picturePrmEmail.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
                        _succeedEmail = false;
                        return;
                    }
                    _picturePrmEmail.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_tick");
                    _succeedEmail = true;

                    CheckRegisterBtnIsEnable();
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 当Email地址改变时
        /// </summary>
        void OnTextBoxEmailTextChanged(object sender, EventArgs e)
        {
            try
            {
                // Validation waits until focus leaves the box. An edit only removes the earlier
                // verdict and disables the register button.
                _picturePrmEmail.Image = null;

                _succeedEmail = false;

                CheckRegisterBtnIsEnable();
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Second close relay, attached to FormClosed in InitializeComponent. It passes the
        /// FormClosedEventArgs through to DialogClosing subscribers.
        /// </summary>
        private void OnRegisterDialogFormClosed(Object sender, FormClosedEventArgs e)
        {
            try
            {
                if (DialogClosing != null)
                {
                    DialogClosing(this, e);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnTxtPswansChanged(object sender, EventArgs e)
        {
            try
            {
                // Any non-blank answer counts as valid. Whitespace-only text such as "   " trims
                // to length 0 and gets a cross.
                if (_txtPasswordAnswerInfo.Text.Trim().Length == 0)
                {
                    _succeedAnswer = false;

                    _picturePrmPswAns.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
                }
                else
                {
                    _succeedAnswer = true;

                    _picturePrmPswAns.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_tick");
                }

                // The answer flag does not affect CheckRegisterBtnIsEnable, but CheckEnable still
                // requires it when the user submits.
                CheckRegisterBtnIsEnable();
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnTextBoxUserPassWordEnter(object sender, EventArgs e)
        {
            try
            {
                // Shows the password hint when the box gets focus. ShowToolTip attaches text only
                // while the box is empty.
                ShowToolTip();
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnTextBoxUserPassWordMouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Hovering the mouse shows the same hint as focusing the box.
                ShowToolTip();
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnLinkLabelChangeLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Requests a new verification image from the server. The reply reaches
                // OnGetValidateWorkerDoWork through the completion handler set on the command.
                AppCommand cmd = new AppCommand(this, AppCommandId.CreateVCode, AppCommandArgs.Empty);
                _clientController.Send(cmd);

                cmd.SetCompleteSyncHandler(OnGetValidateWorkerDoWork);

                // Refreshes the button from the current flags; a new verification code does not
                // change any flag.
                CheckRegisterBtnIsEnable();
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 当点击注册按钮时
        /// </summary>
        void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // CheckEnable requires all six flags, including the three that
                // CheckRegisterBtnIsEnable ignores. It shows one message that lists every failure.
                if (!CheckEnable())
                {
                    return;
                }
                // Disabled while the request is being sent, so another click cannot send the
                // registration twice. RegisterComplete re-enables it on failure.
                _btnOK.Enabled = false;

                // Each attempt creates new UserBasic and UserDetail objects, so values from an
                // earlier failed attempt are replaced, not merged.
                _userInfor.UserBasic = new UserStatusManager.Config.UserBasic();
                _userInfor.UserDetail = new UserStatusManager.Config.UserDetail();

                _userInfor.UserBasic.Name = _textBoxUserAccount.Text;
                _userInfor.UserBasic.Password = _textBoxPassWord.Text;
                _userInfor.UserBasic.Email = _textBoxEmail.Text;

                // Gender depends only on the male radio button: if it is not checked, the female
                // value is used.
                string strgender = string.Empty;
                if (_rdiMale.Checked)
                {
                    strgender = "男";
                }
                else
                {
                    strgender = "女";
                }

                _userInfor.UserDetail.NickName = _textBoxNickName.Text;
                // Stores the picker's Text, a display string, not a date value.
                _userInfor.UserDetail.Birthday = _pckBirthdayInfo.Text;
                _userInfor.UserDetail.EduDegree = _txtEduDegreeInfo.Text;
                _userInfor.UserDetail.Gender = strgender;
                _userInfor.UserDetail.HomePage = _txtHomePageInfo.Text;
                _userInfor.UserDetail.IdCardNo = _txtIdCardNoInfo.Text;
                _userInfor.UserDetail.MobileNo = _txtMobileNoInfo.Text;
                _userInfor.UserDetail.Msn = _txtMsnInfo.Text;
                _userInfor.UserDetail.Nationality = _txtNationalityInfo.Text;
                _userInfor.UserDetail.Occupation = _txtOccupationInfo.Text;
                _userInfor.UserDetail.PasswordAnwser = _txtPasswordAnswerInfo.Text;
                _userInfor.UserDetail.PasswordQuestion = _cmbPasswordQuestionInfo.Text;
                // Area code and number are joined with "-". For example, "010" and "12345678" give
                // "010-12345678", and two empty boxes give just "-".
                _userInfor.UserDetail.PhoneNo = _txtPhoneNo.Text + "-" + _txtPhoneNoInfo.Text;
                _userInfor.UserDetail.PostAddress = _txtPostAddressInfo.Text;
                _userInfor.UserDetail.Postalcode = _txtPostalcodeInfo.Text;
                _userInfor.UserDetail.Province = _txtProvinceInfo.Text;
                _userInfor.UserDetail.Qq = _txtQQInfo.Text;
                _userInfor.UserDetail.RealName = _txtRealNameInfo.Text;
                // Topics from the selected list are joined into one "#"-separated string.
                _userInfor.UserDetail.Topic = GenerateTopicCode();

                // This comparison uses trimmed text, so "abc123 " and "abc123" pass here, even
                // though CheckUserPassword compares the untrimmed text.
                if (_textBoxPassWord.Text.Trim() != _textBoxPswAffirm.Text.Trim())
                {
                    _picturePrmPassword.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
                    _labelPrmPswAffirm.Text = "您两次输入的密码不一致";
                    _succeedPassword = false;
                    return;
                }

                // _userInfor keeps these values after sending. RegisterComplete reads it again to
                // save the user and set the logon credentials.
                Register(_userInfor);
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 当点击取消按钮时
        /// </summary>
        void OnButtonCancelClick(object sender, EventArgs e)
        {
            try
            {
                // Also reached through Escape, because InitializeComponent sets this button as
                // CancelButton. Closing raises DialogClosing through both close handlers.
                _registerForm.Close();
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 点击添加话题按钮
        /// </summary>
        private void OnButtonAddClick(object sender, EventArgs e)
        {
            try
            {
                // MultiSelect is off on both lists, so only the first selected item can be
                // selected. With nothing selected, nothing moves.
                if (_lstAllTopic.SelectedItems.Count == 0) return;
                ListViewItem item = _lstAllTopic.SelectedItems[0];
                // The item is removed before it is added because a ListViewItem can belong to only
                // one ListView at a time.
                _lstAllTopic.Items.Remove(item);
                _lstCurrentTopic.Items.Add(item);
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 点击删除话题按钮
        /// </summary>
        private void OnButtonDeleteClick(object sender, EventArgs e)
        {
            try
            {
                // Reverse move. The returned item is appended to the end of the full list, not put
                // back at its old position.
                if (_lstCurrentTopic.SelectedItems.Count == 0) return;
                ListViewItem item = _lstCurrentTopic.SelectedItems[0];
                _lstCurrentTopic.Items.Remove(item);
                _lstAllTopic.Items.Add(item);
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnLnkLblProtocolClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The configured protocol path is taken as relative to the executable's directory.
                string protocol = ClientConfigrationMgr.Instance.ClientSettingMgr.UserProtocolLocalPath;
                string filePath = ClientStaticDefine.GetExeDirectory() + "\\" + protocol;
                // A missing file is reported in the factory's message box, and no process is
                // started.
                if (!System.IO.File.Exists(filePath))
                {
                    _iUIFactory.CreateMessageBox("msgbox1").Show("提示", "用户注册协议不存在,请修复程序！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return;
                }
                // Opens the file with the program the shell associates with it. A failure goes to
                // the catch below, which logs it and shows a standard MessageBox.
                System.Diagnostics.Process.Start(filePath);
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                MessageBox.Show("打开用户注册协议失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnButtonSwitchClick(object sender, EventArgs e)
        {
            try
            {
                // Toggles the height: 570 becomes 310, and any other height, including 310,
                // becomes 570. UpdateUI then shows or hides the groups and re-centres the window.
                _registerForm.Height = (_registerForm.Height == HeightMax) ? HeightMin : HeightMax;
                UpdateUI();
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 当用户选中是否阅读用户协议框的时候
        /// </summary>
        private void OnCheckBoxReadyChecked(object sender, EventArgs e)
        {
            try
            {
                // The agreement flag is checked by CheckEnable; CheckRegisterBtnIsEnable does not
                // use it.
                _succeedReady = this._chkReady.Checked;

                CheckRegisterBtnIsEnable();
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region 异步方法的回调函数

        /// <summary>
        /// 获得验证码图片
        /// </summary>
        private void OnGetValidateWorkerDoWork(Hashtable hash)
        {
            try
            {
                // The reply carries the image under the key "RoamImage". If the entry is missing,
                // the current picture stays unchanged.
                object o = hash["RoamImage"];
                if (o == null) return;
                Image image = ((RoamImage)o).GetImage();
                // The callback may run off the UI thread, so the update is posted to the window's
                // thread with BeginInvoke, which does not wait for it to finish.
                if (_pictureValidate.InvokeRequired)
                {
                    _registerForm.BeginInvoke(new GetValidateComplateDelegate(GetValidateComplete), image);
                }
                else
                {
                    GetValidateComplete(image);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 检查输入的帐号是否可用
        /// </summary>
        private void OnCheckWorkerDoWork(Hashtable hash)
        {
            try
            {
                // The server status is read as a string under the key "code"; CheckCompleted
                // treats "200" as available.
                string result = (string)hash["code"];
                if (_picturePrmUser.InvokeRequired)
                {
                    // Posts the result to the window's thread because CheckCompleted changes
                    // controls.
                    _registerForm.BeginInvoke(new CheckComplateDelegate(CheckCompleted), result);
                }
                else
                {
                    CheckCompleted(result);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 注册异步处理完毕后
        /// </summary>
        private void OnRegisterWorkerDoWork(Hashtable hash)
        {
            try
            {
                // Uses the same "code" key as the account check. RegisterComplete acts on it on
                // the UI thread.
                string result = (string)hash["code"];
                if (_btnOK.InvokeRequired)
                {
                    _registerForm.BeginInvoke(new RegisterComplateDelegate(RegisterComplete), result);
                }
                else
                {
                    RegisterComplete(result);
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region Dialog的公开方法

        public void ShowDlg()
        {
            // Shows the window and brings it to the front. The window is already TopMost from
            // InitializeComponent.
            _registerForm.Show();
            _registerForm.BringToFront();
        }

        public void ActiveDlg()
        {
            // For a dialog that is already open: it activates the existing window and brings it
            // forward instead of making a new one.
            _registerForm.Activate();
            _registerForm.BringToFront();
        }

        #endregion

        #region Dialog的私有方法

        /// <summary>
        /// 注册
        /// </summary>
        private void Register(UserStatusManager.Config.User user)
        {
            // Copies the collected User into the request field by field. The verification code
            // comes straight from its text box, not from _userInfor.
            Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request.Request request =
                new Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request.Request();

            request.UserAccount = new Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request.UserAccount();
            request.ValidateCode = new Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request.ValidateCode();

            request.UserAccount.Birthday = user.UserDetail.Birthday;
            request.UserAccount.EduDegree = user.UserDetail.EduDegree;
            request.UserAccount.Email = user.UserBasic.Email;
            request.UserAccount.Gender = user.UserDetail.Gender;
            request.UserAccount.HomePage = user.UserDetail.HomePage;
            request.UserAccount.IdCardNo = user.UserDetail.IdCardNo;
            request.UserAccount.MobileNo = user.UserDetail.MobileNo;
            request.UserAccount.Msn = user.UserDetail.Msn;
            request.UserAccount.Name = user.UserBasic.Name;
            request.UserAccount.Nationality = user.UserDetail.Nationality;
            request.UserAccount.NickName = user.UserDetail.NickName;
            request.UserAccount.Occupation = user.UserDetail.Occupation;
            request.UserAccount.Password = user.UserBasic.Password;
            request.UserAccount.PasswordAnswer = user.UserDetail.PasswordAnwser;
            request.UserAccount.PasswordQuestion = user.UserDetail.PasswordQuestion;
            request.UserAccount.PhoneNo = user.UserDetail.PhoneNo;
            request.UserAccount.PostAddress = user.UserDetail.PostAddress;
            request.UserAccount.Postalcode = user.UserDetail.Postalcode;
            request.UserAccount.Province = user.UserDetail.Province;
            request.UserAccount.Qq = user.UserDetail.Qq;
            request.UserAccount.RealName = user.UserDetail.RealName;
            request.UserAccount.Topic = user.UserDetail.Topic;

            request.ValidateCode.Value = _textBoxValidate.Text;

            AppCommandArgs cmdArgs = new AppCommandArgs();
            // The request object is sent under the key "request".
            cmdArgs.AddData("request", request);

            AppCommand cmd = new AppCommand(this, AppCommandID.cmdRegisterAccount, cmdArgs);
            // The server reply arrives asynchronously in OnRegisterWorkerDoWork.
            cmd.SetCompleteAsyncHandler(OnRegisterWorkerDoWork);
            _clientController.Send(cmd);
        }

        /// <summary>
        /// 检查帐号
        /// </summary>
        private void CheckAccount(string userAccount)
        {
            AppCommandArgs cmdArgs = new AppCommandArgs();
            // Sends the raw account text under the key "userAccount"; the reply comes back through
            // OnCheckWorkerDoWork.
            cmdArgs.AddData("userAccount", userAccount);

            AppCommand cmd = new AppCommand(this, AppCommandID.cmdCheckAccount, cmdArgs);
            cmd.SetCompleteAsyncHandler(OnCheckWorkerDoWork);
            _clientController.Send(cmd);
        }

        /// <summary>
        /// 更新界面显示
        /// </summary>
        private void UpdateUI()
        {
            // Only the exact collapsed height counts as collapsed. Focus moves to the first field
            // of whichever layout is now shown.
            if (_registerForm.Height == HeightMin)
            {
                _textBoxUserAccount.Focus();
                _btbSwitch.Text = TextMin;
                _groupBoxAttention.Visible = false;
                _groupBoxDetail.Visible = false;
            }
            else
            {
                _txtRealNameInfo.Focus();
                _btbSwitch.Text = TextMax;
                _groupBoxAttention.Visible = true;
                _groupBoxDetail.Visible = true;
            }
            int screenHeight;
            int offsetY;
            int screenWidth;
            int offsetX;
            Rectangle rc = Screen.PrimaryScreen.WorkingArea;
            // Each offset is the distance from the window's centre to the working area's centre:
            // with h as half the area size, (Bottom - h - (h - Top)) / 2 equals (Top + Bottom) / 2
            // - h.
            screenHeight = rc.Height / 2;
            offsetY = (_registerForm.Bottom - screenHeight - (screenHeight - _registerForm.Top)) / 2;
            screenWidth = Screen.PrimaryScreen.WorkingArea.Width / 2;
            offsetX = (_registerForm.Right - screenWidth - (screenWidth - _registerForm.Left)) / 2;
            // Worked example: an area height of 1040 gives h = 520. A window at Top 100 with
            // height 310 has Bottom 410, so offsetY = (410 - 520 - 420) / 2 = -265. The new Y is
            // 365, which puts the window's centre at 520.
            _registerForm.Location = new Point(_registerForm.Location.X - offsetX, _registerForm.Location.Y - offsetY);
        }

        #endregion

        #region 初始化界面函数

        /// <summary>
        /// 初始化界面控件
        /// </summary>
        private void InitializeComponent()
        {
            _registerForm = _iUIFactory.CreateCompactWindow("compact-win-registerForm");

            _passwordStrengh = _iUIFactory.CreatePassWordStrengh("password-strengh");


            _groupBoxUserInfo = _iUIFactory.CreateGroupBox("groupbox-basic");

            _labelEmail = _iUIFactory.CreateLabel("label-email");
            _labelUserName = _iUIFactory.CreateLabel("label-name");
            _labelPswConfirm = _iUIFactory.CreateLabel("label-confirm");
            _labelValidate = _iUIFactory.CreateLabel("label-validater");
            _labelPassWord = _iUIFactory.CreateLabel("label-password");
            _textBoxUserAccount = _iUIFactory.CreateTextBox("textbox-name");
            _textBoxUserAccount.TabIndex = 1;
            _textBoxUserAccount.TextChanged += new EventHandler(OnTextBoxUserNameTextChanged);
            _textBoxUserAccount.Leave += new EventHandler(OnTextBoxUserNameLeave);
            _textBoxPassWord = _iUIFactory.CreateTextBox("textbox-password");
            _textBoxPassWord.TabIndex = 3;
            _textBoxPassWord.UseSystemPasswordChar = true;
            _textBoxPassWord.TextChanged += new EventHandler(OnTextBoxPassWordTextChanged);
            _textBoxPassWord.Leave += new EventHandler(OnTextBoxPasswordLeave);
            _textBoxPassWord.Enter += new EventHandler(OnTextBoxUserPassWordEnter);
            _textBoxPassWord.MouseEnter += new EventHandler(OnTextBoxUserPassWordMouseEnter);
            _textBoxPswAffirm = _iUIFactory.CreateTextBox("textbox-confirm");
            _textBoxPswAffirm.Enabled = false;
            _textBoxPswAffirm.TabIndex = 4;
            _textBoxPswAffirm.UseSystemPasswordChar = true;
            _textBoxPswAffirm.TextChanged += new EventHandler(OnTextBoxAffirmTextChanged);
            _textBoxPswAffirm.Leave += new EventHandler(OnTextBoxAffirmLeave);
            _textBoxValidate = _iUIFactory.CreateTextBox("textbox-validater");
            _textBoxValidate.TabIndex = 5;
            _textBoxEmail = _iUIFactory.CreateTextBox("textbox-email");
            _textBoxEmail.TabIndex = 2;
            _labelTopic = _iUIFactory.CreateLabel("label-topic");
            _labelTopic.TabIndex = 16;
            _btnAdd = _iUIFactory.CreateButton("button-add");
            _btnAdd.TabIndex = 16;
            _btnAdd.UseDefaultStyle = true;
            _btnAdd.Click += new EventHandler(OnButtonAddClick);
            _btnDelete = _iUIFactory.CreateButton("button-delete");
            _btnDelete.TabIndex = 17;
            _btnDelete.UseDefaultStyle = true;
            _btnDelete.Click += new EventHandler(OnButtonDeleteClick);
            _pictureValidate = _iUIFactory.CreatePictureBox("picturebox-v");
            _pictureValidate.TabIndex = 11;
            _pictureValidate.TabStop = false;
            _linkLabelChange = _iUIFactory.CreateLinkLabel("linklabel-validater");
            _linkLabelChange.TabIndex = 18;
            _linkLabelChange.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkLabelChangeLinkClicked);
            _picturePrmUser = _iUIFactory.CreatePictureBox("picturebox-name");
            _picturePrmUser.TabIndex = 13;
            _picturePrmUser.TabStop = false;
            _picturePrmPassword = _iUIFactory.CreatePictureBox("picturebox-password");
            _picturePrmPassword.TabIndex = 13;
            _picturePrmPassword.TabStop = false;
            _picturePrmValidate = _iUIFactory.CreatePictureBox("picturebox-validater");
            _picturePrmValidate.TabIndex = 13;
            _picturePrmValidate.TabStop = false;
            _picturePrmEmail = _iUIFactory.CreatePictureBox("picturebox-email");
            _picturePrmPswAns = _iUIFactory.CreatePictureBox("picturebox-pswans");
            _picturePrmPswQus = _iUIFactory.CreatePictureBox("picturebox-pswqus");
            _labelPrmUser = _iUIFactory.CreateLabel("label-prmname");
            _labelPrmUser.TabIndex = 14;
            _labelPrmValidate = _iUIFactory.CreateLabel("label-prmvalidate");
            _labelPrmValidate.TabIndex = 14;
            _labelPrmPswAffirm = _iUIFactory.CreateLabel("label-prmpassword");
            _labelPrmPswAffirm.TabIndex = 15;

            _tabSwitch = _iUIFactory.CreateTabControl("tabcontrol-switch");
            _pageDetail = _iUIFactory.CreateTabPage("tabpage-detail");
            _pageTopic = _iUIFactory.CreateTabPage("tabpage-topic");

            _groupBoxDetail = _iUIFactory.CreateGroupBox("groupbox-detail");

            _lblRealName = _iUIFactory.CreateLabel("label-1");
            _lblGender = _iUIFactory.CreateLabel("label-2");
            _lblNationality = _iUIFactory.CreateLabel("label-3");
            _lblProvince = _iUIFactory.CreateLabel("label-4");
            _lblPasswordQuestion = _iUIFactory.CreateLabel("label-question");
            _lblPasswordAnswer = _iUIFactory.CreateLabel("label-anwser");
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
            _rdiMale.Checked = true;
            _rdiFamale = _iUIFactory.CreateRadioButton("radio-famale");
            _txtNationalityInfo = _iUIFactory.CreateTextBox("textbox-3");
            _txtProvinceInfo = _iUIFactory.CreateTextBox("textbox-4");
            _cmbPasswordQuestionInfo = _iUIFactory.CreateComboBox("textbox-question");
            _txtPasswordAnswerInfo = _iUIFactory.CreateTextBox("textbox-anwser");
            _txtIdCardNoInfo = _iUIFactory.CreateTextBox("textbox-7");
            _txtPostAddressInfo = _iUIFactory.CreateTextBox("textbox-8");
            _txtPostalcodeInfo = _iUIFactory.CreateTextBox("textbox-9");
            _textBoxNickName = _iUIFactory.CreateTextBox("textbox-10");
            _txtMobileNoInfo = _iUIFactory.CreateTextBox("textbox-11");
            _txtPhoneNo = _iUIFactory.CreateTextBox("textbox-12-1");
            _txtPhoneNoInfo = _iUIFactory.CreateTextBox("textbox-12");
            _pckBirthdayInfo = _iUIFactory.CreateDateTimePicker("picker-13");
            _txtMsnInfo = _iUIFactory.CreateTextBox("textbox-14");
            _txtHomePageInfo = _iUIFactory.CreateTextBox("textbox-15");
            _txtQQInfo = _iUIFactory.CreateTextBox("textbox-16");
            _txtOccupationInfo = _iUIFactory.CreateTextBox("textbox-17");
            _txtEduDegreeInfo = _iUIFactory.CreateTextBox("textbox-18");


            _groupBoxAttention = _iUIFactory.CreateGroupBox("groupbox-topic");
            _lstAllTopic = _iUIFactory.CreateListView("listview-all");
            _lstAllTopic.View = System.Windows.Forms.View.List;
            _lstAllTopic.MultiSelect = false;
            _lstCurrentTopic = _iUIFactory.CreateListView("listview-current");
            _lstCurrentTopic.View = System.Windows.Forms.View.List;
            _lstCurrentTopic.MultiSelect = false;

            _labelEmail.TabIndex = 20;
            _cmbPasswordQuestionInfo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _textBoxEmail.TabIndex = 5;
            _textBoxEmail.TextChanged += new EventHandler(OnTextBoxEmailTextChanged);
            _textBoxEmail.Leave += new EventHandler(OnTextBoxEmailLeave);
            _picturePrmEmail.TabIndex = 13;
            _picturePrmEmail.TabStop = false;

            _panelSwitch = _iUIFactory.CreateSettingDlgPanel("panel-switch");
            _chkReady = _iUIFactory.CreateCheckBox("checkbox-agree");
            _lnklblProtocol = _iUIFactory.CreateLinkLabel("linklabel-protocal");


            _btnOK = _iUIFactory.CreateButton("button-register");
            _btnOK.TabIndex = 16;
            _btnOK.Click += new EventHandler(OnButtonOKClick);
            _btnCancel = _iUIFactory.CreateButton("button-cancel");
            _btnCancel.TabIndex = 17;
            _btnCancel.Click += new EventHandler(OnButtonCancelClick);
            _btbSwitch = _iUIFactory.CreateButton("button-switch");
            _btbSwitch.TabIndex = 16;
            _btbSwitch.Click += new EventHandler(OnButtonSwitchClick);


            _chkReady.TabIndex = 16;
            _chkReady.CheckedChanged += new EventHandler(OnCheckBoxReadyChecked);
            _lnklblProtocol.TabIndex = 17;
            _lnklblProtocol.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLnkLblProtocolClick);

            _txtPasswordAnswerInfo.TextChanged += new EventHandler(OnTxtPswansChanged);

            _cmbPasswordQuestionInfo.DropDownClosed += new EventHandler(OnCmbQuestionDropDownClosed);

            _groupBoxUserInfo.AddChild(_labelEmail);
            _groupBoxUserInfo.AddChild(_textBoxEmail);
            _groupBoxUserInfo.AddChild(_passwordStrengh);
            _groupBoxUserInfo.AddChild(_textBoxUserAccount);
            _groupBoxUserInfo.AddChild(_labelPrmValidate);
            _groupBoxUserInfo.AddChild(_labelUserName);
            _groupBoxUserInfo.AddChild(_labelPrmPswAffirm);
            _groupBoxUserInfo.AddChild(_labelPswConfirm);
            _groupBoxUserInfo.AddChild(_labelPrmUser);
            _groupBoxUserInfo.AddChild(_labelValidate);
            _groupBoxUserInfo.AddChild(_picturePrmValidate);
            _groupBoxUserInfo.AddChild(_labelPassWord);
            _groupBoxUserInfo.AddChild(_picturePrmEmail);
            _groupBoxUserInfo.AddChild(_picturePrmPassword);
            _groupBoxUserInfo.AddChild(_textBoxPassWord);
            _groupBoxUserInfo.AddChild(_picturePrmUser);
            _groupBoxUserInfo.AddChild(_textBoxPswAffirm);
            _groupBoxUserInfo.AddChild(_linkLabelChange);
            _groupBoxUserInfo.AddChild(_pictureValidate);
            _groupBoxUserInfo.AddChild(_picturePrmPswAns);
            _groupBoxUserInfo.AddChild(_picturePrmPswQus);
            _groupBoxUserInfo.AddChild(_textBoxValidate);
            _groupBoxUserInfo.AddChild(_lblPasswordAnswer);
            _groupBoxUserInfo.AddChild(_lblPasswordQuestion);
            _groupBoxUserInfo.AddChild(_txtPasswordAnswerInfo);
            _groupBoxUserInfo.AddChild(_cmbPasswordQuestionInfo);
            _groupBoxUserInfo.TabIndex = 20;

            _tabSwitch.Controls.Add(_pageDetail);
            _tabSwitch.Controls.Add(_pageTopic);

            _pageDetail.AddChild(_groupBoxDetail);
            _pageTopic.AddChild(_groupBoxAttention);

            _pageDetail.Text = TextMin;
            _pageTopic.Text = "关心话题";

            _groupBoxDetail.AddChild(_txtRealNameInfo);
            _groupBoxDetail.AddChild(_textBoxNickName);
            _groupBoxDetail.AddChild(_rdiMale);
            _groupBoxDetail.AddChild(_rdiFamale);
            _groupBoxDetail.AddChild(_txtOccupationInfo);
            _groupBoxDetail.AddChild(_txtNationalityInfo);
            _groupBoxDetail.AddChild(_txtProvinceInfo);
            _groupBoxDetail.AddChild(_txtQQInfo);
            _groupBoxDetail.AddChild(_txtMsnInfo);
            _groupBoxDetail.AddChild(_txtPhoneNo);
            _groupBoxDetail.AddChild(_txtPhoneNoInfo);
            _groupBoxDetail.AddChild(_txtPostAddressInfo);
            _groupBoxDetail.AddChild(_pckBirthdayInfo);
            _groupBoxDetail.AddChild(_txtEduDegreeInfo);
            _groupBoxDetail.AddChild(_txtIdCardNoInfo);
            _groupBoxDetail.AddChild(_txtHomePageInfo);
            _groupBoxDetail.AddChild(_txtMobileNoInfo);
            _groupBoxDetail.AddChild(_txtPostalcodeInfo);
            _groupBoxDetail.AddChild(_lblMobileNo);
            _groupBoxDetail.AddChild(_labelNickName);
            _groupBoxDetail.AddChild(_lblMsn);
            _groupBoxDetail.AddChild(_lblNationality);
            _groupBoxDetail.AddChild(_lblOccupation);
            _groupBoxDetail.AddChild(_lblPhoneNo);
            _groupBoxDetail.AddChild(_lblPostAddress);
            _groupBoxDetail.AddChild(_lblPostalcode);
            _groupBoxDetail.AddChild(_lblProvince);
            _groupBoxDetail.AddChild(_lblQQ);
            _groupBoxDetail.AddChild(_lblRealName);
            _groupBoxDetail.AddChild(_lblEduDegree);
            _groupBoxDetail.AddChild(_lblGender);
            _groupBoxDetail.AddChild(_lblHomePage);
            _groupBoxDetail.AddChild(_lblIdCardNo);
            _groupBoxDetail.AddChild(_lblBirthday);
            _groupBoxDetail.TabIndex = 20;

            _groupBoxAttention.AddChild(_labelTopic);
            _groupBoxAttention.AddChild(_btnAdd);
            _groupBoxAttention.AddChild(_btnDelete);
            _groupBoxAttention.AddChild(_lstAllTopic);
            _groupBoxAttention.AddChild(_lstCurrentTopic);
            _groupBoxAttention.TabIndex = 21;

            _panelSwitch.AddChild(_btnOK);
            _panelSwitch.AddChild(_btnCancel);
            _panelSwitch.AddChild(_btbSwitch);
            _panelSwitch.AddChild(_chkReady);
            _panelSwitch.AddChild(_lnklblProtocol);

            _registerForm.AddChild(_groupBoxUserInfo);
            _registerForm.AddChild(_panelSwitch);
            _registerForm.AddChild(_tabSwitch);

            _registerForm.FormClosed += OnRegisterDialogFormClosed;
            _registerForm.TopMost = true;

            _registerForm.CancelButton = _btnCancel;
            _registerForm.AcceptButton = _btnOK;

            _registerForm.SetTheme();
        }

        void OnCmbQuestionDropDownClosed(object sender, EventArgs e)
        {
            try
            {
                // The placeholder is item 0, added by InitializeUI. Choosing it clears the flag
                // and shows a cross; any other item sets the flag and shows a tick.
                if (_cmbPasswordQuestionInfo.Text.Equals("-请选择密码问题-", StringComparison.OrdinalIgnoreCase))
                {
                    _succeedQuestion = false;

                    _picturePrmPswQus.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
                }
                else
                {
                    _succeedQuestion = true;

                    _picturePrmPswQus.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_tick");
                }

                CheckRegisterBtnIsEnable();
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 初始化界面信息
        /// </summary>
        private void InitializeUI()
        {
            // Requests the first verification image as soon as the dialog is built. The reply
            // fills _pictureValidate through OnGetValidateWorkerDoWork.
            AppCommand cmd = new AppCommand(this, AppCommandId.CreateVCode, AppCommandArgs.Empty);
            _clientController.Send(cmd);

            cmd.SetCompleteSyncHandler(OnGetValidateWorkerDoWork);

            _labelUserName.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Account");
            _labelNickName.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_NickName");
            _labelEmail.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Email");
            _labelPassWord.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Password");
            _labelPswConfirm.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Confirm");
            _labelValidate.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Validater");
            _labelTopic.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Topic");
            _linkLabelChange.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Change");
            _labelPrmUser.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_PromptUser");

            _groupBoxUserInfo.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_UserInfo");
            _groupBoxAttention.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Attention");
            _groupBoxDetail.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Detail");
            _lblRealName.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_RealName");
            _lblGender.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Gender");
            _lblNationality.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Nationality");
            _lblProvince.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Province");
            _lblPasswordQuestion.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Question");
            _lblPasswordAnswer.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Anwser");
            _lblIdCardNo.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Id");
            _lblPostAddress.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_PostAddress");
            _lblPostalcode.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_PostNo");
            _lblMobileNo.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_MobilePhone");
            _lblPhoneNo.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Phone");
            _lblBirthday.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Birthday");
            _lblMsn.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_MSN");
            _lblHomePage.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_HomePage");
            _lblQQ.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_QQ");
            _lblOccupation.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Occupation");
            _lblEduDegree.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_EduDegree");
            _rdiMale.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Male");
            _rdiFamale.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Female");

            _btnOK.Text = ResUtil.GetString(ResEnum.REGISTER, "Register_Register");
            _btnCancel.Text = ResUtil.GetString(ResEnum.REGISTER, "Register_Cancel");
            _btnAdd.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Add");
            _btnDelete.Text = ResUtil.GetString(ResEnum.REGISTER, "UserInfo_Delete");
            _lnklblProtocol.Text = ResUtil.GetString(ResEnum.REGISTER, "Register_Protocol");
            _chkReady.Text = ResUtil.GetString(ResEnum.REGISTER, "Register_Ready");

            _registerForm.Text = ResUtil.GetString(ResEnum.REGISTER, "Register_Title");

            // The dialog starts collapsed. UpdateUI at the end then hides the detail groups and
            // centres the window for this height.
            _registerForm.Height = HeightMin;

            // Item 0 is the prompt entry, and the configured questions follow it. The DropDownList
            // style set in InitializeComponent keeps free text out of the box.
            _cmbPasswordQuestionInfo.Items.Add(ResUtil.GetString(ResEnum.REGISTER, "Register_Question"));
            _cmbPasswordQuestionInfo.Text = _cmbPasswordQuestionInfo.Items[0].ToString();
            QuestionItemCollection questions = ClientConfigrationMgr.Instance.ClientSettingMgr.PasswordPromptQuestion;
            foreach (QuestionItem item in questions)
            {
                _cmbPasswordQuestionInfo.Items.Add(item.QuestionName);
            }
            // Only each topic's value is shown, and GenerateTopicCode later sends these display
            // texts, not the keys.
            foreach (KeyValuePair<string, string> kl in ClientConfigrationMgr.Instance.ClientSettingMgr.UserCareInformation)
            {

                _lstAllTopic.Items.Add(kl.Value);
            }

            // Applies the collapsed layout and centres the window for its starting height.
            UpdateUI();
        }

        /// <summary>
        /// 初始化绘制
        /// </summary>
        private void InitPaint()
        {
        }

        #endregion

        #region 页面检查函数

        /// <summary>
        /// 检查是否填写正确，否则弹出提示框
        /// </summary>
        private bool CheckEnable()
        {
            // Each failed flag adds a numbered line and turns that field's indicator into a cross.
            // Numbering starts at 1 in check order, so a form missing the password and the e-mail
            // shows (1) and (2).
            bool flag = true;

            string goalChanged = "您有以下信息填写有误：";

            string shortGoal = string.Empty;
            int index = 1;

            if (!_succeedPassword)
            {
                flag = false;
                shortGoal = shortGoal + string.Format("({0}).{1}", (index++).ToString(), "您没有输入密码或两次输入的密码不一致\n");

                _picturePrmPassword.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
            }
            if (!_succeedUserName)
            {
                flag = false;
                shortGoal = shortGoal + string.Format("({0}).{1}", (index++).ToString(), "您没有输入帐号\n");

                _picturePrmUser.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
            }
            if (!_succeedAnswer)
            {
                flag = false;
                shortGoal = shortGoal + string.Format("({0}).{1}", (index++).ToString(), "您没有输入密码答案\n");

                _picturePrmPswAns.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
            }
            if (!_succeedQuestion)
            {
                flag = false;
                shortGoal = shortGoal + string.Format("({0}).{1}", (index++).ToString(), "您没有选择密码问题\n");

                _picturePrmPswQus.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
            }
            if (!_succeedEmail)
            {
                flag = false;
                shortGoal = shortGoal + string.Format("({0}).{1}", (index++).ToString(), "您没有输入电子邮件地址\n");

                _picturePrmEmail.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
            }
            if (!_succeedReady)
            {
                // Agreement has no indicator picture, so a failure here only adds a line to the
                // message.
                shortGoal = shortGoal + string.Format("({0}).{1}", (index++).ToString(), "您没有确认已阅读用户协议\n");

                flag = false;
            }

            if (!flag)
            {
                // After the message, the register button is re-enabled so the user can correct the
                // fields and try again.
                _iUIFactory.CreateMessageBox("msgbox1").Show("填写错误", goalChanged + "\n" + shortGoal, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _btnOK.Enabled = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查非法字符
        /// </summary>
        private bool CheckIllegalChar(ITextBox box, ILabel label, IPictureBox picture, bool succeed)
        {
            string str = box.Text;

            // CJK ideographs need a separate test because .NET's \w also matches them, so the
            // symbol test below would let them through.
            System.Text.RegularExpressions.Regex ch = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]");


            System.Text.RegularExpressions.Match splitStrings = ch.Match(str);


            if (splitStrings.Success)
            {
                label.Text = "输入的字符串不能包含中文";

                succeed = false;
                picture.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
                return false;
            }

            // Any character other than a word character, ".", "@" or "_" fails. For example,
            // "ab-12" fails on "-" and "ab.12" passes.
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"[^\w\.@_]"))
            {
                label.Text = "只能包含下列符号之一：@  . _";

                picture.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
                succeed = false;
                return false;
            }

            // On success the label and picture are cleared, which also removes an earlier message
            // shown through the same label.
            label.Text = string.Empty;
            picture.Image = null;

            return true;
        }

        /// <summary>
        /// 检查字母开头
        /// </summary>
        private bool CheckLetterStart(string str)
        {
            // Requires only the first character to be an ASCII letter; the other characters are
            // checked by CheckIllegalChar.
            string pattern = @"^[a-zA-Z].{0,}$";
            // Empty text passes, so clearing the box shows no error. For example, "a1" passes and
            // "1a" fails.
            if (!System.Text.RegularExpressions.Regex.IsMatch(str, pattern) && str != string.Empty)
            {
                _labelPrmUser.Text = "帐号必须是字母开头";

                _picturePrmUser.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
                _succeedUserName = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 用来检查输入的字符串长度是否符后特定需求
        /// </summary>
        /// <param name="box">输入的TextBox控件</param>
        /// <param name="label">提示控件</param>
        /// <param name="strShort">短文本提示</param>
        /// <param name="strLong">长文本提示</param>
        /// <param name="strEmpty">空文本提示</param>
        /// <returns>true or false</returns>
        private bool CheckStringFormat(ITextBox box, ILabel label, IPictureBox picture, string strShort, string strLong, string strEmpty, ref bool succeed)
        {
            // Lengths are counted on untrimmed text and must be 6 to 32 inclusive: 5 characters
            // fail as too short, 6 and 32 pass, and 33 fail as too long. Each failure clears the
            // caller's flag through ref; success leaves the flag unchanged.
            string str = box.Text;

            picture.Image = null;
            if (str == string.Empty)
            {
                label.Text = strEmpty;

                succeed = false;
                picture.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
                return false;
            }
            else
                if (str.Length < 6)
                {
                    label.Text = strShort;

                    succeed = false;
                    picture.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
                    return false;
                }
                else
                    if (str.Length > 32)
                    {
                        label.Text = strLong;

                        succeed = false;
                        picture.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
                        return false;
                    }

            label.Text = string.Empty;
            picture.Image = null;
            return true;
        }

        private string GenerateTopicCode()
        {
            // Joins the selected topics with "#": "A" and "B" give "A#B#", which is trimmed to
            // "A#B". With no topics the result is a single "#", not an empty string.
            string remind = string.Empty;

            foreach (ListViewItem item in this._lstCurrentTopic.Items)
            {
                string str = item.Text;
                remind = remind + str + "#";
            }

            // Trimming removes every leading and trailing "#", including any that are part of the
            // first or last topic's own text.
            remind = remind.TrimStart('#').TrimEnd('#');

            if (remind == string.Empty)
            {
                remind = "#";
            }
            return remind;
        }

        private void CheckUserPassword(bool show)
        {
            // Non-blank is judged on trimmed text but equality on raw text, so "abc123" and
            // "abc123 " do not match here.
            string pwd = _textBoxPassWord.Text.Trim();
            string cfm = _textBoxPswAffirm.Text.Trim();

            if (_textBoxPswAffirm.Text == _textBoxPassWord.Text && pwd != string.Empty && cfm != string.Empty)
            {
                _picturePrmPassword.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_tick");
                _labelPrmPswAffirm.Text = string.Empty;
                _succeedPassword = true;
            }
            else
            {
                // With show false, the indicator is left as it is; every caller that passes false
                // has cleared it just before.
                if (show)
                {
                    _picturePrmPassword.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");
                    _labelPrmPswAffirm.Text = "您两次输入的密码不一致";
                }
                _succeedPassword = false;
            }
        }

        /// <summary>
        /// 检查是否可以点击注册按钮
        /// </summary>
        private void CheckRegisterBtnIsEnable()
        {
            // Only the password, account and e-mail flags control the button; the answer, question
            // and agreement are checked later by CheckEnable.
            if (_succeedPassword && _succeedUserName && _succeedEmail)
            {
                _btnOK.Enabled = true;
            }
            else
            {
                _btnOK.Enabled = false;
            }
        }

        #endregion

        #region 异步消息完成处理函数

        /// <summary>
        /// 获得验证码图片完毕
        /// </summary>
        private void GetValidateComplete(Image image)
        {
            try
            {
                // The image is stretched to the box's size, whatever size the server sends.
                this._pictureValidate.Image = image;
                this._pictureValidate.SizeMode = PictureBoxSizeMode.StretchImage;
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 检查帐号完成
        /// </summary>
        private void CheckCompleted(string result)
        {
            // "200" means the account is available. Any other code is turned into a message by
            // ResUtil.GetErrorMessage and shown under the account box.
            if (result.Equals("200", StringComparison.OrdinalIgnoreCase))
            {
                _picturePrmUser.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_tick");

                _labelPrmUser.Text = string.Empty;
                _succeedUserName = true;
            }
            else
            {
                _picturePrmUser.Image = ResUtil.GetImage(ResEnum.REGISTER, "UserStatus_Register_cross");

                _labelPrmUser.Text = ResUtil.GetErrorMessage(result);
                _succeedUserName = false;
            }
        }

        /// <summary>
        /// 注册完毕
        /// </summary>
        private void RegisterComplete(string result)
        {
            if (result.Equals("200", StringComparison.OrdinalIgnoreCase))
            {
                // The new user is saved to the local configuration before the credentials are
                // given to UserStatusMgr.
                UserStatusMgr.Instance.ConfigMgr.AddNewUser(_userInfor);

                UserStatusMgr.Instance.ConfigMgr.Save();

                UserStatusMgr.Instance.LogonUserName = _userInfor.UserBasic.Name;
                UserStatusMgr.Instance.LogonPassword = _userInfor.UserBasic.Password;
                IMessageBox box = _iUIFactory.CreateMessageBox("msgbox1");
                box.Show("注册成功", "注册成功", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // When DialogClosing is raised by this close, LogonUserName and LogonPassword
                // already hold the new account.
                _registerForm.Close();
            }
            else
            {
                IMessageBox box = _iUIFactory.CreateMessageBox("msgbox1");
                box.Show("注册失败", ResUtil.GetErrorMessage(result), MessageBoxButtons.OK, MessageBoxIcon.Error);

                // After a failure the button is re-enabled for another attempt, and a new
                // verification image is requested for it.
                _btnOK.Enabled = true;

                AppCommand cmd = new AppCommand(this, AppCommandId.CreateVCode, AppCommandArgs.Empty);
                _clientController.Send(cmd);

                cmd.SetCompleteSyncHandler(OnGetValidateWorkerDoWork);
            }
        }

        #endregion


        #region 自定义函数

        private void ShowToolTip()
        {
            // The previous ToolTip is disposed before a new one is created, so repeated focus and
            // hover events do not pile up instances.
            if (_tip != null)
            {
                _tip.Dispose();
            }
            _tip = new ToolTip();
            // Text is attached only while the password box is empty. Once anything is typed, the
            // new ToolTip has no text for the box.
            if (_textBoxPassWord.Text == string.Empty)
            {
                _tip.IsBalloon = true;
                // 10000 milliseconds, so the balloon stays on screen for ten seconds.
                _tip.AutoPopDelay = 10000;

                string str = "密码长度位于6-32位，为了保证您的信息安全，请尽量加长您的密码位数\n并尽可能使密码包含数字，小写字母，大写字母，符号（仅限@ . _)的组合\n并建议您每三个月修改一次密码";
                _tip.SetToolTip((Control)_textBoxPassWord, str);
            }
        }
        #endregion

        #region 委托

        /// <summary>
        /// These delegate types let the async callbacks carry one result to the UI thread through
        /// BeginInvoke.
        /// </summary>
        private delegate void CheckComplateDelegate(string str);

        private delegate void GetValidateComplateDelegate(Image image);

        private delegate void RegisterComplateDelegate(string str);

        #endregion
    }
}
