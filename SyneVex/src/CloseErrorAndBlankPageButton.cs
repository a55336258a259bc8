/*
 * Creates a single-state status-bar button under the factory key "close-eb" and hands it to the
 * caller with a label, a tooltip and a click handler. The constructor builds the button through
 * Initialize, so CreateButton only decorates and returns it, and it must come after construction.
 */
using VelleRa.Common;
using SolsaVio;
using System;

namespace SyneVex
{
    /// <summary>
    /// 关闭空白页和错误页按钮
    /// </summary>
    class CloseErrorAndBlankPageButton
    {
        #region 变量声明
        private IPrimaryController _clientController = null;
        private IUIFactory _iUIFactory = null;
        private IToolStripButton _toolStripCloseErrorAndBlankPage = null;
        #endregion

        #region 构造
        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="clientController">主控制器</param>
        /// <param name="iUIFactory">界面工厂</param>
        internal CloseErrorAndBlankPageButton(IPrimaryController clientController, IUIFactory iUIFactory)
        {
            _clientController = clientController;
            _iUIFactory = iUIFactory;
            Initialize();
        }
        #endregion

        #region create button
        /// <summary>
        /// 创建按钮
        /// </summary>
        /// <returns>IToolStripButton</returns>
        internal IToolStripButton CreateButton()
        {
            // Every call adds the click handler again, so call CreateButton once per instance;
            // label and tooltip use the same text.
            _toolStripCloseErrorAndBlankPage.Click += new EventHandler(OnCloseErrorAndBlankClick);
            _toolStripCloseErrorAndBlankPage.Text = "关闭空白页和错误页";
            _toolStripCloseErrorAndBlankPage.ToolTipText = "关闭空白页和错误页";
            return _toolStripCloseErrorAndBlankPage;
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="sender">事件发布者</param>
        /// <param name="e">事件</param>
        private void OnCloseErrorAndBlankClick(object sender, EventArgs e)
        {
           
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 初始化按钮
        /// </summary>
        private void Initialize()
        {
            // The button is registered with "normal" as its only business state and is put in that
            // state at once, so there is no other look to switch to.
            _toolStripCloseErrorAndBlankPage = _iUIFactory.CreateToolStripButton("close-eb");
            _toolStripCloseErrorAndBlankPage.InitBusinessState("normal");
            _toolStripCloseErrorAndBlankPage.BusinessState = "normal";
        }
        #endregion
    }
}
