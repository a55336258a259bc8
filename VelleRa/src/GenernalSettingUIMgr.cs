/*
 * Builds the general settings page from controls made by an IUIFactory and moves values between
 * those controls and the user's custom settings. The constructor runs InitForm to create, label,
 * range and wire the controls onto one panel. It then runs Load to copy the custom settings into
 * them and clears HasChanged. LoadDefault fills the same controls from the default settings
 * instead, and Update writes the control states back into the custom settings manager. Change
 * handlers set HasChanged, which fires InputChanged when the flag turns true, and lost-focus
 * handlers clamp typed numbers into the track bar ranges.
 */
using System;
using System.Text;

using VelleRa;
using VelleRa.Base;
using SolsaVio;

namespace VelleRa{
	/// <summary>
	/// 用来管理生成UI界面的类
	/// </summary>
	internal class GenernalSettingUIMgr {
		/// <summary>
		/// 默认界面的UICraete工厂
		/// </summary>
		private IUIFactory _factory;

		/// <summary>
		/// 通用设置管理类
		/// </summary>
		private GenernalSettingMgr _generalSettingMgr;

		/// <summary>
		/// 已经应用的设置的类(从备份文件中读取)
		/// </summary>
		private ApplySettingMgr _applySettingMgr;

		/// <summary>
		/// 用户自定义设置的类(读取和保存于用户配置目录下)
		/// </summary>
		private CustomSettingMgr _customSettingMgr;

		/// <summary>
		/// 插件管理
		/// </summary>
		private ExtensionSettingMgr _extensionSettingMgr;

		/// <summary>
		/// 用来提示控制的label
		/// </summary>
		private ILabel _lblPromptSettingImg;

		/// <summary>
		/// 提示控制
		/// </summary>
		private ILabel _lblPromptSetting;

		/// <summary>
		/// 默认搜索引擎设置
		/// </summary>
		private ILabel _lblDefaultSearchEngineSetting;

		/// <summary>
		/// 用来提示控制tab的设置
		/// </summary>
		private ILabel _lblTabSettingImg;
		/// <summary>
		/// TAB控制
		/// </summary>
		private ILabel _lblTabSetting;

		/// <summary>
		/// 打开Tab位置
		/// </summary>
		private ILabel _lblOpenTabPosition;

		/// <summary>
		/// 最大Tab数
		/// </summary>
		private ILabel _lblMaxPageCount;

		/// <summary>
		/// 缩放比例
		/// </summary>
		private ILabel _lblZoomPercent;

		/// <summary>
		///退出产品的一个提示
		/// </summary>
		private ICheckBox _chkPromptWhenExit;

		/// <summary>
		/// 客户端失去连接时的提示
		/// </summary>
		private ICheckBox _chkPromptWhenDisconnect;

		/// <summary>
		/// 点击关闭所有TAB时的提示
		/// </summary>
		private ICheckBox _chkPromptWhenCloseAllTabs;

		/// <summary>
		/// 新TAB页面，窗口都重新激活
		/// </summary>
		private ICheckBox _chkActiveNewTab;

		/// <summary>
		/// 在新TAB或窗口里出现搜索输入框
		/// </summary>
		private ICheckBox _chkOpenInputAtNew;

		/// <summary>
		/// 清除搜索历史记录
		/// </summary>
		private IButton _btnClearSearchHistroy;
		/// <summary>
		/// 默认搜索引擎
		/// </summary>
		private IListBox _lstSearchEngine;

		/// <summary>
		/// 另外窗口打开链接
		/// </summary>
		private IRadioButton _rdoOpenLinkAtNewWindow;

		/// <summary>
		/// 新TAB中打开链接
		/// </summary>
		private IRadioButton _rdoOpenLinkAtNewTab;

		/// <summary>
		/// 当前TAB中打开示链接
		/// </summary>
		private IRadioButton _rdoCurrentTab;

		/// <summary>
		/// 用来显示最大页面数量的
		/// </summary>
		private ITextBox _tbxMaxPageCount;

		/// <summary>
		/// 用来显示缩放比例的
		/// </summary>
		private ITextBox _tbxZoomPercent;

		/// <summary>
		/// 最大页面数控制条
		/// </summary>
		private ITrackBar _takMaxPage;

		/// <summary>
		/// 缩放比例控制条
		/// </summary>
		private ITrackBar _takZoomPercent;

		/// <summary>
		/// 通用设置的面板
		/// </summary>
		private IPanel _pnlgeneralSetting;

		/// <summary>
		/// 当前设置是否改变过，改变时，值为true
		/// </summary>
		private bool _hasChanged;
		/// <summary>
		/// 通用设置的面板
		/// </summary>
		public IPanel PnlgeneralSetting
		{
			// Returns the panel InitForm creates and fills, so a host dialog can show every
			// control of this page through this one object.
			get { return _pnlgeneralSetting; }
		}

		/// <summary>
		/// 当前通用设置是否改变过
		/// </summary>
		public bool HasChanged
		{
			get { return _hasChanged; }
			// Only a real change of value is stored, and the event fires only on a false-to-true
			// change. Setting true twice raises InputChanged once, and setting false never raises
			// it, so a caller can reset the flag after saving without a notification.
			set { 
				//新值不等于旧值时，触发InputChanged事件
				if (_hasChanged != value)
				{
					_hasChanged = value;
					// An event with no subscribers is null, so it is invoked only when someone has
					// attached a handler.
					if (_hasChanged &&
						InputChanged != null)
					{
						InputChanged(this, new EventArgs());
					}
				}
			}
		}

		/// <summary>
		/// 通用设置改变事件
		/// </summary>
		public event EventHandler InputChanged;


		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="factory">UI控件工厂</param>
		/// <param name="genernalSettingMgr">通用设置管理类</param>
		/// <param name="customSettingMgr">用户自定义设置管理类</param>
		/// <param name="applySettingMgr">已经应用的设置的管理类</param>
		/// <param name="extensionSettingMgr">扩展设置管理类</param>
		public GenernalSettingUIMgr(IUIFactory factory, GenernalSettingMgr genernalSettingMgr, CustomSettingMgr customSettingMgr, ApplySettingMgr applySettingMgr, ExtensionSettingMgr extensionSettingMgr) {
			this._factory = factory;
			this._generalSettingMgr = genernalSettingMgr;
			this._applySettingMgr = applySettingMgr;
			this._customSettingMgr = customSettingMgr;
			this._extensionSettingMgr = extensionSettingMgr;

			// InitForm must run first because Load writes into the controls it creates, and the
			// change handlers it registers are already attached while Load runs.
			this.InitForm(); //初始化界面
			this.Load(); //加载配置
			// Load's writes can reach those handlers and set HasChanged to true. Resetting it here
			// makes a newly built page report no pending change, and no outside handler can be
			// subscribed while the constructor runs.
			this.HasChanged = false; //当前设置没有变化
		}

		#region NAGenernalSettingMgrUI的加载方法们...
		/// <summary>
		/// 加载
		/// </summary>
		public void Load() {
			//“请求客户端退出时”的提示
			this._chkPromptWhenExit.Checked = this._customSettingMgr.PromptWhenExit;

			//“客户端失去连接时”的提示
			this._chkPromptWhenDisconnect.Checked = this._customSettingMgr.PromptWhenDisConnected;

			//点击关闭所有标签页按钮时的提示
			this._chkPromptWhenCloseAllTabs.Checked = this._customSettingMgr.PromptWhenCloseAllTabs;

			//“当前搜索引擎”设置
			this._lstSearchEngine.Items.Clear();
			// The list is rebuilt from the configured search engine items, and the item whose name
			// equals the stored current engine, ignoring case, is selected. With no match nothing
			// is selected, and with several matches the last one stays selected.
			String tempCurSearchEngine = this._customSettingMgr.CurrentSearchEngine;
			foreach(ClientSetting.SearchEngineItem item in (ClientConfigrationMgr.Instance.ClientSettingMgr.SearchEngine)) {
				this._lstSearchEngine.Items.Add(item.Name);
				// Both sides are lowered before comparing, so a stored "abc" selects an item named
				// "ABC".
				if(tempCurSearchEngine.ToLower() == item.Name.ToLower()) {
					this._lstSearchEngine.SelectedItem = item.Name;
				}
			}

			//新打开TAB或窗口时是否激活
			this._chkActiveNewTab.Checked = this._customSettingMgr.ActivationNew;

			//新打开TAB或窗口时是否出现搜索框
			this._chkOpenInputAtNew.Checked = this._customSettingMgr.OpenInputAtNew;

			//“新链接打开的位置”的处理
			if(this._customSettingMgr.OpenLinkPosition == OpenNewLink.OpenLinkAtNewWindow) {
				this._rdoOpenLinkAtNewWindow.Checked = true;
			} else if(this._customSettingMgr.OpenLinkPosition == OpenNewLink.OpenLinkAtNewTab) {
				this._rdoOpenLinkAtNewTab.Checked = true;
			} else {
				// Every OpenLinkPosition value other than the two tested above falls here and
				// checks the current-tab button.
				this._rdoCurrentTab.Checked = true;
			}

			//设置最大页面数
			this._takMaxPage.Value = this._customSettingMgr.MaxPageCount;
			// The box is filled from the track bar's Value rather than from the setting, so both
			// show the same number whether or not ValueChanged fired.
			this._tbxMaxPageCount.Text = this._takMaxPage.Value.ToString();

			//设置新页面的缩放比例
			this._takZoomPercent.Value = this._customSettingMgr.NewPageZoomPercent;
			// The zoom value follows the same pattern, on a track bar that InitForm gives the
			// range 10 to 500.
			this._tbxZoomPercent.Text = this._takZoomPercent.Value.ToString(); ;
		}
		#endregion

		#region NAGenernalSettingMgrUI的恢复默认值方法...
		/// <summary>
		/// 恢复默认值
		/// </summary>
		public void LoadDefault() {
			//恢复“客户端发起关闭动作时”提示的默认值
			this._chkPromptWhenExit.Checked = ClientConfigrationMgr.Instance.DefaultSetting.PromptWhenExit;

			//恢复“客户端失去连接时”提示的默认值
			this._chkPromptWhenDisconnect.Checked = ClientConfigrationMgr.Instance.DefaultSetting.PromptWhenDisConnected;

			//恢复“点击关闭所有TAB页面按钮时”提示的默认值
			this._chkPromptWhenCloseAllTabs.Checked = ClientConfigrationMgr.Instance.DefaultSetting.PromptWhenCloseAllTabs;

			//恢复“当前搜索引擎”默认值
			this._lstSearchEngine.Items.Clear();
			// This mirrors Load but reads ClientConfigrationMgr.Instance.DefaultSetting. The
			// engine list is still built from the configured items, and only the selected name
			// comes from the defaults. Nothing is written to the custom settings here, because the
			// defaults stay in the controls until Update is called, and the change handlers can
			// mark HasChanged along the way.
			String tempCurSearchEngine = ClientConfigrationMgr.Instance.DefaultSetting.CurrentSearchEngine;
			foreach(ClientSetting.SearchEngineItem item in (ClientConfigrationMgr.Instance.ClientSettingMgr.SearchEngine)) {
				this._lstSearchEngine.Items.Add(item.Name);
				if(tempCurSearchEngine.ToLower() == item.Name.ToLower()) {
					this._lstSearchEngine.SelectedItem = item.Name;
				}
			}

			//新打开TAB或窗口时是否激活
			this._chkActiveNewTab.Checked = ClientConfigrationMgr.Instance.DefaultSetting.ActivationNew;

			//新打开TAB或窗口时是否出现搜索框
			this._chkOpenInputAtNew.Checked = ClientConfigrationMgr.Instance.DefaultSetting.OpenInputAtNew;

			//“新链接打开的位置”的处理
			if(ClientConfigrationMgr.Instance.DefaultSetting.OpenLinkPosition == OpenNewLink.OpenLinkAtNewWindow) {
				this._rdoOpenLinkAtNewWindow.Checked = true;
			} else if(ClientConfigrationMgr.Instance.DefaultSetting.OpenLinkPosition == OpenNewLink.OpenLinkAtNewTab) {
				this._rdoOpenLinkAtNewTab.Checked = true;
			} else {
				// Any default position other than new window or new tab checks the current-tab
				// button.
				this._rdoCurrentTab.Checked = true;
			}

			//恢复最大页面数量默认值
			this._takMaxPage.Value = ClientConfigrationMgr.Instance.DefaultSetting.MaxPageCount;
			// The text comes from the track bar, so the box and the slider stay in step.
			this._tbxMaxPageCount.Text = this._takMaxPage.Value.ToString();

			//恢复新页面的缩放比例
			this._takZoomPercent.Value = ClientConfigrationMgr.Instance.DefaultSetting.NewPageZoomPercent;
			this._tbxZoomPercent.Text = this._takZoomPercent.Value.ToString(); ;
		}
		#endregion

		#region NAGenernalSettingMgrUI的更新方法...
		/// <summary>
		/// 更新
		/// </summary>
		public void Update() {
			// Copies each control back into the custom settings manager in a fixed order. If an
			// assignment throws, the error is logged, the assignments after it are skipped and
			// those before it keep their new values. The numbers come from the track bars, not the
			// text boxes, so digits typed without a following lost focus are not saved.
			try {
				//“请求客户端退出时”选项
				this._customSettingMgr.PromptWhenExit = this._chkPromptWhenExit.Checked;

				//“客户端失去连接时”选项
				this._customSettingMgr.PromptWhenDisConnected = this._chkPromptWhenDisconnect.Checked;

				//点击关闭所有标签页按钮时的提示
				this._customSettingMgr.PromptWhenCloseAllTabs = this._chkPromptWhenCloseAllTabs.Checked;

				//“当前搜索引擎”设置
				if(this._lstSearchEngine.SelectedItems.Count > 0) {
					// The engine changes only when something is selected, so an empty selection
					// keeps the previously stored engine, and only the first selected item's text
					// is stored.
					this._customSettingMgr.CurrentSearchEngine = this._lstSearchEngine.SelectedItems[0].ToString();
				}

				//新打开TAB或窗口时是否激活
				this._customSettingMgr.ActivationNew = this._chkActiveNewTab.Checked;

				//新打开TAB或窗口时是否出现搜索框
				this._customSettingMgr.OpenInputAtNew = this._chkOpenInputAtNew.Checked;

				//“新链接打开的位置”的处理
				if(this._rdoOpenLinkAtNewWindow.Checked) {
					this._customSettingMgr.OpenLinkPosition = OpenNewLink.OpenLinkAtNewWindow;
				} else if(this._rdoOpenLinkAtNewTab.Checked) {
					this._customSettingMgr.OpenLinkPosition = OpenNewLink.OpenLinkAtNewTab;
				} else {
					// When neither of the other two buttons is checked, including when none is
					// checked at all, the position is stored as current tab.
					this._customSettingMgr.OpenLinkPosition = OpenNewLink.OpenLinkAtCurrentTab;
				}

				//设置最大页面数
				this._customSettingMgr.MaxPageCount = this._takMaxPage.Value;

				//设置新页面的缩放比例
				this._customSettingMgr.NewPageZoomPercent = this._takZoomPercent.Value;
			} catch(Exception ex) {
				// The exception is logged and not rethrown, so the caller gets no signal that the
				// copy stopped early.
				BrinovikTrace.Error(ex.ToString());
			}
		}
		#endregion

		#region  NAGenernalSettingMgrUI的事件处理区域
		/// <summary>
		/// 选项发生变化时，触发
		/// </summary>
		/// <param name="sender">控件</param>
		/// <param name="e">参数</param>
		private void OnControlsTextChanged(Object sender, EventArgs e) {
			try {
				// Check boxes, radio buttons, the list box, both text boxes and both track bar
				// handlers all arrive here. It only sets the flag, and the HasChanged setter
				// raises InputChanged on the first change.
				this.HasChanged = true;
			} catch(Exception ex) {
				BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// 处理控件失去焦点,主要是对非法的值进行处理...
		/// </summary>
		/// <param name="sender">控件</param>
		/// <param name="e">参数</param>
		private void OntbxZoomPercentLostFocus(Object sender, EventArgs e) {
			try {
				// 100 is the fallback when the text does not parse as an integer: the parse error
				// is logged and the track bar is then set to 100.
				int i = 100;
				try {
					i = int.Parse(this._tbxZoomPercent.Text); //尝试读取，不成返回默认值
				} catch(Exception ex) {
					BrinovikTrace.Error(ex.ToString());
				}

				// Values outside 10 to 500 snap to the track bar limits, which InitForm sets to
				// the same 10 and 500. For example, "700" gives 500, "5" gives 10, "abc" gives 100
				// and "250" stays 250. Setting the track bar then rewrites the text box through
				// OntakZoomPercentValueChanged.
				if(i > 500) {
					this._takZoomPercent.Value = this._takZoomPercent.Maximum;
				} else if(i < 10) {
					this._takZoomPercent.Value = this._takZoomPercent.Minimum;
				} else {
					this._takZoomPercent.Value = i;
				}
			} catch(Exception ex) {
				BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// 处理控件失去焦点,主要是对非法的值进行处理...
		/// </summary>
		/// <param name="sender">控件</param>
		/// <param name="e">参数</param>
		private void OntbxMaxPageCountLostFocus(Object sender, EventArgs e) {
			try {
				// Unlike the zoom handler, a failed parse here goes to the outer catch, so the
				// track bar keeps its old value and the box keeps the typed text. The 1000 is
				// replaced whenever parsing succeeds.
				int i = 1000;
				i = int.Parse(this._tbxMaxPageCount.Text);

				// Values above 1000 snap to Maximum (1000), and values below 1 snap to Minimum,
				// which InitForm sets to 0. So "2000" gives 1000, "0" or "-5" gives 0, and "30"
				// stays 30.
				if(i > 1000) {
					this._takMaxPage.Value = this._takMaxPage.Maximum;
				} else if(i < 1) {
					this._takMaxPage.Value = this._takMaxPage.Minimum;
				} else {
					this._takMaxPage.Value = i;
				}
			} catch(Exception ex) {
				BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// 缩放比例控制条的值改变时，同步文本框
		/// </summary>
		/// <param name="sender">无用</param>
		/// <param name="e">无用</param>
		private void OntakZoomPercentValueChanged(Object sender, EventArgs e) {
			try {
				// Keeps the text box showing the slider value. The explicit call below marks the
				// page changed directly, without relying on the text box's own TextChanged event.
				this._tbxZoomPercent.Text = this._takZoomPercent.Value.ToString();
				OnControlsTextChanged(null, null);
			} catch(Exception ex) {
				BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// 最大页面数控制条的值改变时，同步文本框
		/// </summary>
		/// <param name="sender">无用</param>
		/// <param name="e">无用</param>
		private void OntakMaxPageValueChanged(Object sender, EventArgs e) {
			try {
				// Same two-step sync for the page count: the text follows the slider, then the
				// page is marked changed.
				this._tbxMaxPageCount.Text = this._takMaxPage.Value.ToString();
				OnControlsTextChanged(null, null);
			} catch(Exception ex) {
				BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// 点击清除搜索历史
		/// </summary>
		/// <param name="sender">无用</param>
		/// <param name="e">无用</param>
		private void OnbtnClearSearchHistroyClick(Object sender, EventArgs e) {
			try {
				// The confirmation box is made through the factory and offers Yes and No, with
				// resource strings for its title and message.
				IMessageBox mb = this._factory.CreateMessageBox("msgbox1");
				System.Windows.Forms.DialogResult dr = mb.Show(ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_ClearSearchHistroy"), ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_ClearSearchHistroyAlert"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
				// Only Yes clears the history. The clearing goes straight to the apply settings
				// manager rather than waiting for Update, and it does not set HasChanged.
				if(dr == System.Windows.Forms.DialogResult.Yes) {
					//清除URL搜索历史记录
					this._applySettingMgr.ClearSearchHistroy();
				}
			} catch(Exception ex) {
				BrinovikTrace.Error(ex.ToString());
			}
		}
		#endregion


		#region  NAGenernalSettingMgrUI的自定义方法的区域...
		/// <summary>
		/// 此方法，用于初始化界面.
		/// </summary>
		private void InitForm() {
			//全部控件的初始化
			//一、标签-------------------
			this._lblPromptSettingImg = this._factory.CreateLabel("label-prompt-setting-img"); //提示设置的控件
			// Every control is created before any property is set, handler attached or child
			// added, since the later steps dereference each of these fields.
			this._lblPromptSetting = this._factory.CreateLabel("label-prompt-setting"); //提示控制
			this._lblDefaultSearchEngineSetting = this._factory.CreateLabel("label-default-search-engine-setting"); //默认的搜索引擎
			this._lblTabSettingImg = this._factory.CreateLabel("label-tab-setting-img");
			this._lblTabSetting = this._factory.CreateLabel("label-tab-setting"); //TAB控制
			this._lblOpenTabPosition = this._factory.CreateLabel("label-open-tab-position"); //打开Tab位置
			this._lblMaxPageCount = this._factory.CreateLabel("label-max-page-count"); //最大Tab数
			this._lblZoomPercent = this._factory.CreateLabel("label-zoom-percent"); //缩放比例

			//二、CheckBox
			this._chkPromptWhenExit = this._factory.CreateCheckBox("check-box-prompt-when-exit"); //退出产品的一个提示
			this._chkPromptWhenDisconnect = this._factory.CreateCheckBox("check-box-prompt-when-disconnect"); //客户端失去连接时的提示
			this._chkPromptWhenCloseAllTabs = this._factory.CreateCheckBox("check-box-prompt-when-close-all-tabs"); //点击关闭所有TAB时的提示
			this._chkActiveNewTab = this._factory.CreateCheckBox("check-box-active-new-tab"); //新TAB页面，窗口都重新激活
			this._chkOpenInputAtNew = this._factory.CreateCheckBox("check-box-open-input-at-new"); //在新TAB或窗口里出现搜索输入框

			//三、Button
			this._btnClearSearchHistroy = this._factory.CreateButton("button-clear-search-histroy"); //清除搜索历史记录
			// The clear-history button is the one control switched to the default style.
			this._btnClearSearchHistroy.UseDefaultStyle = true;

			//四、ListBox
			this._lstSearchEngine = this._factory.CreateListBox("list-box-search-engine"); //默认搜索引擎

			//五、相同组的单选按钮
			this._rdoOpenLinkAtNewWindow = this._factory.CreateRadioButton("radio-button-open-link-at-new-window"); //另外窗口打开链接
			this._rdoOpenLinkAtNewTab = this._factory.CreateRadioButton("radio-button-open-link-at-new-tab"); //新TAB中打开链接
			this._rdoCurrentTab = this._factory.CreateRadioButton("radio-button-current-tab"); //当前TAB中打开示链接

			//六、创建两个文本框
			this._tbxMaxPageCount = this._factory.CreateTextBox("text-box-max-page-count"); //最大页面数量的
			this._tbxZoomPercent = this._factory.CreateTextBox("text-box-zoom-percent"); //缩放比例的

			//七、创建两个控制条
			this._takMaxPage = this._factory.CreateTrackBar("track-bar-max-page-count"); //最大页面数控制条
			this._takZoomPercent = this._factory.CreateTrackBar("track-bar-zoom-percent"); //缩放比例控制条

			// This panel is the one container for every control on this page, and
			// PnlgeneralSetting returns it.
			this._pnlgeneralSetting = this._factory.CreateSettingDlgPanel("panel-setingdialig-generalsettingdlg"); //通用设置的面板

			//设置一些UI控件属性
			this._tbxMaxPageCount.Multiline = true;
			// Each number box accepts at most 6 characters, so any typed value fits in an int when
			// the lost-focus handler parses it.
			this._tbxMaxPageCount.MaxLength = 6;
			this._tbxZoomPercent.Multiline = true;
			this._tbxZoomPercent.MaxLength = 6;

			//设置控件名称
			//居左标签
			this._lblPromptSetting.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_AlertSetting");
			// The image labels get no text and a fixed size, unlike the text labels that are set
			// to AutoSize further down.
			this._lblPromptSettingImg.AutoSize = false;
			this._lblDefaultSearchEngineSetting.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_SetDefaultSearchEngine");
			this._lblTabSetting.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_TabSetting");
			this._lblTabSettingImg.AutoSize = false;
			this._lblOpenTabPosition.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_OpenLinkPosition");
			this._lblMaxPageCount.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_MaxTabCount");
			this._lblZoomPercent.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_ZoomPercent");

			//CheckBox
			this._chkPromptWhenExit.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_PromptWhenExit");
			this._chkPromptWhenDisconnect.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_PromptWhenDisconnect");
			this._chkPromptWhenCloseAllTabs.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_PromptWhenCloseAllTabs");
			this._chkActiveNewTab.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_ActiveNewTab"); ;
			this._chkOpenInputAtNew.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_OpenInputAtNew");

			//Button
			this._btnClearSearchHistroy.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_ClearSearchHistroy");

			//RadioButton
			this._rdoOpenLinkAtNewWindow.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_OpenLinkAtNewWindow");
			this._rdoOpenLinkAtNewTab.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_OpenLinkAtNewTab");
			this._rdoCurrentTab.Text = ResUtil.GetString(ResEnum.UIProd, "GeneralSetting_CurrentTab");

			//滑动条控制的范围
			this._takMaxPage.Minimum = 0;
			// These ranges match the clamps in the lost-focus handlers: 0 to 1000 pages and 10 to
			// 500 percent zoom.
			this._takMaxPage.Maximum = 1000;
			this._takZoomPercent.Minimum = 10;
			this._takZoomPercent.Maximum = 500;
			//注册事件
			this._takMaxPage.ValueChanged += new EventHandler(OntakMaxPageValueChanged);
			// These handlers give a two-way sync. A track bar change rewrites its text box, and
			// leaving a text box pushes its parsed, clamped value back into the track bar.
			this._takZoomPercent.ValueChanged += new EventHandler(OntakZoomPercentValueChanged);
			this._tbxMaxPageCount.LostFocus += new EventHandler(OntbxMaxPageCountLostFocus);
			this._tbxZoomPercent.LostFocus += new EventHandler(OntbxZoomPercentLostFocus);

			// Normal appearance draws each option as a standard radio button rather than as a
			// push-button toggle.
			this._rdoCurrentTab.Appearance = System.Windows.Forms.Appearance.Normal;
			this._rdoOpenLinkAtNewTab.Appearance = System.Windows.Forms.Appearance.Normal;
			this._rdoOpenLinkAtNewWindow.Appearance = System.Windows.Forms.Appearance.Normal;

			//(设置)自动根据内容更改大小
			this._lblPromptSetting.AutoSize = true;
			this._lblDefaultSearchEngineSetting.AutoSize = true;
			this._lblTabSetting.AutoSize = true;
			this._lblOpenTabPosition.AutoSize = true;
			this._lblMaxPageCount.AutoSize = true;
			this._lblZoomPercent.AutoSize = true;
			this._rdoOpenLinkAtNewWindow.AutoSize = true;
			this._rdoOpenLinkAtNewTab.AutoSize = true;
			this._rdoCurrentTab.AutoSize = true;
			this._chkPromptWhenExit.AutoSize = true;
			this._chkPromptWhenDisconnect.AutoSize = true;
			this._chkPromptWhenCloseAllTabs.AutoSize = true;
			this._chkActiveNewTab.AutoSize = true;
			this._chkOpenInputAtNew.AutoSize = true;

			//将控件放到Panel中...
			//一、标签
			this._pnlgeneralSetting.AddChild(this._lblPromptSetting);
			// Every control is added directly to the one panel, and no positions are set here.
			this._pnlgeneralSetting.AddChild(this._lblPromptSettingImg);
			this._pnlgeneralSetting.AddChild(this._lblDefaultSearchEngineSetting);
			this._pnlgeneralSetting.AddChild(this._lblTabSettingImg);
			this._pnlgeneralSetting.AddChild(this._lblTabSetting);

			//控件
			this._pnlgeneralSetting.AddChild(this._lblOpenTabPosition);
			this._pnlgeneralSetting.AddChild(this._lblMaxPageCount);
			this._pnlgeneralSetting.AddChild(this._lblZoomPercent);
			this._pnlgeneralSetting.AddChild(this._chkPromptWhenExit);
			this._pnlgeneralSetting.AddChild(this._chkPromptWhenDisconnect);

			this._pnlgeneralSetting.AddChild(this._chkPromptWhenCloseAllTabs);
			this._pnlgeneralSetting.AddChild(this._chkActiveNewTab);
			this._pnlgeneralSetting.AddChild(this._chkOpenInputAtNew);
			this._pnlgeneralSetting.AddChild(this._btnClearSearchHistroy);
			this._pnlgeneralSetting.AddChild(this._lstSearchEngine);

			this._pnlgeneralSetting.AddChild(this._rdoOpenLinkAtNewWindow);
			this._pnlgeneralSetting.AddChild(this._rdoOpenLinkAtNewTab);
			this._pnlgeneralSetting.AddChild(this._rdoCurrentTab);
			this._pnlgeneralSetting.AddChild(this._tbxMaxPageCount);
			this._pnlgeneralSetting.AddChild(this._tbxZoomPercent);

			this._pnlgeneralSetting.AddChild(this._takMaxPage);
			this._pnlgeneralSetting.AddChild(this._takZoomPercent);

			//基本控件事件处理
			//检查框
			this._chkPromptWhenExit.CheckedChanged += new EventHandler(OnControlsTextChanged);
			// Each editable control reports its changes through OnControlsTextChanged, so any edit
			// marks the page changed. The clear-history button is wired to its own Click handler
			// instead.
			this._chkPromptWhenDisconnect.CheckedChanged += new EventHandler(OnControlsTextChanged);
			this._chkPromptWhenCloseAllTabs.CheckedChanged += new EventHandler(OnControlsTextChanged);
			this._chkActiveNewTab.CheckedChanged += new EventHandler(OnControlsTextChanged);
			this._chkOpenInputAtNew.CheckedChanged += new EventHandler(OnControlsTextChanged);
			this._lstSearchEngine.SelectedIndexChanged += new EventHandler(OnControlsTextChanged);

			//单选按钮
			this._rdoOpenLinkAtNewWindow.CheckedChanged += new EventHandler(OnControlsTextChanged);
			this._rdoOpenLinkAtNewTab.CheckedChanged += new EventHandler(OnControlsTextChanged);
			this._rdoCurrentTab.CheckedChanged += new EventHandler(OnControlsTextChanged);

			//按钮
			this._btnClearSearchHistroy.Click += new EventHandler(OnbtnClearSearchHistroyClick);

			//文本检查
			this._tbxMaxPageCount.TextChanged += new EventHandler(OnControlsTextChanged);
			// Text box edits mark the page changed on each text change, even before the lost-focus
			// handler checks the number.
			this._tbxZoomPercent.TextChanged += new EventHandler(OnControlsTextChanged);
		}
		#endregion
	}
}
