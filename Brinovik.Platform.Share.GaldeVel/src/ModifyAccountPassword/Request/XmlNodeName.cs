/*
 * An abstract base holds the element-name constants "request" and "user-account", and a
 * serializable concrete subclass adds a public constructor.
 */
namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountPassword.Request
{
    public abstract class XmlNodeNameBase
    {
        public const string Request = "request";
        public const string UserAccount = "user-account";

        protected XmlNodeNameBase() { }
    }

    [System.Serializable]
    public class XmlNodeName : XmlNodeNameBase
    {

        public XmlNodeName() : base() { }

    }
}
