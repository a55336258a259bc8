namespace Brinovik.Platform.Share.GaldeVel.PlatformOrientedAuth.Response {

	/// <summary>
	/// Element name for the PlatformOrientedAuth response, matched case-sensitively.
	/// </summary>
	public abstract class XmlNodeNameBase {
		public const string Result = "result";
		protected XmlNodeNameBase() {
		} // End Constructor
	} // End Class
} // End Namespace
