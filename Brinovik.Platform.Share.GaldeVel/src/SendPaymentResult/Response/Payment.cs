/*
 * Payment is a concrete type with no members of its own; each constructor passes its arguments on
 * to PaymentBase.
 */
namespace Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Response
{
	#region using...

	using System;
    using Kumaraji.Xml.Stxd;

    #endregion

	[Serializable()]
    public class Payment : PaymentBase
    {

        public Payment() {}
        public Payment(IXmlDocument document) : base(document) {}
        public Payment(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
	}
}
