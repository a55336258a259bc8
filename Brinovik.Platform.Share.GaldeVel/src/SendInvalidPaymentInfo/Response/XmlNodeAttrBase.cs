/*
 * Abstract holder of the response attribute name "seq-no" as a constant; it can be created only
 * through a subclass, via its protected constructor.
 */
namespace Brinovik.Platform.Share.GaldeVel.SendInvalidPaymentInfo.Response
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeAttrBase.
	/// </summary>
	//------------------------------------------------------------------------------
	public abstract class XmlNodeAttrBase
	{
		public const string SeqNo = "seq-no";
		
		protected XmlNodeAttrBase()
		{
		}
	}
}
