/*
 * Concrete <payment> request node that adds no members; its three constructors forward an optional
 * owning document and parent node unchanged to PaymentBase.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Request
{
	/// <summary>
	/// XmlNode object: <payment>
	/// </summary>
	[Serializable]
	public class Payment : PaymentBase
	{
		public Payment() : base() {}
		public Payment( IXmlDocument document) : base(document) {}
		public Payment( IXmlDocument document, IXmlNode parent) : base(document, parent) {}
	}
}
