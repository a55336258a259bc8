/*
 * Holds the element names result and subscription as compile-time constants for the
 * subscription-result response.
 */
namespace Brinovik.Platform.Share.GaldeVel.SendSubscriptionResult.Response
{
	//配置文件中的节点名，只考虑大小写
	//**************************************
	public abstract class XmlNodeNameBase
	{
		public const string Result = "result";
		public const string Subscription = "subscription";
	};
}
