namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
    /// <summary>
    /// Concrete IconTrayInfos. Each constructor only forwards to IconTrayInfosBase.
    /// </summary>
    [System.Serializable]
    public class IconTrayInfos : IconTrayInfosBase
    {

        public IconTrayInfos() : base() { }

        public IconTrayInfos(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) { }

        public IconTrayInfos(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) { }

    }
}
