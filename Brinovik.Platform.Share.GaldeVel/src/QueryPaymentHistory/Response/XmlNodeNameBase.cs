/*
 * Declares the element names (result, payments, payment) and the attribute names used by
 * payment-history responses as string constants, so reading and writing code share one spelling
 * each, such as seq-no and coop-pltf-domain.
 */
namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Response {
    public abstract class XmlNodeNameBase {
        public const string Result="result";
        public const string Payments="payments";
        public const string Payment="payment";
    }

}
namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Response {
    public abstract class XmlNodeAttrBase {
        public const string Code="code";
        public const string SeqNo="seq-no";
        public const string Time="time";
        public const string Amount="amount";
        public const string Type="type";
        public const string State="state";
        public const string CoopPltfDomain="coop-pltf-domain";
        public const string CoopPltfName="coop-pltf-name";
    }

}
