/*
 * Concrete subclass of UserAccountBase that adds no members; the three constructors pass nothing,
 * a document, or a document and parent node on to the base.
 */
using Brinovik.Platform.Share.GaldeVel.PlatformOrientedAuth.Request;
using Kumaraji.Xml.Stxd;
using System;

namespace Brinovik.Platform.Share.GaldeVel.PlatformOrientedAuth.Request
{
    [Serializable]
    public class UserAccount : UserAccountBase
    {
        public UserAccount()
            : base()
        {
        }

        public UserAccount(IXmlDocument document)
            : base(document)
        {
        }

        public UserAccount(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        {
        }
    }
}
