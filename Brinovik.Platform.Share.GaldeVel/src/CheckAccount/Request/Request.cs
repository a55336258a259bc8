/*
 * Concrete request type that adds no members; its three constructors forward to RequestBase, so
 * the parameterless one makes the request its own document.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.CheckAccount.Request
{
	[Serializable()]
	public class Request : RequestBase
	{
		public Request()
        {
		}

		public Request(IXmlDocument document) : base(document)
        {
		}

		public Request(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
		}

	}
}
