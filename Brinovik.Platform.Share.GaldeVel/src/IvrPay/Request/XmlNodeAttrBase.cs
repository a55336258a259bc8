/*
 * Attribute names for IvrPay request XML held as string constants; abstract with a protected
 * constructor, so it serves only as a base class.
 */
namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Request {

	public abstract class XmlNodeAttrBase {
		public const string SeqNo = "seq-no";
		public const string Amount = "amount";
		public const string ExcessDisburse = "excess-disburse";
		public const string Code = "code";
		public const string Src = "src";
		public const string Value = "value";
		protected XmlNodeAttrBase() {
		} // End Constructor
	} // End Class
} // End Namespace
