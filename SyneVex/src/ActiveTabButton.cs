/*
 * Builds a checkable status-bar toggle bound to the ActivationNew flag of the custom settings. The
 * constructor creates the factory button through Initialize. CreateButton then attaches the click
 * and hover handlers and syncs the button from the saved setting. A click flips the flag and saves
 * the settings. The button's business state, check state and tip change only when
 * UpdateActNewTabButton runs, which StatusBarToolsProvider calls on ActivationStateChangedCommand.
 */
using VelleRa;
using VelleRa.Base;
using VelleRa.Common;
using VelleRa.CustomSetting;
using SolsaVio;
using System;
using System.Windows.Forms;

namespace SyneVex
{
    /// <summary>
    /// 自动激活新标签按钮
    /// </summary>
    class ActiveTabButton
    {
        #region 变量声明
        private IPrimaryController _clientController = null;
        private IUIFactory _iUIFactory = null;
        private ClientConfigrationMgr _clientConfigrationMgr = null;
        private IToolStripButton _toolStripActNewTabButton = null;
        /// <summary>
        /// Set only by UpdateActNewTabButton to describe what the next click does, so it stays null
        /// until CreateButton or an update has run.
        /// </summary>
        private string _tipText;
        #endregion

        #region 构造
        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="clientController">主控制器</param>
        /// <param name="iUIFactory">界面工厂</param>
        /// <param name="cfgMgr">配置管理器</param>
        internal ActiveTabButton(IPrimaryController clientController, IUIFactory iUIFactory,ClientConfigrationMgr cfgMgr)
        {
            _clientController = clientController;
            _iUIFactory = iUIFactory;
            _clientConfigrationMgr = cfgMgr;
            Initialize();
        }
        #endregion

        #region create button
        /// <summary>
        /// 创建自动激活新标签按钮
        /// </summary>
        /// <returns>IToolStripButton</returns>
        internal IToolStripButton CreateButton()
        {
            // Each call attaches the three handlers again, so call CreateButton once per instance;
            // it syncs the button from the saved setting before returning it.
            _toolStripActNewTabButton.CheckOnClick = true;
            _toolStripActNewTabButton.Click += new EventHandler(OnActNewTabButtonClick);
            _toolStripActNewTabButton.MouseEnter+=new EventHandler(OnMouseEnter);
            _toolStripActNewTabButton.MouseLeave+=new EventHandler(OnMouseLeave);
            UpdateActNewTabButton();
            return _toolStripActNewTabButton;
        }

        private void OnActNewTabButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Only the flag is flipped and saved here; the look follows later through
                // UpdateActNewTabButton. If Save throws, it is logged and the flag stays flipped
                // in memory.
                _clientConfigrationMgr.CustomSettingMgr.ActivationNew =
                    !_clientConfigrationMgr.CustomSettingMgr.ActivationNew;
                _clientConfigrationMgr.CustomSettingMgr.Save();

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnMouseLeave(object sender, EventArgs e)
        { 
            try
            {
                StatusBarToolsProvider.HideToolTip();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            try
            {
                // The sender's left edge positions the shared tip; a sender of another type throws
                // InvalidCastException, which is logged.
                IToolStripButton btm = (IToolStripButton)sender;
                StatusBarToolsProvider.ShowToolTip(_tipText, btm.Bounds.X);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion
        #region 私有方法

        /// <summary>
        /// 初始化自动激活新标签按钮
        /// </summary>
        private void Initialize()
        {
            _toolStripActNewTabButton = _iUIFactory.CreateToolStripButton("nt");
            // Registers the two states the button switches between; "an" is the start state until
            // UpdateActNewTabButton applies the saved flag.
            _toolStripActNewTabButton.InitBusinessState("an", "dan");
            _toolStripActNewTabButton.BusinessState = "an";
            _toolStripActNewTabButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        }

        /// <summary>
        /// 更新自动激活新标签按钮
        /// </summary>
        internal void UpdateActNewTabButton()
        {
            try
            {
                // True gives state "an", checked, with the tip for turning activation off; false
                // gives "dan", unchecked, with the opposite tip.
                if (_clientConfigrationMgr.CustomSettingMgr.ActivationNew)
                {
                    _toolStripActNewTabButton.BusinessState = "an";
                    _toolStripActNewTabButton.CheckState = CheckState.Checked;
                    _tipText = "左击：不激活新页签";
                }
                else
                {
                    _toolStripActNewTabButton.BusinessState = "dan";
                    _toolStripActNewTabButton.CheckState = CheckState.Unchecked;
                    _tipText = "左击：自动激活新页签";
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }
        #endregion
    }
}
