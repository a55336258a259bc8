using VelleRa.Common;

namespace SyneVex
{
    /// <summary>
    /// The commands a browser window takes on its own controller (see MainWindowCtrlr.RegisterCmd):
    /// zoom, reload, full screen, the side tabs and the side bar (opened before a tab is shown, closed
    /// from its close box or after a link opens), the title after work offline is switched, help, about, feedback, the exit prompt, new window,
    /// the Open and popup-settings dialogs, settings, URL shortcut keys, maximise/restore, and the
    /// two queries answered in "value".
    /// </summary>
    internal class MainWindowCommand : ICommandHandler
    {
        private MainWindowCtrlr _ctrlr;

        public MainWindowCommand(MainWindowCtrlr ctrlr)
        {
            _ctrlr = ctrlr;
        }

        public void Excute(AppCommand appCmd)
        {
            switch (appCmd.CommandID)
            {
                case Commands.OnFrontPage:
                    Send(Commands.GoHomePage, null, null);
                    break;
                case Commands.OnZoomIn:
                    Zoom(0.1f);
                    break;
                case Commands.OnZoomOut:
                    Zoom(-0.1f);
                    break;
                case Commands.OnClickReload:
                    Send(Commands.BrowserReLoad, null, null);
                    break;
                case Commands.OnMainWindowFullScreen:
                    _ctrlr.SwitchFullScreen();
                    break;
                case Commands.OnCtrlJ:
                    Send(Commands.SwitchSideTabItemPosition, "name", "sidepage-download");
                    break;
                case Commands.OnCtrlB:
                    Send(Commands.SwitchSideTabItemPosition, "name", "sidepage-fav");
                    break;
                case Commands.OnCtrlH:
                    Send(Commands.SwitchSideTabItemPosition, "name", "sidepage-his");
                    break;
                case Commands.OnCtrlR:
                    Send(Commands.SwitchSideTabItemPosition, "name", "sidepage-rss");
                    break;
                case AppCommandID.Erp_ShowWindow:
                    _ctrlr.OpenSideTab();
                    break;
                case AppCommandID.TabToggleSideBarTab:
                case AppCommandID.Mainwindow_ActiveToHide:
                    _ctrlr.CloseSideTab();
                    break;
                case EVENT_DEF.CLIENT_UI_UPDATE_WEB_WINDOWCONTROLLER:
                    _ctrlr.UpdateTitle();
                    break;
                case Commands.OnHelp:
                    SyneVexCtrlr.Instance.OpenHelpFile();
                    break;
                case Commands.ShowAbout:
                    _ctrlr.ShowAboutDlg();
                    break;
                case Commands.OnFeedback:
                    _ctrlr.SendFeedback();
                    break;
                case Commands.ShowExitPromptDlg:
                    // Exiting is the client's: it asks this program to close its windows (with
                    // the exit prompt) and then quits itself.
                    _ctrlr.ClientController.Send(new AppCommand(this, CommandIDS.EXIT_APP, AppCommandArgs.Empty));
                    break;
                case Commands.OnFileNew:
                    SyneVexCtrlr.Instance.CreateMainWindow(string.Empty);
                    break;
                case Commands.ShowOpenDlg:
                    _ctrlr.ShowOpenDlg();
                    break;
                case Commands.OnClickToSetting:
                    _ctrlr.ClientController.Send(new AppCommand(this, Commands.ShowSetting, AppCommandArgs.Empty));
                    break;
                case Commands.BrowserShortCutKey:
                    Send(ClientCommandIDs.CmdNewPage, "url", appCmd.Arguments.GetData("url"));
                    break;
                case CommandEnum.CMD_MAXIMIZE_OR_RESTORE:
                    _ctrlr.MaxOrRetoreWindow();
                    break;
                case 2203u:
                    _ctrlr.ShowPopupSettingDlg();
                    break;
                case Commands.GetIsBrowserFocused:
                    appCmd.AddData("value", _ctrlr.MainWindow.ContainsFocus);
                    break;
                case Commands.GetIsFullScreen:
                    appCmd.AddData("value", _ctrlr.GetIsFullScreen());
                    break;
            }
        }

        private void Send(uint command, string key, object value)
        {
            AppCommandArgs args = new AppCommandArgs();
            if (key != null)
            {
                args.AddData(key, value);
            }
            _ctrlr.Send(new AppCommand(this, command, args));
        }

        /// <summary>
        /// Steps the current page's zoom as the View menu does.
        /// </summary>
        private void Zoom(float step)
        {
            AppCommand get = new AppCommand(this, ClientCommandIDs.GetZoomLevel, AppCommandArgs.Empty);
            _ctrlr.Send(get);
            Send(ClientCommandIDs.UpdateZoomLevel, "value", (float)get.GetData("value") + step);
        }
    }
}
