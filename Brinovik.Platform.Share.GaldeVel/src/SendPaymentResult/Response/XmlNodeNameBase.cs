/*
 * Holds the response element-name constants "result" and "payment" for payment-result XML.
 */
namespace Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Response
{
	public abstract class XmlNodeNameBase
	{
		public const string Result = "result";
		public const string Payment = "payment";
		protected XmlNodeNameBase(){}
	}
}
