/*
 * Element names for subscription-URL response nodes, held as string constants.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Response
{
	public abstract class XmlNodeNameBase
	{
		public const string Result = "result";
		public const string Subscription = "subscription";
	}
}
