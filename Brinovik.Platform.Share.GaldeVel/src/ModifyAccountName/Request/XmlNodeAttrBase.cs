/*
 * Attribute names as constants; they equal the literals UserAccountBase reads and writes.
 */
namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountName.Request
{
	public abstract class XmlNodeAttrBase
	{
		public const string Name = "name";
		public const string Password = "password";
	}
}
