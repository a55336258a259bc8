/*
 * Builds the status-bar tool buttons listed in the custom settings and keeps the built-in ones in
 * step with application events. GetCustomTools walks the configured entries in order and collects
 * them in CustomTools. Client-tool ids become the button wrapper classes; out-side tool ids become
 * buttons that launch a program path. The constructor subscribes to UserLogon,
 * ActivationStateChangedCommand and PopupBlockStateChangedCommand, Handle forwards each to the
 * matching wrapper's update method, and Dispose removes the subscription. A static tooltip and
 * status strip give every button class one shared hover tip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.Common;
using VelleRa.CustomSetting;
using VelleRa.ExtensionSetting;
using SolsaVio;
using VelleRa;

namespace SyneVex
{
    /// <summary>
    /// 各个自定义工具的提供类
    /// 包括：客户端自定义工具和外部工具
    /// </summary>
    class StatusBarToolsProvider :IEventHandler, ICommandHandler,IDisposable
    {
        /// <summary>
        /// Shared by every instance and by the button classes through ShowToolTip and HideToolTip.
        /// </summary>
        private static ToolTip _toolTip = new ToolTip();

        #region 变量声明
        private IPrimaryController _clientController = null;
        private ClientConfigrationMgr _clientConfigrationMgr = null;
        private IUIFactory _iUIFactory = null;
        /// <summary>
        /// Static so the static tooltip helpers can anchor to it; each new provider replaces it,
        /// and before any provider is constructed it is null.
        /// </summary>
        private static IStatusStrip _statusStrip = null;
        
        /// <summary>
        /// A wrapper exists only when its id appears in the settings, so each field may stay null,
        /// and Handle checks for that. A repeated id replaces the stored wrapper, so only the
        /// newest one gets updates.
        /// </summary>
        private LogonButton _logonButton = null;
        private RefreshErrorPageButton _refreshErrorPageButton = null;
        private CloseErrorAndBlankPageButton _closeErrorAndBlankPageButton = null;
        private MicroImageButton _clipperButton = null;
        private DownloadButton _downloadButton = null;
        private PopupBlockButton _popupButton = null;
        private ActiveTabButton _activeTabButton = null;
        /// <summary>
        /// Filled by GetCustomTools in settings order and exposed as the same list through
        /// CustomTools.
        /// </summary>
        private List<IToolStripButton> _customTools = new List<IToolStripButton>();
        private string _tipText = string.Empty;
        #endregion
        #region 属性
        /// <summary>
        /// 根据客户端配置创建的各工具按钮集合
        /// </summary>
        public List<IToolStripButton> CustomTools
        {
            get { return _customTools; }
        }
        #endregion

        #region 构造
        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="clientController">主控制器</param>
        /// <param name="iUIFactory">界面工厂</param>
        /// <param name="cfgMgr">配置管理器</param>
        internal StatusBarToolsProvider(IPrimaryController clientController, IUIFactory iUIFactory, ClientConfigrationMgr cfgMgr,IStatusStrip statusStrip)
        {
            _clientController = clientController;
            _iUIFactory = iUIFactory;
            _clientConfigrationMgr = cfgMgr;
            _statusStrip = statusStrip;
            // Subscribing here means events can arrive before GetCustomTools has built any
            // wrapper.
            RegistEvn();
        }
        #endregion

        #region 事件
        /// <summary>
        /// 按钮点击事件
        /// </summary>
        /// <param name="sender">事件发布者</param>
        /// <param name="e">event</param>
        void OnButtonClick(object sender, EventArgs e)
        {
            try
            {
                // The Tag holds the program path set in AddOutSideTools. A path that does not
                // exist is skipped without a message. A sender of another type gives null here,
                // and the resulting exception is logged.
                IToolStripButton btm = sender as IToolStripButton;
                string filePath = (string)btm.Tag;
                if (File.Exists(filePath))
                {
                    Process.Start(filePath);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 鼠标离开按钮事件
        /// </summary>
        /// <param name="sender">事件发布者</param>
        /// <param name="e">事件参数</param>
        void OnButtonMouseLeave(object sender, EventArgs e)
        {
            try
            {
                HideToolTip();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 鼠标进入按钮事件
        /// </summary>
        /// <param name="sender">事件发布者</param>
        /// <param name="e">事件参数</param>
        void OnButtonMouseEnter(object sender, EventArgs e)
        {
            try
            {
                IToolStripButton btm = (IToolStripButton)sender;
                // Out-side buttons show their Text, the configured tool name, in the shared tip;
                // their automatic tooltip is turned off in AddOutSideTools.
                ShowToolTip(btm.Text, btm.Bounds.X);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 显示提示信息
        /// </summary>
        /// <param name="text">提示文字</param>
        /// <param name="x">x方向偏移量</param>
        public static void ShowToolTip(string text,int x)
        {
            // Places the tip x pixels along the static status strip and 30 pixels above its top
            // edge.
            _toolTip.Show(text, _statusStrip, x, -30);
        }

        /// <summary>
        /// 隐藏提示信息
        /// </summary>
        public static void HideToolTip()
        {
            // RemoveAll clears the shared tooltip, which hides any tip shown by ShowToolTip.
            _toolTip.RemoveAll();
        }
        #endregion

        #region create button
        /// <summary>
        /// 获取自定义的工具
        /// </summary>
        public void GetCustomTools()
        {
            OutSideToolCollection outSideTools = _clientConfigrationMgr.ExtensionSettingMgr.ClientToolsList;
            List<StatusbarToolItem> statusBarShowTools = _clientConfigrationMgr.CustomSettingMgr.StatusBarShowTools;
            // A missing or empty list returns before Clear, so buttons from an earlier call stay
            // in the list.
            if ((statusBarShowTools == null) || (statusBarShowTools.Count == 0))
            {
                return;
            }
            // Clearing drops the old buttons but not the wrapper fields, which are replaced only
            // when their id appears again.
            _customTools.Clear();
            
            foreach (var tool in statusBarShowTools)
            {
                // Entries of any other type are ignored.
                switch (tool.Type)
                {
                    case StatusbarToolItemType.ClientTool:
                        AddClientTools(tool.Id);
                        break;
                    case StatusbarToolItemType.OutTool:
                        AddOutSideTools(tool.Id,outSideTools);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 文件类型或特定程序启动地址的工具
        /// </summary>
        /// <param name="id">工具ID</param>
        /// <param name="outSideTools">OutSideToolCollection</param>
        private void AddOutSideTools(string id, OutSideToolCollection outSideTools)
        {
            // Only the first tool with a matching id is added, and the loop stops there; if none
            // matches, nothing is added for this entry.
            foreach (OutSideTool tool in outSideTools)
            {
                IToolStripButton btnOutSideTool = _iUIFactory.CreateToolStripButton("");
                if (id == tool.Id)
                {
                    btnOutSideTool.AutoToolTip = false;
                    btnOutSideTool.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    // The image is loaded from the tool's image path, and the click handler later
                    // reads the program path from Tag.
                    btnOutSideTool.Image = ResUtil.GetFileImage(tool.ImagePath);
                    btnOutSideTool.Tag = tool.ProgramPath;
                    btnOutSideTool.Click += new EventHandler(OnButtonClick);
                    btnOutSideTool.Text = tool.Name;
                    
                    btnOutSideTool.MouseEnter += new System.EventHandler(OnButtonMouseEnter);
                    btnOutSideTool.MouseLeave += new System.EventHandler(OnButtonMouseLeave);
                    _customTools.Add(btnOutSideTool);
                    break;
                }
            }
        }

        /// <summary>
        /// 客户端自身的工具
        /// </summary>
        /// <param name="id">工具ID</param>
        private void AddClientTools(string id)
        {
            // For an unknown id this blank button is kept, and it is still added to the list.
            IToolStripButton btnTool = _iUIFactory.CreateToolStripButton("");
            switch (id)
            {
                // Each known id builds a fresh wrapper, keeps it in its field for Handle, and
                // takes the button from that wrapper's CreateButton.
                case "1001":
                    _logonButton = new LogonButton(_clientController, _iUIFactory, _clientConfigrationMgr);
                    btnTool = _logonButton.CreateButton();
                    break;
                case "1002":
                    _refreshErrorPageButton = new RefreshErrorPageButton(_clientController, _iUIFactory);
                    btnTool = _refreshErrorPageButton.CreateButton();
                    break;
                case "1003":
                    _closeErrorAndBlankPageButton = new CloseErrorAndBlankPageButton(_clientController, _iUIFactory);
                    btnTool = _closeErrorAndBlankPageButton.CreateButton();
                    break;
                case "1004":
                    _clipperButton = new MicroImageButton(_clientController, _iUIFactory);
                    btnTool = _clipperButton.CreateButton();
                    break;
                case "1005":
                    _downloadButton = new DownloadButton(_clientController, _iUIFactory);
                    btnTool = _downloadButton.CreateButton();
                    break;
                case "1006":
                    _popupButton = new PopupBlockButton(_clientController, _iUIFactory, _clientConfigrationMgr);
                    btnTool = _popupButton.CreateButton();
                    break;
                case "1007":
                    _activeTabButton = new ActiveTabButton(_clientController, _iUIFactory, _clientConfigrationMgr);
                    btnTool = _activeTabButton.CreateButton();
                    break;
                default:
                    break;

            }
            _customTools.Add(btnTool);
            
        }
        #endregion

        #region Implement Control
        /// <summary>
        /// 订阅消息
        /// </summary>
        private void RegistEvn()
        {
            // Registers this object for three event ids with ClientStaticDefine.UiControl; Dispose
            // undoes this.
            _clientController.RegisterEventUIHandler(
                new uint[]{
                    CommandID.UserLogon, 
                    CommandID.ActivationStateChangedCommand, 
                    CommandID.PopupBlockStateChangedCommand
                }, this,ClientStaticDefine.UiControl);
        }

        /// <summary>
        /// Handle
        /// </summary>
        /// <param name="appEvent"></param>
        void IEventHandler.Handle(AppEvent appEvent)
        {
            // Each event refreshes only its own wrapper, and only when that tool was configured;
            // other event ids fall through.
            switch (appEvent.EventID)
            { 
               case CommandID.UserLogon :
                   if (null != _logonButton)
                   {
                       _logonButton.UpdateLogonButton();
                   }
                   break;
               case CommandID.ActivationStateChangedCommand:
                   if (null != _activeTabButton)
                   {
                       _activeTabButton.UpdateActNewTabButton();
                   }
                   break;
                case CommandID.PopupBlockStateChangedCommand:
                   if (null != _popupButton)
                   {
                       _popupButton.UpdatePopupButton();
                   }
                   break;
            }
        }

        public void Excute(AppCommand appCmd)
        {
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Only the controller subscription is removed; created buttons and the static tooltip
            // are left as they are.
            _clientController.UnregisterEventHandler(this);
        }
        #endregion
    }
}
