/*
 * Concrete Resource type with no members of its own; its constructors forward any document and
 * parent to ResourceBase.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetResource.Request {
    [Serializable]
    public class Resource : ResourceBase {
        #region Constructors

        public Resource() : base() {}

        public Resource(IXmlDocument document) : base(document) {}

        public Resource(IXmlDocument document, IXmlNode parent) : base(document, parent) {}

        #endregion
    }
}
