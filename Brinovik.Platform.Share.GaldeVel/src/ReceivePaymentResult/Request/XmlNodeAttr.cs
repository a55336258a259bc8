using System;

namespace Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Request
{
	/// <summary>
	/// Derived class of XmlNodeAttrBase. The users are free to add their code.
	/// </summary>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public XmlNodeAttr()
		{
		}
	}
}
