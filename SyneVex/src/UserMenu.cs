/*
 * Builds the drop-down of a user menu inside a menu item supplied by the caller, and turns each
 * click into an AppCommand sent through the client controller. The constructor fills the item in
 * CreateUserMenu and then wires handlers in BindEventhandler. That order is required because the
 * sub-items exist only after creation. Each time the drop-down opens, the logon state is queried
 * and cached in _isLogon. The cached state relabels the logon item and enables or disables the
 * items that need a signed-in user. Every handler logs exceptions instead of letting them escape.
 */
using System;
using System.Windows.Forms;

using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;

namespace SyneVex
{
    /// <summary>
    /// Creates and owns the sub-items, while the top item comes from the caller and MenuItemUser
    /// hands back that same object.
    /// </summary>
    internal class UserMenu
    {
        /// <summary>
        /// Receives every command the handlers send; the logon query also reads its reply from the
        /// command after Send returns.
        /// </summary>
        private IPrimaryController _clientController;
        private PrimaryController _explorerController;
        private IUIFactory _iUIFactory;

        private IToolStripMenuItem _menuItemUser;
        private IToolStripMenuItem _menuItemLogon;
        private IToolStripMenuItem _menuItemSwitchUser;
        private IToolStripSeparator _separator1;
        private IToolStripMenuItem _menuItemRegister;
        private IToolStripSeparator _separator2;
        private IToolStripMenuItem _menuItemModifyUserInfo;

        /// <summary>
        /// Holds the logon state from the last successful query in OnUserDropDownOpening. It starts
        /// false and keeps its old value if that query throws.
        /// </summary>
        bool _isLogon;
        #region 公共属性

        public IToolStripMenuItem MenuItemUser
        {
            get { return _menuItemUser; }
        }

        #endregion

        /// <summary>
        /// item must already be a usable menu, since CreateUserMenu adds the sub-items to its
        /// DropDownItems.
        /// </summary>
        public UserMenu(IPrimaryController clientController, PrimaryController explorerController, IUIFactory iUIFactory, IToolStripMenuItem item)
        {
            _clientController = clientController;
            _explorerController = explorerController;
            _iUIFactory = iUIFactory;
            _menuItemUser = item;

            // CreateUserMenu fills and returns the same item it reads from _menuItemUser, so the
            // assignment above must come first.
            _menuItemUser = CreateUserMenu();
            // Runs after creation because it attaches to the sub-items, which stay null until
            // CreateUserMenu sets them.
            BindEventhandler();
        }

        #region 事件处理程序
        /// <summary>
        /// 修改用户信息菜单点击时提示修改用户信息
        /// </summary>
        void OnModifyUserInfoClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, UserMessageBox.InfoModifyManagement, AppCommandArgs.Empty);
                _clientController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 注册菜单点击时提示注册
        /// </summary>
        void OnRegisterClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand cmd = new AppCommand(this, UserMessageBox.RegisterManagement, AppCommandArgs.Empty);
                _clientController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 切换用户菜单点击时弹出指定登录窗口
        /// </summary>
        void OnSwitchUserClick(object sender, EventArgs e)
        {
            try
            {
                // Sends the same message as logging on while logged out; this item is only enabled
                // when a user is logged on.
                AppCommand cmd = new AppCommand(this, UserMessageBox.LogonManagement, AppCommandArgs.Empty);
                _clientController.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 登录菜单点击时弹出默认的登录窗口
        /// </summary>
        void OnLogonClick(object sender, EventArgs e)
        {
            try
            {
                // One item toggles between logging on and logging out, based on the state cached
                // when the drop-down last opened rather than a fresh query.
                if (!_isLogon)
                {
                    AppCommand cmd = new AppCommand(this, UserMessageBox.LogonManagement, AppCommandArgs.Empty);
                    _clientController.Send(cmd);
                }
                else
                {
                    AppCommand cmd = new AppCommand(this, Management.LogoutAsync, AppCommandArgs.Empty);
                    _clientController.Send(cmd);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
         
        /// <summary>
        /// 用户菜单打开前更新其菜单文本
        /// </summary>
        void OnUserDropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // The command doubles as the reply: the next lines read "value" from it right
                // after Send, so Send must have filled it in by then.
                AppCommand cmd = new AppCommand(this, Management.IsLogin, AppCommandArgs.Empty);
                _clientController.Send(cmd);

                // 更新相应的菜单文本
                _isLogon = (bool)cmd.GetData("value");
                if (_isLogon)
                {
                    // These fixed labels replace the resource text that CreateUserMenu gave the
                    // logon item, starting from the first opening.
                    _menuItemLogon.Text = "注销";
                    _menuItemSwitchUser.Enabled = true;
                    _menuItemModifyUserInfo.Enabled = true;
                }
                else
                {
                    _menuItemLogon.Text = "登录";
                    _menuItemSwitchUser.Enabled = false;
                    _menuItemModifyUserInfo.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion
        #region 创建菜单
       
        IToolStripMenuItem CreateUserMenu()
        {
            // Items start with empty text; names and resource texts are set below once all of them
            // exist.
            _menuItemLogon = _iUIFactory.CreateToolStripMenuItem("");
            _menuItemSwitchUser = _iUIFactory.CreateToolStripMenuItem("");
            _separator1 = _iUIFactory.CreateToolStripSeparator("");
            _menuItemRegister = _iUIFactory.CreateToolStripMenuItem("");
            _separator2 = _iUIFactory.CreateToolStripSeparator("");
            _menuItemModifyUserInfo = _iUIFactory.CreateToolStripMenuItem("");

            // Array order is display order. Register is never enabled or disabled here, so it
            // stays clickable whether or not a user is logged on.
            _menuItemUser.DropDownItems.AddRange(new ToolStripItem[] {
                _menuItemLogon.Item,
                _menuItemSwitchUser.Item,
                _separator1.Item,
                _menuItemRegister.Item,
                _separator2.Item,
                _menuItemModifyUserInfo.Item });

            // _menuItemUser
            _menuItemUser.Name = "_menuItemUser";
            // Texts are looked up by key in the explorer resources. The caller's item gets its
            // text overwritten here too.
            _menuItemUser.Text = ResUtil.GetString(ResEnum.ExplorerResource, "Explorer_MainMenu_User_User");

            // _menuItemLogon
            _menuItemLogon.Name = "_menuItemLogon";
            _menuItemLogon.Text = ResUtil.GetString(ResEnum.ExplorerResource, "Explorer_MainMenu_User_Logon");

            // _menuItemSwitchUser
            _menuItemSwitchUser.Name = "_menuItemSwitchUser";
            _menuItemSwitchUser.Text = ResUtil.GetString(ResEnum.ExplorerResource, "Explorer_MainMenu_User_SwitchUser");

            // _separator1
            _separator1.Name = "_separator1";

            // _menuItemRegister
            _menuItemRegister.Name = "_menuItemRegister";
            _menuItemRegister.Text = ResUtil.GetString(ResEnum.ExplorerResource, "Explorer_MainMenu_User_Register");

            // _separator2
            _separator2.Name = "_separator2";

            // _menuItemModifyUserInfo
            _menuItemModifyUserInfo.Name = "_menuItemModifyUserInfo";
            _menuItemModifyUserInfo.Text = ResUtil.GetString(ResEnum.ExplorerResource, "Explorer_MainMenu_User_Modify");

            return _menuItemUser;
        }

        #endregion
        #region 绑定事件
        void BindEventhandler()
        {
            // Opening the drop-down refreshes the logon state before any sub-item can be seen and
            // clicked.
            _menuItemUser.DropDownOpening += new EventHandler(OnUserDropDownOpening);
            _menuItemLogon.Click += new EventHandler(OnLogonClick);
            _menuItemSwitchUser.Click += new EventHandler(OnSwitchUserClick);
            _menuItemRegister.Click += new EventHandler(OnRegisterClick);
            _menuItemModifyUserInfo.Click += new EventHandler(OnModifyUserInfoClick);
            
        }
        #endregion
    }
}
