/*
 * Concrete PaymentsBase subclass; ResultBase creates one per payments child it reads, passing its
 * own document and itself as parent.
 */
using Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Response;
using Kumaraji.Xml.Stxd;
using System;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Response
{
	[Serializable]
	public class Payments : PaymentsBase
	{
		public Payments() : base()
		{
		}

		public Payments(IXmlDocument document) : base(document)
		{
		}

		public Payments(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
