using Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Response;
using Kumaraji.Xml.Stxd;
using System;
// Same reply as QueryPaymentResult (code, and a payment with seq-no/amount/state/time): one base serves both.
using ResultBase = Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Response.ResultBase;

namespace Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Response
{
	/// <summary>
	/// Concrete payment platform result; each constructor only forwards to ResultBase.
	/// </summary>
	[Serializable]
	public class Result : ResultBase
	{
		public Result()
			: base()
		{
		}

		public Result(IXmlDocument document)
			: base(document)
		{
		}

		public Result(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
	}
}
