/*
 * Asks the user whether to make this browser the default and records whether to ask again. The
 * constructor creates the window and controls through the UI factory, then wires tab order and
 * handlers, sets the texts, and adds the controls and applies the theme, in that order because
 * each step uses controls made before it. ShowDlg runs the window modally. Yes registers the
 * browser as default and No does not, but both save the checkbox state to
 * AlwaysCheckDefaultExplorer and close the window.
 */
using System;
using VelleRa.Common;
using SolsaVio;
using VelleRa.Base;
using Microsoft.Win32;

namespace SyneVex
{
    /// <summary>
    /// 是否把本浏览器设置为默认浏览器 弹出框
    /// </summary>
    internal class DefaultExplorerDlg
    {
        #region 变量
        private IPrimaryController _clientController;
        private VelleRa.ClientConfigrationMgr _configMgr;

        //窗口
        private ICompactWindow _defaultExplorerDlg;

        //控件
        private ILabel _labelPrompt;
        private ICheckBox _chkPrompt;
        private IButton _btnYes;
        private IButton _btnNo;

        private IUIFactory _iUIFactory;
        #endregion

        #region 构造
        public DefaultExplorerDlg(IPrimaryController clientController, IUIFactory iUIFactory, VelleRa.ClientConfigrationMgr ccm)
        {
            _clientController = clientController;
            this._configMgr = ccm;
            this._iUIFactory = iUIFactory;

            _defaultExplorerDlg = iUIFactory.CreateCompactWindow("compact-win-defaultexplorer");
            _labelPrompt = iUIFactory.CreateLabel("label-prompt");
            _chkPrompt = iUIFactory.CreateCheckBox("checkbox-prompt");
            _btnYes = iUIFactory.CreateButton("button-yes");
            _btnNo = iUIFactory.CreateButton("button-no");

            this.InitializeComponent();
            this.InitializeUI();
            this.CreateDlg();
        }

        #endregion

        #region 方法
        /// <summary>
        /// 显示窗口
        /// </summary>
        /// <returns></returns>
        public void ShowDlg(SolsaVio.IMainWindow window)
        {
            this._defaultExplorerDlg.Focus();

            // With no owner window the dialog is shown unowned; otherwise it is owned by the given
            // main window.
            if (window == null)
            {
                this._defaultExplorerDlg.ShowDialog();
            }
            else
            {
                this._defaultExplorerDlg.ShowDialog(window);
            }
            
        }
        #endregion

        #region 事件 --- _btnYes---
        /// <summary>
        /// “是” 按钮事件
        /// </summary>
        private void OnBtnYesClick(object sender, EventArgs e)
        {
            try
            {
                // Registration runs first; if it throws, the catch logs it and the setting is
                // neither saved nor the dialog closed, so the user can try again.
                this.SetAsDefaultBrowser();

                this._configMgr.GenernalSettingMgr.AlwaysCheckDefaultExplorer = _chkPrompt.Checked;
                this._configMgr.GenernalSettingMgr.Save();
                //存配置
                this._defaultExplorerDlg.Close();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 事件 --- _btnNo---
        /// <summary>
        /// “否” 按钮事件
        /// </summary>
        private void OnBtnNoClick(object sender, EventArgs e)
        {
            try
            {
                this._configMgr.GenernalSettingMgr.AlwaysCheckDefaultExplorer = _chkPrompt.Checked;
                this._configMgr.GenernalSettingMgr.Save();
                this._defaultExplorerDlg.Close();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

            // This close runs even when saving throws, so No dismisses the dialog even if the
            // setting could not be stored.
            this._defaultExplorerDlg.Close();
        }
        #endregion

        #region 组件初始化
        /// <summary>
        /// The checkbox starts ticked, so unless the user clears it both buttons save
        /// AlwaysCheckDefaultExplorer as true. AcceptButton and CancelButton tie the window's
        /// accept and cancel actions to Yes and No.
        /// </summary>
        private void InitializeComponent()
        {
            //弹出窗口
            this._defaultExplorerDlg.AcceptButton = _btnYes;
            this._defaultExplorerDlg.CancelButton = _btnNo;
            this._defaultExplorerDlg.ShowInTaskbar = false;

            this._labelPrompt.TabIndex = 1;

            this._chkPrompt.Checked = true;
            this._chkPrompt.TabIndex = 2;
            this._btnYes.TabIndex = 3;
            this._btnYes.Click += new EventHandler(this.OnBtnYesClick);
            this._btnNo.TabIndex = 4;
            this._btnNo.Click += new EventHandler(this.OnBtnNoClick);
        }
        #endregion

        #region 初始化界面
        private void InitializeUI()
        {
            this._labelPrompt.Text = "宽带我世界现在不是您的默认浏览器。您要使它成为默认浏览器吗？";
            this._chkPrompt.Text = "下次启动时仍执行此检查。";
            this._btnYes.Text = "是";
            this._btnNo.Text = "否";

            this._defaultExplorerDlg.Text = "默认浏览器";
        }
        #endregion

        #region 创建窗口
        private void CreateDlg()
        {
            this._defaultExplorerDlg.AddChild(this._btnNo);
            this._defaultExplorerDlg.AddChild(this._btnYes);
            this._defaultExplorerDlg.AddChild(this._chkPrompt);
            this._defaultExplorerDlg.AddChild(this._labelPrompt);

            // TopMost keeps the prompt above other windows; SetTheme is applied only after all
            // children have been added.
            this._defaultExplorerDlg.TopMost = true;
            this._defaultExplorerDlg.SetTheme();
        }
        #endregion

        #region 方法 ---- SetAsDefaultBrowser---
        private void SetAsDefaultBrowser()
        {
            WrappedRegistryOperaton.SetAsDefaultExplorer();
        }
        #endregion
    }
}
