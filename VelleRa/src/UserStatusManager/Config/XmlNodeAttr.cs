using System;

namespace VelleRa.UserStatusManager.Config
{
	/// <summary>
	/// XML 节点属性名。目前使用中的属性名表。
	/// </summary>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
	}
}
