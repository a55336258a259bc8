/*
 * Holds XML element names as string constants in one abstract class. Because they are const, each
 * value is compiled into any code that uses it.
 */
namespace Brinovik.Platform.Share.GaldeVel
{
	namespace GetSystemConfig
	{
		namespace Response
		{
			/// <summary>
			/// The class is abstract and its constructor is protected, so it is never instantiated
			/// directly; the constants are read through the type name.
			/// </summary>
			public abstract class XmlNodeNameBase
			{
				/// <summary>
				/// Const values are copied into callers at compile time, so changing one requires
				/// rebuilding every assembly that uses it.
				/// </summary>
				public const string Result = "result";
				public const string SystemConfig = "system-config";
				public const string BaseService = "base-service";
				public const string UpdateService = "update-service";
				public const string DefaultConfigService = "default-config-service";
				public const string ResourceService = "resource-service";
				public const string ErrorReportService = "error-report-service";
				public const string UrlRedirectVisitStatService = "url-redirect-visit-stat-service";
				public const string ValidateCodeAcquireService = "validate-code-acquire-service";
				/// <summary>
				/// Matches the default element name that PlatformStatBase writes when no name is
				/// given.
				/// </summary>
				public const string PlatformStat = "platform-stat";
				public const string PushingService = "pushing-service";
				public const string InfoPushingService = "info-pushing-service";
				public const string FuncPushingService = "func-pushing-service";
				public const string SimpleInfoPushingService = "simple-info-pushing-service";
				public const string UserIdentity = "user-identity";
				public const string KeepAliveService = "keep-alive-service";
				/// <summary>
				/// Unlike the other values, this one contains an upper-case letter. XML names
				/// compare case-sensitively, so documents must use exactly this spelling.
				/// </summary>
				public const string AccountLogoutService = "account-Logout-service";
				public const string AccountRegisterService = "account-register-service";
				public const string AccountCheckService = "account-check-service";
				public const string AccountLogonService = "account-logon-service";
				public const string AccountPasswordModifyService = "account-password-modify-service";
				public const string AccountPasswordRetrieveService = "account-password-retrieve-service";
				public const string AccountNameModifyService = "account-name-modify-service";
				public const string AccountPasswordSetService = "account-password-set-service";
				public const string AccountInfoQueryService = "account-info-query-service";
				public const string UserData = "user-data";
				public const string AccountModifyService = "account-modify-service";
				public const string RoamingInfoDownloadService = "roaming-info-download-service";
				public const string RoamingInfoUploadService = "roaming-info-upload-service";
				public const string Sso = "sso";
				public const string SsoLoginService = "sso-login-service";
				public const string ShareCredentialAcquireService = "share-credential-acquire-service";
				public const string SsoBlockAddress = "sso-block-address";
				public const string PaySubscribe = "pay-subscribe";
				public const string PayUrlAcquireService = "pay-url-acquire-service";
				public const string PayStatusQueryService = "pay-status-query-service";
				public const string PayHistoryQueryService = "pay-history-query-service";
				public const string SubscribeService = "subscribe-service";
				public const string SubscribeSeqNoQueryService = "subscribe-seq-no-query-service";
				public const string SubscribeHistoryService = "subscribe-history-service";
				/// <summary>
				/// Matches the default element name used by ProdDescQueryServiceBase.
				/// </summary>
				public const string ProdDescQueryService = "prod-desc-query-service";
				public const string IvrPayService = "ivr-pay-service";
				public const string SubscribeRelationQueryService = "subscribe-relation-query-service";
				public const string PayBlockAddress = "pay-block-address";
				public const string SubscribeBlockAddress = "subscribe-block-address";
				public const string IvrPayBlockAddress = "ivr-pay-block-address";
				public const string PayCardBlockAddress = "pay-card-block-address";
				public const string PayCardUrlAcquireService = "pay-card-url-acquire-service";
				/// <summary>
				/// PayTypes and PayType, like CooperatePlatforms and Platform, pair a plural name
				/// with a singular one.
				/// </summary>
				public const string PayTypes = "pay-types";
				public const string PayType = "pay-type";
				public const string CooperatePlatforms = "cooperate-platforms";
				public const string Platform = "platform";

				/// <summary>
				/// Protected, so only subclasses can construct it. A subclass can add names and
				/// still reach these through inheritance.
				/// </summary>
				protected XmlNodeNameBase()
				{
				}
			}
		}
	}
}
