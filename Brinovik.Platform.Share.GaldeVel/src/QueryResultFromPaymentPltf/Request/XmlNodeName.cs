/*
 * Instantiable form of XmlNodeNameBase, inheriting the "request" and "payment" element-name
 * constants.
 */
using System;
using Kumaraji.Xml.Stxd;


namespace Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Request
{
	[Serializable]
	public class XmlNodeName: XmlNodeNameBase
	{
		public XmlNodeName(){}
    }
}
