/*
 * Shows the data-roaming page, with one master check box that turns roaming on and three for
 * favorites, RSS and user settings. The three are enabled only while the master box is checked.
 * Load and LoadDefault fill the boxes from CustomSettingMgr or from the default settings and then
 * reapply that enablement. Update writes all four values back. Any check-box change sets
 * HasChanged, which raises InputChanged only on a false-to-true change.
 */
using System;
using System.Text;
using VelleRa.GeneralSetting;
using SolsaVio;
using VelleRa.Base;

namespace VelleRa
{
    class DataRoamSettingUIMgr
    {
        private IUIFactory _factory;

        
        private GenernalSettingMgr _genernalSettingMgr;
        private ApplySettingMgr _applySettingMgr;
        private CustomSettingMgr _customSettingMgr;
        private ExtensionSettingMgr _extensionSettingMgr;

        private bool _hasChanged;
   
        private ICheckBox _chkUseDataRoam;
        private ICheckBox _chkFavoriteRoam;
        private ICheckBox _chkRssRoam;
        private ICheckBox _chkUserSettingRoam;
      
        private IPanel _pnlDataRoamSetting;
        public IPanel PnlDataRoamSetting
        {
            get { return _pnlDataRoamSetting; }
        }


        public bool HasChanged
        {
            get
            {
                return _hasChanged;
            }
            set
            {
                // Raises InputChanged only when the flag turns true; further true sets raise
                // nothing.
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



        public DataRoamSettingUIMgr(IUIFactory factory, GenernalSettingMgr genernalSettingMgr, CustomSettingMgr customSettingMgr, ApplySettingMgr applySettingMgr, ExtensionSettingMgr extensionSettingMgr)
        {
            this._factory = factory;
            this._genernalSettingMgr = genernalSettingMgr;
            this._applySettingMgr = applySettingMgr ;
            this._customSettingMgr = customSettingMgr;
            this._extensionSettingMgr = extensionSettingMgr;

            // Load fills the controls created here, so InitForm must come first, and the handlers
            // it wires already react to Load's assignments.
            InitForm();

            Load();

            // Load itself never clears HasChanged, so this reset after the first load is needed to
            // start clean; a later Load call can leave the flag true.
            HasChanged = false;
        }

        ///<summary>
        /// 载入设置
        ///</summary>
        public void Load()
        {
            //载入数据漫游设置
            
            _chkUseDataRoam.Checked = this._customSettingMgr.UseDataRoam;
            _chkFavoriteRoam.Checked = this._customSettingMgr.IsFavoriteRoam;
            _chkRssRoam.Checked = this._customSettingMgr.IsRssRoam;
            _chkUserSettingRoam.Checked = this._customSettingMgr.IsUserSettingRoam;

            // Called directly because CheckedChanged fires only when the value changes, so loading
            // a master state that is already set would not refresh the enablement.
            CheckItemsStatus(null, null);

        }

        ///<summary>
        /// 载入默认设置
        ///</summary>
        public void LoadDefault()
        {
            _chkUseDataRoam.Checked = ClientConfigrationMgr.Instance.DefaultSetting.UseDataRoam;
            _chkFavoriteRoam.Checked = ClientConfigrationMgr.Instance.DefaultSetting.IsFavoriteRoam;
            _chkRssRoam.Checked = ClientConfigrationMgr.Instance.DefaultSetting.IsRssRoam;
            _chkUserSettingRoam.Checked = ClientConfigrationMgr.Instance.DefaultSetting.IsUserSettingRoam;

            CheckItemsStatus(null, null);
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        public void Update()
        {
            try
            {
                // All four flags are saved even when the master box is off; the sub-options keep
                // their values and are only disabled on the page.
                _customSettingMgr.UseDataRoam = _chkUseDataRoam.Checked;
                _customSettingMgr.IsFavoriteRoam = _chkFavoriteRoam.Checked;
                _customSettingMgr.IsRssRoam = _chkRssRoam.Checked;
                _customSettingMgr.IsUserSettingRoam = _chkUserSettingRoam.Checked;
            }
            catch (Exception ex)
            {
                // A failure in any setter is logged, and the remaining assignments are skipped.
                BrinovikTrace.Error(ex.ToString());
            }
           
        }

        /// <summary>
        /// Bound to CheckedChanged of all four boxes; it only marks the page as changed.
        /// </summary>
        void OnControlsTextChanged(object sender, EventArgs e)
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

        void InitForm()
        {
        
            _chkUseDataRoam = _factory.CreateCheckBox("check-box-use-data-roam");
            _chkFavoriteRoam = _factory.CreateCheckBox("check-box-favorite-roam");
            _chkRssRoam = _factory.CreateCheckBox("check-box-rss-roam");
            _chkUserSettingRoam = _factory.CreateCheckBox("check-box-user-setting-roam");
            _pnlDataRoamSetting = _factory.CreateSettingDlgPanel("panel-data-roam");
            #region 功能项界面效果
            _chkUseDataRoam.AutoSize = true;
            _chkFavoriteRoam.AutoSize = true;
            _chkRssRoam.AutoSize = true;
            _chkUserSettingRoam.AutoSize = true;

            _chkUseDataRoam.Text = ResUtil.GetString(ResEnum.Default, "DataRoam_UseRoam");
            _chkFavoriteRoam.Text = ResUtil.GetString(ResEnum.Default, "DataRoam_FavRoam");
            _chkRssRoam.Text = ResUtil.GetString(ResEnum.Default, "DataRoam_RssRoam");
            _chkUserSettingRoam.Text = ResUtil.GetString(ResEnum.Default, "DataRoam_SettingRoam");

            


            _pnlDataRoamSetting.AddChild(_chkUseDataRoam);
            _pnlDataRoamSetting.AddChild(_chkFavoriteRoam);
            _pnlDataRoamSetting.AddChild(_chkRssRoam);
            _pnlDataRoamSetting.AddChild(_chkUserSettingRoam);
            #endregion
            #region 事件处理程序


            // The master box has two handlers, which run in subscription order, so the enablement
            // is updated before HasChanged is set.
            _chkUseDataRoam.CheckedChanged += new EventHandler(CheckItemsStatus);
           

            //Controls Events
            _chkUseDataRoam.CheckedChanged += new EventHandler(OnControlsTextChanged);
            _chkFavoriteRoam.CheckedChanged += new EventHandler(OnControlsTextChanged);
            _chkRssRoam.CheckedChanged += new EventHandler(OnControlsTextChanged);
            _chkUserSettingRoam.CheckedChanged += new EventHandler(OnControlsTextChanged);


            #endregion

        }

        #region 页面辅助方法

        /// <summary>
        /// Disabling a sub-option does not uncheck it, so its stored value is kept for when roaming
        /// is turned back on. The arguments are unused, which lets Load and LoadDefault pass nulls.
        /// </summary>
        void CheckItemsStatus(object sender, EventArgs e)
        {
            if (_chkUseDataRoam.Checked)
            {
                _chkFavoriteRoam.Enabled = true;
                _chkRssRoam.Enabled = true;
                _chkUserSettingRoam.Enabled = true;
            }
            else
            {
                _chkFavoriteRoam.Enabled = false;
                _chkRssRoam.Enabled = false;
                _chkUserSettingRoam.Enabled = false;
            }
        }

        #endregion



    }
}
