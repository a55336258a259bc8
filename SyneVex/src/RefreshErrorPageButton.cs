using VelleRa.Common;
using SolsaVio;
using System;

namespace SyneVex
{
    /// <summary>
    /// 刷新按钮
    /// </summary>
    class RefreshErrorPageButton
    {
        #region 变量声明
        private IPrimaryController _clientController = null;
        private IUIFactory _iUIFactory = null;
        private IToolStripButton _toolStripRefreshErrorPage = null;
        #endregion

        #region 构造
        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="clientController">主控制器</param>
        /// <param name="iUIFactory">界面工厂</param>
        internal RefreshErrorPageButton(IPrimaryController clientController, IUIFactory iUIFactory)
        {
            _clientController = clientController;
            _iUIFactory = iUIFactory;
            Initialize();
        }
        #endregion

        #region create button
        /// <summary>
        /// 创建刷新按钮
        /// </summary>
        /// <returns>IToolStripButton</returns>
        internal IToolStripButton CreateButton()
        {
            // Each call adds the click handler again, so create the button once.
            _toolStripRefreshErrorPage.Click += new EventHandler(OnRefreshErrorPageButtonClick);
            _toolStripRefreshErrorPage.Text = "刷新错误页";
            _toolStripRefreshErrorPage.ToolTipText = "刷新错误页";
            _toolStripRefreshErrorPage.Name = "refresh-err";
            return _toolStripRefreshErrorPage;
        }

        /// <summary>
        /// 鼠标点击事件
        /// </summary>
        /// <param name="sender">事件发布者</param>
        /// <param name="e">事件</param>
        private void OnRefreshErrorPageButtonClick(object sender, EventArgs e)
        { 
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 初始化刷新按钮
        /// </summary>
        private void Initialize()
        {
            _toolStripRefreshErrorPage = _iUIFactory.CreateToolStripButton("refresh-err");
            // A single "normal" state; the button never changes appearance.
            _toolStripRefreshErrorPage.InitBusinessState("normal");
            _toolStripRefreshErrorPage.BusinessState = "normal";
        }
        #endregion
    }
}
