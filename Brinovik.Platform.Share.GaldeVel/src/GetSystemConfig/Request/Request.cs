namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
    /// <summary>
    /// Concrete Request. Each constructor only forwards to RequestBase.
    /// </summary>
    [System.Serializable]
    public class Request : RequestBase
    {

        public Request() : base() { }

        public Request(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) { }

        public Request(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) { }

    }
}
