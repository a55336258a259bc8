using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Request
{
	/// <summary>
    /// 用于GetPaymentUrl方法请求的XML节点名
	/// </summary>	
	[Serializable()]
	public class XmlNodeName : XmlNodeNameBase
	{
	}
}
