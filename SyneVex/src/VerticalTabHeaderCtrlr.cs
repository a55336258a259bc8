/*
 * Creates the side tab header control and keeps its ActiveToHide flag in step with the general
 * settings. Initialize stores the collaborators, then creates the control through the factory and
 * seeds ActiveToHide from the settings. When the control reports a change, the new value is
 * written back and saved. CurrentIndex and CurrentName pass straight through to the control, so
 * they need Initialize to have run first.
 */
using System;
using SolsaVio;
using VelleRa.Common;
using VelleRa.Base;
using VelleRa;

namespace SyneVex
{
    public class VerticalTabHeaderCtrlr
    {
        private IUIFactory                              _uIFactory;
        private IPrimaryController                         _clientCtrlr;
        private PrimaryController                            _mainWindowCtrlr;
        private ClientConfigrationMgr                   _cfgMgr;

        private ISideTabControl                         _sideTabHeader = null;

        public ISideTabControl SideTabControl 
        { 
            get { return _sideTabHeader; } 
            set { _sideTabHeader = value; } 
        }

        public int CurrentIndex
        {
            get { return _sideTabHeader.CurrentIndex; }
            set { _sideTabHeader.CurrentIndex = value; }
        }

        public string CurrentName
        {
            get { return _sideTabHeader.CurrentName; }
            set { _sideTabHeader.CurrentName = value; }
        }

        public void Initialize(PrimaryController mainWindowCtrlr, IPrimaryController clientCtrlr, IUIFactory factory, ClientConfigrationMgr cfgMgr)
        {
            _mainWindowCtrlr = mainWindowCtrlr;
            _clientCtrlr = clientCtrlr;
            _uIFactory = factory;
            _cfgMgr = cfgMgr;

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            _sideTabHeader = _uIFactory.CreateSideTabControl("side-tab1");
            _sideTabHeader.ActiveToHide = _cfgMgr.GenernalSettingMgr.ActiveToHide;
            _sideTabHeader.ActiveToHideChanged += new EventHandler<ActiveToHideEventArgs>(OnSideTabHeaderActiveToHideChanged);
        }

        /// <summary>
        /// Persists the user's change at once; a failure is logged with only its stack trace.
        /// </summary>
        private void OnSideTabHeaderActiveToHideChanged(object sender, ActiveToHideEventArgs e)
        {
            try
            {
                _cfgMgr.GenernalSettingMgr.ActiveToHide = e.ActiveToHide;
                _cfgMgr.GenernalSettingMgr.Save();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.StackTrace);
            }
        }
    }
}
