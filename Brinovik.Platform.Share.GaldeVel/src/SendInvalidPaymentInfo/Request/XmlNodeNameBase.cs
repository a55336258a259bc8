/*
 * Holds XML element name constants, "request" and "error", for invalid-payment-info requests.
 */
namespace Brinovik.Platform.Share.GaldeVel.SendInvalidPaymentInfo.Request
{
	public abstract class XmlNodeNameBase
	{
		public const string Request = "request";
		public const string Error = "error";
		protected XmlNodeNameBase(){}
	}
}
