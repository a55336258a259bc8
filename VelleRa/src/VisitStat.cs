/*
 * Counts page visits whose host matches a configured statistics domain, and builds redirect URLs
 * for a visit-statistics service, as a command and event handler on the PrimaryController.
 * Initialize must run first: it stores the controller, registers the commands and events, and
 * loads the domain list. Command 1011 reports a visited URL, ActiveUtilzation reads the count and
 * resets it, and 1009 returns a redirect URL. The refresh-service-URL event reloads the domains,
 * and LogoutUpdate clears the count.
 */
using System;
using System.Collections.Generic;
using VelleRa.Common;
using VelleRa.Base;
using System.Web;
using Brinovik.Platform.Share.GaldeVel;
using Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;

namespace VelleRa
{
    internal class VisitStat : ICommandHandler, IEventHandler
    {
        /// <summary>
        /// Reads and replacements of the domain list are done under lock(_domains), while _syncRoot
        /// guards only _visitCount.
        /// </summary>
        private List<string> _domains = new List<string>();
        private PrimaryController _clientController;
        private static object _syncRoot = new object();
        private int _visitCount = 0;

        public void Initialize(PrimaryController clientController)
        {
            _clientController = clientController;
            RegisterCmd();
            RegisterEvn();
            InitDomainList();
        }

        private void InitDomainList()
        {
            try
            {
                AppCommand appCmd = new AppCommand(this, ClientCommandID.GET_CLIENTCONFIGDATE, AppCommandArgs.Empty);
                _clientController.Send(appCmd);
                SystemConfig info = (SystemConfig)appCmd.GetData("systemconfig");
                // If the configuration or its statistics section is missing, the previously loaded
                // list stays in place. An exception instead leaves an empty list, so nothing is
                // counted.
                if (info == null || info.BaseService.PlatformStat == null || info.BaseService.PlatformStat.StatDomain == null)
                    return;
                lock (_domains)
                {
                    // The configured domains come as one string separated by ';', and each piece
                    // becomes one entry.
                    _domains = new List<string>(info.BaseService.PlatformStat.StatDomain.Split(new char[] { ';' }));
                }
            }
            catch (Exception ex)
            {
                 _domains = new List<string>();
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void RegisterCmd()
        {
            _clientController.RegisterCmdSyncHandler(new uint[] { 1009u, ActiveUser.ActiveUtilzation }, this);
            _clientController.RegisterCmdAsyncHandler(new uint[] { 1011u }, this);
        }

        private void RegisterEvn()
        {
            _clientController.RegisterEventAsyncHandler(new uint[] { AppStaticDefine.EVENT_REFRESH_CLIENTSERVICEURL, TopBar.LogoutUpdate }, this);
        }
    
        private void AddVisitCount()
        {
            lock (_syncRoot)
            {
                _visitCount++;
            }
        }

        private void GenerateIndirectUrl(AppCommand cmd)
        {
            string arg =string.Empty;
            string url = string.Empty;
            object data = cmd.Arguments.GetData("url");
            if (data == null)
            {
                cmd.AddData("url",string.Empty);
                return;
            }
            arg = data.ToString();
            arg = HttpUtility.UrlEncode(arg);
            string urlbase = string.Empty;
            urlbase = GetClientServiceUrl().UrlRedirectVisitStatService;
            if (urlbase.Length <= 0)
            {
                cmd.AddData("url", string.Empty);
                return;
            }

            string name = string.Empty;
            string adsl = string.Empty;
            // The user name is obtained by sending a separate synchronous command and reading its
            // "name" result.
            AppCommand appCmd = new AppCommand(this, Management.GetName, AppCommandArgs.Empty);
            _clientController.Send(appCmd);
            name = (string)appCmd.GetData("name");
            adsl = NetworkMgr.Instance.DialConnectionMgr.AdslUser;
            url = string.Format("{0}?_aru={1}&_uname={2}&_adsl={3}&_eid={4}&_chnl={5}", urlbase, arg, name, adsl, ClientConfigrationMgr.Instance.GenernalSettingMgr.EndpointID, ClientConfigrationMgr.Instance.GenernalSettingMgr.Channel);
            cmd.AddData("url", url);
        }

        private ClientServiceUrl GetClientServiceUrl()
        {
            AppCommand appCmd = new AppCommand(this, ClientCommandID.GETCLIENTSERVICEURL,
                AppCommandArgs.Empty);
            _clientController.Send(appCmd);
            return (ClientServiceUrl)appCmd.GetData("ClientServiceUrl");
        }

        /// <summary>
        /// Reading and zeroing happen under the same lock, so a visit added concurrently lands
        /// either in this report or in the next, and is counted once.
        /// </summary>
        private int GetVisitCount()
        {
            int count = 0;
            lock (_syncRoot)
            {
                count = _visitCount;
                _visitCount = 0;
            }
            return count;
        }

        /// <summary>
        /// Empty URLs and about:blank are ignored. A URL that Uri cannot parse, such as a relative
        /// path, throws, is logged at Info level, and is not counted.
        /// </summary>
        private void PageVisitStat(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            if (url == "about:blank")
            {
                return;
            }
            try
            {
                Uri uri = new Uri(url);
                if (CheckDomain(uri.Host))
                {
                    AddVisitCount();
                }
            }
            catch(Exception ex)
            {
                BrinovikTrace.Info(ex.ToString());
            }
        }

        private bool CheckDomain(string domain)
        {
            lock (_domains)
            {
                for (int i = 0; i < _domains.Count; i++)
                {
                    if(domain.Contains(_domains[i]))
                    {
                       return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Complete is called after every command, including IDs this switch does not handle.
        /// </summary>
        public void Excute(AppCommand appCmd)
        {
            switch (appCmd.CommandID)
            {
                case 1009:
                    GenerateIndirectUrl(appCmd);
                    break;
                case ActiveUser.ActiveUtilzation:
                    appCmd.AddData("value", GetVisitCount());
                    break;
                case 1011:
                    object data = appCmd.Arguments.GetData("url");
                    if (data == null)
                    {
                       PageVisitStat(string.Empty);
                    }
                    else
                    {
                       PageVisitStat(data.ToString());
                    }
                    break;
            }
            appCmd.Complete();
        }

        public void Handle(AppEvent appEvent)
        {
            switch (appEvent.EventID)
            {
                case AppStaticDefine.EVENT_REFRESH_CLIENTSERVICEURL:
                    InitDomainList();
                    break;
                case TopBar.LogoutUpdate:
                    // Clears the count on logout so that visits made before logout are never
                    // reported afterwards.
                    lock (_syncRoot)
                    {
                        _visitCount = 0;
                    }
                    break;
            }
        }
    }
}
