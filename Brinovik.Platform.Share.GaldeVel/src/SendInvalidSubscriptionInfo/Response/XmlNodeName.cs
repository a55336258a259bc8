/*
 * Declares the element names "result" and "payment" for invalid-subscription-info responses;
 * XmlNodeName is an instantiable subclass that adds nothing.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendInvalidSubscriptionInfo.Response
{
	public abstract class XmlNodeNameBase
	{
		#region XmlNodeName define

		public const string Result = "result";
		public const string Payment = "payment";

		#endregion
	}

	[Serializable]
	public class XmlNodeName: XmlNodeNameBase
	{
		public XmlNodeName()
		{
		}
	}
}
