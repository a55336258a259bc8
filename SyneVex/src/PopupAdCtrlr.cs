/*
 * Rotates a list of side-window ads through a web browser hosted in a panel, driven by a
 * one-second WinForms timer. Initialize stores the collaborators, builds the panel, browser and
 * timer, and registers a handler for two client events. On the first tick the ad list is fetched
 * from the client controller by command; each tick after that counts down the current ad's
 * LastTime and, at zero, moves to the next ad, wrapping to the first. Navigation is queued onto
 * the UI thread; a blank or failing ad URL falls back to the first default ad, and popups opened
 * from the browser become a new-tab command.
 */
using System;
using System.Collections.Generic;
using SolsaVio;
using VelleRa.Common;
using VelleRa.Base;
using System.Windows.Forms;
using VelleRa;

namespace SyneVex
{
    public class PopupAdCtrlr : IDisposable
    {
         private IPrimaryController                  _clientCtrlr;
        private PrimaryController                    _mainWindowCtrlr;
        private IUIFactory                          _uIFactory;
        private ClientConfigrationMgr               _cfgMgr;
        /// <summary>
        /// Holds a back-reference to this controller; it is registered for client events in
        /// RegisterEvent and unregistered in Dispose.
        /// </summary>
        private PopupAdHandler                      _adHandler  = null;
        private IPanel                              _popupAdPanel = null;
        private IExtWebBrowser                      _popupAdBrowser;
        private List<SideWindowADInfo>              _sideADList = null;
        private List<SideWindowADInfo>              _defaultSideADList = null;
        private SideWindowADInfo                    _currentAd = null;
        /// <summary>
        /// Seconds left for _currentAd, counted down once per timer tick.
        /// </summary>
        private int                                 _currentAdDuration;
        private Timer                               _popupAdTimer = null;
        /// <summary>
        /// Set on the first tick before fetching, so the list is requested only once even if the
        /// fetch returns nothing.
        /// </summary>
        private bool                                _initAdList = false;

        public IPanel PopupAdPanel
        {
            get { return _popupAdPanel; }
            set { _popupAdPanel = value; }
        }

        public IExtWebBrowser PopupAdBrowser { get { return _popupAdBrowser; } }

        public List<SideWindowADInfo> SideADList { get { return _sideADList;  } set { _sideADList = value; } }

        public SideWindowADInfo CurrentAd { get { return _currentAd;  } }

        public Timer PopupAdTimer { get { return _popupAdTimer; } }

        /// <summary>
        /// Needs the timer created in InitializeComponent; before Initialize, reading or setting
        /// this throws a NullReferenceException.
        /// </summary>
        public bool TimerEnabled { set { _popupAdTimer.Enabled = value; } get { return _popupAdTimer.Enabled; } }

        public void Initialize(PrimaryController mainWindowController, IPrimaryController clientController, IUIFactory factory, ClientConfigrationMgr cfgMgr)
        {
            _mainWindowCtrlr = mainWindowController;
            _clientCtrlr = clientController;
            _uIFactory = factory;
            _cfgMgr = cfgMgr;

            // Must exist before RegisterEvent runs, since that call passes it to the client
            // controller.
            _adHandler = new PopupAdHandler(this);

            InitializeComponent();
            RegisterEvent();
        }

        /// <summary>
        /// Runs on the UI thread once a second. Worked example: with LastTime 3, the first tick
        /// fetches the list and sets 3, then decrements to 2; the third tick reaches 0 and
        /// advances.
        /// </summary>
        private void  OnPopupAdTimerElapsed(object sender, System.EventArgs e)
        {
            try
            {
                if (!_initAdList)
                {
                    _initAdList = true;

                    List<SideWindowADInfo> adList = GetSideAdList();
                    if ((adList != null) && (adList.Count > 0))
                    {
                        NavigateAd();
                    }
                }

                _currentAdDuration--;
                if (_currentAdDuration == 0)
                {
                    // If _currentAd is not in the list, IndexOf gives -1, which passes the test
                    // below, so -1 + 1 selects index 0.
                    int index = _sideADList.IndexOf(_currentAd);
                    // With three ads, index 2 fails this test and wraps back to index 0.
                    if (index < _sideADList.Count - 1)
                    {
                        _currentAd = _sideADList[index + 1];
                    }
                    else
                    {
                        _currentAd = _sideADList[0];
                    }
                    _currentAdDuration = _currentAd.LastTime;

                    NavigateAd();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnNewWindow3(object sender, AxWebBrowserNewWindow3EventArgs e)
        {
            try
            {
                // Cancels the browser's own new window and forwards the URL as a TabOpenUrl
                // command instead; "url" is added only when it is non-empty.
                e.Cancel = true;

                AppCommandArgs args = new AppCommandArgs();
                if (!string.IsNullOrEmpty(e.Url))
                {
                    args.AddData("url", e.Url);
                }

                AppCommand command = new AppCommand(this, AppCommandID.TabOpenUrl, args);
                _mainWindowCtrlr.Send(command);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Reads both lists from the same command object right after Send returns. The current ad
        /// and its duration are reset to the first entry only when the list is non-empty.
        /// </summary>
        private List<SideWindowADInfo> GetSideAdList()
        {
            AppCommand command = new AppCommand(this, ClientAppCmdID.GetSideTabAdList, AppCommandArgs.Empty);
            _clientCtrlr.Send(command);

            _sideADList = (List<SideWindowADInfo>)command.GetData("sidetabadlist");
            _defaultSideADList = (List<SideWindowADInfo>)command.GetData("defaultsidetabadlist");
            if ((_sideADList != null) && (_sideADList.Count > 0))
            {
                _currentAd = _sideADList[0];
                _currentAdDuration = _currentAd.LastTime;
            }

            return _sideADList;
        }

        /// <summary>
        /// The timer starts right away, so the first tick, about a second later, triggers the list
        /// fetch. An exception here is logged, leaving any later fields unset.
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                _popupAdPanel = _uIFactory.CreatePanel("PopupAdPanel");

                _popupAdBrowser = _uIFactory.CreateExtWebBrowser("PopupAdBrowser");
                _popupAdBrowser.AxNewWindow3 += new EventHandler<AxWebBrowserNewWindow3EventArgs>(OnNewWindow3);
                _popupAdBrowser.AxNavigateError += new EventHandler<NavigateErrorEventArgs>(OnAxNavigateError);
                _popupAdBrowser.ScrollBarsEnabled = false;

                _popupAdTimer = new Timer();
                _popupAdTimer.Interval = 1000;
                _popupAdTimer.Tick += new EventHandler(OnPopupAdTimerElapsed);
                _popupAdTimer.Start();

                _popupAdBrowser.Attach(_popupAdPanel);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnAxNavigateError(object sender, NavigateErrorEventArgs e)
        {
            try
            {
                // Reacts only when the failing URL contains the current ad's target as a
                // substring; other navigation errors are ignored.
                if (!string.IsNullOrEmpty(_currentAd.TargetUrl) && e.Url.IndexOf(_currentAd.TargetUrl) >= 0)
                {
                    if (_defaultSideADList.Count <= 0)
                    {
                        return;
                    }

                    _uiDelegate function = delegate()
                    {
                        _popupAdBrowser.Navigate(_defaultSideADList[0].TargetUrl);
                    };
                    // The fallback navigation is queued onto the UI thread rather than run inside
                    // the error event.
                    ClientStaticDefine.UiControl.BeginInvoke(function);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        
        private void RegisterEvent()
        {
            // Both event IDs are delivered asynchronously to _adHandler.
            _clientCtrlr.RegisterEventAsyncHandler(new uint[]{ClientAppEventID.HomePageLoadFinished , ClientAppEventID.SideTabAdEvent }, _adHandler);
        }

        private delegate void _uiDelegate();

        /// <summary>
        /// Safe to call from any thread, since the work runs later through BeginInvoke; the null
        /// and URL checks use the fields as they are when the delegate runs, not when it was
        /// queued.
        /// </summary>
        public void NavigateAd()
        {
            try
            {
                _uiDelegate function = delegate()
                {
                    if (_popupAdBrowser != null && _currentAd != null)
                    {
                        if (string.IsNullOrEmpty(_currentAd.TargetUrl))
                        {
                            if ((_defaultSideADList == null) || (_defaultSideADList.Count <= 0) || string.IsNullOrEmpty(_defaultSideADList[0].TargetUrl))
                            {
                                return;
                            }

                            _popupAdBrowser.Navigate(_defaultSideADList[0].TargetUrl);
                        }
                        else
                        {
                            _popupAdBrowser.Navigate(_currentAd.TargetUrl);
                        }

                        // Re-enables rotation, for example after TimerEnabled was set false, but
                        // only when there is more than one ad to rotate.
                        if (_sideADList.Count > 1 && !_popupAdTimer.Enabled)
                        {
                            _popupAdTimer.Enabled = true;
                        }
                    }
                };

                ClientStaticDefine.UiControl.BeginInvoke(function);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Restarts rotation from the first ad, for that ad's LastTime.
        /// </summary>
        public void SideTabAdUpdate()
        {
            if (_sideADList.Count <= 0)
            {
                return;
            }

            _currentAd = _sideADList[0];
            _currentAdDuration = _currentAd.LastTime;
            NavigateAd();
        }

        public void Dispose()
        {
            // Stops the client controller from routing events to _adHandler.
            _clientCtrlr.UnregisterEventHandler(_adHandler);
        }
    }
}
