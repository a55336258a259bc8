/*
 * Serializable concrete response subclass of UserAccountBase. Its constructors forward nothing, a
 * document, or a document and parent.
 */
namespace Brinovik.Platform.Share.GaldeVel.UpdateAccount.Response
{
    [System.Serializable]
    public class UserAccount : UserAccountBase
    {

        public UserAccount() : base() { }

        public UserAccount(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) { }

        public UserAccount(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) { }

    }
}
