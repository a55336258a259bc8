/*
 * Abstract holder of the response element names "result" and "subscription" as string constants;
 * only subclasses can be instantiated, through the protected constructor.
 */
namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionRelationByUser.Response
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeNameBase.
	/// </summary>
	//------------------------------------------------------------------------------
	public abstract class XmlNodeNameBase
	{
		public const string Result = "result";
		public const string Subscription = "subscription";
		
		protected XmlNodeNameBase()
		{
		}
	}
}
