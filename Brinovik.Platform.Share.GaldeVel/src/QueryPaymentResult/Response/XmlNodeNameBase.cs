/*
 * Element names used in payment-result replies, kept as string constants.
 */
namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Response
{
    public abstract class XmlNodeNameBase
    {
        public const string Result = "result";
        public const string Payment = "payment";
    }
}
