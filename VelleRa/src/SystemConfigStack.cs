/*
 * Keeps the client's system configuration, a tree of service sections that each carry their own
 * version string, and answers five commands about it through a controller. Initialize must run
 * first. It registers the commands, loads the saved data file or else the default file, and then
 * fills in every missing top-level section so later reads can reach those sections without null
 * checks. A sync command sends the local section versions to the configuration server, replaces
 * each section whose version differs, writes the merged tree back to the data file and, when
 * anything changed, raises an event carrying freshly built service URLs. The other commands read
 * URLs, the keep-alive interval, pay types or the whole tree from that same shared Result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VelleRa.Common;
using Req = Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request;
using Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;
using System.Xml;
using VelleRa.Base;

namespace VelleRa
{
    /// <summary>
    /// Command handler that owns the configuration tree and serves the command IDs it registers.
    /// Deriving from MarshalByRefObject lets the instance be used by reference across application
    /// domain boundaries.
    /// </summary>
    class SystemConfigStack : 
        MarshalByRefObject, ICommandHandler
    {
        /// <summary>
        /// Set by Initialize and used to register the command IDs and to raise the refresh event,
        /// so nothing here works before Initialize has run.
        /// </summary>
        private PrimaryController _ctrller;

        /// <summary>
        /// The whole configuration document. Initialize replaces it with a fresh Result,
        /// UpdateSystemConfig swaps its sections in place, and every read in this class goes
        /// through it.
        /// </summary>
        private Result _systemconfig;
        
        /// <summary>
        /// Valid only after Initialize, whose CheckConfigFile step guarantees that the Result and
        /// its SystemConfig exist; before that the field is null and this getter throws.
        /// </summary>
        public SystemConfig Systemconfig
        {
            get 
            {
                return _systemconfig.SystemConfig; 
            }
        }

        //配置文件的路径
        
        private string filepath = ClientStaticDefine.CommonUserDataDirectory + @"\systemconfig.date";


        /// <summary>
        /// Binds the controller, loads the configuration and normalises it. The saved data file
        /// wins over the default one, and failures at any stage are logged rather than thrown to
        /// the caller.
        /// </summary>
        public void Initialize(PrimaryController clientCtrlr)
        {
            try
            {
                try
                {
                    this._ctrller = clientCtrlr;
                    // Registration comes before loading, so the commands are still answered even
                    // when both files fail to load.
                    RegisterCmd();

                    // LoadDefaultFile loads into this object, so it must exist before either load
                    // path runs.
                    _systemconfig = new Result();
                    // Looks for the file that SyncSystemConfig writes after a successful sync; a
                    // null stream means no saved copy exists yet.
                    Stream stream = FileUtil.GetDataFile("systemconfig.date");
                    if (stream == null)
                    {
                        // 如果在本地没有，使用默认配置文件
                        LoadDefaultFile();
                    }
                    else
                    {
                        this._systemconfig.Load(stream);
                        stream.Close();
                    }
                }
                catch (Exception e)
                {
                    // Any failure above, including a parse error in the saved file, falls back to
                    // the default file. If RegisterCmd itself threw, the Result may not exist yet;
                    // CheckConfigFile in the finally block covers that case.
                    LoadDefaultFile();

                    BrinovikTrace.Error(e.ToString());
                }
            }
            finally
            {
                // Runs on every path, even if the catch block throws, so after Initialize every
                // top-level section checked there is non-null.
                this.CheckConfigFile();
            }
       }




        /// <summary>
        /// Fills gaps one section at a time. A missing top-level section is created together with
        /// its child service objects, but a section that exists is left untouched even when some of
        /// its children are missing. PayTypes and CooperatePlatforms are created bare, and the
        /// keep-alive interval is the only value set here. This runs only from Initialize, not
        /// after a sync.
        /// </summary>
        private void CheckConfigFile()
        {
            if (this._systemconfig == null)
            {
                this._systemconfig = new Result();
            }
            if (this._systemconfig.SystemConfig == null)
            {
                this._systemconfig.SystemConfig = new SystemConfig();
            }
            if (this._systemconfig.SystemConfig.BaseService == null)
            {
                this._systemconfig.SystemConfig.BaseService = new BaseService();
                this._systemconfig.SystemConfig.BaseService.DefaultConfigService = new DefaultConfigService();
                this._systemconfig.SystemConfig.BaseService.ErrorReportService = new ErrorReportService();
                this._systemconfig.SystemConfig.BaseService.ResourceService = new ResourceService();
                this._systemconfig.SystemConfig.BaseService.UpdateService = new UpdateService();
                this._systemconfig.SystemConfig.BaseService.UrlRedirectVisitStatService = new UrlRedirectVisitStatService();
            }
            if (this._systemconfig.SystemConfig.PaySubscribe == null)
            {
                this._systemconfig.SystemConfig.PaySubscribe = new PaySubscribe();
                this._systemconfig.SystemConfig.PaySubscribe.IvrPayService = new IvrPayService();
                this._systemconfig.SystemConfig.PaySubscribe.PayHistoryQueryService = new PayHistoryQueryService();
                this._systemconfig.SystemConfig.PaySubscribe.PayStatusQueryService = new PayStatusQueryService();
                this._systemconfig.SystemConfig.PaySubscribe.PayUrlAcquireService = new PayUrlAcquireService();
                this._systemconfig.SystemConfig.PaySubscribe.ProdDescQueryService = new ProdDescQueryService();
                this._systemconfig.SystemConfig.PaySubscribe.SubscribeHistoryService = new SubscribeHistoryService();
                this._systemconfig.SystemConfig.PaySubscribe.SubscribeRelationQueryService = new SubscribeRelationQueryService();
                this._systemconfig.SystemConfig.PaySubscribe.SubscribeSeqNoQueryService = new SubscribeSeqNoQueryService();
                this._systemconfig.SystemConfig.PaySubscribe.SubscribeService = new SubscribeService();
            }
            if (this._systemconfig.SystemConfig.PayTypes == null)
            {
                // No pay type collection is assigned here, so GET_PAYTYPES depends on what the
                // PayTypes constructor provides.
                this._systemconfig.SystemConfig.PayTypes = new PayTypes();
            }
            if (this._systemconfig.SystemConfig.PushingService == null)
            {
                this._systemconfig.SystemConfig.PushingService = new PushingService();
                this._systemconfig.SystemConfig.PushingService.FuncPushingService = new FuncPushingService();
                this._systemconfig.SystemConfig.PushingService.InfoPushingService = new InfoPushingService();
                this._systemconfig.SystemConfig.PushingService.SimpleInfoPushingService = new SimpleInfoPushingService();
            }
            if (this._systemconfig.SystemConfig.Sso == null)
            {
                this._systemconfig.SystemConfig.Sso = new Sso();
                this._systemconfig.SystemConfig.Sso.ShareCredentialAcquireService = new ShareCredentialAcquireService();
                this._systemconfig.SystemConfig.Sso.SsoLoginService = new SsoLoginService();
            }
            if (this._systemconfig.SystemConfig.UserData == null)
            {
                this._systemconfig.SystemConfig.UserData = new UserData();
                this._systemconfig.SystemConfig.UserData.AccountModifyService = new AccountModifyService();
                this._systemconfig.SystemConfig.UserData.RoamingInfoDownloadService = new RoamingInfoDownloadService();
                this._systemconfig.SystemConfig.UserData.RoamingInfoUploadService = new RoamingInfoUploadService();
            }
            if (this._systemconfig.SystemConfig.UserIdentity == null)
            {
                this._systemconfig.SystemConfig.UserIdentity = new UserIdentity();
                this._systemconfig.SystemConfig.UserIdentity.AccountCheckService = new AccountCheckService();
                this._systemconfig.SystemConfig.UserIdentity.AccountInfoQueryService = new AccountInfoQueryService();
                this._systemconfig.SystemConfig.UserIdentity.AccountLogonService = new AccountLogonService();
                this._systemconfig.SystemConfig.UserIdentity.AccountLogoutService = new AccountLogoutService();
                this._systemconfig.SystemConfig.UserIdentity.AccountNameModifyService = new AccountNameModifyService();
                this._systemconfig.SystemConfig.UserIdentity.AccountPasswordModifyService = new AccountPasswordModifyService();
                this._systemconfig.SystemConfig.UserIdentity.AccountPasswordRetrieveService = new AccountPasswordRetrieveService();
                this._systemconfig.SystemConfig.UserIdentity.AccountPasswordSetService = new AccountPasswordSetService();
                this._systemconfig.SystemConfig.UserIdentity.AccountRegisterService = new AccountRegisterService();
                this._systemconfig.SystemConfig.UserIdentity.KeepAliveService = new KeepAliveService();
                // Gives GET_ONLINE_ALIVE_INERTVAL a parseable default: int.Parse("30") yields 30.
                // It is set only when the whole UserIdentity section was missing; a loaded section
                // keeps whatever interval string it carried.
                this._systemconfig.SystemConfig.UserIdentity.KeepAliveService.Interval = "30";
            }
            if (this._systemconfig.SystemConfig.CooperatePlatforms == null)
            {
                this._systemconfig.SystemConfig.CooperatePlatforms = new CooperatePlatforms();
            }
        }


        /// <summary>
        /// Registers this handler for exactly the five command IDs that the switch in Excute
        /// handles; an ID added to one must be added to the other.
        /// </summary>
        private void RegisterCmd()
        {
            uint[] cmdIds = new uint[] { ClientCommandID.GETCLIENTSERVICEURL,
                                                ClientCommandID.SYNC_SYSTEM_CONFIG,
                                                ClientCommandID.GET_ONLINE_ALIVE_INERTVAL,
                                                ClientCommandID.GET_CLIENTCONFIGDATE,
                                                ClientCommandID.GET_PAYTYPES};
            this._ctrller.RegisterCmdSyncHandler(cmdIds, this);
        }

        #region

        /// <summary>
        /// Asks the configuration server for newer sections by sending the version of each local
        /// section, then merges and saves the reply. The outcome goes to the command under "code":
        /// the server's code, or "0" when no response stream came back or anything threw.
        /// </summary>
        private void SyncSystemConfig(AppCommand appCmd)
        {
            try
            {
                // Every version defaults to an empty string, so a missing section or a null
                // version is sent as empty rather than left out; for example, a BaseService loaded
                // without a Version goes out with an empty Version.
                string baseServiceVersion = string.Empty;
                string pushingServiceVersion = string.Empty;
                string userIdentityVersion = string.Empty;
                string userDataVersion = string.Empty;
                string ssoVersion = string.Empty;
                string paySubscribeVersion = string.Empty;
                string payTypesVersion = string.Empty;
                string cooperatePlatformsVersion = string.Empty;

                // These guards keep the version reads from throwing; the later merge in
                // UpdateSystemConfig does not repeat them.
                if (_systemconfig != null
                    && _systemconfig.SystemConfig != null)
                {
                    if (_systemconfig.SystemConfig.BaseService != null
                    && _systemconfig.SystemConfig.BaseService.Version != null)
                    {
                        baseServiceVersion = _systemconfig.SystemConfig.BaseService.Version;
                    }

                    if (_systemconfig.SystemConfig.PushingService != null
                    && _systemconfig.SystemConfig.PushingService.Version != null)
                    {
                        pushingServiceVersion = _systemconfig.SystemConfig.PushingService.Version;
                    }

                    if (_systemconfig.SystemConfig.UserIdentity != null
                    && _systemconfig.SystemConfig.UserIdentity.Version != null)
                    {
                        userIdentityVersion = _systemconfig.SystemConfig.UserIdentity.Version;
                    }

                    if (_systemconfig.SystemConfig.UserData != null
                    && _systemconfig.SystemConfig.UserData.Version != null)
                    {
                        userDataVersion = _systemconfig.SystemConfig.UserData.Version;
                    }

                    if (_systemconfig.SystemConfig.Sso != null
                    && _systemconfig.SystemConfig.Sso.Version != null)
                    {
                        ssoVersion = _systemconfig.SystemConfig.Sso.Version;
                    }

                    if (_systemconfig.SystemConfig.PaySubscribe != null
                    && _systemconfig.SystemConfig.PaySubscribe.Version != null)
                    {
                        paySubscribeVersion = _systemconfig.SystemConfig.PaySubscribe.Version;
                    }

                    if (_systemconfig.SystemConfig.PayTypes != null
                    && _systemconfig.SystemConfig.PayTypes.Version != null)
                    {
                        payTypesVersion = _systemconfig.SystemConfig.PayTypes.Version;
                    }
                    
                    if (_systemconfig.SystemConfig.CooperatePlatforms != null
                    && _systemconfig.SystemConfig.CooperatePlatforms.Version != null)
                    {
                        cooperatePlatformsVersion = _systemconfig.SystemConfig.CooperatePlatforms.Version;
                    }
                }

                // The request always carries all eight sections, each holding only its version,
                // plus the edition, endpoint, region and client version from the settings
                // managers.
                Req.Request request = new Req.Request();
                request.Client = new Req.Client();
                request.Client.EditionType = ClientConfigrationMgr.Instance.ClientSettingMgr.EditionType;
                request.Client.EndpointId = ClientConfigrationMgr.Instance.GenernalSettingMgr.EndpointID;
                request.Client.Region = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
                request.Client.Version = ClientConfigrationMgr.Instance.ClientSettingMgr.Version;
                request.SystemConfig = new Req.SystemConfig();
                request.SystemConfig.BaseService = new Req.BaseService();
                request.SystemConfig.BaseService.Version = baseServiceVersion;
                request.SystemConfig.PushingService = new Req.PushingService();
                request.SystemConfig.PushingService.Version = pushingServiceVersion;
                request.SystemConfig.UserIdentity = new Req.UserIdentity();
                request.SystemConfig.UserIdentity.Version = userIdentityVersion;
                request.SystemConfig.UserData = new Req.UserData();
                request.SystemConfig.UserData.Version = userDataVersion;
                request.SystemConfig.Sso = new Req.Sso();
                request.SystemConfig.Sso.Version = ssoVersion;
                request.SystemConfig.PaySubscribe = new Req.PaySubscribe();
                request.SystemConfig.PaySubscribe.Version = paySubscribeVersion;
                request.SystemConfig.PayTypes = new Req.PayTypes();
                request.SystemConfig.PayTypes.Version = payTypesVersion;
                request.SystemConfig.CooperatePlatforms = new Req.CooperatePlatforms();
                request.SystemConfig.CooperatePlatforms.Version = cooperatePlatformsVersion;

                // Sends the request document to the configured server with the shared cookie; a
                // null stream is treated as a failed sync and reported as "0".
                Stream response = HttpClient.GetXmlStream(ClientConfigrationMgr.Instance.ClientSettingMgr.ConfigServer, 
                                                                         VelleRaStack.GlobeCookie, 
                                                                         request.Document);
                if (response == null)
                {
                    appCmd.AddData("code", "0");
                    return;
                }

                Result result = new Result();
                result.Load(response);

                // Only code "200" changes anything; any other code is passed back to the caller,
                // and the in-memory tree and the saved file stay as they were.
                if (result.Code == "200")
                {
                    // The merge comes before the save so that the file holds the combined tree,
                    // including sections the server did not return, and the next Initialize reads
                    // that back.
                    UpdateSystemConfig(result.SystemConfig);

                    // The whole Result is written, even when UpdateSystemConfig found no version
                    // change.
                    Stream file = FileUtil.SaveDataFile("systemconfig.date");
                    XmlWriter xmlWriter = XmlWriter.Create(file);
                    this._systemconfig.WriteTo(xmlWriter, string.Empty);
                    xmlWriter.Close();
                    file.Close();
                }
                // Reached for success and for other server codes alike; Excute calls Complete
                // after this returns in either case.
                appCmd.AddData("code", result.Code);

            }
            catch (Exception e)
            {
                // Covers network, parse and file-write failures together. If the exception came
                // after the merge, the in-memory tree may already hold new sections that were not
                // saved.
                appCmd.AddData("code", "0");

                BrinovikTrace.Error(e.ToString());
            }
        }




        /// <summary>
        /// Merges the server's sections into the local tree. A section is taken whole from the
        /// response when the response has it and either the local one is missing or the two version
        /// strings differ; sections absent from the response keep the local copy. For example,
        /// local PayTypes version "3" against response "4" replaces PayTypes, while equal versions
        /// keep the local one even if its contents differ. It dereferences
        /// _systemconfig.SystemConfig unchecked, relying on Initialize.
        /// </summary>
        private void UpdateSystemConfig(SystemConfig sys)
        {
            // Set when at least one section was replaced; it decides whether listeners are told to
            // rebuild their URLs.
            bool refresh = false;

            if (sys.BaseService != null)
            {
                if (this._systemconfig.SystemConfig.BaseService == null)
                {
                    this._systemconfig.SystemConfig.BaseService = new Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response.BaseService();
                    this._systemconfig.SystemConfig.BaseService = sys.BaseService;

                    refresh = true;
                }
                else if (sys.BaseService.Version != this._systemconfig.SystemConfig.BaseService.Version)
                {
                    // The response object replaces the local section outright, so its child
                    // services are exactly those the response carried; CheckConfigFile does not
                    // run again to fill any that are missing.
                    this._systemconfig.SystemConfig.BaseService = sys.BaseService;

                    refresh = true;
                }
            }

            if (sys.PushingService != null)
            {
                if (this._systemconfig.SystemConfig.PushingService == null)
                {
                    this._systemconfig.SystemConfig.PushingService = new PushingService();
                    this._systemconfig.SystemConfig.PushingService = sys.PushingService;

                    refresh = true;
                }
                else if (sys.PushingService.Version != this._systemconfig.SystemConfig.PushingService.Version)
                {
                    this._systemconfig.SystemConfig.PushingService = sys.PushingService;

                    refresh = true;
                }
            }

            if (sys.UserIdentity != null)
            {
                if (this._systemconfig.SystemConfig.UserIdentity == null)
                {
                    this._systemconfig.SystemConfig.UserIdentity = new UserIdentity();
                    this._systemconfig.SystemConfig.UserIdentity = sys.UserIdentity;

                    refresh = true;
                }
                else if (sys.UserIdentity.Version != this._systemconfig.SystemConfig.UserIdentity.Version)
                {
                    this._systemconfig.SystemConfig.UserIdentity = sys.UserIdentity;

                    refresh = true;
                }
            }

            if (sys.UserData != null)
            {
                if (this._systemconfig.SystemConfig.UserData == null)
                {
                    this._systemconfig.SystemConfig.UserData = new UserData();
                    this._systemconfig.SystemConfig.UserData = sys.UserData;

                    refresh = true;
                }
                else if (sys.UserData.Version != this._systemconfig.SystemConfig.UserData.Version)
                {
                    this._systemconfig.SystemConfig.UserData = sys.UserData;

                    refresh = true;
                }
            }

            if (sys.Sso != null)
            {
                if (this._systemconfig.SystemConfig.Sso == null)
                {
                    this._systemconfig.SystemConfig.Sso = new Sso();
                    this._systemconfig.SystemConfig.Sso = sys.Sso;

                    refresh = true;
                }
                else if (sys.Sso.Version != this._systemconfig.SystemConfig.Sso.Version)
                {
                    this._systemconfig.SystemConfig.Sso = sys.Sso;

                    refresh = true;
                }
            }

            if (sys.PaySubscribe != null)
            {
                if (this._systemconfig.SystemConfig.PaySubscribe == null)
                {
                    this._systemconfig.SystemConfig.PaySubscribe = new PaySubscribe();
                    this._systemconfig.SystemConfig.PaySubscribe = sys.PaySubscribe;

                    refresh = true;
                }
                else if (sys.PaySubscribe.Version != this._systemconfig.SystemConfig.PaySubscribe.Version)
                {
                    this._systemconfig.SystemConfig.PaySubscribe = sys.PaySubscribe;

                    refresh = true;
                }
            }

            // A PayTypes replacement changes what GET_PAYTYPES returns on its next call.
            if (sys.PayTypes != null)
            {
                if(this._systemconfig.SystemConfig.PayTypes == null)
                {
                    this._systemconfig.SystemConfig.PayTypes = new PayTypes();
                    this._systemconfig.SystemConfig.PayTypes = sys.PayTypes;

                    refresh = true;
                }
                else if(sys.PayTypes.Version != this._systemconfig.SystemConfig.PayTypes.Version)
                {
                    this._systemconfig.SystemConfig.PayTypes = sys.PayTypes;

                    refresh = true;
                }
            }

            if (sys.CooperatePlatforms != null)
            {
                if (this._systemconfig.SystemConfig.CooperatePlatforms == null)
                {
                    this._systemconfig.SystemConfig.CooperatePlatforms = new CooperatePlatforms();
                    this._systemconfig.SystemConfig.CooperatePlatforms = sys.CooperatePlatforms;

                    refresh = true;
                }
                else if (sys.CooperatePlatforms.Version != this._systemconfig.SystemConfig.CooperatePlatforms.Version)
                {
                    this._systemconfig.SystemConfig.CooperatePlatforms = sys.CooperatePlatforms;

                    refresh = true;
                }
            }

            // URLs are rebuilt from the already merged tree, so listeners see the new addresses.
            // GetClientServiceUrl2 returns null when reading fails, and the event then carries
            // that null.
            if (refresh)
            {
                AppEventArgs e = new AppEventArgs();
                ClientServiceUrl clientServiceUrl = GetClientServiceUrl2();
                e.AddData("clientserviceurl", clientServiceUrl);

                AppEvent appevent = new AppEvent(this, AppStaticDefine.EVENT_REFRESH_CLIENTSERVICEURL, e);
                this._ctrller.Raise(appevent);
            }
        }
        #endregion


        #region 得到服务地址
        /// <summary>
        /// Answers GETCLIENTSERVICEURL by reading eleven addresses from the tree into a
        /// ClientServiceUrl stored under "ClientServiceUrl". Each one starts empty and is replaced
        /// only when its section and service object exist. The Url read from an existing object is
        /// passed on as it is, so it can still be null. Keep this in step with
        /// GetClientServiceUrl2, which reads the same fields.
        /// </summary>
        private void GetClientServiceUrl(AppCommand cmd)
        {
            ClientServiceUrl url = null;
            try
            {

                string ssoBlockAddress = string.Empty;
                string payBlockAddress = string.Empty;
                string subscribeBlockAddress = string.Empty;
                string ivrPayBlockAddress = string.Empty;
                string payUrlRedirectVisitStatServiceUrl = string.Empty;
                string ssoLoginServiceUrl = string.Empty;
                string payUrlAcquireServiceUrl = string.Empty;
                string subscribeQueryServiceUrl = string.Empty;
                string redirectLoginServiceUrl = string.Empty;
                string payCardBlockAddress = string.Empty;
                string payCardUrlAcquireServiceUrl = string.Empty;



                // Local names do not all match their source: this one comes from
                // BaseService.UrlRedirectVisitStatService, subscribeQueryServiceUrl from
                // SubscribeService, and redirectLoginServiceUrl from IvrPayService.
                if (this._systemconfig.SystemConfig.BaseService != null && this._systemconfig.SystemConfig.BaseService.UrlRedirectVisitStatService != null)
                {
                    payUrlRedirectVisitStatServiceUrl = this._systemconfig.SystemConfig.BaseService.UrlRedirectVisitStatService.Url;
                }
                if (this._systemconfig.SystemConfig.Sso != null && this._systemconfig.SystemConfig.Sso.SsoLoginService != null)
                {
                    ssoLoginServiceUrl = this._systemconfig.SystemConfig.Sso.SsoLoginService.Url;
                }
                if (this._systemconfig.SystemConfig.PaySubscribe != null && this._systemconfig.SystemConfig.PaySubscribe.PayUrlAcquireService != null)
                {
                    payUrlAcquireServiceUrl = this._systemconfig.SystemConfig.PaySubscribe.PayUrlAcquireService.Url;
                }
                if (this._systemconfig.SystemConfig.PaySubscribe != null && this._systemconfig.SystemConfig.PaySubscribe.SubscribeService != null)
                {
                    subscribeQueryServiceUrl = this._systemconfig.SystemConfig.PaySubscribe.SubscribeService.Url;
                }
                if (this._systemconfig.SystemConfig.PaySubscribe != null && this._systemconfig.SystemConfig.PaySubscribe.IvrPayService != null)
                {
                    redirectLoginServiceUrl = this._systemconfig.SystemConfig.PaySubscribe.IvrPayService.Url;
                }
                if (this._systemconfig.SystemConfig.Sso != null && this._systemconfig.SystemConfig.Sso.SsoBlockAddress != null)
                {
                    ssoBlockAddress = this._systemconfig.SystemConfig.Sso.SsoBlockAddress.Url;
                }

                // The five block and pay-card addresses share one PaySubscribe check because they
                // all live in that section.
                if (this._systemconfig.SystemConfig.PaySubscribe != null)
                {
                    if (this._systemconfig.SystemConfig.PaySubscribe.PayBlockAddress != null)
                    {
                        payBlockAddress = this._systemconfig.SystemConfig.PaySubscribe.PayBlockAddress.Url;
                    }
                    if (this._systemconfig.SystemConfig.PaySubscribe.SubscribeBlockAddress != null)
                    {
                        subscribeBlockAddress = this._systemconfig.SystemConfig.PaySubscribe.SubscribeBlockAddress.Url;
                    }
                    if (this._systemconfig.SystemConfig.PaySubscribe.IvrPayBlockAddress != null)
                    {
                        ivrPayBlockAddress = this._systemconfig.SystemConfig.PaySubscribe.IvrPayBlockAddress.Url;
                    }
                    if (this._systemconfig.SystemConfig.PaySubscribe.PayCardBlockAddress != null)
                    {
                        payCardBlockAddress = this._systemconfig.SystemConfig.PaySubscribe.PayCardBlockAddress.Url;
                    }
                    if (this._systemconfig.SystemConfig.PaySubscribe.PayCardUrlAcquireService != null)
                    {
                        payCardUrlAcquireServiceUrl = this._systemconfig.SystemConfig.PaySubscribe.PayCardUrlAcquireService.Url;
                    }
                }

                // The constructor takes the block addresses first and then the service URLs, in an
                // order that differs from the declarations above. All arguments are strings, so
                // swapping two of them still compiles.
                url = new ClientServiceUrl(ssoBlockAddress, payBlockAddress, subscribeBlockAddress, 
                                         ivrPayBlockAddress, payCardBlockAddress, payUrlRedirectVisitStatServiceUrl, 
                                         ssoLoginServiceUrl, payUrlAcquireServiceUrl, subscribeQueryServiceUrl, 
                                         redirectLoginServiceUrl, payCardUrlAcquireServiceUrl);
            }
            catch (Exception e)
            {
                // On failure the command still gets a non-null object with all eleven fields
                // empty, so this path differs from the event path, which may deliver null.
                url = new ClientServiceUrl(string.Empty, string.Empty, string.Empty,
                                                     string.Empty, string.Empty, string.Empty,
                                                     string.Empty, string.Empty, string.Empty,
                                                     string.Empty, string.Empty);
                BrinovikTrace.Error(e.ToString());
            }
            cmd.AddData("ClientServiceUrl", url);
        }


        /// <summary>
        /// 获取服务器的地址。
        /// </summary>
        /// <returns></returns>
        private ClientServiceUrl GetClientServiceUrl2()
        {
            // Performs the same reads as GetClientServiceUrl but returns the object for
            // UpdateSystemConfig's refresh event instead of storing it on a command.
            ClientServiceUrl url = null;
            try
            {

                string ssoBlockAddress = string.Empty;
                string payBlockAddress = string.Empty;
                string subscribeBlockAddress = string.Empty;
                string ivrPayBlockAddress = string.Empty;
                string payUrlRedirectVisitStatServiceUrl = string.Empty;
                string ssoLoginServiceUrl = string.Empty;
                string payUrlAcquireServiceUrl = string.Empty;
                string subscribeQueryServiceUrl = string.Empty;
                string redirectLoginServiceUrl = string.Empty;
                string payCardBlockAddress = string.Empty;
                string payCardUrlAcquireServiceUrl = string.Empty;


                if (this._systemconfig.SystemConfig.BaseService != null && this._systemconfig.SystemConfig.BaseService.UrlRedirectVisitStatService != null)
                {
                    payUrlRedirectVisitStatServiceUrl = this._systemconfig.SystemConfig.BaseService.UrlRedirectVisitStatService.Url;
                }
                if (this._systemconfig.SystemConfig.Sso != null && this._systemconfig.SystemConfig.Sso.SsoLoginService != null)
                {
                    ssoLoginServiceUrl = this._systemconfig.SystemConfig.Sso.SsoLoginService.Url;
                }
                if (this._systemconfig.SystemConfig.PaySubscribe != null && this._systemconfig.SystemConfig.PaySubscribe.PayUrlAcquireService != null)
                {
                    payUrlAcquireServiceUrl = this._systemconfig.SystemConfig.PaySubscribe.PayUrlAcquireService.Url;
                }
                if (this._systemconfig.SystemConfig.PaySubscribe != null && this._systemconfig.SystemConfig.PaySubscribe.SubscribeService != null)
                {
                    subscribeQueryServiceUrl = this._systemconfig.SystemConfig.PaySubscribe.SubscribeService.Url;
                }
                if (this._systemconfig.SystemConfig.PaySubscribe != null && this._systemconfig.SystemConfig.PaySubscribe.IvrPayService != null)
                {
                    redirectLoginServiceUrl = this._systemconfig.SystemConfig.PaySubscribe.IvrPayService.Url;
                }
                if (this._systemconfig.SystemConfig.Sso != null && this._systemconfig.SystemConfig.Sso.SsoBlockAddress != null)
                {
                    ssoBlockAddress = this._systemconfig.SystemConfig.Sso.SsoBlockAddress.Url;
                }

                if (this._systemconfig.SystemConfig.PaySubscribe != null)
                {
                    if (this._systemconfig.SystemConfig.PaySubscribe.PayBlockAddress != null)
                    {
                        payBlockAddress = this._systemconfig.SystemConfig.PaySubscribe.PayBlockAddress.Url;
                    }
                    if (this._systemconfig.SystemConfig.PaySubscribe.SubscribeBlockAddress != null)
                    {
                        subscribeBlockAddress = this._systemconfig.SystemConfig.PaySubscribe.SubscribeBlockAddress.Url;
                    }
                    if (this._systemconfig.SystemConfig.PaySubscribe.IvrPayBlockAddress != null)
                    {
                        ivrPayBlockAddress = this._systemconfig.SystemConfig.PaySubscribe.IvrPayBlockAddress.Url;
                    }
                    if (this._systemconfig.SystemConfig.PaySubscribe.PayCardBlockAddress != null)
                    {
                        payCardBlockAddress = this._systemconfig.SystemConfig.PaySubscribe.PayCardBlockAddress.Url;
                    }
                    if (this._systemconfig.SystemConfig.PaySubscribe.PayCardUrlAcquireService != null)
                    {
                        payCardUrlAcquireServiceUrl = this._systemconfig.SystemConfig.PaySubscribe.PayCardUrlAcquireService.Url;
                    }
                }

                url = new ClientServiceUrl(ssoBlockAddress, payBlockAddress, subscribeBlockAddress,
                                         ivrPayBlockAddress, payCardBlockAddress, payUrlRedirectVisitStatServiceUrl,
                                         ssoLoginServiceUrl, payUrlAcquireServiceUrl, subscribeQueryServiceUrl,
                                         redirectLoginServiceUrl, payCardUrlAcquireServiceUrl);
            }
            catch (Exception e)
            {
                // Unlike GetClientServiceUrl, a failure here leaves url null, and the caller
                // receives that null after it is logged.
                BrinovikTrace.Error(e.ToString());
            }
            return url;
        }

        #endregion

        /// <summary>
        /// Loads the default configuration into the existing Result, so the caller must create that
        /// Result first. A missing default file is not an error: the Result keeps whatever it held,
        /// and CheckConfigFile fills in the sections afterwards.
        /// </summary>
        private void LoadDefaultFile()
        {
            Stream stream = null;
            try
            {
                {
                    // The prefix is joined by plain string concatenation, so
                    // DefaultSystemConfigPath has to end with its own separator.
                    string datapath = ClientStaticDefine.DefaultSystemConfigPath + "systemconfig.date";
                    // try load default
                    stream = FileUtil.GetDefaultDataFile(datapath);
                    if (stream != null)
                    {
                        this._systemconfig.Load(stream);
                        stream.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // Parse errors are only logged; the Initialize call that got here is not told of
                // them.
                BrinovikTrace.Error(e.ToString());
            }
            finally
            {
                // Closes the stream when Load threw before the inner Close; on success the stream
                // reaches Close a second time here.
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Dispatches the five registered commands and then completes the command. An exception in
        /// any branch is logged and skips Complete, so the caller gets no completion for that
        /// command. Unknown IDs fall to default and are completed with no data added.
        /// </summary>
        void ICommandHandler.Excute(AppCommand appCmd)
        {
            try
            {
                switch (appCmd.CommandID)
                {
                    case ClientCommandID.GET_CLIENTCONFIGDATE:
                        appCmd.AddData("systemconfig", _systemconfig.SystemConfig);
                        break;
                    case ClientCommandID.GETCLIENTSERVICEURL:
                        this.GetClientServiceUrl(appCmd);
                        break;
                    case ClientCommandID.GET_ONLINE_ALIVE_INERTVAL:
                        // The interval is stored as a string, so "30" becomes 30. A missing
                        // KeepAliveService, which can happen after a sync replaced UserIdentity,
                        // or a non-numeric value throws and ends in the catch below.
                        appCmd.AddData("interval", int.Parse(_systemconfig.SystemConfig.UserIdentity.KeepAliveService.Interval));
                        break;
                    case ClientCommandID.SYNC_SYSTEM_CONFIG:
                        this.SyncSystemConfig(appCmd);
                        break;
                    case ClientCommandID.GET_PAYTYPES:
                        // Copies each response PayType into the Common.PayType shape, mapping Desc
                        // to Description and keeping the collection's order.
                        List<Common.PayType> payTypes = new List<Common.PayType>();
                        // If this collection is null, the foreach throws and control lands in the
                        // catch below without completing the command.
                        PayTypeCollection types = this._systemconfig.SystemConfig.PayTypes.PayTypes;
                        foreach (Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response.PayType item in types)
                        {
                            Common.PayType paytype = new Common.PayType();
                            paytype.Name = item.Name;
                            paytype.DisplayName = item.DisplayName;
                            paytype.Description = item.Desc;
                            paytype.MaxAmount = item.MaxAmount;
                            payTypes.Add(paytype);
                        }
                        appCmd.AddData("payTypes", payTypes);
                        break;
                    default:
                        break;
                }

                // Reached only when the branch did not throw. SyncSystemConfig catches its own
                // errors, so a failed sync still completes here with code "0".
                appCmd.Complete();
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }
    }
}
