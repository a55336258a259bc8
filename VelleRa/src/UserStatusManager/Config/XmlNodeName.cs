using System;

namespace VelleRa.UserStatusManager.Config
{
	/// <summary>
	/// XML 节点名。
	/// </summary>
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
	}
}
