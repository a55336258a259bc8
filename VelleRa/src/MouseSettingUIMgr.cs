/*
 * Builds the mouse page of a settings dialog and moves three on/off options between its check
 * boxes and the setting managers. The constructor creates the controls through the UI factory,
 * then Load copies the stored values into the check boxes, then the change flag is cleared. Update
 * writes the boxes back to the custom and apply managers. The check boxes' CheckedChanged events
 * feed a shared dirty flag, and InputChanged is raised when that flag goes from false to true, so
 * a listener learns once that the page has unsaved edits.
 */
using System;
using SolsaVio;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.ApplySetting;

namespace VelleRa
{
    class MouseSettingUIMgr
    {
        #region 素材

        IUIFactory _factory;

        /// <summary>
        /// Of the four managers, only the custom and apply managers are read or written in this
        /// class; the general and extension managers are only stored.
        /// </summary>
        GenernalSettingMgr _genernalSettingMgr;
        ApplySettingMgr _applySettingMgr;
        CustomSettingMgr _customSettingMgr;
        ExtensionSettingMgr _extensionSettingMgr;

        ILabel _lblGenernalMouseSetting;
        ILabel _lblMouseGesture;
        ILabel _lblGetDefaultMouseSetting;
        ILabel _lblMouseGestureAlertOne;
        ILabel _lblMouseGestureAlertTwo;

        IPropertyGrid _pgdMouseMoveList;

        ICheckBox _chkMouseRightMoveLink;
        ICheckBox _chkMouseLeftMovelink;
        ICheckBox _chkUseMouseGesture;

        IPanel _pnlMouseSetting;

        ILinkLabel _lklLoadDefault;

        

        #endregion
        #region 属性

        public IPanel PnlMouseSetting
        {
            get { return _pnlMouseSetting; }
        }

        private bool _hasChanged = false;
        /// <summary>
        /// Assigning the value it already holds does nothing. The event fires only on a
        /// false-to-true change, so clearing the flag is silent, and edits after the first raise no
        /// further event until the flag is cleared.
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
        #region 操作
        /// <summary>
        /// Shared handler for the three check boxes: any toggle marks the page dirty, and a handler
        /// error is logged instead of escaping into the control's event.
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
        #region 初始化设置

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="factory">ui工厂</param>
        public MouseSettingUIMgr(IUIFactory factory, GenernalSettingMgr genernalSettingMgr, CustomSettingMgr customSettingMgr, ApplySettingMgr applySettingMgr, ExtensionSettingMgr extensionSettingMgr)
        {
            _factory = factory;

            _genernalSettingMgr = genernalSettingMgr;
            _applySettingMgr = applySettingMgr;
            _customSettingMgr = customSettingMgr;
            _extensionSettingMgr = extensionSettingMgr;

          
            // Controls must exist before Load assigns to them, so InitForm runs first.
            InitForm();
            Load();
            // If Load's Checked assignments raised CheckedChanged, the flag they set is cleared
            // here. No InputChanged reaches a listener yet, because nothing can subscribe before
            // the constructor returns.
            HasChanged = false;
        }

        /// <summary>
        /// The two link options come from the custom manager and the gesture switch from the apply
        /// manager. Calling this again later does not reset HasChanged.
        /// </summary>
        public void Load()
        {
            _chkMouseRightMoveLink.Checked = _customSettingMgr.MouseMoveControlActivation;
            _chkMouseLeftMovelink.Checked = _customSettingMgr.MouseMoveControlNewPage;
            _chkUseMouseGesture.Checked = _applySettingMgr.UseMouseMove;

            MouseMoveCollection mouseMovelist = _applySettingMgr.MouseMoveUseableList;

            foreach (MouseMove item in mouseMovelist)
            {
            }
        }


        /// <summary>
        /// Reverse of Load: each check box is written to the same manager property it was read
        /// from. HasChanged is left as it is, so the caller clears it if needed.
        /// </summary>
        public void Update()
        {
            _customSettingMgr.MouseMoveControlActivation = _chkMouseRightMoveLink.Checked;
            _customSettingMgr.MouseMoveControlNewPage = _chkMouseLeftMovelink.Checked;
            _applySettingMgr.UseMouseMove = _chkUseMouseGesture.Checked;
        }

        #endregion

        #region 私有辅助

        /// <summary>
        /// UI初始化
        /// </summary>
        private void InitForm()
        {
            _lblGenernalMouseSetting = _factory.CreateLabel("label-general-mouse-setting");
            _lblMouseGesture = _factory.CreateLabel("label-mouse-gesture");
            _lblGetDefaultMouseSetting = _factory.CreateLabel("");
            _lblMouseGestureAlertOne = _factory.CreateLabel("label-mouse-gesture-alert-one");
            _lblMouseGestureAlertTwo = _factory.CreateLabel("label-mouse-gesture-alert-two");

            _chkMouseRightMoveLink = _factory.CreateCheckBox("check-box-mouse-right-move-link");
            _chkMouseLeftMovelink = _factory.CreateCheckBox("check-box-mouse-left-move-link");
            _chkUseMouseGesture = _factory.CreateCheckBox("check-box-use-mouse-gesture");

            _pnlMouseSetting = _factory.CreateSettingDlgPanel("panel-mouse-setting");
            _pgdMouseMoveList = _factory.CreatePropertyGrid("property-grid-MouseMoveList");

            _lklLoadDefault = _factory.CreateLinkLabel("link-label-load-mouse-default");

            _lblGenernalMouseSetting.AutoSize = true;
            _lblMouseGesture.AutoSize = true;
            _lblGetDefaultMouseSetting.AutoSize = true;
            _lblMouseGestureAlertOne.AutoSize = true;
            _lblMouseGestureAlertTwo.AutoSize = true;
            _lklLoadDefault.AutoSize = true;

            _pnlMouseSetting.AddChild(_lblGenernalMouseSetting);
            _pnlMouseSetting.AddChild(_lblMouseGesture);
            _pnlMouseSetting.AddChild(_lblGetDefaultMouseSetting);
            _pnlMouseSetting.AddChild(_lblMouseGestureAlertOne);
            _pnlMouseSetting.AddChild(_lblMouseGestureAlertTwo);
            _pnlMouseSetting.AddChild(_chkMouseRightMoveLink);
            _pnlMouseSetting.AddChild(_chkMouseLeftMovelink);
            _pnlMouseSetting.AddChild(_chkUseMouseGesture);
            _pnlMouseSetting.AddChild(_pgdMouseMoveList);
            _pnlMouseSetting.AddChild(_lklLoadDefault);

            // Hooked after the controls exist and before the constructor calls Load.
            _chkMouseRightMoveLink.CheckedChanged += OnControlsTextChanged;
            _chkMouseLeftMovelink.CheckedChanged += OnControlsTextChanged;
            _chkUseMouseGesture.CheckedChanged += OnControlsTextChanged;
         
        }
        #endregion

    }
}
