using VelleRa.Common;
using SolsaVio;
using System;
using System.Windows.Forms;

namespace SyneVex
{
    /// <summary>
    /// 缩微图
    /// </summary>
    class MicroImageButton
    {
        #region 变量声明
        private IPrimaryController _clientController=null;
        private IUIFactory _iUIFactory=null;
        private IToolStripButton _toolStripClipper=null;
        #endregion

        #region 构造
        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="clientController">主控制器</param>
        /// <param name="iUIFactory">界面工厂</param>
        internal MicroImageButton(IPrimaryController clientController, IUIFactory iUIFactory)
        {
            _clientController = clientController;
            _iUIFactory = iUIFactory;
            Initialize();
        }
        #endregion

        #region create button
        /// <summary>
        /// 创建缩微图按钮
        /// </summary>
        /// <returns>IToolStripButton</returns>
        internal IToolStripButton CreateButton()
        {
            // Each call adds the click handler again, so create the button once.
            _toolStripClipper.Click += new EventHandler(OnCliperClick);
            _toolStripClipper.Text = "缩微图显示";
            _toolStripClipper.ToolTipText = "缩微图显示";
            _toolStripClipper.Name = "cliper";
            return _toolStripClipper;
        }

        /// <summary>
        /// 缩微图按钮点击事件
        /// </summary>
        /// <param name="sender">事件发布者</param>
        /// <param name="e">event</param>
        private void OnCliperClick(object sender, EventArgs e)
        {
           
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 初始化按钮
        /// </summary>
        private void Initialize()
        {
            _toolStripClipper = _iUIFactory.CreateToolStripButton("cliper");
            _toolStripClipper.InitBusinessState("normal");
            _toolStripClipper.BusinessState = "normal";
            // Image-only display; the Text set in CreateButton shows only as a tooltip.
            _toolStripClipper.DisplayStyle = ToolStripItemDisplayStyle.Image;
        }
        #endregion
    }
}
