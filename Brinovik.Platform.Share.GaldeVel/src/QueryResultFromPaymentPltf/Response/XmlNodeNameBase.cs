/*
 * Holds the element names "result" and "payment" and the attribute names of this response as
 * string constants, so parsing and writing code can share one spelling of each.
 */
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Response {
   public abstract class XmlNodeNameBase {

      #region Static Public vars

      public const string Result  = "result";
      public const string Payment = "payment";
      #endregion // Static Public vars
   }

   public abstract class XmlNodeAttrBase {

      #region Static Public vars

      public const string Code    = "code";
      public const string SeqNo   = "seq-no";
      public const string Amount  = "amount";
      public const string State   = "state";
      public const string Time    = "time";
      #endregion // Static Public vars
   }
}
