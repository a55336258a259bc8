/*
 * Serializable concrete request type. Its three constructors forward nothing, a document, or a
 * document and parent to RequestBase.
 */
namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request
{
    [System.Serializable]
    public class Request : RequestBase
    {

        public Request() : base() { }

        public Request(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) { }

        public Request(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) { }

    }
}
