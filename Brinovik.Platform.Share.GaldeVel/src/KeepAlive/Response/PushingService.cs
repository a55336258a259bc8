/*
 * Concrete pushing-service type with no members of its own; each of its three constructors passes
 * its arguments straight to PushingServiceBase.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	[Serializable()]
	public class PushingService : PushingServiceBase
	{
		public PushingService()
        {
		}

		public PushingService(IXmlDocument document) : base(document)
        {
		}

		public PushingService(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
		}

	}
}
