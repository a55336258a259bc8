using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Request
{
	/// <summary>
    /// 用于GetPaymentUrl请求的XML属性名
	/// </summary>	
	[Serializable()]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
	}
}
