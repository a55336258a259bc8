/*
 * Builds and drives the application's main menu bar. Initialize stores the controllers, factory
 * and configuration manager, loads the shortcut table, subscribes to the private-config reload
 * event, then creates seven top-level menu items and hands each to its own menu manager.
 * CreateMainMenu must run afterwards to place those items on a strip. Shortcut text from the
 * configuration is kept in a static table keyed by function, so GetShortCutKey needs no instance
 * and sees whatever the last initialization or reload produced. Menu bar visibility is applied
 * only once callers set Initialized and attach the main window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelleRa;
using VelleRa.Common;
using SolsaVio;
using VelleRa.Base;

namespace SyneVex
{
    public class MainMenuCtrlr : IDisposable, IEventHandler
    {
        private IPrimaryController _clientController;
        private PrimaryController _mainWindowController;
        private IUIFactory _iUIFactory;

        private ClientConfigrationMgr _clientConfigrationMgr;

        private IToolStripMenuItem _fileMenuItem;
        private IToolStripMenuItem _editMenuItem;
        private IToolStripMenuItem _viewMenuItem;
        private IToolStripMenuItem _favoriteMenuItem;
        private IToolStripMenuItem _toolMenuItem;
        private IToolStripMenuItem _userMenuItem;
        private IToolStripMenuItem _helpMenuItem;

        private FileMenu _fileMenuMrg;
        private EditMenu _editMenuMgr;
        private ViewMenu _viewMenuMgr;
        private FavoriteMenu _favoriteMenuMgr;
        private ToolMenu _toolMenuMgr;
        private UserMenu _userMenuMgr;
        private HelpMenu _helpMenuMgr;

        /// <summary>
        /// Static, so it is shared by every instance. It maps each function to its shortcut text,
        /// is the inverse of _function, and is cleared and refilled on each initialization or
        /// config reload.
        /// </summary>
        private static Dictionary<ShortCutKeyFunction, string> _shortCutKeyDisp;
        private Dictionary<string, ShortCutKeyFunction> _function;

        private bool _initialized = false;
        private IMainWindow _mainWindow = null;

        //菜单控制器是否初始化完毕，绑定主窗口的时候有依赖关系，添加ShowHideMainMenu会执行是否初始化，所以需要添加控制器是否初始化成功的属性
        public bool Initialized
        {
            get { return _initialized; }
            set { _initialized = value; }
        }

        /// <summary>
        /// Window whose menu bar SetMainMenuVisibility toggles; it stays null until a caller
        /// assigns it.
        /// </summary>
        public IMainWindow Mainwindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        #region 初始化主菜单
        /// <summary>
        /// Order matters: InitShortCutKey reads _clientConfigrationMgr, so cfgMgr must be stored
        /// first. The manager returned by the GetConfigrationManager command then replaces the
        /// field. ViewMenu and HelpMenu receive that returned manager, while ToolMenu receives the
        /// cfgMgr argument.
        /// </summary>
        public void Initialize(IPrimaryController clientController, 
            PrimaryController mainWindowController, 
            IUIFactory iUIFactory,
            ClientConfigrationMgr cfgMgr)
        {
            _clientController = clientController;
            _mainWindowController = mainWindowController;
            _clientConfigrationMgr = cfgMgr;
            _iUIFactory = iUIFactory;
            InitShortCutKey();
            RegisterEvn();

            // The result is read back from this same command object's "cfgmgr" data right after
            // Send returns.
            AppCommand command = new AppCommand(this, CommandIds.GetConfigrationManager, new AppCommandArgs());
            _clientController.Send(command);

            _clientConfigrationMgr = (ClientConfigrationMgr)command.GetData("cfgmgr");
            _fileMenuItem  = iUIFactory.CreateToolStripMenuItem("MenuItemFile");
            _editMenuItem = iUIFactory.CreateToolStripMenuItem("MenuItemEdit");
            _viewMenuItem = iUIFactory.CreateToolStripMenuItem("MenuItemView");
            _favoriteMenuItem = iUIFactory.CreateToolStripMenuItem("");
            _toolMenuItem = iUIFactory.CreateToolStripMenuItem("");
            _userMenuItem = iUIFactory.CreateToolStripMenuItem("");
            _helpMenuItem = iUIFactory.CreateToolStripMenuItem("");

            // Each manager receives its matching top-level item; these same item objects are what
            // CreateMainMenu places on the strip and what the Show methods open.
            _fileMenuMrg = new FileMenu(clientController, mainWindowController, iUIFactory, _fileMenuItem);
            _editMenuMgr = new EditMenu(clientController, mainWindowController, iUIFactory, _editMenuItem);
            _viewMenuMgr = new ViewMenu(clientController, mainWindowController, _clientConfigrationMgr, iUIFactory, _viewMenuItem);
            _favoriteMenuMgr = new FavoriteMenu(clientController, mainWindowController, iUIFactory, _favoriteMenuItem);
            _toolMenuMgr = new ToolMenu(clientController, mainWindowController, iUIFactory, cfgMgr, _toolMenuItem);
            _userMenuMgr = new UserMenu(clientController, mainWindowController, iUIFactory, _userMenuItem);
            _helpMenuMgr = new HelpMenu(clientController, mainWindowController, iUIFactory, _helpMenuItem, _clientConfigrationMgr);
        }
        #endregion

        #region 菜单创建
        /// <summary>
        /// Must follow Initialize, which sets the factory and items used here. Items appear left to
        /// right in the listed order, and any extension items are appended after Help.
        /// GetExtentionsMenu returns an empty list here, so the early return is the path taken.
        /// </summary>
        public IMenuStrip CreateMainMenu()
        {
            IMenuStrip mainMenu = _iUIFactory.CreateMenuStrip("main-menu");
            mainMenu.Items.AddRange(new ToolStripItem[]{
                _fileMenuItem.Item,
                _editMenuItem.Item,
                _viewMenuItem.Item,
                _favoriteMenuItem.Item,
                _toolMenuItem.Item,
                _userMenuItem.Item,
                _helpMenuItem.Item
            });

            List<IToolStripMenuItem> extentionsMenu = GetExtentionsMenu();
            if (extentionsMenu.Count == 0)
                return mainMenu;

            foreach (IToolStripMenuItem item in extentionsMenu)
            {
                mainMenu.Items.Add(item.Item);
            }

            return mainMenu;
        }

        /// <summary>
        /// Does nothing until a caller sets Initialized to true, which Initialize itself does not
        /// do. It also does nothing while Mainwindow is unassigned. Otherwise it shows or hides the
        /// bar according to IsShowMenuBar.
        /// </summary>
        public void SetMainMenuVisibility()
        {
            if (!_initialized)
            {
                return;
            }

            bool visible = _clientConfigrationMgr.CustomSettingMgr.IsShowMenuBar;
            if (_mainWindow != null)
            {
                _mainWindow.ShowHideMainMenu(visible);
            }
        }

        /// <summary>
        /// Opens the File menu's dropdown; each Show method below does the same for its own
        /// top-level item.
        /// </summary>
        public void ShowFileMenu()
        {
            _fileMenuItem.ShowDropDown();
        }

        public void ShowEditMenu()
        {
            _editMenuItem.ShowDropDown();
        }

        public void ShowViewMenu()
        {
            _viewMenuItem.ShowDropDown();
        }

        public void ShowFavoriteMenu()
        {
            _favoriteMenuItem.ShowDropDown();
        }

        public void ShowToolMenu()
        {
            _toolMenuItem.ShowDropDown();
        }

        public void ShowUserMenu()
        {
            _userMenuItem.ShowDropDown();
        }

        public void ShowHelpMenu()
        {
            _helpMenuItem.ShowDropDown();
        }
        #endregion

        #region 快捷键
        /// <summary>
        /// Turns stored shortcut text into a Keys value. The text must split on '+' into exactly
        /// four parts: the Control, Alt and Shift flags, then a Keys member name. A flag counts
        /// only when it is exactly "1", so "1+0+1+F5" gives F5 | Control | Shift. An unknown
        /// function, or text with any other part count, returns Keys.None.
        /// </summary>
        public static Keys GetShortCutKey(ShortCutKeyFunction function)
        {
            Keys key = Keys.None;
            if(!_shortCutKeyDisp.ContainsKey(function))
                return key;

            string str = _shortCutKeyDisp[function];
            string[] strs = str.Split(new char[]{'+'});
            if (strs == null || strs.Length != 4)
                return key;

            // Enum.Parse throws ArgumentException when the fourth part is not a Keys name, and
            // nothing here catches it.
            key = (Keys)Enum.Parse(typeof(Keys), strs[3]);
            if (strs[0] == "1")
                key |= Keys.Control;
            
            if (strs[1] == "1")
                key |= Keys.Alt;

            if (strs[2] == "1")
                key |= Keys.Shift;

            return key;
        }

        /// <summary>
        /// Rebuilds the static table by inverting the configured string-to-function dictionary.
        /// When several strings map to one function, the first one enumerated is kept. Any
        /// exception is logged and swallowed, which can leave the table cleared or only partly
        /// filled.
        /// </summary>
        private void InitShortCutKey()
        {
            try
            {
                if (_shortCutKeyDisp != null)
                {
                    _shortCutKeyDisp.Clear();
                }
                else
                {
                    _shortCutKeyDisp = new Dictionary<ShortCutKeyFunction, string>();
                }

                _function = _clientConfigrationMgr.ApplySettingMgr.GetShortCutKeyDictionary();
                foreach (KeyValuePair<string, ShortCutKeyFunction> kv in _function)
                {
                    if (!_shortCutKeyDisp.ContainsKey(kv.Value))
                    {
                        _shortCutKeyDisp.Add(kv.Value, kv.Key);
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        private List<IToolStripMenuItem> GetExtentionsMenu()
        {
            return new List<IToolStripMenuItem>();
        }

        /// <summary>
        /// Registers a synchronous handler for the private-config reload event so Handle can
        /// refresh shortcuts. Initialize calls it before any menus exist.
        /// </summary>
        private void RegisterEvn()
        {
            _mainWindowController.RegisterEventSyncHandler(new uint[] { MainUIEvent.MAIN_EVENT_RELOAD_PRIVATE_CONFIG }, this);
        }

        /// <summary>
        /// Disposes only the favorite menu manager.
        /// </summary>
        public void Dispose()
        {
            _favoriteMenuMgr.Dispose();
        }

        /// <summary>
        /// Reacts only to the reload event, re-reading the shortcut table so later GetShortCutKey
        /// calls reflect the new configuration. Every other event id is ignored.
        /// </summary>
        public void Handle(AppEvent appEvent)
        {
            uint eventId = appEvent.EventID;
            switch (eventId)
            {
                case MainUIEvent.MAIN_EVENT_RELOAD_PRIVATE_CONFIG:
                    {
                        InitShortCutKey();
                        break;
                    }
                default:
                    break;
            }
        }
    }
    

}
