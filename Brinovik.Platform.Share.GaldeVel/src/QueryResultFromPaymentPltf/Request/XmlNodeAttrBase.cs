/*
 * Holds the XML attribute name "seq-no" as a compile-time constant; the protected constructor
 * leaves creation to subclasses.
 */
using Kumaraji.Xml.Stxd;


namespace Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Request
{
	public abstract class XmlNodeAttrBase
	{
		 public const string SeqNo = "seq-no";

		protected XmlNodeAttrBase()
		{
		}
    }
}
