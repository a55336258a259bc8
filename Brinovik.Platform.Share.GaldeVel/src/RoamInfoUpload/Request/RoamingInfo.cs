namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Request
{
    /// <summary>
    /// Concrete RoamingInfo. Each constructor only forwards to RoamingInfoBase.
    /// </summary>
    [System.Serializable]
    public class RoamingInfo : RoamingInfoBase
    {

        public RoamingInfo() : base() { }

        public RoamingInfo(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) { }

        public RoamingInfo(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) { }

    }
}
