/*
 * Builds and drives the privacy page of a settings dialog: a label and five check boxes created
 * through the injected IUIFactory and placed on one panel. Load and LoadDefault copy exit-cleanup
 * flags into the boxes, from _genernalSettingMgr or from the shared default setting, and Update
 * writes the boxes back to _genernalSettingMgr. The first box is a master switch: CheckItemsStatus
 * enables the other four only while it is checked. Any box change marks the page changed, which
 * raises InputChanged once until the flag is cleared.
 */
using System;
using System.Text;
using SolsaVio;
using VelleRa.Base;

namespace VelleRa
{
    internal class SafeSettingUIMgr
    {
        private IUIFactory _factory = null;

        private GenernalSettingMgr _genernalSettingMgr = null;
        private ApplySettingMgr _applySettingMgr = null;
        private CustomSettingMgr _customSettingMgr = null;
        private ExtensionSettingMgr _extensionSettingMgr = null;

        // 安全性设置控件
        private ILabel _lblAutoClean;
        private ICheckBox _chkUseAutoClean;
        private ICheckBox _chkCleanHistroy;
        private ICheckBox _chkCleanCookies;
        private ICheckBox _chkCleanInputUrl;
        private ICheckBox _chkCleanSearchHistroy;
        private IPanel _pnlSafeSetting;

        private bool _hasChanged = false;

        #region Properties / Events

        /// <summary>
        /// 隐私设置窗口
        /// </summary>
        public IPanel PnlSafeSetting
        {
            get { return _pnlSafeSetting; }
        }

        /// <summary>
        /// 是否改变
        /// </summary>
        public bool HasChanged
        {
            get { return _hasChanged; }
            set 
            {
                // Only a real transition does anything, and only false to true raises
                // InputChanged, so further changes while already dirty raise nothing and setting
                // false is silent.
                if (_hasChanged != value)
                {
                    _hasChanged = value;
                    if (_hasChanged && InputChanged != null)
                    {
                        InputChanged(this, new EventArgs());
                    }
                }
            }
        }

        public event EventHandler InputChanged;
        #endregion

        public SafeSettingUIMgr(IUIFactory factory, GenernalSettingMgr genernalSettingMgr,
            CustomSettingMgr customSettingMgr, ApplySettingMgr applySettingMgr, ExtensionSettingMgr extensionSettingMgr)
        {
            _factory = factory;
            _genernalSettingMgr = genernalSettingMgr;
            _applySettingMgr = applySettingMgr;
            _customSettingMgr = customSettingMgr;
            _extensionSettingMgr = extensionSettingMgr;

            // Order matters: Load fills the controls InitForm creates, and its CheckItemsStatus
            // call sets HasChanged, so the next line resets it to leave a new page unchanged; no
            // InputChanged handler can be attached yet.
            InitForm();
            Load();
            HasChanged = false;
        }

        /// <summary>
        /// 加载
        /// </summary>
        public void Load()
        {
            // The explicit CheckItemsStatus call at the end applies the enable rule and marks the
            // page changed, so calling Load later raises InputChanged if the page was unchanged.
            _chkUseAutoClean.Checked = _genernalSettingMgr.IsClearRecordWhenExit;
            _chkCleanHistroy.Checked = _genernalSettingMgr.ClearBrowserHistroyWhenExit;
            _chkCleanCookies.Checked = _genernalSettingMgr.ClearCookiesWhenExit;
            _chkCleanInputUrl.Checked = _genernalSettingMgr.ClearInputWebAddressWhenExit;
            _chkCleanSearchHistroy.Checked = _genernalSettingMgr.ClearSearchHistroyWhenExit;

            CheckItemsStatus(null, null);
        }

        /// <summary>
        /// 加载为缺省值
        /// </summary>
        public void LoadDefault()
        {
            // Same steps as Load, reading ClientConfigrationMgr.Instance.DefaultSetting; nothing
            // reaches _genernalSettingMgr until Update runs.
            _chkUseAutoClean.Checked = ClientConfigrationMgr.Instance.DefaultSetting.IsClearRecordWhenExit;
            _chkCleanHistroy.Checked = ClientConfigrationMgr.Instance.DefaultSetting.ClearBrowserHistroyWhenExit;
            _chkCleanCookies.Checked = ClientConfigrationMgr.Instance.DefaultSetting.ClearCookiesWhenExit;
            _chkCleanInputUrl.Checked = ClientConfigrationMgr.Instance.DefaultSetting.ClearInputWebAddressWhenExit;
            _chkCleanSearchHistroy.Checked = ClientConfigrationMgr.Instance.DefaultSetting.ClearSearchHistroyWhenExit;

            CheckItemsStatus(null, null);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Update()
        {
            // Copies all five states, including boxes disabled by the master switch; an exception
            // from a setter is logged and the later assignments are skipped. HasChanged is left as
            // it is.
            try
            {
                _genernalSettingMgr.IsClearRecordWhenExit = _chkUseAutoClean.Checked;
                _genernalSettingMgr.ClearBrowserHistroyWhenExit = _chkCleanHistroy.Checked;
                _genernalSettingMgr.ClearCookiesWhenExit = _chkCleanCookies.Checked;
                _genernalSettingMgr.ClearInputWebAddressWhenExit = _chkCleanInputUrl.Checked;
                _genernalSettingMgr.ClearSearchHistroyWhenExit = _chkCleanSearchHistroy.Checked;
            }
            catch (Exception exc)
            {
                BrinovikTrace.Error(exc.ToString());
            }
        }

        #region private functions
        /// <summary>
        /// Shared CheckedChanged handler for the four dependent boxes and the tail of
        /// CheckItemsStatus; sender and e are ignored and may be null. The catch keeps an exception
        /// from an InputChanged subscriber inside the handler.
        /// </summary>
        private void OnControlsTextChanged(object sender, EventArgs e)
        {
            try
            {
                HasChanged = true;
            }
            catch (Exception exc)
            {
                BrinovikTrace.Error(exc.ToString());
            }
        }

        private void InitForm()
        {   
            _lblAutoClean = _factory.CreateLabel("label-auto-clean");
            _chkUseAutoClean = _factory.CreateCheckBox("check-box-use-auto-clean");
            _chkCleanHistroy = _factory.CreateCheckBox("check-box-clean-histroy");
            _chkCleanCookies = _factory.CreateCheckBox("check-box-clean-cookies");
            _chkCleanInputUrl = _factory.CreateCheckBox("check-box-clean-input-url");
            _chkCleanSearchHistroy = _factory.CreateCheckBox("check-box-clean-search-histroy");
            _pnlSafeSetting = _factory.CreateSettingDlgPanel("panel-safe-setting");
         
            _pnlSafeSetting.AddChild(_lblAutoClean);
            _pnlSafeSetting.AddChild(_chkUseAutoClean);
            _pnlSafeSetting.AddChild(_chkCleanHistroy);
            _pnlSafeSetting.AddChild(_chkCleanCookies);
            _pnlSafeSetting.AddChild(_chkCleanInputUrl);
            _pnlSafeSetting.AddChild(_chkCleanSearchHistroy);

            _lblAutoClean.AutoSize = true;
            _chkUseAutoClean.AutoSize = true;
            _chkCleanHistroy.AutoSize = true;
            _chkCleanCookies.AutoSize = true;
            _chkCleanInputUrl.AutoSize = true;
            _chkCleanSearchHistroy.AutoSize = true;

            _lblAutoClean.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "SafeSetting_AutoClean");
            _chkUseAutoClean.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "SafeSetting_UseAutoClean");
            _chkCleanHistroy.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "SafeSetting_CleanHistroy");
            _chkCleanCookies.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "SafeSetting_CleanCookies");
            _chkCleanInputUrl.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "SafeSetting_CleanInputUrl");
            _chkCleanSearchHistroy.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "SafeSetting_CleanSearchHistroy");

            // Handlers are attached after captions and layout are set. The master box goes to
            // CheckItemsStatus, so toggling it updates the enable state and marks the change; the
            // other four only mark the change.
            _chkUseAutoClean.CheckedChanged += CheckItemsStatus;
            _chkCleanHistroy.CheckedChanged += OnControlsTextChanged;
            _chkCleanCookies.CheckedChanged += OnControlsTextChanged;
            _chkCleanInputUrl.CheckedChanged += OnControlsTextChanged;
            _chkCleanSearchHistroy.CheckedChanged += OnControlsTextChanged;
        }

        private void CheckItemsStatus(object sender, EventArgs e)
        {
            // Example: unchecking the master box disables all four cleanup boxes but keeps their
            // checked state, so Update still saves those states.
            if (_chkUseAutoClean.Checked)
            {
                _chkCleanHistroy.Enabled = true;
                _chkCleanCookies.Enabled = true;
                _chkCleanInputUrl.Enabled = true;
                _chkCleanSearchHistroy.Enabled = true;
            }
            else
            {
                _chkCleanHistroy.Enabled = false;
                _chkCleanCookies.Enabled = false;
                _chkCleanInputUrl.Enabled = false;
                _chkCleanSearchHistroy.Enabled = false;
            }

            // Every call, including those from Load and LoadDefault with null arguments, ends by
            // marking the page changed.
            OnControlsTextChanged(sender, e);
        }
        #endregion
    }
}
