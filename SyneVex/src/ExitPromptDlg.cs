/*
 * Builds a modal yes/no confirmation out of widgets made by the UI factory, either for exiting the
 * client (_id 1) or for closing all tabs (_id 2). The constructor creates the widgets and then
 * wires events and tab order, sets captions, and adds the children and applies the theme, in that
 * order, because each step uses the widgets created before it. ShowDlg picks the wording for _id
 * and shows the dialog. Either button first saves the checkbox into the matching prompt setting
 * and then closes the dialog with Yes or No.
 */
using System;
using System.Windows.Forms;

using VelleRa.Common;
using SolsaVio;
using VelleRa.Base;

namespace SyneVex
{
	public class ExitPromptDlg
	{
        private IPrimaryController _clientController;
        private VelleRa.ClientConfigrationMgr _configMgr;
        /// <summary>
        /// Selects the prompt: 1 for client exit, 2 for closing all tabs. Any other value leaves
        /// the texts unset and saves nothing.
        /// </summary>
        int _id;

        private ICompactWindow _exitPromptDlg;
        private ILabel _labPromp;
        private ICheckBox _chkNoPrompt;
        private IButton _btnYes;
        private IButton _btnNo;
    
        public ExitPromptDlg(IPrimaryController clientController, IUIFactory iUiFactory, VelleRa.ClientConfigrationMgr ccm,int id)
		{
	        _clientController = clientController;

            _configMgr = ccm;
            _id = id;

            _exitPromptDlg = iUiFactory.CreateCompactWindow("compact-win-exitprompt");
            _labPromp = iUiFactory.CreateLabel("label-prompt");
            _chkNoPrompt = iUiFactory.CreateCheckBox("checkbox-prompt");
            _btnYes = iUiFactory.CreateButton("button-ok");
            _btnNo = iUiFactory.CreateButton("button-cancel");           

            InitializeComponent();	
            InitializeUI();
            CreateDlg();
        }

        private void OnBtnNoClick(object sender, System.EventArgs e)
        {
            try
            {
                // Saving happens before closing, so the checkbox choice is stored whichever button
                // is pressed. If Save throws, the error is only logged and the dialog stays open
                // without a result.
                Save();
                _exitPromptDlg.DialogResult = DialogResult.No;
                _exitPromptDlg.Close();
            }
            catch (Exception err)
            {
                BrinovikTrace.Error(err.ToString());
            }
        }

        private void OnBtnYesClick(object sender, System.EventArgs e)
        {
            try
            {
                Save();
                _exitPromptDlg.DialogResult = DialogResult.Yes;
                _exitPromptDlg.Close();
            }
            catch (Exception err)
            {
                BrinovikTrace.Error(err.ToString());
            }
        }

        /// <summary>
        /// The checkbox's checked state is written as-is into the prompt flag, so leaving it
        /// checked, which is the default, keeps the prompt enabled next time.
        /// </summary>
        private void Save()
        {
            switch (_id)
            {
                case 1:
                    _configMgr.CustomSettingMgr.PromptWhenExit = _chkNoPrompt.Checked;
                    _configMgr.CustomSettingMgr.Save();
                    break;
                case 2:
                    _configMgr.CustomSettingMgr.PromptWhenCloseAllTabs = _chkNoPrompt.Checked;
                    _configMgr.CustomSettingMgr.Save();
                    break;
            }
        }

        public DialogResult ShowDlg(IMainWindow mainWindow)
        {
            switch (_id)
            {
                case 1:
                    string strTitle = "退出客户端提示";
                    string strContent = "您是否要退出客户端并关闭所有打开的标签";
                    // The connection is queried only when the disconnect prompt is enabled. Send
                    // must have stored "dialconnectionstate" in the command by the time it
                    // returns, because the value is read right after.
                    if (_configMgr.CustomSettingMgr.PromptWhenDisConnected)
                    {
                        AppCommand cmd = new AppCommand(this, AppCommandList.Connection_GetDialConnectionState, AppCommandArgs.Empty);
                        _clientController.Send(cmd);
                        DialConnectionState dialstate = (DialConnectionState)cmd.GetData("dialconnectionstate");
                        if (dialstate == DialConnectionState.Connected)
                        {
                            strTitle = "退出客户端并断开网络连接";
                            strContent = "您是否要退出客户端并断开网络连接";
                        }
                    }
                    _exitPromptDlg.Text = strTitle;
                    _labPromp.Text = strContent;
                    break;
                case 2:
                    _exitPromptDlg.Text = "关闭所有标签提示";
                    _labPromp.Text = "您是否要关闭所有打开的标签？";
                    break;
            }
            // TopMost together with the Shown handler's BringToFront, Activate and Focus keeps the
            // prompt in front of other windows when it appears.
            _exitPromptDlg.TopMost = true;
            return _exitPromptDlg.ShowDialog(mainWindow);
        }

        void OnExitPromptDlgShown(object sender, System.EventArgs e)
        {
            _exitPromptDlg.BringToFront();
            _exitPromptDlg.Activate();
            _exitPromptDlg.Focus();
        }

        /// <summary>
        /// Yes and No are registered as the window's accept and cancel buttons. The checkbox starts
        /// checked, so the default is to keep prompting.
        /// </summary>
        private void InitializeComponent()
        {            
            _exitPromptDlg.AcceptButton = _btnYes;
            _exitPromptDlg.CancelButton = _btnNo;           
            _exitPromptDlg.ShowInTaskbar = false;
            _exitPromptDlg.Shown += new EventHandler(OnExitPromptDlgShown);
            
            _labPromp.TabIndex = 3;
            
            _chkNoPrompt.TabIndex = 4;
            _chkNoPrompt.Checked = true;
            
            _btnYes.TabIndex = 5;
            _btnYes.Click += new EventHandler(OnBtnYesClick);
            
            _btnNo.TabIndex = 6;
            _btnNo.Click += new EventHandler(OnBtnNoClick);
        }

        private void InitializeUI()
        {                        
            _chkNoPrompt.Text = "下次仍提示";
            _btnYes.Text = "是";
            _btnNo.Text = "否";
        }

        private void CreateDlg()
        {
            _exitPromptDlg.AddChild(_btnNo);
            _exitPromptDlg.AddChild(_btnYes);
            _exitPromptDlg.AddChild(_chkNoPrompt);
            _exitPromptDlg.AddChild(_labPromp);
            _exitPromptDlg.SetTheme();
        }

	}
}
