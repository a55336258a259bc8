/*
 * Creates a single-state status-bar button under the factory key "status-download" and returns it
 * with a label, a tooltip, the item name "download" and a click handler. Initialize runs in the
 * constructor, so CreateButton only decorates an existing button.
 */
using VelleRa.Common;
using SolsaVio;
using System;

namespace SyneVex
{
    /// <summary>
    /// 下载按钮
    /// </summary>
    class DownloadButton
    {
        #region 变量声明
        private IPrimaryController _clientController = null;
        private IUIFactory _iUIFactory = null;
        private IToolStripButton _toolStripDownload = null;
        #endregion

        #region 构造
        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="clientController">主控制器</param>
        /// <param name="iUIFactory">界面工厂</param>
        internal DownloadButton(IPrimaryController clientController, IUIFactory iUIFactory)
        {
            _clientController = clientController;
            _iUIFactory = iUIFactory;
            Initialize();
        }
        #endregion

        #region create button
        /// <summary>
        /// 创建下载按钮
        /// </summary>
        /// <returns>IToolStripButton</returns>
        internal IToolStripButton CreateButton()
        {
            // Every call adds the click handler again, so call CreateButton once per instance.
            _toolStripDownload.Click += new EventHandler(OnDownloadClick);
            _toolStripDownload.Text = "下载";
            _toolStripDownload.ToolTipText = "下载";
            _toolStripDownload.Name = "download";
            return _toolStripDownload;
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="sender">事件发布者</param>
        /// <param name="e">事件</param>
        private void OnDownloadClick(object sender, EventArgs e)
        {
        }
        #endregion
        #region 私有方法
        /// <summary>
        /// 初始化下载按钮
        /// </summary>
        private void Initialize()
        {
            // "normal" is registered as the only business state and is set immediately, so the
            // button has a single look.
            _toolStripDownload = _iUIFactory.CreateToolStripButton("status-download");
            _toolStripDownload.InitBusinessState("normal");
            _toolStripDownload.BusinessState = "normal";
        }
        #endregion
    }
}
