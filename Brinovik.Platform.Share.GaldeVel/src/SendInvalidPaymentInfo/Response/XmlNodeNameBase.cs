/*
 * Abstract holder of the response element names "result" and "payment" as string constants, so
 * code can refer to them by name; only subclasses can be created.
 */
namespace Brinovik.Platform.Share.GaldeVel.SendInvalidPaymentInfo.Response
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeNameBase.
	/// </summary>
	//------------------------------------------------------------------------------
	public abstract class XmlNodeNameBase
	{
		public const string Result = "result";
		public const string Payment = "payment";
		
		protected XmlNodeNameBase()
		{
		}
	}
}
