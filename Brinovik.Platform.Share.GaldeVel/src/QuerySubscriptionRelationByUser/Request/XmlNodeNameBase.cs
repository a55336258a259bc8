/*
 * Abstract holder of the element names "request" and "subscription" as constants for the
 * subscription-relation query request; only subclasses can be created.
 */
namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionRelationByUser.Request
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeNameBase.
	/// </summary>
	//------------------------------------------------------------------------------
	public abstract class XmlNodeNameBase
	{
		public const string Request = "request";
		public const string Subscription = "subscription";
		
		protected XmlNodeNameBase()
		{
		}
	}
}
