/*
 * Instantiable subscription entry, since SubscriptionBase is abstract; it adds no members and only
 * forwards document and parent to the base.
 */
using System;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Response {
    [Serializable]
    public class Subscription: SubscriptionBase {
        public Subscription() { }
        public Subscription(IXmlDocument document) : base(document) { }
        public Subscription(IXmlDocument document, IXmlNode parent)
                : base(document, parent) { }
    }
}
