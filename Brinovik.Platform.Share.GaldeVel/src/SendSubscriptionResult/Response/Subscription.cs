/*
 * Concrete subscription element for subscription-result responses; its constructors only forward
 * to SubscriptionBase, which does all the mapping.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendSubscriptionResult.Response
{
	[Serializable]
	public class Subscription : SubscriptionBase
	{		
		public Subscription()
		{
		}

		public Subscription(IXmlDocument document)
			: base(document)
		{
		}

		public Subscription(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
		
	}
}
