namespace Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Request
{
	/// <summary>
	/// Names to identify attributes when load attributes from xml files.
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		public const string CoopPltfDomain = "coop-pltf-domain";
		public const string ProdCode = "prod-code";
	}
}
