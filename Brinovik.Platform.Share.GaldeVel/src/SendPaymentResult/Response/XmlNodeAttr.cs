/*
 * Concrete, serializable subclass that exposes the attribute-name constants of XmlNodeAttrBase
 * unchanged.
 */
namespace Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Response
{
	using System;

	[Serializable]
	public class XmlNodeAttr : Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Response.XmlNodeAttrBase
	{
		public XmlNodeAttr(){}
	}
}
