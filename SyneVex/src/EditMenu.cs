/*
 * Builds the Edit drop-down on a menu item the caller supplies. The constructor creates cut, copy,
 * paste, select-all and find entries through the UI factory, labels them from string resources,
 * sets their shortcut hint text and wires their handlers. Every click sends a command with no
 * arguments to the explorer controller. When the drop-down opens, the menu asks the same
 * controller for each entry's enabled state and reads the answer back from the command object it
 * sent. Handler exceptions are logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VelleRa.Base;
using SolsaVio;
using VelleRa.Common;

namespace SyneVex
{
    /// <summary>
    /// 编辑菜单
    /// </summary>
    internal class EditMenu
    {
        private IPrimaryController _clientController;
        /// <summary>
        /// Every command from this menu goes to this controller: both click actions and status
        /// queries.
        /// </summary>
        private PrimaryController _explorerController;
        private IUIFactory _iUIFactory = null;

        /// <summary>
        /// Top-level Edit item passed in by the caller; CreateEditMenu fills its drop-down and
        /// returns this same instance.
        /// </summary>
        private IToolStripMenuItem _menuItemEdit = null;
        private IToolStripMenuItem _menuItemCut = null;
        private IToolStripMenuItem _menuItemCopy = null;
        private IToolStripMenuItem _menuItemPaste = null;
        private IToolStripSeparator _separator1 = null;
        private IToolStripMenuItem _menuItemSelectAll = null;
        private IToolStripSeparator _separator2 = null;
        private IToolStripMenuItem _menuItemFind = null;
        private IToolStripMenuItem _menuItemFindAll = null;

        public IToolStripMenuItem MenuItemEdit
        {
            get
            {
                return this._menuItemEdit;
            }
        }

        /// <summary>
        /// 实例化编辑菜单项
        /// </summary>
        public EditMenu(IPrimaryController clientController, PrimaryController explorerController, IUIFactory iUIFactory, IToolStripMenuItem item)
        {
            this._clientController = clientController;
            this._explorerController = explorerController;
            this._iUIFactory = iUIFactory;
            // Must be set before CreateEditMenu, which adds children to this item's DropDownItems
            // and hands it back; without it that call would dereference null.
            _menuItemEdit = item;

            //创建编辑菜单
            _menuItemEdit = CreateEditMenu();
            //设置菜单项快捷键
            SetShortCutKey();
            //绑定事件处理
            BindEventhandler();
        }

        #region 事件处理

        /// <summary>
        /// Runs each time the drop-down is about to show, so enabled states come fresh from the
        /// explorer just before the user sees them. Any failure, including a missing status value,
        /// is logged and the menu still opens.
        /// </summary>
        private void OnEditDropDownOpening(object sender, EventArgs e)
        {
            try
            {
                UpdateEditMenuUI();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Each click handler follows the same pattern: build a command with empty arguments, send
        /// it to the explorer controller, and log any exception instead of letting it reach the UI
        /// event loop. The command ID alone tells the explorer which action to run.
        /// </summary>
        private void OnCutClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand appCmd = new AppCommand(this, UICommand.UIUpdateExplorCutMenu, AppCommandArgs.Empty);
                _explorerController.Send(appCmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnCopyClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand appCmd = new AppCommand(this, UICommand.UIUpdateExplorCopyMenu, AppCommandArgs.Empty);
                _explorerController.Send(appCmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnPasteClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand appCmd = new AppCommand(this, UICommand.UIUpdateExplorPasteMenu, AppCommandArgs.Empty);
                _explorerController.Send(appCmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnSelectAllClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand appCmd = new AppCommand(this, UICommand.UIUpdateExplorSelectAllMenu, AppCommandArgs.Empty);
                _explorerController.Send(appCmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnFindClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand appCmd = new AppCommand(this, UICommand.UIUpdateExplorFindMatchesMenu, AppCommandArgs.Empty);
                _explorerController.Send(appCmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        
        /// <summary>
        /// Sends the same command ID as OnFindClick, so both items trigger the same explorer
        /// action.
        /// </summary>
        private void OnFindAllClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand appCmd = new AppCommand(this, UICommand.UIUpdateExplorFindMatchesMenu, AppCommandArgs.Empty);
                _explorerController.Send(appCmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 主体逻辑
        /// <summary>
        /// 创建编辑菜单
        /// </summary>
        private IToolStripMenuItem CreateEditMenu()
        {
            // Each entry is created through the factory from a key string; the wrapper's Item
            // property exposes the underlying ToolStripItem that is added to the drop-down below.
            _menuItemCut = _iUIFactory.CreateToolStripMenuItem("edit-cut");
            _menuItemCopy = _iUIFactory.CreateToolStripMenuItem("edit-copy");
            _menuItemPaste = _iUIFactory.CreateToolStripMenuItem("edit-paste");
            _separator1 = _iUIFactory.CreateToolStripSeparator("sep");
            _menuItemSelectAll = _iUIFactory.CreateToolStripMenuItem("edit-sel-all");
            _separator2 = _iUIFactory.CreateToolStripSeparator("sep2");
            _menuItemFind = _iUIFactory.CreateToolStripMenuItem("edit-find");
            _menuItemFindAll = _iUIFactory.CreateToolStripMenuItem("edit-find-all");

            // The order of this array sets the visible order: cut, copy, paste, separator, select
            // all, separator, find.
            _menuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                  _menuItemCut.Item,
                                                                                                  _menuItemCopy.Item,
                                                                                                  _menuItemPaste.Item,
                                                                                                  _separator1.Item,
                                                                                                  _menuItemSelectAll.Item,
                                                                                                  _separator2.Item,
                                                                                                  _menuItemFind.Item});
            // Captions are looked up in string resources, so the visible text follows the loaded
            // resources rather than these keys.
            _menuItemEdit.Text = ResUtil.GetString(ResEnum.String, "Explorer_MainMenu_Edit_Edit");
            _menuItemCut.Text = ResUtil.GetString(ResEnum.String, "Explorer_MainMenu_Edit_Cut");
            _menuItemCopy.Text = ResUtil.GetString(ResEnum.String, "Explorer_MainMenu_Edit_Copy");
            _menuItemPaste.Text = ResUtil.GetString(ResEnum.String, "Explorer_MainMenu_Edit_Paste");
            _menuItemSelectAll.Text = ResUtil.GetString(ResEnum.String, "Explorer_MainMenu_Edit_SelectAll");
            _menuItemFind.Text = ResUtil.GetString(ResEnum.String, "Explorer_MainMenu_Edit_Find");
            _menuItemFindAll.Text = ResUtil.GetString(ResEnum.String, "Explorer_MainMenu_Edit_FindAll");

            return _menuItemEdit;
        }

        /// <summary>
        /// 绑定快捷方式
        /// </summary>
        void SetShortCutKey()
        {
            _menuItemCut.ShortcutKeyDisplayString = "Ctrl+X";
            _menuItemCopy.ShortcutKeyDisplayString = "Ctrl+C";
            _menuItemPaste.ShortcutKeyDisplayString = "Ctrl+V";
            _menuItemSelectAll.ShortcutKeyDisplayString = "Ctrl+A";
            _menuItemFind.ShortcutKeyDisplayString = "Ctrl+F";
        }

        /// <summary>
        /// The constructor is the only caller, so each handler is attached exactly once per
        /// instance.
        /// </summary>
        void BindEventhandler()
        {
            _menuItemEdit.DropDownOpening += new EventHandler(OnEditDropDownOpening);
            _menuItemCut.Click += new EventHandler(OnCutClick);
            _menuItemCopy.Click += new EventHandler(OnCopyClick);
            _menuItemPaste.Click += new EventHandler(OnPasteClick);
            _menuItemSelectAll.Click += new EventHandler(OnSelectAllClick);
            _menuItemFind.Click += new EventHandler(OnFindClick);
            _menuItemFindAll.Click += new EventHandler(OnFindAllClick);
        }

        /// <summary>
        /// Each query is a round trip: a status command is sent, then the same object is read for a
        /// "status" value that the explorer must store during Send. The unboxing cast throws if
        /// that value is missing or is not a bool. The exception stops the remaining updates, and
        /// later entries keep their previous Enabled state.
        /// </summary>
        void UpdateEditMenuUI()
        {
            AppCommand appcmd = new AppCommand(this, UICommand.UIGetExploCutMenuStatu, AppCommandArgs.Empty);
            _explorerController.Send(appcmd);
            _menuItemCut.Enabled = (bool)appcmd.GetData("status");

            appcmd = new AppCommand(this, UICommand.UIGetExploCopyMenuStatu, AppCommandArgs.Empty);
            _explorerController.Send(appcmd);
            _menuItemCopy.Enabled = (bool)appcmd.GetData("status");

            appcmd = new AppCommand(this, UICommand.UIGetExploPasteMenuStatu, AppCommandArgs.Empty);
            _explorerController.Send(appcmd);
            _menuItemPaste.Enabled = (bool)appcmd.GetData("status");

            appcmd = new AppCommand(this, UICommand.UIGetExploSelectAllMenuStatu, AppCommandArgs.Empty);
            _explorerController.Send(appcmd);
            _menuItemSelectAll.Enabled = (bool)appcmd.GetData("status");

            appcmd = new AppCommand(this, UICommand.UIGetExploFindMatchesMenuStatu, AppCommandArgs.Empty);
            _explorerController.Send(appcmd);
            _menuItemFind.Enabled = (bool)appcmd.GetData("status");
        }
        #endregion
    }
}
