/*
 * String constants holding the old-password and new-password attribute names.
 */
namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountPassword.Request
{
	public abstract class XmlNodeAttrBase
	{
		public const string OldPassword = "old-password";
		public const string NewPassword = "new-password";
	}
}
