#region File Description

////////////////////////////////////////////////////////////////////////////////
// FileName:ClientConfigUIMgr.cs
// Description:浏览器客户端设置UI管理类(ClientConfigSettingDialog插件入口类)
////////////////////////////////////////////////////////////////////////////////
#endregion
using System;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;

namespace VelleRa
{
    /// <summary>
    /// 客户端配置UI管理类
    /// </summary>
    public class ClientConfigUIMgr : ICommandHandler, IEventHandler
    {
        #region 私有字段

        /// <summary>
        /// 控制器
        /// </summary>
        PrimaryController _clientCtrller;

        /// <summary>
        /// UI组件
        /// </summary>
        IUIFactory _iUIFactory;

        #endregion 私有字段

        #region 构造函数

        /// <summary>
        /// The constructor is public and empty, so the Instance singleton does not stop other
        /// instances from being made. All setup happens later, in Initialize and ShowSettingDialog.
        /// The _hasShowed flag is static, so every instance shares it.
        /// </summary>
        public ClientConfigUIMgr()
        {

        }

        #endregion 构造函数

        #region 单例模式

        /// <summary>
        /// This is the lock object for the lazy creation in Instance. It is static, so the same
        /// lock guards creation for every caller.
        /// </summary>
        private static object _synRoot = new object();

        /// <summary>
        /// 客户端配置单例
        /// </summary>
        private static volatile ClientConfigUIMgr _clientConfigUIMgr;

        /// <summary>
        /// 客户端配置单例
        /// </summary>
        public static ClientConfigUIMgr Instance
        {
            get
            {
                // The first check skips the lock once the singleton exists, so later reads of
                // Instance cost only a volatile field read.
                if (_clientConfigUIMgr == null)
                {
                    // Only the thread that gets this lock may create the instance. Other threads
                    // that also saw null wait here.
                    lock (_synRoot)
                    {
                        // The second check is needed because two threads can both pass the outer
                        // null test. Without it, the thread that got the lock second would replace
                        // the first thread's instance.
                        if (_clientConfigUIMgr == null)
                        {
                            // The field is volatile, so a thread that reads it in the outer check
                            // sees this write.
                            _clientConfigUIMgr = new ClientConfigUIMgr();
                        }
                    }
                }

                // Every call returns the same object, whether it was created just now or earlier.
                return _clientConfigUIMgr;
            }
        }

        #endregion 单例模式

        #region 初始化管理器

        /// <summary>
        /// 设置对话框接口
        /// </summary>
        ICompactWindow _settingDialog;

        /// <summary>
        /// 通用设置管理类
        /// </summary>
        GenernalSettingMgr _genernalSettingMgr;

        /// <summary>
        /// 用户使用环境配置管理类
        /// </summary>
        ApplySettingMgr _applySettingMgr;

        /// <summary>
        /// 自定义配置管理类
        /// </summary>
        CustomSettingMgr _customSettingMgr;

        /// <summary>
        /// 客户端设置管理类
        /// </summary>
        ClientSettingMgr _clientSettingMgr;

        /// <summary>
        /// 扩展功能管理类
        /// </summary>
        ExtensionSettingMgr _extensionSettingMgr;

        /// <summary>
        /// 初始化所有的管理器
        /// </summary>
        private void InitAllMgr()
        {
            // The five setting managers come from ClientConfigrationMgr.Instance on every show.
            // Every page UI manager built below gets the same five objects, so the pages write
            // into shared setting state. Initialize must run first, because _iUIFactory and
            // _clientCtrller are passed to every page manager.
            _applySettingMgr = ClientConfigrationMgr.Instance.ApplySettingMgr;
            _clientSettingMgr = ClientConfigrationMgr.Instance.ClientSettingMgr;
            _customSettingMgr = ClientConfigrationMgr.Instance.CustomSettingMgr;
            _extensionSettingMgr = ClientConfigrationMgr.Instance.ExtensionSettingMgr;
            _genernalSettingMgr = ClientConfigrationMgr.Instance.GenernalSettingMgr;

            // Each call builds new page UI managers, and so new page panels. DisposeAllMgr drops
            // them when the window closes through OK or Cancel, and the next ShowSettingDialog
            // builds them again.
            _adslSettingUIMgr = new AdslSettingUIMgr(_iUIFactory, _genernalSettingMgr,
            _customSettingMgr, _applySettingMgr, _extensionSettingMgr);

            _browserShortCutKeySettingUIMgr = new BrowserShortCutKeySettingUIMgr(_iUIFactory,
            _genernalSettingMgr, _customSettingMgr, _applySettingMgr, _extensionSettingMgr);

            _dataRoamSettingUIMgr = new DataRoamSettingUIMgr(_iUIFactory, _genernalSettingMgr, 
            _customSettingMgr, _applySettingMgr, _extensionSettingMgr);

            _genernalSettingUIMgr = new GenernalSettingUIMgr(_iUIFactory, _genernalSettingMgr,
            _customSettingMgr, _applySettingMgr, _extensionSettingMgr);

            // Besides the four setting managers, the other-settings page and the screen page are
            // the only pages that also receive the controller.
            _otherSettingUIMgr = new OtherSettingUIMgr(_iUIFactory, _genernalSettingMgr,
            _customSettingMgr, _applySettingMgr, _extensionSettingMgr, _clientCtrller);

            _safeSettingUIMgr = new SafeSettingUIMgr(_iUIFactory, _genernalSettingMgr,
            _customSettingMgr, _applySettingMgr, _extensionSettingMgr);

            _screenSettingUIMgr = new ScreenSettingUIMgr(_iUIFactory, _genernalSettingMgr,
            _customSettingMgr, _applySettingMgr, _extensionSettingMgr, _clientCtrller);

            _shortCutKeySettingUIMgr = new ShortCutKeySettingUIMgr(_iUIFactory, _genernalSettingMgr,
            _customSettingMgr, _applySettingMgr, _extensionSettingMgr);

            _skinSettingUIMgr = new SkinSettingUIMgr(_iUIFactory, _genernalSettingMgr,
            _customSettingMgr, _applySettingMgr, _extensionSettingMgr);

            _startSettingUIMgr = new StartSettingUIMgr(_iUIFactory, _genernalSettingMgr,
            _customSettingMgr, _applySettingMgr, _extensionSettingMgr);

            _toolsSettingUIMgr = new ToolsSettingUIMgr(_iUIFactory, _genernalSettingMgr,
            _customSettingMgr, _applySettingMgr, _extensionSettingMgr);

            _urlPakeSettingMgr = new UrlPakeSettingUIMgr(_iUIFactory, _genernalSettingMgr,
            _customSettingMgr, _applySettingMgr, _extensionSettingMgr);
        }

        #endregion 初始化管理器

        #region 事件

        #region 主窗体事件

        /// <summary>
        /// This handler is attached to the window's Disposed event in InitForm. It ties the static
        /// _hasShowed flag to the window's lifetime.
        /// </summary>
        private void OnsettingDialogDisposed(object sender, EventArgs e)
        {
            try
            {
                // Clearing the flag lets the next ShowSettingDialog build a new window. Otherwise
                // it would try to focus the disposed one.
                if (_hasShowed == true)
                {
                    _hasShowed = false;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Cancel never calls UpdateSetting, so changes made since the last Apply are not saved.
        /// </summary>
        private void OnbtnCancelClick(object sender, EventArgs e)
        {
            try
            {
                // The window is disposed first. If that throws, DisposeAllMgr is skipped and the
                // error is only logged.
                _settingDialog.Dispose();
                // After this, the page manager fields are null until ShowSettingDialog runs
                // InitAllMgr again.
                DisposeAllMgr();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// OK saves only when _settingHasChanged is set. That flag is set by OnSettingInputChanged
        /// and cleared by Apply. So OK right after Apply, with no further edits, closes without
        /// writing again.
        /// </summary>
        private void OnbtnOkClick(object sender, EventArgs e)
        {
            try
            {
                if (_settingHasChanged == true)
                {
                    // UpdateSetting writes every page, not only the ones whose HasChanged is set,
                    // and then saves once.
                    UpdateSetting();
                    // The flag is cleared after a save that succeeds. If UpdateSetting throws, the
                    // flag stays set and the window is not disposed.
                    _settingHasChanged = false;
                }
                _settingDialog.Dispose();
                DisposeAllMgr();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Resetting to defaults changes only what the pages hold. Nothing is saved until Apply, or
        /// OK while _settingHasChanged is set.
        /// </summary>
        private void OnbtnLoadDefaultClick(object sender, EventArgs e)
        {
            try
            {
                LoadDefault();
                // The per-page HasChanged flags are cleared even when the user answers Cancel in
                // the confirmation box inside LoadDefault.
                SetAllPanelHasChange(false);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Apply always saves; it does not check _settingHasChanged. The button itself is enabled
        /// only after an InputChanged event, or by the factory's default before InitForm disables
        /// it.
        /// </summary>
        private void OnbtnApplyClick(object sender, EventArgs e)
        {
            try
            {
                // 需要判断外部工具是否已经修改
                _screenSettingUIMgr.ReloadCanUseTools(_toolsSettingUIMgr.GetCurrentOutsideTools());

                // UpdateSetting ends with ClientConfigrationMgr.Instance.Save, so Apply persists
                // at once. The window stays open.
                UpdateSetting();
                // Apply stays disabled until some page raises InputChanged again.
                _btnApply.Enabled = false;
                _settingHasChanged = false;
                // Clearing every page's HasChanged also means the screen page skips its tool-list
                // reload on the next switch, until the tools page changes again.
                SetAllPanelHasChange(false);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Every page's InputChanged is routed here. One edit on any page both enables Apply and
        /// marks the whole dialog as changed for OK.
        /// </summary>
        private void OnSettingInputChanged(object sender, EventArgs e)
        {
            try
            {
                if (_btnApply.Enabled == false)
                {
                    _btnApply.Enabled = true;
                }
                _settingHasChanged = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion 主窗体事件

        #region 左侧触发事件

        /// <summary>
        /// Every page handler below follows the same steps. It returns early if its page is already
        /// current, hides the previous page if there is one, then records its own panel as current
        /// and shows it. InitForm also calls these handlers with null sender and args, which they
        /// never read.
        /// </summary>
        private void OnStartSettingClick(object sender, EventArgs e)
        {
            try
            {
                // Clicking the page that is already shown does nothing.
                if (_currentPanel == _startSettingUIMgr.PnlStartSetting)
                {
                    return;
                }
                // _currentPanel is null only before any page has been shown. Otherwise the old
                // page is hidden, so one page is visible at a time.
                if (_currentPanel != null)
                {
                    _currentPanel.Visible = false;
                }
                _currentPanel = _startSettingUIMgr.PnlStartSetting;
                _startSettingUIMgr.PnlStartSetting.Visible = true;
                // Only the start page and the general page force a repaint after being shown.
                _startSettingUIMgr.PnlStartSetting.Invalidate();
            }
            catch (Exception ex)           
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnGeneralSettingClick(object sender, EventArgs e)
        {
            try
            {
                if (_currentPanel == _genernalSettingUIMgr.PnlgeneralSetting)
                {
                    return;
                }
                if (_currentPanel != null)
                {
                    _currentPanel.Visible = false;
                }
                _currentPanel = _genernalSettingUIMgr.PnlgeneralSetting;
                _genernalSettingUIMgr.PnlgeneralSetting.Visible = true;
                _genernalSettingUIMgr.PnlgeneralSetting.Invalidate();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// There is no case for the skin page in InitForm's page switch, so only its button click
        /// reaches this handler.
        /// </summary>
        private void OnSkinSettingClick(object sender, EventArgs e)
        {
            try
            {
                if (_currentPanel == _skinSettingUIMgr.PnlSkinSetting)
                {
                    return;
                }
                if (_currentPanel != null)
                {
                    _currentPanel.Visible = false;
                }
                _currentPanel = _skinSettingUIMgr.PnlSkinSetting;
                _skinSettingUIMgr.PnlSkinSetting.Visible = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnPlugInSettingClick(object sender, EventArgs e)
        {
        }

        private void OnDataRoamSettingClick(object sender, EventArgs e)
        {
            try
            {
                if (_currentPanel == _dataRoamSettingUIMgr.PnlDataRoamSetting)
                {
                    return;
                }
                if (_currentPanel != null)
                {
                    _currentPanel.Visible = false;
                }
                _currentPanel = _dataRoamSettingUIMgr.PnlDataRoamSetting;
                _dataRoamSettingUIMgr.PnlDataRoamSetting.Visible = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnOtherSettingClick(object sender, EventArgs e)
        {
            try
            {
                if (_currentPanel == _otherSettingUIMgr.PnlOtherSetting)
                {
                    return;
                }
                if (_currentPanel != null)
                {
                    _currentPanel.Visible = false;
                }
                _currentPanel = _otherSettingUIMgr.PnlOtherSetting;
                _otherSettingUIMgr.PnlOtherSetting.Visible = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnProxySettingClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The ADSL page's panel property is named AdslSettingPanel, not Pnl…, but the switching
        /// steps are the same.
        /// </summary>
        private void OnAdslSettingClick(object sender, EventArgs e)
        {
            try
            {
                if (_currentPanel == _adslSettingUIMgr.AdslSettingPanel)
                {
                    return;
                }
                if (_currentPanel != null)
                {
                    _currentPanel.Visible = false;
                }
                _currentPanel = _adslSettingUIMgr.AdslSettingPanel;
                _adslSettingUIMgr.AdslSettingPanel.Visible = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnShortCutKeySettingClick(object sender, EventArgs e)
        {
            try
            {
                if (_currentPanel == _shortCutKeySettingUIMgr.PnlShortCutKeySetting)
                {
                    return;
                }
                if (_currentPanel != null)
                {
                    _currentPanel.Visible = false;
                }
                _currentPanel = _shortCutKeySettingUIMgr.PnlShortCutKeySetting;
                _shortCutKeySettingUIMgr.PnlShortCutKeySetting.Visible = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnMouseSettingClick(object sender, EventArgs e)
        {
        }

        private void OnSafeSettingClick(object sender, EventArgs e)
        {
            try
            {
                if (_currentPanel == _safeSettingUIMgr.PnlSafeSetting)
                {
                    return;
                }
                if (_currentPanel != null)
                {
                    _currentPanel.Visible = false;
                }
                _currentPanel = _safeSettingUIMgr.PnlSafeSetting;
                _safeSettingUIMgr.PnlSafeSetting.Visible = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// The screen page is the one page whose handler does extra work before showing: it may
        /// refresh its tool list from the tools page.
        /// </summary>
        private void OnScreenSettingClick(object sender, EventArgs e)
        {
            try
            {
                if (_currentPanel == _screenSettingUIMgr.PnlScreenSetting)
                {
                    return;
                }
                if (_currentPanel != null)
                {
                    _currentPanel.Visible = false;
                }
                // 需要判断外部工具是否已经修改
                if (_toolsSettingUIMgr.HasChanged == true)
                {
                    // This runs only while the tools page's HasChanged is true. Apply and Load
                    // Default clear that flag through SetAllPanelHasChange.
                    _screenSettingUIMgr.ReloadCanUseTools(_toolsSettingUIMgr.GetCurrentOutsideTools());
                }
                // The tool list is refreshed before the panel becomes visible, so the page appears
                // with the current list.
                _currentPanel = _screenSettingUIMgr.PnlScreenSetting;
                _screenSettingUIMgr.PnlScreenSetting.Visible = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnToolsSettingClick(object sender, EventArgs e)
        {
            try
            {
                if (_currentPanel == _toolsSettingUIMgr.PnlToolsSetting)
                {
                    return;
                }
                if (_currentPanel != null)
                {
                    _currentPanel.Visible = false;
                }
                _currentPanel = _toolsSettingUIMgr.PnlToolsSetting;
                _toolsSettingUIMgr.PnlToolsSetting.Visible = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnUrlPakeSettingClick(object sender, EventArgs e)
        {
            try
            {
                if (_currentPanel == _urlPakeSettingMgr.PnlUrlPake)
                {
                    return;
                }
                if (_currentPanel != null)
                {
                    _currentPanel.Visible = false;
                }
                _currentPanel = _urlPakeSettingMgr.PnlUrlPake;
                _urlPakeSettingMgr.PnlUrlPake.Visible = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnBrowserShortCutKeySettingClick(object sender, EventArgs e)
        {
            try
            {
                if (_currentPanel == _browserShortCutKeySettingUIMgr.PnlBrowserShortCutKey)
                {
                    return;
                }
                if (_currentPanel != null)
                {
                    _currentPanel.Visible = false;
                }
                _currentPanel = _browserShortCutKeySettingUIMgr.PnlBrowserShortCutKey;
                _browserShortCutKeySettingUIMgr.PnlBrowserShortCutKey.Visible = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion 主窗体事件

        #region ToolsSettingUIMgr事件

        /// <summary>
        /// This handler is raised by the tools page and attached in InitForm. It keeps the screen
        /// page's list in step with the tools page while both pages are open, without waiting for a
        /// page switch or Apply.
        /// </summary>
        private void OntoolsSettingUIMgrOutSideToolsChanged(object sender, EventArgs e)
        {
            // 更改外部工具时通知屏幕设置重新加载可用工具列表
            _screenSettingUIMgr.ReloadCanUseTools(_toolsSettingUIMgr.GetCurrentOutsideTools());
        }

        /// <summary>
        /// The screen page receives each tool the tools page adds, as the user id and tool name
        /// carried in the event args.
        /// </summary>
        private void OntoolsSettingUIMgrAddOutsideTools(object sender, AddOutSideToolEventArgs e)
        {
            _screenSettingUIMgr.AddOutSideTools(e.UserId,e.ToolName);
        }
        #endregion ToolsSettingUIMgr事件

        #endregion 事件

        #region 重写接口

        /// <summary>
        /// This receives the commands registered in RegisterCmd. Only command 13001 opens the
        /// dialog. A "page" argument, when present, is cast to ConfigSettingDialogPage and chooses
        /// the first page. Without it, the general page opens.
        /// </summary>
        void ICommandHandler.Excute(AppCommand appCmd)
        {
          switch (appCmd.CommandID)
          {
              case 13001u:
              if (appCmd.TestArgumentsData("page"))
              {
                  // The argument is cast straight to ConfigSettingDialogPage. Stored data of
                  // another type makes the cast throw before Complete is reached.
                  ShowSettingDialog((ConfigSettingDialogPage)appCmd.Arguments.GetData("page"));
              }
              else
              {
                  ShowSettingDialog(ConfigSettingDialogPage.GeneralSetting);
              }
              break;

            // Other command ids do nothing but still reach Complete below.
            default:
              break;
          }

          // Complete is called after the switch for every command id this handler receives.
          appCmd.Complete();
        }

        /// <summary>
        /// Only command 13001 is registered, with this object as its handler, against
        /// ClientStaticDefine.UiControl. The ctrl parameter is not read; the call uses
        /// ClientStaticDefine.UiControl directly.
        /// </summary>
        private void RegisterCmd(Control ctrl)
        {
            _clientCtrller.RegisterCmdUIHandler(new uint[] {
                13001u,
                }
                , this, ClientStaticDefine.UiControl);
        }

        #endregion 重写接口

        #region 接口方法

        /// <summary>
        /// 插件初始化方法
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="iUIFactory"></param>
        public void Initialize(PrimaryController controller, IUIFactory iUIFactory)
        {
            // Initialize must run before any command arrives. It stores the controller and factory
            // that InitAllMgr, InitForm and RegisterCmd read later.
            Control ctrl = ClientStaticDefine.UiControl;

            this._clientCtrller = controller;
            this._iUIFactory = iUIFactory;

            // Commands are registered before events. Both calls need _clientCtrller to be set
            // already.
            RegisterCmd(ctrl);
            RegistEvn();
        }

        /// <summary>
        /// 显示设置对话框
        /// </summary>
        public void ShowSettingDialog(ConfigSettingDialogPage pageType)
        {
            // Because _hasShowed is static, a second show request while the window is open only
            // focuses it. The requested page is ignored in that case.
            if (_hasShowed == true)
            {
                _settingDialog.Focus();
                return;
            }
            // InitAllMgr must run before InitForm, because InitForm adds the page managers' panels
            // to the window and attaches handlers to their events.
            InitAllMgr();
            InitForm((int)pageType);
            // The flag is set before Show. Until the window's Disposed event clears it, later
            // calls only focus this window.
            _hasShowed = true;
            _settingDialog.Show();
            _settingDialog.Focus();
        }

        /// <summary>
        /// 初始化窗体大小
        /// </summary>
        private void InitForm(int pageIndex)
        {
            //创建界面
            _pnlSelectArea = _iUIFactory.CreateSettingDlgPanel(
                "panel-settingdialog-maindialog-selectarea");
            // Each string is a key handed to the UI factory. The factory decides what control it
            // builds for that key.
            _pnlFunction = _iUIFactory.CreateSettingDlgPanel(
                "panel-settingdialog-maindialog-informationarea");
            _rdoGeneralSetting = _iUIFactory.CreateRadioButton(
                "radio-button-general-setting");
            _rdoStartSetting = _iUIFactory.CreateRadioButton(
                "radio-button-start-setting");
            _rdoBrowserShortCutKeySetting = _iUIFactory.CreateRadioButton(
                "radio-button-browser-short-cut-key-setting");
            _rdoUrlPakeSetting = _iUIFactory.CreateRadioButton(
                "radio-button-url-pake-setting");
            _rdoToolsSetting = _iUIFactory.CreateRadioButton(
                "radio-button-tools-setting");
            _rdoScreenSetting = _iUIFactory.CreateRadioButton(
                "radio-button-screen-setting");
            _rdoSafeSetting = _iUIFactory.CreateRadioButton(
                "radio-button-safe-setting");
            _rdoShortCutKeySetting = _iUIFactory.CreateRadioButton(
                "radio-button-short-cut-key-setting");
            _rdoAdslSetting = _iUIFactory.CreateRadioButton(
                "radio-button-adsl-setting");
            _rdoOtherSetting = _iUIFactory.CreateRadioButton(
                "radio-button-other-setting");
            _rdoDataRoamSetting = _iUIFactory.CreateRadioButton(
                "radio-button-data-roam-setting");
            _rdoSkinSetting = _iUIFactory.CreateRadioButton(
                "radio-button-skin-setting");
            _btnApply = _iUIFactory.CreateButton(
                "button-settingdialog-maindialog-apply");
            _btnCancel = _iUIFactory.CreateButton(
                "button-settingdialog-maindialog-cancel");
            _btnLoadDefault = _iUIFactory.CreateButton(
                "button-settingdialog-maindialog-loaddefault");
            _btnOk = _iUIFactory.CreateButton(
                "button-settingdialog-maindialog-ok");
            // The window itself is created after its parts. The parts are attached to it below.
            _settingDialog = _iUIFactory.CreateCompactWindow(
                "compact-settingdialog-miandialog");


            //组建界面
            _pnlSelectArea.AddChild(_rdoGeneralSetting);
            // The radio buttons go into the left-hand select area in the same order as the page
            // panels added to _pnlFunction below.
            _pnlSelectArea.AddChild(_rdoStartSetting);
            _pnlSelectArea.AddChild(_rdoBrowserShortCutKeySetting);
            _pnlSelectArea.AddChild(_rdoUrlPakeSetting);
            _pnlSelectArea.AddChild(_rdoToolsSetting);
            _pnlSelectArea.AddChild(_rdoScreenSetting);
            _pnlSelectArea.AddChild(_rdoSafeSetting);
            _pnlSelectArea.AddChild(_rdoShortCutKeySetting);
            _pnlSelectArea.AddChild(_rdoAdslSetting);
            _pnlSelectArea.AddChild(_rdoOtherSetting);
            _pnlSelectArea.AddChild(_rdoDataRoamSetting);
            _pnlSelectArea.AddChild(_rdoSkinSetting);

            // Button appearance makes each page choice look like a push button in the left-hand
            // list.
            _rdoGeneralSetting.Appearance = Appearance.Button;
            _rdoStartSetting.Appearance = Appearance.Button;
            _rdoBrowserShortCutKeySetting.Appearance = Appearance.Button;
            _rdoUrlPakeSetting.Appearance = Appearance.Button;
            _rdoToolsSetting.Appearance = Appearance.Button;
            _rdoScreenSetting.Appearance = Appearance.Button;
            _rdoSafeSetting.Appearance = Appearance.Button;
            _rdoShortCutKeySetting.Appearance = Appearance.Button;
            _rdoAdslSetting.Appearance = Appearance.Button;
            _rdoOtherSetting.Appearance = Appearance.Button;
            _rdoDataRoamSetting.Appearance = Appearance.Button;
            _rdoSkinSetting.Appearance = Appearance.Button;

            _settingDialog.Text = "设置";

            _rdoGeneralSetting.Text = "常规选项";
            _rdoStartSetting.Text = "启动设置";
            _rdoBrowserShortCutKeySetting.Text = "网址快捷键";
            _rdoUrlPakeSetting.Text = "网址别名";
            _rdoToolsSetting.Text = "外部工具";
            _rdoScreenSetting.Text = "界面设置";
            _rdoSafeSetting.Text = "安全和隐私设置";
            _rdoShortCutKeySetting.Text = "自定义快捷键";
            _rdoAdslSetting.Text = "ADSL设置";
            _rdoOtherSetting.Text = "其他设置";
            _rdoDataRoamSetting.Text = "数据漫游";
            _rdoSkinSetting.Text = "皮肤管理";
            _btnApply.Text = "应用";
            _btnCancel.Text = "取消";
            _btnLoadDefault.Text = "恢复默认值";
            _btnOk.Text = "确定";

            // The window holds the two areas and the four bottom buttons as its direct children.
            _settingDialog.AddChild(_pnlSelectArea);
            _settingDialog.AddChild(_pnlFunction);
            _settingDialog.AddChild(_btnApply);
            _settingDialog.AddChild(_btnCancel);
            _settingDialog.AddChild(_btnLoadDefault);
            _settingDialog.AddChild(_btnOk);

            // All twelve page panels are added to _pnlFunction together. Switching pages only
            // changes which panel is visible.
            _pnlFunction.AddChild(_genernalSettingUIMgr.PnlgeneralSetting);
            _pnlFunction.AddChild(_startSettingUIMgr.PnlStartSetting);
            _pnlFunction.AddChild(_browserShortCutKeySettingUIMgr.PnlBrowserShortCutKey);
            _pnlFunction.AddChild(_urlPakeSettingMgr.PnlUrlPake);
            _pnlFunction.AddChild(_toolsSettingUIMgr.PnlToolsSetting);
            _pnlFunction.AddChild(_screenSettingUIMgr.PnlScreenSetting);
            _pnlFunction.AddChild(_safeSettingUIMgr.PnlSafeSetting);
            _pnlFunction.AddChild(_shortCutKeySettingUIMgr.PnlShortCutKeySetting);
            _pnlFunction.AddChild(_adslSettingUIMgr.AdslSettingPanel);
            _pnlFunction.AddChild(_otherSettingUIMgr.PnlOtherSetting);
            _pnlFunction.AddChild(_dataRoamSettingUIMgr.PnlDataRoamSetting);
            _pnlFunction.AddChild(_skinSettingUIMgr.PnlSkinSetting);

            // The high values place the bottom buttons after lower-indexed siblings in tab order:
            // Load Default, OK, Cancel, Apply.
            _btnLoadDefault.TabIndex = 100;
            _btnOk.TabIndex = 101;
            _btnCancel.TabIndex = 102;
            _btnApply.TabIndex = 103;

            //先完成样式的设置
            _settingDialog.SetTheme();

            //然后设置其他开关
            //设置窗体居中
            int fromTop;
            // The centering below reads Top, Bottom, Left and Right after SetTheme. So it uses
            // whatever size the window has once the theme is applied.
            int size_Y;
            int fromLeft;
            int size_X;

            size_Y = Screen.PrimaryScreen.WorkingArea.Height / 2;
            // This simplifies to the window's vertical centre minus half the working area height.
            // For example, with a working area 1080 tall and the window from 0 to 600: size_Y is
            // 540, and fromTop is (600 - 540 - 540) / 2 = -240.
            fromTop = (_settingDialog.Bottom - size_Y -
                (size_Y - _settingDialog.Top)) / 2;

            size_X = Screen.PrimaryScreen.WorkingArea.Width / 2;
            // The horizontal case works the same way. With a working area 1920 wide and the window
            // from 0 to 800: size_X is 960, and fromLeft is (800 - 960 - 960) / 2 = -560.
            fromLeft = (
                _settingDialog.Right - size_X - (size_X - _settingDialog.Left)) / 2;

            // Subtracting the offsets moves the window's centre to half the working area's width
            // and height. In the examples the new location is (560, 240), so the centre is (960,
            // 540). The working area's own Left or Top is not added, and the integer division
            // truncates odd sizes.
            _settingDialog.Location = new System.Drawing.Point(_settingDialog.Location.X - fromLeft,
                _settingDialog.Location.Y - fromTop);
            _settingDialog.Focus();
            // TopMost keeps the window above other windows while it is open.
            _settingDialog.TopMost = true;
            // Cancel and OK are set as the window's cancel and accept buttons.
            _settingDialog.CancelButton = _btnCancel;
            _settingDialog.AcceptButton = _btnOk;

            //默认显示通用设置
            SetAllPanelVisable(false);
            
            // Page values without a case, such as the skin page, fall back to general settings.
            // Windows clicks the checked page button when the shown dialog gives it the focus, and
            // that click shows its page; Mono does not, so each case shows its page itself.
            switch (pageIndex)
            {
                case (int)ConfigSettingDialogPage.GeneralSetting:
                    _rdoGeneralSetting.Checked = true;
                    OnGeneralSettingClick(null, null);
                    break;
                case (int)ConfigSettingDialogPage.StartSetting:
                    _rdoStartSetting.Checked = true;
                    OnStartSettingClick(null, null);
                    break;
                case (int)ConfigSettingDialogPage.BrowserShortCutKeySetting:
                    _rdoBrowserShortCutKeySetting.Checked = true;
                    OnBrowserShortCutKeySettingClick(null, null);
                    break;
                case (int)ConfigSettingDialogPage.UrlPakeSetting:
                    _rdoUrlPakeSetting.Checked = true;
                    OnUrlPakeSettingClick(null, null);
                    break;
                case (int)ConfigSettingDialogPage.ToolsSetting:
                    _rdoToolsSetting.Checked = true;
                    OnToolsSettingClick(null, null);
                    break;
                // Besides showing its page, this handler refreshes the screen page's tool list if
                // the tools page reports a change.
                case (int)ConfigSettingDialogPage.ScreenSetting:
                    _rdoScreenSetting.Checked = true;
                    OnScreenSettingClick(null, null);
                    break;
                case (int)ConfigSettingDialogPage.SafeSetting:
                    _rdoSafeSetting.Checked = true;
                    OnSafeSettingClick(null, null);
                    break;
                case (int)ConfigSettingDialogPage.ShortCutKeySetting:
                    _rdoShortCutKeySetting.Checked = true;
                    OnShortCutKeySettingClick(null, null);
                    break;
                case (int)ConfigSettingDialogPage.AdslSetting:
                    _rdoAdslSetting.Checked = true;
                    OnAdslSettingClick(null, null);
                    break;
                case (int)ConfigSettingDialogPage.OtherSetting:
                    _rdoOtherSetting.Checked = true;
                    OnOtherSettingClick(null, null);
                    break;
                case (int)ConfigSettingDialogPage.DataRoamSetting:
                    _rdoDataRoamSetting.Checked = true;
                    OnDataRoamSettingClick(null, null);
                    break;
                default:
                    _rdoGeneralSetting.Checked = true;
                    OnGeneralSettingClick(null, null);
                    break;
            }

            //界面中添加事件
            _btnLoadDefault.Click += new EventHandler(OnbtnLoadDefaultClick);
            // The controls are new on every InitForm call, so each handler is attached once per
            // control and never doubled on a reshow.
            _btnOk.Click += new EventHandler(OnbtnOkClick);
            _btnCancel.Click += new EventHandler(OnbtnCancelClick);
            _btnApply.Click += new EventHandler(OnbtnApplyClick);
            // The page-button Click handlers are attached after the page switch above, so the
            // start-up selection goes only through the direct handler calls.
            _rdoGeneralSetting.Click += new EventHandler(OnGeneralSettingClick);
            _rdoStartSetting.Click += new EventHandler(OnStartSettingClick);
            _rdoBrowserShortCutKeySetting.Click += new EventHandler(OnBrowserShortCutKeySettingClick);
            _rdoUrlPakeSetting.Click += new EventHandler(OnUrlPakeSettingClick);
            _rdoToolsSetting.Click += new EventHandler(OnToolsSettingClick);
            _rdoScreenSetting.Click += new EventHandler(OnScreenSettingClick);
            _rdoSafeSetting.Click += new EventHandler(OnSafeSettingClick);
            _rdoShortCutKeySetting.Click += new EventHandler(OnShortCutKeySettingClick);
            _rdoAdslSetting.Click += new EventHandler(OnAdslSettingClick);
            _rdoOtherSetting.Click += new EventHandler(OnOtherSettingClick);
            _rdoDataRoamSetting.Click += new EventHandler(OnDataRoamSettingClick);
            _rdoSkinSetting.Click += new EventHandler(OnSkinSettingClick);

            // The Disposed handler clears _hasShowed, so the next command builds a new window.
            _settingDialog.Disposed += new EventHandler(OnsettingDialogDisposed);
            // All twelve pages report edits to the same handler. Their InputChanged handlers are
            // attached only after the first page has been chosen.
            _adslSettingUIMgr.InputChanged += new EventHandler(OnSettingInputChanged);
            _browserShortCutKeySettingUIMgr.InputChanged += new EventHandler(OnSettingInputChanged);
            _dataRoamSettingUIMgr.InputChanged += new EventHandler(OnSettingInputChanged);
            _genernalSettingUIMgr.InputChanged += new EventHandler(OnSettingInputChanged);
            _otherSettingUIMgr.InputChanged += new EventHandler(OnSettingInputChanged);
            _safeSettingUIMgr.InputChanged += new EventHandler(OnSettingInputChanged);
            _screenSettingUIMgr.InputChanged += new EventHandler(OnSettingInputChanged);
            _shortCutKeySettingUIMgr.InputChanged += new EventHandler(OnSettingInputChanged);
            _skinSettingUIMgr.InputChanged += new EventHandler(OnSettingInputChanged);
            _startSettingUIMgr.InputChanged += new EventHandler(OnSettingInputChanged);
            _toolsSettingUIMgr.InputChanged += new EventHandler(OnSettingInputChanged);
            _urlPakeSettingMgr.InputChanged += new EventHandler(OnSettingInputChanged);

            // 给_toolsSettingUIMgr注册添加外部工具事件
            _toolsSettingUIMgr.AddOutsideTools += new EventHandler<AddOutSideToolEventArgs>(OntoolsSettingUIMgrAddOutsideTools);
            // 给_toolsSettingUIMgr注册修改外部工具事件
            _toolsSettingUIMgr.OutSideToolsChanged += new EventHandler(OntoolsSettingUIMgrOutSideToolsChanged);
            // Apply starts disabled on each new window and is enabled by the first InputChanged.
            _btnApply.Enabled = false;

        }

        #endregion 接口方法

        #region 所有的主体按钮事件

        /// <summary>
        /// 恢复软件的默认设置
        /// </summary>
        private void LoadDefault()
        {
            // The box is built by the UI factory under the key "msgbox1". Only an OK answer resets
            // anything.
            IMessageBox mesBox = _iUIFactory.CreateMessageBox(
               "msgbox1");
            if (DialogResult.OK == mesBox.Show("设置",
                "您的所有设置都将被覆盖，确认恢复到默认设置？",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
            {
                // Eleven pages are reset; the skin page is not among them. The new values stay in
                // the pages until Apply, or OK while _settingHasChanged is set, writes them.
                _genernalSettingUIMgr.LoadDefault();
                _startSettingUIMgr.LoadDefault();
                _browserShortCutKeySettingUIMgr.LoadDefault();
                _urlPakeSettingMgr.LoadDefault();
                _toolsSettingUIMgr.LoadDefault();
                _screenSettingUIMgr.LoadDefault();
                _safeSettingUIMgr.LoadDefault();
                _shortCutKeySettingUIMgr.LoadDefault();
                _adslSettingUIMgr.LoadDefault();
                _otherSettingUIMgr.LoadDefault();
                _dataRoamSettingUIMgr.LoadDefault();
            }
        }

        /// <summary>
        /// 加载设置信息
        /// </summary>
        private void LoadSetting()
        {
            // LoadSetting reloads all twelve pages, the skin page included. It is called only from
            // CurrentUserChange, either directly or through BeginInvoke.
            _genernalSettingUIMgr.Load();
            _startSettingUIMgr.Load();
            _browserShortCutKeySettingUIMgr.Load();
            _urlPakeSettingMgr.Load();
            _toolsSettingUIMgr.Load();
            _screenSettingUIMgr.Load();
            _safeSettingUIMgr.Load();
            _shortCutKeySettingUIMgr.Load();
            _adslSettingUIMgr.Load();
            _otherSettingUIMgr.Load();
            _dataRoamSettingUIMgr.Load();
            _skinSettingUIMgr.Load();
        }

        /// <summary>
        /// 更新设置信息
        /// </summary>
        private void UpdateSetting()
        {
            // Each page writes its current values into the shared setting managers. Every page is
            // written whatever its HasChanged state.
            _genernalSettingUIMgr.Update();
            _startSettingUIMgr.Update();
            _browserShortCutKeySettingUIMgr.Update();
            _urlPakeSettingMgr.Update();
            _toolsSettingUIMgr.Update();
            _screenSettingUIMgr.Update();
            _safeSettingUIMgr.Update();
            _shortCutKeySettingUIMgr.Update();
            _adslSettingUIMgr.Update();
            _otherSettingUIMgr.Update();
            _dataRoamSettingUIMgr.Update();
            _skinSettingUIMgr.Update();
            // Save runs once, after all twelve pages have written their values.
            ClientConfigrationMgr.Instance.Save();
        }

        /// <summary>
        /// 释放所有管理类
        /// </summary>
        private void DisposeAllMgr()
        {
            // Only the twelve page UI managers are dropped. The five setting managers, the
            // controls and _currentPanel keep their references until the next InitAllMgr and
            // InitForm replace them.
            _genernalSettingUIMgr = null;
            _startSettingUIMgr = null;
            _browserShortCutKeySettingUIMgr = null;
            _urlPakeSettingMgr = null;
            _toolsSettingUIMgr = null;
            _screenSettingUIMgr = null;
            _safeSettingUIMgr = null;
            _shortCutKeySettingUIMgr = null;
            _adslSettingUIMgr = null;
            _otherSettingUIMgr = null;
            _dataRoamSettingUIMgr = null;
            _skinSettingUIMgr = null;
        }

        /// <summary>
        /// 设置所有Panel不可见
        /// </summary>
        /// <param name="visable"></param>
        private void SetAllPanelVisable(Boolean visable)
        {
            // InitForm calls this with false before choosing the first page, so exactly one page
            // becomes visible after the page switch.
            _genernalSettingUIMgr.PnlgeneralSetting.Visible = visable;
            _startSettingUIMgr.PnlStartSetting.Visible = visable;
            _browserShortCutKeySettingUIMgr.PnlBrowserShortCutKey.Visible = visable;
            _urlPakeSettingMgr.PnlUrlPake.Visible = visable;
            _toolsSettingUIMgr.PnlToolsSetting.Visible = visable;
            _screenSettingUIMgr.PnlScreenSetting.Visible = visable;
            _safeSettingUIMgr.PnlSafeSetting.Visible = visable;
            _shortCutKeySettingUIMgr.PnlShortCutKeySetting.Visible = visable;
            _adslSettingUIMgr.AdslSettingPanel.Visible = visable;
            _otherSettingUIMgr.PnlOtherSetting.Visible = visable;
            _dataRoamSettingUIMgr.PnlDataRoamSetting.Visible = visable;
            _skinSettingUIMgr.PnlSkinSetting.Visible = visable;
        }

        /// <summary>
        /// This clears or sets the per-page HasChanged flags together. Apply and Load Default call
        /// it with false. The screen page's tool-list reload depends on the tools page's flag.
        /// </summary>
        private void SetAllPanelHasChange(Boolean value)
        {
            _adslSettingUIMgr.HasChanged = value;
            _browserShortCutKeySettingUIMgr.HasChanged = value;
            _dataRoamSettingUIMgr.HasChanged = value;
            _genernalSettingUIMgr.HasChanged = value;
            _otherSettingUIMgr.HasChanged = value;
            _screenSettingUIMgr.HasChanged = value;
            _shortCutKeySettingUIMgr.HasChanged = value;
            _skinSettingUIMgr.HasChanged = value;
            _startSettingUIMgr.HasChanged = value;
            _toolsSettingUIMgr.HasChanged = value;
            _urlPakeSettingMgr.HasChanged = value;
            _safeSettingUIMgr.HasChanged = value;
        }
        #endregion 所有的主题按钮事件

        #region RegisteUIMgr初始化所需字段

        /// <summary>
        /// 设置界面
        /// </summary>
        IPanel _pnlSelectArea;

        /// <summary>
        /// 设置项的内容
        /// </summary>
        IPanel _pnlFunction;

        /// <summary>
        /// 界面是否已显示
        /// </summary>
        static Boolean _hasShowed = false;

        /// <summary>
        /// 当前控件
        /// </summary>
        IPanel _currentPanel;

        /// <summary>
        /// 加载默认按钮
        /// </summary>
        IButton _btnLoadDefault;

        /// <summary>
        /// 确认按钮
        /// </summary>
        IButton _btnOk;

        /// <summary>
        /// 取消按钮
        /// </summary>
        IButton _btnCancel;

        /// <summary>
        /// 应用按钮
        /// </summary>
        IButton _btnApply;

        /// <summary>
        /// 设置是否已修改
        /// </summary>
        Boolean _settingHasChanged = false;

        /// <summary>
        /// 常规设置
        /// </summary>
        IRadioButton _rdoGeneralSetting;

        /// <summary>
        /// 启动设置
        /// </summary>
        IRadioButton _rdoStartSetting;

        /// <summary>
        /// 网址快捷键
        /// </summary>
        IRadioButton _rdoBrowserShortCutKeySetting;

        /// <summary>
        /// 网址别名
        /// </summary>
        IRadioButton _rdoUrlPakeSetting;

        /// <summary>
        /// 外部工具
        /// </summary>
        IRadioButton _rdoToolsSetting;

        /// <summary>
        /// 屏幕设置
        /// </summary>
        IRadioButton _rdoScreenSetting;

        /// <summary>
        /// 安全和隐私设置
        /// </summary>
        IRadioButton _rdoSafeSetting;

        /// <summary>
        /// 自定义快捷键
        /// </summary>
        IRadioButton _rdoShortCutKeySetting;

        /// <summary>
        /// 互联网设置
        /// </summary>
        IRadioButton _rdoAdslSetting;

        /// <summary>
        /// 其他设置
        /// </summary>
        IRadioButton _rdoOtherSetting;

        /// <summary>
        /// 数据漫游
        /// </summary>
        IRadioButton _rdoDataRoamSetting;

        /// <summary>
        /// 皮肤管理
        /// </summary>
        IRadioButton _rdoSkinSetting;
        #endregion RegisteUIMgr初始化所需字段

        #region 具体的设置管理类

        /// <summary>
        /// 管理Adsl管理类的UI操作
        /// </summary>
        AdslSettingUIMgr _adslSettingUIMgr;

        /// <summary>
        /// 管理浏览器快捷键管理类的UI操作
        /// </summary>
        BrowserShortCutKeySettingUIMgr _browserShortCutKeySettingUIMgr;

        /// <summary>
        /// 管理数据漫游管理类的UI操作
        /// </summary>
        DataRoamSettingUIMgr _dataRoamSettingUIMgr;

        /// <summary>
        /// 管理常规设置管理类的UI操作
        /// </summary>
        GenernalSettingUIMgr _genernalSettingUIMgr;

        /// <summary>
        /// 管理其他设置管理类的UI操作
        /// </summary>
        OtherSettingUIMgr _otherSettingUIMgr;

        /// <summary>
        /// 管理安全设置管理类的UI操作
        /// </summary>
        SafeSettingUIMgr _safeSettingUIMgr;

        /// <summary>
        /// 管理屏幕设置管理类的UI操作
        /// </summary>
        ScreenSettingUIMgr _screenSettingUIMgr;

        /// <summary>
        /// 管理快捷键设置管理类的UI操作
        /// </summary>
        ShortCutKeySettingUIMgr _shortCutKeySettingUIMgr;

        /// <summary>
        /// 管理皮肤设置管理类的UI操作
        /// </summary>
        SkinSettingUIMgr _skinSettingUIMgr;
        /// <summary>
        /// 管理启动设置管理类的UI操作
        /// </summary>
        StartSettingUIMgr _startSettingUIMgr;

        /// <summary>
        /// 管理工具设置管理类的UI操作
        /// </summary>
        ToolsSettingUIMgr _toolsSettingUIMgr;

        /// <summary>
        /// 管理网址别名设置管理类的UI操作
        /// </summary>
        UrlPakeSettingUIMgr _urlPakeSettingMgr;

        #endregion 具体的管理器

        #region 用户切换触发函数
        /// <summary>
        /// This delegate matches LoadSetting, so LoadSetting can be queued on the window's thread
        /// with BeginInvoke.
        /// </summary>
        delegate void UserChangeDelegate();
        /// <summary>
        /// The user-change event is registered as asynchronous, so this method may run off the UI
        /// thread. It acts only while the dialog is shown. It shows a notice, then reloads every
        /// page so the pages show the current user's settings.
        /// </summary>
        private void CurrentUserChange()
        {
            if (_hasShowed == true)
            {
                IMessageBox mesBox = _iUIFactory.CreateMessageBox("msgbox1");
                // The notice is shown before the thread check below, on whatever thread delivered
                // the event.
                mesBox.Show("用户登录变化", "您的登录用户名已经改变，请您重新进行设置!",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                // When the event arrives off the window's thread, LoadSetting is queued onto that
                // thread and this method returns without waiting. Otherwise it runs directly.
                if (_settingDialog.InvokeRequired == true)
                {
                    UserChangeDelegate userChangeDelegate = new UserChangeDelegate(LoadSetting);
                    _settingDialog.BeginInvoke(userChangeDelegate);
                }
                else
                {
                    LoadSetting();
                }
            }
        }

        /// <summary>
        /// This registers the asynchronous event handler for TopBar.LogoutUpdate. A failure is
        /// logged, so Initialize still finishes.
        /// </summary>
        private void RegistEvn()
        {
            try
            {
                // This object is registered as its own handler, so the controller calls Handle
                // below.
                _clientCtrller.RegisterEventAsyncHandler(new uint[] { TopBar.LogoutUpdate }, this);
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Only TopBar.LogoutUpdate is acted on; other event ids are ignored. Any exception from
        /// the reload path is logged, not passed back to the controller.
        /// </summary>
        public void Handle(AppEvent appEvent)
        {
            try
            {
                switch (appEvent.EventID)
                {
                    case TopBar.LogoutUpdate:
                        CurrentUserChange();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion 用户切换触发函数
    }
}
