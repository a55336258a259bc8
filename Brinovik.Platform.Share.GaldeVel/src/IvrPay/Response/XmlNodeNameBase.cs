/*
 * Holds three IvrPay response element names as string constants.
 */
namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Response
{
	public abstract class XmlNodeNameBase
	{
		public const string Result = "result";
		public const string Payment = "payment";
		public const string Ivr = "ivr";
	}
}
