using System;
using System.Collections.Generic;

namespace VelleRa.UserStatusManager.Config
{
	/// <summary>
	/// 用户配置集合。
	/// </summary>
	[Serializable]
	public abstract class UserCollectionBase : List<User>
	{
	}
}
