/*
 * Hyphenated XML attribute names for product-info replies, kept as constants so readers and
 * writers share one spelling.
 */
namespace Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Response
{
	public abstract class XmlNodeAttrBase
	{
		public const string Code = "code";
		public const string PltfDesc = "pltf-desc";
		public const string ProdName = "prod-name";
		public const string ProdPrice = "prod-price";
		public const string ProdDesc = "prod-desc";
		public const string ExpiredTime = "expired-time";
	}
}
