/*
 * Builds the side bar from a PopupAdCtrlr and a VerticalTabCtrlr, and handles main-window commands
 * for switching tabs, listing tabs and showing the history tab. The four-argument Initialize
 * stores the controllers, creates both children, hands the ad panel to the vertical tab controller
 * and registers this object as a synchronous command handler. The IMainWindow overload depends on
 * that first call having created _verticalTabCtrlr. Closing the side tab sends a
 * TabToggleSideBarTab command back to the main window controller, and Dispose releases the
 * vertical tab controller's parts and then the ad controller.
 */
using VelleRa.Common;
using SolsaVio;
using System;
using VelleRa.Base;
using VelleRa;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("VelleRa.Tests")]

namespace SyneVex
{
    public class SideTabCtrlr : ICommandHandler, IDisposable
    {
        private PopupAdCtrlr                        _popupAdCtrlr;
        private VerticalTabCtrlr                    _verticalTabCtrlr;

        private IPrimaryController                     _clientCtrlr;
        private PrimaryController                        _mainWindowCtrlr;
        private IMainWindow                         _mainWindow;
        private IUIFactory                          _uIFactory;
        private ClientConfigrationMgr               _configMgr;

        public PopupAdCtrlr PopupAdCtrlr 
        { get { return _popupAdCtrlr; } set { _popupAdCtrlr = value; } }

        public VerticalTabCtrlr VerticalTabCtrlr 
        { get { return _verticalTabCtrlr; } set { _verticalTabCtrlr = value; } }

        /// <summary>
        /// Passes straight through to the ad controller's timer, so it needs Initialize to have
        /// created both.
        /// </summary>
        public bool PopupAdTimerEnabled 
        { get { return _popupAdCtrlr.TimerEnabled; } set { _popupAdCtrlr.TimerEnabled = value; } }

        public void Initialize(PrimaryController mainWindowController, IPrimaryController clientController, IUIFactory factory, ClientConfigrationMgr cfgmgr)
        {
            _mainWindowCtrlr = mainWindowController;
            _clientCtrlr = clientController;
            _uIFactory = factory;
            _configMgr = cfgmgr;

            InitializeComponent();
            RegisterCmd();
        }

        /// <summary>
        /// Call after the four-argument Initialize, which creates _verticalTabCtrlr.
        /// </summary>
        public void Initialize(IMainWindow mainwindow)
        {
            _mainWindow = mainwindow;
            _verticalTabCtrlr.Initialize(mainwindow);
        }

        public void ShowTabPage(int id)
        {
            _verticalTabCtrlr.ShowTabPage(id);
        }

        public void ShowTabPage(int id, bool autoHide)
        {
            _verticalTabCtrlr.ShowTabPage(id, autoHide);
        }

        public void ShowTabPage(string name)
        {
            _verticalTabCtrlr.ShowTabPage(name);
        }

        public void ShowTabPage(string name, bool autoHide)
        {
            _verticalTabCtrlr.ShowTabPage(name, autoHide);
        }

        public void ShowHistoryTabPage()
        {
            ShowTabPage("sidepage-his");
        }

        public ISideTabControl CreateSideTabControl()
        {
            return _verticalTabCtrlr.SideTabControl;
        }

        /// <summary>
        /// Complete runs after the switch for every command ID, whether or not a case matched.
        /// </summary>
        public void Excute(AppCommand appCmd)
        {
            switch (appCmd.CommandID)
            {
                case AppCommandID.TabSwitchTab:
                    SwitchTab(appCmd);
                    break;

                case AppCommandID.TabGetTabList:
                    // The result travels back to the sender as "tablist" data on the same command.
                    appCmd.AddData("tablist", _verticalTabCtrlr.SideBarTabList);
                    break;

                case SideTabCmdID.ShowHistoryTab:
                    ShowHistoryTabPage();
                    break;
            }
            appCmd.Complete();
        }

        private void OnSideTabClosed(object sender, EventArgs e)
        {
            try
            {
                AppCommand command = new AppCommand(this, AppCommandID.TabToggleSideBarTab, AppCommandArgs.Empty);
                _mainWindowCtrlr.Send(command);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void RegisterCmd()
        {
            // Registered as a synchronous handler, so Excute runs within the sender's Send call.
            _mainWindowCtrlr.RegisterCmdSyncHandler(new uint[] { AppCommandID.TabSwitchTab, 
                                                                 AppCommandID.TabGetTabList,
                                                                 SideTabCmdID.ShowHistoryTab,
                                                                 SideTabCmdID.AdTimerEnab}, this);
        }

        /// <summary>
        /// The ad controller is built first because its panel is passed to SetAdControl below.
        /// </summary>
        private void InitializeComponent()
        {
            _popupAdCtrlr = new PopupAdCtrlr();
            _popupAdCtrlr.Initialize(_mainWindowCtrlr, _clientCtrlr, _uIFactory, _configMgr);
 
            _verticalTabCtrlr = new VerticalTabCtrlr();
            _verticalTabCtrlr.Initialize(_mainWindowCtrlr, _clientCtrlr, _uIFactory, _configMgr);
            _verticalTabCtrlr.Closed += new EventHandler(OnSideTabClosed);
            _verticalTabCtrlr.SetAdControl(_popupAdCtrlr.PopupAdPanel);
        }

        /// <summary>
        /// "name" takes precedence over "index", and "autohide" is optional; with neither key the
        /// command does nothing. Example: name "sidepage-his" with autohide true calls
        /// ShowTabPage("sidepage-his", true).
        /// </summary>
        private void SwitchTab(AppCommand appCmd)
        {
            if (appCmd.TestArgumentsData("name"))
            {
                string name = (string)appCmd.Arguments.GetData("name");
                if (appCmd.TestArgumentsData("autohide"))
                {
                    ShowTabPage(name, (bool)appCmd.Arguments.GetData("autohide"));
                }
                else
                {
                    ShowTabPage(name);
                }
            }
            else if (appCmd.TestArgumentsData("index"))
            {
                int index = (int)appCmd.Arguments.GetData("index");
                if (appCmd.TestArgumentsData("autohide"))
                {
                    ShowTabPage(index, (bool)appCmd.Arguments.GetData("autohide"));
                }
                else
                {
                    ShowTabPage(index);
                }

            }
        }

        /// <summary>
        /// Each vertical tab part is disposed only if present; the ad controller is disposed last.
        /// </summary>
        public void Dispose()
        {
            if (_verticalTabCtrlr.FavoriteSideTab != null)
            {
                _verticalTabCtrlr.FavoriteSideTab.Dispose();
            }
            if (_verticalTabCtrlr.RssBaseCtrlr != null)
            {
                _verticalTabCtrlr.RssBaseCtrlr.Dispose();
            }
            if (_verticalTabCtrlr.DownloadSideTab != null)
            {
                _verticalTabCtrlr.DownloadSideTab.Dispose();
            }

            if (_verticalTabCtrlr.VerticalTabCtrlrEventHandler != null)
            {
                _verticalTabCtrlr.VerticalTabCtrlrEventHandler.Dispose();
            }

            if (_popupAdCtrlr != null)
            {
                _popupAdCtrlr.Dispose();
            }
        }
    }

}
