/*
 * Exposes the seq-no attribute name as a constant on an abstract base and adds a concrete
 * serializable subclass whose only member is a parameterless constructor, so the constant can be
 * reached through either type.
 */
using System;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Response {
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
