/*
 * Builds a logon dialog from controls made by a UI factory, fills it from the saved user
 * configuration, and passes the entered account to UserStatusMgr to log on. Starting a logon also
 * starts a one-second timer that steps a progress bar. The manager's LogonComplete event is moved
 * onto the window's thread. There it either saves the account settings and closes the window, or
 * re-enables the inputs and shows an error. Flags set by the Logon and Cancel buttons and by the
 * window's close button decide what happens on close: which value is raised for a first logon, and
 * what CancelLogon does. Closing also unsubscribes from LogonComplete and raises DialogClosing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;

using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;
using VelleRa.UserStatusManager.Config;
using Brinovik.Platform.Share.GaldeVel.Logon.Request;

namespace VelleRa
{
    internal enum UserStatusCmd
    {
        Logon,
        Logout,
    }

    /// <summary>
    /// Holds an ICompactWindow rather than deriving from a form; every control is created through
    /// _iUiFactory by a string key and is reached only through its interface.
    /// </summary>
    internal class LogonForm
    {
        private PrimaryController _clientController;

        /// <summary>
        /// Carries the result code when LogonComplete has to be queued onto the window's thread.
        /// </summary>
        private delegate void LogonComplateDelegate(string str);

        private IUIFactory _iUiFactory;

        #region MemberDeclaration

        /// <summary>
        /// All controls are added to this window, and its Closed and CloseButtonClicked events
        /// drive the cancel path.
        /// </summary>
        private ICompactWindow _logonForm;

        private IButton _buttonStart;

        private ILinkLabel _linkLabelDial;

        private ILabel _labelLogOn;
        private ILabel _labelPromptRegister;
        private ILabel _labelPromptPassword;

        private ILinkLabel _linkLabelRegister;
        private ILinkLabel _linkLabelPassword;

        private IProgressBar _progressBarLogon;

        private ICheckBox _checkBoxMemorize;

        private ILinkLabel _linkLabelMore;

        private ITextBox _textBoxPassWord;

        private ILabel _labelMsg;
        
        private ILabel _labelUserName;

        private IComboBox _comboBoxUserAccount;

        private ILabel _labelPassWord;

        private ICheckBox _checkBoxAuto;

        private IButton _buttonCancel;

        /// <summary>
        /// A new timer is created on each UserLogon call; LogonComplete disposes it and CancelLogon
        /// disables it.
        /// </summary>
        private System.Timers.Timer _processTimer;

        /// <summary>
        /// Credentials captured when a logon starts, either from the controls or from the second
        /// constructor; LogonComplete saves these values, not whatever the controls show later.
        /// </summary>
        private String _account = string.Empty;
        private String _passWord = string.Empty;

        private delegate void ShowProgressDelegate();

        /// <summary>
        /// _logonClick is set when the Logon button path runs; _cancelClick and _closeClick record
        /// how the window was closed. OnLogonDialogFormClosed and CancelLogon read all three.
        /// </summary>
        private bool _logonClick = false;
        private bool _cancelClick = false;
        private bool _closeClick = false;

        #endregion

        private LogonType _logonType;

        #region Public Funcations

        public string UserAccount
        {
            get { return this._comboBoxUserAccount.Text; }
            set { this._comboBoxUserAccount.Text = value; }
        }

        public string UserPassWord
        {
            get { return this._textBoxPassWord.Text; }
            set { this._textBoxPassWord.Text = value; }
        }

        /// <summary>
        /// Setter only; OnLogonComplete checks InvokeRequired on whichever label is assigned here.
        /// </summary>
        public ILabel LabelMsg
        {
            set { this._labelMsg = value; }
        }

        /// <summary>
        /// Setter only; the value is read when the window closes to decide whether the first-logon
        /// event is raised.
        /// </summary>
        public LogonType LogonType
        {
            set { this._logonType = value; }
        }

        public event EventHandler DialogClosing;

        /// <summary>
        /// Order matters: the factory and controller must be read from UserStatusMgr before
        /// InitializeComponent uses _iUiFactory, and the controls must exist before InitializeCtrl
        /// fills them.
        /// </summary>
        public LogonForm(LogonType type)
        {
            _logonType = type;
            _iUiFactory = UserStatusMgr.Instance.IUIFactory;
            _clientController = UserStatusMgr.Instance.ClientController;
            InitializeComponent();
            InitializeCtrl();
            UserStatusMgr.Instance.LogonComplete += new EventHandler<LogonCompleteArgs>(OnLogonComplete);
        }

        /// <summary>
        /// Checks auto logon, which is wired to OnCheckBoxAutoCheckedChanged, and starts a logon at
        /// once with the given credentials without showing the window. _logonType keeps its
        /// default, and _logonClick stays false, so CancelLogon skips its log-out-and-log-on-again
        /// branch.
        /// </summary>
        public LogonForm(string userName, string userPassword)
        {
            _iUiFactory = UserStatusMgr.Instance.IUIFactory;
            _clientController = UserStatusMgr.Instance.ClientController;
            InitializeComponent();
            InitializeCtrl();
            UserStatusMgr.Instance.LogonComplete += new EventHandler<LogonCompleteArgs>(OnLogonComplete);
            this._checkBoxAuto.Checked = true;
            this._account = userName;
            this._passWord = userPassword;
            UserLogon();
        }
        public void ShowDlg()
        {
            // Centres by hand against the primary screen, e.g. a 1920x1080 screen and a 400x300
            // window give left 760 and top 390.
            if (this._logonForm.StartPosition == FormStartPosition.CenterScreen)
            {
                Rectangle rect = Screen.PrimaryScreen.Bounds;
                int left = (rect.Width - this._logonForm.Width) / 2;
                int top = (rect.Height - this._logonForm.Height) / 2;
                this._logonForm.Location = new System.Drawing.Point(left, top);
            }
            this._logonForm.Show();
            this._logonForm.BringToFront();
        }
        public void ActiveDlg()
        {
            this._logonForm.Activate();
            this._logonForm.BringToFront();
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Closing here sets neither _cancelClick nor _closeClick, so unless one was set earlier, a
        /// first logon is reported with value true.
        /// </summary>
        public void CloseDlg()
        {
            this._logonForm.Close();
        }
        #endregion 

        #region EventHandler

        private void OnLnkLblRegisterLinkClicked(object sender, System.EventArgs e)
        {
            try
            {
                // open Register Form
                UserStatusMgr.Instance.OpenRegistForm();           
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnLnkLblPasswordLinkClicked(object sender, System.EventArgs e)
        {
            try
            {
                // Search Password
                UserStatusMgr.Instance.RetrievePsw();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// OnKeyDown also calls this on Enter. The current user name is stored as LastUserName
        /// first; CancelLogon uses it to log that user back on.
        /// </summary>
        private void OnButtonLogonClick(object sender, System.EventArgs e)
        {
            try
            {
                this._logonClick = true;

                UserStatusMgr.Instance.LastUserName = UserStatusMgr.Instance.CurrentUserName;

                this._account = this._comboBoxUserAccount.Text;
                this._passWord = this._textBoxPassWord.Text;

                UserLogon();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// The flag must be set before Close, because Close runs OnLogonDialogFormClosed, which
        /// reads it.
        /// </summary>
        private void OnButtonCancelClick(object sender, System.EventArgs e)
        {
            try
            {
                this._cancelClick = true;
                this._logonForm.Close();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnLinkLabelMoreLinkClicked(object sender, System.EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, MainCommands.MoreSetting, AppCommandArgs.Empty);
                this._clientController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnDialLinkLabelLinkClicked(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, NetDialUIManager.OpenDialForm, AppCommandArgs.Empty);
                this._clientController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// For a first logon, raises NotToDo with "value" false when Cancel or the close button
        /// closed the window, and true otherwise, for example after LogonComplete closes it on
        /// success.
        /// </summary>
        private void OnLogonDialogFormClosed(object sender, System.EventArgs e)
        {
            try
            {
                if (_logonType == LogonType.Firstlogon)
                {
                    AppEventArgs e1 = new AppEventArgs();
                    if (_cancelClick || _closeClick)
                    {
                        e1.AddData("value", false);
                    }
                    else if (!_cancelClick && !_closeClick)
                    {
                        e1.AddData("value", true);
                    }
                    AppEvent et = new AppEvent(this, DataEvent.NotToDo, e1);
                    _clientController.Raise(et);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

            // This is a separate try so that unsubscribing and CancelLogon still run if raising
            // the event throws; removing a new delegate works because delegates compare equal by
            // target and method.
            try
            {
                UserStatusMgr.Instance.LogonComplete -= new EventHandler<LogonCompleteArgs>(OnLogonComplete);
                this.CancelLogon();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Auto logon forces save-password on and locks it; unchecking auto logon only unlocks the
        /// box and leaves it checked.
        /// </summary>
        private void OnCheckBoxAutoCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this._checkBoxAuto.Checked)
                {
                    this._checkBoxMemorize.Checked = true;
                    this._checkBoxMemorize.Enabled = false;
                }
                else
                {
                    this._checkBoxMemorize.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        
        /// <summary>
        /// Fills the password for a saved entry that keeps it. If the password is not kept but auto
        /// logon is set, the config entry has auto logon turned off and the password box is left as
        /// it is. Otherwise the box is cleared. An exception from a missing entry is caught and
        /// logged.
        /// </summary>
        private void OnComboBoxUserNameSelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                string userName = this._comboBoxUserAccount.SelectedItem.ToString();
                this._comboBoxUserAccount.Text = userName;
                UserBasic user = UserStatusMgr.Instance.ConfigMgr.GetUserInfo(userName).UserBasic;

                if (user.SavePsw)
                {
                    this._textBoxPassWord.Text = user.Password;
                    this._checkBoxMemorize.Checked = true;
                }
                else if (user.AutoLogon)
                {
                    UserStatusMgr.Instance.ConfigMgr.UpdateUserInfo(user.Name, user.Password, user.SavePsw, false);
                }
                else
                {
                    this._textBoxPassWord.Text = string.Empty;
                    this._checkBoxMemorize.Checked = false;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Attached to the account box, the password box and the Logon button, so Enter in any of
        /// them starts the logon path.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    OnButtonLogonClick(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// No SynchronizingObject is set on the timer, so this runs on a timer thread; ShowProgress
        /// marshals itself onto the window thread.
        /// </summary>
        private void ProcessTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                ShowProgress();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #region OnLogonComplate
        /// <summary>
        /// The event may arrive on any thread. _labelMsg.InvokeRequired decides whether to call
        /// LogonComplete directly or queue it with BeginInvoke on the window, which does not wait
        /// for it.
        /// </summary>
        private void OnLogonComplete(object sender, LogonCompleteArgs e)
        {
            try
            {
                string str = e.Code;
                if (!this._labelMsg.InvokeRequired)
                {
                    LogonComplete(str);
                }
                else
                {
                    LogonComplateDelegate cd = new LogonComplateDelegate(LogonComplete);
                    this._logonForm.BeginInvoke(cd, new object[] { str });
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Only records the flag; OnLogonDialogFormClosed and CancelLogon act on it once the window
        /// closes.
        /// </summary>
        private void OnCloseButtonClicked(object sender, EventArgs e)
        {
            try
            {
                this._closeClick = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region Initialize Forms Functions

        /// <summary>
        /// Creates each control by key, sets tab order 0 to 9 from the account box to the dial
        /// link, loads texts from resources, wires handlers and adds everything to the window. The
        /// progress bar starts hidden until UserLogon shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this._logonForm = _iUiFactory.CreateCompactWindow("compact-win-logform");

            this._buttonStart = _iUiFactory.CreateButton("button-logon");
            this._buttonCancel = _iUiFactory.CreateButton("button-cancel");

            this._linkLabelDial = _iUiFactory.CreateLinkLabel("linklabel-dial");
            this._linkLabelMore = _iUiFactory.CreateLinkLabel("linklabel-more");

            this._linkLabelRegister = _iUiFactory.CreateLinkLabel("linklabel-register");
            this._linkLabelPassword = _iUiFactory.CreateLinkLabel("linklabel-password");

            this._labelLogOn = _iUiFactory.CreateLabel("label-logon");
            this._labelPromptRegister = _iUiFactory.CreateLabel("label-prompt-register");
            this._labelPromptPassword = _iUiFactory.CreateLabel("label-prompt-password");

            this._labelMsg = _iUiFactory.CreateLabel("label-msg");
            this._labelUserName = _iUiFactory.CreateLabel("label-name");
            this._labelPassWord = _iUiFactory.CreateLabel("label-password");

            this._progressBarLogon = _iUiFactory.CreateProgressBar("progress-logon");

            this._checkBoxMemorize = _iUiFactory.CreateCheckBox("checkbox-savepsw");
            this._checkBoxAuto = _iUiFactory.CreateCheckBox("checkbox-autologon");

            this._textBoxPassWord = _iUiFactory.CreateTextBox("textbox-password");

            this._comboBoxUserAccount = _iUiFactory.CreateComboBox("combox-name");

            this._comboBoxUserAccount.TabIndex = 0;
            this._comboBoxUserAccount.KeyDown += new KeyEventHandler(OnKeyDown);
            this._comboBoxUserAccount.SelectionChangeCommitted += new EventHandler(OnComboBoxUserNameSelectedValueChanged);

            this._textBoxPassWord.TabIndex = 1;
            this._textBoxPassWord.UseSystemPasswordChar = true;
            this._textBoxPassWord.KeyDown += new KeyEventHandler(OnKeyDown);
            
            this._checkBoxMemorize.TabIndex = 2;
            this._checkBoxMemorize.Text = ResUtil.GetString(ResEnum.UserStatusUI, "Logon_SavePassword");

            this._checkBoxAuto.TabIndex = 3;
            this._checkBoxAuto.Text = ResUtil.GetString(ResEnum.UserStatusUI, "Logon_AutoLogon");
            this._checkBoxAuto.CheckedChanged += new EventHandler(OnCheckBoxAutoCheckedChanged);

            this._buttonStart.Text = ResUtil.GetString(ResEnum.UserStatusUI, "Logon_Logon");
            this._buttonStart.TabIndex = 4;
            this._buttonStart.Click += new EventHandler(OnButtonLogonClick);
            this._buttonStart.KeyDown += new KeyEventHandler(OnKeyDown);

            this._buttonCancel.TabIndex = 5;
            this._buttonCancel.Click += new EventHandler(OnButtonCancelClick);
            this._buttonCancel.Text = ResUtil.GetString(ResEnum.UserStatusUI, "Logon_Cancel");
            
            this._linkLabelMore.TabIndex = 6;
            this._linkLabelMore.Text = ResUtil.GetString(ResEnum.UserStatusUI, "Logon_More");
            this._linkLabelMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkLabelMoreLinkClicked);

            this._linkLabelRegister.TabIndex = 7;
            this._linkLabelRegister.Text = ResUtil.GetString(ResEnum.UserStatusUI, "Logon_Register");
            this._linkLabelRegister.Click += new EventHandler(OnLnkLblRegisterLinkClicked);

            this._linkLabelPassword.TabIndex = 8;
            this._linkLabelPassword.Text = ResUtil.GetString(ResEnum.UserStatusUI, "Logon_Retrieve");
            this._linkLabelPassword.Click += new EventHandler(OnLnkLblPasswordLinkClicked);

            this._linkLabelDial.TabIndex = 9;
            this._linkLabelDial.Text = ResUtil.GetString(ResEnum.UserStatusUI, "Logon_OpenDial");
            this._linkLabelDial.Click += new EventHandler(OnDialLinkLabelLinkClicked);
            
            this._labelUserName.Text = ResUtil.GetString(ResEnum.UserStatusUI, "Logon_UserName");
            this._labelPassWord.Text = ResUtil.GetString(ResEnum.UserStatusUI, "Logon_Password");

            this._labelLogOn.Text = ResUtil.GetString(ResEnum.UserStatusUI, "Logon_Prompt");
            this._labelPromptRegister.Text = ResUtil.GetString(ResEnum.UserStatusUI, "Logon_PromptRegister");
            this._labelPromptPassword.Text = ResUtil.GetString(ResEnum.UserStatusUI, "Logon_PromptPassword");

            this._progressBarLogon.Visible = false;
            this._labelMsg.Text = string.Empty;
            
            this._logonForm.AddChild(this._buttonCancel);
            this._logonForm.AddChild(this._labelLogOn);
            this._logonForm.AddChild(this._labelPromptRegister);
            this._logonForm.AddChild(this._linkLabelRegister);
            this._logonForm.AddChild(this._labelPromptPassword);
            this._logonForm.AddChild(this._linkLabelPassword);
            this._logonForm.AddChild(this._progressBarLogon);
            this._logonForm.AddChild(this._checkBoxMemorize);
            this._logonForm.AddChild(this._linkLabelMore);
            this._logonForm.AddChild(this._textBoxPassWord);
            this._logonForm.AddChild(this._labelMsg);
            this._logonForm.AddChild(this._labelUserName);
            this._logonForm.AddChild(this._comboBoxUserAccount);
            this._logonForm.AddChild(this._labelPassWord);
            this._logonForm.AddChild(this._checkBoxAuto);
            this._logonForm.AddChild(this._linkLabelDial);
            this._logonForm.AddChild(this._buttonStart);

            this._logonForm.AcceptButton = this._buttonStart;
            this._logonForm.CancelButton = this._buttonCancel;

            this._logonForm.ShowInTaskbar = true;
            this._logonForm.Text = ResUtil.GetString(ResEnum.UserStatusUI, "Logon_Title");
            this._logonForm.Closed += new EventHandler(OnLogonDialogFormClosed);
            this._logonForm.CloseButtonClicked += new EventHandler(OnCloseButtonClicked);
            this._logonForm.TopMost = true;
            this._logonForm.SetTheme();
        }

        /// <summary>
        /// Clears the click flags, lists each saved user name once, and shows the first name. If a
        /// last logon user is recorded, that name replaces the first one. Its password is filled in
        /// when it was saved, and auto logon is checked when that user is the AutoLogonUser.
        /// </summary>
        private void InitializeCtrl()
        {
            try
            {
                this._logonClick = false;
                this._cancelClick = false;
                this._closeClick = false;

                #region 从配置文件中获取匹配的值
                List<User> infos = UserStatusMgr.Instance.ConfigMgr.GetAllUsersInfo();
                if (infos != null && infos.Count != 0)
                {
                    foreach (User info in infos)
                    {
                        if (!this._comboBoxUserAccount.Items.Contains(info.UserBasic.Name))
                        {
                            this._comboBoxUserAccount.Items.Add(info.UserBasic.Name);
                        }
                    }

                    // Items has at least one entry here because infos is non-empty.
                    this._comboBoxUserAccount.Text = (this._comboBoxUserAccount.Items[0]).ToString();
                }



                // With no last logon user, the first listed name stays and the password box stays
                // empty.
                if (string.IsNullOrEmpty(UserStatusMgr.Instance.ConfigMgr.LastLogonUser))
                {
                    return;
                }
                string userName = UserStatusMgr.Instance.ConfigMgr.LastLogonUser;
                {
                    User user = UserStatusMgr.Instance.ConfigMgr.GetUserInfo(userName);

                    this._comboBoxUserAccount.Text = userName;
                    if (user.UserBasic.SavePsw)
                    {
                        this._textBoxPassWord.Text = user.UserBasic.Password;
                        this._checkBoxMemorize.Checked = true;
                    }
                    if (user.UserBasic.Name == UserStatusMgr.Instance.ConfigMgr.AutoLogonUser)
                    {
                        this._checkBoxAuto.Checked = true;
                    }
                    this._comboBoxUserAccount.Focus();
                }
                #endregion
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region Logon/Logout Functions

        /// <summary>
        /// The account is checked before the password, so with both empty only the account message
        /// shows. On valid input, the fields stay locked until LogonComplete reports a non-success
        /// code.
        /// </summary>
        private void UserLogon()
        {
            if (string.IsNullOrEmpty(this._account))
            {
                this._labelMsg.Text = "请您输入用户名";
                this._buttonStart.Enabled = true;
                return;
            }

            if (string.IsNullOrEmpty(this._passWord))
            {
                this._labelMsg.Text = "请您输入密码";
                this._buttonStart.Enabled = true;
                return;
            }

            this._labelMsg.Text = string.Empty;
            this._buttonStart.Enabled = false;
            this._textBoxPassWord.Enabled = false;
            this._comboBoxUserAccount.Enabled = false;
            this._checkBoxAuto.Enabled = false;
            this._checkBoxMemorize.Enabled = false;


            this._processTimer = new System.Timers.Timer();
            this._processTimer.Elapsed +=
                new System.Timers.ElapsedEventHandler(ProcessTimerElapsed);
            // Ticks every 1000 ms; each tick advances the progress bar by one step in
            // ShowProgress.
            this._processTimer.Interval = 1000;
            this._processTimer.Enabled = true;

            this._progressBarLogon.Visible = true;

            // 发送命令
            UserAccount account = new UserAccount();

            account.Name = this._account;
            account.Password = this._passWord;

            UserStatusMgr.Instance.Logon(account);
        }

        /// <summary>
        /// Runs only from the Closed handler. It stops the progress timer, and the finally block
        /// raises DialogClosing on every path.
        /// </summary>
        private void CancelLogon()
        {
            try
            {
                if (this._processTimer != null)
                {
                    this._processTimer.Enabled = false;
                }

                // If this is not the first logon, the no-argument Logon is called and the method
                // returns. On a first logon where a logon was attempted, HasCancel is set, and if
                // already logged on the manager logs out and logs LastUserName back on.
                if (this._closeClick || this._cancelClick)
                {
                    if (!UserStatusMgr.Instance.IsFirstLogon)
                    {
                        UserStatusMgr.Instance.Logon();
                        return;
                    }
                    // Cancel登陆
                    else if (this._logonClick)
                    {
                        UserStatusMgr.Instance.HasCancel = true;
                        if (UserStatusMgr.Instance.IsLogon)
                        {
                            UserStatusMgr.Instance.Logout();

                            UserAccount account = new UserAccount();
                            account.Name = UserStatusMgr.Instance.LastUserName;


                            // The previous user's password comes from the saved config, not from
                            // the dialog.
                            account.Password = UserStatusMgr.Instance.ConfigMgr.GetUserInfo(UserStatusMgr.Instance.LastUserName).UserBasic.Password;
                            UserStatusMgr.Instance.Logon(account);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            finally
            {
                //通知登陆窗口结束
                if (DialogClosing != null)
                {
                    DialogClosing(this, EventArgs.Empty);
                }
            }
        }
        #endregion

        #region Misc Functions

        #region ShowProgress
        /// <summary>
        /// When called off the window thread, it queues itself there and returns. Each run adds 5
        /// while the value is below 95, so 90 becomes 95. At 95 it resets to 5, so the bar repeats
        /// a 5-to-95 cycle every 19 ticks.
        /// </summary>
        private void ShowProgress()
        {

            if (this._progressBarLogon.InvokeRequired)
            {
                ShowProgressDelegate pd = new ShowProgressDelegate(ShowProgress);
                this._logonForm.BeginInvoke(pd);
            }
            else
            {
                if (this._progressBarLogon.Value < 95)
                {
                    this._progressBarLogon.Value += 5;
                }
                else
                {
                    this._progressBarLogon.Value = 0;
                    this._progressBarLogon.Value = 5;
                }
            }
        }
        #endregion

        #region LogonComplete
        /// <summary>
        /// Runs on the window thread. It hides and zeroes the progress bar and disposes the timer
        /// whatever the result.
        /// </summary>
        private void LogonComplete(String result)
        {
            try
            {
                this._progressBarLogon.Value = 0;
                this._progressBarLogon.Visible = false;

                if (this._processTimer != null)
                {
                    this._processTimer.Dispose();
                }

                // Only the code "200" counts as success. The case-insensitive comparison makes no
                // difference for digits.
                if (result.Equals("200", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Updates an existing config entry or adds a new one, using the checkbox
                    // states as they are now; it then records LastLogonUser and saves before
                    // closing.
                    if (UserStatusMgr.Instance.ConfigMgr.GetUserInfo(this._account) != null)
                    {
                        UserStatusMgr.Instance.ConfigMgr.UpdateUserInfo(this._account, this._passWord, this._checkBoxMemorize.Checked, this._checkBoxAuto.Checked);
                    }
                    else
                    {
                        UserStatusMgr.Instance.ConfigMgr.AddNewUser(this._account, this._passWord, this._checkBoxMemorize.Checked,
                       this._checkBoxAuto.Checked);
                    }
                    UserStatusMgr.Instance.ConfigMgr.LastLogonUser = this._account;
                    UserStatusMgr.Instance.ConfigMgr.Save();

                    // Neither cancel flag is set on this path, so a first logon reports value true
                    // when the window closes.
                    this._logonForm.Close();
                }
                else
                {
                    this._buttonStart.Enabled = true;
                    this._textBoxPassWord.Enabled = true;
                    this._comboBoxUserAccount.Enabled = true;
                    this._checkBoxAuto.Enabled = true;
                    this._checkBoxMemorize.Enabled = true;

                    // On failure the inputs are unlocked again and the code is turned into a
                    // message by ResUtil.GetErrorMessage.
                    this._labelMsg.Text = ResUtil.GetErrorMessage(result);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region SendCommand
        /// <summary>
        /// Wraps one key and value in AppCommandArgs and sends them as a command through the
        /// controller.
        /// </summary>
        private void SendCommand(uint command, string key, object value)
        {
            AppCommandArgs args = new AppCommandArgs();
            args.AddData(key, value);
            AppCommand cmd = new AppCommand(this, command, args);
            this._clientController.Send(cmd);
        }
        #endregion
        #endregion
    }
}
