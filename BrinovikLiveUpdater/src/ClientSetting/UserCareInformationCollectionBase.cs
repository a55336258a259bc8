using System;
using System.Collections.Generic;

namespace Brinovik.LiveUpdater.ClientSetting
{
	/// <summary>
	/// 关心的信息集合基类
	/// </summary>
	[Serializable]
	public abstract class UserCareInformationCollectionBase : List<UserCareInformation>
	{
		protected UserCareInformationCollectionBase()
		{
		}
	}
}
