/*
 * Serializable concrete subclass of PaymentBase whose three constructors forward the optional
 * document and parent to the matching base constructors.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Request
{
	/// <summary>
	/// Payment 的摘要说明。
	/// </summary>
	[System.SerializableAttribute()]
	public class Payment : PaymentBase
	{
		#region Constructors

		public Payment()
		{}

		public Payment(IXmlDocument document) : base(document)
		{}

		public Payment(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{}
		#endregion
	}
}
