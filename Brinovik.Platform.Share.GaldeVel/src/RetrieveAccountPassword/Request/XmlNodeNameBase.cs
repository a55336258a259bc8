/*
 * String constants for the request and user-account element names.
 */
namespace Brinovik.Platform.Share.GaldeVel.RetrieveAccountPassword.Request
{
	public abstract class XmlNodeNameBase
	{
		public const string Request = "request";
		public const string UserAccount = "user-account";
	}
}
