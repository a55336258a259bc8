/*
 * Serializable concrete subclass of SideWindowInfosBase. Its three constructors pass no arguments,
 * a document, or a document and parent node straight to the base.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
    [System.Serializable]
    public class SideWindowInfos : SideWindowInfosBase
    {

        public SideWindowInfos() : base() { }

        public SideWindowInfos(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) { }

        public SideWindowInfos(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) { }

    }
}
