using Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Response;
using Kumaraji.Xml.Stxd;
using System;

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
