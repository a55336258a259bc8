/*
 * Builds the status-bar login button and its right-click menu, and turns clicks into AppCommands
 * sent through the primary controller. Login state is read by sending IsUserLogon and reading
 * "value" from the same command after Send returns; the user name comes the same way from
 * CurrentLogonUserName under "name". The constructor creates the button, the menu and its items;
 * CreateButton then wires the handlers, fills the menu and syncs the button. UpdateLogonMenu runs
 * just before each menu display, so the first item's text decides between logon and logoff.
 */
using VelleRa;
using VelleRa.Base;
using VelleRa.Common;
using VelleRa.CustomSetting;
using SolsaVio;
using System;

namespace SyneVex
{
    /// <summary>
    /// 登录按钮
    /// </summary>
    class LogonButton
    {
        #region 变量声明

        /// <summary>
        /// Hover text: the login label while logged off, the current user name while logged on, as
        /// set by UpdateLogonButton.
        /// </summary>
        private string _tipText = "登录";
        private IPrimaryController _clientController = null;
        private IUIFactory _iUIFactory = null;
        private ClientConfigrationMgr _clientConfigrationMgr = null;

        private IToolStripButton _toolStripButtonLogon = null;
        /// <summary>
        /// Shown on right mouse-up; its items are created in Initialize but only added and labelled
        /// in CreateButton.
        /// </summary>
        private IContextMenuStrip _contextMenuStripLogon = null;
        private IToolStripMenuItem _menuItemLogon = null;
        private IToolStripMenuItem _menuSwitchUser = null;
        private IToolStripSeparator _separator = null;
        private IToolStripMenuItem _menuItemModify = null;
        #endregion

        #region 构造
        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="clientController">主控制器</param>
        /// <param name="iUIFactory">界面工厂</param>
        /// <param name="cfgMgr">配置管理器</param>
        public LogonButton(IPrimaryController clientController, IUIFactory iUIFactory, ClientConfigrationMgr cfgMgr)
        {
            _clientController = clientController;
            _iUIFactory = iUIFactory;
            _clientConfigrationMgr = cfgMgr;
            Initialize();
        }
        #endregion

        #region create button
        /// <summary>
        /// create logon button
        /// </summary>
        /// <returns>IToolStripButton</returns>
        internal IToolStripButton CreateButton()
        {
            // Handlers are attached and menu items added on every call, so CreateButton must run
            // once per instance.
            _toolStripButtonLogon.Click += new EventHandler(OnLogonButtonClick);
            _toolStripButtonLogon.MouseUp += new System.Windows.Forms.MouseEventHandler(OnLogonButtonMouseUp);
            _toolStripButtonLogon.MouseEnter += new EventHandler(OnLogonButtonMouseEnter);
            _toolStripButtonLogon.MouseLeave += new EventHandler(OnLogonButtonMouseLeave);

            _contextMenuStripLogon.Name = "_loginMenu";
            // Menu order is login or logoff, switch user, separator, edit user info.
            _contextMenuStripLogon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { 
                    _menuItemLogon.Item, 
                    _menuSwitchUser.Item, 
                    _separator.Item, 
                    _menuItemModify.Item});

            _menuItemLogon.Text = "登录";
            _menuItemLogon.Click += new EventHandler(OnItemLogonClick);
            _menuItemModify.Text = "编辑用户信息";
            _menuItemModify.Click += new EventHandler(OnItemModifyClick);
            _menuSwitchUser.Text = "切换用户";
            _menuSwitchUser.Click += new EventHandler(OnItemSwitchUserClick);
            UpdateLogonButton();
            return _toolStripButtonLogon;
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// 按钮点击事件
        /// </summary>
        /// <param name="sender">事件发布者</param>
        /// <param name="e">event</param>
        private void OnLogonButtonClick(object sender, EventArgs e)
        {
            try
            {
                // A left click always sends LogonCommand whatever the current state; logoff is
                // reached only through the menu.
                AppCommand login = new AppCommand(this, CommandID.LogonCommand, AppCommandArgs.Empty);
                _clientController.Send(login);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 按钮鼠标放开事件
        /// </summary>
        /// <param name="sender">事件发布者</param>
        /// <param name="e">event</param>
        private void OnLogonButtonMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Only the right button opens the menu. The menu is refreshed first, so its text
                // and enabled items match the state at that moment. It is then shown above and to
                // the right of the cursor.
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    UpdateLogonMenu();
                    _contextMenuStripLogon.Show(System.Windows.Forms.Control.MousePosition, System.Windows.Forms.ToolStripDropDownDirection.AboveRight);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 选项登录或注销菜单点击事件
        /// </summary>
        /// <param name="sender">事件发布者</param>
        /// <param name="e">event</param>
        private void OnItemLogonClick(object sender, EventArgs e)
        {
            try
            {
                // The choice rests on the item text UpdateLogonMenu wrote before the menu opened:
                // the login label sends LogonCommand, anything else sends UserLogoffCommand.
                if (_menuItemLogon.Text == "登录")
                {
                    AppCommand login = new AppCommand(this, CommandID.LogonCommand, AppCommandArgs.Empty);
                    _clientController.Send(login);
                }
                else
                {
                    AppCommand cmd = new AppCommand(this, CommandID.UserLogoffCommand, AppCommandArgs.Empty);
                    _clientController.Send(cmd);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 选项切换用户菜单点击事件
        /// </summary>
        /// <param name="sender">事件发布者</param>
        /// <param name="e">event</param>
        private void OnItemSwitchUserClick(object sender, EventArgs e)
        {
            try
            {
                // Switching user sends the same LogonCommand as logging in; UpdateLogonMenu
                // enables this item, like the edit item, only while a user is logged on.
                AppCommand login = new AppCommand(this, CommandID.LogonCommand, AppCommandArgs.Empty);
                _clientController.Send(login);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 选项修改用户信息菜单点击事件
        /// </summary>
        /// <param name="sender">事件发布者</param>
        /// <param name="e">event</param>
        private void OnItemModifyClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, CommandID.ModifyCurrentUserInfoCommand, AppCommandArgs.Empty);
                _clientController.Send(cmd);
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
        /// <param name="e">event</param>
        private void OnLogonButtonMouseLeave(object sender, EventArgs e)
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
        /// <summary>
        /// 鼠标进入选项事件
        /// </summary>
        /// <param name="sender">事件发布者</param>
        /// <param name="e">event</param>
        private void OnLogonButtonMouseEnter(object sender, EventArgs e)
        {
            try
            {
                IToolStripButton btm = (IToolStripButton)sender;
                // Shows the current _tipText at the button's left edge in the shared status-bar
                // tooltip.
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
        /// 初始化登录按钮
        /// </summary>
        private void Initialize()
        {
            
            _toolStripButtonLogon = _iUIFactory.CreateToolStripButton("login");            
            // The button starts in "off" until UpdateLogonButton asks the controller for the real
            // state.
            _toolStripButtonLogon.InitBusinessState("on", "off");
            _toolStripButtonLogon.BusinessState = "off";
            // Menu parts get empty keys here and receive their text in CreateButton and
            // UpdateLogonMenu.
            _contextMenuStripLogon = _iUIFactory.CreateContextMenuStrip("");
            _menuItemLogon = _iUIFactory.CreateToolStripMenuItem("");
            _menuSwitchUser = _iUIFactory.CreateToolStripMenuItem("");
            _separator = _iUIFactory.CreateToolStripSeparator("");
            _menuItemModify = _iUIFactory.CreateToolStripMenuItem("");
        }

        /// <summary>
        /// 更新登录按钮状态
        /// </summary>
        internal void UpdateLogonButton()
        {
            try
            {
                AppCommand appcmd = new AppCommand(this, CommandID.IsUserLogon, AppCommandArgs.Empty);
                _clientController.Send(appcmd);
                // Unboxing assumes the IsUserLogon handler stored a bool under "value"; if none
                // was stored the cast throws and is logged, leaving the previous state and tip.
                if (!(bool)appcmd.GetData("value"))
                {
                    _toolStripButtonLogon.BusinessState = "off";
                    _tipText = "登录";
                }
                else
                {
                    // A second query fetches the name used as tip. A missing name gives a null
                    // tip. A non-string value throws and is logged after the state is already
                    // "on".
                    AppCommand appcmd2 = new AppCommand(this, CommandID.CurrentLogonUserName, AppCommandArgs.Empty);
                    _clientController.Send(appcmd2);
                    _toolStripButtonLogon.BusinessState = "on";
                    _tipText =(string) appcmd2.GetData("name");
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        /// <summary>
        /// 更新登录菜单
        /// </summary>
        private void UpdateLogonMenu()
        {
            // This method has no try block of its own. A failed query propagates to
            // OnLogonButtonMouseUp, which logs it and skips showing the menu.
            AppCommand appcmd = new AppCommand(this, CommandID.IsUserLogon, AppCommandArgs.Empty);
            _clientController.Send(appcmd);
            if (!(bool)appcmd.GetData("value"))
            {
                // Logged off: the first item logs in and the two user-specific items are disabled;
                // logged on, it reads as logoff and both are enabled.
                _menuItemLogon.Text = "登录";
                _menuSwitchUser.Enabled = false;
                _menuItemModify.Enabled = false;
            }
            else
            {
                _menuItemLogon.Text = "注销";
                _menuSwitchUser.Enabled = true;
                _menuItemModify.Enabled = true;
            }
        }
        #endregion
    }
}
