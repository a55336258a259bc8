using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Response
{
	/// <summary>
	/// Provide implementation for <see cref="XmlNodeName" /> class.
	/// </summary>
	/// <remarks>Do not modify this class.</remarks>
	public abstract class XmlNodeNameBase
	{

		/// <summary>
		/// Node: "result"
		/// </summary>
		public const string Result = "result";

		/// <summary>
		/// Node: "subscriptions"
		/// </summary>
		public const string Subscriptions = "subscriptions";

		/// <summary>
		/// Node: "subscription"
		/// </summary>
		public const string Subscription = "subscription";

        /// <summary>
        /// Constructor
        /// </summary>
        protected XmlNodeNameBase() { }
	}
}
