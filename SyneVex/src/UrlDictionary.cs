/*
 * Holds the client's service and block URLs. They are fetched once at construction by sending a
 * command through the primary controller, and replaced whenever a refresh event carries a new
 * ClientServiceUrl. The constructor registers for that event before the first fetch, and Dispose
 * unregisters it. Getters return lower-cased forms of the stored values, while CheckUrlAlias
 * resolves names through the alias collection held by the configuration manager.
 */
using System;

using VelleRa;
using VelleRa.Common;
using VelleRa.ExtensionSetting;

namespace SyneVex
{
    public class UrlDictionary : IEventHandler, IDisposable
    {

        #region 数据

        /// <summary>
        /// Used both to send the fetch command and to register and unregister this handler; set
        /// once in the constructor.
        /// </summary>
        IPrimaryController _clientCtrlr;

        /// <summary>
        /// Block URLs receive their first values from SyncUrlData during construction.
        /// </summary>
        string _ssoBlockUrl;
        string _payBlockUrl;
        string _subscribeBlockUrl;
        string _ivrBlockUrl;
        string _payCardBlockUrl;

        /// <summary>
        /// Service URLs start empty and are overwritten by either sync method.
        /// </summary>
        string _urlRedirectVisitStatServiceUrl = string.Empty;
        string _ssoLoginServiceUrl = string.Empty;
        string _payServiceUrl = string.Empty;
        string _subscribeServiceUrl = string.Empty;
        string _ivrServiceUrl = string.Empty;
        string _payCardUrl = string.Empty;

        ClientConfigrationMgr _cfgMgr;

        #endregion

        #region 属性

        public string SsoBlockUrl
        {
            get { return _ssoBlockUrl.ToLower(); }
        }
        public string PayBlockUrl
        {
            get { return _payBlockUrl.ToLower(); }
        }
        public string SubscribeUrl
        {
            get { return _subscribeServiceUrl.ToLower(); }
        }
        public string IvrBlockUrl
        {
            get { return _ivrBlockUrl.ToLower(); }
        }
        public string UrlRedirectVisitStatUrl
        {
            get { return _urlRedirectVisitStatServiceUrl.ToLower(); }
        }
        public string SsoUrl
        {
            get { return _ssoLoginServiceUrl.ToLower(); }
        }
        public string PayUrl
        {
            get { return _payServiceUrl.ToLower(); }
        }
        public string SubscribeBlockUrl
        {
            get { return _subscribeBlockUrl.ToLower(); }
        }
        public string IvrUrl
        {
            get { return _ivrServiceUrl.ToLower(); }
        }
        public string PayCardBlockUrl
        {
            get { return _payCardBlockUrl.ToLower(); }
        }
        public string PayCardUrl 
        { 
            get { return _payCardUrl.ToLower(); } 
        }

        public PakeCollection UrlAliasList
        {
            // Read from the configuration manager on every access rather than cached, so the
            // current alias collection is always the one searched.
            get { return _cfgMgr.ExtensionSettingMgr.UrlNickName; }
        }
        #endregion

        #region 方法

        public UrlDictionary(IPrimaryController clientCtrlr, ClientConfigrationMgr cfgMgr)
        {
            _clientCtrlr = clientCtrlr;
            _cfgMgr = cfgMgr;
            // Registering before the first fetch means a refresh event can arrive while or after
            // the initial data is loaded.
            RegisterEvn();
            SyncUrlData();
        }

        public void Handle(AppEvent appEvent)
        {
            // Only the client-service-URL refresh event is acted on; any other event ID falls
            // through and is ignored.
            switch (appEvent.EventID)
            {
                case AppStaticDefine.EVENT_REFRESH_CLIENTSERVICEURL:
                    object clientServiceUrl = appEvent.EventArgs.GetData("clientserviceurl");
                    // An event without "clientserviceurl" data leaves all current URLs unchanged.
                    if (clientServiceUrl != null)
                    {
                        SyncUrlData2((ClientServiceUrl)clientServiceUrl);
                    }
                    break;
            }
        }

        /// <summary>
        /// Case-insensitive linear search where the first matching name wins among duplicates, so
        /// "PAY" matches an alias named "pay". Returns an empty string when no alias matches.
        /// </summary>
        public string CheckUrlAlias(string url)
        {
            PakeCollection nameList = UrlAliasList;
            for (int i = 0; i < nameList.Count; i++)
            {
                if (string.Compare(url ,nameList[i].Name,true) == 0)
                {
                    return nameList[i].Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Initial load pulls the URLs from the controller, whereas SyncUrlData2 makes the same
        /// assignments from an event payload.
        /// </summary>
        void SyncUrlData()
        {
            ClientServiceUrl csu = GetClientServiceUrl();

            _ssoBlockUrl = csu.SsoBlockUrl;
            _payBlockUrl = csu.PayBlockUrl;
            _subscribeBlockUrl = csu.SubscribeBlockUrl;
            _ivrBlockUrl = csu.IvrBlockUrl;
            _payCardBlockUrl = csu.PayCardBlockUrl;

            _urlRedirectVisitStatServiceUrl = csu.UrlRedirectVisitStatService;
            _ssoLoginServiceUrl = csu.SsoLoginService;
            _payServiceUrl = csu.PayService;
            _subscribeServiceUrl = csu.SubscribeService;
            _ivrServiceUrl = csu.IvrService;
            _payCardUrl = csu.PayCardService;
        }
        void SyncUrlData2(ClientServiceUrl csu)
        {
            _ssoBlockUrl = csu.SsoBlockUrl;
            _payBlockUrl = csu.PayBlockUrl;
            _subscribeBlockUrl = csu.SubscribeBlockUrl;
            _ivrBlockUrl = csu.IvrBlockUrl;
            _payCardBlockUrl = csu.PayCardBlockUrl;

            _urlRedirectVisitStatServiceUrl = csu.UrlRedirectVisitStatService;
            _ssoLoginServiceUrl = csu.SsoLoginService;
            _payServiceUrl = csu.PayService;
            _subscribeServiceUrl = csu.SubscribeService;
            _ivrServiceUrl = csu.IvrService;
            _payCardUrl = csu.PayCardService;
        }

        /// <summary>
        /// The result is read back from the same command object under "ClientServiceUrl", so this
        /// relies on Send filling the command before it returns.
        /// </summary>
        ClientServiceUrl GetClientServiceUrl()
        {
            AppCommand getServiceUrl = new AppCommand(this, ClientCommandID.GETCLIENTSERVICEURL, AppCommandArgs.Empty);
            _clientCtrlr.Send(getServiceUrl);
            return (ClientServiceUrl)getServiceUrl.GetData("ClientServiceUrl");
        }

        
        void RegisterEvn()
        {
            _clientCtrlr.RegisterEventAsyncHandler(
                new uint[]
                {
                    AppStaticDefine.EVENT_REFRESH_CLIENTSERVICEURL,
                },
                this);
        }

        public void Dispose()
        {
            // Removes this handler so later refresh events no longer update these URLs.
            _clientCtrlr.UnregisterEventHandler(this);
        }
        #endregion 
    }
}
