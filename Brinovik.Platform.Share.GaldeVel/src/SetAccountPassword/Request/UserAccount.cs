/*
 * Serializable concrete subclass of UserAccountBase. Its constructors forward no arguments, a
 * document, or a document and parent.
 */
namespace Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Request
{
    [System.Serializable]
    public class UserAccount : UserAccountBase
    {

        public UserAccount() : base() { }

        public UserAccount(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) { }

        public UserAccount(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) { }

    }
}
