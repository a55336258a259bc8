/*
 * Holds the response attribute-name constant "seq-no" for payment-result XML.
 */
namespace Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Response
{
	public abstract class XmlNodeAttrBase
	{
		public const string SeqNo = "seq-no";
		protected XmlNodeAttrBase(){}
	}
}
