/*
 * Serializable concrete subclass of SideWindowInfoCollectionBase that exposes only a public
 * parameterless constructor.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
    [System.Serializable]
    public class SideWindowInfoCollection : SideWindowInfoCollectionBase
    {

        public SideWindowInfoCollection() : base() { }

    }
}
