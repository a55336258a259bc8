/*
 * String constants naming XML attributes, so that code can refer to them without repeating the
 * literals.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
	public abstract class XmlNodeAttrBase
	{
		public const string EditionType = "edition-type";
		public const string Version = "version";
		public const string Region = "region";
		public const string EndpointId = "endpoint-id";
	}
}
