/*
 * Builds the RSS settings page from factory-made controls: a panel, two group boxes and two check
 * boxes whose changes mark the page as changed. The constructor runs InitForm, then Load, then
 * clears HasChanged, and HasChanged raises InputChanged only when it turns true. Load, LoadDefault
 * and Update have empty bodies, so this page reads nothing from the settings managers and writes
 * nothing to them.
 */
using System;
using System.Text;
using VelleRa;
using VelleRa.Base;
using SolsaVio;

namespace VelleRa
{
	/// <summary>
	/// 用来管理生成UI界面的类
	/// </summary>
	internal class RssSettingUIMgr {
		/// <summary>
		/// 工厂
		/// </summary>
		private IUIFactory _factory;

		/// <summary>
		/// 通用设置管理类
		/// </summary>
		private GenernalSettingMgr _genernalSettingMgr;

		/// <summary>
		/// 已经应用的设置的类(从备份文件中读取)
		/// </summary>
		private ApplySettingMgr _applySettingMgr;

		/// <summary>
		/// 用户自定义设置的类(读取和保存于用户配置目录下)
		/// </summary>
		private CustomSettingMgr _customSettingMgr;

		/// <summary>
		/// 扩展设置管理类
		/// </summary>
		private ExtensionSettingMgr _extensionSettingMgr;

		/// <summary>
		/// RSS获取分组
		/// </summary>
		private IGroupBox _gbxTakeRss;

		/// <summary>
		/// RSS阅读器设置分组
		/// </summary>
		private IGroupBox _gbxRssReaderSetting;

		/// <summary>
		/// 启动时更新RSS
		/// </summary>
		private ICheckBox _chkUpdateRSSAtStart;

		/// <summary>
		/// 使用RSS搜索
		/// </summary>
		private ICheckBox _chkUseRssSearch;

		/// <summary>
		/// RSS设置的面板
		/// </summary>
		private IPanel _pnlRssSetting;

		/// <summary>
		/// 当前设置是否改变过，改变时，值为true
		/// </summary>
		private bool _hasChanged;

		/// <summary>
		/// RSS设置面板
		/// </summary>
		public IPanel PnlRssSetting
		{
			// Returns the panel created in InitForm for the host dialog to show.
			get { return _pnlRssSetting; }
		}

		/// <summary>
		/// 当前RSS设置是否改变过
		/// </summary>
		public bool HasChanged
		{
			get { return _hasChanged; }
			// Only a real change is stored, and InputChanged fires only on a false-to-true change,
			// so setting false is silent.
			set { 
				//新值不等于旧值时，触发InputChanged事件
				if (_hasChanged != value)
				{
					_hasChanged = value;
					if (_hasChanged &&
						InputChanged != null)
					{
						InputChanged(this, new EventArgs());
					}
				}
			}
		}

		/// <summary>
		/// RSS设置改变事件
		/// </summary>
		public event EventHandler InputChanged;


		/// <summary>
		/// 处理控件改变事件
		/// </summary>
		/// <param name="sender">控件</param>
		/// <param name="e">参数</param>
		private void OnControlsTextChanged(Object sender, EventArgs e)
		{
			try
			{
				// Both check boxes route here, so toggling either one marks the page changed.
				this.HasChanged = true;
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}


		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="factory">UI控件工厂</param>
		/// <param name="genernalSettingMgr">通用设置管理类</param>
		/// <param name="customSettingMgr">用户自定义设置管理类</param>
		/// <param name="applySettingMgr">已经应用的设置的管理类</param>
		/// <param name="extensionSettingMgr">扩展管理类</param>
		public RssSettingUIMgr(IUIFactory factory, GenernalSettingMgr genernalSettingMgr, CustomSettingMgr customSettingMgr, ApplySettingMgr applySettingMgr, ExtensionSettingMgr extensionSettingMgr) {
			this._factory = factory;
			this._genernalSettingMgr = genernalSettingMgr;
			this._applySettingMgr = applySettingMgr;
			this._customSettingMgr = customSettingMgr;
			this._extensionSettingMgr = extensionSettingMgr;

			// InitForm must come first because it creates the controls and attaches their handlers
			// before anything else touches them.
			this.InitForm(); //初始化界面
			this.Load(); //加载配置
			// The page starts with no pending change, whatever the earlier steps did to the flag.
			this.HasChanged = false; //当前设置没有变化
		}

		#region NARssSettingMgrUI的加载方法们...
		/// <summary>
		/// 加载
		/// </summary>
		public void Load()
		{

		}
		#endregion

		#region NARssSettingMgrUI的恢复默认值方法...
		/// <summary>
		/// 恢复默认值
		/// </summary>
		public void LoadDefault() {
		}
		#endregion

		#region NARssSettingMgrUI的更新方法...
		/// <summary>
		/// 更新
		/// </summary>
		public void Update()
		{
		}
		#endregion


		#region NARssSettingMgrUI的自定义方法的区域...
		/// <summary>
		/// 此方法，用于初始化界面.
		/// </summary>
		private void InitForm()
		{
			//first:GroupBox
			this._gbxRssReaderSetting = this._factory.CreateGroupBox("group-box-update-rss-at-start");
			this._gbxTakeRss = this._factory.CreateGroupBox("group-box-take-rss");

			//second:CheckBox
			this._chkUpdateRSSAtStart = this._factory.CreateCheckBox("check-box-update-rss-at-start");
			this._chkUseRssSearch = this._factory.CreateCheckBox("check-box-use-rss-search");

			// This is the panel PnlRssSetting returns.
			this._pnlRssSetting = this._factory.CreateSettingDlgPanel("panel-rss-setting");

			this._gbxTakeRss.Text = ResUtil.GetString(ResEnum.UIProd, "RssSetting_TakeRss");
			this._gbxRssReaderSetting.Text = ResUtil.GetString(ResEnum.UIProd, "RssSetting_RssReaderSetting");
			this._chkUpdateRSSAtStart.Text = ResUtil.GetString(ResEnum.UIProd, "RssSetting_UpdateRSSAtStart");
			this._chkUseRssSearch.Text = ResUtil.GetString(ResEnum.UIProd, "RssSetting_UseRssSearch");

			this._chkUpdateRSSAtStart.AutoSize = true;
			this._chkUseRssSearch.AutoSize = true;

			// The panel receives the reader-settings group directly, and the update-at-start check
			// box sits inside that group.
			this._pnlRssSetting.AddChild(this._gbxRssReaderSetting);


			// The RSS-search check box is placed in the take-RSS group box.
			this._gbxTakeRss.AddChild(this._chkUseRssSearch);

			this._gbxRssReaderSetting.AddChild(this._chkUpdateRSSAtStart);

			//注册事件
			this._chkUseRssSearch.CheckedChanged += new EventHandler(OnControlsTextChanged);
			// Handlers are attached last, after text, sizing and placement are done, so each later
			// change in checked state of either box reaches OnControlsTextChanged.
			this._chkUpdateRSSAtStart.CheckedChanged += new EventHandler(OnControlsTextChanged);
		}
		#endregion
	}
}
