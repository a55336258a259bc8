namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    /// <summary>
    /// Concrete AccountLogonService. Each constructor only forwards to AccountLogonServiceBase.
    /// </summary>
    [System.Serializable]
    public class AccountLogonService : AccountLogonServiceBase
    {

        public AccountLogonService() : base() { }

        public AccountLogonService(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) { }

        public AccountLogonService(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) { }

    }
}
