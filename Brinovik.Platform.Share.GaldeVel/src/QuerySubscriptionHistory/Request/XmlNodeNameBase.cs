/*
 * Defines string constants for the request and subscription element names and the start-time and
 * end-time attribute names of this request.
 */
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Request {
   public abstract class XmlNodeNameBase {

      #region Static Public vars

      public const string Request      = "request";
      public const string Subscription = "subscription";
      #endregion // Static Public vars
   }

   public abstract class XmlNodeAttrBase {

      #region Static Public vars

      public const string StartTime = "start-time";
      public const string EndTime   = "end-time";
      #endregion // Static Public vars
   }
}
