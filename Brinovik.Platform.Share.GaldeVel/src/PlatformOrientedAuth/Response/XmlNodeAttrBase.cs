namespace Brinovik.Platform.Share.GaldeVel.PlatformOrientedAuth.Response {

	/// <summary>
	/// Attribute name that carries the authentication result code.
	/// </summary>
	public abstract class XmlNodeAttrBase {
		public const string Code = "code";
		protected XmlNodeAttrBase() {
		} // End Constructor
	} // End Class
} // End Namespace
