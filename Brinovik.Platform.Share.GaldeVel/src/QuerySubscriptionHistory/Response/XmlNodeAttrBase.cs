using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Response
{
	/// <summary>
	/// Provide implementation for <see cref="XmlNodeAttr" /> class.
	/// </summary>
	/// <remarks>Do not modify this class.</remarks>
	public abstract class XmlNodeAttrBase
	{

		/// <summary>
		/// Attribute: "code"
		/// </summary>
		public const string Code = "code";

		/// <summary>
		/// Attribute: "seq-no"
		/// </summary>
		public const string SeqNo = "seq-no";

		/// <summary>
		/// Attribute: "prod-code"
		/// </summary>
		public const string ProdCode = "prod-code";

		/// <summary>
		/// Attribute: "prod-price"
		/// </summary>
		public const string ProdPrice = "prod-price";

		/// <summary>
		/// Attribute: "prod-count"
		/// </summary>
		public const string ProdCount = "prod-count";

		/// <summary>
		/// Attribute: "payment-time"
		/// </summary>
		public const string PaymentTime = "payment-time";

		/// <summary>
		/// Attribute: "payment-type"
		/// </summary>
		public const string PaymentType = "payment-type";

		/// <summary>
		/// Attribute: "payment-amount"
		/// </summary>
		public const string PaymentAmount = "payment-amount";

		/// <summary>
		/// Attribute: "coop-pltf-domain"
		/// </summary>
		public const string CoopPltfDomain = "coop-pltf-domain";

		/// <summary>
		/// Attribute: "coop-pltf-name"
		/// </summary>
		public const string CoopPltfName = "coop-pltf-name";

		/// <summary>
		/// Attribute: "expired-time"
		/// </summary>
		public const string ExpiredTime = "expired-time";

        /// <summary>
        /// Constructor
        /// </summary>
        protected XmlNodeAttrBase() { }
	}
}
