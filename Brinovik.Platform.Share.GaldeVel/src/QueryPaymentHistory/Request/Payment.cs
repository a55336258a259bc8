/*
 * Concrete payment element for the payment-history request; its constructors forward document and
 * parent to PaymentBase unchanged.
 */
using System;

using Kumaraji.Xml.Stxd;

using Brinovik.Platform.Share;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Request
{
	[Serializable]
	public class Payment : PaymentBase
	{
		public Payment()
			: base()
		{
		}

		public Payment(IXmlDocument document)
			: base(document)
		{
		}

		public Payment(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}

	};
}
