/*
 * Concrete, serializable subclass that exposes the element-name constants of XmlNodeNameBase
 * unchanged.
 */
namespace Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Response
{
	using System;

	[Serializable]
	public class XmlNodeName : Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Response.XmlNodeNameBase
	{
		public XmlNodeName(){}
	}
}
