using System;

namespace VelleRa.Common
{
    /// <summary>
    /// The platform service addresses the browser needs, taken from the system configuration:
    /// the *BlockUrl addresses are the pages the browser intercepts to run single sign-on and the
    /// pay dialogs itself; the *Service ones are the services those dialogs call.
    /// </summary>
    [Serializable]
    public class ClientServiceUrl
    {
        private string _ssoBlockUrl;
        private string _payBlockUrl;
        private string _subscribeBlockUrl;
        private string _ivrBlockUrl;
        private string _payCardBlockUrl;
        private string _urlRedirectVisitStatService;
        private string _ssoLoginService;
        private string _payService;
        private string _subscribeService;
        private string _ivrService;
        private string _payCardService;

        public ClientServiceUrl(string ssoBlockUrl, string payBlockUrl, string subscribeBlockUrl,
            string ivrBlockUrl, string payCardBlockUrl, string urlRedirectVisitStatService,
            string ssoLoginService, string payService, string subscribeService,
            string ivrService, string payCardService)
        {
            _ssoBlockUrl = ssoBlockUrl;
            _payBlockUrl = payBlockUrl;
            _subscribeBlockUrl = subscribeBlockUrl;
            _ivrBlockUrl = ivrBlockUrl;
            _payCardBlockUrl = payCardBlockUrl;
            _urlRedirectVisitStatService = urlRedirectVisitStatService;
            _ssoLoginService = ssoLoginService;
            _payService = payService;
            _subscribeService = subscribeService;
            _ivrService = ivrService;
            _payCardService = payCardService;
        }

        public string SsoBlockUrl { get { return _ssoBlockUrl; } }
        public string PayBlockUrl { get { return _payBlockUrl; } }
        public string SubscribeBlockUrl { get { return _subscribeBlockUrl; } }
        public string IvrBlockUrl { get { return _ivrBlockUrl; } }
        public string PayCardBlockUrl { get { return _payCardBlockUrl; } }
        public string UrlRedirectVisitStatService { get { return _urlRedirectVisitStatService; } }
        public string SsoLoginService { get { return _ssoLoginService; } }
        public string PayService { get { return _payService; } }
        public string SubscribeService { get { return _subscribeService; } }
        public string IvrService { get { return _ivrService; } }
        public string PayCardService { get { return _payCardService; } }
    }
}
