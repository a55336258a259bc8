using System;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Response
{
	/// <summary>
	/// XML attributes for the query_subscription_hostory execution response.
	/// </summary>	
	[Serializable()]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
	}
}
