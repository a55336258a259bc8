/*
 * Holds a shared map from URL strings to text values, reached through one lazily created instance.
 * A caller assigns ClientController and then calls Initialize. Initialize sends a command through
 * that controller to get the client service URLs and adds the visit-statistics redirect URL as a
 * key if it is absent.
 */
using VelleRa.Common;
using SolsaVio;
using System.Collections.Generic;
namespace SyneVex
{
    internal class CustomUrlList
    {
        private IPrimaryController _clientController;
        public Dictionary<string, string> CustomPageDictionary
        {
            get
            {
                return _customPageDictionary;
            }
            set
            {
                _customPageDictionary = value;
            }
        }
        private Dictionary<string, string> _customPageDictionary = new Dictionary<string, string>();
        private static CustomUrlList _customPageList;
        /// <summary>
        /// Guards creation of the shared instance; the second null check inside the lock stops two
        /// threads that both saw null from each creating an instance.
        /// </summary>
        private static object _lockCreateUniteIdentifyService = new object();
        public static CustomUrlList Instance
        {
            get
            {
                if (_customPageList == null)
                {
                    lock (_lockCreateUniteIdentifyService)
                    {
                        if (_customPageList == null)
                        {
                            _customPageList = new CustomUrlList();
                        }
                    }
                    return _customPageList;
                }
                return _customPageList;
            }
        }
        public CustomUrlList()
        {
        }
        public IPrimaryController ClientController { set { _clientController = value; } }
        /// <summary>
        /// ClientController must be assigned before this runs, because the command is sent through
        /// it; the result is read back from the same command object after Send returns.
        /// </summary>
        public void Initialize()
        {

            AppCommand GetSericeUrlCmd = new AppCommand(this, CommonCommand.GetClientServiceUrl, AppCommandArgs.Empty);
            _clientController.Send(GetSericeUrlCmd);
            ClientServiceUrl _currentServiceUrl = (ClientServiceUrl)GetSericeUrlCmd.GetData("ClientServiceUrl");

            string partTimeStatServiceUrl = _currentServiceUrl.UrlRedirectVisitStatService;

            // Dictionary.Add throws on an existing key, so this check lets Initialize run more
            // than once without failing.
            if (!_customPageDictionary.ContainsKey(partTimeStatServiceUrl))
            {
                _customPageDictionary.Add(partTimeStatServiceUrl, "正在连接...");
            }

        }
    }
}
