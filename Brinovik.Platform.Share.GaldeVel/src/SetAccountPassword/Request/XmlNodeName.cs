/*
 * Serializable concrete subclass of XmlNodeNameBase that adds only a public parameterless
 * constructor.
 */
namespace Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Request
{
    [System.Serializable]
    public class XmlNodeName : XmlNodeNameBase
    {

        public XmlNodeName() : base() { }

    }
}
