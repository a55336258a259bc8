/*
 * Builds and runs the "other settings" page of a settings dialog. Controls are created through the
 * injected IUIFactory, placed on the panel exposed by PnlOtherSetting, and wired to handlers
 * before any values are loaded. Load copies values from GenernalSettingMgr and CustomSettingMgr
 * into the controls, LoadDefault copies them from ClientConfigrationMgr.Instance.DefaultSetting,
 * and Update writes the control state back to the two managers. Every user edit goes through
 * OnControlsTextChanged, which sets HasChanged and raises InputChanged on the first change.
 * InitForm must run before Load, because Load writes to the controls it creates and selects from
 * the hour and minute lists it fills.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using VelleRa.Base;
using SolsaVio;
using VelleRa.Common;

namespace VelleRa
{
    class OtherSettingUIMgr
    {
        private IUIFactory _factory = null;

        private GenernalSettingMgr _genernalSettingMgr = null;
        private ApplySettingMgr _applySettingMgr = null;
        private CustomSettingMgr _customSettingMgr = null;
        private ExtensionSettingMgr _extensionSettingMgr = null;

        PrimaryController _primaryctrller = null;

        private ICheckBox _chkTimeOutRemind = null;
        private ICheckBox _chkReAlert = null;       //弹出式提示框显示顺延

        private ILabel _lblTimeOutRemindTime = null;        //超时提醒时间label
        private ILabel _lblTimeOutRemindHour = null;
        private ILabel _lblTimeOutRemindMin = null;
        private ILabel _lblTimeOutRemindText = null;        //超时提醒内容
        private IDomainUpDown _dudTimeHour = null;
        private IDomainUpDown _dudTimeMin = null;
        private ITextBox _tbxRemindText = null;
        /// <summary>
        /// Hold the last hour and minute text that matched an item in the up-down lists. Load and
        /// LoadDefault set them, and the Leave handlers restore them when the typed text is not a
        /// listed value.
        /// </summary>
        private string _lastTime_Hour = null;
        private string _lastTime_min = null;

        private ILabel _lblPictureSetting = null;       //图片保存设置label
        private IPanel _pnlSavePictureSetting = null;
        private IRadioButton _rdoAskWhenSave = null;
        private IRadioButton _rdoSaveToDir = null;
        private ITextBox _tbxPictureSavePath = null;
        private ILabel _lblPictureSaveType = null;      //图片保存类型
        private IComboBox _cbxSaveType = null;
        private IButton _btnScanPath = null;            //浏览图片保存路径

        private ICheckBox _cbxAutoSearchRss = null;     //自动搜索RSS更新
        private ILabel _lblRssSearchInterval = null;    //RSS自动搜索间隔
        private IComboBox _cbxRssSearchInterval = null;
        private IGroupBox _gbxRssSetting = null;

        private ILabel _lblInternetSetting = null;
        private IButton _btnOpenInternetSettingDialog = null;
        private ILabel _lblLanguage = null;            //语言设置label
        private IComboBox _cbxLanguage = null;
        private IPanel _pnlOtherSetting = null;

        public IPanel PnlOtherSetting
        {
            get { return _pnlOtherSetting; }
        }

        private bool _hasChanged = false;
        public bool HasChanged
        {
            get
            { return _hasChanged; }
            set
            {
                // The setter acts only on a real change, and InputChanged fires only on a
                // false-to-true change, so repeated edits raise it once until a caller sets
                // HasChanged back to false.
                if (_hasChanged != value)
                {
                    _hasChanged = value;
                    if (_hasChanged && InputChanged != null)
                        InputChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler InputChanged;

        public OtherSettingUIMgr(IUIFactory factory,
            GenernalSettingMgr genernalSettingMgr,
            CustomSettingMgr customSettingMgr,
            ApplySettingMgr applySettingMgr,
            ExtensionSettingMgr extensionSettingMgr,
            PrimaryController ctrller )
        {
            _factory = factory;
            _genernalSettingMgr = genernalSettingMgr;
            _applySettingMgr = applySettingMgr;
            _customSettingMgr = customSettingMgr;
            _extensionSettingMgr = extensionSettingMgr;
            _primaryctrller = ctrller;
            
            // Handlers are wired before Load fills the controls, so loading fires
            // OnControlsTextChanged and sets HasChanged. No subscriber can be attached yet inside
            // the constructor, and the reset below makes the page start unmodified.
            InitForm();
            Load();

            HasChanged = false;
        }

        public void Load()
        {
            //Genernal Setting
            _chkTimeOutRemind.Checked = _genernalSettingMgr.IsOverTimeAlert;

            // TimeSpan.Hours and Minutes are components, not totals: an OverTime of 1 day 2 h 30
            // min shows as hour 2, minute 30. The strings match the items "0".."23" and "0".."59"
            // that InitForm adds.
            TimeSpan ts = _genernalSettingMgr.OverTime;
            _dudTimeHour.SelectedItem = ts.Hours.ToString();
            _dudTimeMin.SelectedItem = ts.Minutes.ToString();
            _lastTime_Hour = ts.Hours.ToString();
            _lastTime_min = ts.Minutes.ToString();

            _tbxRemindText.Text = _genernalSettingMgr.OverTimeAlertText;
            _chkReAlert.Checked = _genernalSettingMgr.ReplaceAlert;

            //CustomSetting
            _tbxPictureSavePath.Text = _customSettingMgr.PictureSavePath;
            _cbxAutoSearchRss.Checked = _customSettingMgr.AutoSearchRss;
            if (_customSettingMgr.IsFixedPicturePosition)
            {
                _rdoSaveToDir.Checked = true;
            }
            else
            {
                _rdoAskWhenSave.Checked = true;
            }

            // Items are the PictureForm names in declaration order, so the position of the
            // matching name is its index. If the stored form is the third name, SelectedIndex
            // becomes 2. If no name matches, nothing is selected, and Update then leaves the form
            // unchanged.
            int index = 0;
            string[] types = System.Enum.GetNames(typeof(PictureForm));
            _cbxSaveType.Items.Clear();
            foreach (string type in types)
            {
                _cbxSaveType.Items.Add(type);
                if (_customSettingMgr.PictureSaveForm.ToString() == type)
                {
                    _cbxSaveType.SelectedIndex = index;
                }
                index++;
            }

            _cbxRssSearchInterval.Items.Clear();
            // Each default interval is in minutes and is split into hours and remainder. 90 gives
            // hour 1, min 30 and the text "1 小时 30 分钟"; 120 gives "2 小时"; 45 gives "45 分钟". 0
            // matches no branch and adds an empty item. Update maps the selected index back into
            // this same list, so items must stay in list order.
            foreach (int tmp in ClientConfigrationMgr.Instance.DefaultSetting.RssAutoSearchIntervalTimeSpan)
            {
                int hour = tmp / 60;
                int min = tmp - hour * 60;
                string timeSpanText = string.Empty;
                if (hour > 0 && min == 0)
                {
                    timeSpanText = hour.ToString() + " 小时";
                }
                else if (hour > 0 && min > 0)
                {
                    timeSpanText = hour.ToString() + " 小时 " + min.ToString() + " 分钟";
                }
                else if (hour == 0 && min > 0)
                {
                    timeSpanText = min.ToString() + " 分钟";
                }
                _cbxRssSearchInterval.Items.Add(timeSpanText);
                if (_customSettingMgr.RssAutoSearchInterval == tmp)
                {
                    _cbxRssSearchInterval.SelectedItem = timeSpanText;
                }
            }

            //Language
            _cbxLanguage.Items.Clear();
            // Only one language entry is offered, so index 0 is always that entry.
            _cbxLanguage.Items.Add(ResUtil.GetString(ResEnum.UIStr, "OtherSetting_SimpleChinese"));
            _cbxLanguage.SelectedIndex = 0;

            // Enabling is refreshed directly because a checked-changed handler may not fire when
            // the loaded value equals the current one.
            TimeOutRemindStatusChange();
            AutoSearchRssStatusChange();
        }

        /// <summary>
        /// Fills the controls from ClientConfigrationMgr.Instance.DefaultSetting the same way Load
        /// does from the managers, without writing to the managers. The change events from the
        /// controls set HasChanged, so restored defaults count as pending input.
        /// </summary>
        public void LoadDefault()
        {
            //Genernal Setting
            _chkTimeOutRemind.Checked = ClientConfigrationMgr.Instance.DefaultSetting.IsOverTimeAlert;
            TimeSpan ts = ClientConfigrationMgr.Instance.DefaultSetting.OverTime;

            _dudTimeHour.SelectedItem = ts.Hours.ToString();
            _dudTimeMin.SelectedItem = ts.Minutes.ToString();
            _lastTime_Hour = ts.Hours.ToString();
            _lastTime_min = ts.Minutes.ToString();
            _tbxRemindText.Text = ClientConfigrationMgr.Instance.DefaultSetting.OverTimeAlertText;
            _chkReAlert.Checked = ClientConfigrationMgr.Instance.DefaultSetting.ReplaceAlert;

            //CustomSetting
            _tbxPictureSavePath.Text = ClientConfigrationMgr.Instance.DefaultSetting.PictureSavePath;
            _cbxAutoSearchRss.Checked = ClientConfigrationMgr.Instance.DefaultSetting.AutoSearchRss;

            if (ClientConfigrationMgr.Instance.DefaultSetting.IsFixedPicturePosition)
            {
                _rdoSaveToDir.Checked = true;
            }
            else
            {
                _rdoAskWhenSave.Checked = true;
            }

            int index = 0;
            string[] types = System.Enum.GetNames(typeof(PictureForm));
            _cbxSaveType.Items.Clear();
            foreach (string type in types)
            {
                _cbxSaveType.Items.Add(type);
                if (ClientConfigrationMgr.Instance.DefaultSetting.PictureSaveForm.ToString() == type)
                {
                    _cbxSaveType.SelectedIndex = index;
                }
                index++;
            }

            _cbxRssSearchInterval.Items.Clear();
            foreach (int tmp in ClientConfigrationMgr.Instance.DefaultSetting.RssAutoSearchIntervalTimeSpan)
            {
                int hour = tmp / 60;
                int min = tmp - hour * 60;
                string timeSpanText = string.Empty;
                if (hour > 0 && min == 0)
                {
                    timeSpanText = hour.ToString() + " 小时";
                }
                else if (hour > 0 && min > 0)
                {
                    timeSpanText = hour.ToString() + " 小时 " + min.ToString() + " 分钟";
                }
                else if (hour == 0 && min > 0)
                {
                    timeSpanText = min.ToString() + " 分钟";
                }
                _cbxRssSearchInterval.Items.Add(timeSpanText);              
            }
            // The first interval entry is selected, whatever value is stored.
            _cbxRssSearchInterval.SelectedIndex = 0;

            //Language
            _cbxLanguage.Items.Clear();
            _cbxLanguage.Items.Add(ResUtil.GetString(ResEnum.UIStr, "OtherSetting_SimpleChinese"));
            _cbxLanguage.SelectedIndex = 0;

            TimeOutRemindStatusChange();
            AutoSearchRssStatusChange();
        }

        /// <summary>
        /// Writes the control state into GenernalSettingMgr and CustomSettingMgr. Any exception is
        /// logged and ends the method, and assignments made before it stay in place. For example,
        /// non-numeric hour text makes int.Parse throw before OverTime or anything after it is
        /// written.
        /// </summary>
        public void Update()
        {
            try
            {
                //Genernal Setting
                _genernalSettingMgr.IsOverTimeAlert = _chkTimeOutRemind.Checked;

                // Hour and minute come from the up-down text, which the Leave handlers keep at a
                // listed value. For example, "8" and "30" give 08:30:00.
                TimeSpan ts = new TimeSpan(int.Parse(_dudTimeHour.Text), int.Parse(_dudTimeMin.Text), 0);
                _genernalSettingMgr.OverTime = ts;

                _genernalSettingMgr.OverTimeAlertText = _tbxRemindText.Text;
                _genernalSettingMgr.ReplaceAlert = _chkReAlert.Checked;

                // The selected index is mapped back into the same default list that Load built the
                // items from. With nothing selected, or an index past the end of the list, the
                // first default interval is used.
                if (_cbxRssSearchInterval.SelectedIndex >= 0 &&
                    ClientConfigrationMgr.Instance.DefaultSetting.RssAutoSearchIntervalTimeSpan.Count > _cbxRssSearchInterval.SelectedIndex)
                {
                    _customSettingMgr.RssAutoSearchInterval = ClientConfigrationMgr.Instance.DefaultSetting.RssAutoSearchIntervalTimeSpan[_cbxRssSearchInterval.SelectedIndex];
                }
                else
                {
                    _customSettingMgr.RssAutoSearchInterval = ClientConfigrationMgr.Instance.DefaultSetting.RssAutoSearchIntervalTimeSpan[0];
                }

                //CustomSetting
                _customSettingMgr.AutoSearchRss = _cbxAutoSearchRss.Checked;
                if (_rdoSaveToDir.Checked)
                {
                    _customSettingMgr.IsFixedPicturePosition = true;
                }
                else
                {
                    _customSettingMgr.IsFixedPicturePosition = false;
                }

                // An empty path box leaves the stored PictureSavePath as it was.
                if (!string.IsNullOrEmpty(_tbxPictureSavePath.Text))
                {
                    _customSettingMgr.PictureSavePath = _tbxPictureSavePath.Text;
                }

                // With DropDownList style the text is the selected item's name; with nothing
                // selected it is empty and the save form stays unchanged.
                if (!string.IsNullOrEmpty(_cbxSaveType.Text))
                {
                    _customSettingMgr.PictureSaveForm = (PictureForm)System.Enum.Parse(typeof(PictureForm), _cbxSaveType.Text);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #region Events

        /// <summary>
        /// Shared handler for every edit. It marks the page changed and refreshes whether the path
        /// box is enabled, so switching between the ask and save-to-folder radio buttons takes
        /// effect on the path box here.
        /// </summary>
        void OnControlsTextChanged(object sender, EventArgs e)
        {
            try
            {
                HasChanged = true;
                SaveImageStatusChange();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// On leaving the minute box, text that is not a listed minute is replaced by the last
        /// accepted value, so Update's int.Parse normally gets 0 to 59. A listed value becomes the
        /// new fallback.
        /// </summary>
        void OndudTimeMinLeave(object sender, EventArgs e)
        {
            try
            {
                if (_dudTimeMin.Items.Contains(_dudTimeMin.Text))
                {
                    _lastTime_min = _dudTimeMin.Text;
                }
                else
                {
                    _dudTimeMin.SelectedItem = _lastTime_min;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Same rule as the minute box, for hours 0 to 23.
        /// </summary>
        void OndudTimeHourLeave(object sender, EventArgs e)
        {
            try
            {
                if (_dudTimeHour.Items.Contains(_dudTimeHour.Text))
                {
                    _lastTime_Hour = _dudTimeHour.Text;
                }
                else
                {
                    _dudTimeHour.SelectedItem = _lastTime_Hour;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Refreshes which controls the reminder checkbox enables, then records the edit.
        /// </summary>
        void OnchkTimeOutRemindCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                TimeOutRemindStatusChange();

                OnControlsTextChanged(sender, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
       
        void OnbtnOpenInternetSettingDialogClick(object sender, EventArgs e)
        {
            try
            {
                // Starts inetcpl.cpl, the Windows Internet Options panel, through Process. A
                // failure to start is only logged.
                System.Diagnostics.Process inetcpl = new System.Diagnostics.Process();
                inetcpl.StartInfo = new System.Diagnostics.ProcessStartInfo("inetcpl.cpl");
                inetcpl.Start();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        void OnbtnScanPathClick(object sender, EventArgs e)
        {
            try
            {
                // A new dialog starts with an empty SelectedPath, so cancelling leaves the path
                // box unchanged. A chosen folder is copied into the box, and its TextChanged marks
                // the page changed.
                System.Windows.Forms.FolderBrowserDialog folderDlg = new System.Windows.Forms.FolderBrowserDialog();
                folderDlg.Description = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_SearchImageSaveLocation");  //对话框显示提示
                folderDlg.ShowDialog();
                folderDlg.ShowNewFolderButton = true;
                if (!string.IsNullOrEmpty(folderDlg.SelectedPath))
                {
                    _tbxPictureSavePath.Text = folderDlg.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Wired to Click, not to a checked-changed event. It refreshes whether the interval
        /// controls are enabled, then records the edit.
        /// </summary>
        void OncbxAutoSearchRssClick(object sender, EventArgs e)
        {
            try
            {
                AutoSearchRssStatusChange();

                OnControlsTextChanged(sender, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Any click on the interval list marks the page changed, whether or not the selection
        /// changes.
        /// </summary>
        void OncbxRssSearchIntervalClick(object sender, EventArgs e)
        {
            OnControlsTextChanged(sender, e);
        }
        #endregion

        #region private funs

        /// <summary>
        /// Creates each control through the factory by its string key, adds them to the panels,
        /// sets their text from the UIStr resources and subscribes the handlers. The three combo
        /// boxes use DropDownList, so their text is always an item; Update's Enum.Parse and index
        /// mapping depend on this.
        /// </summary>
        void InitForm()
        {
            _chkTimeOutRemind = _factory.CreateCheckBox("check-box-time-out-remind");
            _lblTimeOutRemindHour = _factory.CreateLabel("label-time-out-remind-hour");
            _lblTimeOutRemindMin = _factory.CreateLabel("label-time-out-remind-min");
            _lblTimeOutRemindTime = _factory.CreateLabel("label-time-out-remind-time");
            _lblTimeOutRemindText = _factory.CreateLabel("label-time-out-remind-text");
            _chkReAlert = _factory.CreateCheckBox("check-box-re-alert");
            _dudTimeHour = _factory.CreateDomainUpDown("domain-up-down-time-hour");
            _dudTimeMin = _factory.CreateDomainUpDown("domain-up-down-time-min");
            _tbxRemindText = _factory.CreateTextBox("text-box-remind-text");

            _lblPictureSetting = _factory.CreateLabel("label-picture-setting");
            _rdoAskWhenSave = _factory.CreateRadioButton("radio-button-ask-when-save");
            _rdoSaveToDir = _factory.CreateRadioButton("radio-button-save-to-dir");

            _lblPictureSaveType = _factory.CreateLabel("label-picture-save-type");
            _tbxPictureSavePath = _factory.CreateTextBox("text-box-picture-save-path");
            _cbxSaveType = _factory.CreateComboBox("combo-box-picture-save-type");
            _btnScanPath = _factory.CreateButton("button-scan-path");
            _btnScanPath.UseDefaultStyle = true;

            _lblInternetSetting = _factory.CreateLabel("label-internet-setting");
            _btnOpenInternetSettingDialog = _factory.CreateButton("button-open-internet-setting-dialog");
            _btnOpenInternetSettingDialog.UseDefaultStyle = true;
            _lblLanguage = _factory.CreateLabel("label-language");
            _cbxLanguage = _factory.CreateComboBox("combo-box-language");

            _pnlSavePictureSetting = _factory.CreateSettingDlgPanel("panel-picture-save");
            _cbxAutoSearchRss = _factory.CreateCheckBox("check-box-auto-search-rss");
            _cbxRssSearchInterval = _factory.CreateComboBox("combo-box-rss-search-interval");
            _lblRssSearchInterval = _factory.CreateLabel("label-rss-setting");

            _pnlOtherSetting = _factory.CreateSettingDlgPanel("panel-other-setting");

            _pnlSavePictureSetting.AddChild(_rdoAskWhenSave);
            _pnlSavePictureSetting.AddChild(_rdoSaveToDir);

            _pnlOtherSetting.AddChild(_chkTimeOutRemind);
            _pnlOtherSetting.AddChild(_lblTimeOutRemindHour);
            _pnlOtherSetting.AddChild(_lblTimeOutRemindMin);
            _pnlOtherSetting.AddChild(_lblTimeOutRemindTime);
            _pnlOtherSetting.AddChild(_lblTimeOutRemindText);
            _pnlOtherSetting.AddChild(_dudTimeHour);
            _pnlOtherSetting.AddChild(_dudTimeMin);
            _pnlOtherSetting.AddChild(_tbxRemindText);
            _pnlOtherSetting.AddChild(_chkReAlert);

            _pnlOtherSetting.AddChild(_lblInternetSetting);
            _pnlOtherSetting.AddChild(_btnOpenInternetSettingDialog);
            _pnlOtherSetting.AddChild(_lblLanguage);
            _pnlOtherSetting.AddChild(_cbxLanguage);

            _pnlOtherSetting.AddChild(_lblRssSearchInterval);
            _pnlOtherSetting.AddChild(_cbxRssSearchInterval);
            _pnlOtherSetting.AddChild(_cbxAutoSearchRss);

            _chkTimeOutRemind.AutoSize = true;
            _lblTimeOutRemindTime.AutoSize = true;
            _lblTimeOutRemindHour.AutoSize = true;
            _lblTimeOutRemindMin.AutoSize = true;
            _lblTimeOutRemindText.AutoSize = true;

            _lblPictureSetting.AutoSize = true;
            _rdoAskWhenSave.AutoSize = true;
            _rdoSaveToDir.AutoSize = true;

            _lblInternetSetting.AutoSize = true;
            _lblLanguage.AutoSize = true;

            _cbxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cbxSaveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cbxRssSearchInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;

            _chkTimeOutRemind.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_UseTimeOutRemind");
            _chkReAlert.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_ReAlert");
            _lblTimeOutRemindTime.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_TimeOutRemindTime");
            _lblTimeOutRemindHour.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_TimeOutRemindHour");
            _lblTimeOutRemindMin.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_TimeOutRemindMin");
            _lblTimeOutRemindText.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_TimeOutRemindText");
            _lblPictureSetting.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_PictureSetting");
            _lblPictureSaveType.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_PictureSaveType");
            _rdoAskWhenSave.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_AskWhenSave");
            _rdoSaveToDir.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_SaveToDir");
            _btnScanPath.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_ScanPath");
            _lblInternetSetting.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_InternetSetting");
            _btnOpenInternetSettingDialog.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_OpenInternetSettingDialog");
            _lblLanguage.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_Language");
            _lblRssSearchInterval.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_RssSearch");
            _cbxAutoSearchRss.Text = ResUtil.GetString(ResEnum.UIStr, "OtherSetting_AutoSearchRss");

            // The Leave handlers check typed up-down text, and the other handlers send edits to
            // OnControlsTextChanged.
            _dudTimeHour.Leave += new EventHandler(OndudTimeHourLeave);
            _dudTimeMin.Leave += new EventHandler(OndudTimeMinLeave);
            _chkTimeOutRemind.CheckedChanged += new EventHandler(OnchkTimeOutRemindCheckedChanged);
            _chkReAlert.CheckedChanged += new EventHandler(OnControlsTextChanged);
            _dudTimeHour.SelectedItemChanged += new EventHandler(OnControlsTextChanged);
            _dudTimeMin.SelectedItemChanged += new EventHandler(OnControlsTextChanged);
            _tbxRemindText.TextChanged += new EventHandler(OnControlsTextChanged);
            _rdoAskWhenSave.CheckedChanged += new EventHandler(OnControlsTextChanged);
            _rdoSaveToDir.CheckedChanged += new EventHandler(OnControlsTextChanged);
            _tbxPictureSavePath.TextChanged += new EventHandler(OnControlsTextChanged);
            _cbxSaveType.SelectedIndexChanged += new EventHandler(OnControlsTextChanged);
            _cbxLanguage.TextChanged += new EventHandler(OnControlsTextChanged);
            _btnOpenInternetSettingDialog.Click += new EventHandler(OnbtnOpenInternetSettingDialogClick);
            _btnScanPath.Click += new EventHandler(OnbtnScanPathClick);
            _cbxAutoSearchRss.Click += new EventHandler(OncbxAutoSearchRssClick);
            _cbxRssSearchInterval.Click += new EventHandler(OncbxRssSearchIntervalClick);

            // Items are added from 23 down to 0 and from 59 down to 0. Load selects by string
            // value, so this order does not change which item is chosen.
            for (int i = 23; i > -1; i--)
            {
                _dudTimeHour.Items.Add(i.ToString());
            }
            for (int i = 59; i > -1; i--)
            {
                _dudTimeMin.Items.Add(i.ToString());
            }
        }

        /// <summary>
        /// The time, text and re-alert controls can be used only while the timeout reminder is
        /// checked. Update still saves their values when they are disabled.
        /// </summary>
        void TimeOutRemindStatusChange()
        {
            if (_chkTimeOutRemind.Checked)
            {
                _dudTimeHour.Enabled = true;
                _dudTimeMin.Enabled = true;
                _tbxRemindText.Enabled = true;
                _chkReAlert.Enabled = true;
            }
            else
            {
                _dudTimeHour.Enabled = false;
                _dudTimeMin.Enabled = false;
                _tbxRemindText.Enabled = false;
                _chkReAlert.Enabled = false;
            }
        }

        /// <summary>
        /// The path box is disabled when the user is asked on each save, and enabled when pictures
        /// go to a fixed folder.
        /// </summary>
        void SaveImageStatusChange()
        {
            if (_rdoAskWhenSave.Checked)
            {
                _tbxPictureSavePath.Enabled = false;
            }
            else
            {
                _tbxPictureSavePath.Enabled = true;
            }
        }

        /// <summary>
        /// The interval label and list can be used only while automatic RSS search is checked.
        /// </summary>
        void AutoSearchRssStatusChange()
        {
            if (_cbxAutoSearchRss.Checked)
            {
                _lblRssSearchInterval.Enabled = true;
                _cbxRssSearchInterval.Enabled = true;
            }
            else
            {
                _lblRssSearchInterval.Enabled = false;
                _cbxRssSearchInterval.Enabled = false;
            }
        }
        #endregion
    }
}
