/*
 * Element names for IvrPay request XML kept as string constants, in a class that can only be
 * inherited, never instantiated.
 */
namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Request {

	public abstract class XmlNodeNameBase {
		public const string Request = "request";
		public const string Payment = "payment";
		public const string Ivr = "ivr";
		public const string ValidateCode = "validate-code";
		protected XmlNodeNameBase() {
		} // End Constructor
	} // End Class
} // End Namespace
