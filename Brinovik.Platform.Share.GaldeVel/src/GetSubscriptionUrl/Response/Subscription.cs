/*
 * Makes the abstract SubscriptionBase instantiable; it parses and writes a subscription element's
 * url attribute, and each constructor hands its arguments unchanged to the matching base
 * constructor.
 */
using Kumaraji.Xml.Stxd;
using System;

namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Response
{
    /// <summary>
    /// 订阅地址
    /// </summary>
    [Serializable]
    public class Subscription : SubscriptionBase
    {
        public Subscription()
            : base()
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
