using System;
using System.Collections.Generic;

namespace Brinovik.LiveUpdater.GeneralSetting
{
	//Component namespace XmlNamespace
	//Type GeneralSetting
	/// <summary>
	/// 配置数组基类
	/// </summary>
	[Serializable]
	public abstract class PageCollectionBase : System.Collections.Generic.List<Page>
	{
		/// <summary>
		/// 初始化一个<see cref="PageCollectionBase"/>类的新实例。
		/// </summary>
		protected PageCollectionBase() { }

	}
}
