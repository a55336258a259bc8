/*
 * Serializable concrete subclass of XmlNodeAttrBase that adds only a public parameterless
 * constructor.
 */
namespace Brinovik.Platform.Share.GaldeVel.UpdateAccount.Response
{
    [System.Serializable]
    public class XmlNodeAttr : XmlNodeAttrBase
    {

        public XmlNodeAttr() : base() { }

    }
}
