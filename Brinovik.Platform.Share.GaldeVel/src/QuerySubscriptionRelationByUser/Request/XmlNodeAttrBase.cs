/*
 * Abstract holder of the attribute names "user-account" and "prod-code" as constants for the
 * subscription-relation query request; only subclasses can be created.
 */
namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionRelationByUser.Request
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeAttrBase.
	/// </summary>
	//------------------------------------------------------------------------------
	public abstract class XmlNodeAttrBase
	{
		public const string UserAccount = "user-account";
		public const string ProdCode = "prod-code";
		
		protected XmlNodeAttrBase()
		{
		}
	}
}
