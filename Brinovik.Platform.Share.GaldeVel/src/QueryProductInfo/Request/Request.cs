/*
 * Concrete subclass of RequestBase for product-info queries, adding no members; each constructor
 * forwards its document and parent arguments, when given, to the base.
 */
using Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Request;
using Kumaraji.Xml.Stxd;
using System;

namespace Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Request
{
    [Serializable]
    public class Request : RequestBase
    {
        public Request()
            : base()
        {
        }

        public Request(IXmlDocument document)
            : base(document)
        {
        }

        public Request(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        {
        }
    }
}
