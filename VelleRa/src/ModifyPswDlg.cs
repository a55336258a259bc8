/*
 * Builds and runs a modal dialog for changing the account password. The constructor takes the
 * controller and UI factory from UserStatusMgr.Instance, then creates the controls, sets their
 * captions and adds them to the window, in that order, because each step uses fields the one
 * before it assigns. Clicking the modify button checks the three text boxes and sends a
 * password-change command through the controller. The reply arrives as a Hashtable in
 * OnGetValidateWorkerDoWork, which moves the result code onto the window's thread before
 * ModifyComplete shows success or a mapped error message. Typing in the new-password box refreshes
 * the strength indicator.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;

namespace VelleRa
{
    class ModifyPswDlg
    {
        /// <summary>
        /// Signature used with BeginInvoke to run ModifyComplete with the result code on the
        /// window's thread.
        /// </summary>
        private delegate void RetrieveComplateDelegate(String str);

        /// <summary>
        /// Used only to send the password-change command.
        /// </summary>
        PrimaryController _clientController;

        IUIFactory _iUIFactory;
        /// <summary>
        /// Owns every control below; its ShowDialog, Close and BeginInvoke govern how long the
        /// dialog lives and which thread runs the result handling.
        /// </summary>
        ICompactWindow _modifyPswDlg;
        IPassWordStrengh _passwordStrengh;
        ILabel _labOldPsw;
        ILabel _labNewPsw;
        ILabel _labConfirmPsw;

        ITextBox _txtOldPsw;
        ITextBox _txtNewPsw;
        ITextBox _txtConfirmPsw;

        IButton _btnCancel;
        IButton _btnModify;

        IMessageBox _msg;

        #region 初始化
        internal ModifyPswDlg()
        {
            _clientController = UserStatusMgr.Instance.ClientController;

            _iUIFactory = UserStatusMgr.Instance.IUIFactory;

            InitializeComponent();

            InitializeUI();

            CreateDlg();
        }

        private void OnBtnOkClick(object sender, EventArgs e)
        {
            try
            {
                // All three inputs are trimmed, so leading and trailing spaces are neither checked
                // nor sent, and a password of only spaces counts as empty.
                string oldPsw = _txtOldPsw.Text.Trim();
                string newPsw = _txtNewPsw.Text.Trim();
                string confirmPsw = _txtConfirmPsw.Text.Trim();

                if (oldPsw == String.Empty)
                {
                    _msg.Show("错误", "请输入原密码", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (newPsw == String.Empty)
                {
                    _msg.Show("错误", "请输入新密码", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The confirmation is not checked for emptiness on its own; it only has to equal
                // the trimmed new password, e.g. "abc" and " abc " match.
                if (confirmPsw != newPsw)
                {
                    _msg.Show("错误", "两次输入的密码不一致", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The passwords travel under the keys oldPassword and newPassword.
                AppCommandArgs modifyArgs = new AppCommandArgs();
                modifyArgs.AddData("oldPassword", oldPsw);
                modifyArgs.AddData("newPassword", newPsw);

                AppCommand modifyCmd = new AppCommand(this, AppCommandID.cmdModifyAccountPassword, modifyArgs);

                _clientController.Send(modifyCmd);
                // The reply hashtable for this command is handed to OnGetValidateWorkerDoWork.
                modifyCmd.SetCompleteSyncHandler(OnGetValidateWorkerDoWork);
            }
            catch (Exception ex)
            {
                // Exceptions are only traced; the dialog stays open and shows no message.
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Expects the result under the key "code". A missing code ends the method without any
        /// message, and a value that is not a string throws and is traced.
        /// </summary>
        private void OnGetValidateWorkerDoWork(Hashtable hash)
        {
            try
            {
                Object result = hash["code"];
                if (result == null) return;

                String code = (String)result;
                // When a cross-thread call is required, BeginInvoke queues ModifyComplete on the
                // window's thread and returns without waiting; otherwise it runs directly.
                if (_msg.InvokeRequired)
                {
                    _modifyPswDlg.BeginInvoke(new RetrieveComplateDelegate(ModifyComplete), new Object[] { code });
                }
                else
                {
                    ModifyComplete(code);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            try
            {
                _modifyPswDlg.Close();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        internal void ShowDlg()
        {
            // Blocks the caller until the window closes. A successful change does not close it; in
            // this code only Cancel does.
            _modifyPswDlg.ShowDialog();
        }

        /// <summary>
        /// Creates each control from the factory by its string key and wires the events. The tab
        /// order runs old, new and confirm password, then modify and cancel (1 to 5), and all three
        /// text boxes mask their input.
        /// </summary>
        private void InitializeComponent()
        {
            _modifyPswDlg = _iUIFactory.CreateCompactWindow("compact-win-modify-psw");
            _passwordStrengh = _iUIFactory.CreatePassWordStrengh("password-strengh");
            _labOldPsw = _iUIFactory.CreateLabel("label-oldpsw");
            _labNewPsw = _iUIFactory.CreateLabel("label-newpsw");
            _labConfirmPsw = _iUIFactory.CreateLabel("label-confirmpsw");

            _txtOldPsw = _iUIFactory.CreateTextBox("textbox-oldpsw");
            _txtNewPsw = _iUIFactory.CreateTextBox("textbox-newpsw");
            _txtConfirmPsw = _iUIFactory.CreateTextBox("textbox-confirmpsw");

            _btnCancel = _iUIFactory.CreateButton("button-cancel");
            _btnModify = _iUIFactory.CreateButton("button-modify");

            _msg = _iUIFactory.CreateMessageBox("msgbox1");

            _modifyPswDlg.ShowInTaskbar = false;

            _btnModify.TabIndex = 4;
            _btnModify.Click += new EventHandler(OnBtnOkClick);

            _txtOldPsw.TabIndex = 1;
            _txtOldPsw.UseSystemPasswordChar = true;
            _txtNewPsw.TabIndex = 2;
            _txtNewPsw.UseSystemPasswordChar = true;
            _txtNewPsw.TextChanged += new EventHandler(OnTxtNewPswTextChanged);
            _txtConfirmPsw.TabIndex = 3;
            _txtConfirmPsw.UseSystemPasswordChar = true;

            _btnCancel.TabIndex = 5;
            _btnCancel.Click += new EventHandler(OnBtnCancelClick);
        }

        /// <summary>
        /// Rates the trimmed new password again on every change of the text.
        /// </summary>
        private void OnTxtNewPswTextChanged(object sender, EventArgs e)
        {
            string tempPsw = _txtNewPsw.Text.Trim();
            _passwordStrengh.ShowStrengh(tempPsw, " ");
        }

        /// <summary>
        /// The window title and the modify button share the ModifyPsw_Modify caption.
        /// </summary>
        private void InitializeUI()
        {
            _modifyPswDlg.Text = ResUtil.GetString(ResEnum.UserStatus, "ModifyPsw_Modify");
            _btnModify.Text = ResUtil.GetString(ResEnum.UserStatus, "ModifyPsw_Modify");
            _labNewPsw.Text = ResUtil.GetString(ResEnum.UserStatus, "ModifyPsw_NewPsw");
            _labOldPsw.Text = ResUtil.GetString(ResEnum.UserStatus, "ModifyPsw_OldPsw");
            _labConfirmPsw.Text = ResUtil.GetString(ResEnum.UserStatus, "ModifyPsw_ConfirmPsw");
            _btnCancel.Text = ResUtil.GetString(ResEnum.UserStatus, "ModifyPsw_Cancel");
        }

        /// <summary>
        /// SetTheme runs after every child has been added.
        /// </summary>
        private void CreateDlg()
        {
            _modifyPswDlg.AddChild(_btnCancel);
            _modifyPswDlg.AddChild(_txtConfirmPsw);
            _modifyPswDlg.AddChild(_txtNewPsw);
            _modifyPswDlg.AddChild(_txtOldPsw);
            _modifyPswDlg.AddChild(_labConfirmPsw);
            _modifyPswDlg.AddChild(_btnModify);
            _modifyPswDlg.AddChild(_labNewPsw);
            _modifyPswDlg.AddChild(_labOldPsw);
            _modifyPswDlg.AddChild(_passwordStrengh);

            _modifyPswDlg.TopMost = true;

            _modifyPswDlg.SetTheme();
        }
        #endregion

        private void ModifyComplete(String code)
        {
            try
            {
                // The code is compared as text: "200", ignoring case, means success. Any other
                // code is turned into a message by ResUtil.GetErrorMessage.
                if (code.Equals("200", StringComparison.OrdinalIgnoreCase))
                {
                    _msg.Show("密码修改成功", "密码修改成功", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    _msg.Show("密码修改失败", ResUtil.GetErrorMessage(code), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
    }
}
