using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using VelleRa;
using VelleRa.Base;
using VelleRa.Common;
using VelleRa.ClientSetting;
using SearchEngineItem = VelleRa.ClientSetting.SearchEngineItem;
using VelleRa.ApplySetting;
using SolsaVio;
using SolsaVio.DefaultEx;

namespace SyneVex
{
    /// <summary>
    /// The browser toolbar of one main window: the address box (with its refresh, stop and go
    /// buttons and the typed-address list), back, forward, undo close, home, new tab, and the search
    /// bar (engine, keyword with its history, search). Addresses go to a new tab or the current
    /// page as the settings say, and searches to a new tab, both on the window's controller; the
    /// toolbar follows the current page through the window's events and the settings through the
    /// client's.
    /// </summary>
    public class BrowserToolBarCtrlr : IDisposable
    {
        private IPrimaryController _clientCtrlr;
        private PrimaryController _mainWindowCtrlr;
        private IUIFactory _iUIFactory;
        private ClientConfigrationMgr _cfgMgr;

        private BrowserToolBarCommand _cmdHandler;
        private BrowserToolBarEvent _evtHandler;

        private FcuiBrowserToolStrip _toolBar;
        private BrowserAddressBox _addressBox;
        private IToolStripButton _btnBack;
        private IToolStripButton _btnForward;
        private IToolStripButton _btnUndo;
        private IToolStripButton _btnHome;
        private IToolStripButton _btnNewTab;
        private IToolStripDropDownButton _btnSearchEngine;
        private FcuiToolStripComboBox _cbbSearch;
        private IToolStripButton _btnSearch;

        #region Initialize & create

        public void Initialize(IPrimaryController clientCtrlr, PrimaryController mainWindowCtrlr, IUIFactory iUIFactory, ClientConfigrationMgr cfgMgr)
        {
            _clientCtrlr = clientCtrlr;
            _mainWindowCtrlr = mainWindowCtrlr;
            _iUIFactory = iUIFactory;
            _cfgMgr = cfgMgr;

            try
            {
                CustomUrlList.Instance.ClientController = _clientCtrlr;
                CustomUrlList.Instance.Initialize();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

            RegisterCmd();
            RegisterEvn();
        }

        public IToolStrip CreateBrowserToolBar()
        {
            _toolBar = new FcuiBrowserToolStrip("browser-toolbar");

            _btnBack = CreateButton("back", "后退", delegate { Send(ClientCommandIDs.CmdGoBack, null, null); });
            _btnForward = CreateButton("forward", "前进", delegate { Send(ClientCommandIDs.CmdGoForward, null, null); });
            _btnBack.Enabled = false;
            _btnForward.Enabled = false;

            _addressBox = new BrowserAddressBox("addrbox");
            _addressBox.NavigateClicked += delegate { NavigateAddress(); };
            _addressBox.RefreshClicked += delegate { Send(ClientCommandIDs.CmdRefreshCurrentPage, null, null); };
            _addressBox.StopClicked += delegate { Send(ClientCommandIDs.CmdStop, null, null); };
            _addressBox.AddressBoxDropDown += delegate { FillAddressItems(); };
            _addressBox.AddressItemSelected += new EventHandler(OnAddressItemSelected);
            _addressBox.AddressBoxKeyDown += new KeyEventHandler(OnAddressBoxKeyDown);

            _btnUndo = CreateButton("undo", "恢复关闭", delegate { Send(ClientCommandIDs.CmdEdit_Undo, null, null); });
            _btnUndo.Enabled = false;
            _btnHome = CreateButton("home", "主页", delegate { Send(ClientCommandIDs.CmdGoHomePage, null, null); });
            _btnNewTab = CreateButton("newtab", ResUtil.GetString(ResEnum.Explorer, "Explorer_BrowserToolBar_ButtonNewTab"),
                delegate { Send(ClientCommandIDs.CmdNewHomePage, null, null); });

            _btnSearchEngine = _iUIFactory.CreateToolStripDropDownButton("search-engine");
            _cbbSearch = new FcuiToolStripComboBox("searchbox");
            _cbbSearch.AutoSize = false;
            _cbbSearch.Width = 100;
            _cbbSearch.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.Handled = true;
                    Search();
                }
            };
            _btnSearch = CreateButton("searchgo", "搜索", delegate { Search(); });

            // The address box comes first: its theme places it at the strip's left edge.
            _toolBar.AddAddressBox(_addressBox);
            ((ToolStrip)_toolBar).Items.AddRange(new ToolStripItem[] {
                _btnBack.Item, _btnForward.Item, _btnUndo.Item, _btnHome.Item, _btnNewTab.Item,
                _btnSearchEngine.Item, _cbbSearch, _btnSearch.Item });

            OnSearchEngineChanged();
            OnSearchHistoryChanged();

            _toolBar.Visible = _cfgMgr.CustomSettingMgr.IsShowBrowserToolBar;
            return _toolBar;
        }

        private IToolStripButton CreateButton(string name, string text, EventHandler click)
        {
            IToolStripButton button = _iUIFactory.CreateToolStripButton(name);
            button.Text = text;
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            button.Click += click;
            return button;
        }

        #endregion

        #region Commands (BrowserToolBarCommand)

        public void SetAddressBoxFoucus()
        {
            ((IToolStripAddressBox)_addressBox).AddressBoxFocused = true;
        }

        public void SetSearchBoxFoucus()
        {
            _cbbSearch.Focus();
        }

        public void ShowDropDownItems()
        {
            FillAddressItems();
            ((IToolStripAddressBox)_addressBox).ShowDropDownItems();
        }

        /// <summary>
        /// Searches the keyword with the current engine in a new tab and keeps it in the history.
        /// </summary>
        public void Search()
        {
            string key = _cbbSearch.Text.Trim();
            if (key.Length == 0)
            {
                return;
            }
            SearchEngineItem engine = GetCurrentEngine();
            if (engine == null)
            {
                return;
            }
            string url = string.Format(engine.Url, Uri.EscapeDataString(key));
            _cfgMgr.ApplySettingMgr.AddSearchHistroy(key);
            _cfgMgr.ApplySettingMgr.Save();
            Send(ClientCommandIDs.CmdNewPage, "url", url);
        }

        /// <summary>
        /// A loaded page may take the focus unless the user is typing in the address or search box.
        /// </summary>
        public bool AllowGetFocus
        {
            get
            {
                return !((IToolStripAddressBox)_addressBox).AddressBoxFocused && !_cbbSearch.Focused;
            }
        }

        /// <summary>
        /// The current page's state, as MainWindowCtrlr sends it: "url", "cangoback",
        /// "cangoforward", "canundo", "image".
        /// </summary>
        public void SetBrowserToolBarStatus(AppCommandArgs args)
        {
            OnUrlChanged((string)args.GetData("url"));
            OnCanGoBackStatusChanged((bool)args.GetData("cangoback"));
            OnCanGoForwardStatusChanged((bool)args.GetData("cangoforward"));
            OnUndoButtonStatusChanged((bool)args.GetData("canundo"));
            ((IToolStripAddressBox)_addressBox).AddressImage = args.GetData("image") as Image;
        }

        #endregion

        #region Events (BrowserToolBarEvent)

        public void OnSearchEngineChanged()
        {
            _btnSearchEngine.DropDownItems.Clear();
            SearchEngineItem current = GetCurrentEngine();
            foreach (SearchEngineItem engine in _cfgMgr.ClientSettingMgr.SearchEngine)
            {
                IToolStripMenuItem item = _iUIFactory.CreateToolStripMenuItem(engine.Name);
                item.Text = engine.Name;
                item.Checked = current != null && engine.Name == current.Name;
                string name = engine.Name;
                item.Click += delegate { _cfgMgr.CustomSettingMgr.CurrentSearchEngine = name; _cfgMgr.CustomSettingMgr.Save(); };
                _btnSearchEngine.DropDownItems.Add(item.Item);
            }
            _btnSearchEngine.Text = current == null ? string.Empty : current.Name;
        }

        /// <summary>
        /// The logged-on user's settings hold their own search engine and search history.
        /// </summary>
        public void OnUserStatusChanged()
        {
            OnSearchEngineChanged();
            OnSearchHistoryChanged();
        }

        public void OnSearchHistoryChanged()
        {
            _cbbSearch.Items.Clear();
            foreach (SearchHistroy history in _cfgMgr.ApplySettingMgr.SearchHistroyList)
            {
                _cbbSearch.Items.Add(history.SearchKey);
            }
        }

        public void OnUndoButtonStatusChanged(bool haveUndoItem)
        {
            _btnUndo.Enabled = haveUndoItem;
        }

        public void OnCanGoBackStatusChanged(bool canGoBack)
        {
            _btnBack.Enabled = canGoBack;
        }

        public void OnCanGoForwardStatusChanged(bool canGoForward)
        {
            _btnForward.Enabled = canGoForward;
        }

        /// <summary>
        /// Shows the current page's address, or the caption of a special page (CustomUrlList).
        /// </summary>
        public void OnUrlChanged(string url)
        {
            string caption;
            if (url != null && CustomUrlList.Instance.CustomPageDictionary.TryGetValue(url, out caption))
            {
                url = caption;
            }
            ((IToolStripAddressBox)_addressBox).AddressText = url;
        }

        public void OnPageloadComplete()
        {
            _addressBox.Invalidate();
        }

        #endregion

        #region Private

        private void OnAddressBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                NavigateAddress();
            }
        }

        private void OnAddressItemSelected(object sender, EventArgs e)
        {
            AddressItem item = ((IToolStripAddressBox)_addressBox).SelectedItem as AddressItem;
            if (item != null)
            {
                ((IToolStripAddressBox)_addressBox).AddressText = item.Address;
                NavigateAddress();
            }
        }

        /// <summary>
        /// Opens the typed address in a new tab when the settings say so (OpenInputAtNew), else in the current page; it goes into the typed-address list once loaded.
        /// </summary>
        private void NavigateAddress()
        {
            string url = ((IToolStripAddressBox)_addressBox).AddressText.Trim();
            if (url.Length == 0)
            {
                return;
            }
            AppCommandArgs args = new AppCommandArgs();
            args.AddData("url", url);
            args.AddData("savetitle", true);
            _mainWindowCtrlr.Send(new AppCommand(this, _cfgMgr.CustomSettingMgr.OpenInputAtNew ? ClientCommandIDs.CmdNewPage : ClientCommandIDs.CmdOpenFile, args));
        }

        private void FillAddressItems()
        {
            IToolStripAddressBox box = _addressBox;
            box.ClearItems();
            List<AddressItem> items = new List<AddressItem>();
            foreach (BrowserHistroy history in _cfgMgr.ApplySettingMgr.BrowserHistroyList)
            {
                items.Add(new AddressItem(null, history.Url, history.Title));
            }
            box.AddItems(items.ToArray());
        }

        private SearchEngineItem GetCurrentEngine()
        {
            SearchEngineItemCollection engines = _cfgMgr.ClientSettingMgr.SearchEngine;
            string current = _cfgMgr.CustomSettingMgr.CurrentSearchEngine;
            foreach (SearchEngineItem engine in engines)
            {
                if (engine.Name == current)
                {
                    return engine;
                }
            }
            return engines.Count > 0 ? engines[0] : null;
        }

        private void Send(uint command, string key, object value)
        {
            AppCommandArgs args = new AppCommandArgs();
            if (key != null)
            {
                args.AddData(key, value);
            }
            _mainWindowCtrlr.Send(new AppCommand(this, command, args));
        }

        private void RegisterCmd()
        {
            _cmdHandler = new BrowserToolBarCommand(this);
            _mainWindowCtrlr.RegisterCmdUIHandler(new uint[] {
                (uint)ClientCommandCode.GET_ADDRESS_BOX_FOCUS,
                (uint)ClientCommandCode.GET_SEARCH_BOX_FOCUS,
                (uint)ClientCommandCode.GET_ADDRESS_BOX_DROPDOWN_ITEMS,
                (uint)ClientCommandCode.SEARCH,
                (uint)ClientCommandCode.SET_BROWSERTOOLBAR_STATUS
            }, _cmdHandler, ClientStaticDefine.UiControl);
            // Asked by a page while it loads, and read right after Send.
            _mainWindowCtrlr.RegisterCmdSyncHandler(new uint[] {
                (uint)ClientCommandCode.GET_ALLOW_GET_FOCUS
            }, _cmdHandler);
        }

        private void RegisterEvn()
        {
            _evtHandler = new BrowserToolBarEvent(this);
            _mainWindowCtrlr.RegisterEventUIHandler(new uint[] {
                (uint)EventCode.UNDO_BUTTON_STATUS_CHANGED,
                (uint)EventCode.CAN_GO_BACK_CHANGE,
                (uint)EventCode.CAN_GO_FORWARD_CHANGE,
                (uint)EventCode.URL_CHANGED,
                (uint)EventCode.PAGELOAD_COMPLETE
            }, _evtHandler, ClientStaticDefine.UiControl);
            _clientCtrlr.RegisterEventUIHandler(new uint[] {
                (uint)EventCode.SEARCH_ENGINE_CHANGED,
                (uint)EventCode.LOGIN_STATUS_CHANGED,
                (uint)EventCode.CLEAR_SEARCH_HISTORY
            }, _evtHandler, ClientStaticDefine.UiControl);
        }

        #endregion

        public void Dispose()
        {
            _mainWindowCtrlr.UnregisterCmdHandler(_cmdHandler);
            _mainWindowCtrlr.UnregisterEventHandler(_evtHandler);
            _clientCtrlr.UnregisterEventHandler(_evtHandler);
        }
    }
}
