/*
 * Declares the seq-no attribute name as a constant on an abstract base, with a serializable
 * concrete subclass that adds only a parameterless constructor and inherits the constant.
 */
using System;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendSubscriptionResult.Response {
   public abstract class XmlNodeAttrBase {

      #region Static Public vars

      public const string SeqNo = "seq-no";
      #endregion // Static Public vars
   }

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
