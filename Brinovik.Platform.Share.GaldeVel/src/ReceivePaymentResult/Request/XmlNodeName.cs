using System;

namespace Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Request
{
	/// <summary>
	/// Derived class of XmlNodeNameBase. The users are free to add their code.
	/// </summary>
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public XmlNodeName()
		{
		}
	}
}
