/*
 * Concrete RoamingInfos type adding nothing to RoamingInfosBase; each constructor forwards the
 * document and parent it gets to the base constructor.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response {
    [Serializable]
    public class RoamingInfos : RoamingInfosBase {
        #region Constructors

        public RoamingInfos() : base() {}

        public RoamingInfos(IXmlDocument document) : base(document) {}

        public RoamingInfos(IXmlDocument document, IXmlNode parent) : base(document, parent) {}

        #endregion
    }
}
