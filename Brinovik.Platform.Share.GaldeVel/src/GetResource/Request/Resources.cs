/*
 * Concrete Resources type adding nothing to ResourcesBase; the three constructors forward any
 * document and parent to the base.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetResource.Request {
    [Serializable]
    public class Resources : ResourcesBase {
        #region Constructors

        public Resources() : base() {}

        public Resources(IXmlDocument document) : base(document) {}

        public Resources(IXmlDocument document, IXmlNode parent) : base(document, parent) {}

        #endregion
    }
}
