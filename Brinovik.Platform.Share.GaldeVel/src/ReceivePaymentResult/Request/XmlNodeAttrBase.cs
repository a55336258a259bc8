/*
 * Abstract holder of the four attribute names "seq-no", "amount", "state" and "time" as constants
 * for the payment-result request; only subclasses can be created.
 */
namespace Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Request
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeAttrBase.
	/// </summary>
	//------------------------------------------------------------------------------
	public abstract class XmlNodeAttrBase
	{
		public const string SeqNo = "seq-no";
		public const string Amount = "amount";
		public const string State = "state";
		public const string Time = "time";
		
		protected XmlNodeAttrBase()
		{
		}
	}
}
