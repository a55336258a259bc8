/*
 * Concrete client element for the payment-URL request; each constructor hands its document and
 * parent straight to ClientBase.
 */
using System;

using Kumaraji.Xml.Stxd;

using Brinovik.Platform.Share;

namespace Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Request
{
	[Serializable]
	public class Client : ClientBase
	{
		public Client()
			: base()
		{
		}

		public Client(IXmlDocument document)
			: base(document)
		{
		}

		public Client(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}

	};
}
