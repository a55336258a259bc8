/*
 * Abstract list of Payment objects for the payment-history response, adding nothing to List.
 */
using System;
using System.Collections.Generic;

using Kumaraji.Xml.Stxd;
using Kumaraji.Xml.Stxd.Builder;


namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Response
{
	[Serializable]
	public abstract class PaymentCollectionBase : List<Payment>
	{
	};
}
