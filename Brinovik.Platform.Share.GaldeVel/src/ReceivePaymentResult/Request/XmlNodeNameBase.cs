namespace Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Request
{
	/// <summary>
	/// <para>A constant data table class of static string for XML node name.</para>
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>
		/// <para>TagName: request</para>
		/// </summary>
		public const string Request = "request";
		/// <summary>
		/// <para>TagName: payment</para>
		/// </summary>
		public const string Payment = "payment";
	}
}
