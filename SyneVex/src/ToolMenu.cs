/*
 * Builds the Tools drop-down of the main menu and maps each entry to a command for the client
 * controller, a command for the main-window controller, or a direct settings change. The
 * constructor stores its collaborators and then calls three methods in a required order.
 * InitalizeComponent creates every item through the UI factory and sets names and labels.
 * CreateToolMenu appends a selection of those items to the Tools drop-down, and BindEventhandler
 * attaches the handlers. Each step relies on fields that the earlier steps set. Two
 * DropDownOpening handlers refresh labels just before a list is shown. For Tools, the handler asks
 * the client controller for the dial state and picks the dial label. For the popup blocker, the
 * handler reads IsPopupBlock to pick the switch label and to enable or disable the options entry.
 * Every handler that sends a command or changes a setting logs exceptions through BrinovikTrace
 * and does not rethrow them.
 */
using System;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;
using VelleRa;

namespace SyneVex
{
	/// <summary>
	/// 主菜单中工具菜单类。
	/// </summary>
	internal class ToolMenu
    {
        /// <summary>
        /// Receives the dial-state query, hang-up, start-dial, live update, settings and both
        /// extension commands.
        /// </summary>
        private IPrimaryController _clientController = null;

        /// <summary>
        /// Receives the new-page, popup blocker options and internet options commands.
        /// </summary>
        private PrimaryController _mainWindowController = null;


        private IUIFactory _iUIFactory;

        /// <summary>
        /// 工具菜单
        /// </summary>
        private IToolStripMenuItem _menuItemTools;

        /// <summary>
        /// Its label is switched between the dial text and the dial-state text each time Tools
        /// opens. A click either hangs up or starts dialing, depending on the state at click time.
        /// </summary>
        private IToolStripMenuItem _menuItemDial;

        private IToolStripMenuItem _menuItemNetBusiness;

        private IToolStripSeparator _separator1;

        private IToolStripMenuItem _menuItemClientUpdate;

        private IToolStripMenuItem _menuItemQuickSettingPage;

        private IToolStripSeparator _separator2;

        private IToolStripMenuItem _menuItemProxy;

        private IToolStripMenuItem _menuItemAutoComplete;

        private IToolStripMenuItem _menuItemPrintScreen;

        private IToolStripMenuItem _menuItemExtensions;

        private IToolStripMenuItem _menuItemExtensionsManager;

        private IToolStripMenuItem _menuItemExtensionsOptions;

        private IToolStripSeparator _separator3;

        private IToolStripMenuItem _menuItemCncMaxIm;
        private IToolStripSeparator _separator4;

        /// <summary>
        /// Parent of the switch and options items; its submenu is assembled in InitalizeComponent.
        /// </summary>
        private IToolStripMenuItem _menuItemPopupBlocker;

        /// <summary>
        /// Each click inverts ExtensionSettingMgr.IsPopupBlock and saves it.
        /// </summary>
        private IToolStripMenuItem _menuItemPopupBlockerSwitch;

        /// <summary>
        /// Enabled only while popup blocking is on, as set when the popup blocker submenu opens.
        /// </summary>
        private IToolStripMenuItem _menuItemPopupBlockerOptions;

        private IToolStripMenuItem _menuItemWindowsUpdate;

        private IToolStripSeparator _separator5;

        private IToolStripMenuItem _menuItemClientOptions;

        private IToolStripMenuItem _menuItemInternetOptions;

        /// <summary>
        /// 客户端管理器
        /// </summary>
        private ClientConfigrationMgr _clientConfigrationMgr;

        #region Public

        public IToolStripMenuItem MenuItemTools
        {
            // Returns the item passed to the constructor, by then populated with the Tools
            // entries.
            get { return _menuItemTools; }
        }

        #endregion

        #region 构造函数

        public ToolMenu(IPrimaryController clientController, PrimaryController explorerController, IUIFactory iUIFactory, ClientConfigrationMgr cfgMgr, IToolStripMenuItem item)
        {
            this._clientController = clientController;
            this._mainWindowController = explorerController;
            this._iUIFactory = iUIFactory;
            this._clientConfigrationMgr = cfgMgr;
            // Must be stored before InitalizeComponent, which sets this item's Name and Text, and
            // before CreateToolMenu, which adds children to it.
            this._menuItemTools = item;
            // Creates every wrapper first; CreateToolMenu and BindEventhandler dereference these
            // fields and would throw on nulls if called earlier.
            this.InitalizeComponent();
            _menuItemTools = this.CreateToolMenu();
            // Runs last, so every item it subscribes to already exists and is placed in the menu.
            this.BindEventhandler();
        }
        #endregion

        #region 事件处理

        /// <summary>
        /// 主菜单（工具）项下拉菜单打开时触发事件处理。
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void OnToolsDropDownOpening(object sender, EventArgs e)
        {
            try
            {
                #region 拨号状态

                // The controller is expected to write its answer into the command itself. The
                // state is therefore read back from the same command object under
                // "dialconnectionstate" after Send returns. If that data cannot be cast, the
                // exception is logged and the label keeps its previous text.
                AppCommand appCommand = new AppCommand(this, BWCC1000_Cmd.CmdDialStateType, AppCommandArgs.Empty);
                this._clientController.Send(appCommand);
                DialConnectionState state = (DialConnectionState)appCommand.GetData("dialconnectionstate");

                // Only the Dialing state selects the dial-state label; every other state shows the
                // plain dial label.
                if (state == DialConnectionState.Dialing)
                {
                    this._menuItemDial.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_DialState");
                }
                else
                {
                    this._menuItemDial.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_Dial");
                }

                #endregion
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 拨号连接
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void OnDialClick(object sender, EventArgs e)
        {
            try
            {
                // Queries the state again at click time instead of relying on the label set when
                // the menu opened, so the action matches the current state.
                AppCommand appCommand = new AppCommand(this, BWCC1000_Cmd.CmdDialStateType, AppCommandArgs.Empty);
                this._clientController.Send(appCommand);
                DialConnectionState state = (DialConnectionState)appCommand.GetData("dialconnectionstate");

                // Dialing leads to a hang-up command and any other state leads to a start-dial
                // command. For example, two clicks made while dialing send one hang-up and then,
                // if the state has changed, one start-dial.
                if (state == DialConnectionState.Dialing)
                {
                    //处理取消
                    AppCommand command1 = new AppCommand(this, BWCC1000_Cmd.CmdHangUpType, AppCommandArgs.Empty);
                    this._clientController.Send(command1);
                }
                else
                {
                    //处理连接
                    AppCommand command2 = new AppCommand(this, BWCC1000_Cmd.CmdStartDialType, AppCommandArgs.Empty);
                    this._clientController.Send(command2);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 网请通
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void OnNetBusinessClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                // The address comes from client settings on each click and is opened as a new page
                // by the main-window controller under the shared "url" key.
                args.AddData("url", _clientConfigrationMgr.ClientSettingMgr.NetBusiness);
                AppCommand appCommand = new AppCommand(this, ClientCommandIDs.CmdNewPage, args);
                this._mainWindowController.Send(appCommand);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }


        private void OnCNCMaxImClick(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// 客户端更新
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void OnCncMaxUpdateClick(object sender, EventArgs e)
        {
            try
            {
                // The live update request carries no arguments and goes to the client controller.
                AppCommand appCommand = new AppCommand(this, CommandIDS.RUN_LIVEUPDATE_APP, AppCommandArgs.Empty);
                this._clientController.Send(appCommand);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 快速设置
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void OnQuickSettingPageClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 弹出窗口拦截菜单下拉打开
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void OnPopupBlockerDropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // When IsPopupBlock is true, the switch shows the close text and the options entry
                // is enabled. When it is false, the switch shows the start text and the options
                // entry is disabled. This corrects the close text that InitalizeComponent sets
                // before the first opening.
                if (this._clientConfigrationMgr.ExtensionSettingMgr.IsPopupBlock)
                {
                    this._menuItemPopupBlockerSwitch.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_PopupBlockClose");
                    this._menuItemPopupBlockerOptions.Enabled = true;
                }
                else
                {
                    this._menuItemPopupBlockerSwitch.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_PopupBlockStart");
                    this._menuItemPopupBlockerOptions.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 弹出窗口拦截切换项触发事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void OnPopupBlockerSwitchClick(object sender, EventArgs e)
        {
            try
            {
                // Flips the stored flag and saves it at once. The switch label is not changed
                // here; the next opening of the submenu refreshes it from the saved value.
                this._clientConfigrationMgr.ExtensionSettingMgr.IsPopupBlock =
                    !this._clientConfigrationMgr.ExtensionSettingMgr.IsPopupBlock;
                this._clientConfigrationMgr.ExtensionSettingMgr.Save();

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 弹出窗口拦截设置项触发事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void OnPopupBlockerOptionsClick(object sender, EventArgs e)
        {
            try
            {
                // The options entry does not touch settings itself; it only sends a command, with
                // no arguments, to the main-window controller.
                AppCommand appCommand = new AppCommand(this, 2203, AppCommandArgs.Empty);
                this._mainWindowController.Send(appCommand);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Windows更新
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void OnWindowsUpdateClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                // Uses a fixed address rather than a settings value, but follows the same
                // CmdNewPage and "url" route as the other page-opening items.
                args.AddData("url", "http://windowsupdate.microsoft.com/");
                AppCommand appCommand = new AppCommand(this, ClientCommandIDs.CmdNewPage, args);
                this._mainWindowController.Send(appCommand);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 客户端选项
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void OnCncMaxOptionsClick(object sender, EventArgs e)
        {
            try
            {
                // Client settings go to the client controller, while internet options below go to
                // the main-window controller.
                AppCommand appCommand = new AppCommand(this, Commands.ShowSetting, AppCommandArgs.Empty);
                this._clientController.Send(appCommand);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 网络选项
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void OnInternetOptionsClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand appCommand = new AppCommand(this, ClientCommandIDs.CmdShowInternetOption, AppCommandArgs.Empty);
                this._mainWindowController.Send(appCommand);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region 创建菜单

        /// <summary>
        /// 创建主窗体菜单栏工具菜单
        /// </summary>
        private IToolStripMenuItem CreateToolMenu()
        {
            // The two AddRange calls append in sequence. The resulting order is dial, client
            // update, extensions, separator 3 and net business. Then come separator 4, popup
            // blocker, Windows update, separator 5, client options and internet options.
            this._menuItemTools.DropDownItems.AddRange(new ToolStripItem[]{this._menuItemDial.Item
                   
                ,this._menuItemClientUpdate.Item,this._menuItemExtensions.Item,this._separator3.Item

                ,this._menuItemNetBusiness.Item});

            this._menuItemTools.DropDownItems.AddRange(new ToolStripItem[]{
                        this._separator4.Item,this._menuItemPopupBlocker.Item
                    ,this._menuItemWindowsUpdate.Item
                    ,this._separator5.Item
                    ,this._menuItemClientOptions.Item
                    ,this._menuItemInternetOptions.Item
            });
            return this._menuItemTools;
        }

        /// <summary>
        /// 初始化菜单
        /// </summary>
        private void InitalizeComponent()
        {
            // Several items are created with an empty factory key; their Name and Text are
            // assigned further down in this method.
            _menuItemDial = _iUIFactory.CreateToolStripMenuItem("");
            _menuItemNetBusiness = _iUIFactory.CreateToolStripMenuItem("tool-net-business");
            _separator1 = _iUIFactory.CreateToolStripSeparator("tool-sep");
            _menuItemClientUpdate = _iUIFactory.CreateToolStripMenuItem("tool-cncmax-update");
            _menuItemQuickSettingPage = _iUIFactory.CreateToolStripMenuItem("tool-quick-setting");
            _separator2 = _iUIFactory.CreateToolStripSeparator("tool-sep");
            _menuItemProxy = _iUIFactory.CreateToolStripMenuItem("tool-proxy");
            _menuItemAutoComplete = _iUIFactory.CreateToolStripMenuItem("tool-input-assistant");
            _menuItemPrintScreen = _iUIFactory.CreateToolStripMenuItem("tool-screen-shoot");
            _menuItemExtensions = _iUIFactory.CreateToolStripMenuItem("tool-extens");

            // The two extension entries get fixed text and are nested under the extensions item
            // here, not in CreateToolMenu.
            _menuItemExtensionsManager = _iUIFactory.CreateToolStripMenuItem("");
            _menuItemExtensionsManager.Text = "启用或禁用插件项";

            _menuItemExtensionsOptions = _iUIFactory.CreateToolStripMenuItem("");
            _menuItemExtensionsOptions.Text = "配置插件";
            _menuItemExtensions.DropDownItems.AddRange(new ToolStripItem[]
                                                                              {
                                                                                  _menuItemExtensionsManager.Item,
                                                                                  _menuItemExtensionsOptions.Item
                                                                              });

            _separator3 = _iUIFactory.CreateToolStripSeparator("tool-sep-3");

            _menuItemCncMaxIm = _iUIFactory.CreateToolStripMenuItem("tool-sever-im");
            _separator4 = _iUIFactory.CreateToolStripSeparator("tool-sep-w");

            _menuItemPopupBlocker = _iUIFactory.CreateToolStripMenuItem("");
            _menuItemPopupBlockerSwitch = _iUIFactory.CreateToolStripMenuItem("");
            _menuItemPopupBlockerOptions = _iUIFactory.CreateToolStripMenuItem("");
            _menuItemWindowsUpdate = _iUIFactory.CreateToolStripMenuItem("");
            _separator5 = _iUIFactory.CreateToolStripSeparator("tool-sep-5");
            _menuItemClientOptions = _iUIFactory.CreateToolStripMenuItem("");
            _menuItemInternetOptions = _iUIFactory.CreateToolStripMenuItem("");
            // Sets the Tools item's own Name and label, so _menuItemTools must already hold the
            // caller's item when this method runs.
            this._menuItemTools.Name = "_menuItemTools";
            this._menuItemTools.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_Tool");
            this._menuItemDial.Name = "ToolStripMenuItemDial";
            this._menuItemDial.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_Dial");
            this._menuItemNetBusiness.Name = "ToolStripMenuItemNetBusiness";
            this._menuItemNetBusiness.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_Business");
            this._separator1.Name = "_separator1";
            this._menuItemClientUpdate.Name = "ToolStripMenuItemCncMaxUpdate";
            this._menuItemClientUpdate.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_LiveUpdate");
            this._menuItemQuickSettingPage.Name = "toolStripMenuItemQuickSettingPage";
            this._menuItemQuickSettingPage.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_QuickSetup");
            this._separator2.Name = "_separator2";
            this._menuItemProxy.Name = "_menuItemProxy";
            this._menuItemProxy.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_Proxy");
            this._menuItemPrintScreen.Name = "_menuItemPrintScreen";
            this._menuItemPrintScreen.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_PrintCut");
            this._menuItemAutoComplete.Name = "_menuItemAutoComplete";
            this._menuItemAutoComplete.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_AutoComplete");
            this._menuItemExtensions.Name = "_menuItemExtensions";
            this._menuItemExtensions.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_Extension");


            this._separator3.Name = "_separator3";
            this._menuItemCncMaxIm.Name = "ToolStripMenuItemCncMaxIm";
            this._menuItemCncMaxIm.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_MaxIm");
            this._separator4.Name = "_separator4";
            // Builds the popup blocker submenu here. The switch starts with the close text and is
            // relabelled by OnPopupBlockerDropDownOpening before each showing.
            this._menuItemPopupBlocker.DropDownItems.AddRange(new ToolStripItem[] { this._menuItemPopupBlockerSwitch.Item, this._menuItemPopupBlockerOptions.Item });
            this._menuItemPopupBlocker.Name = "ToolStripMenuItemPopupBlocker";
            this._menuItemPopupBlocker.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_PopupBlock");
            this._menuItemPopupBlockerSwitch.Name = "ToolStripMenuItemPopupBlockerSwitch";
            this._menuItemPopupBlockerSwitch.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_PopupBlockClose");
            this._menuItemPopupBlockerOptions.Name = "ToolStripMenuItemPopupBlockerOptions";
            this._menuItemPopupBlockerOptions.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_PopupBlockSetting");
            this._menuItemWindowsUpdate.Name = "ToolStripMenuItemWindowsUpdate";
            this._menuItemWindowsUpdate.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_WindowsUpdate");
            this._separator5.Name = "_separator5";
            this._menuItemClientOptions.Name = "_menuItemClientOptions";
            this._menuItemClientOptions.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_Setting");
            this._menuItemInternetOptions.Name = "ToolStripMenuItemInternetOptions";
            this._menuItemInternetOptions.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Tool_InternetOption");
        }


        /// <summary>
        /// 绑定事件处理方法
        /// </summary>
        private void BindEventhandler()
        {
            // Subscribes to DropDownOpening rather than Click, so the dial label is refreshed each
            // time the list is about to appear.
            this._menuItemTools.DropDownOpening += new EventHandler(OnToolsDropDownOpening);
            this._menuItemDial.Click += new EventHandler(OnDialClick);
            this._menuItemNetBusiness.Click += new EventHandler(OnNetBusinessClick);
            this._menuItemClientUpdate.Click += new EventHandler(OnCncMaxUpdateClick);
            this._menuItemQuickSettingPage.Click += new EventHandler(OnQuickSettingPageClick);
            this._menuItemCncMaxIm.Click += new EventHandler(OnCNCMaxImClick);
#region 弹出窗口拦截

            // Same pattern for the popup blocker submenu: its labels and enabled state are set
            // from settings just before it opens.
            this._menuItemPopupBlocker.DropDownOpening += new EventHandler(OnPopupBlockerDropDownOpening);
            this._menuItemPopupBlockerSwitch.Click += new EventHandler(OnPopupBlockerSwitchClick);
            this._menuItemPopupBlockerOptions.Click += new EventHandler(OnPopupBlockerOptionsClick);
			this._menuItemWindowsUpdate.Click+=new EventHandler(OnWindowsUpdateClick);
            this._menuItemClientOptions.Click += new EventHandler(OnCncMaxOptionsClick);
            this._menuItemInternetOptions.Click += new EventHandler(OnInternetOptionsClick);

            // Method-group subscription, equivalent to wrapping the handler in new EventHandler as
            // the lines above do.
            this._menuItemExtensionsManager.Click += OnMenuItemExtensionsManagerClick;
            this._menuItemExtensionsOptions.Click += OnMenuItemExtensionsOptionsClick;
            

            #endregion

        }

        private void OnMenuItemExtensionsManagerClick(object sender, EventArgs e)
        {
            try
            {
                // Both extension handlers send an argument-free command to the client controller
                // and differ only in the numeric identifier.
                AppCommand command = new AppCommand(this, 18001, AppCommandArgs.Empty);
                _clientController.Send(command);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnMenuItemExtensionsOptionsClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand command = new AppCommand(this, 18002, AppCommandArgs.Empty);
                _clientController.Send(command);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion
    }
}
