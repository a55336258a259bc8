namespace Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Request
{
	/// <summary>
	/// Defines the attribute name.
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>
		/// Defines the seq-no.
		/// </summary>
		public const string SeqNo = "seq-no";

		/// <summary>
		/// Defines the amount.
		/// </summary>
		public const string Amount = "amount";

		/// <summary>
		/// Defines the state.
		/// </summary>
		public const string State = "state";

		/// <summary>
		/// Defines the time.
		/// </summary>
		public const string Time = "time";
	}
}
