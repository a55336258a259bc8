/*
 * Holds the element names "request" and "payment" as constants, reached through this type or the
 * concrete XmlNodeName subclass.
 */
using Kumaraji.Xml.Stxd;


namespace Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Request
{
	public abstract class XmlNodeNameBase
	{
		 public const string Request = "request";
		 public const string Payment = "payment";

		protected XmlNodeNameBase()
		{
		}
    }
}
