/*
 * Concrete <request> node that adds no members; its three constructors forward an optional owning
 * document and parent node unchanged to RequestBase.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetLowerCredentialShare.Request
{
	/// <summary>
	/// XmlNode object: <request>
	/// </summary>
	[Serializable]
	public class Request : RequestBase
	{
		public Request() : base() {}
		public Request( IXmlDocument document) : base(document) {}
		public Request( IXmlDocument document, IXmlNode parent) : base(document, parent) {}
	}
}
