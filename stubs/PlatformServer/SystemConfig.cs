// Part of the platform stand-in (see PlatformServer.cs): the system config, which names every
// service of the platform at this server, and the keep-alive, which tells the client the version
// of each config section and of each pushed list.
using Req = Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request;
using Cfg = Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;
using Alive = Brinovik.Platform.Share.GaldeVel.KeepAlive.Response;
using Fun = Brinovik.Platform.Share.GaldeVel.GetFunctions.Response;
using Info = Brinovik.Platform.Share.GaldeVel.GetInfomations.Response;
using Simple = Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response;

namespace PlatformServer
{
    public partial class PlatformServer
    {

        private void AddConfigRoutes()
        {
            _routes["/config"] = GetSystemConfig;
            _routes["/account/keepalive"] = KeepAlive;
        }

        /// <summary>
        /// Sends each section whose version differs from the one in the request (an empty
        /// version asks for the section). A request with nothing posted (the client's network
        /// probe) gets a page.
        /// </summary>
        private void GetSystemConfig(Call call)
        {
            if (!call.Request.HasEntityBody)
            {
                call.Html("Platform", "The platform's config service.");
                return;
            }
            Req.SystemConfig asked = call.Read<Req.Request>().SystemConfig ?? new Req.SystemConfig();
            Cfg.SystemConfig all = BuildSystemConfig();
            Cfg.SystemConfig sent = new Cfg.SystemConfig();
            sent.Version = ConfigVersion;
            if (Differs(asked.BaseService == null ? null : asked.BaseService.Version)) sent.BaseService = all.BaseService;
            if (Differs(asked.PushingService == null ? null : asked.PushingService.Version)) sent.PushingService = all.PushingService;
            if (Differs(asked.UserIdentity == null ? null : asked.UserIdentity.Version)) sent.UserIdentity = all.UserIdentity;
            if (Differs(asked.UserData == null ? null : asked.UserData.Version)) sent.UserData = all.UserData;
            if (Differs(asked.Sso == null ? null : asked.Sso.Version)) sent.Sso = all.Sso;
            if (Differs(asked.PaySubscribe == null ? null : asked.PaySubscribe.Version)) sent.PaySubscribe = all.PaySubscribe;
            if (Differs(asked.PayTypes == null ? null : asked.PayTypes.Version)) sent.PayTypes = all.PayTypes;
            if (Differs(asked.CooperatePlatforms == null ? null : asked.CooperatePlatforms.Version)) sent.CooperatePlatforms = all.CooperatePlatforms;

            Cfg.Result result = new Cfg.Result();
            result.Code = "200";
            result.SystemConfig = sent;
            call.Reply(result);
        }

        private bool Differs(string version)
        {
            return version != ConfigVersion;
        }

        private Cfg.SystemConfig BuildSystemConfig()
        {
            Cfg.SystemConfig config = new Cfg.SystemConfig();

            Cfg.BaseService baseService = new Cfg.BaseService();
            baseService.Version = ConfigVersion;
            baseService.UpdateService = new Cfg.UpdateService();
            baseService.UpdateService.Url = BaseUrl + "/liveupdate";
            baseService.ResourceService = new Cfg.ResourceService();
            baseService.ResourceService.Url = BaseUrl + "/resource";
            baseService.DefaultConfigService = new Cfg.DefaultConfigService();
            baseService.DefaultConfigService.Url = BaseUrl + "/defaultconfig";
            baseService.ErrorReportService = new Cfg.ErrorReportService();
            baseService.ErrorReportService.Url = BaseUrl + "/errorreport";
            baseService.UrlRedirectVisitStatService = new Cfg.UrlRedirectVisitStatService();
            baseService.UrlRedirectVisitStatService.Url = BaseUrl + "/redirect";
            baseService.ValidateCodeAcquireService = new Cfg.ValidateCodeAcquireService();
            baseService.ValidateCodeAcquireService.Url = BaseUrl + "/validatecode";
            baseService.PlatformStat = new Cfg.PlatformStat();
            baseService.PlatformStat.StatReceiveUrl = BaseUrl + "/stat";
            baseService.PlatformStat.StatDomain = "127.0.0.1";
            config.BaseService = baseService;

            Cfg.PushingService pushing = new Cfg.PushingService();
            pushing.Version = ConfigVersion;
            pushing.FuncPushingService = new Cfg.FuncPushingService();
            pushing.FuncPushingService.Url = BaseUrl + "/push/functions";
            pushing.InfoPushingService = new Cfg.InfoPushingService();
            pushing.InfoPushingService.Url = BaseUrl + "/push/informations";
            pushing.SimpleInfoPushingService = new Cfg.SimpleInfoPushingService();
            pushing.SimpleInfoPushingService.Url = BaseUrl + "/push/simpleinformations";
            config.PushingService = pushing;

            Cfg.UserIdentity identity = new Cfg.UserIdentity();
            identity.Version = ConfigVersion;
            identity.KeepAliveService = new Cfg.KeepAliveService();
            identity.KeepAliveService.Url = BaseUrl + "/account/keepalive";
            identity.KeepAliveService.Interval = KeepAliveInterval.ToString();
            identity.AccountLogonService = new Cfg.AccountLogonService();
            identity.AccountLogonService.Url = BaseUrl + "/account/logon";
            identity.AccountLogoutService = new Cfg.AccountLogoutService();
            identity.AccountLogoutService.Url = BaseUrl + "/account/logout";
            identity.AccountRegisterService = new Cfg.AccountRegisterService();
            identity.AccountRegisterService.Url = BaseUrl + "/account/register";
            identity.AccountCheckService = new Cfg.AccountCheckService();
            identity.AccountCheckService.Url = BaseUrl + "/account/check";
            identity.AccountInfoQueryService = new Cfg.AccountInfoQueryService();
            identity.AccountInfoQueryService.Url = BaseUrl + "/account/info";
            identity.AccountNameModifyService = new Cfg.AccountNameModifyService();
            identity.AccountNameModifyService.Url = BaseUrl + "/account/name";
            identity.AccountPasswordModifyService = new Cfg.AccountPasswordModifyService();
            identity.AccountPasswordModifyService.Url = BaseUrl + "/account/password/modify";
            identity.AccountPasswordRetrieveService = new Cfg.AccountPasswordRetrieveService();
            identity.AccountPasswordRetrieveService.Url = BaseUrl + "/account/password/retrieve";
            identity.AccountPasswordSetService = new Cfg.AccountPasswordSetService();
            identity.AccountPasswordSetService.Url = BaseUrl + "/account/password/set";
            config.UserIdentity = identity;

            Cfg.UserData userData = new Cfg.UserData();
            userData.Version = ConfigVersion;
            userData.AccountModifyService = new Cfg.AccountModifyService();
            userData.AccountModifyService.Url = BaseUrl + "/account/modify";
            userData.RoamingInfoUploadService = new Cfg.RoamingInfoUploadService();
            userData.RoamingInfoUploadService.Url = BaseUrl + "/roaming/upload";
            userData.RoamingInfoDownloadService = new Cfg.RoamingInfoDownloadService();
            userData.RoamingInfoDownloadService.Url = BaseUrl + "/roaming/download";
            config.UserData = userData;

            Cfg.Sso sso = new Cfg.Sso();
            sso.Version = ConfigVersion;
            sso.SsoLoginService = new Cfg.SsoLoginService();
            sso.SsoLoginService.Url = BaseUrl + "/sso/credential";
            sso.ShareCredentialAcquireService = new Cfg.ShareCredentialAcquireService();
            sso.ShareCredentialAcquireService.Url = BaseUrl + "/sso/credential";
            sso.SsoBlockAddress = new Cfg.SsoBlockAddress();
            sso.SsoBlockAddress.Url = BaseUrl + "/block/sso";
            config.Sso = sso;

            Cfg.PaySubscribe pay = new Cfg.PaySubscribe();
            pay.Version = ConfigVersion;
            pay.PayUrlAcquireService = new Cfg.PayUrlAcquireService();
            pay.PayUrlAcquireService.Url = BaseUrl + "/pay/url";
            pay.PayStatusQueryService = new Cfg.PayStatusQueryService();
            pay.PayStatusQueryService.Url = BaseUrl + "/pay/status";
            pay.PayHistoryQueryService = new Cfg.PayHistoryQueryService();
            pay.PayHistoryQueryService.Url = BaseUrl + "/pay/history";
            pay.SubscribeService = new Cfg.SubscribeService();
            pay.SubscribeService.Url = BaseUrl + "/subscribe/url";
            pay.SubscribeSeqNoQueryService = new Cfg.SubscribeSeqNoQueryService();
            pay.SubscribeSeqNoQueryService.Url = BaseUrl + "/subscribe/seqno";
            pay.SubscribeHistoryService = new Cfg.SubscribeHistoryService();
            pay.SubscribeHistoryService.Url = BaseUrl + "/subscribe/history";
            pay.SubscribeRelationQueryService = new Cfg.SubscribeRelationQueryService();
            pay.SubscribeRelationQueryService.Url = BaseUrl + "/subscribe/relation";
            pay.ProdDescQueryService = new Cfg.ProdDescQueryService();
            pay.ProdDescQueryService.Url = BaseUrl + "/subscribe/product";
            pay.IvrPayService = new Cfg.IvrPayService();
            pay.IvrPayService.Url = BaseUrl + "/pay/ivr";
            pay.PayCardUrlAcquireService = new Cfg.PayCardUrlAcquireService();
            pay.PayCardUrlAcquireService.Url = BaseUrl + "/pay/card/url";
            pay.PayBlockAddress = new Cfg.PayBlockAddress();
            pay.PayBlockAddress.Url = BaseUrl + "/block/pay";
            pay.SubscribeBlockAddress = new Cfg.SubscribeBlockAddress();
            pay.SubscribeBlockAddress.Url = BaseUrl + "/block/subscribe";
            pay.IvrPayBlockAddress = new Cfg.IvrPayBlockAddress();
            pay.IvrPayBlockAddress.Url = BaseUrl + "/block/ivr";
            pay.PayCardBlockAddress = new Cfg.PayCardBlockAddress();
            pay.PayCardBlockAddress.Url = BaseUrl + "/block/paycard";
            config.PaySubscribe = pay;

            Cfg.PayTypes payTypes = new Cfg.PayTypes();
            payTypes.Version = ConfigVersion;
            payTypes.PayTypes.Add(PayType("IVR", "IVR", "Pay by phone", "100"));
            payTypes.PayTypes.Add(PayType("ADSL", "ADSL", "Pay with the broadband account", "500"));
            payTypes.PayTypes.Add(PayType("PAYCARD", "Pay card", "Pay with a prepaid card", "500"));
            config.PayTypes = payTypes;

            // No cooperating (BJ) platform: the list is empty.
            Cfg.CooperatePlatforms platforms = new Cfg.CooperatePlatforms();
            platforms.Version = ConfigVersion;
            config.CooperatePlatforms = platforms;
            return config;
        }

        private static Cfg.PayType PayType(string name, string displayName, string desc, string maxAmount)
        {
            Cfg.PayType type = new Cfg.PayType();
            type.Name = name;
            type.DisplayName = displayName;
            type.Desc = desc;
            type.MaxAmount = maxAmount;
            return type;
        }

        /// <summary>
        /// Answers a logged-on session (named or anonymous) with the version of each config
        /// section and of each pushed list in the data folder; others get 401.
        /// </summary>
        private void KeepAlive(Call call)
        {
            Session session = call.Session(false);
            Alive.Result result = new Alive.Result();
            if (session == null || !session.LoggedOn)
            {
                result.Code = "401";
                call.Reply(result);
                return;
            }
            result.Code = "200";

            Alive.SystemConfig config = new Alive.SystemConfig();
            config.BaseService = new Alive.BaseService();
            config.BaseService.Version = ConfigVersion;
            config.PushingService = new Alive.PushingService();
            config.PushingService.Version = ConfigVersion;
            config.UserIdentity = new Alive.UserIdentity();
            config.UserIdentity.Version = ConfigVersion;
            config.Sso = new Alive.Sso();
            config.Sso.Version = ConfigVersion;
            config.PaySubscribe = new Alive.PaySubscribe();
            config.PaySubscribe.Version = ConfigVersion;
            config.PayTypes = new Alive.PayTypes();
            config.PayTypes.Version = ConfigVersion;
            config.CooperatePlatforms = new Alive.CooperatePlatforms();
            config.CooperatePlatforms.Version = ConfigVersion;
            result.SystemConfig = config;

            // Only the lists the data folder holds are named, so the client asks for no list it
            // would never get.
            result.FuncPushingService = new Alive.FuncPushingService();
            result.FuncPushingService.Functions = new Alive.Functions();
            Fun.Result functions = LoadData<Fun.Result>(FunctionsFile);
            if (functions.Functions != null)
            {
                foreach (Fun.Function item in functions.Functions.Functions)
                {
                    Alive.Function function = new Alive.Function();
                    function.Type = item.Type;
                    function.Version = item.Version;
                    result.FuncPushingService.Functions.Functions.Add(function);
                }
            }

            Info.Infomations adverts = LoadData<Info.Result>(InformationsFile).Infomations ?? new Info.Infomations();
            result.InfoPushingService = new Alive.InfoPushingService();
            result.InfoPushingService.Infomations = new Alive.Infomations();
            if (adverts.SideWindowInfos != null)
            {
                result.InfoPushingService.Infomations.SideWindowInfos = new Alive.SideWindowInfos();
                result.InfoPushingService.Infomations.SideWindowInfos.Version = adverts.SideWindowInfos.Version;
            }
            if (adverts.StatusBarInfos != null)
            {
                result.InfoPushingService.Infomations.StatusBarInfos = new Alive.StatusBarInfos();
                result.InfoPushingService.Infomations.StatusBarInfos.Version = adverts.StatusBarInfos.Version;
            }
            if (adverts.IconTrayInfos != null)
            {
                result.InfoPushingService.Infomations.IconTrayInfos = new Alive.IconTrayInfos();
                result.InfoPushingService.Infomations.IconTrayInfos.Version = adverts.IconTrayInfos.Version;
            }

            Simple.SimpleInformations simple = LoadData<Simple.Result>(SimpleInformationsFile).SimpleInformations;
            if (simple != null)
            {
                result.InfoPushingService.SimpleInfomations = new Alive.SimpleInfomations();
                result.InfoPushingService.SimpleInfomations.Version = simple.Version;
            }
            call.Reply(result);
        }
    }
}
