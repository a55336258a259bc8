/*
 * Builds the Help drop-down of the main menu and turns each entry's click into an AppCommand sent
 * to one of two controllers. The constructor stores its collaborators, fills the caller's menu
 * item with child items from the UI factory, and then attaches click handlers. That order is
 * required because the handlers attach to fields that only CreateHelpMenu sets. About, feedback
 * and online help go to the main-window controller, while the user manual goes to the client
 * controller. Each handler logs any exception through BrinovikTrace and does not rethrow it, so a
 * failing command never escapes the menu's click event.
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
	/// 帮助菜单类
	/// </summary>
	internal class HelpMenu
	{
		#region 变量
        /// <summary>
        /// 客户端控制器接口
        /// </summary>
        private IPrimaryController _clientController = null;
		
		/// <summary>
		/// 主窗口控制器
		/// </summary>
		private PrimaryController _explorerController = null;
		
		/// <summary>
		/// 主窗体工厂
		/// </summary>
		private IUIFactory _iUIFactory;

		/// <summary>
		/// 帮助菜单
		/// </summary>
		private IToolStripMenuItem _menuItemHelp;

        /// <summary>
        /// 在线帮助
        /// </summary>
		private IToolStripMenuItem _onLineHelp;

		/// <summary>
		/// 发送反馈报告菜单
		/// </summary>
		private IToolStripMenuItem _menuItemSendReport;
		
		/// <summary>
		/// 使用手册
		/// </summary>
		private IToolStripMenuItem _menuItemUserManual;
		
		/// <summary>
		/// 菜单分隔
		/// </summary>
		private IToolStripSeparator _separator;
		
		/// <summary>
		/// 关于
		/// </summary>
		private IToolStripMenuItem _menuItemAboutClient;
        
        /// <summary>
        /// 客户端管理器
        /// </summary>
        private ClientConfigrationMgr _clientConfigrationMgr;

		#endregion

		#region 属性

        /// <summary>
        /// 帮助菜单项
        /// </summary>
		public IToolStripMenuItem MenuItemHelp
		{
			// Returns the same object passed to the constructor as item, by then holding all the
			// Help child items.
			get{return this._menuItemHelp;}
		}
		
		#endregion

		#region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="clientController">客户端控制器接口</param>
        /// <param name="explorerController">主窗体控制器</param>
        /// <param name="iUIFactory">主窗体工厂</param>
        /// <param name="item">菜单项</param>
        /// <param name="clientConfigrationMgr">客户端管理器</param>
		public HelpMenu(IPrimaryController clientController, PrimaryController explorerController, IUIFactory iUIFactory, IToolStripMenuItem item, ClientConfigrationMgr clientConfigrationMgr)
		{
            this._clientConfigrationMgr = clientConfigrationMgr;
			this._clientController = clientController;
			this._explorerController = explorerController;
		    this._iUIFactory = iUIFactory;
			// Must be stored before CreateHelpMenu runs, because that method adds children to this
			// field and returns it, so the reassignment on the next line keeps the caller's
			// object.
			this._menuItemHelp = item;
			this._menuItemHelp =  this.CreateHelpMenu();
			// Must follow CreateHelpMenu: until then the child item fields are still null, and
			// subscribing to their Click events would throw a NullReferenceException.
			this.BindEventhandler();
		}
		#endregion

		#region 事件处理

		/// <summary>
		/// 关于。
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">事件参数</param>
		private void OnAboutCncMaxClick(object sender,EventArgs e)
		{
			try
			{
				AppCommand appCommand = new AppCommand(this, Commands.ShowAbout, AppCommandArgs.Empty);
                // The About request carries no arguments and is handled by the main-window
                // controller, not the client controller.
                this._explorerController.Send(appCommand);
			}
			catch(Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// 发送故障报告
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">事件参数</param>
		private void OnSendReportClick(object sender,EventArgs e)
		{
			try
			{
				AppCommand appCommand = new AppCommand(this, Commands.OnFeedback, AppCommandArgs.Empty);
				// Feedback uses the same route as About, differing only in the command identifier.
				this._explorerController.Send(appCommand);
			}
			catch(Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}
	
		/// <summary>
		/// 下载使用手册
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">事件参数</param>
		private void OnUserManualClick(object sender,EventArgs e)
		{
			try
			{
				AppCommand appCommand = new AppCommand(this, CommandIds.OpenHelpFile, AppCommandArgs.Empty);
                // Unlike About and feedback, the manual request goes to the client controller and
                // uses an identifier from CommandIds rather than Commands.
                this._clientController.Send(appCommand);
			}
			catch(Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}

        /// <summary>
        /// 在线帮助
        /// </summary>
        /// <param name="sender">触发事件对象</param>
        /// <param name="e">事件参数</param>
        private void OnLineHelpClick(object sender, EventArgs e)
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                // The online help address is read from client settings on every click, so a
                // changed setting applies without rebuilding the menu. It travels under the "url"
                // key, the same key the Tools menu uses for its CmdNewPage commands.
                args.AddData("url", this._clientConfigrationMgr.ClientSettingMgr.OnlineHelp);
                AppCommand appCommand = new AppCommand(this, ClientCommandIDs.CmdNewPage, args);
                this._explorerController.Send(appCommand);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

		#endregion

		#region 创建菜单
		
        /// <summary>
        /// 创建菜单
        /// </summary>
        /// <returns>帮助菜单</returns>
		private IToolStripMenuItem CreateHelpMenu()
		{
			// The factory builds each wrapper from a string key; the separator comes from a
			// separate factory method.
			this._onLineHelp = this._iUIFactory.CreateToolStripMenuItem("help-onlinehelp");
			this._menuItemSendReport = this._iUIFactory.CreateToolStripMenuItem("help-send-rpt");
		    this._menuItemUserManual = this._iUIFactory.CreateToolStripMenuItem("help-manual");
			this._separator = this._iUIFactory.CreateToolStripSeparator("help-sep");
			this._menuItemAboutClient = this._iUIFactory.CreateToolStripMenuItem("help-abort");

			// The array order is the order shown on screen: online help, send report, manual,
			// separator, about. Each wrapper's Item property supplies the ToolStripItem that the
			// WinForms collection expects.
			this._menuItemHelp.DropDownItems.AddRange(new ToolStripItem[]{this._onLineHelp.Item,this._menuItemSendReport.Item,
				this._menuItemUserManual.Item,this._separator.Item,
				this._menuItemAboutClient.Item});
			
            // The online help label is fixed text, while the parent and the other entries take
            // their labels from ResUtil resources under ResEnum.ToolMenu.
            this._onLineHelp.Text = "在线帮助";
            this._menuItemHelp.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Help_Help");
            this._menuItemSendReport.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Help_SendReport");
            this._menuItemUserManual.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Help_Document");
            this._menuItemAboutClient.Text = ResUtil.GetString(ResEnum.ToolMenu, "Explorer_MainMenu_Help_About");

			return this._menuItemHelp;
		}
	
		/// <summary>
		/// 绑定事件处理方法
		/// </summary>
		private void BindEventhandler()
		{
            this._onLineHelp.Click += OnLineHelpClick;
			this._menuItemAboutClient.Click += new EventHandler(OnAboutCncMaxClick);
			this._menuItemSendReport.Click += new EventHandler(OnSendReportClick);
			this._menuItemUserManual.Click += new EventHandler(OnUserManualClick);
		}
		#endregion
	}
}
