/*
 * Attribute names for payment-result replies, as const strings usable as switch case labels when
 * matching parsed attributes.
 */
namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Response
{
    public abstract class XmlNodeAttrBase
    {
        public const string Code = "code";
        public const string SeqNo = "seq-no";
        public const string Amount = "amount";
        public const string State = "state";
        public const string Time = "time";
    }
}
