/*
 * Concrete serializable request built on RequestBase; each constructor passes its document and
 * parent arguments straight to the matching base constructor.
 */
using System;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Request
{
	[Serializable()]
	public class Request : RequestBase
	{
		public Request() : base() {}
		public Request(IXmlDocument document) : base(document) {}
		public Request(IXmlDocument document, IXmlNode parent) : base(document, parent) {}
	}
}
