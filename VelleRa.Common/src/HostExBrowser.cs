/*
 * Turns browser requests into command objects and hands them to a controller. Every public method
 * builds an AppCommand with this object as sender, a command id and an argument bag, then passes
 * it to Send on the controller stored at that moment. Most ids are taken from ClientCommandIDs.
 * Only the two URL methods put data in the bag, under the key "url"; the others send it without
 * data.
 */
namespace VelleRa.Common
{
    public class HostExBrowser:IHostExBrowser
    {
        private const uint EC_WEBBROWSER_NAVIGATE_IN_NEWTAB = ClientCommandIDs.CmdNewPage;
        private const uint EC_WEBBRWOSER_GO = ClientCommandIDs.CmdOpenFile;
        private const uint EC_WEBBROWSER_BACK = ClientCommandIDs.CmdGoBack;
        private const uint EC_WEBBROWSER_FORWARD = ClientCommandIDs.CmdGoForward;
        private const uint EC_WEBBROWSER_REFRESH = ClientCommandIDs.CmdRefreshCurrentPage;
        private const uint EC_WEBBROWSER_STOP = ClientCommandIDs.CmdStop;
        private const uint EC_WEBBROWSER_HOME = ClientCommandIDs.CmdGoHomePage;
        private const uint EC_WEBBROWSER_FULLSCREEN = 2100;

        /// <summary>
        /// Read at each call, so a controller swapped in through ExplorerController takes effect on
        /// the next command; while it is null, Send throws a NullReferenceException.
        /// </summary>
        private IPrimaryController _expolrerController=null;

        public HostExBrowser(IPrimaryController expolrerController)
        {
            this._expolrerController = expolrerController;
        }

        /// <summary>
        /// The controller the commands go to: the browser points it at its current window, whose
        /// tab pages take them.
        /// </summary>
        public IPrimaryController ExplorerController
        {
            get { return this._expolrerController; }
            set { this._expolrerController = value; }
        }

        #region IHostExBrowser 成员

        /// <summary>
        /// Same shape as Navigate; the two differ only in the command id sent along with the URL.
        /// </summary>
        public void CreateNewPage(string url)
        {
            AppCommandArgs commandArgs = new AppCommandArgs();
            commandArgs.AddData("url", url);
            AppCommand command = new AppCommand(this, EC_WEBBROWSER_NAVIGATE_IN_NEWTAB, commandArgs);
            this._expolrerController.Send(command);
        }

        public void Navigate(string url)
        {
            AppCommandArgs commandArgs = new AppCommandArgs();
            commandArgs.AddData("url", url);
            AppCommand command = new AppCommand(this, EC_WEBBRWOSER_GO, commandArgs);
            this._expolrerController.Send(command);
        }

        /// <summary>
        /// The history and page commands below need no data, so each sends a freshly created, empty
        /// argument bag.
        /// </summary>
        public void GoForward()
        {
            AppCommandArgs commandArgs = new AppCommandArgs();
            AppCommand command = new AppCommand(this, EC_WEBBROWSER_FORWARD, commandArgs);
            this._expolrerController.Send(command);
        }

        public void GoBack()
        {
            AppCommandArgs commandArgs = new AppCommandArgs();
            AppCommand command = new AppCommand(this, EC_WEBBROWSER_BACK, commandArgs);
            this._expolrerController.Send(command);
        }

        public void Stop()
        {
            AppCommandArgs commandArgs = new AppCommandArgs();
            AppCommand command = new AppCommand(this, EC_WEBBROWSER_STOP, commandArgs);
            this._expolrerController.Send(command);
        }

        public void Refresh()
        {
            AppCommandArgs commandArgs = new AppCommandArgs();
            AppCommand command = new AppCommand(this, EC_WEBBROWSER_REFRESH, commandArgs);
            this._expolrerController.Send(command);
        }

        public void GoHome()
        {
            AppCommandArgs commandArgs = new AppCommandArgs();
            AppCommand command = new AppCommand(this, EC_WEBBROWSER_HOME, commandArgs);
            this._expolrerController.Send(command);
        }

        public void FullScreen(bool full)
        { 
            // Uses the shared AppCommandArgs.Empty rather than a new bag, and the numeric id
            // declared above rather than one from ClientCommandIDs.
            AppCommand command = new AppCommand(this, EC_WEBBROWSER_FULLSCREEN, AppCommandArgs.Empty);
            this._expolrerController.Send(command);
        }

        #endregion
    }
}
