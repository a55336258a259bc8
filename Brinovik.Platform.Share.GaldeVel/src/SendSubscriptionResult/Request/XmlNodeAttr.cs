using System;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendSubscriptionResult.Request {
   #region XmlNodeAttr

   /// <summary>
   /// XmlNodeAttr 节点对象
   /// </summary>
   [Serializable]
   public class XmlNodeAttr : XmlNodeAttrBase {
       #region Constructors and Destructor

      /// <summary>
      /// Parameterless Constructor
      /// </summary>
      public XmlNodeAttr() { }
      #endregion // Constructors and Destructor
   }
   #endregion // XmlNodeAttr
}
