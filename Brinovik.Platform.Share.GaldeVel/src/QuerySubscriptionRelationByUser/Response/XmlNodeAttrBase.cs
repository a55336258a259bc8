/*
 * Abstract holder of the response attribute names "code" and "expired-time" as string constants;
 * only a subclass can be created, through the protected constructor.
 */
namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionRelationByUser.Response
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeAttrBase.
	/// </summary>
	//------------------------------------------------------------------------------
	public abstract class XmlNodeAttrBase
	{
		public const string Code = "code";
		public const string ExpiredTime = "expired-time";
		
		protected XmlNodeAttrBase()
		{
		}
	}
}
