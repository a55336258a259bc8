/*
 * Concrete subscription type for this request namespace; it adds no members and passes each
 * constructor's document and parent arguments unchanged to SubscriptionBase.
 */
using System;
using System.Xml.Serialization;
using Kumaraji.ObjectModel;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionInfoBySeqNo.Request
{
	[Serializable]
	public class Subscription: SubscriptionBase
	{
		#region Constructors

		public Subscription()
		{
		}
		public Subscription(IXmlDocument document): base(document)
		{
		}
		public Subscription(IXmlDocument document, IXmlNode parent): 
			base(document, parent)
		{
		}
		#endregion
	}
}
