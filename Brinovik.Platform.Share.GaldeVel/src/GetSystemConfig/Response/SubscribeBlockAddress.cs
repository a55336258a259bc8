/*
 * Concrete <subscribe-block-address> response node; reading and writing of the url attribute live
 * in SubscribeBlockAddressBase, and each constructor passes its document and parent there
 * unchanged.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
	/// XmlNode object: <subscribe-block-address>
	/// </summary>
	[Serializable]
	public class SubscribeBlockAddress : SubscribeBlockAddressBase
	{
		public SubscribeBlockAddress() : base() {}
		public SubscribeBlockAddress( IXmlDocument document) : base(document) {}
		public SubscribeBlockAddress( IXmlDocument document, IXmlNode parent) : base(document, parent) {}
	}
}
