namespace Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Request
{
    /// <summary>
    /// Defines the node name.
    /// </summary>
    public abstract class XmlNodeNameBase
    {
        /// <summary>
        /// Defines the request.
        /// </summary>
        public const string Request = "request";

		/// <summary>
		/// Defines the payment.
		/// </summary>
		public const string Payment = "payment";
    }
}
