/*
 * Concrete result element for the subscription-result response; constructors forward document and
 * parent to ResultBase and add nothing.
 */
using System;

using Kumaraji.Xml.Stxd;

using Brinovik.Platform.Share;

namespace Brinovik.Platform.Share.GaldeVel.SendSubscriptionResult.Response
{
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
	};
}
