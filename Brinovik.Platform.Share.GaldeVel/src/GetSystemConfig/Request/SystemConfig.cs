namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
    /// <summary>
    /// Concrete SystemConfig. Each constructor only forwards to SystemConfigBase.
    /// </summary>
    [System.Serializable]
    public class SystemConfig : SystemConfigBase
    {

        public SystemConfig() : base() { }

        public SystemConfig(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) { }

        public SystemConfig(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) { }

    }
}
