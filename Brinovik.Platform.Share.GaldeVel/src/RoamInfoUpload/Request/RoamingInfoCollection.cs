using System;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Request {
   #region RoamingInfoCollection

   /// <summary>
   /// RoamingInfo 节点集合对象
   /// </summary>
   [Serializable]
   public class RoamingInfoCollection : RoamingInfoCollectionBase {
       #region Constructors and Destructor

      /// <summary>
      /// Parameterless Constructor
      /// </summary>
      public RoamingInfoCollection() { }
      #endregion // Constructors and Destructor
   }
   #endregion // RoamingInfoCollection
}
