/*
 * Shows recorded script error messages in a modal dialog, one message at a time, starting with the
 * newest. The constructor keeps the caller's list, gets its controls from the factory, wires
 * handlers and texts, then lays the controls out and measures the collapsed and expanded heights.
 * The switch button toggles between those heights and shows or hides the back/next buttons. Back
 * and next move _currentIndex, and UpdateButtonStatus disables whichever direction has reached an
 * end. OK stores the checkbox in the general settings and closes the window, whose FormClosed
 * handler raises Closed.
 */
namespace SyneVex {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	using VelleRa;
	using VelleRa.Base;
	using VelleRa.Common;
	using SolsaVio;

	internal class ScripErrorDlg {
		#region -- 声明 --

		/// <summary>
		/// TextMax is shown on the switch button while the dialog is expanded, and TextMin while it
		/// is collapsed.
		/// </summary>
		const string TextMax = "隐藏详细信息";	/// 按钮最大文本
		const string TextMin = "显示详细信息";	/// 按钮最小文本

		#endregion

		#region -- 字段 --

		IPrimaryController _clientController;	/// 站点控制器
		ClientConfigrationMgr _configMgr;	/// 客户端配置过程管理器

		ICompactWindow _scripErrorDlg;	/// 脚本错误窗体
		ILabel _labPrompt;	/// 提示      
		ICheckBox _chkPrompt;	/// 不再显示此对话框      
		IButton _btnOK;	/// 确定
		IButton _btnSwitch;	/// 隐藏/显示详细信息
		IButton _btnBack;	/// 上一个
		IButton _btnNext;	/// 下一个
		IGroupBox _panel;	/// 脚本错误信息容器
		ILabel _labMessage;	/// 错误信息   

		/// <summary>
		/// These starting heights are replaced in CreateDlg by values measured from the laid-out
		/// buttons; the switch handler reads expanded or collapsed state only by comparing Height
		/// with HeightMax.
		/// </summary>
		int HeightMax = 340;	/// 最大化时窗体高度
		int HeightMin = 155;	/// 最小化时窗体高度

		List<String> _record; /// 存储的脚本错误列表
		/// <summary>
		/// Stays 0 when _record is empty, because InitializeUI returns before setting it.
		/// </summary>
		int _currentIndex; /// 当前正在显示的脚本错误索引

		#endregion

		#region -- 构造函数 --

		/// <summary>
		/// 创建 ScripErrorDlg 的新实例
		/// </summary>
		/// <param name="clientController">站点控制器</param>
		/// <param name="record">脚本错误消息</param>
		internal ScripErrorDlg(IPrimaryController clientController, IUIFactory iUIFactory, ClientConfigrationMgr ccm, List<String> record) {
			// 引用传递
			this._clientController = clientController;
			this._configMgr = ccm;
			// The list reference itself is kept, so the dialog shows the caller's list rather than
			// a copy.
			this._record = record;

			// 脚本错误组件
			this._scripErrorDlg = iUIFactory.CreateCompactWindow("compact-win-scriperror");
			this._labPrompt = iUIFactory.CreateLabel("label-prompt");
			this._chkPrompt = iUIFactory.CreateCheckBox("checkbox-prompt");
			this._btnOK = iUIFactory.CreateButton("button-ok");
			this._btnSwitch = iUIFactory.CreateButton("button-switch");
			this._btnBack = iUIFactory.CreateButton("button-back");
			this._btnNext = iUIFactory.CreateButton("button-next");
			this._panel = iUIFactory.CreateGroupBox("panel-panel");
			this._labMessage = iUIFactory.CreateLabel("label-message");

			// 初始化界面
			this.InitializeComponent();

			// 初始化各组件的显示值
			this.InitializeUI();

			// 设置界面
			this.CreateDlg();
		}

		#endregion

		/// <summary>
		/// 当该脚本错误提示框关闭时发生的事件.
		/// </summary>
		public event EventHandler Closed;

		#region -- 子控件事件 --

		/// <summary>
		/// 脚本错误窗口关闭
		/// </summary>
		private void OnScripErrorDlgFormClosed(object sender, FormClosedEventArgs e) {
			try {
				// Exceptions thrown by Closed subscribers are logged here rather than left to
				// escape the form's close event.
				if (this.Closed != null) {
					this.Closed(this, EventArgs.Empty);
				}
			} catch (Exception ex) {
				BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// "确定" 单击 响应
		/// </summary>
		private void OnbtnOkClick(object sender, EventArgs e) {
			// The checkbox maps directly to ShowScriptErrorDialog, so checked means the dialog
			// keeps appearing for later errors.
			try {
				// 设置显示脚本错误对话框
				this._configMgr.GenernalSettingMgr.ShowScriptErrorDialog = this._chkPrompt.Checked;
				// 关闭窗体
				this._scripErrorDlg.Close();
			} catch (Exception ex) {
				BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// "下一个" 单击 响应
		/// </summary>
		private void OnBtnNextClick(object sender, EventArgs e) {
			try {
				// 显示下一个错误消息
				this._currentIndex++;
				// Next is enabled only while the index is below Count - 1, so the incremented
				// index stays inside the list.
				this._labMessage.Text = this._record[_currentIndex];
				// 更新按钮状态
				this.UpdateButtonStatus();
			} catch (Exception ex) {
				BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// "上一个" 单击 响应
		/// </summary>
		private void OnBtnBackClick(object sender, EventArgs e) {
			try {
				// 显示前一个错误信息
				this._currentIndex--;
				// Back is enabled only while the index is at least 1, so the decremented index is
				// never negative.
				this._labMessage.Text = this._record[_currentIndex];
				// 更新按钮状态
				this.UpdateButtonStatus();
			} catch (Exception ex) {
				BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// "详细信息" 单击 响应
		/// </summary>
		private void OnBtnSwitchClick(object sender, EventArgs e) {
			try {
				// 切换
				this._scripErrorDlg.Height = this._scripErrorDlg.Height == this.HeightMax ? this.HeightMin : this.HeightMax;
				if (this._scripErrorDlg.Height == this.HeightMax) {
					this._btnSwitch.Text = ScripErrorDlg.TextMax;
					this._btnBack.Visible = true;
					this._btnNext.Visible = true;
				} else {
					this._btnSwitch.Text = ScripErrorDlg.TextMin;
					this._btnBack.Visible = false;
					this._btnNext.Visible = false;
				}
			} catch (Exception ex) {
				BrinovikTrace.Error(ex.ToString());
			}
		}

		#endregion

		#region -- 方法 --

		/// <summary>
		/// 显示脚本错误对话框
		/// </summary>
		internal void ShowDlg() {
			this._scripErrorDlg.ShowDialog();
		}

		/// <summary>
		/// 初始化组件
		/// </summary>
		private void InitializeComponent() {
			this._scripErrorDlg.ShowInTaskbar = false;
			this._scripErrorDlg.Height = this.HeightMin;
			this._scripErrorDlg.FormClosed += new FormClosedEventHandler(this.OnScripErrorDlgFormClosed);

			this._labPrompt.TabIndex = 7;

			this._chkPrompt.TabIndex = 17;

			this._btnOK.TabIndex = 4;
			this._btnOK.Click += new EventHandler(this.OnbtnOkClick);

			this._btnSwitch.TabIndex = 9;
			this._btnSwitch.Click += new EventHandler(this.OnBtnSwitchClick);

			this._btnBack.TabIndex = 18;
			this._btnBack.Click += new EventHandler(this.OnBtnBackClick);

			this._btnNext.TabIndex = 19;
			this._btnNext.Click += new EventHandler(this.OnBtnNextClick);

			this._panel.AddChild(this._labMessage);
			this._labMessage.TabIndex = 21;
		}

		/// <summary>
		/// 初始化用户界面
		/// </summary>
		private void InitializeUI() {
			this._btnSwitch.Text = ScripErrorDlg.TextMin;
			this._scripErrorDlg.Text = "脚本错误 - 蓝海浏览器";

			this._labPrompt.Text = "该网页上的问题可能使其无法正常显示或功能不正常。以后，双击显示在状态栏\n中的警告图标，就可以显示上述信息。";

			this._chkPrompt.Text = "网页包含错误时始终显示该信息(&A)。";

			this._btnOK.Text = "确定";
			this._btnBack.Text = "上一个";
			this._btnNext.Text = "下一个";

			// The checkbox opens with the stored setting, so pressing OK without touching it
			// leaves the setting unchanged.
			this._chkPrompt.Checked = this._configMgr.GenernalSettingMgr.ShowScriptErrorDialog;

			// 没有消息时返回
			if (this._record.Count == 0) {
				// With no messages, the message label keeps its initial text and both navigation
				// buttons keep their default enabled state.
				return;
			}
			// 显示最后一条脚本错误信息
			this._labMessage.Text = this._record[_record.Count - 1];
			// For example, with 4 messages the index becomes 3, so Next is disabled and Back is
			// enabled.
			this._currentIndex = this._record.Count - 1;
			// 更新按钮状态
			this.UpdateButtonStatus();
		}

		/// <summary>
		/// 创建对话框
		/// </summary>
		private void CreateDlg() {
			// Children are added and themed before the heights are measured, so Bottom reflects
			// the final layout.
			this._scripErrorDlg.AddChild(this._panel);
			this._scripErrorDlg.AddChild(this._btnNext);
			this._scripErrorDlg.AddChild(this._btnBack);
			this._scripErrorDlg.AddChild(this._btnSwitch);
			this._scripErrorDlg.AddChild(this._btnOK);
			this._scripErrorDlg.AddChild(this._chkPrompt);
			this._scripErrorDlg.AddChild(this._labPrompt);
			this._scripErrorDlg.SetTheme();

			this._scripErrorDlg.StartPosition = FormStartPosition.CenterScreen;
			// The collapsed height ends 10 pixels below OK, which hides the detail panel, and the
			// expanded height ends 17 pixels below Back.
			this.HeightMin = this._btnOK.Bottom + 10;
			this.HeightMax = this._btnBack.Bottom + 17;
			this._scripErrorDlg.Height = this.HeightMin;
		}

		/// <summary>
		/// 更新脚本错误按钮组件状态
		/// </summary>
		private void UpdateButtonStatus() {
			// With a single message, both Next and Back end up disabled.
			if (this._currentIndex < this._record.Count - 1) {
				this._btnNext.Enabled = true;
			} else {
				this._btnNext.Enabled = false;
			}

			if (this._currentIndex >= 1) {
				this._btnBack.Enabled = true;
			} else {
				this._btnBack.Enabled = false;
			}
		}

		#endregion
	}
}
