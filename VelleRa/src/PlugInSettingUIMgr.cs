/*
 * Builds the plug-in settings page. InitForm creates a label, a list view, two buttons and a
 * picture box through the IUIFactory and places them on the panel exposed by PnlPlugInSetting. The
 * constructor then calls Load and resets HasChanged, so the page starts unmodified. HasChanged
 * raises InputChanged only when it turns from false to true, and OnControlsTextChanged is the
 * handler that sets it.
 */
using System;
using System.Windows.Forms;

using VelleRa.Base;
using SolsaVio;
using VelleRa.Common;

namespace VelleRa
{
    class PlugInSettingUIMgr
    {
        private IUIFactory _factory = null;

        private GenernalSettingMgr _genernalSettingMgr = null;
        private ApplySettingMgr _applySettingMgr = null;
        private CustomSettingMgr _customSettingMgr = null;
        private ExtensionSettingMgr _extensionSettingMgr = null;

        private ILabel _lblManagerPlugIn = null;
        private IListView _lsvPlugInList = null;
        private IButton _btnGetMore = null; //获取更多插件
        private IButton _btnUnInstall = null;   //卸载
        private IPictureBox _pbxPlugInViewer = null;  //插件预览
        private IPanel _pnlPlugInSetting = null;

        public IPanel PnlPlugInSetting
        {
            get { return _pnlPlugInSetting; }
        }

        private bool _hasChanged = false;
        public bool HasChanged
        {
            get
            { return _hasChanged; }
            set
            {
                // The event fires once for each false-to-true change, and callers set HasChanged
                // back to false to make it fire again.
                if (_hasChanged != value)
                {
                    _hasChanged = value;
                    if (_hasChanged && InputChanged != null)
                        InputChanged(this, new EventArgs());
                }
            }
        }

        public PlugInSettingUIMgr(IUIFactory factory,
            GenernalSettingMgr genernalSettingMgr,
            CustomSettingMgr customSettingMgr,
            ApplySettingMgr applySettingMgr,
            ExtensionSettingMgr extensionSettingMgr)
        {
            _factory = factory;
            _genernalSettingMgr = genernalSettingMgr;
            _applySettingMgr = applySettingMgr;
            _customSettingMgr = customSettingMgr;
            _extensionSettingMgr = extensionSettingMgr;

            InitForm();
            Load();

            // Clears any change marked while the controls were being set up.
            HasChanged = false;
        }

        public void Load()
        {
        }

        public void Update()
        {

        }

        public event EventHandler InputChanged;

        #region Events

        /// <summary>
        /// Marks the page changed. An exception thrown by an InputChanged subscriber is caught and
        /// logged here.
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

        void OnbtnGetMoreClick(object sender, EventArgs e)
        {

        }

        void OnbtnUnInstallClick(object sender, EventArgs e)
        {

        }
        #endregion

        #region private funs

        /// <summary>
        /// Only the two buttons get click handlers; the list view and picture box are added to the
        /// panel without handlers.
        /// </summary>
        void InitForm()
        {
            _lblManagerPlugIn = _factory.CreateLabel("label-manager-plug-in");
            _lsvPlugInList = _factory.CreateListView("list-view-plug-in-list");
            _btnGetMore = _factory.CreateButton("button-get-more");
            _btnUnInstall = _factory.CreateButton("button-un-install");
            _pbxPlugInViewer = _factory.CreatePictureBox("picture-box-plug-in-viewer");
            _pnlPlugInSetting = _factory.CreateSettingDlgPanel("panel-plug-in-setting");

            _pnlPlugInSetting.AddChild(_lblManagerPlugIn);
            _pnlPlugInSetting.AddChild(_lsvPlugInList);
            _pnlPlugInSetting.AddChild(_btnGetMore);
            _pnlPlugInSetting.AddChild(_btnUnInstall);
            _pnlPlugInSetting.AddChild(_pbxPlugInViewer);

            _btnGetMore.Click += new EventHandler(OnbtnGetMoreClick);
            _btnUnInstall.Click += new EventHandler(OnbtnUnInstallClick);
        }

        #endregion
    }
}
