using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Request
{
	/// <summary>
	///   Represents the &lt;subscription&gt; XML node.
	/// </summary>
	[Serializable]
	public class Subscription : SubscriptionBase
	{
		/// <summary>
		///   Constructor.
		/// </summary>
		public Subscription()
		{
		}
		/// <summary>
		///   Constructor.  Assign document.
		/// </summary>
		/// <param name="document">The container node document.</param>
		public Subscription(IXmlDocument document) : base(document)
		{
		}
		/// <summary>
		///   Constructor.  Assign document and parent.
		/// </summary>
		/// <param name="document">The container node document.</param>
		/// <param name="parent">The parent node.</param>
		public Subscription(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
