namespace Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Request
{

	/// <summary>
	/// Base class of a node name constants.
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>
		/// request
		/// </summary>
		public const string Request = "request";
		/// <summary>
		/// client
		/// </summary>
		public const string Client = "client";
		/// <summary>
		/// payment
		/// </summary>
		public const string Payment = "payment";
	}
}
