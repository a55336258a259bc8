using System;

namespace Brinovik.LiveUpdater.GeneralSetting
{
	/// <summary>
	/// 储存Page集合的类
	/// </summary>
	[Serializable]
	public class PageCollection : PageCollectionBase
	{
		/// <summary>
		/// 初始化一个<see cref="PageCollection"/>类的新实例。
		/// </summary>
		public PageCollection() : base() { }
	}
}
