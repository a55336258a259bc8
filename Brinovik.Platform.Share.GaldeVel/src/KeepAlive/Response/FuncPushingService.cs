/*
 * Concrete <func-pushing-service> response node that adds no members; each constructor passes its
 * document and parent node, when given, directly to FuncPushingServiceBase.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	/// <summary>
	/// XmlNode object: <func-pushing-service>
	/// </summary>
	[Serializable]
	public class FuncPushingService : FuncPushingServiceBase
	{
		public FuncPushingService() : base() {}
		public FuncPushingService( IXmlDocument document) : base(document) {}
		public FuncPushingService( IXmlDocument document, IXmlNode parent) : base(document, parent) {}
	}
}
