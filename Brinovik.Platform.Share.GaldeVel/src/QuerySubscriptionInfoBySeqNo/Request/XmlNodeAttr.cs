/*
 * Instantiable subclass of XmlNodeAttrBase that adds no members of its own.
 */
using System;
using Kumaraji.Xml.Stxd;


namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionInfoBySeqNo.Request
{
	[Serializable]
	public class XmlNodeAttr: XmlNodeAttrBase
	{
		public XmlNodeAttr(){}
    }
}
