namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    /// <summary>
    /// Concrete PayStatusQueryService. Each constructor only forwards to PayStatusQueryServiceBase.
    /// </summary>
    [System.Serializable]
    public class PayStatusQueryService : PayStatusQueryServiceBase
    {

        public PayStatusQueryService() : base() { }

        public PayStatusQueryService(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) { }

        public PayStatusQueryService(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) { }

    }
}
