/*
 * String constants for element names (result, payment) and attribute names (code, url), each set
 * kept in an abstract base class with an empty serializable subclass that inherits them.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Response {
    public abstract class XmlNodeNameBase {
        public const string Result="result";
        public const string Payment="payment";
    }
    #region Subsidiary Nodes
    [Serializable()]
    public class XmlNodeName:XmlNodeNameBase{}
    #endregion

}
namespace Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Response {
    public abstract class XmlNodeAttrBase {
        public const string Code="code";
        public const string Url="url";
    }
    #region Subsidiary Nodes
    [Serializable()]
    public class XmlNodeAttr:XmlNodeAttrBase{}
    #endregion

}
