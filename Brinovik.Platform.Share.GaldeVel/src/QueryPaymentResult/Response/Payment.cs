/*
 * A concrete serializable type that adds no members; each of its three constructors forwards its
 * arguments to the matching PaymentBase constructor.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Response {
    //QueryPaymentResult->Response
    [Serializable()]
    public class Payment:Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Response.PaymentBase{
		public Payment():base() { }
		public Payment(Kumaraji.Xml.Stxd.IXmlDocument document):base(document) { }
		public Payment(Kumaraji.Xml.Stxd.IXmlDocument document,Kumaraji.Xml.Stxd.IXmlNode parent):base(document,parent) { }
    }
}
