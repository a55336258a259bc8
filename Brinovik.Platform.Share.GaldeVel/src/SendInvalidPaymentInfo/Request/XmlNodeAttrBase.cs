/*
 * Holds the attribute names of invalid-payment-info request elements as string constants, such as
 * "seq-no" and "payment-type".
 */
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendInvalidPaymentInfo.Request
{
	public abstract class XmlNodeAttrBase
	{
		#region XmlNodeAttr define

		public const string Code = "code";
		public const string SeqNo = "seq-no";
		public const string PaymentType = "payment-type";
		public const string Amount = "amount";
		public const string ExcessDisburse = "excess-disburse";
		public const string Time = "time";

		#endregion
	}
}
