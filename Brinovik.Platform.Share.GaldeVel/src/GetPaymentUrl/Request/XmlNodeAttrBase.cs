namespace Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Request
{

	/// <summary>
	/// Base class of a node attribute name constants.
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>
		/// region-code
		/// </summary>
		public const string RegionCode = "region-code";
		/// <summary>
		/// type
		/// </summary>
		public const string Type = "type";
		/// <summary>
		/// seq-no
		/// </summary>
		public const string SeqNo = "seq-no";
		/// <summary>
		/// amount
		/// </summary>
		public const string Amount = "amount";
		/// <summary>
		/// excess-disburse
		/// </summary>
		public const string ExcessDisburse = "excess-disburse";
		/// <summary>
		/// cpru
		/// </summary>
		public const string Cpru = "cpru";
	}
}
