using System;

namespace Brinovik.Platform.Share.GaldeVel.SendSubscriptionResult.Response
{
	//配置文件中的节点名，只考虑大小写
	//**************************************
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
	};
}
