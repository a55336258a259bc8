using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
	/// <summary>
    /// 获取信息的XML节点名
	/// </summary>	
	[Serializable()]
	public class XmlNodeName : XmlNodeNameBase
	{
	}
}
