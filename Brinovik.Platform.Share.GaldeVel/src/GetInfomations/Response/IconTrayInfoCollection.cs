/*
 * Concrete, serializable list of IconTrayInfo objects that adds no members to its base.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
    [Serializable]
    public class IconTrayInfoCollection : IconTrayInfoCollectionBase
    {
        #region IconTrayInfoCollection Ç÷ÇÃà⁄çsèàóù

        public IconTrayInfoCollection()
            : base()
        {
        }
        #endregion
    }
}
