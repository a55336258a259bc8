/*
 * String constants naming the XML elements of the system-config request. Because they are const,
 * each value is compiled into the code that uses it, so changing one means rebuilding callers in
 * other assemblies.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
	public abstract class XmlNodeNameBase
	{
		public const string Request = "request";
		public const string Client = "client";
		public const string SystemConfig = "system-config";
		public const string BaseService = "base-service";
		public const string PushingService = "pushing-service";
		public const string UserIdentity = "user-identity";
		public const string UserData = "user-data";
		public const string Sso = "sso";
		public const string PaySubscribe = "pay-subscribe";
		public const string PayTypes = "pay-types";
		public const string CooperatePlatforms = "cooperate-platforms";
	}
}
