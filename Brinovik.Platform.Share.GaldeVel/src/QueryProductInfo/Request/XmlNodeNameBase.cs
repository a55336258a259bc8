namespace Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Request
{
	/// <summary>
	/// Element names of the request, spelled as in the XML.
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		public const string Request = "request";
		public const string Product = "product";
	}
}
