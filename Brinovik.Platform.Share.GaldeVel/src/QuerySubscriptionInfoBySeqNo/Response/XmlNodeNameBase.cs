/*
 * Holds the element names "result" and "subscription" as constants; being abstract, the type
 * itself is never instantiated.
 */
using Kumaraji.Xml.Stxd;


namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionInfoBySeqNo.Response
{
	public abstract class XmlNodeNameBase
	{
		 public const string Result = "result";
		 public const string Subscription = "subscription";

		protected XmlNodeNameBase()
		{
		}
    }
}
