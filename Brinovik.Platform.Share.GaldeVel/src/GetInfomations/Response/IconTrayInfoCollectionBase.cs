/*
 * Abstract base that is just a List of IconTrayInfo; adding, ordering and lookup all come from
 * List.
 */
using System;
using System.Collections.Generic;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
    [Serializable]
    public abstract class IconTrayInfoCollectionBase : List<IconTrayInfo>
    {
        #region IconTrayInfoCollectionBase ÇÃÇ‹Ç∆Ç›åˆí†ñÒåæ

        protected IconTrayInfoCollectionBase()
        {
        }
        #endregion
    }
}
