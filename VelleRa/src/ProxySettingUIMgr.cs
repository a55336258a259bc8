/*
 * Builds and fills the proxy settings page: a list of proxies, a list of sites that bypass the
 * proxy, and a check box for local addresses. The constructor stores the setting managers, creates
 * the controls through the UI factory in InitForm, and then Load copies the proxy data from the
 * extension settings into those controls. Edits to the text boxes, list views or check box set
 * HasChanged, which raises InputChanged once. The host dialog places the page through
 * PnlProxySetting.
 */
using System;
using SolsaVio;
using VelleRa.Common;
using VelleRa.Base;
using VelleRa.ApplySetting;
using VelleRa.ExtensionSetting;
using System.Windows.Forms;

namespace VelleRa
{
    internal class ProxySettingUIMgr
    {
        private IUIFactory _factory = null;
        private GenernalSettingMgr _genernalSettingMgr = null;
        private ApplySettingMgr _applySettingMgr = null;
        private CustomSettingMgr _customSettingMgr = null;
        /// <summary>
        /// Source of the proxy list, the bypass sites and the local-host flag that Load shows.
        /// </summary>
        private ExtensionSettingMgr _extensionSettingMgr = null;

        private ILabel _lblGenernalSetting = null;
        private ILabel _lblSettingIntro = null;
        private ILabel _lblProxyList = null;
        private ILabel _lblProxyAddress = null;
        private ILabel _lblProxyPort = null;
        private ILabel _lblProxyExcludeSide = null;
        private ILabel _lblProxyAlert = null;
        private ITextBox _tbxProxyAddress = null;
        private ITextBox _tbxProxyPort = null;
        private IButton _btnAddProxy = null;
        private IButton _btnRemoveProxy = null;
        private IButton _btnRemoveAllProxy = null;
        /// <summary>
        /// Detail view with check boxes: one row per proxy, with the address in the first column
        /// and the port in the second. The check mark shows whether that proxy is the default.
        /// </summary>
        private IListView _lsvProxyList = null;
        /// <summary>
        /// Holds one item per bypass site, showing the site's address.
        /// </summary>
        private IListView _lsvSideWithoutProxy = null;
        private ICheckBox _chkLocalWithoutProxy = null;

        private IPanel _pnlProxySetting = null;

        /// <summary>
        /// Backing field for HasChanged; it is cleared at the end of the constructor.
        /// </summary>
        private bool _hasChanged = false;

        public event EventHandler InputChanged;

        public IPanel PnlProxySetting
        {
            get
            {
                return _pnlProxySetting;
            }
        }
        /// <summary>
        /// InitForm runs first because Load adds to list views and sets a check box that are null
        /// until InitForm creates them.
        /// </summary>
        public ProxySettingUIMgr(IUIFactory factory, GenernalSettingMgr genernalSettingMgr,
           CustomSettingMgr customSettingMgr, ApplySettingMgr applySettingMgr,
           ExtensionSettingMgr extensionSettingMgr)
        {
            _factory = factory;
            _genernalSettingMgr = genernalSettingMgr;
            _applySettingMgr = applySettingMgr;
            _customSettingMgr = customSettingMgr;
            _extensionSettingMgr = extensionSettingMgr;

            this.InitForm();
            this.Load();
            // Clears any change flag raised while Load filled the controls, for example by setting
            // the check box, so a new page starts out unchanged.
            HasChanged = false;
        }

        /// <summary>
        /// Same rules as the other settings pages: only a switch from false to true raises
        /// InputChanged, and setting false raises nothing.
        /// </summary>
        public bool HasChanged
        {
            get
            {
                return _hasChanged;
            }
            set
            {
                if (_hasChanged != value)
                {
                    _hasChanged = value;

                    if (_hasChanged && InputChanged != null)
                    {
                        InputChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Load appends to the controls without clearing them first. Calling it a second time would
        /// duplicate the proxy rows and the bypass sites.
        /// </summary>
        public void Load()
        {
            // A new ListViewItem already holds one subitem for its own text, so adding the port
            // subitem makes it the second column. The item text set afterwards fills the address
            // column.
            ProxyCollection pc = _extensionSettingMgr.ProxyList;
            foreach (Proxy p in pc)
            {
                System.Windows.Forms.ListViewItem lvItem = new ListViewItem();
                System.Windows.Forms.ListViewItem.ListViewSubItem lv = new ListViewItem.ListViewSubItem();
                lv.Text = p.Port.ToString();
                lvItem.SubItems.Add(lv);
                lvItem.Text = p.Address;
                lvItem.Checked = p.IsDefault;
                _lsvProxyList.Items.Add(lvItem);
            }
            {
                // This inner block only limits the scope of the bypass-site variables.
                ExcludeSitesCollection swp = _extensionSettingMgr.ProxyExcludeSideList;
                foreach (ExcludeSites e in swp)
                {
                    // Each bypass site becomes one item of its list, shown by its address.
                    _lsvSideWithoutProxy.Items.Add(e.Address);
                }
                // Mirrors the setting that local addresses skip the proxy.
                _chkLocalWithoutProxy.Checked = _extensionSettingMgr.LocalHostWithoutProxy;
            }
        }

        public void Update()
        {
        }

        /// <summary>
        /// Shared handler for the text boxes, both list views and the check box; it only marks the
        /// page as changed.
        /// </summary>
        void OnControlsTextChanged(object sender, EventArgs e)
        {
            try
            {
                HasChanged = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Creates every control through the factory by its id and adds each one directly to the
        /// panel, then sets up the proxy list columns and attaches the change handlers.
        /// </summary>
        void InitForm()
        {

            _lblGenernalSetting = this._factory.CreateLabel("label-proxy-general-setting");
            _lblSettingIntro = this._factory.CreateLabel("label-proxy-setting-intro");
            _lblProxyList = this._factory.CreateLabel("label-proxy-list");
            _lblProxyAddress = this._factory.CreateLabel("label-proxy-address");
            _lblProxyPort = this._factory.CreateLabel("label-proxy-port");
            _lblProxyExcludeSide = this._factory.CreateLabel("label-proxy-exclude-side");
            _lblProxyAlert = this._factory.CreateLabel("labeproxy-alert");
            _tbxProxyAddress = this._factory.CreateTextBox("text-box-proxy-address");
            _tbxProxyPort = this._factory.CreateTextBox("text-box-proxy-port");
            _btnAddProxy = this._factory.CreateButton("button-add-proxy");
            _btnRemoveProxy = this._factory.CreateButton("button-remove-proxy");
            _btnRemoveAllProxy = this._factory.CreateButton("button-remove-all-proxy");
            _lsvProxyList = this._factory.CreateListView("list-view-proxy-list");
            _lsvSideWithoutProxy = this._factory.CreateListView("list-view-side-without-proxy");
            _chkLocalWithoutProxy = this._factory.CreateCheckBox("check-box-local-without-proxy");

            this._pnlProxySetting = this._factory.CreateSettingDlgPanel("panel-proxy-setting");

            this._pnlProxySetting.AddChild(this._lblGenernalSetting);
            this._pnlProxySetting.AddChild(this._lblSettingIntro);
            this._pnlProxySetting.AddChild(this._lblProxyList);
            this._pnlProxySetting.AddChild(this._lblProxyAddress);
            this._pnlProxySetting.AddChild(this._lblProxyPort);
            this._pnlProxySetting.AddChild(this._lblProxyExcludeSide);
            this._pnlProxySetting.AddChild(this._lblProxyAlert);
            this._pnlProxySetting.AddChild(this._tbxProxyAddress);
            this._pnlProxySetting.AddChild(this._tbxProxyPort);
            this._pnlProxySetting.AddChild(this._btnAddProxy);
            this._pnlProxySetting.AddChild(this._btnRemoveProxy);
            this._pnlProxySetting.AddChild(this._btnRemoveAllProxy);
            this._pnlProxySetting.AddChild(this._lsvProxyList);
            this._pnlProxySetting.AddChild(this._lsvSideWithoutProxy);
            this._pnlProxySetting.AddChild(this._chkLocalWithoutProxy);

            // The detail view is needed for the address and port columns to show. CheckBoxes gives
            // each row the checked state that Load fills from IsDefault.
            _lsvProxyList.View = System.Windows.Forms.View.Details;
            _lsvProxyList.CheckBoxes = true;
            System.Windows.Forms.ColumnHeader ch = new ColumnHeader();
            ch.Text = "地址：";
            ch.Width = 150;
            _lsvProxyList.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Text = "端口";
            // The width is worked out once from the list view's width at this moment, so a list
            // 400 wide gets a port column of 276, and later resizes of the list do not change it.
            ch.Width = _lsvProxyList.Width - 124;
            _lsvProxyList.Columns.Add(ch);


            // The check box reports changes through CheckedChanged rather than TextChanged, but it
            // goes to the same handler.
            this._tbxProxyAddress.TextChanged += new EventHandler(OnControlsTextChanged);
            this._tbxProxyPort.TextChanged += new EventHandler(OnControlsTextChanged);
            this._lsvProxyList.TextChanged += new EventHandler(OnControlsTextChanged);
            this._lsvSideWithoutProxy.TextChanged += new EventHandler(OnControlsTextChanged);
            this._chkLocalWithoutProxy.CheckedChanged += new EventHandler(OnControlsTextChanged);
        }
    }
}
