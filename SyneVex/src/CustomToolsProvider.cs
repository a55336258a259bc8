/*
 * Builds the user-chosen extra toolbar buttons and the handlers that run when they are clicked.
 * MainToolBarCtrlr calls GetCustomTools with the saved toolbar item list, the extension tools and
 * the pushed tool infos, then reads CustomTools and adds those buttons to its strip. Each item is
 * sent by its Type to one of three builders: built-in client buttons, pushed tools and outside
 * programs. Every click handler either starts a local file, if one exists, or asks the main window
 * controller to navigate to a URL. Handlers catch and trace every exception, so a failed click
 * never reaches the UI loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using VelleRa;
using VelleRa.Base;
using VelleRa.CustomSetting;
using VelleRa.ExtensionSetting;
using VelleRa.Common;
using SolsaVio;

namespace SyneVex
{
    /// <summary>
    /// 自定义工具按钮生成器
    /// </summary>
    class CustomToolsProvider
    {
        private IPrimaryController _clientController;
        private PrimaryController _mainWindowController;
        private ClientConfigrationMgr _clientConfigrationMgr;
        /// <summary>
        /// Used to create every button here; the string passed to CreateToolStripButton is empty
        /// for pushed and outside tools, and a fixed key for the three built-in buttons.
        /// </summary>
        private IUIFactory _iUIFactory;
        //自定义工具按钮：
        private IToolStripButton _buttonClientCNCMaxIm;//Im
        private IToolStripButton _buttonClientOnLineBusiness;//网上营业厅
        private IToolStripButton _buttonClientOnlineHelp;//在线帮助

        /// <summary>
        /// Result list shared with the caller through CustomTools; it is cleared and refilled by
        /// GetCustomTools, so a reference the caller holds sees the new contents.
        /// </summary>
        private List<IToolStripButton> _customTools = new List<IToolStripButton>();
        public List<IToolStripButton> CustomTools
        {
            get { return _customTools; }
        }

        /// <summary>
        /// Only stores the collaborators; no buttons exist until GetCustomTools runs.
        /// </summary>
        internal CustomToolsProvider(IPrimaryController clientController, PrimaryController mainWindowController, IUIFactory iUIFactory, ClientConfigrationMgr cfgMgr)
        {
            this._clientController = clientController;
            this._iUIFactory = iUIFactory;
            this._clientConfigrationMgr = cfgMgr;
            this._mainWindowController = mainWindowController;
        }

        /// <summary>
        /// 生成自定义工具
        /// </summary>
        /// <param name="customToolList">用户设定的工具列表</param>
        /// <param name="outSideTools">扩展工具列表</param>
        /// <param name="pushingTools">后台推送的活动工具列表</param>
        public void GetCustomTools(List<ToolbarToolItem> customToolList, OutSideToolCollection outSideTools, List<BaseToolInfo> pushingTools)
        {
            // A null or empty list returns before the Clear below, so CustomTools keeps whatever
            // the previous call produced.
            if (customToolList == null || customToolList.Count == 0)
                return;

            // Clearing here keeps buttons from an earlier call from being added to the toolbar a
            // second time.
            _customTools.Clear();

            foreach (ToolbarToolItem item in customToolList)
            {
                // Type is compared as an int against the ToolbarToolType values; an item with any
                // other type is skipped and adds no button.
                switch (item.Type)
                {
                    case (int)ToolbarToolType.ClientTools:
                        AddClientTools(item.Id);
                        break;
                    case (int)ToolbarToolType.Pushing:
                        AddPushingTools(item.Id, pushingTools);
                        break;
                    case (int)ToolbarToolType.OutSideTool:
                        AddOutSideTools(item.Id, outSideTools);
                        break;
                    default:
                        break;
                }
            }
        }

        #region 创建工具按钮并添加代码
        /// <summary>
        /// 增加客户端工具
        /// </summary>
        /// <param name="id">工具ID</param>
        private void AddClientTools(string id)
        {
            // Only the three ids below map to buttons; any other id adds nothing. Each match
            // creates a new button and overwrites the matching field, so a duplicated id adds two
            // separate buttons.
            switch (id)
            {
                case "0001":
                    {
                        CreateMaxIm();
                        _customTools.Add(_buttonClientCNCMaxIm);
                    }
                    break;
                case "0002":
                    {
                        CreateBusiness();
                        _customTools.Add(_buttonClientOnLineBusiness);
                    }
                    break;
                case "0003":
                    {
                        CreateOnlinHelp();
                        _customTools.Add(_buttonClientOnlineHelp);
                    }
                    break;
            }
        }

        /// <summary>
        /// 增加后台推送工具
        /// </summary>
        /// <param name="id">工具ID</param>
        private void AddPushingTools(string id, List<BaseToolInfo> pushingTools)
        {
            // Only the first pushed tool whose Id equals the requested id is used (the break
            // below); if none matches, no button is added.
            foreach (BaseToolInfo info in pushingTools)
            {
                if (id == info.Id)
                {
                    IToolStripButton tool = _iUIFactory.CreateToolStripButton("");
                    // The "path" and "url" entries are what OnPhButtonClick reads back from the
                    // Tag when the button is clicked.
                    System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
                    hashtable.Add("image", info.MoRoamImage.GetImage());
                    hashtable.Add("path", info.RegistryPath);
                    hashtable.Add("url", info.TargetUrl);
                    tool.Name = info.Id;
                    tool.Image = info.OrRoamImage.GetImage();
                    tool.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    tool.Text = info.Text;
                    tool.ToolTipText = info.Tip;
                    tool.Tag = hashtable;
                    tool.IsNeedByTheme = false;
                    // ImgTag holds four images in the order SelectedRoamImage, OrRoamImage,
                    // MoRoamImage, SelectedRoamImage, while the resting Image is OrRoamImage.
                    tool.ImgTag = new System.Drawing.Image[]{
                        info.SelectedRoamImage.GetImage(),
                        info.OrRoamImage.GetImage(),
                        info.MoRoamImage.GetImage(),
                        info.SelectedRoamImage.GetImage()
                    };
                    tool.Click += new EventHandler(OnPhButtonClick);
                    _customTools.Add(tool);
                    break;
                }
            }
        }

        /// <summary>
        /// 增加外部工具
        /// </summary>
        /// <param name="id">工具ID</param>
        private void AddOutSideTools(string id, OutSideToolCollection outSideTools)
        {
            // Same first-match rule as pushed tools: the first outside tool with the same Id wins,
            // and an unmatched id adds nothing.
            foreach (OutSideTool outSideTool in outSideTools)
            {//outSideTool的属性
                if (id == outSideTool.Id)
                {
                    IToolStripButton tool = _iUIFactory.CreateToolStripButton("");
                    tool.Name = outSideTool.Id;
                    tool.Image = ResUtil.GetFileImage(outSideTool.ImagePath);
                    tool.Text = outSideTool.Name;
                    // The Tag holds the program path as a plain string, which OnOsButtonClick
                    // casts straight back to string.
                    tool.Tag = outSideTool.ProgramPath;
                    tool.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    tool.IsNeedByTheme = false;
                    tool.Click += new EventHandler(OnOsButtonClick);
                    _customTools.Add(tool);
                    break;
                }
            }
        }

        #region CNC灵信
        private void CreateMaxIm()
        {
            // The key passed here is the factory's name for this button, which it may use to pick
            // its look.
            _buttonClientCNCMaxIm = _iUIFactory.CreateToolStripButton("toolbar-cncmaxim");
            this._buttonClientCNCMaxIm.ToolTipText = "灵信";
            this._buttonClientCNCMaxIm.Click += new EventHandler(OnCNCMaxImClick);
        }

        private void OnCNCMaxImClick(object sender, EventArgs e)
        {
            try
            {
                string pathStr = "";
                // If the path names an existing file it is started as a process; otherwise the
                // main window navigates to the configured CncImDefaultPage.
                if (File.Exists(pathStr))
                {
                    System.Diagnostics.Process.Start(pathStr);
                }
                else
                {
                    AppCommandArgs args = new AppCommandArgs();
                    args.AddData("url", _clientConfigrationMgr.ClientSettingMgr.CncImDefaultPage);
                    AppCommand appCommand = new AppCommand(this, KnownAppCommand.SendNavigate, args);
                    _mainWindowController.Send(appCommand);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion
        #region 网上营业厅
        private void CreateBusiness()
        {
            _buttonClientOnLineBusiness = _iUIFactory.CreateToolStripButton("toolbar-onlinebusiness");
            this._buttonClientOnLineBusiness.ToolTipText = "网上营业厅";
            this._buttonClientOnLineBusiness.Click += new EventHandler(OnOnLineBusinessClick);
        }

        private void OnOnLineBusinessClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                // The URL is read from the settings at click time, so a changed NetBusiness
                // setting applies without rebuilding the button.
                args.AddData("url", _clientConfigrationMgr.ClientSettingMgr.NetBusiness);
                AppCommand appCommand = new AppCommand(this, KnownAppCommand.SendNavigate, args);
                _mainWindowController.Send(appCommand);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion
        #region 在线帮助
        private void CreateOnlinHelp()
        {
            _buttonClientOnlineHelp = _iUIFactory.CreateToolStripButton("toolbar-onlinehelp");
            this._buttonClientOnlineHelp.ToolTipText = "在线帮助";
            this._buttonClientOnlineHelp.Click += new EventHandler(OnOnlineHelpClick);
        }

        private void OnOnlineHelpClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                // As with the business button, OnlineHelp is read on every click rather than
                // stored on the button.
                args.AddData("url", _clientConfigrationMgr.ClientSettingMgr.OnlineHelp);
                AppCommand appCommand = new AppCommand(this, KnownAppCommand.SendNavigate, args);
                _mainWindowController.Send(appCommand);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 客户端工具按钮单击响应事件
        /// <summary>
        /// 客户端工具（带"url"标签）按钮单击响应事件
        /// </summary>
        private void OnToolClick(object sender, EventArgs e)
        {
            try
            {
                IToolStripButton button = sender as IToolStripButton;
                //读取注册表中的程序路径
                string name = (string)((Hashtable)button.Tag)["url"];
                string url = RegistryUtil.GetStringValue(name, "");
                // Nothing happens when the looked-up path is not an existing file.
                if (File.Exists(url))//判断指向文件是否存在,命令行工具url="" 无路径
                {
                    System.Diagnostics.Process.Start(url);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 后台工具按钮单击响应事件
        private void OnPhButtonClick(object sender, EventArgs e)
        {
            try
            {
                IToolStripButton button = sender as IToolStripButton;
                //读取注册表中的程序路径
                string name = string.Empty;
                Hashtable hashtable = (Hashtable)button.Tag;
                string path = (string)hashtable["path"];
                string web = (string)hashtable["url"];
                // With an empty "path" entry no lookup is made and name stays empty; otherwise
                // RegistryUtil.GetStringValue supplies the program path.
                if (path != string.Empty)
                    name = RegistryUtil.GetStringValue(path, "");
                // If the program is found it is started; if not, the click falls back to
                // navigating the main window to the tool's "url" entry.
                if (File.Exists(name))//判断程序是否存在
                {
                    System.Diagnostics.Process.Start(name);
                }
                else
                {
                    AppCommandArgs args = new AppCommandArgs();
                    args.AddData("url", web);
                    AppCommand appCommand = new AppCommand(this, KnownAppCommand.SendNavigate, args);
                    _mainWindowController.Send(appCommand);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 本地工具按钮单击响应事件
        /// <summary>
        /// 本地工具按钮单击响应事件
        /// </summary>
        private void OnOsButtonClick(object sender, EventArgs e)
        {
            try
            {
                IToolStripButton button = sender as IToolStripButton;
                string url = (string)button.Tag;
                // Outside tools have no fallback: when the stored path is not an existing file,
                // the click does nothing.
                if (File.Exists(url))//判断指向文件是否存在,命令行工具url="" 无路径
                {
                    System.Diagnostics.Process.Start(url);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion
        #endregion
    }
}
