/*
 * Builds a modal about box whose labels show the client version, a contact phone number and a
 * contact mail address, with an image loaded from a res folder. The constructor creates every
 * control from the factory and then runs three steps in order. InitializeComponent sets tab order
 * and wires the OK button, InitializeUI asks the primary controller for the contact data and fills
 * in the texts, and CreateDlg nests the controls and applies the theme. ShowDlg only shows the
 * window the constructor built.
 */
using System;
using VelleRa;
using VelleRa.Common;
using SolsaVio;
using VelleRa.Base;

namespace SyneVex
{
    /// <summary>
    /// 关于对话框 
    /// </summary>
    internal class AboutDlg
    {
        private IPrimaryController _clientController;
        private ClientConfigrationMgr _configMgr;

        private ICompactWindow _aboutDlg;
        private ILabel _labVersionInfo;
        private ILabel _labTelInfo;
        private ILabel _labEmailInfo;
        private IPanel _panelBg;
        private IButton _btnOK;
        private ILabel _picBoxAbout;

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="clientController"></param>
        /// <param name="iUIFactory"></param>
        /// <param name="ccm"></param>
        internal AboutDlg(IPrimaryController clientController, IUIFactory iUIFactory, ClientConfigrationMgr ccm)
        {
            _clientController = clientController;
            _configMgr = ccm;
            _aboutDlg = iUIFactory.CreateCompactWindow("compact-win-about");
            _panelBg = iUIFactory.CreateSettingDlgPanel("panel-bg");

            _labVersionInfo = iUIFactory.CreateLabel("label-versioninfo");
            _labTelInfo = iUIFactory.CreateLabel("label-telinfo");
            _labEmailInfo = iUIFactory.CreateLabel("label-emailinfo");
            _btnOK = iUIFactory.CreateButton("button-ok");
            _picBoxAbout = iUIFactory.CreateLabel("picturebox-about");

            InitializeComponent();
            InitializeUI();
            CreateDlg();
        }
        #region Member Event Handle

        /// <summary>
        /// Closing the window ends the ShowDialog call in ShowDlg; any exception is passed as text
        /// to BrinovikTrace.Error instead of reaching the caller.
        /// </summary>
        private void OnbtnOkClick(object sender, EventArgs e)
        {
            try
            {
                _aboutDlg.Close();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region Public Interface
        internal void ShowDlg()
        {
            // Shows the window modally, owned by the current main window, so this call returns
            // only once the window is closed.
            _aboutDlg.ShowDialog(SyneVexCtrlr.Instance.CurrentMainWindowCtrlr.MainWindow);
        }
        #endregion
        #region Private Methods

        private void InitializeComponent()
        {
            _aboutDlg.ShowInTaskbar = false;
            _labVersionInfo.TabIndex = 17;
            _btnOK.TabIndex = 4;
            _btnOK.Click += new EventHandler(OnbtnOkClick);
            _labTelInfo.TabIndex = 20;
            _labEmailInfo.TabIndex = 21;
            _panelBg.TabIndex = 22;
        }

        private void InitializeUI()
        {
            // Each reply is read from the command right after Send returns. A null or empty reply
            // falls back to the matching client setting: SendReportAddress for the mail and
            // TelephoneNumber for the phone.
            AppCommand appCmd = null;
            string email;
            appCmd = new AppCommand(this, EnumCommand.CommonCmd.E_GETCONTACTMAIL, AppCommandArgs.Empty);
            _clientController.Send(appCmd);
            email = (string)appCmd.GetData("contactmail");
            if (string.IsNullOrEmpty(email))
            {
                email = _configMgr.ClientSettingMgr.SendReportAddress;
            }
            appCmd = new AppCommand(this, EnumCommand.CommonCmd.E_GETCONTACTTEL, AppCommandArgs.Empty);
            _clientController.Send(appCmd);
            string tel = (string)appCmd.GetData("contacttel");
            if (string.IsNullOrEmpty(tel))
            {
                tel = _configMgr.ClientSettingMgr.TelephoneNumber;
            }

            string strAboutImagePath;

            // The path is the executable's directory plus res\RegionName.png, so the image is
            // looked up beside the program.
            strAboutImagePath = ClientStaticDefine.GetExeDirectory() + "\\res" + "\\RegionName.png";
            _picBoxAbout.BackgroundImage = ResUtil.GetImageFromFile(strAboutImagePath);

            _aboutDlg.Text = "关于";
            _btnOK.Text = "确定";

            _labVersionInfo.Text = GetVersion();
            _labTelInfo.Text = tel; 
            _labEmailInfo.Text = email;

            _picBoxAbout.AutoSize = false;
        }

        private string GetVersion()
        {
            // The text is the fixed prefix, then V, the version's first character, and the full
            // version in brackets; for example, 5.0.1 gives V5 (5.0.1). A null or empty version
            // leaves kby empty and gives V (). A trailing asterisk is added when
            // HasConnectedPlatform is set.
            string version = string.Empty, kby = string.Empty;
            string ver = _configMgr.ClientSettingMgr.Version;
            if (!string.IsNullOrEmpty(ver))
            {
                kby = ver.Substring(0, 1);
            }
            version = "版本:V" + kby + " (" + ver + ")";
            if (_configMgr.GenernalSettingMgr.HasConnectedPlatform)
            {
                version += " *";
            }
            return version;
        }

        /// <summary>
        /// 创建对话框
        /// </summary>
        private void CreateDlg()
        {
            _panelBg.AddChild(_labVersionInfo);
            _panelBg.AddChild(_labTelInfo);
            _panelBg.AddChild(_labEmailInfo);
            _panelBg.AddChild(_picBoxAbout);

            // The panel already holds its children when it joins the window. The OK button also
            // serves as the window's cancel button, and SetTheme runs last, after all controls are
            // attached.
            _aboutDlg.AddChild(_panelBg);
            _aboutDlg.AddChild(_btnOK);
            _aboutDlg.CancelButton = _btnOK;

            _aboutDlg.SetTheme();
        }
        #endregion

    }
}
