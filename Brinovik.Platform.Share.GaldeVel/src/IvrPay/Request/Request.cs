/*
 * Concrete top-level request for the IVR payment call; the parameterless constructor makes it its
 * own document through RequestBase.
 */
using System;

using Kumaraji.Xml.Stxd;

using Brinovik.Platform.Share;

namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Request
{
	[Serializable]
	public class Request : RequestBase
	{
		public Request()
			: base()
		{
		}

		public Request(IXmlDocument document)
			: base(document)
		{
		}

		public Request(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
	};
}
