using System;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionInfoBySeqNo.Response
{
	/// <summary>
	/// Names to identify attributes when load attributes from xml files.
	/// </summary>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
	}
}
