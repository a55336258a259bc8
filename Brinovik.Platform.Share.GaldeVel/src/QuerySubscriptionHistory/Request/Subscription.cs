/*
 * Concrete <subscription> request node that adds no members; its three constructors forward an
 * optional owning document and parent node unchanged to SubscriptionBase.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Request
{
	/// <summary>
	/// XmlNode object: <subscription>
	/// </summary>
	[Serializable]
	public class Subscription : SubscriptionBase
	{
		public Subscription() : base() {}
		public Subscription( IXmlDocument document) : base(document) {}
		public Subscription( IXmlDocument document, IXmlNode parent) : base(document, parent) {}
	}
}
