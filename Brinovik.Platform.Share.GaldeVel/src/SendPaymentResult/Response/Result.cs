/*
 * Concrete payment-result element; its constructors only forward to ResultBase, which does all the
 * mapping.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Response
{
	[Serializable]
	public class Result : ResultBase
	{		
		public Result()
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
