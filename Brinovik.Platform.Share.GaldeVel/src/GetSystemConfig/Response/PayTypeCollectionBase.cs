/*
 * Gives a serializable abstract base for a list of PayType items, adding only a protected
 * constructor to List<PayType>.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
    using System;
    using System.Collections.Generic;
    using Kumaraji.Xml.Stxd;
    
    // 支付方式集合 XML格式对像
    [Serializable()]
    public abstract class PayTypeCollectionBase : List<PayType> {
        protected PayTypeCollectionBase() {
        }
    }
}
