/*
 * Declares the "seq-no" attribute name for invalid-subscription-info responses; XmlNodeAttr is an
 * instantiable subclass that adds nothing.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendInvalidSubscriptionInfo.Response
{
	public abstract class XmlNodeAttrBase
	{
		#region XmlNodeAttr define

		public const string SeqNo = "seq-no";

		#endregion
	}


	[Serializable]
	public class XmlNodeAttr: XmlNodeAttrBase
	{
		public XmlNodeAttr()
		{
		}
	}
}
