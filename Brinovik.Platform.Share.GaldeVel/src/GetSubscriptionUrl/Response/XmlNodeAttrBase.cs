/*
 * XML attribute names for subscription-URL responses; SubscriptionBase matches and writes Url.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Response
{
	public abstract class XmlNodeAttrBase
	{
		public const string Code = "code";
		public const string Url = "url";
	}
}
