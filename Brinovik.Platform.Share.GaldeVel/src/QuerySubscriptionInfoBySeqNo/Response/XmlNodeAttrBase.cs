/*
 * Gathers nine XML attribute names as string constants, from "code" to "payment-type"; each value
 * is the hyphenated lower-case form of its constant's name, such as ProdCount giving "prod-count".
 */
using Kumaraji.Xml.Stxd;


namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionInfoBySeqNo.Response
{
	public abstract class XmlNodeAttrBase
	{
		 public const string Code = "code";
		 public const string UserAccount = "user-account";
		 public const string ProdCode = "prod-code";
		 public const string ProdCount = "prod-count";
		 public const string SeqNo = "seq-no";
		 public const string ProdPrice = "prod-price";
		 public const string State = "state";
		 public const string PaymentTime = "payment-time";
		 public const string PaymentType = "payment-type";

		protected XmlNodeAttrBase()
		{
		}
    }
}
