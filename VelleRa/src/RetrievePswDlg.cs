/*
 * Builds and runs a modal password-recovery dialog whose controls all come from a UI factory taken
 * from the UserStatusMgr singleton. The constructor creates the controls, fills their texts and
 * question list, and adds them to the window; ShowDlg then displays it. Clicking the retrieve
 * button checks the inputs, sends a cmdRetrieveAccountPassword command through the shared
 * controller and registers a completion handler. That handler takes a result code from the
 * returned table and passes it to RetrieveComplete on the window's thread. RetrieveComplete shows
 * a success message or the error text looked up for the code.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using SolsaVio;
using VelleRa.Common;
using VelleRa.ClientSetting;
using VelleRa.Base;

namespace VelleRa
{
    /// <summary>
    /// 密码找回对话框类
    /// </summary>
    internal class RetrievePswDlg
    {
        #region 变量
        /// <summary>
        /// Has the same signature as RetrieveComplete, so the result code can be passed through
        /// BeginInvoke onto the window's thread.
        /// </summary>
        private delegate void RetrieveComplateDelegate(string str);
        private PrimaryController _clientController;
        private IUIFactory _iUIFactory = null;
        /// <summary>
        /// 密码找回窗口
        /// </summary>
        private ICompactWindow _retrievePswDlg;
        /// <summary>
        /// 安全答案说明标签
        /// </summary>
        private ILabel _labMsg;
        /// <summary>
        /// 用户名标签
        /// </summary>
        private ILabel _labUserName;
        /// <summary>
        /// 提示问题标签
        /// </summary>
        private ILabel _labQuestion;
        /// <summary>
        /// 安全答案标签
        /// </summary>
        private ILabel _labAnswer;
        /// <summary>
        /// 用户名输入框
        /// </summary>
        private ITextBox _txtUserName;
        /// <summary>
        /// 提示问题下拉列表框
        /// </summary>
        private IComboBox _cmbQuestion;
        /// <summary>
        /// 安全答案输入框
        /// </summary>
        private ITextBox _txtAnswer;
        /// <summary>
        /// 取消按钮
        /// </summary>
        private IButton _btnCancel;
        /// <summary>
        /// 找回按钮
        /// </summary>
        private IButton _btnRetrieve;

        /// <summary>
        /// 消息对话框
        /// </summary>
        private IMessageBox _msg;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        internal RetrievePswDlg()
        {
            // The controller and factory must be read first, because InitializeComponent creates
            // every control through the factory. InitializeUI needs those controls to exist, and
            // CreateDlg adds them to the window once they are filled.
            _clientController = UserStatusMgr.Instance.ClientController;
            _iUIFactory = UserStatusMgr.Instance.IUIFactory;
            InitializeComponent();
            InitializeUI();
            CreateDlg();
        }
        #endregion

        #region 私有函数
        /// <summary>
        /// 找回按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnOkClick(object sender, EventArgs e)
        {
            try
            {
                // A blank or whitespace-only user name or answer stops the request with a message.
                // The question is not checked here.
                if (this._txtUserName.Text.Trim() == string.Empty ||
                    _txtAnswer.Text.Trim() == string.Empty)
                {
                    _msg.Show(
                        "错误",
                        "请输入用户名和密码答案",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }

                // 调用密码找回
                AppCommandArgs args = new AppCommandArgs();
                // The values are sent as typed, without trimming. The question is the combo box's
                // text, so leaving the selection unchanged sends the default prompt text added in
                // InitializeUI.
                args.AddData("name", this._txtUserName.Text);
                args.AddData("passwordQuestion", this._cmbQuestion.Text);
                args.AddData("passwordAnswer", this._txtAnswer.Text);
                AppCommand command = new AppCommand(this, AppCommandID.cmdRetrieveAccountPassword, args);
                this._clientController.Send(command);
                // The reply table is delivered to OnGetValidateWorkerDoWork, which is registered
                // on the command here.
                command.SetCompleteSyncHandler(OnGetValidateWorkerDoWork);
            }
            catch (Exception ex)
            {
                // A failure while validating or sending is only logged, and the user sees no
                // message.
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 处理找回密码异步回调事件
        /// </summary>
        /// <param name="hash"></param>
        private void OnGetValidateWorkerDoWork(Hashtable hash)
        {
            try
            {
                // A reply without a "code" entry is ignored, so the dialog stays open with no
                // message. A non-string code throws in the cast and is logged below.
                object code = hash["code"];
                if (code == null) return;
                string result = (string)code;
                // If the reply arrives on a thread other than the UI thread, the result is queued
                // to the window with BeginInvoke instead of being shown directly.
                if (this._msg.InvokeRequired)
                {
                    this._retrievePswDlg.BeginInvoke(
                        new RetrieveComplateDelegate(this.RetrieveComplete),
                        result);
                }
                else RetrieveComplete(result);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 取消按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            try
            {
                // Cancel only closes the window and does nothing to a command already sent.
                this._retrievePswDlg.Close();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region 公共函数
        internal void ShowDlg()
        {
            // Displays the window built by the constructor; nothing is rebuilt here.
            this._retrievePswDlg.ShowDialog();
        }
        #endregion

        #region 初始化
        /// <summary>
        /// Creates each control by its factory key and wires the two button handlers. It also sets
        /// the tab order: user name 1, question 2, answer 3, retrieve 4, cancel 5.
        /// </summary>
        private void InitializeComponent()
        {
            // 初始化控件
            this._retrievePswDlg = this._iUIFactory.CreateCompactWindow("compact-win-retrieve");
            _labMsg = _iUIFactory.CreateLabel("label-msg");
            _labUserName = _iUIFactory.CreateLabel("label-username");
            _labQuestion = _iUIFactory.CreateLabel("label-question");
            _labAnswer = _iUIFactory.CreateLabel("label-answer");
            _txtUserName = _iUIFactory.CreateTextBox("textbox-username");
            _cmbQuestion = _iUIFactory.CreateComboBox("combox-question");
            _txtAnswer = _iUIFactory.CreateTextBox("textbox-answer");
            _btnCancel = _iUIFactory.CreateButton("button-cancel");
            _btnRetrieve = _iUIFactory.CreateButton("button-retrieve");
            _msg = _iUIFactory.CreateMessageBox("msgbox1");

            _retrievePswDlg.ShowInTaskbar = false;
            _btnRetrieve.TabIndex = 4;
            _btnRetrieve.Click += new EventHandler(OnBtnOkClick);
            _txtUserName.TabIndex = 1;
            _cmbQuestion.TabIndex = 2;
            _txtAnswer.TabIndex = 3;
            _btnCancel.TabIndex = 5;
            _btnCancel.Click += new EventHandler(OnBtnCancelClick);
        }

        private void InitializeUI()
        {
            // When a user is logged on, the name box is filled with the current user name.
            if (UserStatusMgr.Instance.IsLogon)
            {
                this._txtUserName.Text = UserStatusMgr.Instance.CurrentUserName;
            }
            this._retrievePswDlg.Text = ResUtil.GetString(ResEnum.OfflineManager, "Retrieve_Title");
            this._btnRetrieve.Text = ResUtil.GetString(ResEnum.OfflineManager, "Retrieve_Retrieve");
            this._labQuestion.Text = ResUtil.GetString(ResEnum.OfflineManager, "Retrieve_Question");
            this._labMsg.Text = ResUtil.GetString(ResEnum.OfflineManager, "Retrieve_Msg1") +
                "\n" +
                ResUtil.GetString(ResEnum.OfflineManager, "Retrieve_Msg2");
            this._labUserName.Text = ResUtil.GetString(ResEnum.OfflineManager, "Retrieve_UserName");
            this._labAnswer.Text = ResUtil.GetString(ResEnum.OfflineManager, "Retrieve_Anwser");
            this._btnCancel.Text = ResUtil.GetString(ResEnum.OfflineManager, "Retrieve_Cancel");
            // 添加默认下拉问题内容
            this._cmbQuestion.Items.Add(ResUtil.GetString(ResEnum.OfflineManager, "Retrieve_QuestionText"));
            // Item 0 is the default prompt added just above, so the combo box starts out showing
            // it. Configured questions follow from index 1, so two configured questions give three
            // items.
            this._cmbQuestion.Text = this._cmbQuestion.Items[0].ToString();
            // 添加用户设置的下拉问题内容
            QuestionItemCollection questionItems = ClientConfigrationMgr.Instance.ClientSettingMgr.PasswordPromptQuestion;
            foreach (QuestionItem questionItem in questionItems)
            {
                this._cmbQuestion.Items.Add(questionItem.QuestionName);
            }
        }

        private void CreateDlg()
        {
            // Adds every created control except the message box to the window. It then sets the
            // window to stay on top and applies the theme.
            this._retrievePswDlg.AddChild(this._btnCancel);
            this._retrievePswDlg.AddChild(this._txtAnswer);
            this._retrievePswDlg.AddChild(this._cmbQuestion);
            this._retrievePswDlg.AddChild(this._txtUserName);
            this._retrievePswDlg.AddChild(this._labAnswer);
            this._retrievePswDlg.AddChild(this._btnRetrieve);
            this._retrievePswDlg.AddChild(this._labQuestion);
            this._retrievePswDlg.AddChild(this._labUserName);
            this._retrievePswDlg.AddChild(this._labMsg);
            this._retrievePswDlg.TopMost = true;
            _retrievePswDlg.SetTheme();
        }
        #endregion

        #region 事件响应函数
        /// <summary>
        /// 找回密码完成
        /// </summary>
        /// <param name="code"></param>
        private void RetrieveComplete(string code)
        {
            try
            {
                // Only the reply code "200", compared ignoring case, counts as success. Any other
                // code, such as "500", shows the text ResUtil.GetErrorMessage returns for it.
                if (code.Equals("200", StringComparison.OrdinalIgnoreCase))
                {
                    this._msg.Show(
                        "成功",
                        "密码找回成功\n请查看您的邮箱",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
                else
                {
                    this._msg.Show(
                    "密码找回失败",
                    ResUtil.GetErrorMessage(code),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // A failure while showing the result is only logged.
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion
    }
}
