/*
 * Concrete subclass of RequestBase with no members of its own; each constructor passes its
 * document and parent arguments, when given, unchanged to the base.
 */
using Brinovik.Platform.Share.GaldeVel.PlatformOrientedAuth.Request;
using Kumaraji.Xml.Stxd;
using System;

namespace Brinovik.Platform.Share.GaldeVel.PlatformOrientedAuth.Request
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
