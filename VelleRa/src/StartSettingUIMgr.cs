/*
 * Builds the startup page of a settings dialog. It has two check boxes, three radio buttons for
 * what opens at launch, and two buttons that make either this client or Internet Explorer the
 * system default browser through registry helpers. The constructor creates the controls, then Load
 * fills them from the general settings manager and the change flag is cleared; LoadDefault fills
 * them from the process-wide configuration instead, and Update writes them back. Clicks on the
 * check boxes and radio buttons set a shared dirty flag that raises InputChanged on its first
 * change to true. The two default-browser buttons act at once, not through Update, and Load and
 * the toggle keep exactly one of them enabled.
 */
using System;
using System.Text;
using SolsaVio;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.Common;

namespace VelleRa
{
    class StartSettingUIMgr
    {
        #region 素材

        IUIFactory _factory;

        /// <summary>
        /// Only the general manager is used by this page; the other three are stored and not read
        /// here.
        /// </summary>
        GenernalSettingMgr _genernalSettingMgr;
        ApplySettingMgr _applySettingMgr;
        CustomSettingMgr _customSettingMgr;
        ExtensionSettingMgr _extensionSettingMgr;

        ICheckBox _chkStartClientWithOs;
        ICheckBox _chkAlertWhenUnDefault;

        IButton _btnSetDefault;
        IButton _btnSetIEAsDefault;

        /// <summary>
        /// Whichever of these is checked maps to one StartupTabsTypes value in Load, LoadDefault
        /// and Update.
        /// </summary>
        IRadioButton _rdoOpenBlank;
        IRadioButton _rdoOpenLastPage;
        IRadioButton _rdoOpenHomePage;

        IPanel _pnlStartSetting;

        IGroupBox _gbxClientStartSetting;
        IGroupBox _gbxStartOpen;

        #endregion
        #region 属性

        public IPanel PnlStartSetting
        {
            get { return _pnlStartSetting; }
        }

        private bool _hasChanged = false;
        /// <summary>
        /// Assigning the current value does nothing; only a false-to-true change raises
        /// InputChanged, so resetting to false is silent.
        /// </summary>
        public bool HasChanged
        {
            get { return _hasChanged; }
            set
            {
                if (_hasChanged != value)
                {
                    _hasChanged = value;

                    if (_hasChanged && InputChanged != null)
                        InputChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler InputChanged;

        #endregion

        #region 初始化设置

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="factory">ui工厂</param>
        public StartSettingUIMgr(IUIFactory factory, GenernalSettingMgr genernalSettingMgr, CustomSettingMgr customSettingMgr, ApplySettingMgr applySettingMgr, ExtensionSettingMgr extensionSettingMgr)
        {
            _factory = factory;

            _genernalSettingMgr = genernalSettingMgr;
            _applySettingMgr = applySettingMgr;
            _customSettingMgr = customSettingMgr;
            _extensionSettingMgr = extensionSettingMgr;

           InitForm();
           Load();
           // The handlers listen for Click, not a value-changed event. Whatever Load triggers, the
           // flag is cleared afterwards, before anything can subscribe to InputChanged.
           HasChanged = false;
        }

        /// <summary>
        /// Reads the two options and the startup choice from the general manager, and asks the
        /// registry again each time which default-browser button to enable.
        /// </summary>
        public void Load()
        {
            _chkStartClientWithOs.Checked = _genernalSettingMgr.AutoStartUpClient;
            _chkAlertWhenUnDefault.Checked = _genernalSettingMgr.AlwaysCheckDefaultExplorer;

            CheckDefaultBrowserButtonVisable();

            // Only the matching radio is set to true and none is set to false here. A StartUpPage
            // value outside these three cases leaves the radios as they were.
            switch (_genernalSettingMgr.StartUpPage)
            {
                case StartupTabsTypes.NoTabsOnStartup: _rdoOpenBlank.Checked = true; break;
                case StartupTabsTypes.HomeTabOnStartup: _rdoOpenHomePage.Checked = true; break;
                case StartupTabsTypes.LastTabsOnStartup: _rdoOpenLastPage.Checked = true; break;
            }
        }

        /// <summary>
        /// Same steps as Load, but the sources are the process-wide ClientConfigrationMgr instance.
        /// The auto-start box reads that instance's general manager, while the other two values
        /// come from its DefaultSetting. HasChanged is not touched.
        /// </summary>
        public void LoadDefault()
        {

            _chkStartClientWithOs.Checked = ClientConfigrationMgr.Instance.GenernalSettingMgr.AutoStartUpClient;
            _chkAlertWhenUnDefault.Checked = ClientConfigrationMgr.Instance.DefaultSetting.AlwaysCheckDefaultExplorer;

            CheckDefaultBrowserButtonVisable();

            switch (ClientConfigrationMgr.Instance.DefaultSetting.StartUpPage)
            {
                case StartupTabsTypes.NoTabsOnStartup: _rdoOpenBlank.Checked = true; break;
                case StartupTabsTypes.HomeTabOnStartup: _rdoOpenHomePage.Checked = true; break;
                case StartupTabsTypes.LastTabsOnStartup: _rdoOpenLastPage.Checked = true; break;
            }
        }


        /// <summary>
        /// Any exception is logged, so values assigned before the failing step stay written.
        /// </summary>
        public void Update()
        {
            try
            {
                _genernalSettingMgr.AutoStartUpClient = _chkStartClientWithOs.Checked;
                _genernalSettingMgr.AlwaysCheckDefaultExplorer = _chkAlertWhenUnDefault.Checked;

                // The test order decides the result: blank first, then last page, and home page
                // when neither is checked. A page with no radio checked therefore saves
                // HomeTabOnStartup.
                if (_rdoOpenBlank.Checked)
                    _genernalSettingMgr.StartUpPage = StartupTabsTypes.NoTabsOnStartup;
                else if (_rdoOpenLastPage.Checked)
                    _genernalSettingMgr.StartUpPage = StartupTabsTypes.LastTabsOnStartup;
                else
                    _genernalSettingMgr.StartUpPage = StartupTabsTypes.HomeTabOnStartup;
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        #endregion

        #region 操作

        /// <summary>
        /// Asks a yes/no question with texts from the Config resources. On Yes it makes Internet
        /// Explorer the default and flips both buttons. No changes nothing, and if the registry
        /// call throws, the error is logged and the buttons keep their state.
        /// </summary>
        private void OnbtnSetIEAsDefaultClick(object sender, EventArgs e)
        {
            try
            {
                IMessageBox msgbox1 = _factory.CreateMessageBox("msgbox1");

                DialogResult result = msgbox1.Show(
                    ResUtil.GetString(ResEnum.Config, "StartSetting_SetIEAsDefault"),
                    ResUtil.GetString(ResEnum.Config, "StartSetting_SetIEAsDefaultAlert"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    WrappedRegistryOperaton.SetIEAsDefaultExplorer();
                    ChangeDefaultBrowserButtonStatus();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        } 

        /// <summary>
        /// Counterpart of the handler above, for making this client the default; it also sets the
        /// message box's Top to 0 before showing it. Neither handler touches HasChanged, because
        /// the registry is changed here and not in Update.
        /// </summary>
        private void OnbtnSetDefaultClick(object sender, EventArgs e)
        {
            try
            {
                IMessageBox msgbox1 = _factory.CreateMessageBox("msgbox1");

                msgbox1.Top = 0;

                DialogResult result = msgbox1.Show(
                    ResUtil.GetString(ResEnum.Config, "StartSetting_SetAsDefault"),
                    ResUtil.GetString(ResEnum.Config, "StartSetting_SetAsDefaultAlert"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                
                if (result == DialogResult.Yes)
                {
                    WrappedRegistryOperaton.SetAsDefaultExplorer();
                    ChangeDefaultBrowserButtonStatus();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        } 
  
        /// <summary>
        /// Hooked to the Click of both check boxes and all three radio buttons; it only raises the
        /// flag and never clears it.
        /// </summary>
        private void OnControlsTextChanged(object sender, EventArgs e)
        {
            try
            {
                HasChanged = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion
        #region 私有辅助

        /// <summary>
        /// UI初始化
        /// </summary>
        private void InitForm()
        {
            _gbxClientStartSetting = _factory.CreateGroupBox("group-box-start-setting");
            _gbxStartOpen = _factory.CreateGroupBox("group-box-start-open");

            _pnlStartSetting = _factory.CreateSettingDlgPanel("panel-settingdialog-startsetting");


            _chkStartClientWithOs = _factory.CreateCheckBox("check-box-start-client-with-os");
            _chkAlertWhenUnDefault = _factory.CreateCheckBox("check-box-alert-when-un-default");

            _btnSetDefault = _factory.CreateButton("button-set-default");
            _btnSetDefault.UseDefaultStyle = true;

            _btnSetIEAsDefault = _factory.CreateButton("button-set-ie-as-default");
            _btnSetIEAsDefault.UseDefaultStyle = true;

            _rdoOpenBlank = _factory.CreateRadioButton("radio-button-open-home-page");
            _rdoOpenLastPage = _factory.CreateRadioButton("radio-button-open-blank");
            _rdoOpenHomePage = _factory.CreateRadioButton("radio-button-open-last-page");

            // Captions are looked up by key in the Config resource set.
            _gbxClientStartSetting.Text = ResUtil.GetString(ResEnum.Config, "StartSetting_ClientStartSetting");
            _gbxStartOpen.Text = ResUtil.GetString(ResEnum.Config, "StartSetting_OpenWhenRun");

            _chkStartClientWithOs.Text = ResUtil.GetString(ResEnum.Config, "StartSetting_StartClientWithOs");
            _chkAlertWhenUnDefault.Text = ResUtil.GetString(ResEnum.Config, "StartSetting_CallMeWhenNotDefault");

            _btnSetDefault.Text = ResUtil.GetString(ResEnum.Config, "StartSetting_SetAsDefaultText");
            _btnSetIEAsDefault.Text = ResUtil.GetString(ResEnum.Config, "StartSetting_SetIEAsDefaultText");

            _rdoOpenBlank.Text = ResUtil.GetString(ResEnum.Config, "StartSetting_OpenBlankPage");
            _rdoOpenLastPage.Text = ResUtil.GetString(ResEnum.Config, "StartSetting_OpenLastPage");
            _rdoOpenHomePage.Text = ResUtil.GetString(ResEnum.Config, "StartSetting_OpenInternetHomePage");

            _chkStartClientWithOs.AutoSize = true;
            _chkAlertWhenUnDefault.AutoSize = true;

            _rdoOpenBlank.AutoSize = true;
            _rdoOpenLastPage.AutoSize = true;
            _rdoOpenHomePage.AutoSize = true;

            _pnlStartSetting.AddChild(_gbxClientStartSetting);
            _pnlStartSetting.AddChild(_gbxStartOpen);

            _gbxClientStartSetting.AddChild(_chkStartClientWithOs);
            _gbxClientStartSetting.AddChild(_chkAlertWhenUnDefault);
            _gbxClientStartSetting.AddChild(_btnSetDefault);
            _gbxClientStartSetting.AddChild(_btnSetIEAsDefault);

            _gbxStartOpen.AddChild(_rdoOpenBlank);
            _gbxStartOpen.AddChild(_rdoOpenLastPage);
            _gbxStartOpen.AddChild(_rdoOpenHomePage);

            // Button clicks go to the registry handlers; option clicks go to the dirty-flag
            // handler.
            _btnSetDefault.Click += new EventHandler(OnbtnSetDefaultClick);
            _btnSetIEAsDefault.Click += new EventHandler(OnbtnSetIEAsDefaultClick);

            _chkStartClientWithOs.Click += new EventHandler(OnControlsTextChanged);
            _chkAlertWhenUnDefault.Click += new EventHandler(OnControlsTextChanged);
            _rdoOpenBlank.Click += new EventHandler(OnControlsTextChanged);
            _rdoOpenLastPage.Click += new EventHandler(OnControlsTextChanged);
            _rdoOpenHomePage.Click += new EventHandler(OnControlsTextChanged);
        }

        /// <summary>
        /// If the registry reports this client as the default, only the Internet Explorer button is
        /// enabled; otherwise only the set-as-default button is.
        /// </summary>
        private void CheckDefaultBrowserButtonVisable()
        {
            if (WrappedRegistryOperaton.IsDefaultExplorer())
            {
                _btnSetDefault.Enabled = false;
                _btnSetIEAsDefault.Enabled = true;
            }
            else
            {
                _btnSetDefault.Enabled = true;
                _btnSetIEAsDefault.Enabled = false;
            }
        }

        /// <summary>
        /// Inverts both buttons without asking the registry again. Starting from the state set
        /// above, this keeps exactly one enabled: after a successful set-as-default, set-default
        /// becomes disabled and the Internet Explorer button enabled.
        /// </summary>
        private void ChangeDefaultBrowserButtonStatus()
        {
            _btnSetDefault.Enabled = !_btnSetDefault.Enabled;
            _btnSetIEAsDefault.Enabled = !_btnSetIEAsDefault.Enabled;
        }
        #endregion
    }
}
