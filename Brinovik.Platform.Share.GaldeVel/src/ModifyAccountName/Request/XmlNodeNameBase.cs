/*
 * Element names; user-account equals the default name UserAccountBase writes.
 */
namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountName.Request
{
	public abstract class XmlNodeNameBase
	{
		public const string Request = "request";
		public const string UserAccount = "user-account";
	}
}
