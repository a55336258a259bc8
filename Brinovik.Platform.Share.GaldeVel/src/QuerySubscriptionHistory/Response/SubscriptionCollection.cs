using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Response
{
	/// <summary>
	/// Represents the strong-typed collection schema element mapping.
	/// </summary>
	[Serializable]
	public class SubscriptionCollection : SubscriptionCollectionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SubscriptionCollection"/> class.
		/// </summary>
		public SubscriptionCollection()
		{
		}
	}
}
