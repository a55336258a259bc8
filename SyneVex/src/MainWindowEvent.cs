using VelleRa.Common;

namespace SyneVex
{
    /// <summary>
    /// The events a browser window handles: the current tab's state (zoom, title, address,
    /// back/forward/undo, icon) goes to the window's title and bars, the page title to the window's title, and the bars follow the
    /// settings that show or hide them and that change the tools of the main toolbar and the status bar,
    /// and the shortcut keys follow the settings and the signed-in user.
    /// </summary>
    internal class MainWindowEvent : IEventHandler
    {
        private MainWindowCtrlr _ctrlr;

        public MainWindowEvent(MainWindowCtrlr ctrlr)
        {
            _ctrlr = ctrlr;
        }

        public void Handle(AppEvent appEvent)
        {
            switch (appEvent.EventID)
            {
                case Commands.MainWindowStatusChangedEvent:
                    _ctrlr.OnBrowserStatusChanged(appEvent.EventArgs);
                    break;
                case Commands.BrowserTitleChangedEvent:
                    _ctrlr.SetTitle((string)appEvent.EventArgs.GetData("title"));
                    break;
                case Commands.BrowserStatusChangedEvent:
                    _ctrlr.RefreshBar();
                    break;
                case AppEvents.MainTooBarChanged:
                    _ctrlr.RefreshMainToolBar();
                    break;
                case AppEvents.StatusbarChanged:
                    _ctrlr.RefreshStatusBar();
                    break;
                case MainUIEvent.MAIN_EVENT_RELOAD_PRIVATE_CONFIG:
                case AppEvents.kLogonUserChanged:
                    _ctrlr.InitShortCutKey();
                    break;
            }
        }
    }
}
